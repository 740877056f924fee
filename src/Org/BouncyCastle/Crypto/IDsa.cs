/*
 * DSA-style signer: Init chooses between signing and verifying, and a signature is a BigInteger
 * pair r and s.
 */
using Org.BouncyCastle.Math;

namespace Org.BouncyCastle.Crypto
{
    public interface IDsa
    {
        string AlgorithmName { get; }

        void Init(bool forSigning, ICipherParameters parameters);

        BigInteger[] GenerateSignature(byte[] message);

        bool VerifySignature(byte[] message, BigInteger r, BigInteger s);
    }
}
