/*
 * Computes MD5 digests of bytes or of text, always returning the 16-byte hash; the string overload
 * encodes its text as UTF-8 and passes the bytes to the byte overload.
 */
using System.Security.Cryptography;
using System.Text;

namespace BattleTech
{
    public static class CryptoUtil
    {
        public static byte[] GetMD5Hash(byte[] data)
        {
            // A new hasher is made for each call and disposed by the using block, so calls made
            // from different threads share no state.
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(data);
            }
        }

        /// <summary>
        /// The hash of the text's UTF-8 bytes.
        /// </summary>
        public static byte[] GetMD5Hash(string text)
        {
            // Null text is hashed as the empty string instead of throwing.
            return GetMD5Hash(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }
    }
}
