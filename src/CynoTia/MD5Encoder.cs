/*
 * Turns text into an uppercase hex MD5 digest so that callers can compare strings by a
 * fixed-length key.
 */
using System.Security.Cryptography;
using System.Text;

namespace CynoTia
{
    class MD5Encoder
    {
        // The MD5 of the text's UTF-8 bytes as 32 hex digits
        public static string CalculateMD5Hash(string input)
        {
            StringBuilder sb = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(input)))
                {
                    // X2 writes each byte as two uppercase digits and keeps leading zeros, so byte
                    // 10 becomes 0A.
                    sb.Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }
    }
}
