using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Hides variable value by keeping it encrypted with a cryptokey.
    /// </summary>
    [Serializable]
    public struct ObscuredLong : IFormattable, IEquatable<ObscuredLong>, IComparable<ObscuredLong>, IComparable<long>, IComparable
    {
        #region framework constructors
        /// <summary>
        /// Don't use its constructor directly. Use <b>.Create()</b> instead.
        /// </summary>
        private ObscuredLong(long value) : this()
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = Encrypt(value, currentCryptoKey);
            inited = true;

            // While the detector runs, the plain copy lets InternalDecrypt notice a changed hidden value.
            if (ObscuredCheatingDetector.IsRunning)
            {
                fakeValue = value;
                fakeValueActive = true;
            }
        }
        #endregion

        #region public static methods
        /// <summary>
        /// Sets the cryptokey which will be used to obscure values.
        /// </summary>
        /// <param name="key">New cryptokey.</param>
        public static void SetEncryptionKey(long key)
        {
            cryptoKey = key;
        }

        /// <summary>
        /// Encrypts value.
        /// </summary>
        /// <param name="value">Value to encrypt.</param>
        /// <returns>Encrypted value.</returns>
        public static long Encrypt(long value)
        {
            return Encrypt(value, cryptoKey);
        }

        /// <summary>
        /// Decrypts value, previously encrypted by Encrypt method.
        /// </summary>
        /// <param name="value">Value to decrypt.</param>
        /// <returns>Decrypted value.</returns>
        public static long Decrypt(long value)
        {
            return Decrypt(value, cryptoKey);
        }

        /// <summary>
        /// Encrypts value using given key.
        /// </summary>
        /// <param name="value">Value to encrypt.</param>
        /// <param name="key">Key to use for value encryption.</param>
        /// <returns>Encrypted value.</returns>
        public static long Encrypt(long value, long key)
        {
            return value ^ key;
        }

        /// <summary>
        /// Decrypts value using given key.
        /// </summary>
        /// <param name="value">Value to decrypt.</param>
        /// <param name="key">Key to use for value decryption.</param>
        /// <returns>Decrypted value.</returns>
        public static long Decrypt(long value, long key)
        {
            return value ^ key;
        }

        /// <summary>
        /// Creates new ObscuredLong from the given value.
        /// </summary>
        /// <param name="value">Value to protect.</param>
        /// <returns>Protected value.</returns>
        public static ObscuredLong Create(long value)
        {
            // Preferred entry point over the private constructor, which carries a note saying not
            // to call it directly.
            return new ObscuredLong(value);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Re-encrypts the value with a new cryptokey.
        /// </summary>
        public void RefreshCryptoKey()
        {
            long decrypted = InternalDecrypt();
            currentCryptoKey = RandomUtility.NextInRange(1, int.MaxValue);
            hiddenValue = Encrypt(decrypted, currentCryptoKey);
        }

        /// <summary>
        /// Clears the fake value.
        /// </summary>
        public void ClearFakeValue()
        {
            fakeValue = 0;
            fakeValueActive = false;
        }

        /// <summary>
        /// Gets decrypted value of the ObscuredLong.
        /// </summary>
        /// <returns>Decrypted value of the obscured variable.</returns>
        public long GetDecrypted()
        {
            return InternalDecrypt();
        }

        /// <summary>
        /// Sets already encrypted value.
        /// </summary>
        /// <param name="encrypted">Encrypted value.</param>
        public void SetEncryptedValue(long encrypted)
        {
            // A default struct takes the current shared key, the one it reads under.
            if (!inited)
                currentCryptoKey = cryptoKey;
            hiddenValue = encrypted;
            inited = true;
            ClearFakeValue();
        }

        /// <summary>
        /// Gets the encrypted value.
        /// </summary>
        /// <returns>Encrypted value.</returns>
        public long GetEncrypted()
        {
            InternalDecrypt();
            return hiddenValue;
        }

        /// <summary>
        /// Converts usual long to the ObscuredLong.
        /// </summary>
        public static implicit operator ObscuredLong(long value)
        {
            // Lets plain long values be assigned straight into ObscuredLong fields. Each such
            // assignment produces a fresh protected value rather than changing an existing one.
            return Create(value);
        }

        /// <summary>
        /// Converts ObscuredLong to usual long.
        /// </summary>
        /// <param name="value">Protected value to convert.</param>
        /// <returns>Unprotected value.</returns>
        public static implicit operator long(ObscuredLong value)
        {
            // Implicit, so any ObscuredLong can flow into arithmetic or APIs that take a long.
            // Every such use goes through decryption.
            return value.InternalDecrypt();
        }

        /// <summary>
        /// The struct arrives by value, so this body works on a copy. C# assigns the returned
        /// instance back to the variable for both x++ and ++x. The result must therefore be a
        /// complete, consistently encrypted value.
        /// </summary>
        public static ObscuredLong operator ++(ObscuredLong input)
        {
            return Create(input.InternalDecrypt() + 1);
        }

        /// <summary>
        /// Same copy semantics as the increment operator. Decrementing long.MinValue wraps to
        /// long.MaxValue unless the code runs in a checked context.
        /// </summary>
        public static ObscuredLong operator --(ObscuredLong input)
        {
            return Create(input.InternalDecrypt() - 1);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for the current ObscuredLong.</returns>
        public override int GetHashCode()
        {
            // Must agree with Equals. Two instances holding the same plain value but different
            // keys have to hash alike, or dictionary and set lookups will miss.
            return InternalDecrypt().GetHashCode();
        }

        /// <summary>
        /// Returns string representation of the ObscuredLong value.
        /// </summary>
        /// <returns>Returns string representation of the ObscuredLong value.</returns>
        public override string ToString()
        {
            return InternalDecrypt().ToString();
        }

        /// <summary>
        /// Returns string representation of the ObscuredLong value using given format.
        /// </summary>
        public string ToString2(string format)
        {
            return InternalDecrypt().ToString(format);
        }

        /// <summary>
        /// Returns string representation of the ObscuredLong value using given format provider.
        /// </summary>
        public string ToString3(IFormatProvider provider)
        {
            return InternalDecrypt().ToString(provider);
        }

        /// <summary>
        /// Returns string representation of the ObscuredLong value.
        /// </summary>
        /// <returns>Returns string representation of the ObscuredLong value.</returns>
        public string ToString(string format, IFormatProvider provider)
        {
            return InternalDecrypt().ToString(format, provider);
        }
        #endregion
        #region comparison
        /// <summary>
        /// Compares encrypted and usual longs.
        /// </summary>
        /// <param name="o">Object to compare with</param>
        /// <returns>Returns true if object equals to the secure long.</returns>
        public override bool Equals(object o)
        {
            if (o is ObscuredLong)
                return Equals((ObscuredLong)o);
            return o is long && InternalDecrypt() == (long)o;
        }

        /// <summary>
        /// Compares two encrypted longs.
        /// </summary>
        /// <param name="other">ObscuredLong to compare with.</param>
        /// <returns>Returns true if encrypted longs are equal.</returns>
        public bool Equals(ObscuredLong other)
        {
            return InternalDecrypt() == other.InternalDecrypt();
        }

        /// <summary>
        /// Compares two encrypted longs.
        /// </summary>
        /// <param name="other">ObscuredLong to compare with.</param>
        /// <returns>Returns zero if encrypted longs are equal. Less than zero if current instance is less than other. Greater than zero if current instance is greater than other.</returns>
        public int CompareTo(ObscuredLong other)
        {
            return CompareTo(other.InternalDecrypt());
        }

        /// <summary>
        /// Overload that lets an ObscuredLong be compared against a plain long without first
        /// wrapping it. It must order values the same way the ObscuredLong overload does.
        /// </summary>
        public int CompareTo(long other)
        {
            return InternalDecrypt().CompareTo(other);
        }

        /// <summary>
        /// Compares two encrypted longs.
        /// </summary>
        /// <param name="other">An object to compare with ObscuredLong.</param>
        /// <returns>Returns zero if encrypted longs are equal. Less than zero if current instance is less than other. Greater than zero if current instance is greater than other.</returns>
        public int CompareTo(object other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            if (!(other is ObscuredLong) && !(other is long))
                throw new ArgumentException("Argument should be long or CodeStage.AntiCheat.ObscuredTypes.ObscuredLong");

            if (other is ObscuredLong)
                return CompareTo((ObscuredLong)other);

            return CompareTo((long)other);
        }
        #endregion

        #region serialization

        /// <summary>
        /// Custom serializer for ObscuredLong.
        /// </summary>
        public class ObscuredLongSerializer : SerializerBase<ObscuredLong>, ISerializer
        {
            /// <summary>
            /// Writes data to the binary stream.
            /// </summary>
            public void Write(ref DataWriter writer, ObscuredLong value, SerializationContext context)
            {
                foreach (byte data in BitConverter.GetBytes(value.InternalDecrypt()))
                    writer.WriteByte(data, context);
            }

            /// <summary>
            /// Reads data from the binary stream.
            /// </summary>
            public ObscuredLong Read(ref DataReader reader, SerializationContext context)
            {
                // Must read fields in exactly the order Write emits them, or every field after the
                // first mismatch is misread.
                byte[] data = new byte[sizeof(long)];
                for (int i = 0; i < data.Length; i++)
                    data[i] = reader.ReadByte(context);
                return BitConverter.ToInt64(data, 0);
            }
        }
        #endregion

        #region protected / private
        /// <summary>
        /// Shared by every instance and, being static, never written out by Unity serialization.
        /// Saved objects therefore keep their own key in currentCryptoKey instead of relying on
        /// this one.
        /// </summary>
        private static long cryptoKey = 444442;

        /// <summary>
        /// The key this particular value was encrypted with. It is serialized alongside hiddenValue
        /// so the pair stays decryptable after load even if the shared key has changed since.
        /// </summary>
        [SerializeField]
        private long currentCryptoKey;

        /// <summary>
        /// Obscured value
        /// </summary>
        [SerializeField]
        private long hiddenValue;

        /// <summary>
        /// Serialized so a loaded value still knows whether it was set up. A default-constructed
        /// struct has this false, which tells it apart from an initialized value that happens to
        /// hold zero.
        /// </summary>
        [SerializeField]
        private bool inited;

        /// <summary>
        /// Plain copy of the value. It is serialized together with its flag below so both survive a
        /// save and load as a pair.
        /// </summary>
        [SerializeField]
        private long fakeValue;

        /// <summary>
        /// Tells whether fakeValue currently holds anything meaningful. Checking the flag avoids
        /// treating a stale or default fakeValue as real.
        /// </summary>
        [SerializeField]
        private bool fakeValueActive;

        /// <summary>
        /// Single decryption path shared by GetDecrypted, conversions, formatting and comparisons.
        /// Changing how values are decoded here changes all of them at once.
        /// </summary>
        private long InternalDecrypt()
        {
            // A default struct reads as 0 under the current shared key.
            if (!inited)
            {
                currentCryptoKey = cryptoKey;
                hiddenValue = Encrypt(0);
                inited = true;
            }

            long decrypted = Decrypt(hiddenValue, currentCryptoKey);

            if (ObscuredCheatingDetector.IsAvailable && fakeValueActive && decrypted != fakeValue)
                ObscuredCheatingDetector.Instance.NotifyThreatDetected();

            return decrypted;
        }
        #endregion
    }
}
