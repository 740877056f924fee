/*
 * Anything that can produce an ASN.1 object; the octet string, sequence, set, tagged and
 * application-specific parsers all extend it.
 */
namespace Org.BouncyCastle.Asn1
{
    public interface IAsn1Convertible
    {
        Asn1Object ToAsn1Object();
    }
}
