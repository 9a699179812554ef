/*
 * Defines the request and reply bodies that WCF exchanges for PTZ service calls, one class for
 * each side of each operation. Because IsWrapped is set, a class's public fields become child
 * elements of one wrapper element, named by WrapperName and placed in the ver20 PTZ namespace. A
 * caller builds a request either with the empty constructor and field assignments or with the
 * constructor that takes every field, then reads the fields of the matching response after the
 * call. Order on each MessageBodyMember fixes where the element sits inside the wrapper, whatever
 * order the fields are declared or assigned in. When the XmlSerializer formats these bodies, array
 * fields with an XmlElement name are written as one repeated element per entry.
 */
namespace JALNOBEX.Onvif.Contract.Types
{
    /// <summary>
    /// Request of the PTZ service GetNodes operation (tptz:GetNodes).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNodes", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class GetNodesRequest
    {
        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        public string DeviceToken;

        /// <summary>
        /// The serializer uses this constructor to create an empty instance and then fill
        /// DeviceToken from the incoming XML. A caller who uses it and assigns nothing gets a null
        /// DeviceToken.
        /// </summary>
        public GetNodesRequest()
        {
        }

        /// <summary>
        /// Sets the filter in one step. Passing null gives the same object as the empty
        /// constructor.
        /// </summary>
        public GetNodesRequest(string DeviceToken)
        {
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the PTZ service GetNodes operation (tptz:GetNodesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetNodesResponse", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class GetNodesResponse
    {
        /// <summary>
        /// Each node is written as its own PTZNode element directly under the wrapper, with no list
        /// element around them, because the XmlElement name applies to each array entry. An empty
        /// array and a null array both produce no PTZNode elements.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("PTZNode")]
        public PTZNode[] PTZNode;

        public GetNodesResponse()
        {
        }

        /// <summary>
        /// Stores the caller's array reference, not a copy, so later changes to that array show in
        /// this reply.
        /// </summary>
        public GetNodesResponse(PTZNode[] PTZNode)
        {
            this.PTZNode = PTZNode;
        }
    }

    /// <summary>
    /// Request of the PTZ service GetConfigurations operation (tptz:GetConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetConfigurations", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class GetConfigurationsRequest
    {
        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        public string DeviceToken;

        /// <summary>
        /// The serializer uses this constructor, as do callers who want no device filter.
        /// DeviceToken stays null.
        /// </summary>
        public GetConfigurationsRequest()
        {
        }

        /// <summary>
        /// Equivalent to the empty constructor followed by setting DeviceToken.
        /// </summary>
        public GetConfigurationsRequest(string DeviceToken)
        {
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the PTZ service GetConfigurations operation (tptz:GetConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class GetConfigurationsResponse
    {
        /// <summary>
        /// Each configuration is written as its own PTZConfiguration element, in array order, with
        /// no enclosing list element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("PTZConfiguration")]
        public PTZConfiguration[] PTZConfiguration;

        public GetConfigurationsResponse()
        {
        }

        public GetConfigurationsResponse(PTZConfiguration[] PTZConfiguration)
        {
            this.PTZConfiguration = PTZConfiguration;
        }
    }

    /// <summary>
    /// Request of the PTZ service GetCompatibleConfigurations operation (tptz:GetCompatibleConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleConfigurations", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class GetCompatibleConfigurationsRequest
    {
        /// <summary>
        /// The only body element, at Order 0. It names the profile whose compatible configurations
        /// are requested.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        public string ProfileToken;

        public GetCompatibleConfigurationsRequest()
        {
        }

        public GetCompatibleConfigurationsRequest(string ProfileToken)
        {
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the PTZ service GetCompatibleConfigurations operation (tptz:GetCompatibleConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class GetCompatibleConfigurationsResponse
    {
        /// <summary>
        /// Uses the same element name and item type as GetConfigurationsResponse, so code that
        /// reads one array can read the other; only the wrapper element differs.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("PTZConfiguration")]
        public PTZConfiguration[] PTZConfiguration;

        public GetCompatibleConfigurationsResponse()
        {
        }

        public GetCompatibleConfigurationsResponse(PTZConfiguration[] PTZConfiguration)
        {
            this.PTZConfiguration = PTZConfiguration;
        }
    }

    /// <summary>
    /// Request of the PTZ service ContinuousMove operation (tptz:ContinuousMove).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="ContinuousMove", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class ContinuousMoveRequest
    {
        /// <summary>
        /// ProfileToken, Velocity and Timeout go into the body in Order 0, 1 and 2. Changing these
        /// Order values changes the element sequence the receiver gets.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        public string ProfileToken;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=1)]
        public PTZSpeed Velocity;

        /// <summary>
        /// Timeout is stored as text and marked with the XML Schema duration type, so the string
        /// must already be in duration form, for example PT5S for five seconds. No TimeSpan
        /// conversion happens here.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string Timeout;

        public ContinuousMoveRequest()
        {
        }

        /// <summary>
        /// The arguments map one to one onto the three fields in body order.
        /// </summary>
        public ContinuousMoveRequest(string ProfileToken, PTZSpeed Velocity, string Timeout)
        {
            this.ProfileToken = ProfileToken;
            this.Velocity = Velocity;
            this.Timeout = Timeout;
        }
    }

    /// <summary>
    /// Reply of the PTZ service ContinuousMove operation (tptz:ContinuousMoveResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="ContinuousMoveResponse", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class ContinuousMoveResponse
    {
    }

    /// <summary>
    /// Request of the PTZ service GetPresets operation (tptz:GetPresets).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPresets", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class GetPresetsRequest1
    {
        /// <summary>
        /// The only body element. It names the profile whose presets the reply lists.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        public string ProfileToken;

        public GetPresetsRequest1()
        {
        }

        public GetPresetsRequest1(string ProfileToken)
        {
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the PTZ service GetPresets operation (tptz:GetPresetsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPresetsResponse", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class GetPresetsResponse1
    {
        /// <summary>
        /// Each preset is written as its own Preset element directly inside the GetPresetsResponse
        /// wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Preset")]
        public PTZPreset[] Preset;

        public GetPresetsResponse1()
        {
        }

        public GetPresetsResponse1(PTZPreset[] Preset)
        {
            this.Preset = Preset;
        }
    }

    /// <summary>
    /// Request of the PTZ service SetPreset operation (tptz:SetPreset).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetPreset", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class SetPresetRequest
    {
        /// <summary>
        /// The body order is ProfileToken, PresetName, PresetToken, at Order 0 to 2.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        public string ProfileToken;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=1)]
        public string PresetName;

        /// <summary>
        /// This field can be left null in a request. SetPresetResponse has a PresetToken field of
        /// its own, which carries a token back to the caller.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=2)]
        public string PresetToken;

        public SetPresetRequest()
        {
        }

        public SetPresetRequest(string ProfileToken, string PresetName, string PresetToken)
        {
            this.ProfileToken = ProfileToken;
            this.PresetName = PresetName;
            this.PresetToken = PresetToken;
        }
    }

    /// <summary>
    /// Reply of the PTZ service SetPreset operation (tptz:SetPresetResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetPresetResponse", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class SetPresetResponse
    {
        /// <summary>
        /// The only element of the reply: the preset token reported back for the SetPreset call.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        public string PresetToken;

        public SetPresetResponse()
        {
        }

        public SetPresetResponse(string PresetToken)
        {
            this.PresetToken = PresetToken;
        }
    }

    /// <summary>
    /// Request of the PTZ service GetPresetTours operation (tptz:GetPresetTours).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPresetTours", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class GetPresetToursRequest
    {
        /// <summary>
        /// The only body element. It names the profile whose preset tours are requested.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        public string ProfileToken;

        public GetPresetToursRequest()
        {
        }

        public GetPresetToursRequest(string ProfileToken)
        {
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the PTZ service GetPresetTours operation (tptz:GetPresetToursResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetPresetToursResponse", WrapperNamespace="http://www.onvif.org/ver20/ptz/wsdl", IsWrapped=true)]
    public class GetPresetToursResponse
    {
        /// <summary>
        /// Each tour is written as its own PresetTour element, with no enclosing list element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("PresetTour")]
        public PresetTour[] PresetTour;

        public GetPresetToursResponse()
        {
        }

        public GetPresetToursResponse(PresetTour[] PresetTour)
        {
            this.PresetTour = PresetTour;
        }
    }
}
