// Stand-in for the engine: where a GameObject stands.
namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position { get; set; }
	}
}
