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
        }

        /// <summary>
        /// Encrypts value.
        /// </summary>
        /// <param name="value">Value to encrypt.</param>
        /// <returns>Encrypted value.</returns>
        public static string Encrypt(string value)
        {
            return null;
        }

        /// <summary>
        /// Encrypts value using given key.
        /// </summary>
        /// <param name="value">Value to encrypt.</param>
        /// <param name="key">Key to use for value encryption.</param>
        /// <returns>Encrypted value.</returns>
        public static string Encrypt(string value, string key)
        {
            return null;
        }

        /// <summary>
        /// Creates new ObscuredString from the given value.
        /// </summary>
        /// <param name="value">Value to protect.</param>
        /// <returns>Protected value.</returns>
        public static ObscuredString Create(string value)
        {
            return null;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Re-encrypts the value with a new cryptokey.
        /// </summary>
        public void RefreshCryptoKey()
        {
        }

        /// <summary>
        /// Clears the fake value.
        /// </summary>
        public void ClearFakeValue()
        {
        }

        /// <summary>
        /// Gets decrypted value of the ObscuredString.
        /// </summary>
        /// <returns>Decrypted value of the obscured variable.</returns>
        public string GetDecrypted()
        {
            return null;
        }

        /// <summary>
        /// Sets already encrypted value.
        /// </summary>
        /// <param name="encrypted">Encrypted value.</param>
        public void SetEncryptedValue(string encrypted)
        {
        }

        /// <summary>
        /// Gets the encrypted value.
        /// </summary>
        /// <returns>Encrypted value.</returns>
        public string GetEncrypted()
        {
            return null;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Returns string length.
        /// </summary>
        public int Length
        {
            // Length is that of the decrypted text, not of the encrypted byte array.
            get
            {
                int result = default(int);
                return result;
            }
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
            return null;
        }

        /// <summary>
        /// Converts ObscuredString to usual string.
        /// </summary>
        public static implicit operator string(ObscuredString value)
        {
            // Implicit, so an ObscuredString can be passed wherever a string is expected, and each
            // such use goes through decryption. The argument may be null because this is a
            // reference type.
            return null;
        }

        /// <summary>
        /// Shared comparison behind the equality operators. As a class, either argument may be
        /// null, so null and reference cases have to be handled before any member access.
        /// </summary>
        public static bool AreEqual(ObscuredString a, ObscuredString b)
        {
            bool result = default(bool);
            return result;
        }

        /// <summary>
        /// Using == on ObscuredString operands inside this body would call this operator again.
        /// Reference checks here need object.ReferenceEquals or a cast to object.
        /// </summary>
        public static bool operator ==(ObscuredString a, ObscuredString b)
        {
            bool result = default(bool);
            return result;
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
            int result = default(int);
            return result;
        }

        /// <summary>
        /// Returns string representation of the ObscuredString value.
        /// </summary>
        /// <returns>Returns string representation of the ObscuredString value.</returns>
        public override string ToString()
        {
            return null;
        }

        /// <summary>
        /// Compares encrypted and usual strings.
        /// </summary>
        /// <param name="o">Object to compare with.</param>
        /// <returns>Returns true if object equals to the secure string.</returns>
        public override bool Equals(object o)
        {
            bool result = default(bool);
            return result;
        }

        /// <summary>
        /// Compares two encrypted strings.
        /// </summary>
        /// <param name="value">ObscuredString to compare with.</param>
        /// <returns>Returns true if encrypted strings are equal.</returns>
        public bool IsEqualTo(ObscuredString value)
        {
            bool result = default(bool);
            return result;
        }

        /// <summary>
        /// Compares two encrypted strings using given comparison type.
        /// </summary>
        /// <param name="value">ObscuredString to compare with.</param>
        /// <param name="comparisonType">Comparison rules to use.</param>
        /// <returns>Returns true if encrypted strings are equal.</returns>
        public bool IsEqualTo(ObscuredString value, StringComparison comparisonType)
        {
            bool result = default(bool);
            return result;
        }

        /// <summary>
        /// Compares two encrypted strings.
        /// </summary>
        /// <param name="other">ObscuredString to compare with.</param>
        /// <returns>Returns zero if encrypted strings are equal. Less than zero if current instance is less than other. Greater than zero if current instance is greater than other.</returns>
        public int CompareTo(ObscuredString other)
        {
            int result = default(int);
            return result;
        }

        /// <summary>
        /// Overload that compares against a plain string without wrapping it. It has to order
        /// values the same way as the ObscuredString overload.
        /// </summary>
        public int CompareTo(string other)
        {
            int result = default(int);
            return result;
        }

        /// <summary>
        /// Compares two encrypted strings.
        /// </summary>
        /// <param name="other">An object to compare with ObscuredString.</param>
        /// <returns>Returns zero if encrypted strings are equal. Less than zero if current instance is less than other. Greater than zero if current instance is greater than other.</returns>
        public int CompareTo(object other)
        {
            int result = default(int);
            return result;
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
            }

            /// <summary>
            /// Reads data from the binary stream.
            /// </summary>
            public ObscuredString Read(ref DataReader reader, SerializationContext context)
            {
                // Must consume fields in the same order Write produces them. A null written by
                // Write needs a matching representation here.
                return null;
            }
        }
        #endregion

        #region protected / private
        /// <summary>
        /// Static and therefore shared by all instances and not serialized by Unity. Each object's
        /// own key is kept in currentCryptoKey.
        /// </summary>
        private static string cryptoKey;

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
            return null;
        }

        /// <summary>
        /// Encrypts string to a bytes array using provided key
        /// </summary>
        private static byte[] InternalEncrypt(string value, string key)
        {
            return null;
        }

        /// <summary>
        /// Common decryption path for GetDecrypted, the conversions, comparisons and ToString.
        /// </summary>
        private string InternalDecrypt()
        {
            return null;
        }

        /// <summary>
        /// Converts string to a bytes array
        /// </summary>
        private static byte[] InternalEncryptRaw(string value)
        {
            return null;
        }

        /// <summary>
        /// Converts a bytes array to a string
        /// </summary>
        private static string DecryptBytes(byte[] encryptedBytes)
        {
            return null;
        }

        /// <summary>
        /// Compares two bytes arrays
        /// </summary>
        private static bool ArraysEquals(byte[] first, byte[] second)
        {
            // Compares arrays element by element, so two distinct arrays holding the same bytes
            // count as equal.
            return false;
        }
        #endregion
    }
}
