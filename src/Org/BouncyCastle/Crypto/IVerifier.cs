/*
 * Answers whether given bytes, either a whole array or a slice, verify.
 */
namespace Org.BouncyCastle.Crypto
{
    public interface IVerifier
    {
        bool IsVerified(byte[] data);

        bool IsVerified(byte[] source, int off, int length);
    }
}
