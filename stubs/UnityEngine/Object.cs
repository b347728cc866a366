// Stand-in for the engine: base of the scene objects; a destroyed object compares equal to null and converts to false.
namespace UnityEngine
{
	public class Object
	{
		private bool destroyed;

		public string name { get; set; }

		public HideFlags hideFlags { get; set; }

		/// <summary>
		/// The stand-in destroys at once, where the engine waits for the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			DestroyImmediate(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!obj)
				return;
			obj.destroyed = true;
			obj.OnDestroyed();
		}

		/// <summary>
		/// The stand-in loads no other scenes, so every object already outlives a scene load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		internal virtual void OnDestroyed()
		{
		}

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
				return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
