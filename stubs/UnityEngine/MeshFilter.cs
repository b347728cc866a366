// Stand-in for the engine: holds the mesh of its object.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}
}
