/*
 * Checks the WS-Security UsernameToken header against a fixed digest vector and against real
 * requests captured by a SoapStub. The two request tests share SendPingAndCaptureRequest, which
 * builds a SOAP 1.2 client through OnvifHelper with the credentials admin/secret. It sends one
 * Ping and returns the raw request text. The tests then parse that text and check the security
 * header it carries.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using JALNOBEX.Common.Types;
using JALNOBEX.Onvif.WCF;
using JALNOBEX.WCF.Common.UsernameToken;
using Xunit;
using EndPoint = JALNOBEX.Common.Types.EndPoint;

namespace JALNOBEX.Tests.Wcf
{
    public class UsernameTokenTests
    {
        /// <summary>
        /// The WS-Security extension and utility namespaces: Username, Password, Nonce and Security
        /// sit in the first, while Created and Timestamp sit in the second.
        /// </summary>
        private static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private static readonly XNamespace Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";

        [ServiceContract(Namespace = "urn:jalnobex:test")]
        public interface IPingContract
        {
            [OperationContract(Action = "urn:jalnobex:test/Ping", ReplyAction = "*")]
            [XmlSerializerFormat]
            Task<string> PingAsync(string value);
        }

        /// <summary>
        /// Wraps the contract channel in a ClientBase so it can be given as the client type to
        /// CreateSoap12Channel.
        /// </summary>
        public class PingClient : ClientBase<IPingContract>, IPingContract
        {
            public PingClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
            {
            }

            public Task<string> PingAsync(string value) => this.Channel.PingAsync(value);
        }

        [Fact]
        public void DigestMatchesTheOnvifProgrammersGuideVector()
        {
            // Nonce, Created, password and digest as printed in the ONVIF Application Programmer's Guide.
            var nonce = Convert.FromBase64String("LKqI6G/AikKCQrN0zqZFlg==");

            // ComputePasswordDigest takes the raw nonce bytes, the Created string and the
            // password, and returns the Base64 digest compared here.
            Assert.Equal("tuPHnTkVsKCkmge1NLPppEcEAAD=", UsernameTokenHeader.ComputePasswordDigest(nonce, "2010-09-16T07:50:45Z", "userpassword"));
        }

        [Fact]
        public void MessageKindPutsTheTokenOnTheWireWithADigestOfItsOwnNonceAndCreated()
        {
            var body = SendPingAndCaptureRequest(includeTimestamp: false);

            // Single fails the test unless the request holds exactly one Security element.
            var token = XDocument.Parse(body).Descendants(Wsse + "Security").Single().Element(Wsse + "UsernameToken");
            var nonce = Convert.FromBase64String(token.Element(Wsse + "Nonce").Value);
            var created = token.Element(Wsu + "Created").Value;
            string expected;
            using (var sha1 = SHA1.Create())
            {
                // Recomputes the digest from the values actually sent: SHA-1 over the nonce bytes
                // followed by the UTF-8 bytes of Created joined to "secret", then Base64. This
                // holds whatever nonce and time the client chose.
                expected = Convert.ToBase64String(sha1.ComputeHash(nonce.Concat(Encoding.UTF8.GetBytes(created + "secret")).ToArray()));
            }
            Assert.Equal("admin", token.Element(Wsse + "Username").Value);
            // The Type attribute is a full URI, so only its fragment is checked.
            Assert.EndsWith("#PasswordDigest", token.Element(Wsse + "Password").Attribute("Type").Value);
            Assert.Equal(expected, token.Element(Wsse + "Password").Value);
        }

        [Fact]
        public void TimestampKindAlsoSendsAWsuTimestamp()
        {
            var body = SendPingAndCaptureRequest(includeTimestamp: true);

            var security = XDocument.Parse(body).Descendants(Wsse + "Security").Single();
            // The null-conditional makes a missing Timestamp fail the assertion instead of
            // throwing a NullReferenceException.
            Assert.NotNull(security.Element(Wsu + "Timestamp")?.Element(Wsu + "Expires"));
            Assert.NotNull(security.Element(Wsse + "UsernameToken"));
        }

        private static string SendPingAndCaptureRequest(bool includeTimestamp)
        {
            using (var stub = new SoapStub("<PingResponse xmlns=\"urn:jalnobex:test\"><PingResult>pong</PingResult></PingResponse>"))
            {
                // "admin" and "secret" are the username and password the request tests expect to
                // see on the wire and in the digest.
                var connection = new ConnectionData(new EndPoint(false, "127.0.0.1", 80), "admin", "secret");
                var client = OnvifHelper.CreateSoap12Channel<PingClient, IPingContract>(new EndpointAddress(stub.Address), connection, false,
                    includeTimestamp ? SecurityKind.MessageWithRequestTimestamp : SecurityKind.Message, false);

                Assert.Equal("pong", client.PingAsync("ping").Result);
                client.Abort();
                // The reply has already arrived here, so the stub's task has finished and Request
                // returns without waiting.
                return stub.Request;
            }
        }
    }
}
