using System.Text;

namespace ZENVORIA
{
    /// <summary>
    /// The 32-bit FNV-1a hash of a text's UTF-8 bytes.
    /// </summary>
    public static class FNV
    {
        private const uint OffsetBasis = 2166136261;
        private const uint Prime = 16777619;

        public static uint HashFNV1a(string text)
        {
            uint hash = OffsetBasis;
            foreach (byte b in Encoding.UTF8.GetBytes(text ?? string.Empty))
            {
                hash ^= b;
                hash *= Prime;
            }
            return hash;
        }
    }
}
