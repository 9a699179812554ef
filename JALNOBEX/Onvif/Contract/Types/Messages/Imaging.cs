/*
 * Defines the two message contracts of the imaging GetPresets exchange: the request wraps one
 * string VideoSourceToken and the reply wraps an ImagingPreset array, each inside a wrapper
 * element named after the operation in the imaging namespace.
 */
namespace JALNOBEX.Onvif.Contract.Types
{
    /// <summary>
    /// Request of the imaging service GetPresets operation (timg:GetPresets).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPresets", WrapperNamespace="http://www.onvif.org/ver20/imaging/wsdl", IsWrapped=true)]
    public class GetPresetsRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl", Order=0)]
        public string VideoSourceToken;

        public GetPresetsRequest()
        {
        }

        public GetPresetsRequest(string VideoSourceToken)
        {
            this.VideoSourceToken = VideoSourceToken;
        }
    }

    /// <summary>
    /// Reply of the imaging service GetPresets operation (timg:GetPresetsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPresetsResponse", WrapperNamespace="http://www.onvif.org/ver20/imaging/wsdl", IsWrapped=true)]
    public class GetPresetsResponse
    {
        /// <summary>
        /// Under XmlSerializer the XmlElementAttribute below writes each preset as its own Preset
        /// element, so two presets become two siblings inside the wrapper, and a null array writes
        /// none.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/imaging/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Preset")]
        public ImagingPreset[] Preset;

        public GetPresetsResponse()
        {
        }

        public GetPresetsResponse(ImagingPreset[] Preset)
        {
            this.Preset = Preset;
        }
    }
}
