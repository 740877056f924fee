/*
 * Verifier counterpart of the signature factory: algorithm details plus stream calculators.
 */
namespace Org.BouncyCastle.Crypto
{
    public interface IVerifierFactory
    {
        object AlgorithmDetails { get; }

        IStreamCalculator CreateCalculator();
    }
}
