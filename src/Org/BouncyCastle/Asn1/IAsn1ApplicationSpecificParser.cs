/*
 * Parser view of an application-specific ASN.1 object, read through ReadObject.
 */
namespace Org.BouncyCastle.Asn1
{
    public interface IAsn1ApplicationSpecificParser : IAsn1Convertible
    {
        IAsn1Convertible ReadObject();
    }
}
