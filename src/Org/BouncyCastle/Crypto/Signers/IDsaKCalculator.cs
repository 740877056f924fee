/*
 * Supplies DSA nonces k through NextK after Init, either random or derived from the key and the
 * message.
 */
using Org.BouncyCastle.Math;

namespace Org.BouncyCastle.Crypto.Signers
{
    public interface IDsaKCalculator
    {
        bool IsDeterministic { get; }

        void Init(BigInteger n, Org.BouncyCastle.Security.SecureRandom random);

        void Init(BigInteger n, BigInteger d, byte[] message);

        BigInteger NextK();
    }
}
