/*
 * Tests a channel whose contract method returns a Task and is named with an Async suffix, against
 * a SoapStub on loopback. The test checks the decoded return value and the operation element sent
 * in the request body.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using JALNOBEX.WCF.Common;
using Xunit;

namespace JALNOBEX.Tests.Wcf
{
    public class TaskOperationsTests
    {
        [ServiceContract(Namespace = "http://www.onvif.org/ver10/events/wsdl")]
        public interface ICapsContract
        {
            /// <summary>
            /// ReplyAction "*" accepts the stub's reply whatever its action header.
            /// </summary>
            [OperationContract(Action = "http://www.onvif.org/ver10/events/wsdl/EventPortType/GetServiceCapabilities", ReplyAction = "*")]
            [XmlSerializerFormat]
            [return: MessageParameter(Name = "Capabilities")]
            Task<string> GetServiceCapabilitiesAsync();
        }

        [Fact]
        public void TaskOperationSendsTheOperationNameWithoutAsyncAndReturnsTheReply()
        {
            using (var stub = new SoapStub("<tev:GetServiceCapabilitiesResponse xmlns:tev=\"http://www.onvif.org/ver10/events/wsdl\"><tev:Capabilities>all</tev:Capabilities></tev:GetServiceCapabilitiesResponse>"))
            {
                // SOAP 1.2 text encoding over HTTP matches the envelope namespace and content type
                // the stub replies with.
                var binding = new CustomBinding(new TextMessageEncodingBindingElement(MessageVersion.Soap12, Encoding.UTF8), new HttpTransportBindingElement());
                var factory = new ChannelFactory<ICapsContract>(binding, new EndpointAddress(stub.Address));
                // The behavior is attached only when IsNeeded reports true, so the same assertions
                // run either way.
                if (TaskOperationsBehavior.IsNeeded)
                {
                    factory.Endpoint.Behaviors.Add(new TaskOperationsBehavior());
                }

                Assert.Equal("all", factory.CreateChannel().GetServiceCapabilitiesAsync().Result);
                XNamespace tev = "http://www.onvif.org/ver10/events/wsdl";
                // Passes only if the body's child is named GetServiceCapabilities, without the
                // Async suffix of the method.
                Assert.NotNull(XDocument.Parse(stub.Request).Root.Element(XName.Get("Body", "http://www.w3.org/2003/05/soap-envelope")).Element(tev + "GetServiceCapabilities"));
                factory.Close();
            }
        }
    }
}
