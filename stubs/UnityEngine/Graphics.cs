// Stand-in for the engine: the render target calls, with no graphics device behind them.
namespace UnityEngine
{
	public static class Graphics
	{
		/// <summary>
		/// The stand-in sets no random write targets, so there are none to clear.
		/// </summary>
		public static void ClearRandomWriteTargets()
		{
		}

		public static void SetRenderTarget(RenderTexture rt)
		{
			RenderTexture.active = rt;
		}
	}
}
