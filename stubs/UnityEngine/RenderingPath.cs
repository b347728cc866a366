// Stand-in for the engine: how a camera renders.
namespace UnityEngine
{
	public enum RenderingPath
	{
		Forward
	}
}
