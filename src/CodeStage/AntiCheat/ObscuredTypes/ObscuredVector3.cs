using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// An obscured version of Vector3.
	/// </summary>
	[Serializable]
	public struct ObscuredVector3
	{
		/// <summary>
		/// Each instance keeps the key it was encrypted with, so a later SetGlobalCryptoKey call
		/// leaves existing values readable.
		/// </summary>
		[SerializeField]
		private int currentCryptoKey;
		[SerializeField]
		private RawEncryptedVector3 hiddenValue;
		[SerializeField]
		private bool inited;

		/// <summary>
		/// Plain copy of the value, used only as a comparison target for tamper detection. It is
		/// zero and inactive unless set elsewhere.
		/// </summary>
		[SerializeField]
		private Vector3 fakeValue;
		[SerializeField]
		private bool fakeValueActive;

		private static int cryptoKey = 120208;
		private static readonly Vector3 zero = Vector3.zero;

		private ObscuredVector3(Vector3 value)
		{
			// The global key is copied at construction, and every later re-encryption of this
			// instance uses this copy.
			currentCryptoKey = cryptoKey;
			hiddenValue = Encrypt(value);

			fakeValue = zero;
			fakeValueActive = false;

			inited = true;
		}

		public ObscuredVector3(float x, float y, float z)
		{
			currentCryptoKey = cryptoKey;
			hiddenValue = Encrypt(new Vector3(x, y, z));

			fakeValue = zero;
			fakeValueActive = false;

			inited = true;
		}
		
		/// <summary>
		/// Gets or sets the x component of the vector.
		/// </summary>
		public float x
		{
			get { return this[0]; }
			set { this[0] = value; }
		}

		/// <summary>
		/// Gets or sets the y component of the vector.
		/// </summary>
		public float y
		{
			get { return this[1]; }
			set { this[1] = value; }
		}

		/// <summary>
		/// Gets or sets the z component of the vector.
		/// </summary>
		public float z
		{
			get { return this[2]; }
			set { this[2] = value; }
		}

		/// <summary>
		/// Gets or sets component of the vector by index.
		/// </summary>
		public float this[int idx]
		{
			get
			{
				var vector = InternalDecrypt();
				return vector[idx];
			}
			set
			{
				var vector = InternalDecrypt();
				vector[idx] = value;
				// Re-encrypts with the instance key, not the global one, so the other two
				// components stay readable under the same key.
				hiddenValue = Encrypt(vector, currentCryptoKey);
			}
		}

		/// <summary>
		/// Sets new value for the salt used by an internal crypto algorithm.
		/// </summary>
		public static void SetGlobalCryptoKey(int newKey)
		{
			cryptoKey = newKey;
		}

		public static RawEncryptedVector3 Encrypt(Vector3 value)
		{
			return Encrypt(value, cryptoKey);
		}
        
        /// <summary>
        /// Encrypts the vector using the specified crypto key.
        /// Intended for internal use and UTs only.
        /// </summary>
        /// <param name="value">Vector3 to encrypt.</param>
        /// <param name="key">Crypto key to use.</param>
        public static RawEncryptedVector3 Encrypt(Vector3 value, int key)
        {
            RawEncryptedVector3 vector;
            vector.x = ObscuredFloat.Encrypt(value.x, key);
            vector.y = ObscuredFloat.Encrypt(value.y, key);
            vector.z = ObscuredFloat.Encrypt(value.z, key);
            return vector;
        }

        /// <summary>
        /// Encrypts the vector components using the specified crypto key.
        /// </summary>
        public static RawEncryptedVector3 Encrypt(float x, float y, float z, int key)
        {
            RawEncryptedVector3 vector;
            vector.x = ObscuredFloat.Encrypt(x, key);
            vector.y = ObscuredFloat.Encrypt(y, key);
            vector.z = ObscuredFloat.Encrypt(z, key);
            return vector;
        }

		/// <summary>
		/// Uses ObscuredFloat's own key handling rather than any instance key; for data from a
		/// specific instance, use the overload that takes a key.
		/// </summary>
		public static Vector3 Decrypt(RawEncryptedVector3 value)
		{
			return new Vector3(ObscuredFloat.Decrypt(value.x),
				ObscuredFloat.Decrypt(value.y), ObscuredFloat.Decrypt(value.z));
		}

		public static Vector3 Decrypt(RawEncryptedVector3 value, int key)
		{
			return new Vector3(ObscuredFloat.Decrypt(value.x, key),
				ObscuredFloat.Decrypt(value.y, key), ObscuredFloat.Decrypt(value.z, key));
		}

		public static ObscuredVector3 FromEncrypted(RawEncryptedVector3 encrypted)
		{
			var value = new ObscuredVector3();
			// The raw data must have been encrypted with the global key as it is at this call,
			// since that key is recorded for all later reads.
			value.currentCryptoKey = cryptoKey;
			value.hiddenValue = encrypted;
			value.inited = true;
			return value;
		}

		/// <summary>
		/// Re-encrypts the current value with a new crypto key.
		/// </summary>
		public void ChangeCryptoKey()
		{
			var value = InternalDecrypt();
			// Random.Range with int bounds excludes the upper bound, so the new key lies in
			// [int.MinValue, int.MaxValue - 1]. The value is decrypted first because the old key
			// is lost once this line runs.
			currentCryptoKey = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
			hiddenValue = Encrypt(value, currentCryptoKey);
		}

		/// <summary>
		/// Resets the fake value.
		/// </summary>
		public void ResetFakeValue()
		{
			fakeValue = zero;
			fakeValueActive = false;
		}

		/// <summary>
		/// Use it for the proper serialization.
		/// </summary>
		public RawEncryptedVector3 GetEncryptedValue()
		{
			// Decrypting first turns an uninitialized value into an encrypted zero and runs the
			// cheat check, so the returned data is always a valid encryption.
			InternalDecrypt();
			return hiddenValue;
		}

		/// <summary>
		/// Manually sets an obscured value from encrypted one.
		/// Use it in conjunction with GetEncryptedValue() for the proper serialization.
		/// </summary>
		public void SetEncryptedValue(RawEncryptedVector3 encrypted)
		{
			// currentCryptoKey is left unchanged, so the data must be encrypted with this
			// instance's key, typically from GetEncryptedValue on the same instance.
			hiddenValue = encrypted;
			fakeValue = zero;
			fakeValueActive = false;
			inited = true;
		}

		/// <summary>
		/// Returns the decrypted value.
		/// </summary>
		public Vector3 GetDecryptedValue()
		{
			return InternalDecrypt();
		}
		
		/// <summary>
		/// A default-constructed struct has inited false, so on first read it becomes an encrypted
		/// zero under the current global key; default(ObscuredVector3) therefore always reads as
		/// (0, 0, 0).
		/// </summary>
		private Vector3 InternalDecrypt()
		{
			if (!inited)
			{
				currentCryptoKey = cryptoKey;
				hiddenValue = Encrypt(zero);
				inited = true;
			}

			Vector3 value = Decrypt(hiddenValue, currentCryptoKey);

			bool cheatDetected = false;
			// Detection runs only when the detector exists, a fake value is active and the
			// decrypted vector is not all zeros. The x component is then compared with fakeValue.x
			// within 0.0001, so a fake of 1.0 accepts anything between 0.9999 and 1.0001.
			if (ObscuredCheatingDetector.IsAvailable &&
			    !(value.x == 0 && value.y == 0 && value.z == 0) &&
			    fakeValueActive && !(value.x == fakeValue.x || value.x < fakeValue.x + 0.0001f &&
				                           value.x > fakeValue.x - 0.0001f))
				cheatDetected = true;

			if (cheatDetected)
				ObscuredCheatingDetector.Instance.NotifyThreatDetected();

			return value;
		}

		/// <summary>
		/// Returns true only when both vectors are the zero vector under Vector3's equality.
		/// </summary>
		bool Compare(Vector3 first, Vector3 second)
		{
			if (first == Vector3.zero && second == Vector3.zero)
				return true;
			return false;
		}

		/// <summary>
		/// Decrypts a single component; any idx other than 0 or 1 reads z. It applies the same
		/// 0.0001 tolerance against the matching fakeValue component.
		/// </summary>
		private float InternalDecryptField(int idx)
		{
			float value;

			if (idx == 0)
			{
				value = ObscuredFloat.Decrypt(hiddenValue.x, currentCryptoKey);
			}
			else if (idx == 1)
			{
				value = ObscuredFloat.Decrypt(hiddenValue.y, currentCryptoKey);
			}
			else
			{
				value = ObscuredFloat.Decrypt(hiddenValue.z, currentCryptoKey);
			}

			// check for user's mistakes - ideally there is no conditions under which this one could be true
			if (!inited)
			{
				currentCryptoKey = cryptoKey;
				hiddenValue = Encrypt(zero);
				inited = true;
			}

			bool cheatDetected = false;
			if (ObscuredCheatingDetector.IsAvailable &&
			    fakeValueActive && !(value == fakeValue[idx] ||
				      value < fakeValue[idx] + 0.0001f && value > fakeValue[idx] - 0.0001f))
				cheatDetected = true;

			if (cheatDetected)
				ObscuredCheatingDetector.Instance.NotifyThreatDetected();

			return value;
		}

		int ApproximateToInt(float d) {
			// Rounds half away from zero: 2.5 becomes 3, -2.5 becomes -3 and 2.4 becomes 2.
			if(d > 0)
				return (int)(d + 0.5f);
			else
				return (int)(d - 0.5f);
		}

		/// <summary>
		/// Implicitly converts ObscuredVector3 value to Vector3.
		/// </summary>
		public static implicit operator Vector3(ObscuredVector3 value)
		{
			return value.InternalDecrypt();
		}

		/// <summary>
		/// Implicitly converts Vector3 value to ObscuredVector3.
		/// </summary>
		public static implicit operator ObscuredVector3(Vector3 value)
		{
			return new ObscuredVector3(value);
		}

		#region operators and overrides
		
		/// <summary>
		/// Adds two vectors.
		/// </summary>
		public static ObscuredVector3 operator +(ObscuredVector3 a, ObscuredVector3 b)
		{
			// Arithmetic is done on plain vectors. The implicit conversion then re-encrypts the
			// result under the current global key, not under either operand's key.
			var va = a.InternalDecrypt();
			var vb = b.InternalDecrypt();
			return va + vb;
		}

		/// <summary>
		/// Adds two vectors.
		/// </summary>
		public static ObscuredVector3 operator +(Vector3 a, ObscuredVector3 b)
		{
			var vb = b.InternalDecrypt();
			return a + vb;
		}

		/// <summary>
		/// Adds two vectors.
		/// </summary>
		public static ObscuredVector3 operator +(ObscuredVector3 a, Vector3 b)
		{
			var va = a.InternalDecrypt();
			return va + b;
		}

		/// <summary>
		/// Subtracts one vector from another.
		/// </summary>
		public static ObscuredVector3 operator -(ObscuredVector3 a, ObscuredVector3 b)
		{
			var va = a.InternalDecrypt();
			var vb = b.InternalDecrypt();
			return va - vb;
		}

		/// <summary>
		/// Subtracts one vector from another.
		/// </summary>
		public static ObscuredVector3 operator -(Vector3 a, ObscuredVector3 b)
		{
			var vb = b.InternalDecrypt();
			return a - vb;
		}

		/// <summary>
		/// Subtracts one vector from another.
		/// </summary>
		public static ObscuredVector3 operator -(ObscuredVector3 a, Vector3 b)
		{
			var va = a.InternalDecrypt();
			return va - b;
		}

		/// <summary>
		/// Makes vector as (-a.x, -a.y, -a.z).
		/// </summary>
		public static ObscuredVector3 operator -(ObscuredVector3 a)
		{
			var va = a.InternalDecrypt();
			return -va;
		}

		/// <summary>
		/// Multiplies one vector by a number.
		/// </summary>
		public static ObscuredVector3 operator *(ObscuredVector3 a, float d)
		{
			var va = a.InternalDecrypt();
			return va * d;
		}

		/// <summary>
		/// Multiplies one vector by a number.
		/// </summary>
		public static ObscuredVector3 operator *(float d, ObscuredVector3 a)
		{
			var va = a.InternalDecrypt();
			return d * va;
		}

		/// <summary>
		/// Divides one vector by a number.
		/// </summary>
		public static ObscuredVector3 operator /(ObscuredVector3 a, float d)
		{
			var va = a.InternalDecrypt();
			return va / d;
		}

		/// <summary>
		/// Returns true if the vectors are equal.
		/// </summary>
		public static bool operator ==(ObscuredVector3 lhs, ObscuredVector3 rhs)
		{
			// Uses Vector3's own equality on the decrypted values, so two instances with different
			// keys or raw data still compare equal when they hold the same vector.
			var vlhs = lhs.InternalDecrypt();
			var vrhs = rhs.InternalDecrypt();
			return vlhs == vrhs;
		}

		/// <summary>
		/// Returns true if the vectors are equal.
		/// </summary>
		public static bool operator ==(Vector3 lhs, ObscuredVector3 rhs)
		{
			var vrhs = rhs.InternalDecrypt();
			return lhs == vrhs;
		}

		/// <summary>
		/// Returns true if the vectors are equal.
		/// </summary>
		public static bool operator ==(ObscuredVector3 lhs, Vector3 rhs)
		{
			var vlhs = lhs.InternalDecrypt();
			return vlhs == rhs;
		}

		/// <summary>
		/// Returns true if vectors different.
		/// </summary>
		public static bool operator !=(ObscuredVector3 lhs, ObscuredVector3 rhs)
		{
			var vlhs = lhs.InternalDecrypt();
			var vrhs = rhs.InternalDecrypt();
			return vlhs != vrhs;
		}

		/// <summary>
		/// Returns true if vectors different.
		/// </summary>
		public static bool operator !=(Vector3 lhs, ObscuredVector3 rhs)
		{
			var vrhs = rhs.InternalDecrypt();
			return lhs != vrhs;
		}

		/// <summary>
		/// Returns true if vectors different.
		/// </summary>
		public static bool operator !=(ObscuredVector3 lhs, Vector3 rhs)
		{
			var vlhs = lhs.InternalDecrypt();
			return vlhs != rhs;
		}

		public override bool Equals(object other)
		{
			var vr = InternalDecrypt();
			// An ObscuredVector3 argument is unwrapped first, so Equals gives the same result for
			// a Vector3 and an ObscuredVector3 holding the same vector.
			if (other is ObscuredVector3)
				other = ((ObscuredVector3)other).InternalDecrypt();
			return vr.Equals(other);
		}

		public override int GetHashCode()
		{
			// Hashes the decrypted vector, so equal values hash alike whatever their keys; this
			// keeps it consistent with Equals.
			var vr = InternalDecrypt();
			return vr.GetHashCode();
		}

		public override string ToString()
		{
			var vr = InternalDecrypt();
			return vr.ToString();
		}

		public string ProcessText(string format)
		{
			// Passes the format string to Vector3.ToString, for example "F2" for two decimal
			// places per component.
			var vr = InternalDecrypt();
			return vr.ToString(format);
		}
		#endregion
		
		[Serializable]
		public struct RawEncryptedVector3
		{
			/// <summary>
			/// Each field holds one component as encrypted by ObscuredFloat.Encrypt; they are
			/// meaningless without the matching key.
			/// </summary>
			public int x;
			public int y;
			public int z;
		}
	}
}
