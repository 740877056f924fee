using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace BattleTech.Save.Profiles
{
    public static class LoginCrypto
    {
        public static string ObfuscateString(DateTime time, string source)
        {
            TimeSpan ts = time.Subtract(new DateTime(1970, 1, 1));
            // Takes seconds since 1970 modulo 42, truncated to 0..41, and then (k+2)*2 gives an
            // even key from 4 to 86. For example, 100 seconds gives 16, then 18, then 36.
            Int16 shiftKey = (Int16)(ts.TotalSeconds % 42);
            shiftKey += 2;
            shiftKey *= 2;

            string workAround = Convert.ToBase64String(UTF8Encoding.UTF8.GetBytes(source));
            return new string(Caesar(workAround, shiftKey).Reverse().ToArray());
        }

        public static string DeobfuscateString(DateTime time, string source)
        {
            TimeSpan ts = time.Subtract(new DateTime(1970, 1, 1));
            Int16 shiftKey = (Int16)(ts.TotalSeconds % 42);
            shiftKey += 2;
            shiftKey *= 2;
            shiftKey *= -1;

            string revStr = new string(source.Reverse().ToArray());
            var bytes = System.Convert.FromBase64String(Caesar(revStr, shiftKey));
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Adds shift to each UTF-16 code unit and wraps by 65535 past either end. Base64
        /// characters lie between '+' (43) and 'z' (122), so keys of 4..86 keep results between 47
        /// and 208 and the wrap branches are not reached.
        /// </summary>
        private static string Caesar(string source, Int16 shift)
        {
            int upBound = Convert.ToInt32('\uFFFF');
            int lowBound = Convert.ToInt32('\0');
            char[] shiftArr = source.ToCharArray();

            for (int i = 0; i < shiftArr.Length; ++i)
            {
                int shiftPos = Convert.ToInt32(shiftArr[i]) + shift;

                if (shiftPos > upBound)
                {
                    shiftPos -= upBound;
                }
                else if (shiftPos < lowBound)
                {
                    shiftPos += upBound;
                }

                shiftArr[i] = Convert.ToChar(shiftPos);
            }

            return new string(shiftArr);
        }

        public static string ParadoxSHA256(string password)
        {
            SHA256Managed managed = new SHA256Managed();
            
            string hashString = string.Empty;

            // Appends a fixed salt before hashing; the 32-byte digest becomes 64 lowercase hex
            // characters.
            byte[] bytes = Encoding.UTF8.GetBytes(password + "YOUR_PASSWORD_SALT");
            foreach (byte e in managed.ComputeHash(bytes, 0, bytes.Length))
            {
                hashString += e.ToString("x2");
            }

            return hashString;
        }

        /// <summary>
        /// Unsalted digest of the password's bytes. Encoding.ASCII replaces each non-ASCII
        /// character with '?' before hashing.
        /// </summary>
        public static string SHA256(string password)
        {
            SHA256Managed crypt = new SHA256Managed();
            string hashString = string.Empty;

            foreach (byte e in crypt.ComputeHash(Encoding.ASCII.GetBytes(password), 0, Encoding.ASCII.GetByteCount(password)))
            {
                hashString += e.ToString("x2");
            }

            return hashString;
        }
    }
}
