/*
 * Factory that exposes algorithm details and creates the stream calculators that produce
 * signatures.
 */
namespace Org.BouncyCastle.Crypto
{
    public interface ISignatureFactory
    {
        object AlgorithmDetails { get; }

        IStreamCalculator CreateCalculator();
    }
}
