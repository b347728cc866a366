// Stand-in for the engine: mesh data, kept and never drawn.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;
	}
}
