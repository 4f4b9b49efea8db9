using System.Security.Cryptography;
using System.Text;

namespace FY
{
    public static class Utility
    {
        /// <summary>The MD5 of the text's UTF-8 bytes, in lower-case hex.</summary>
        public static string GetMD5Hash(string text)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
