/*
 * Defines request and reply message contracts for media operations; each body is wrapped in an
 * element named after the operation, with a Response suffix on replies, in the media namespace. A
 * request holds at most one body member: a device, profile, configuration, video source or OSD
 * token, or an OSDConfiguration, or none. A reply holds one typed array, one object, one token,
 * four counts, or nothing. Array members carry XmlElementAttribute so that, under XmlSerializer,
 * items are written as repeated elements with no list element around them. Each class with fields
 * has a parameterless constructor and one that stores its arguments in the same-named fields.
 */
namespace JALNOBEX.Onvif.Contract.Types
{
    /// <summary>
    /// Request of the media service GetVideoSources operation (trt:GetVideoSources).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSources", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetVideoSourcesRequest1
    {
    }

    /// <summary>
    /// Reply of the media service GetVideoSources operation (trt:GetVideoSourcesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourcesResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetVideoSourcesResponse1
    {
        /// <summary>
        /// Sole body member of the GetVideoSourcesResponse wrapper; under XmlSerializer the
        /// XmlElementAttribute below writes three VideoSource items as three sibling VideoSources
        /// elements, with no enclosing list element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("VideoSources")]
        public VideoSource[] VideoSources;

        /// <summary>
        /// Leaves VideoSources null; under XmlSerializer a null array and an empty one both write
        /// no item elements, so the wrapper goes out empty.
        /// </summary>
        public GetVideoSourcesResponse1()
        {
        }

        /// <summary>
        /// Stores the caller's array reference, not a copy, so items replaced in that array before
        /// the message is written appear in it.
        /// </summary>
        public GetVideoSourcesResponse1(VideoSource[] VideoSources)
        {
            // The this qualifier is required because the parameter has the field's name; without
            // it the parameter is assigned to itself and the field stays null.
            this.VideoSources = VideoSources;
        }
    }

    /// <summary>
    /// Request of the media service GetAudioSources operation (trt:GetAudioSources).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSources", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetAudioSourcesRequest1
    {
    }

    /// <summary>
    /// Reply of the media service GetAudioSources operation (trt:GetAudioSourcesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourcesResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetAudioSourcesResponse1
    {
        /// <summary>
        /// AudioSource items go out one per AudioSources element directly inside the
        /// GetAudioSourcesResponse wrapper; as the only member at Order 0, nothing else sits beside
        /// them.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AudioSources")]
        public AudioSource[] AudioSources;

        /// <summary>
        /// Fields keep their defaults, so AudioSources is null until set.
        /// </summary>
        public GetAudioSourcesResponse1()
        {
        }

        /// <summary>
        /// Accepts any array, null included, without checking its contents; a null entry inside the
        /// array is stored as is.
        /// </summary>
        public GetAudioSourcesResponse1(AudioSource[] AudioSources)
        {
            this.AudioSources = AudioSources;
        }
    }

    /// <summary>
    /// Request of the media service GetAudioOutputs operation (trt:GetAudioOutputs).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputs", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetAudioOutputsRequest1
    {
    }

    /// <summary>
    /// Reply of the media service GetAudioOutputs operation (trt:GetAudioOutputsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetAudioOutputsResponse1
    {
        /// <summary>
        /// Same flattening as the other array replies: one AudioOutput gives a single AudioOutputs
        /// element, not a list element holding one child.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("AudioOutputs")]
        public AudioOutput[] AudioOutputs;

        /// <summary>
        /// AudioOutputs starts null here.
        /// </summary>
        public GetAudioOutputsResponse1()
        {
        }

        /// <summary>
        /// The array is shared with the caller after this call, so later edits to it through either
        /// reference change what is serialized.
        /// </summary>
        public GetAudioOutputsResponse1(AudioOutput[] AudioOutputs)
        {
            this.AudioOutputs = AudioOutputs;
        }
    }

