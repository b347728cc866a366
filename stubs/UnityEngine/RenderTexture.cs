// Stand-in for the engine: a render target that nothing is drawn into.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		private bool created;

		public RenderTexture(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public static RenderTexture active { get; set; }

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			return new RenderTexture(width, height);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
			Destroy(temp);
		}

		public void Create()
		{
			created = true;
		}

		public bool IsCreated()
		{
			return created;
		}
	}
}
