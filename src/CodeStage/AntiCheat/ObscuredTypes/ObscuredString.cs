using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Hides strings by keeping them encrypted with a cryptokey.
    /// </summary>
    [Serializable]
    public sealed class ObscuredString : IComparable<ObscuredString>, IComparable<string>, IComparable
    {
        #region public static methods

        /// <summary>
        /// Sets the cryptokey which will be used to obscure values.
        /// </summary>
        /// <param name="key">New cryptokey.</param>
        public static void SetEncryptionKey(string key)
        {
            cryptoKey = key;
        }

        /// <summary>
        /// Encrypts value.
        /// </summary>
        /// <param name="value">Value to encrypt.</param>
        /// <returns>Encrypted value.</returns>
        public static string Encrypt(string value)
        {
            return Encrypt(value, cryptoKey);
        }

        /// <summary>
        /// Encrypts value using given key.
        /// </summary>
        /// <param name="value">Value to encrypt.</param>
        /// <param name="key">Key to use for value encryption.</param>
        /// <returns>Encrypted value.</returns>
        public static string Encrypt(string value, string key)
        {
            // Each character is combined with the key's characters in turn; the same call with the
            // same key reverses it.
            char[] result = new char[value.Length];
            for (int i = 0; i < value.Length; i++)
                result[i] = (char)(value[i] ^ key[i % key.Length]);
            return new string(result);
        }

        /// <summary>
        /// Creates new ObscuredString from the given value.
        /// </summary>
        /// <param name="value">Value to protect.</param>
        /// <returns>Protected value.</returns>
        public static ObscuredString Create(string value)
        {
            if (value == null)
                return null;

            ObscuredString result = new ObscuredString
            {
                currentCryptoKey = cryptoKey,
                hiddenValue = InternalEncrypt(value),
                inited = true
            };

            // While the detector runs, the plain copy lets InternalDecrypt notice a changed hidden value.
            if (ObscuredCheatingDetector.IsRunning)
            {
                result.fakeValue = value;
                result.fakeValueActive = true;
            }
            return result;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Re-encrypts the value with a new cryptokey.
        /// </summary>
        public void RefreshCryptoKey()
        {
            string decrypted = InternalDecrypt();
            currentCryptoKey = RandomUtility.NextInt().ToString();
            hiddenValue = InternalEncrypt(decrypted, currentCryptoKey);
        }

        /// <summary>
        /// Clears the fake value.
        /// </summary>
        public void ClearFakeValue()
        {
            fakeValue = null;
            fakeValueActive = false;
        }

        /// <summary>
        /// Gets decrypted value of the ObscuredString.
        /// </summary>
        /// <returns>Decrypted value of the obscured variable.</returns>
        public string GetDecrypted()
        {
            return InternalDecrypt();
        }

        /// <summary>
        /// Sets already encrypted value.
        /// </summary>
        /// <param name="encrypted">Encrypted value.</param>
        public void SetEncryptedValue(string encrypted)
        {
            // An object that was never set up takes the current shared key, the one it reads under.
            if (!inited)
                currentCryptoKey = cryptoKey;
            hiddenValue = InternalEncryptRaw(encrypted);
            inited = true;
            ClearFakeValue();
        }

        /// <summary>
        /// Gets the encrypted value.
        /// </summary>
        /// <returns>Encrypted value.</returns>
        public string GetEncrypted()
        {
            InternalDecrypt();
            return DecryptBytes(hiddenValue);
        }
        #endregion

        #region public properties
        /// <summary>
        /// Returns string length.
        /// </summary>
        public int Length
        {
            // Length is that of the decrypted text, not of the encrypted byte array.
            get { return InternalDecrypt().Length; }
        }
        #endregion

        #region operators
        /// <summary>
        /// Converts usual string to the ObscuredString.
        /// </summary>
        public static implicit operator ObscuredString(string value)
        {
            // Runs on every string assignment into an ObscuredString field. A null input needs a
            // defined result here.
            return Create(value);
        }

        /// <summary>
        /// Converts ObscuredString to usual string.
        /// </summary>
        public static implicit operator string(ObscuredString value)
        {
            // Implicit, so an ObscuredString can be passed wherever a string is expected, and each
            // such use goes through decryption. The argument may be null because this is a
            // reference type.
            return ReferenceEquals(value, null) ? null : value.InternalDecrypt();
        }

        /// <summary>
        /// Shared comparison behind the equality operators. As a class, either argument may be
        /// null, so null and reference cases have to be handled before any member access.
        /// </summary>
        public static bool AreEqual(ObscuredString a, ObscuredString b)
        {
            if (ReferenceEquals(a, b))
                return true;

            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;

            return a.InternalDecrypt() == b.InternalDecrypt();
        }

        /// <summary>
        /// Using == on ObscuredString operands inside this body would call this operator again.
        /// Reference checks here need object.ReferenceEquals or a cast to object.
        /// </summary>
        public static bool operator ==(ObscuredString a, ObscuredString b)
        {
            return AreEqual(a, b);
        }

        /// <summary>
        /// Defined as the exact negation of ==, so the two operators can never disagree.
        /// </summary>
        public static bool operator !=(ObscuredString a, ObscuredString b)
        {
            return !(a == b);
        }
        #endregion

        #region comparison
        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A hash code for the current ObscuredString.</returns>
        public override int GetHashCode()
        {
            // Must stay consistent with Equals and ==. Equal texts encrypted under different keys
            // must produce the same hash.
            return InternalDecrypt().GetHashCode();
        }

        /// <summary>
        /// Returns string representation of the ObscuredString value.
        /// </summary>
        /// <returns>Returns string representation of the ObscuredString value.</returns>
        public override string ToString()
        {
            return InternalDecrypt();
        }

        /// <summary>
        /// Compares encrypted and usual strings.
        /// </summary>
        /// <param name="o">Object to compare with.</param>
        /// <returns>Returns true if object equals to the secure string.</returns>
        public override bool Equals(object o)
        {
            if (o is ObscuredString)
                return AreEqual(this, (ObscuredString)o);
            return o is string && InternalDecrypt() == (string)o;
        }

        /// <summary>
        /// Compares two encrypted strings.
        /// </summary>
        /// <param name="value">ObscuredString to compare with.</param>
        /// <returns>Returns true if encrypted strings are equal.</returns>
        public bool IsEqualTo(ObscuredString value)
        {
            return AreEqual(this, value);
        }

        /// <summary>
        /// Compares two encrypted strings using given comparison type.
        /// </summary>
        /// <param name="value">ObscuredString to compare with.</param>
        /// <param name="comparisonType">Comparison rules to use.</param>
        /// <returns>Returns true if encrypted strings are equal.</returns>
        public bool IsEqualTo(ObscuredString value, StringComparison comparisonType)
        {
            return !ReferenceEquals(value, null) && string.Equals(InternalDecrypt(), value.InternalDecrypt(), comparisonType);
        }

        /// <summary>
        /// Compares two encrypted strings.
        /// </summary>
        /// <param name="other">ObscuredString to compare with.</param>
        /// <returns>Returns zero if encrypted strings are equal. Less than zero if current instance is less than other. Greater than zero if current instance is greater than other.</returns>
        public int CompareTo(ObscuredString other)
        {
            return CompareTo((string)other);
        }

        /// <summary>
        /// Overload that compares against a plain string without wrapping it. It has to order
        /// values the same way as the ObscuredString overload.
        /// </summary>
        public int CompareTo(string other)
        {
            return string.CompareOrdinal(InternalDecrypt(), other);
        }

        /// <summary>
        /// Compares two encrypted strings.
        /// </summary>
        /// <param name="other">An object to compare with ObscuredString.</param>
        /// <returns>Returns zero if encrypted strings are equal. Less than zero if current instance is less than other. Greater than zero if current instance is greater than other.</returns>
        public int CompareTo(object other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            if (!(other is ObscuredString) && !(other is string))
                throw new ArgumentException("Argument should be string or CodeStage.AntiCheat.ObscuredTypes.ObscuredString");

            if (other is ObscuredString)
                return CompareTo((ObscuredString)other);

            return CompareTo((string)other);
        }
        #endregion

        #region serialization

        /// <summary>
        /// Custom serializer for ObscuredString.
        /// </summary>
        public class ObscuredStringSerializer : SerializerBase<ObscuredString>, ISerializer
        {
            /// <summary>
            /// Writes data to the binary stream.
            /// </summary>
            public void Write(ref DataWriter writer, ObscuredString value, SerializationContext context)
            {
                // The byte count comes first, -1 standing for null; then the characters' bytes.
                string text = value;
                byte[] data = text == null ? null : InternalEncryptRaw(text);
                foreach (byte lengthByte in BitConverter.GetBytes(data == null ? -1 : data.Length))
                    writer.WriteByte(lengthByte, context);
                if (data != null)
                    foreach (byte dataByte in data)
                        writer.WriteByte(dataByte, context);
            }

            /// <summary>
            /// Reads data from the binary stream.
            /// </summary>
            public ObscuredString Read(ref DataReader reader, SerializationContext context)
            {
                // Must consume fields in the same order Write produces them. A null written by
                // Write needs a matching representation here.
                byte[] lengthBytes = new byte[sizeof(int)];
                for (int i = 0; i < lengthBytes.Length; i++)
                    lengthBytes[i] = reader.ReadByte(context);
                int length = BitConverter.ToInt32(lengthBytes, 0);
                if (length < 0)
                    return null;

                byte[] data = new byte[length];
                for (int i = 0; i < length; i++)
                    data[i] = reader.ReadByte(context);
                return DecryptBytes(data);
            }
        }
        #endregion

        #region protected / private
        /// <summary>
        /// Static and therefore shared by all instances and not serialized by Unity. Each object's
        /// own key is kept in currentCryptoKey.
        /// </summary>
        private static string cryptoKey = "4441";

        /// <summary>
        /// The key this instance's bytes were encrypted with. It is stored next to hiddenValue so
        /// loaded data can still be decoded after the shared key changes.
        /// </summary>
        [SerializeField]
        private string currentCryptoKey;

        /// <summary>
        /// Obscured value
        /// </summary>
        [SerializeField]
        private byte[] hiddenValue;

        /// <summary>
        /// Distinguishes an object that has been set up from one Unity created and filled with
        /// defaults during deserialization.
        /// </summary>
        [SerializeField]
        private bool inited;

        /// <summary>
        /// Plain copy of the text. It is only meaningful while fakeValueActive is set.
        /// </summary>
        [SerializeField]
        private string fakeValue;

        /// <summary>
        /// Serialized together with fakeValue so the pair stays consistent across a save and load.
        /// </summary>
        [SerializeField]
        private bool fakeValueActive;

        /// <summary>
        /// Encrypts string to a bytes array
        /// </summary>
        private static byte[] InternalEncrypt(string value)
        {
            return InternalEncrypt(value, cryptoKey);
        }

        /// <summary>
        /// Encrypts string to a bytes array using provided key
        /// </summary>
        private static byte[] InternalEncrypt(string value, string key)
        {
            return InternalEncryptRaw(Encrypt(value, key));
        }

        /// <summary>
        /// Common decryption path for GetDecrypted, the conversions, comparisons and ToString.
        /// </summary>
        private string InternalDecrypt()
        {
            // An object that was never set up reads as an empty string under the current shared key.
            if (!inited)
            {
                currentCryptoKey = cryptoKey;
                hiddenValue = InternalEncrypt(string.Empty);
                inited = true;
            }

            string decrypted = Encrypt(DecryptBytes(hiddenValue), currentCryptoKey);

            if (ObscuredCheatingDetector.IsAvailable && fakeValueActive && decrypted != fakeValue)
                ObscuredCheatingDetector.Instance.NotifyThreatDetected();

            return decrypted;
        }

        /// <summary>
        /// Converts string to a bytes array
        /// </summary>
        private static byte[] InternalEncryptRaw(string value)
        {
            byte[] bytes = new byte[value.Length * sizeof(char)];
            Buffer.BlockCopy(value.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Converts a bytes array to a string
        /// </summary>
        private static string DecryptBytes(byte[] encryptedBytes)
        {
            char[] chars = new char[encryptedBytes.Length / sizeof(char)];
            Buffer.BlockCopy(encryptedBytes, 0, chars, 0, chars.Length * sizeof(char));
            return new string(chars);
        }

        /// <summary>
        /// Compares two bytes arrays
        /// </summary>
        private static bool ArraysEquals(byte[] first, byte[] second)
        {
            // Compares arrays element by element, so two distinct arrays holding the same bytes
            // count as equal.
            if (first.Length != second.Length)
                return false;

            for (int i = 0; i < first.Length; i++)
                if (first[i] != second[i])
                    return false;

            return true;
        }
        #endregion
    }
}
