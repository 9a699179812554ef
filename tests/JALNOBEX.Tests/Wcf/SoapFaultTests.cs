using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using JALNOBEX.Common.Errors;
using JALNOBEX.WCF.Common;
using Xunit;

namespace JALNOBEX.Tests.Wcf
{
    public class SoapFaultTests
    {
        [ServiceContract(Namespace = "urn:jalnobex:test")]
        public interface IPingContract
        {
            [OperationContract(Action = "urn:jalnobex:test/Ping", ReplyAction = "*")]
            [XmlSerializerFormat]
            string Ping(string value);
        }

        private static string Fault(string subcodes) =>
            "<env:Envelope xmlns:env=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ter=\"http://www.onvif.org/ver10/error\">" +
            "<env:Body><env:Fault><env:Code><env:Value>env:Sender</env:Value>" + subcodes + "</env:Code>" +
            "<env:Reason><env:Text xml:lang=\"en\">Sender not Authorized</env:Text></env:Reason></env:Fault></env:Body></env:Envelope>";

        [Fact]
        public void NotAuthorizedFaultGivesTheCodeBaseWCFClientEscalatesOn()
        {
            var fault = SoapFault.Parse(Fault("<env:Subcode><env:Value>ter:NotAuthorized</env:Value></env:Subcode>"));

            Assert.Equal("Sender", fault.Code);
            Assert.Equal(new[] { "NotAuthorized" }, fault.SubCodes);
            Assert.Equal("Sender not Authorized", fault.Reason);
            Assert.Equal(13100, fault.ErrorCode);
        }

        [Fact]
        public void FaultIsReadFromThe400WebExceptionAgainAndAgain()
        {
            using (var stub = new SoapStub("<env:Fault xmlns:env=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ter=\"http://www.onvif.org/ver10/error\"><env:Code><env:Value>env:Sender</env:Value>" +
                "<env:Subcode><env:Value>ter:NotAuthorized</env:Value></env:Subcode></env:Code></env:Fault>", HttpStatusCode.BadRequest))
            {
                var request = WebRequest.Create(stub.Address);
                request.Method = "POST";
                using (var writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write("<a/>");
                }
                var ex = Assert.Throws<WebException>(() => request.GetResponse());

                Assert.Equal(13100, SoapFault.Parse(ex).ErrorCode);
                Assert.Equal(13100, SoapFault.Parse(ex).ErrorCode);
            }
        }

        [Fact]
        public void FaultWhosePrefixIsDeclaredOnTheEnvelopeReachesTheCallerWithItsSubcode()
        {
            using (var stub = new SoapStub("<s:Fault><s:Code><s:Value>s:Sender</s:Value><s:Subcode><s:Value>ter:NotAuthorized</s:Value></s:Subcode></s:Code>" +
                "<s:Reason><s:Text xml:lang=\"en\">Sender not Authorized</s:Text></s:Reason></s:Fault>",
                HttpStatusCode.InternalServerError, "xmlns:ter=\"http://www.onvif.org/ver10/error\""))
            {
                var encoding = FaultNamespaceEncodingBindingElement.ForRuntime(new TextMessageEncodingBindingElement(MessageVersion.Soap12, Encoding.UTF8));
                var factory = new ChannelFactory<IPingContract>(new CustomBinding(encoding, new HttpTransportBindingElement()), new EndpointAddress(stub.Address));

                var fault = Assert.ThrowsAny<FaultException>(() => factory.CreateChannel().Ping("ping"));

                Assert.Equal("NotAuthorized", fault.Code.SubCode.Name);
                factory.Abort();
            }
        }

        [Fact]
        public void InnermostKnownSubcodeGivesTheErrorCode()
        {
            var fault = SoapFault.Parse(Fault(
                "<env:Subcode><env:Value>ter:InvalidArgs</env:Value><env:Subcode><env:Value>ter:InvalidArgVal</env:Value></env:Subcode></env:Subcode>"));

            Assert.Equal((int)ErrorCodes.InvalidArgVal, fault.ErrorCode);
        }

        [Fact]
        public void BodyWithoutFaultGivesNull()
        {
            Assert.Null(SoapFault.Parse("<env:Envelope xmlns:env=\"http://www.w3.org/2003/05/soap-envelope\"><env:Body><a/></env:Body></env:Envelope>"));
        }

        [Fact]
        public void FaultExceptionBecomesOperationFaultWithItsSubcode()
        {
            var code = FaultCode.CreateSenderFaultCode(new FaultCode("ActionNotSupported", "http://www.onvif.org/ver10/error"));
            var fault = new FaultException(new FaultReason("Optional action not implemented"), code);

            var ex = ExceptionFactory.Create(fault, "GetAudioOutputs", "10.0.0.5");

            Assert.Equal("ActionNotSupported", ex.SubCode);
            Assert.Equal(ErrorCodes.ActionNotSupported, ex.ErrorCode);
            Assert.Contains("10.0.0.5", ex.Message);
        }
    }
}
