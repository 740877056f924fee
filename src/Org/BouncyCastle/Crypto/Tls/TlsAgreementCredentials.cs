/*
 * TLS credentials that compute a raw agreement with a peer public key.
 */
namespace Org.BouncyCastle.Crypto.Tls
{
    public interface TlsAgreementCredentials : TlsCredentials
    {
        byte[] GenerateAgreement(AsymmetricKeyParameter peerPublicKey);
    }
}
