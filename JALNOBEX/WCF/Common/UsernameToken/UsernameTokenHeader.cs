/*
 * Builds the wsse:Security SOAP header that WCF writes into an outgoing message. The constructors
 * fix the credentials, the nonce and the creation time, and the two write overrides emit them when
 * the message is serialized. The created time is formatted once per write, and that same text
 * feeds both the password digest and the Created elements, so a receiver recomputing the digest
 * from the written Created gets a match. The nonce and time never change after construction, so
 * writing one instance twice gives identical output.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;

namespace JALNOBEX.WCF.Common.UsernameToken
{
    /// <summary>
    /// WS-Security header (wsse:Security) carrying a UsernameToken with a password digest,
    /// Base64(SHA1(nonce + created + password)), and optionally a wsu:Timestamp. Written as a
    /// plain message header, so it needs no WCF message security.
    /// </summary>
    public class UsernameTokenHeader : MessageHeader
    {
        public const string WsseNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public const string WsuNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        public const string PasswordDigestType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest";
        public const string Base64EncodingType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";
        /// <summary>
        /// Three-digit milliseconds and a literal Z; the Z is correct only because FormatTime
        /// converts to UTC first.
        /// </summary>
        private const string TimeFormat = "yyyy-MM-ddTHH:mm:ss.fffZ";
        /// <summary>
        /// Added to the created time to give wsu:Expires, which is written only when
        /// includeTimestamp is true.
        /// </summary>
        private static readonly TimeSpan TimestampLifetime = TimeSpan.FromMinutes(5);

        private readonly string username;
        private readonly string password;
        private readonly byte[] nonce;
        private readonly DateTime created;
        private readonly bool includeTimestamp;

        /// <summary>
        /// The nonce comes from NewNonce, so two headers built here with the same user and time
        /// still carry different digests.
        /// </summary>
        public UsernameTokenHeader(string username, string password, DateTime createdUtc, bool includeTimestamp)
            : this(username, password, NewNonce(), createdUtc, includeTimestamp)
        {
        }

        /// <summary>
        /// The nonce array is stored as given, not copied; a null nonce fails only later, at
        /// nonce.Length in ComputePasswordDigest when the header is written.
        /// </summary>
        public UsernameTokenHeader(string username, string password, byte[] nonce, DateTime createdUtc, bool includeTimestamp)
        {
            this.username = username;
            this.password = password;
            this.nonce = nonce;
            this.created = createdUtc;
            this.includeTimestamp = includeTimestamp;
        }

        public override string Name
        {
            get { return "Security"; }
        }

        public override string Namespace
        {
            get { return WsseNamespace; }
        }

        /// <summary>
        /// Under SOAP rules, a receiver that cannot process this header must fault instead of
        /// ignoring it.
        /// </summary>
        public override bool MustUnderstand
        {
            get { return true; }
        }

        /// <summary>
        /// Base64(SHA1(nonce + UTF-8(created) + UTF-8(password))), as the UsernameToken profile gives it.
        /// </summary>
        public static string ComputePasswordDigest(byte[] nonce, string created, string password)
        {
            // The digest bytes are the raw nonce, then UTF-8 created, then UTF-8 password; the
            // nonce is hashed as bytes, not as its Base64 text.
            var createdBytes = Encoding.UTF8.GetBytes(created);
            var passwordBytes = Encoding.UTF8.GetBytes(password);
            var input = new byte[nonce.Length + createdBytes.Length + passwordBytes.Length];
            Buffer.BlockCopy(nonce, 0, input, 0, nonce.Length);
            Buffer.BlockCopy(createdBytes, 0, input, nonce.Length, createdBytes.Length);
            Buffer.BlockCopy(passwordBytes, 0, input, nonce.Length + createdBytes.Length, passwordBytes.Length);
            using (var sha1 = SHA1.Create())
            {
                return Convert.ToBase64String(sha1.ComputeHash(input));
            }
        }

        private static byte[] NewNonce()
        {
            // 16 random bytes, which become 24 Base64 characters in the Nonce element.
            var bytes = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return bytes;
        }

        private static string FormatTime(DateTime time)
        {
            // A DateTime of kind Unspecified is treated as local by ToUniversalTime, so callers
            // must pass a UTC or Local value to get the intended instant.
            return time.ToUniversalTime().ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        protected override void OnWriteStartHeader(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            writer.WriteStartElement("wsse", this.Name, this.Namespace);
            // Declares the wsu prefix once on Security, so the Timestamp and Created children
            // share it.
            writer.WriteXmlnsAttribute("wsu", WsuNamespace);
            // Writes the envelope's mustUnderstand (and actor, if set) attributes onto the element
            // opened above.
            this.WriteHeaderAttributes(writer, messageVersion);
        }

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            // Formatted once so the digest and both Created elements use exactly the same text.
            var createdText = FormatTime(this.created);
            if (this.includeTimestamp)
            {
                writer.WriteStartElement("wsu", "Timestamp", WsuNamespace);
                // A fixed Id, so every timestamp carries the same value.
                writer.WriteAttributeString("wsu", "Id", WsuNamespace, "_0");
                writer.WriteElementString("wsu", "Created", WsuNamespace, createdText);
                writer.WriteElementString("wsu", "Expires", WsuNamespace, FormatTime(this.created + TimestampLifetime));
                writer.WriteEndElement();
            }

            writer.WriteStartElement("wsse", "UsernameToken", WsseNamespace);
            writer.WriteElementString("wsse", "Username", WsseNamespace, this.username);
            writer.WriteStartElement("wsse", "Password", WsseNamespace);
            writer.WriteAttributeString("Type", PasswordDigestType);
            // The digest covers createdText, so changing the format or the value written at the
            // later Created breaks verification.
            writer.WriteString(ComputePasswordDigest(this.nonce, createdText, this.password));
            writer.WriteEndElement();
            writer.WriteStartElement("wsse", "Nonce", WsseNamespace);
            writer.WriteAttributeString("EncodingType", Base64EncodingType);
            writer.WriteString(Convert.ToBase64String(this.nonce));
            writer.WriteEndElement();
            writer.WriteElementString("wsu", "Created", WsuNamespace, createdText);
            writer.WriteEndElement();
        }
    }
}
