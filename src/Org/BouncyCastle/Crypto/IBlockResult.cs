/*
 * Result of a block calculation, returned as an array or copied into a caller buffer at an offset.
 */
namespace Org.BouncyCastle.Crypto
{
    public interface IBlockResult
    {
        byte[] Collect();
        int Collect(byte[] destination, int offset);
    }
}
