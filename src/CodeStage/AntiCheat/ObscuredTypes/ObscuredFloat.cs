using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Hides a float by combining its bits with a key; ObscuredVector3 encrypts each component with it.
	/// </summary>
	public struct ObscuredFloat
	{
		private static int cryptoKey = 230887;

		public static int Encrypt(float value, int key)
		{
			return BitConverter.SingleToInt32Bits(value) ^ key;
		}

		/// <summary>
		/// Decrypts with ObscuredFloat's own key.
		/// </summary>
		public static float Decrypt(int value)
		{
			return Decrypt(value, cryptoKey);
		}

		public static float Decrypt(int value, int key)
		{
			return BitConverter.Int32BitsToSingle(value ^ key);
		}
	}
}
