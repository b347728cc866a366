// Stand-in for the engine: a texture whose pixels are kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		private readonly Color[] pixels;

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels[Index(x, y)] = color;
		}

		public Color GetPixel(int x, int y)
		{
			return pixels[Index(x, y)];
		}

		/// <summary>
		/// There is no graphics device to upload the pixels to.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>
		/// Nothing is rendered, so there are no pixels to read back.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public Color32[] GetPixels32()
		{
			return Array.ConvertAll(pixels, pixel => (Color32)pixel);
		}

		/// <summary>
		/// The pixels as ARGB32 bytes.
		/// </summary>
		public byte[] GetRawTextureData()
		{
			List<byte> data = new List<byte>();
			foreach (Color32 pixel in GetPixels32())
				data.AddRange(new[] { pixel.a, pixel.r, pixel.g, pixel.b });
			return data.ToArray();
		}

		/// <summary>
		/// Coordinates outside the texture are clamped to its edge.
		/// </summary>
		private int Index(int x, int y)
		{
			return Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1);
		}
	}
}
