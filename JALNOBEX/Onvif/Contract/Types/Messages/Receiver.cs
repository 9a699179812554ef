/*
 * Defines the bodies of the receiver service GetReceivers call in the ver10 receiver namespace.
 * The request is an empty wrapper element with no parameters. In the reply, each Receiver in the
 * array is written as a repeated Receivers element directly inside the GetReceiversResponse
 * wrapper.
 */
namespace JALNOBEX.Onvif.Contract.Types
{
    /// <summary>
    /// Request of the receiver service GetReceivers operation (trv:GetReceivers).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReceivers", WrapperNamespace="http://www.onvif.org/ver10/receiver/wsdl", IsWrapped=true)]
    public class GetReceiversRequest
    {
    }

    /// <summary>
    /// Reply of the receiver service GetReceivers operation (trv:GetReceiversResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReceiversResponse", WrapperNamespace="http://www.onvif.org/ver10/receiver/wsdl", IsWrapped=true)]
    public class GetReceiversResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/receiver/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Receivers")]
        public Receiver[] Receivers;

        public GetReceiversResponse()
        {
        }

        public GetReceiversResponse(Receiver[] Receivers)
        {
            this.Receivers = Receivers;
        }
    }
}
