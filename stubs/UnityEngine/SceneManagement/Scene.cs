// Stand-in for the engine: a loaded scene.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
	}
}
