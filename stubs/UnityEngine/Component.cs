// Stand-in for the engine: a part of a GameObject; destroying it calls its OnDestroy.
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		internal override void OnDestroyed()
		{
			EngineLoop.Send(this, "OnDestroy");
			gameObject.components.Remove(this);
		}
	}
}
