
/*
 * Creates a verifier factory for a given algorithm-details object.
 */
namespace Org.BouncyCastle.Crypto
{
    public interface IVerifierFactoryProvider
    {
        IVerifierFactory CreateVerifierFactory(object algorithmDetails);
    }
}
