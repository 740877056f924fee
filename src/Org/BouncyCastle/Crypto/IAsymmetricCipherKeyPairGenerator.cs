/*
 * Key pair generator, set up by Init with generation parameters before GenerateKeyPair is called.
 */
namespace Org.BouncyCastle.Crypto
{
    public interface IAsymmetricCipherKeyPairGenerator
    {
        void Init(KeyGenerationParameters parameters);

        AsymmetricCipherKeyPair GenerateKeyPair();
    }
}
