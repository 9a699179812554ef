/*
 * Defines the wrapped SOAP message contracts for the deviceIO operations and for the relay output
 * operations, one request class and one reply class per operation. WCF wraps each class's body
 * members in an element named by WrapperName in WrapperNamespace and writes those members in
 * ascending Order. The classes share no state: each only holds public fields, and its constructors
 * copy arguments into them. Most wrappers use the deviceIO namespace, but the GetRelayOutputs and
 * SetRelayOutputState pairs use the device namespace, so moving a class between namespaces changes
 * the XML the other side receives. Replies to the Set operations declare no body members, so their
 * wrapper element is empty.
 */
namespace JALNOBEX.Onvif.Contract.Types
{
    /// <summary>
    /// Request of the deviceIO service GetRelayOutputOptions operation (tmd:GetRelayOutputOptions).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRelayOutputOptions", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetRelayOutputOptionsRequest
    {
        /// <summary>
        /// The only body member of this request, so it is written at Order 0 directly inside the
        /// GetRelayOutputOptions wrapper element in the deviceIO namespace.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string RelayOutputToken;

        /// <summary>
        /// Leaves RelayOutputToken null, so a request built this way and sent unchanged names no
        /// relay output.
        /// </summary>
        public GetRelayOutputOptionsRequest()
        {
        }

        /// <summary>
        /// The parameter has the same name as the field, so the this. prefix in the body is what
        /// sends the value to the field.
        /// </summary>
        public GetRelayOutputOptionsRequest(string RelayOutputToken)
        {
            // Without this., the statement would assign the parameter to itself and the field
            // would stay null.
            this.RelayOutputToken = RelayOutputToken;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service GetRelayOutputOptions operation (tmd:GetRelayOutputOptionsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRelayOutputOptionsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetRelayOutputOptionsResponse
    {
        /// <summary>
        /// With XmlSerializer, XmlElement("RelayOutputOptions") writes each array item as its own
        /// RelayOutputOptions element directly inside the reply wrapper, with no enclosing array
        /// element. A null array and an empty one both write no items.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RelayOutputOptions")]
        public RelayOutputOptions[] RelayOutputOptions;

        /// <summary>
        /// A reply built this way holds a null array, so code that reads RelayOutputOptions must
        /// allow for null before counting or indexing.
        /// </summary>
        public GetRelayOutputOptionsResponse()
        {
        }

        /// <summary>
        /// Stores the caller's array reference, not a copy, so later changes the caller makes to
        /// that array also appear in this reply.
        /// </summary>
        public GetRelayOutputOptionsResponse(RelayOutputOptions[] RelayOutputOptions)
        {
            this.RelayOutputOptions = RelayOutputOptions;
        }
    }

    /// <summary>
    /// Request of the deviceIO service GetAudioSources operation (tmd:GetAudioSources).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSources", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioSourcesRequest
    {
    }

    /// <summary>
    /// Reply of the deviceIO service GetAudioSources operation (tmd:GetAudioSourcesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourcesResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioSourcesResponse
    {
        /// <summary>
        /// Each audio source token becomes a separate Token element in the reply wrapper. For three
        /// sources the body holds three sibling Token elements in array order.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Token")]
        public string[] Token;

        /// <summary>
        /// Leaves Token null, which the serializer writes as no Token elements at all.
        /// </summary>
        public GetAudioSourcesResponse()
        {
        }

        /// <summary>
        /// Keeps the caller's array as is. Duplicate or null entries are not filtered, so each
        /// entry is written exactly as it appears.
        /// </summary>
        public GetAudioSourcesResponse(string[] Token)
        {
            this.Token = Token;
        }
    }

    /// <summary>
    /// Request of the deviceIO service GetAudioOutputs operation (tmd:GetAudioOutputs).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputs", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioOutputsRequest
    {
    }

    /// <summary>
    /// Reply of the deviceIO service GetAudioOutputs operation (tmd:GetAudioOutputsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioOutputsResponse
    {
        /// <summary>
        /// Same layout as the audio source reply: one Token element per audio output, in array
        /// order. The element name comes from the attribute, not from the field.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Token")]
        public string[] Token;

        /// <summary>
        /// Leaves the token array null until the serializer or a caller fills it.
        /// </summary>
        public GetAudioOutputsResponse()
        {
        }

        /// <summary>
        /// Stores the array reference, so the reply and the caller share one array.
        /// </summary>
        public GetAudioOutputsResponse(string[] Token)
        {
            this.Token = Token;
        }
    }

    /// <summary>
    /// Request of the deviceIO service GetVideoSources operation (tmd:GetVideoSources).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSources", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoSourcesRequest
    {
    }

    /// <summary>
    /// Reply of the deviceIO service GetVideoSources operation (tmd:GetVideoSourcesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourcesResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoSourcesResponse
    {
        /// <summary>
        /// Video source tokens use the same flat layout of repeated Token elements. An empty reply
        /// and a reply with a null array look the same on the wire.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Token")]
        public string[] Token;

        /// <summary>
        /// Leaves Token null; readers must check for null before iterating.
        /// </summary>
        public GetVideoSourcesResponse()
        {
        }

        /// <summary>
        /// Copies only the reference, so later changes to the caller's array change what this reply
        /// serializes.
        /// </summary>
        public GetVideoSourcesResponse(string[] Token)
        {
            this.Token = Token;
        }
    }

    /// <summary>
    /// Request of the deviceIO service GetVideoOutputs operation (tmd:GetVideoOutputs).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoOutputs", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoOutputsRequest
    {
    }

    /// <summary>
    /// Reply of the deviceIO service GetVideoOutputs operation (tmd:GetVideoOutputsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoOutputsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoOutputsResponse
    {
        /// <summary>
        /// The three token replies above carry plain strings, but this reply carries whole
        /// VideoOutput items. Each item is written as a VideoOutputs element, a name set by the
        /// attribute and not by the item's type.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("VideoOutputs")]
        public VideoOutput[] VideoOutputs;

        /// <summary>
        /// Leaves VideoOutputs null until it is assigned.
        /// </summary>
        public GetVideoOutputsResponse()
        {
        }

        /// <summary>
        /// The parameter shadows the field of the same name, so the body needs this. to reach the
        /// field.
        /// </summary>
        public GetVideoOutputsResponse(VideoOutput[] VideoOutputs)
        {
            this.VideoOutputs = VideoOutputs;
        }
    }

    /// <summary>
    /// Request of the deviceIO service GetVideoSourceConfiguration operation (tmd:GetVideoSourceConfiguration).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoSourceConfigurationRequest
    {
        /// <summary>
        /// Picks the video source whose configuration the reply returns. It is the only part of the
        /// request body.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string VideoSourceToken;

        /// <summary>
        /// Leaves VideoSourceToken null; nothing here requires a token before sending.
        /// </summary>
        public GetVideoSourceConfigurationRequest()
        {
        }

        /// <summary>
        /// Stores the token unchanged. Empty or null values pass through without checks.
        /// </summary>
        public GetVideoSourceConfigurationRequest(string VideoSourceToken)
        {
            this.VideoSourceToken = VideoSourceToken;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service GetVideoSourceConfiguration operation (tmd:GetVideoSourceConfigurationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoSourceConfigurationResponse
    {
        /// <summary>
        /// No XmlElement attribute is applied, so the element takes the field name
        /// VideoSourceConfiguration in the deviceIO namespace. Renaming the field would rename the
        /// element on the wire.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VideoSourceConfiguration VideoSourceConfiguration;

        /// <summary>
        /// Leaves the configuration null, so a reply read without this part holds null.
        /// </summary>
        public GetVideoSourceConfigurationResponse()
        {
        }

        /// <summary>
        /// Stores the configuration object by reference, not as a copy.
        /// </summary>
        public GetVideoSourceConfigurationResponse(VideoSourceConfiguration VideoSourceConfiguration)
        {
            this.VideoSourceConfiguration = VideoSourceConfiguration;
        }
    }

    /// <summary>
    /// Request of the deviceIO service GetVideoOutputConfiguration operation (tmd:GetVideoOutputConfiguration).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoOutputConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoOutputConfigurationRequest
    {
        /// <summary>
        /// The video output counterpart of VideoSourceToken, likewise the only body part at Order
        /// 0.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string VideoOutputToken;

        public GetVideoOutputConfigurationRequest()
        {
        }

        /// <summary>
        /// Assigns the token through this. because the parameter shares the field's name.
        /// </summary>
        public GetVideoOutputConfigurationRequest(string VideoOutputToken)
        {
            this.VideoOutputToken = VideoOutputToken;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service GetVideoOutputConfiguration operation (tmd:GetVideoOutputConfigurationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoOutputConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoOutputConfigurationResponse
    {
        /// <summary>
        /// Single body part named after the field. The configuration object is stored and
        /// serialized as given.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VideoOutputConfiguration VideoOutputConfiguration;

        public GetVideoOutputConfigurationResponse()
        {
        }

        /// <summary>
        /// Keeps a reference to the caller's configuration; changes made to it afterwards show up
        /// in this reply.
        /// </summary>
        public GetVideoOutputConfigurationResponse(VideoOutputConfiguration VideoOutputConfiguration)
        {
            this.VideoOutputConfiguration = VideoOutputConfiguration;
        }
    }

    /// <summary>
    /// Request of the deviceIO service GetAudioSourceConfiguration operation (tmd:GetAudioSourceConfiguration).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourceConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioSourceConfigurationRequest
    {
        /// <summary>
        /// Names the audio source whose configuration is requested. It is written as an
        /// AudioSourceToken element because no other name is given.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string AudioSourceToken;

        public GetAudioSourceConfigurationRequest()
        {
        }

        /// <summary>
        /// Stores the token without validation; an empty string is sent as an empty element.
        /// </summary>
        public GetAudioSourceConfigurationRequest(string AudioSourceToken)
        {
            this.AudioSourceToken = AudioSourceToken;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service GetAudioSourceConfiguration operation (tmd:GetAudioSourceConfigurationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourceConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioSourceConfigurationResponse
    {
        /// <summary>
        /// The element name is taken from the field, AudioSourceConfiguration, which here matches
        /// the type name.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public AudioSourceConfiguration AudioSourceConfiguration;

        public GetAudioSourceConfigurationResponse()
        {
        }

        /// <summary>
        /// Stores the reference, so this reply and the caller share one configuration object.
        /// </summary>
        public GetAudioSourceConfigurationResponse(AudioSourceConfiguration AudioSourceConfiguration)
        {
            this.AudioSourceConfiguration = AudioSourceConfiguration;
        }
    }

    /// <summary>
    /// Request of the deviceIO service GetAudioOutputConfiguration operation (tmd:GetAudioOutputConfiguration).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioOutputConfigurationRequest
    {
        /// <summary>
        /// Audio output token, the only body part of this request.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string AudioOutputToken;

        public GetAudioOutputConfigurationRequest()
        {
        }

        /// <summary>
        /// The this. prefix separates the field from the parameter of the same name.
        /// </summary>
        public GetAudioOutputConfigurationRequest(string AudioOutputToken)
        {
            this.AudioOutputToken = AudioOutputToken;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service GetAudioOutputConfiguration operation (tmd:GetAudioOutputConfigurationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioOutputConfigurationResponse
    {
        /// <summary>
        /// A single body part in the deviceIO namespace, holding the audio output configuration.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public AudioOutputConfiguration AudioOutputConfiguration;

        public GetAudioOutputConfigurationResponse()
        {
        }

        /// <summary>
        /// Stores the caller's object as is, with no copy and no null check.
        /// </summary>
        public GetAudioOutputConfigurationResponse(AudioOutputConfiguration AudioOutputConfiguration)
        {
            this.AudioOutputConfiguration = AudioOutputConfiguration;
        }
    }

    /// <summary>
    /// Request of the deviceIO service SetVideoSourceConfiguration operation (tmd:SetVideoSourceConfiguration).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetVideoSourceConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetVideoSourceConfigurationRequest
    {
        /// <summary>
        /// Configuration is written first (Order 0) and ForcePersistence second (Order 1) inside
        /// the SetVideoSourceConfiguration wrapper. The Order values, not the field order in the
        /// source, fix that sequence.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VideoSourceConfiguration Configuration;

        /// <summary>
        /// A bool has no unset state, so this part is always present in the request. With the
        /// parameterless constructor it is sent as false.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=1)]
        public bool ForcePersistence;

        /// <summary>
        /// Leaves Configuration null and ForcePersistence false. A request built this way and sent
        /// as is carries no configuration and a false flag.
        /// </summary>
        public SetVideoSourceConfigurationRequest()
        {
        }

        /// <summary>
        /// This overload takes both values, so a caller who uses it sets the persistence flag
        /// explicitly instead of relying on false.
        /// </summary>
        public SetVideoSourceConfigurationRequest(VideoSourceConfiguration Configuration, bool ForcePersistence)
        {
            // The order of these two assignments has no effect on the XML; the Order values on the
            // fields decide which element comes first.
            this.Configuration = Configuration;
            this.ForcePersistence = ForcePersistence;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service SetVideoSourceConfiguration operation (tmd:SetVideoSourceConfigurationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetVideoSourceConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetVideoSourceConfigurationResponse
    {
    }

    /// <summary>
    /// Request of the deviceIO service SetVideoOutputConfiguration operation (tmd:SetVideoOutputConfiguration).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetVideoOutputConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetVideoOutputConfigurationRequest
    {
        /// <summary>
        /// Video output configuration at Order 0, followed by the persistence flag, as in the video
        /// source Set request.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VideoOutputConfiguration Configuration;

        /// <summary>
        /// Always written, as a value type; false unless a caller sets it.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=1)]
        public bool ForcePersistence;

        /// <summary>
        /// Produces a request with a null configuration and a false flag.
        /// </summary>
        public SetVideoOutputConfigurationRequest()
        {
        }

        /// <summary>
        /// Stores both arguments; the configuration is kept by reference.
        /// </summary>
        public SetVideoOutputConfigurationRequest(VideoOutputConfiguration Configuration, bool ForcePersistence)
        {
            this.Configuration = Configuration;
            this.ForcePersistence = ForcePersistence;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service SetVideoOutputConfiguration operation (tmd:SetVideoOutputConfigurationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetVideoOutputConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetVideoOutputConfigurationResponse
    {
    }

    /// <summary>
    /// Request of the deviceIO service SetAudioSourceConfiguration operation (tmd:SetAudioSourceConfiguration).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetAudioSourceConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetAudioSourceConfigurationRequest
    {
        /// <summary>
        /// The audio source configuration to send, written before ForcePersistence because of its
        /// lower Order.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public AudioSourceConfiguration Configuration;

        /// <summary>
        /// The Order 1 flag follows the configuration element. Giving both fields the same Order
        /// would leave WCF to order them by name instead.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=1)]
        public bool ForcePersistence;

        public SetAudioSourceConfigurationRequest()
        {
        }

        /// <summary>
        /// Assigns both parts; nothing here checks that Configuration is non-null.
        /// </summary>
        public SetAudioSourceConfigurationRequest(AudioSourceConfiguration Configuration, bool ForcePersistence)
        {
            this.Configuration = Configuration;
            this.ForcePersistence = ForcePersistence;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service SetAudioSourceConfiguration operation (tmd:SetAudioSourceConfigurationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetAudioSourceConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetAudioSourceConfigurationResponse
    {
    }

    /// <summary>
    /// Request of the deviceIO service SetAudioOutputConfiguration operation (tmd:SetAudioOutputConfiguration).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetAudioOutputConfiguration", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetAudioOutputConfigurationRequest
    {
        /// <summary>
        /// Audio output configuration at Order 0 in the SetAudioOutputConfiguration wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public AudioOutputConfiguration Configuration;

        /// <summary>
        /// The second body part, always serialized because bool cannot be null.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=1)]
        public bool ForcePersistence;

        /// <summary>
        /// Leaves Configuration null and ForcePersistence false.
        /// </summary>
        public SetAudioOutputConfigurationRequest()
        {
        }

        /// <summary>
        /// Takes the configuration and the flag in the same order as their Order values, 0 then 1.
        /// </summary>
        public SetAudioOutputConfigurationRequest(AudioOutputConfiguration Configuration, bool ForcePersistence)
        {
            this.Configuration = Configuration;
            this.ForcePersistence = ForcePersistence;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service SetAudioOutputConfiguration operation (tmd:SetAudioOutputConfigurationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetAudioOutputConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetAudioOutputConfigurationResponse
    {
    }

    /// <summary>
    /// Request of the deviceIO service GetVideoSourceConfigurationOptions operation (tmd:GetVideoSourceConfigurationOptions).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceConfigurationOptions", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoSourceConfigurationOptionsRequest
    {
        /// <summary>
        /// The token sent to ask for the options of one video source, rather than its current
        /// configuration.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string VideoSourceToken;

        public GetVideoSourceConfigurationOptionsRequest()
        {
        }

        /// <summary>
        /// Stores the token unchanged through this., since the parameter shadows the field.
        /// </summary>
        public GetVideoSourceConfigurationOptionsRequest(string VideoSourceToken)
        {
            this.VideoSourceToken = VideoSourceToken;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service GetVideoSourceConfigurationOptions operation (tmd:GetVideoSourceConfigurationOptionsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceConfigurationOptionsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoSourceConfigurationOptionsResponse
    {
        /// <summary>
        /// Written under the field name VideoSourceConfigurationOptions, the same as its type name.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VideoSourceConfigurationOptions VideoSourceConfigurationOptions;

        public GetVideoSourceConfigurationOptionsResponse()
        {
        }

        /// <summary>
        /// Keeps the caller's options object by reference.
        /// </summary>
        public GetVideoSourceConfigurationOptionsResponse(VideoSourceConfigurationOptions VideoSourceConfigurationOptions)
        {
            this.VideoSourceConfigurationOptions = VideoSourceConfigurationOptions;
        }
    }

    /// <summary>
    /// Request of the deviceIO service GetVideoOutputConfigurationOptions operation (tmd:GetVideoOutputConfigurationOptions).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoOutputConfigurationOptions", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoOutputConfigurationOptionsRequest
    {
        /// <summary>
        /// Video output token, the single body part of this options request.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string VideoOutputToken;

        public GetVideoOutputConfigurationOptionsRequest()
        {
        }

        /// <summary>
        /// Copies the token into the field of the same name.
        /// </summary>
        public GetVideoOutputConfigurationOptionsRequest(string VideoOutputToken)
        {
            this.VideoOutputToken = VideoOutputToken;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service GetVideoOutputConfigurationOptions operation (tmd:GetVideoOutputConfigurationOptionsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoOutputConfigurationOptionsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetVideoOutputConfigurationOptionsResponse
    {
        /// <summary>
        /// Element named after the field, VideoOutputConfigurationOptions, in the deviceIO
        /// namespace.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public VideoOutputConfigurationOptions VideoOutputConfigurationOptions;

        public GetVideoOutputConfigurationOptionsResponse()
        {
        }

        /// <summary>
        /// Stores the options object as given, without a copy or a check.
        /// </summary>
        public GetVideoOutputConfigurationOptionsResponse(VideoOutputConfigurationOptions VideoOutputConfigurationOptions)
        {
            this.VideoOutputConfigurationOptions = VideoOutputConfigurationOptions;
        }
    }

    /// <summary>
    /// Request of the deviceIO service GetAudioSourceConfigurationOptions operation (tmd:GetAudioSourceConfigurationOptions).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourceConfigurationOptions", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioSourceConfigurationOptionsRequest
    {
        /// <summary>
        /// Audio source token for the options request, written at Order 0.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string AudioSourceToken;

        public GetAudioSourceConfigurationOptionsRequest()
        {
        }

        /// <summary>
        /// Assigns through this. because the parameter and the field share a name.
        /// </summary>
        public GetAudioSourceConfigurationOptionsRequest(string AudioSourceToken)
        {
            this.AudioSourceToken = AudioSourceToken;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service GetAudioSourceConfigurationOptions operation (tmd:GetAudioSourceConfigurationOptionsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourceConfigurationOptionsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioSourceConfigurationOptionsResponse
    {
        /// <summary>
        /// This field's name differs from its type's name, so the element is AudioSourceOptions,
        /// not AudioSourceConfigurationOptions. Renaming the field to match the type would change
        /// the element name peers read.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public AudioSourceConfigurationOptions AudioSourceOptions;

        public GetAudioSourceConfigurationOptionsResponse()
        {
        }

        /// <summary>
        /// Stores the options reference under the shorter field name that also sets the element
        /// name.
        /// </summary>
        public GetAudioSourceConfigurationOptionsResponse(AudioSourceConfigurationOptions AudioSourceOptions)
        {
            this.AudioSourceOptions = AudioSourceOptions;
        }
    }

    /// <summary>
    /// Request of the deviceIO service GetAudioOutputConfigurationOptions operation (tmd:GetAudioOutputConfigurationOptions).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputConfigurationOptions", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioOutputConfigurationOptionsRequest
    {
        /// <summary>
        /// Audio output token, the only body part of this request.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string AudioOutputToken;

        public GetAudioOutputConfigurationOptionsRequest()
        {
        }

        /// <summary>
        /// Copies the token into the field; null is accepted.
        /// </summary>
        public GetAudioOutputConfigurationOptionsRequest(string AudioOutputToken)
        {
            this.AudioOutputToken = AudioOutputToken;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service GetAudioOutputConfigurationOptions operation (tmd:GetAudioOutputConfigurationOptionsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputConfigurationOptionsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetAudioOutputConfigurationOptionsResponse
    {
        /// <summary>
        /// Like the audio source reply, the element name AudioOutputOptions comes from this field,
        /// not from the type AudioOutputConfigurationOptions.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public AudioOutputConfigurationOptions AudioOutputOptions;

        public GetAudioOutputConfigurationOptionsResponse()
        {
        }

        /// <summary>
        /// Keeps the caller's options object by reference.
        /// </summary>
        public GetAudioOutputConfigurationOptionsResponse(AudioOutputConfigurationOptions AudioOutputOptions)
        {
            this.AudioOutputOptions = AudioOutputOptions;
        }
    }

    /// <summary>
    /// Request of the deviceIO service GetRelayOutputs operation (tds:GetRelayOutputs).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRelayOutputs", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetRelayOutputsRequest1
    {
        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string DeviceToken;

        /// <summary>
        /// Leaves DeviceToken null. The GetRelayOutputs wrapper is still written, in the device
        /// namespace.
        /// </summary>
        public GetRelayOutputsRequest1()
        {
        }

        /// <summary>
        /// Stores the filter string unchanged.
        /// </summary>
        public GetRelayOutputsRequest1(string DeviceToken)
        {
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service GetRelayOutputs operation (tds:GetRelayOutputsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRelayOutputsResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class GetRelayOutputsResponse1
    {
        /// <summary>
        /// In the device namespace like its request wrapper. Each relay output is written as its
        /// own RelayOutputs element, with no enclosing array element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("RelayOutputs")]
        public RelayOutput[] RelayOutputs;

        /// <summary>
        /// Leaves RelayOutputs null until it is filled.
        /// </summary>
        public GetRelayOutputsResponse1()
        {
        }

        /// <summary>
        /// Stores the array reference rather than a copy.
        /// </summary>
        public GetRelayOutputsResponse1(RelayOutput[] RelayOutputs)
        {
            this.RelayOutputs = RelayOutputs;
        }
    }

    /// <summary>
    /// Request of the deviceIO service SetRelayOutputState operation (tds:SetRelayOutputState).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetRelayOutputState", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetRelayOutputStateRequest
    {
        /// <summary>
        /// The first of two body parts, in the device namespace, not in deviceIO as most other
        /// requests here are.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=0)]
        public string RelayOutputToken;

        /// <summary>
        /// Written after the token because of Order 1. With the parameterless constructor it keeps
        /// its type's default value.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", Order=1)]
        public RelayLogicalState LogicalState;

        /// <summary>
        /// Leaves the token null and LogicalState at its default.
        /// </summary>
        public SetRelayOutputStateRequest()
        {
        }

        /// <summary>
        /// Takes the token and the state in the same order they are written to the body.
        /// </summary>
        public SetRelayOutputStateRequest(string RelayOutputToken, RelayLogicalState LogicalState)
        {
            // The order of these assignments does not affect the XML; the Order attributes set the
            // element sequence.
            this.RelayOutputToken = RelayOutputToken;
            this.LogicalState = LogicalState;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service SetRelayOutputState operation (tds:SetRelayOutputStateResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetRelayOutputStateResponse", WrapperNamespace="http://www.onvif.org/ver10/device/wsdl", IsWrapped=true)]
    public class SetRelayOutputStateResponse
    {
    }

    /// <summary>
    /// Request of the deviceIO service GetDigitalInputs operation (tmd:GetDigitalInputs).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDigitalInputs", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetDigitalInputsRequest
    {
        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string DeviceToken;

        /// <summary>
        /// Leaves DeviceToken null; the GetDigitalInputs wrapper is still written in the deviceIO
        /// namespace.
        /// </summary>
        public GetDigitalInputsRequest()
        {
        }

        /// <summary>
        /// Stores the filter string as given, with no checks.
        /// </summary>
        public GetDigitalInputsRequest(string DeviceToken)
        {
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service GetDigitalInputs operation (tmd:GetDigitalInputsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetDigitalInputsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetDigitalInputsResponse
    {
        /// <summary>
        /// Each digital input is written as its own DigitalInputs element, with no enclosing array
        /// element, in the deviceIO namespace.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DigitalInputs")]
        public DigitalInput[] DigitalInputs;

        /// <summary>
        /// Leaves the array null, so code that reads it must check for null.
        /// </summary>
        public GetDigitalInputsResponse()
        {
        }

        /// <summary>
        /// Shares the caller's array instead of copying it.
        /// </summary>
        public GetDigitalInputsResponse(DigitalInput[] DigitalInputs)
        {
            this.DigitalInputs = DigitalInputs;
        }
    }

    /// <summary>
    /// Request of the deviceIO service SetDigitalInputConfigurations operation (tmd:SetDigitalInputConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetDigitalInputConfigurations", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetDigitalInputConfigurationsRequest
    {
        /// <summary>
        /// Uses the same element name and item type as GetDigitalInputsResponse, so an array read
        /// from that reply has the type this request accepts. Each item again becomes one
        /// DigitalInputs element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("DigitalInputs")]
        public DigitalInput[] DigitalInputs;

        /// <summary>
        /// Leaves DigitalInputs null, which writes no items into the Set request.
        /// </summary>
        public SetDigitalInputConfigurationsRequest()
        {
        }

        /// <summary>
        /// Stores the reference, so changes to the array before sending change the request.
        /// </summary>
        public SetDigitalInputConfigurationsRequest(DigitalInput[] DigitalInputs)
        {
            this.DigitalInputs = DigitalInputs;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service SetDigitalInputConfigurations operation (tmd:SetDigitalInputConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetDigitalInputConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SetDigitalInputConfigurationsResponse
    {
    }

    /// <summary>
    /// Request of the deviceIO service GetSerialPorts operation (tmd:GetSerialPorts).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSerialPorts", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetSerialPortsRequest
    {
    }

    /// <summary>
    /// Reply of the deviceIO service GetSerialPorts operation (tmd:GetSerialPortsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSerialPortsResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class GetSerialPortsResponse
    {
        /// <summary>
        /// The field and the element use the singular name SerialPort though the field holds an
        /// array; each port becomes one SerialPort element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("SerialPort")]
        public SerialPort[] SerialPort;

        /// <summary>
        /// Leaves the array null until it is filled.
        /// </summary>
        public GetSerialPortsResponse()
        {
        }

        /// <summary>
        /// Keeps the caller's array by reference.
        /// </summary>
        public GetSerialPortsResponse(SerialPort[] SerialPort)
        {
            this.SerialPort = SerialPort;
        }
    }

    /// <summary>
    /// Request of the deviceIO service SendReceiveSerialCommand operation (tmd:SendReceiveSerialCommand).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendReceiveSerialCommand", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SendReceiveSerialCommandRequest
    {
        /// <summary>
        /// Token is the first of five body parts, written in Order 0 to 4 sequence.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public string Token;

        /// <summary>
        /// The data part at Order 1. The reply carries the same SerialData type.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=1)]
        public SerialData SerialData;

        /// <summary>
        /// DataType="duration" marks the string as an xs:duration for XmlSerializer. It stays a
        /// string, so callers supply the lexical form themselves, for example PT2S for two seconds;
        /// it is not converted to or from TimeSpan.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string TimeOut;

        /// <summary>
        /// DataType="integer" keeps DataLength as text holding an xs:integer, a type with no fixed
        /// upper bound that a .NET int could overflow. Callers pass the digits themselves, such as
        /// "64".
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string DataLength;

        /// <summary>
        /// A plain string written last, at Order 4.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=4)]
        public string Delimiter;

        /// <summary>
        /// Leaves all five parts null. When they are set, they are still written in their Order
        /// sequence.
        /// </summary>
        public SendReceiveSerialCommandRequest()
        {
        }

        /// <summary>
        /// Takes all five parts positionally, in Order sequence. TimeOut, DataLength and Delimiter
        /// are all strings, so swapping two arguments still compiles but puts each value under the
        /// wrong element.
        /// </summary>
        public SendReceiveSerialCommandRequest(string Token, SerialData SerialData, string TimeOut, string DataLength, string Delimiter)
        {
            // These assignments can appear in any order; the wire order comes only from the Order
            // values.
            this.Token = Token;
            this.SerialData = SerialData;
            this.TimeOut = TimeOut;
            this.DataLength = DataLength;
            this.Delimiter = Delimiter;
        }
    }

    /// <summary>
    /// Reply of the deviceIO service SendReceiveSerialCommand operation (tmd:SendReceiveSerialCommandResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendReceiveSerialCommandResponse", WrapperNamespace="http://www.onvif.org/ver10/deviceIO/wsdl", IsWrapped=true)]
    public class SendReceiveSerialCommandResponse
    {
        /// <summary>
        /// The reply's only body part, using the same SerialData type the request sends.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/deviceIO/wsdl", Order=0)]
        public SerialData SerialData;

        /// <summary>
        /// Leaves SerialData null, which is what a reader sees if this part is absent.
        /// </summary>
        public SendReceiveSerialCommandResponse()
        {
        }

        /// <summary>
        /// Stores the caller's SerialData by reference, not as a copy.
        /// </summary>
        public SendReceiveSerialCommandResponse(SerialData SerialData)
        {
            this.SerialData = SerialData;
        }
    }
}
