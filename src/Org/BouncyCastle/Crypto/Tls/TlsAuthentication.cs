/*
 * TLS authentication hooks: inspect the server certificate, then supply client credentials when
 * asked.
 */
namespace Org.BouncyCastle.Crypto.Tls
{
    public interface TlsAuthentication
    {
        void NotifyServerCertificate(Certificate serverCertificate);

        TlsCredentials GetClientCredentials(TlsContext context, CertificateRequest certificateRequest);
    }
}
