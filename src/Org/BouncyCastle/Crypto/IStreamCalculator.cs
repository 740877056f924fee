/*
 * Calculator that takes data written to its Stream and then returns a result object.
 */
using System.IO;

namespace Org.BouncyCastle.Crypto
{
    public interface IStreamCalculator
    {
        Stream Stream {get;}

        object GetResult();
    }
}
