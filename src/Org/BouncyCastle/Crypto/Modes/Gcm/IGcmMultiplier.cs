/*
 * GCM helper: Init with H, then multiply a block by H in place.
 */
namespace Org.BouncyCastle.Crypto.Modes.Gcm
{
    public interface IGcmMultiplier
    {
        void Init(byte[] H);

        void MultiplyH(byte[] x);
    }
}
