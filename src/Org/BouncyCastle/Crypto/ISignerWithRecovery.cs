/*
 * Signer that can also recover the message carried inside a signature.
 */
namespace Org.BouncyCastle.Crypto
{
    public interface ISignerWithRecovery : ISigner
    {
        bool HasFullMessage();
        byte[] GetRecoveredMessage();
        void UpdateWithRecoveredMessage(byte[] signature);
    }
}
