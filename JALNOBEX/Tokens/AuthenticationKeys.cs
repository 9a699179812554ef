using System.Security.Cryptography;
using JALNOBEX.Configurations;

namespace JALNOBEX.Tokens
{
    /// <summary>
    /// The RSA key pair (XML form) that signs and checks tokens. Services that must accept each
    /// other's tokens share the pair through the configuration
    /// (Configuration/ApplicationServer/Token/PublicKey and PrivateKey); without it, a new pair is
    /// made for this process, so its tokens are valid only here.
    /// </summary>
    public class AuthenticationKeys
    {
        public AuthenticationKeys()
        {
            Public = Configuration.Get<string>("Configuration/ApplicationServer/Token/PublicKey", null);
            Private = Configuration.Get<string>("Configuration/ApplicationServer/Token/PrivateKey", null);

            if (string.IsNullOrEmpty(Public) || string.IsNullOrEmpty(Private))
            {
                using (var rsa = new RSACryptoServiceProvider(2048))
                {
                    rsa.PersistKeyInCsp = false;
                    Private = rsa.ToXmlString(true);
                    Public = rsa.ToXmlString(false);
                }
            }
        }

        public string Public { get; private set; }

        public string Private { get; private set; }
    }
}
