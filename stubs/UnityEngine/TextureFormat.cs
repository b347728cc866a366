// Stand-in for the engine: how a texture stores its pixels.
namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32
	}
}
