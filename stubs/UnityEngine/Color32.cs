// Stand-in for the engine: an RGBA colour with byte channels.
using System;

namespace UnityEngine
{
	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public static implicit operator Color32(Color c)
		{
			return new Color32 { r = ToByte(c.r), g = ToByte(c.g), b = ToByte(c.b), a = ToByte(c.a) };
		}

		private static byte ToByte(float channel)
		{
			return (byte)Math.Round(Math.Clamp(channel, 0f, 1f) * 255f);
		}
	}
}
