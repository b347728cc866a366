// Stand-in for the engine: what the textures share.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
}
