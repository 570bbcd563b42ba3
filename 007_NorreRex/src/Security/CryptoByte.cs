using System;
using System.Security.Cryptography;
using NorreRex.Helpers;

namespace NorreRex.Security
{
    /// <summary>
    /// AES (CBC, PKCS7) over byte arrays. A new instance holds a random key and IV (for data kept
    /// only in memory); SetStaticEncryption switches to the key made from a password and StaticIV,
    /// which the product's own parts use for cache files, media and the persistence queue
    /// (EncryptionHelper.GetProvider).
    /// </summary>
    public class CryptoByte
    {
        /// <summary>
        /// The IV used with password keys. The product's server is not among these files, so this is
        /// this build's own value: its parts agree with each other, not with data a server encrypted.
        /// </summary>
        public static readonly byte[] StaticIV =
        {
            0x4E, 0x52, 0x78, 0x31, 0x9A, 0x27, 0xC3, 0x5D, 0x10, 0xE6, 0x8B, 0x44, 0x7F, 0x02, 0xB9, 0x6C
        };

        public CryptoByte()
        {
            using (var aes = new RijndaelManaged())
            {
                aes.KeySize = 256;
                aes.GenerateKey();
                aes.GenerateIV();
                Key = Convert.ToBase64String(aes.Key);
                IV = Convert.ToBase64String(aes.IV);
            }
        }

        /// <summary>
        /// Base64 of the 32 key bytes.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Base64 of the 16 IV bytes.
        /// </summary>
        public string IV { get; set; }

        public static string Get64KeyHash(string _password)
        {
            return EncryptionHelper.Get64KeyHash(_password);
        }

        /// <summary>
        /// Key from the password's hash, IV = StaticIV.
        /// </summary>
        public void SetStaticEncryption(string _password)
        {
            Key = Get64KeyHash(_password);
            IV = Convert.ToBase64String(StaticIV);
        }

        public byte[] encrypt(byte[] _data)
        {
            using (RijndaelManaged aes = CreateProvider())
            using (ICryptoTransform transform = aes.CreateEncryptor())
            {
                return transform.TransformFinalBlock(_data, 0, _data.Length);
            }
        }

        public byte[] decrypt(byte[] _data)
        {
            using (RijndaelManaged aes = CreateProvider())
            using (ICryptoTransform transform = aes.CreateDecryptor())
            {
                return transform.TransformFinalBlock(_data, 0, _data.Length);
            }
        }

        private RijndaelManaged CreateProvider()
        {
            return new RijndaelManaged
            {
                BlockSize = 128,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7,
                Key = Convert.FromBase64String(Key),
                IV = Convert.FromBase64String(IV)
            };
        }
    }
}
