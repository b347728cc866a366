// Stand-in for the engine: how a texture is read past its edge.
namespace UnityEngine
{
	public enum TextureWrapMode
	{
		Clamp
	}
}
