using System;
using System.Security.Cryptography;
using System.Text;

namespace NorreRex.Security
{
    public static class SHA1Hash
    {
        /// <summary>
        /// SHA-1 of the UTF-8 text as lower-case hex (stored password hashes).
        /// </summary>
        public static string GetSHA1Hash(string _text)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(_text))).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
