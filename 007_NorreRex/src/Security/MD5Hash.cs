/*
 * Computes a file's MD5 digest as hex text.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace NorreRex.Security
{
    public static class MD5Hash
    {
        /// <summary>
        /// The file's MD5 as lower-case hex.
        /// </summary>
        public static string GetMD5HashFromFile(string _fileName)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(_fileName))
            {
                // BitConverter gives "AB-CD-…", so the hyphens are stripped and the text
                // lower-cased, giving 32 hex characters.
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
