// Stand-in for the crypto library's types that src's Org.BouncyCastle interfaces name in their signatures: names only, no member is called.
namespace Org.BouncyCastle.Math
{
    public class BigInteger { }
}

namespace Org.BouncyCastle.Security
{
    public class SecureRandom { }
}

namespace Org.BouncyCastle.Asn1
{
    public abstract class Asn1Object { }
}

namespace Org.BouncyCastle.Asn1.X509
{
    public class X509CertificateStructure { }
}

namespace Org.BouncyCastle.Crypto
{
    public interface ICipherParameters { }

    public interface ISigner { }

    public class KeyGenerationParameters { }

    public class AsymmetricKeyParameter : ICipherParameters { }

    public class AsymmetricCipherKeyPair { }
}

namespace Org.BouncyCastle.Crypto.Tls
{
    public interface TlsContext { }

    public interface TlsCredentials { }

    public interface TlsCipher { }

    public class Certificate { }

    public class CertificateRequest { }
}
