/*
 * Wraps a Token with a signature so it can be passed around as the text "TokenBase64:Signature"
 * and checked when it comes back. Create turns the token into JSON through Token.ToString, encodes
 * it with Base64Encode, and signs the encoded text with the private key of the shared static
 * AuthenticationKeys. Parse does the reverse: it splits the text, verifies the signature with the
 * public key, decodes the token, and only then rejects it if expired. Equality compares the
 * wrapped tokens.
 */
using System;
using System.Security.Cryptography;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Extentions;

namespace JALNOBEX.Tokens
{
    public class SignedToken
    {
        /// <summary>
        /// Holds the "TokenBase64:Signature" text once ToString has built it; the properties it is
        /// built from are set only at creation, so it stays in step with them.
        /// </summary>
        private string toString;

        public static SignedToken Create(Token token)
        {
            var result = new SignedToken();
            result.Token = token;
            result.TokenBase64 = token.ToString().Base64Encode();
            // The signature covers the encoded text rather than the raw JSON, so InternalParse can
            // verify the first part exactly as received before decoding it.
            result.Signature = Base64Signature.Sign(result.TokenBase64, authenticationKeys.Private);
            return result;
        }

        /// <summary>
        /// Private, so instances come only from Create or InternalParse.
        /// </summary>
        private SignedToken()
        {
        }

        public static SignedToken Parse(string s)
        {
            // Signature and format are checked before expiry, so a tampered token that is also
            // expired reports the signature failure.
            var result = InternalParse(s, authenticationKeys.Public);
            if (result.Token.HasExpired) throw ErrorException.TokenExpired();
            return result;
        }

        public override string ToString()
        {
            // A null or empty field means the text has not been built yet.
            if (string.IsNullOrEmpty(toString))
                toString = string.Format("{0}:{1}", TokenBase64, Signature);
            return toString;
        }

        public Token Token { get; private set; }

        private string TokenBase64 { get; set; }

        public string Signature { get; private set; }

        public override bool Equals(object obj)
        {
            // Goes through the == operator below, which compares the wrapped tokens rather than
            // the signatures.
            return obj is SignedToken && this == (SignedToken)obj;
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public static bool operator ==(SignedToken s1, SignedToken s2)
        {
            // Also covers both arguments being null, which counts as equal.
            if (ReferenceEquals(s1, s2)) return true;
            if (ReferenceEquals(s1, null) || ReferenceEquals(s2, null)) return false;

            return s1.Token == s2.Token;
        }
        public static bool operator !=(SignedToken s1, SignedToken s2)
        {
            return !(s1 == s2);
        }

        /// <summary>
        /// Checks signature and format like Parse, but does not reject expired tokens.
        /// </summary>
        internal static SignedToken InternalParse(string s)
        {
            return InternalParse(s, authenticationKeys.Public);
        }

        /// <summary>
        /// One key set is shared by every instance: Create signs with its Private key, and both
        /// parse paths verify with its Public key.
        /// </summary>
        static AuthenticationKeys authenticationKeys = new AuthenticationKeys();
        private static SignedToken InternalParse(string s, string publicKey)
        {
            if (string.IsNullOrEmpty(s)) throw ErrorException.TokenIncorrectFormat();

            var parts = s.Split(':');
            // Any extra ':' in the input gives more than two parts, which is rejected as a bad
            // format.
            if (parts.Length != 2) throw ErrorException.TokenIncorrectFormat();

            var tokenBase64 = parts[0];
            var signature = parts[1];

            var verified = false;
            try
            {
                // Any exception from Verify leaves verified false and is reported as a signature
                // failure.
                verified = Base64Signature.Verify(tokenBase64, signature, publicKey);
            }
            catch
            {
            }
            if (!verified) throw ErrorException.TokenSignatureVerificationFailed();

            Token token;
            // Decoding happens only after the signature has been checked.
            if (!Token.TryParse(tokenBase64.Base64Decode(), out token)) throw ErrorException.TokenIncorrectFormat();

            return new SignedToken
            {
                Token = token,
                TokenBase64 = tokenBase64,
                Signature = signature,
            };
        }
    }
}
