// Stand-in for the engine: how a texture is sampled.
namespace UnityEngine
{
	public enum FilterMode
	{
		Point
	}
}
