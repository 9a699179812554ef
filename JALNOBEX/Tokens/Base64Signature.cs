using System;
using System.Security.Cryptography;
using System.Text;

namespace JALNOBEX.Tokens
{
    /// <summary>
    /// RSA signature (SHA-256, PKCS#1) over the UTF-8 bytes of a text, carried as base64. Keys are
    /// in the XML form of RSA.ToXmlString.
    /// </summary>
    public static class Base64Signature
    {
        public static string Sign(string text, string privateKey)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.PersistKeyInCsp = false;
                rsa.FromXmlString(privateKey);
                var signature = rsa.SignData(Encoding.UTF8.GetBytes(text), CryptoConfig.MapNameToOID("SHA256"));
                return Convert.ToBase64String(signature);
            }
        }

        /// <summary>
        /// True when signature is the signature of text under the key pair of publicKey; a
        /// signature that is not base64 throws FormatException.
        /// </summary>
        public static bool Verify(string text, string signature, string publicKey)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.PersistKeyInCsp = false;
                rsa.FromXmlString(publicKey);
                return rsa.VerifyData(Encoding.UTF8.GetBytes(text), CryptoConfig.MapNameToOID("SHA256"), Convert.FromBase64String(signature));
            }
        }
    }
}
