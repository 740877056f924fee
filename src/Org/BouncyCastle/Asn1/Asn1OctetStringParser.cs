/*
 * Parser view of an ASN.1 octet string that exposes its contents as a Stream.
 */
using System.IO;

namespace Org.BouncyCastle.Asn1
{
    public interface Asn1OctetStringParser : IAsn1Convertible
    {
        Stream GetOctetStream();
    }
}
