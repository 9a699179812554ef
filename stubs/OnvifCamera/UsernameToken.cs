// Stand-in for an ONVIF camera (a device these machines lack): the WS-Security UsernameToken
// check against the camera's current users.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace OnvifCamera
{
    static class UsernameToken
    {
        const string DigestType = "#PasswordDigest";

        /// <summary>
        /// Returns the user the header's UsernameToken proves, or throws the ONVIF "not authorized"
        /// fault. Only PasswordDigest is taken: Base64(SHA1(nonce + created + password)), with the
        /// nonce base64-decoded first.
        /// </summary>
        public static User Authenticate(XElement header, IEnumerable<User> users)
        {
            var token = header?.Descendants().FirstOrDefault(e => e.Name.LocalName == "UsernameToken");
            if (token == null)
                throw SoapFault.NotAuthorized("no WS-Security UsernameToken");

            var name = token.Text("Username");
            var password = token.Child("Password");
            var nonce = token.Text("Nonce");
            var created = token.Text("Created");
            var user = users.FirstOrDefault(u => u.Name == name);
            if (user == null)
                throw SoapFault.NotAuthorized($"unknown user '{name}'");
            if (password == null || !(password.Attr("Type") ?? "").EndsWith(DigestType, StringComparison.Ordinal))
                throw SoapFault.NotAuthorized($"user '{name}' sent no PasswordDigest");
            if (string.IsNullOrEmpty(nonce) || string.IsNullOrEmpty(created))
                throw SoapFault.NotAuthorized($"user '{name}' sent no Nonce or Created");

            byte[] nonceBytes;
            try { nonceBytes = Convert.FromBase64String(nonce); }
            catch (FormatException) { throw SoapFault.NotAuthorized($"user '{name}' sent a Nonce that is not base64"); }

            if (password.Value.Trim() != Digest(nonceBytes, created, user.Password ?? ""))
                throw SoapFault.NotAuthorized($"wrong digest for user '{name}'");
            return user;
        }

        public static string Digest(byte[] nonce, string created, string password)
        {
            var data = nonce.Concat(Encoding.UTF8.GetBytes(created)).Concat(Encoding.UTF8.GetBytes(password)).ToArray();
            using (var sha1 = SHA1.Create())
                return Convert.ToBase64String(sha1.ComputeHash(data));
        }
    }
}
