/*
 * Key agreement: Init with your own key, then derive a BigInteger from the peer's public key.
 */
using Org.BouncyCastle.Math;

namespace Org.BouncyCastle.Crypto
{
    public interface IBasicAgreement
    {
        void Init(ICipherParameters parameters);
        int GetFieldSize();
        BigInteger CalculateAgreement(ICipherParameters pubKey);
    }
}