    /// <summary>
    /// Request of the media service GetProfiles operation (trt:GetProfiles).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetProfiles", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetProfilesRequest
    {
        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string DeviceToken;

        /// <summary>
        /// Parameterless form; DeviceToken stays null.
        /// </summary>
        public GetProfilesRequest()
        {
        }

        /// <summary>
        /// The token is stored unchanged, with no trimming or empty check, so an empty string is
        /// kept distinct from null.
        /// </summary>
        public GetProfilesRequest(string DeviceToken)
        {
            // Needs this because the parameter hides the field of the same name.
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetProfiles operation (trt:GetProfilesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetProfilesResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetProfilesResponse
    {
        /// <summary>
        /// Profiles is plural yet names each single item: under XmlSerializer, two Profile objects
        /// become two Profiles elements, not one Profiles element with two children.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Profiles")]
        public Profile[] Profiles;

        /// <summary>
        /// Profiles stays null; an empty reply and a null one produce the same wire shape.
        /// </summary>
        public GetProfilesResponse()
        {
        }

        /// <summary>
        /// Holds the given Profile array by reference.
        /// </summary>
        public GetProfilesResponse(Profile[] Profiles)
        {
            this.Profiles = Profiles;
        }
    }

    /// <summary>
    /// Request of the media service GetVideoSourceConfigurations operation (trt:GetVideoSourceConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetVideoSourceConfigurationsRequest
    {
        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string DeviceToken;

        /// <summary>
        /// DeviceToken starts null.
        /// </summary>
        public GetVideoSourceConfigurationsRequest()
        {
        }

        /// <summary>
        /// Shares the single DeviceToken member shape of GetProfilesRequest; only the
        /// GetVideoSourceConfigurations wrapper name sets this request apart on the wire.
        /// </summary>
        public GetVideoSourceConfigurationsRequest(string DeviceToken)
        {
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetVideoSourceConfigurations operation (trt:GetVideoSourceConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetVideoSourceConfigurationsResponse
    {
        /// <summary>
        /// The item element name Configurations recurs in every configuration reply here; only the
        /// GetVideoSourceConfigurationsResponse wrapper separates this VideoSourceConfiguration
        /// list from the compatible-configurations reply of the same item type.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public VideoSourceConfiguration[] Configurations;

        /// <summary>
        /// Configurations starts null.
        /// </summary>
        public GetVideoSourceConfigurationsResponse()
        {
        }

        /// <summary>
        /// Keeps the caller's array without copying or filtering it.
        /// </summary>
        public GetVideoSourceConfigurationsResponse(VideoSourceConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetVideoEncoderConfigurations operation (trt:GetVideoEncoderConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoEncoderConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetVideoEncoderConfigurationsRequest
    {
        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string DeviceToken;

        /// <summary>
        /// DeviceToken starts null in this form.
        /// </summary>
        public GetVideoEncoderConfigurationsRequest()
        {
        }

        /// <summary>
        /// Same shape as the other DeviceToken requests, wrapped in GetVideoEncoderConfigurations.
        /// </summary>
        public GetVideoEncoderConfigurationsRequest(string DeviceToken)
        {
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetVideoEncoderConfigurations operation (trt:GetVideoEncoderConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoEncoderConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetVideoEncoderConfigurationsResponse
    {
        /// <summary>
        /// VideoEncoderConfiguration items, written as repeated Configurations elements;
        /// GetCompatibleVideoEncoderConfigurationsResponse uses the same item type and element name
        /// under another wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public VideoEncoderConfiguration[] Configurations;

        /// <summary>
        /// No items until an array is assigned.
        /// </summary>
        public GetVideoEncoderConfigurationsResponse()
        {
        }

        /// <summary>
        /// Stores the array reference as given; null is allowed.
        /// </summary>
        public GetVideoEncoderConfigurationsResponse(VideoEncoderConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetAudioSourceConfigurations operation (trt:GetAudioSourceConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourceConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetAudioSourceConfigurationsRequest
    {
        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string DeviceToken;

        /// <summary>
        /// DeviceToken is null by default.
        /// </summary>
        public GetAudioSourceConfigurationsRequest()
        {
        }

        /// <summary>
        /// Stores the token unchanged in the GetAudioSourceConfigurations body.
        /// </summary>
        public GetAudioSourceConfigurationsRequest(string DeviceToken)
        {
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetAudioSourceConfigurations operation (trt:GetAudioSourceConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourceConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetAudioSourceConfigurationsResponse
    {
        /// <summary>
        /// AudioSourceConfiguration items, flattened into repeated Configurations elements at Order
        /// 0 of the GetAudioSourceConfigurationsResponse wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public AudioSourceConfiguration[] Configurations;

        /// <summary>
        /// Configurations starts null.
        /// </summary>
        public GetAudioSourceConfigurationsResponse()
        {
        }

        public GetAudioSourceConfigurationsResponse(AudioSourceConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetAudioEncoderConfigurations operation (trt:GetAudioEncoderConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioEncoderConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetAudioEncoderConfigurationsRequest
    {
        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string DeviceToken;

        /// <summary>
        /// Parameterless form; DeviceToken stays null.
        /// </summary>
        public GetAudioEncoderConfigurationsRequest()
        {
        }

        /// <summary>
        /// Stores the token for the GetAudioEncoderConfigurations body without checking it.
        /// </summary>
        public GetAudioEncoderConfigurationsRequest(string DeviceToken)
        {
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetAudioEncoderConfigurations operation (trt:GetAudioEncoderConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioEncoderConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetAudioEncoderConfigurationsResponse
    {
        /// <summary>
        /// AudioEncoderConfiguration items, one Configurations element each; the same item type and
        /// element name appear in GetCompatibleAudioEncoderConfigurationsResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public AudioEncoderConfiguration[] Configurations;

        public GetAudioEncoderConfigurationsResponse()
        {
        }

        /// <summary>
        /// Holds the caller's array by reference.
        /// </summary>
        public GetAudioEncoderConfigurationsResponse(AudioEncoderConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetVideoAnalyticsConfigurations operation (trt:GetVideoAnalyticsConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoAnalyticsConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetVideoAnalyticsConfigurationsRequest
    {
    }

    /// <summary>
    /// Reply of the media service GetVideoAnalyticsConfigurations operation (trt:GetVideoAnalyticsConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoAnalyticsConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetVideoAnalyticsConfigurationsResponse
    {
        /// <summary>
        /// Unlike most configuration replies here, its request has no DeviceToken member, yet the
        /// reply shape is the same: VideoAnalyticsConfiguration items as repeated Configurations
        /// elements.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public VideoAnalyticsConfiguration[] Configurations;

        /// <summary>
        /// Configurations starts null.
        /// </summary>
        public GetVideoAnalyticsConfigurationsResponse()
        {
        }

        /// <summary>
        /// Stores the array as given, without copying.
        /// </summary>
        public GetVideoAnalyticsConfigurationsResponse(VideoAnalyticsConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetMetadataConfigurations operation (trt:GetMetadataConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMetadataConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetMetadataConfigurationsRequest
    {
    }

    /// <summary>
    /// Reply of the media service GetMetadataConfigurations operation (trt:GetMetadataConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMetadataConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetMetadataConfigurationsResponse
    {
        /// <summary>
        /// The matching request class is empty, so these MetadataConfiguration items, written as
        /// repeated Configurations elements, are the only data in the exchange.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public MetadataConfiguration[] Configurations;

        /// <summary>
        /// Configurations stays null until set.
        /// </summary>
        public GetMetadataConfigurationsResponse()
        {
        }

        /// <summary>
        /// Keeps the array reference; null means no items are written.
        /// </summary>
        public GetMetadataConfigurationsResponse(MetadataConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetAudioOutputConfigurations operation (trt:GetAudioOutputConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetAudioOutputConfigurationsRequest
    {
        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string DeviceToken;

        /// <summary>
        /// DeviceToken starts null.
        /// </summary>
        public GetAudioOutputConfigurationsRequest()
        {
        }

        /// <summary>
        /// Stores the token for the GetAudioOutputConfigurations body.
        /// </summary>
        public GetAudioOutputConfigurationsRequest(string DeviceToken)
        {
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetAudioOutputConfigurations operation (trt:GetAudioOutputConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetAudioOutputConfigurationsResponse
    {
        /// <summary>
        /// AudioOutputConfiguration items as repeated Configurations elements inside the
        /// GetAudioOutputConfigurationsResponse wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public AudioOutputConfiguration[] Configurations;

        public GetAudioOutputConfigurationsResponse()
        {
        }

        /// <summary>
        /// Shares the given array with the caller.
        /// </summary>
        public GetAudioOutputConfigurationsResponse(AudioOutputConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetAudioDecoderConfigurations operation (trt:GetAudioDecoderConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioDecoderConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetAudioDecoderConfigurationsRequest
    {
        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string DeviceToken;

        /// <summary>
        /// Parameterless form; DeviceToken stays null.
        /// </summary>
        public GetAudioDecoderConfigurationsRequest()
        {
        }

        /// <summary>
        /// Stores the token for the GetAudioDecoderConfigurations body unchanged.
        /// </summary>
        public GetAudioDecoderConfigurationsRequest(string DeviceToken)
        {
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetAudioDecoderConfigurations operation (trt:GetAudioDecoderConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioDecoderConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetAudioDecoderConfigurationsResponse
    {
        /// <summary>
        /// AudioDecoderConfiguration items, repeated as Configurations elements;
        /// GetCompatibleAudioDecoderConfigurationsResponse has the same item type and element name
        /// under another wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public AudioDecoderConfiguration[] Configurations;

        public GetAudioDecoderConfigurationsResponse()
        {
        }

        /// <summary>
        /// Holds the array reference as given.
        /// </summary>
        public GetAudioDecoderConfigurationsResponse(AudioDecoderConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetCompatibleVideoEncoderConfigurations operation (trt:GetCompatibleVideoEncoderConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleVideoEncoderConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleVideoEncoderConfigurationsRequest
    {
        /// <summary>
        /// Where the list requests above take DeviceToken, each GetCompatible request carries a
        /// ProfileToken at Order 0 instead, a string element of that name inside the operation
        /// wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string ProfileToken;

        /// <summary>
        /// ProfileToken starts null.
        /// </summary>
        public GetCompatibleVideoEncoderConfigurationsRequest()
        {
        }

        /// <summary>
        /// The token is stored unchanged; nothing here checks that it is non-empty.
        /// </summary>
        public GetCompatibleVideoEncoderConfigurationsRequest(string ProfileToken)
        {
            // The this qualifier is required because the parameter hides the same-named field.
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetCompatibleVideoEncoderConfigurations operation (trt:GetCompatibleVideoEncoderConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleVideoEncoderConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleVideoEncoderConfigurationsResponse
    {
        /// <summary>
        /// Same VideoEncoderConfiguration item type and Configurations element name as
        /// GetVideoEncoderConfigurationsResponse; the
        /// GetCompatibleVideoEncoderConfigurationsResponse wrapper is what tells the two replies
        /// apart.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public VideoEncoderConfiguration[] Configurations;

        /// <summary>
        /// Configurations starts null.
        /// </summary>
        public GetCompatibleVideoEncoderConfigurationsResponse()
        {
        }

        public GetCompatibleVideoEncoderConfigurationsResponse(VideoEncoderConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetCompatibleVideoSourceConfigurations operation (trt:GetCompatibleVideoSourceConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleVideoSourceConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleVideoSourceConfigurationsRequest
    {
        /// <summary>
        /// ProfileToken at Order 0 inside the GetCompatibleVideoSourceConfigurations wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string ProfileToken;

        public GetCompatibleVideoSourceConfigurationsRequest()
        {
        }

        /// <summary>
        /// Stores the token without validation.
        /// </summary>
        public GetCompatibleVideoSourceConfigurationsRequest(string ProfileToken)
        {
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetCompatibleVideoSourceConfigurations operation (trt:GetCompatibleVideoSourceConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleVideoSourceConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleVideoSourceConfigurationsResponse
    {
        /// <summary>
        /// VideoSourceConfiguration items, matching GetVideoSourceConfigurationsResponse in item
        /// type and element name.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public VideoSourceConfiguration[] Configurations;

        public GetCompatibleVideoSourceConfigurationsResponse()
        {
        }

        /// <summary>
        /// Keeps the caller's array by reference.
        /// </summary>
        public GetCompatibleVideoSourceConfigurationsResponse(VideoSourceConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetCompatibleAudioEncoderConfigurations operation (trt:GetCompatibleAudioEncoderConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleAudioEncoderConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleAudioEncoderConfigurationsRequest
    {
        /// <summary>
        /// ProfileToken at Order 0 inside the GetCompatibleAudioEncoderConfigurations wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string ProfileToken;

        public GetCompatibleAudioEncoderConfigurationsRequest()
        {
        }

        /// <summary>
        /// Stores the token unchanged.
        /// </summary>
        public GetCompatibleAudioEncoderConfigurationsRequest(string ProfileToken)
        {
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetCompatibleAudioEncoderConfigurations operation (trt:GetCompatibleAudioEncoderConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleAudioEncoderConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleAudioEncoderConfigurationsResponse
    {
        /// <summary>
        /// AudioEncoderConfiguration items written as repeated Configurations elements, the same
        /// shape as GetAudioEncoderConfigurationsResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public AudioEncoderConfiguration[] Configurations;

        public GetCompatibleAudioEncoderConfigurationsResponse()
        {
        }

        /// <summary>
        /// Holds the array as given; null writes no items.
        /// </summary>
        public GetCompatibleAudioEncoderConfigurationsResponse(AudioEncoderConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetCompatibleAudioSourceConfigurations operation (trt:GetCompatibleAudioSourceConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleAudioSourceConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleAudioSourceConfigurationsRequest
    {
        /// <summary>
        /// ProfileToken inside the GetCompatibleAudioSourceConfigurations wrapper, the sole body
        /// member.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string ProfileToken;

        public GetCompatibleAudioSourceConfigurationsRequest()
        {
        }

        public GetCompatibleAudioSourceConfigurationsRequest(string ProfileToken)
        {
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetCompatibleAudioSourceConfigurations operation (trt:GetCompatibleAudioSourceConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleAudioSourceConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleAudioSourceConfigurationsResponse
    {
        /// <summary>
        /// AudioSourceConfiguration items as repeated Configurations elements, mirroring
        /// GetAudioSourceConfigurationsResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public AudioSourceConfiguration[] Configurations;

        public GetCompatibleAudioSourceConfigurationsResponse()
        {
        }

        public GetCompatibleAudioSourceConfigurationsResponse(AudioSourceConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetCompatibleVideoAnalyticsConfigurations operation (trt:GetCompatibleVideoAnalyticsConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleVideoAnalyticsConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleVideoAnalyticsConfigurationsRequest
    {
        /// <summary>
        /// ProfileToken is the only input, while the non-compatible GetVideoAnalyticsConfigurations
        /// request takes none at all.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string ProfileToken;

        public GetCompatibleVideoAnalyticsConfigurationsRequest()
        {
        }

        public GetCompatibleVideoAnalyticsConfigurationsRequest(string ProfileToken)
        {
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetCompatibleVideoAnalyticsConfigurations operation (trt:GetCompatibleVideoAnalyticsConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleVideoAnalyticsConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleVideoAnalyticsConfigurationsResponse
    {
        /// <summary>
        /// VideoAnalyticsConfiguration items, with the same element name and type as
        /// GetVideoAnalyticsConfigurationsResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public VideoAnalyticsConfiguration[] Configurations;

        public GetCompatibleVideoAnalyticsConfigurationsResponse()
        {
        }

        public GetCompatibleVideoAnalyticsConfigurationsResponse(VideoAnalyticsConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetCompatibleMetadataConfigurations operation (trt:GetCompatibleMetadataConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleMetadataConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleMetadataConfigurationsRequest
    {
        /// <summary>
        /// ProfileToken is the only input, while the plain GetMetadataConfigurations request is
        /// empty.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string ProfileToken;

        public GetCompatibleMetadataConfigurationsRequest()
        {
        }

        public GetCompatibleMetadataConfigurationsRequest(string ProfileToken)
        {
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetCompatibleMetadataConfigurations operation (trt:GetCompatibleMetadataConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleMetadataConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleMetadataConfigurationsResponse
    {
        /// <summary>
        /// MetadataConfiguration items as repeated Configurations elements under the
        /// GetCompatibleMetadataConfigurationsResponse wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public MetadataConfiguration[] Configurations;

        public GetCompatibleMetadataConfigurationsResponse()
        {
        }

        public GetCompatibleMetadataConfigurationsResponse(MetadataConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetCompatibleAudioOutputConfigurations operation (trt:GetCompatibleAudioOutputConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleAudioOutputConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleAudioOutputConfigurationsRequest
    {
        /// <summary>
        /// ProfileToken inside the GetCompatibleAudioOutputConfigurations wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string ProfileToken;

        public GetCompatibleAudioOutputConfigurationsRequest()
        {
        }

        public GetCompatibleAudioOutputConfigurationsRequest(string ProfileToken)
        {
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetCompatibleAudioOutputConfigurations operation (trt:GetCompatibleAudioOutputConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleAudioOutputConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleAudioOutputConfigurationsResponse
    {
        /// <summary>
        /// AudioOutputConfiguration items, the same shape as GetAudioOutputConfigurationsResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public AudioOutputConfiguration[] Configurations;

        public GetCompatibleAudioOutputConfigurationsResponse()
        {
        }

        public GetCompatibleAudioOutputConfigurationsResponse(AudioOutputConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetCompatibleAudioDecoderConfigurations operation (trt:GetCompatibleAudioDecoderConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleAudioDecoderConfigurations", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleAudioDecoderConfigurationsRequest
    {
        /// <summary>
        /// ProfileToken inside the GetCompatibleAudioDecoderConfigurations wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string ProfileToken;

        public GetCompatibleAudioDecoderConfigurationsRequest()
        {
        }

        public GetCompatibleAudioDecoderConfigurationsRequest(string ProfileToken)
        {
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetCompatibleAudioDecoderConfigurations operation (trt:GetCompatibleAudioDecoderConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCompatibleAudioDecoderConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetCompatibleAudioDecoderConfigurationsResponse
    {
        /// <summary>
        /// AudioDecoderConfiguration items, the same shape as
        /// GetAudioDecoderConfigurationsResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public AudioDecoderConfiguration[] Configurations;

        public GetCompatibleAudioDecoderConfigurationsResponse()
        {
        }

        public GetCompatibleAudioDecoderConfigurationsResponse(AudioDecoderConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media service GetGuaranteedNumberOfVideoEncoderInstances operation (trt:GetGuaranteedNumberOfVideoEncoderInstances).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetGuaranteedNumberOfVideoEncoderInstances", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetGuaranteedNumberOfVideoEncoderInstancesRequest
    {
        /// <summary>
        /// Takes a ConfigurationToken rather than a profile or device token, the only input of this
        /// request.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// ConfigurationToken starts null.
        /// </summary>
        public GetGuaranteedNumberOfVideoEncoderInstancesRequest()
        {
        }

        /// <summary>
        /// Stores the token unchanged.
        /// </summary>
        public GetGuaranteedNumberOfVideoEncoderInstancesRequest(string ConfigurationToken)
        {
            this.ConfigurationToken = ConfigurationToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetGuaranteedNumberOfVideoEncoderInstances operation (trt:GetGuaranteedNumberOfVideoEncoderInstancesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetGuaranteedNumberOfVideoEncoderInstancesResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetGuaranteedNumberOfVideoEncoderInstancesResponse
    {
        /// <summary>
        /// The counts are written in Order 0 to 3, TotalNumber, JPEG, H264, MPEG4; changing an
        /// Order value changes the element sequence inside the wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public int TotalNumber;

        /// <summary>
        /// Order 1 places JPEG right after TotalNumber.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=1)]
        public int JPEG;

        /// <summary>
        /// Order 2 puts H264 after JPEG.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=2)]
        public int H264;

        /// <summary>
        /// Order 3 makes MPEG4 the last element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=3)]
        public int MPEG4;

        /// <summary>
        /// All four counts start at 0; being int, none can be null, so under XmlSerializer an
        /// unfilled reply writes zeros instead of omitting elements.
        /// </summary>
        public GetGuaranteedNumberOfVideoEncoderInstancesResponse()
        {
        }

        /// <summary>
        /// Parameters follow the Order values: (4, 2, 1, 1) yields TotalNumber 4, JPEG 2, H264 1,
        /// MPEG4 1, written in that sequence.
        /// </summary>
        public GetGuaranteedNumberOfVideoEncoderInstancesResponse(int TotalNumber, int JPEG, int H264, int MPEG4)
        {
            // Each value is stored as given; no relation between the total and the per-codec
            // counts is checked, and negatives are accepted.
            this.TotalNumber = TotalNumber;
            this.JPEG = JPEG;
            this.H264 = H264;
            this.MPEG4 = MPEG4;
        }
    }

    /// <summary>
    /// Request of the media service GetVideoSourceModes operation (trt:GetVideoSourceModes).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceModes", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetVideoSourceModesRequest
    {
        /// <summary>
        /// A VideoSourceToken is the single input here, as in the imaging GetPresets request, but
        /// in the media namespace.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string VideoSourceToken;

        public GetVideoSourceModesRequest()
        {
        }

        /// <summary>
        /// Stores the token unchanged.
        /// </summary>
        public GetVideoSourceModesRequest(string VideoSourceToken)
        {
            this.VideoSourceToken = VideoSourceToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetVideoSourceModes operation (trt:GetVideoSourceModesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceModesResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetVideoSourceModesResponse
    {
        /// <summary>
        /// VideoSourceMode items, flattened into repeated VideoSourceModes elements under
        /// XmlSerializer.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("VideoSourceModes")]
        public VideoSourceMode[] VideoSourceModes;

        /// <summary>
        /// VideoSourceModes starts null.
        /// </summary>
        public GetVideoSourceModesResponse()
        {
        }

        /// <summary>
        /// Keeps the caller's array by reference.
        /// </summary>
        public GetVideoSourceModesResponse(VideoSourceMode[] VideoSourceModes)
        {
            this.VideoSourceModes = VideoSourceModes;
        }
    }

    /// <summary>
    /// Request of the media service GetOSDs operation (trt:GetOSDs).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOSDs", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetOSDsRequest
    {
        /// <summary>
        /// GetOSDs takes a ConfigurationToken, the same element name and type as the GetOSDOptions
        /// and GetGuaranteedNumberOfVideoEncoderInstances requests.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string ConfigurationToken;

        public GetOSDsRequest()
        {
        }

        /// <summary>
        /// Stores the token unchanged.
        /// </summary>
        public GetOSDsRequest(string ConfigurationToken)
        {
            this.ConfigurationToken = ConfigurationToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetOSDs operation (trt:GetOSDsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOSDsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetOSDsResponse
    {
        /// <summary>
        /// OSDConfiguration items as repeated OSDs elements; GetOSDResponse carries one object of
        /// the same type.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("OSDs")]
        public OSDConfiguration[] OSDs;

        /// <summary>
        /// OSDs starts null.
        /// </summary>
        public GetOSDsResponse()
        {
        }

        /// <summary>
        /// Holds the given array by reference.
        /// </summary>
        public GetOSDsResponse(OSDConfiguration[] OSDs)
        {
            this.OSDs = OSDs;
        }
    }

    /// <summary>
    /// Request of the media service GetOSD operation (trt:GetOSD).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOSD", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetOSDRequest
    {
        /// <summary>
        /// OSDToken is the same element name and string type that CreateOSDResponse returns and
        /// DeleteOSDRequest sends.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string OSDToken;

        public GetOSDRequest()
        {
        }

        /// <summary>
        /// Stores the token unchanged.
        /// </summary>
        public GetOSDRequest(string OSDToken)
        {
            this.OSDToken = OSDToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetOSD operation (trt:GetOSDResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOSDResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetOSDResponse
    {
        /// <summary>
        /// A single OSDConfiguration rather than an array, so it carries no XmlElementAttribute;
        /// the element is named after the field.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public OSDConfiguration OSD;

        /// <summary>
        /// OSD starts null.
        /// </summary>
        public GetOSDResponse()
        {
        }

        /// <summary>
        /// Stores the reference, so later edits to the object are seen through this reply.
        /// </summary>
        public GetOSDResponse(OSDConfiguration OSD)
        {
            this.OSD = OSD;
        }
    }

    /// <summary>
    /// Request of the media service GetOSDOptions operation (trt:GetOSDOptions).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOSDOptions", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetOSDOptionsRequest
    {
        /// <summary>
        /// ConfigurationToken is the only input of GetOSDOptions.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string ConfigurationToken;

        public GetOSDOptionsRequest()
        {
        }

        public GetOSDOptionsRequest(string ConfigurationToken)
        {
            this.ConfigurationToken = ConfigurationToken;
        }
    }

    /// <summary>
    /// Reply of the media service GetOSDOptions operation (trt:GetOSDOptionsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOSDOptionsResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class GetOSDOptionsResponse
    {
        /// <summary>
        /// A single OSDConfigurationOptions object, the sole body member at Order 0.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public OSDConfigurationOptions OSDOptions;

        /// <summary>
        /// OSDOptions starts null.
        /// </summary>
        public GetOSDOptionsResponse()
        {
        }

        /// <summary>
        /// Holds the options object by reference.
        /// </summary>
        public GetOSDOptionsResponse(OSDConfigurationOptions OSDOptions)
        {
            this.OSDOptions = OSDOptions;
        }
    }

    /// <summary>
    /// Request of the media service SetOSD operation (trt:SetOSD).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetOSD", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class SetOSDRequest
    {
        /// <summary>
        /// Same OSDConfiguration type that GetOSDResponse returns, so a fetched object can be
        /// edited and placed here; the reply, SetOSDResponse, has no members.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public OSDConfiguration OSD;

        /// <summary>
        /// OSD starts null.
        /// </summary>
        public SetOSDRequest()
        {
        }

        /// <summary>
        /// Stores the reference, so edits made to the object after construction but before sending
        /// are included.
        /// </summary>
        public SetOSDRequest(OSDConfiguration OSD)
        {
            this.OSD = OSD;
        }
    }

    /// <summary>
    /// Reply of the media service SetOSD operation (trt:SetOSDResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetOSDResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class SetOSDResponse
    {
    }

    /// <summary>
    /// Request of the media service CreateOSD operation (trt:CreateOSD).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateOSD", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class CreateOSDRequest
    {
        /// <summary>
        /// Same OSDConfiguration type as SetOSDRequest, under the CreateOSD wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public OSDConfiguration OSD;

        /// <summary>
        /// OSD starts null.
        /// </summary>
        public CreateOSDRequest()
        {
        }

        /// <summary>
        /// Keeps the object by reference, not a copy.
        /// </summary>
        public CreateOSDRequest(OSDConfiguration OSD)
        {
            this.OSD = OSD;
        }
    }

    /// <summary>
    /// Reply of the media service CreateOSD operation (trt:CreateOSDResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateOSDResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class CreateOSDResponse
    {
        /// <summary>
        /// Returns a string in an OSDToken element, the element name and type that GetOSDRequest
        /// and DeleteOSDRequest send.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string OSDToken;

        /// <summary>
        /// OSDToken starts null.
        /// </summary>
        public CreateOSDResponse()
        {
        }

        /// <summary>
        /// Stores the token unchanged.
        /// </summary>
        public CreateOSDResponse(string OSDToken)
        {
            this.OSDToken = OSDToken;
        }
    }

    /// <summary>
    /// Request of the media service DeleteOSD operation (trt:DeleteOSD).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteOSD", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class DeleteOSDRequest
    {
        /// <summary>
        /// OSDToken is the only input; the DeleteOSDResponse reply is empty.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", Order=0)]
        public string OSDToken;

        public DeleteOSDRequest()
        {
        }

        /// <summary>
        /// Stores the token without checking it.
        /// </summary>
        public DeleteOSDRequest(string OSDToken)
        {
            // The this qualifier is required because the parameter hides the field.
            this.OSDToken = OSDToken;
        }
    }

    /// <summary>
    /// Reply of the media service DeleteOSD operation (trt:DeleteOSDResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteOSDResponse", WrapperNamespace="http://www.onvif.org/ver10/media/wsdl", IsWrapped=true)]
    public class DeleteOSDResponse
    {
    }
}
