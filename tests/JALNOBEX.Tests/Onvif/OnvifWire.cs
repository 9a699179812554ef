using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.Tests.Onvif
{
    /// <summary>
    /// Writes requests and reads replies with WCF's own XmlSerializer formatting, as the clients put them on
    /// the wire: message contracts through TypedMessageConverter, operations with plain parameters through the
    /// formatter of the client operation, set up as the program's clients are.
    /// </summary>
    public static class OnvifWire
    {
        public const string Soap12 = "http://www.w3.org/2003/05/soap-envelope";

        /// <summary>
        /// The envelope namespaces a camera declares once on its reply, as gSOAP based devices do.
        /// </summary>
        public const string CameraNamespaces =
            "xmlns:SOAP-ENV=\"" + Soap12 + "\" xmlns:wsa5=\"http://www.w3.org/2005/08/addressing\" " +
            "xmlns:tt=\"http://www.onvif.org/ver10/schema\" xmlns:tds=\"http://www.onvif.org/ver10/device/wsdl\" " +
            "xmlns:trt=\"http://www.onvif.org/ver10/media/wsdl\" xmlns:tptz=\"http://www.onvif.org/ver20/ptz/wsdl\" " +
            "xmlns:timg=\"http://www.onvif.org/ver20/imaging/wsdl\"";

        /// <summary>
        /// The SOAP 1.2 envelope written for a message contract request, parsed back from its text.
        /// </summary>
        public static XElement Request<T>(T request, string action)
        {
            var converter = TypedMessageConverter.Create(typeof(T), action, new XmlSerializerFormatAttribute());
            return Text(converter.ToMessage(request, MessageVersion.Soap12WSAddressing10));
        }

        /// <summary>
        /// A message contract reply read from the body a camera sends.
        /// </summary>
        public static T Reply<T>(string body, string action)
        {
            var converter = TypedMessageConverter.Create(typeof(T), action, new XmlSerializerFormatAttribute());
            return (T)converter.FromMessage(Envelope(body));
        }

        /// <summary>
        /// The formatter of one client operation of a service contract, set up as OnvifHelper sets up the program's
        /// clients (under Mono, Task-returning operations get the TaskOperationsBehavior).
        /// </summary>
        public static IClientMessageFormatter Formatter<TContract>(string operation)
        {
            var factory = new ChannelFactory<TContract>(new CustomBinding(
                new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, System.Text.Encoding.UTF8),
                new HttpTransportBindingElement()), new EndpointAddress("http://127.0.0.1/onvif/service"));
            if (TaskOperationsBehavior.IsNeeded)
            {
                factory.Endpoint.Behaviors.Add(new TaskOperationsBehavior());
            }
            var grab = new GrabOperation(operation);
            factory.Endpoint.Behaviors.Add(grab);
            factory.CreateChannel();
            factory.Abort();
            return grab.Formatter;
        }

        /// <summary>
        /// The reply value a client formatter read, taken out of the completed Task where the operation returns one.
        /// </summary>
        public static T Result<T>(object reply)
        {
            return reply is Task<T> task ? task.Result : (T)reply;
        }

        /// <summary>
        /// The reply envelope of a camera around the given body.
        /// </summary>
        public static Message Envelope(string body)
        {
            var text = "<SOAP-ENV:Envelope " + CameraNamespaces + "><SOAP-ENV:Header></SOAP-ENV:Header><SOAP-ENV:Body>" + body +
                "</SOAP-ENV:Body></SOAP-ENV:Envelope>";
            return Message.CreateMessage(XmlReader.Create(new StringReader(text)), int.MaxValue, MessageVersion.Soap12WSAddressing10);
        }

        public static XElement Text(Message message)
        {
            var writer = new StringWriter();
            using (var xml = XmlWriter.Create(writer))
            {
                message.WriteMessage(xml);
            }
            return XElement.Parse(writer.ToString());
        }

        private sealed class GrabOperation : IEndpointBehavior
        {
            private readonly string operation;

            public GrabOperation(string operation)
            {
                this.operation = operation;
            }

            public IClientMessageFormatter Formatter { get; private set; }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
            {
            }

            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
            {
                foreach (var op in clientRuntime.Operations)
                {
                    if (op.Name == this.operation)
                    {
                        this.Formatter = op.Formatter;
                    }
                }
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
            {
            }

            public void Validate(ServiceEndpoint endpoint)
            {
            }
        }
    }
}
