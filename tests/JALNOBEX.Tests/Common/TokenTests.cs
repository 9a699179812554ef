/*
 * Checks signed tokens: the text form is the token and a Base64 signature joined by a colon, and
 * Parse rebuilds the token or throws an ErrorException whose code names the failure: bad
 * signature, expiry or format.
 */
using System;
using JALNOBEX.Common.Errors;
using JALNOBEX.Tokens;
using Xunit;

namespace JALNOBEX.Tests.Common
{
    public class TokenTests
    {
        private static Token NewToken(TimeSpan lifetime)
        {
            return new Token("operator", new[] { Guid.NewGuid() }, lifetime);
        }

        [Fact]
        public void ASignedTokenParsesBackToTheSameToken()
        {
            var token = NewToken(TimeSpan.FromMinutes(5));

            var parsed = SignedToken.Parse(SignedToken.Create(token).ToString());

            Assert.Equal(token, parsed.Token);
            Assert.Equal("operator", parsed.Token.User);
        }

        [Fact]
        public void AChangedTokenFailsTheSignatureCheck()
        {
            var signed = SignedToken.Create(NewToken(TimeSpan.FromMinutes(5))).ToString();
            var parts = signed.Split(':');
            // The token part of a second, validly signed token is paired with the first token's
            // signature, so the signature no longer matches the text.
            var forged = SignedToken.Create(new Token("ADMIN", new[] { Guid.NewGuid() }, TimeSpan.FromMinutes(5))).ToString().Split(':')[0];

            var e = Assert.Throws<ErrorException>(() => SignedToken.Parse(forged + ":" + parts[1]));

            Assert.Equal(ErrorCodes.TokenSignatureVerificationFailed, e.Error.Code);
        }

        [Fact]
        public void AChangedSignatureFailsTheSignatureCheck()
        {
            var parts = SignedToken.Create(NewToken(TimeSpan.FromMinutes(5))).ToString().Split(':');
            var signature = Convert.FromBase64String(parts[1]);
            // XOR with 0xFF flips all eight bits of the first signature byte.
            signature[0] ^= 0xFF;

            var e = Assert.Throws<ErrorException>(() => SignedToken.Parse(parts[0] + ":" + Convert.ToBase64String(signature)));

            Assert.Equal(ErrorCodes.TokenSignatureVerificationFailed, e.Error.Code);
        }

        [Fact]
        public void AnExpiredTokenIsRefused()
        {
            // A lifetime of minus one millisecond makes the token expired from the moment it is
            // created, while its signature stays valid.
            var signed = SignedToken.Create(NewToken(TimeSpan.FromMilliseconds(-1))).ToString();

            var e = Assert.Throws<ErrorException>(() => SignedToken.Parse(signed));

            Assert.Equal(ErrorCodes.TokenExpired, e.Error.Code);
        }

        [Fact]
        public void TextWithoutTokenAndSignatureIsAFormatError()
        {
            // With no colon there is no signature part to split off.
            var e = Assert.Throws<ErrorException>(() => SignedToken.Parse("no-signature"));

            Assert.Equal(ErrorCodes.TokenIncorrectFormat, e.Error.Code);
        }
    }
}
