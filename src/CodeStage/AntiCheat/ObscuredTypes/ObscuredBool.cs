using System;
using System.Runtime.CompilerServices;
using CodeStage.AntiCheat.Common;
using UnityEngine;
using UnityEngine.Serialization;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Hides bool value in memory and provides some tools to protect value modification in memory.
	/// </summary>
	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>, IComparable<ObscuredBool>, IComparable<bool>, IComparable
	{

		/// <summary>
		/// Shared by every instance created after it is set; it starts at zero until SetCryptoKey
		/// is called.
		/// </summary>
		private static byte cryptoKey = 0x0;

		[SerializeField]
		private byte currentCryptoKey;
        [SerializeField]
		private int hiddenValue;
        [SerializeField]
		private bool inited;
        [SerializeField]
		private bool fakeValue;
        [SerializeField]
		[FormerlySerializedAs("fakeValueActive")]
		private bool fakeValueActive;

		private ObscuredBool(bool value)
		{
			// Each instance keeps the key it was created with, so later SetCryptoKey calls leave
			// this value readable.
			currentCryptoKey = ObscuredBool.cryptoKey;
			hiddenValue = EncryptBool(value);
			inited = true;
			fakeValue = default(bool);
			fakeValueActive = false;
		}

		/// <summary>
		/// Sets crypto key, which is used by all new instances of ObscuredBool to encrypt and decrypt actual value.
		/// Existing instances won't be affected and will keep old key.
		/// </summary>
		/// <param name="key">key to use</param>
		public static void SetCryptoKey(byte key)
		{
			ObscuredBool.cryptoKey = key;
		}
		
		/// <summary>
		/// Encrypts supplied value.
		/// </summary>
		/// <returns>Encrypted value.</returns>
		/// <param name="value">Value to encrypt.</param>
		public static int EncryptBool(bool value)
		{
			return value ? 1 : 0;
		}

		/// <summary>
		/// Encrypts supplied value using an encryption key.
		/// </summary>
		/// <returns>Encrypted value.</returns>
		/// <param name="value">Value to encrypt.</param>
		/// <param name="key">Custom encryption key.</param>
		public static int EncryptBoolWithKey(bool value, byte key)
		{
			return value ? 1 : 0;
		}

		/// <summary>
		/// Decrypts the supplied value.
		/// </summary>
		/// <returns>Decrypted value</returns>
		/// <param name="value">Value to decrypt.</param>
		public static bool DecryptInt(int value)
		{
			// Any non-zero value decodes as true, not just 1.
			return value != 0;
		}

		/// <summary>
		/// Decrypts the supplied value using a key.
		/// </summary>
		/// <returns>Decrypted value</returns>
		/// <param name="value">Value to decrypt.</param>
		/// <param name="key">Encryption key.</param>
		public static bool DecryptIntWithKey(int value, byte key)
		{
			return value != 0;
		}

		/// <summary>
		/// Creates a new ObscuredBool from an already encrypted value.
		/// </summary>
		/// <returns>New ObscuredBool with the encrypted value inside.</returns>
		/// <param name="encrypted">Encrypted value.</param>
		public static ObscuredBool FromEncryptedInt(int encrypted)
		{
			// A default-constructed struct has currentCryptoKey zero, so SetEncryptedValue adopts
			// the current global key.
			ObscuredBool instance = new ObscuredBool();
			instance.SetEncryptedValue(encrypted);
			return instance;
		}
		
		/// <summary>
		/// Updates fakeValue with actual decrypted value if fakeValue updates are enabled.
		/// </summary>
		public void UpdateFakeValue()
		{
			// Once tampering was flagged, fakeValue is what reads return, so it is left as it is.
			if (!fakeValueActive && ObscuredCheatingDetector.KeepFakeValueUpdated)
			{
				fakeValue = DecryptValue();
			}
		}
		
		public void Initialize()
		{
			// A default or freshly deserialized struct has inited false and is treated as holding
			// false.
			if (!inited)
			{
				hiddenValue = EncryptBool(false);
				currentCryptoKey = cryptoKey;

				inited = true;
			}

			// Moves an instance to the current global key when the key changed after the value was
			// stored.
			if (currentCryptoKey != cryptoKey)
			{
				hiddenValue = EncryptBoolWithKey(DecryptIntWithKey(hiddenValue, currentCryptoKey), cryptoKey);
				currentCryptoKey = cryptoKey;
			}
		}

		/// <summary>
		/// Returns the encrypted value stored inside.
		/// </summary>
		public int GetEncryptedValue()
		{
			Initialize();
			return hiddenValue;
		}

		/// <summary>
		/// Sets an already encrypted value.
		/// </summary>
		/// <param name="encrypted">Encrypted value.</param>
		public void SetEncryptedValue(int encrypted)
		{
			inited = true;
			hiddenValue = encrypted;

			// Zero means no key was recorded yet; an instance that already has a key keeps it.
			if (currentCryptoKey == 0)
				currentCryptoKey = cryptoKey;
		}

		/// <summary>
		/// Returns the decrypted value stored inside.
		/// </summary>
		public bool DecryptValue()
		{
			return DecryptIntWithKey(hiddenValue, currentCryptoKey);
		}
		
		private bool InternalDecrypt()
		{
			bool result;

			try
			{
				result = DecryptValue();
			}
			catch (Exception e)
			{
				// From now on the bool conversion returns fakeValue instead of decrypting.
				fakeValueActive = true;

				if(ACTkDebug.Enabled)
					Debug.LogError(AntiCheatInfo.LogPrefix + "Possible data corruption of " + GetType() + " instance.\nException: " + e);

				ObscuredCheatingDetector.NotifyAboutCheat();

				return false;
			}

			// Keeps the plain decoy field matching the real value.
			if (ObscuredCheatingDetector.KeepFakeValueUpdated)
				fakeValue = result;

			return result;
		}

		#region custom operators
		public static implicit operator ObscuredBool(bool value)
		{
			return new ObscuredBool(value);
		}

		public static implicit operator bool(ObscuredBool value)
		{
            // The detector is started lazily on the first read when it is configured to start.
            if (!ObscuredCheatingDetector.IsRunning && ObscuredCheatingDetector.ShouldStart)
                ObscuredCheatingDetector.StartDetection();

            // A flagged instance returns its decoy value without decrypting.
            if (value.fakeValueActive)
				return value.fakeValue;

			value.Initialize();

			// With a detector present, reads go through the path that catches decryption failures
			// and reports them.
			if (ObscuredCheatingDetector.Instance != null)
				return value.InternalDecrypt();

			return value.DecryptValue();
		}
		#endregion

		#region System.object overrides
		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// A 32-bit signed integer that is the hash code for this instance.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		public override int GetHashCode()
		{
			// Hashes the decrypted value so instances equal under Equals hash alike even with
			// different keys.
			return DecryptValue().GetHashCode();
		}

		/// <summary>
		/// Returns the string representation of the decrypted value.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> containing the decrypted value.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		public override string ToString()
		{
			// Goes through the bool conversion, so detector start and cheat checks apply here,
			// unlike GetHashCode.
			bool value = this;
			return value.ToString();
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (obj is ObscuredBool)
				return Equals((ObscuredBool) obj);

			return false;
		}

		#endregion

		#region IEquatable implementation
		/// <summary>
		/// Equals the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public bool Equals(ObscuredBool obj)
		{
			// Compares decrypted values because two instances may hold different keys and hidden
			// values.
			return DecryptValue() == obj.DecryptValue();
		}
		#endregion

		#region IComparable implementation
		/// <summary>
		/// Compares to specified obj.
		/// </summary>
		/// <param name="other">Object to compare to.</param>
		public int CompareTo(ObscuredBool other)
		{
			return CompareTo(other.DecryptValue());
		}
		
		/// <summary>
		/// Compares to specified obj.
		/// </summary>
		/// <returns>0 if values are equal,
		/// 1 if current value bigger than the supplied one,
		/// -1 if current value is less than the supplied one.</returns>
		/// <param name="other">Object to compare to.</param>
		public int CompareTo(bool other)
		{
			return DecryptValue().CompareTo(other);
		}

		/// <summary>
		/// Compares to specified obj.
		/// </summary>
		/// <returns>0 if values are equal,
		/// 1 if current value bigger than the supplied one,
		/// -1 if current value is less than the supplied one.</returns>
		/// <param name="obj">Object to compare to.</param>
		/// <exception cref="System.ArgumentNullException">Thrown if obj is null</exception>
		/// <exception cref="System.ArgumentException">Thrown if obj is neither <see cref="ObscuredBool"/>, nor <see cref="Boolean"/></exception>
		public int CompareTo(object obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			if (!(obj is ObscuredBool) && !(obj is bool))
				throw new ArgumentException("Argument should be bool or CodeStage.AntiCheat.ObscuredType.ObscuredBool");

			if (obj is ObscuredBool)
				return CompareTo(((ObscuredBool)obj).DecryptValue());

			return CompareTo((bool) obj);
		}
		#endregion

		public class ObscuredBoolSerializer : SerializerBase<ObscuredBool>, ISerializer
		{
			public void WriteValue(ref DataWriter writer, ObscuredBool value, SerializationContext context)
			{
				// Writes one byte; reading the value goes through the bool conversion and its
				// checks.
				byte data = (byte)(value ? 1 : 0);
				writer.WriteByte(data, context);
			}

			public ObscuredBool ReadValue(ref DataReader reader, SerializationContext context)
			{
				byte data = reader.ReadByte(context);
				// Only a byte of exactly 1 reads as true; every other byte gives false.
				return data == 1;
			}
		}
	}
}
