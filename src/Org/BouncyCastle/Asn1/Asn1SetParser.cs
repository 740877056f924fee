/*
 * Parser view of an ASN.1 set whose elements are read in turn through ReadObject.
 */
namespace Org.BouncyCastle.Asn1
{
    public interface Asn1SetParser : IAsn1Convertible
    {
        IAsn1Convertible ReadObject();
    }
}
