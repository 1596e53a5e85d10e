// Stand-in for the outside library Dial.Security.Cryptography: the MD5 hash of a string, which
// LampDataObj.CreateHash uses as a key for equal lamps.
using System.Security.Cryptography;
using System.Text;

namespace Dial.Security.Cryptography
{
    public static class MD5Hash
    {
        /// <summary>
        /// The MD5 hash of the string's UTF-8 bytes as 32 lower-case hex digits.
        /// </summary>
        public static string ComputeHash(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }
    }
}
