/*
 * Message contracts for asking the replay service for a playback URI. The request carries a stream
 * setup and a recording token as two ordered body parts inside a GetReplayUri wrapper. The reply
 * returns one URI inside a GetReplayUriResponse wrapper. Both messages use the replay WSDL
 * namespace.
 */
namespace JALNOBEX.Onvif.Contract.Types
{
    /// <summary>
    /// Request of the replay service GetReplayUri operation (trp:GetReplayUri).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReplayUri", WrapperNamespace="http://www.onvif.org/ver10/replay/wsdl", IsWrapped=true)]
    public class GetReplayUriRequest
    {
        /// <summary>
        /// Order fixes the sequence of elements in the wrapped body, so StreamSetup is written
        /// before RecordingToken.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/replay/wsdl", Order=0)]
        public StreamSetup StreamSetup;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/replay/wsdl", Order=1)]
        public string RecordingToken;

        public GetReplayUriRequest()
        {
        }

        public GetReplayUriRequest(StreamSetup StreamSetup, string RecordingToken)
        {
            this.StreamSetup = StreamSetup;
            this.RecordingToken = RecordingToken;
        }
    }

    /// <summary>
    /// Reply of the replay service GetReplayUri operation (trp:GetReplayUriResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReplayUriResponse", WrapperNamespace="http://www.onvif.org/ver10/replay/wsdl", IsWrapped=true)]
    public class GetReplayUriResponse
    {
        /// <summary>
        /// DataType anyURI types the element as xs:anyURI for the serializer, but the field stays a
        /// plain string, so the URI is not parsed or checked here.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/replay/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string Uri;

        public GetReplayUriResponse()
        {
        }

        public GetReplayUriResponse(string Uri)
        {
            this.Uri = Uri;
        }
    }
}
