/*
 * Produces random bytes from the system cryptographic generator and maps them to letters and
 * digits.
 */
using System.Security.Cryptography;
using System.Text;

namespace NorreRex.Security
{
    public static class RandomString
    {
        private const string CHARACTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        public static byte[] getRandomArray(int _length)
        {
            // A length of 0 gives an empty array, and an empty string from getRandomString.
            byte[] data = new byte[_length];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(data);
            }
            return data;
        }

        /// <summary>
        /// Random letters and digits.
        /// </summary>
        public static string getRandomString(int _length)
        {
            byte[] data = getRandomArray(_length);
            var sb = new StringBuilder(_length);
            foreach (byte b in data)
            {
                // Each byte picks a character by remainder; for example, 200 % 62 = 14 selects
                // 'O'.
                sb.Append(CHARACTERS[b % CHARACTERS.Length]);
            }
            return sb.ToString();
        }
    }
}
