/*
 * Client-side inspector that adds WS-Addressing data to outgoing event requests. When applied to a
 * client endpoint, it records the endpoint address and registers itself. Before each request it
 * copies the stored reference parameters into SOAP headers, sets the To header, and adds a
 * PullMessages action if the message has none.
 */
using System;
using System.Linq;
using System.ServiceModel.Channels;
using System.Xml;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
namespace JALNOBEX.Onvif.WCF
{
    class EventSubscriberMessageInspector : IClientMessageInspector, IEndpointBehavior
    {
        /// <summary>
        /// Set by ApplyClientBehavior, which runs before any request is sent; while it is null, To
        /// is left unchanged.
        /// </summary>
        string _to;
        private JALNOBEX.Onvif.Contract.Events.ReferenceParametersType _referenceParameters;

        public EventSubscriberMessageInspector(JALNOBEX.Onvif.Contract.Events.ReferenceParametersType referenceParameters)
        {
            this._referenceParameters = referenceParameters;
        }
        public void AfterReceiveReply(ref Message reply, object correlationState)
        { }

        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            if (_referenceParameters != null && _referenceParameters.Any != null)
            {
                // Each element becomes a header with the same name and namespace but only its
                // InnerText as the value, so nested child markup is flattened to text.
                foreach (XmlElement element in _referenceParameters.Any)
                {
                    MessageHeader header = MessageHeader.CreateHeader(
                        element.LocalName, element.NamespaceURI, element.InnerText
                     );
                    request.Headers.Add(header);
                }
            }

            if (this._to != null)
            {
                // Set, not added: a second To header makes Mono's channel fail with "multiple matching headers".
                request.Headers.To = new Uri(this._to);
            }

            // The default action header names the pull point PullMessages request and is marked
            // mustUnderstand by the final true.
            if (request.Headers.Action == null)
            {
                MessageHeader header = MessageHeader.CreateHeader(
                   "Action", "http://www.w3.org/2005/08/addressing", "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription/PullMessagesRequest", true
                );

                request.Headers.Add(header);
            }
            return null; 
        }

        public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {}

        public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
        {
            this._to = endpoint.Address.Uri.AbsoluteUri;
            clientRuntime.MessageInspectors.Add(this); 
       }

        public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
        {}

        public void Validate(System.ServiceModel.Description.ServiceEndpoint endpoint)
        {}
    }
}
