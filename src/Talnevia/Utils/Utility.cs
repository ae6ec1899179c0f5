/*
 * Static string helpers: UTF-8 Base64 encoding, lowercase hex MD5 digests and random alphanumeric
 * strings.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Talnevia.Utils
{
    class Utility
    {
        private const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        /// <summary>
        /// One shared Random, so calls made close together do not reuse the same time-based seed.
        /// </summary>
        private static readonly Random random = new Random();

        public static String base64Encode(String text)
        {
            // Null input is treated as "" and so gives "".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
        }

        public static String md5(String text)
        {
            using (MD5 hash = MD5.Create())
            {
                // The 16-byte digest becomes 32 lowercase hex characters, two per byte.
                return string.Concat(hash.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        public static String randomString(int length)
        {
            // Each character is drawn from the 62 listed; a length of 0 gives "".
            return new String(Enumerable.Range(0, length).Select(i => Characters[random.Next(Characters.Length)]).ToArray());
        }
    }
}
