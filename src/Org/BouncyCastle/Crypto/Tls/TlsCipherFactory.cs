/*
 * Builds a TLS cipher from the context and integer codes for the encryption and MAC algorithms.
 */
namespace Org.BouncyCastle.Crypto.Tls
{
	public interface TlsCipherFactory
	{
		TlsCipher CreateCipher(TlsContext context, int encryptionAlgorithm, int macAlgorithm);
	}
}
