/*
 * Tagged ASN.1 parser that gives the tag number and a content parser, chosen as explicit or
 * implicit.
 */
namespace Org.BouncyCastle.Asn1
{
    public interface Asn1TaggedObjectParser : IAsn1Convertible
    {
        int TagNo
        {
            get;
        }

        IAsn1Convertible GetObjectParser(int tag, bool isExplicit);
    }
}
