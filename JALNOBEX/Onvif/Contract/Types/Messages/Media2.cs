/*
 * Defines paired request and reply message contracts for the ONVIF media2 operations, one request
 * type and one reply type per operation. Each contract has IsWrapped set, so its body members are
 * written as child elements of a wrapper element that is named by WrapperName in the ver20 media
 * namespace. The children appear in MessageBodyMember Order, so the declared Order values fix the
 * XML layout a device sees. The types hold no shared state and do no checks: public fields carry
 * the values, and the constructors only assign them. Several request types add a DeviceToken
 * member at Order 2, after the standard members, and give it a one-string constructor of its own.
 */
namespace JALNOBEX.Onvif.Contract.Types
{
    /// <summary>
    /// Request of the media2 service CreateProfile operation (tr2:CreateProfile).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateProfile", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class CreateProfileRequest
    {
        /// <summary>
        /// Order 0 makes Name the first child of the CreateProfile wrapper, ahead of any
        /// Configuration elements.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string Name;

        /// <summary>
        /// When the XmlSerializer formats this message, XmlElement("Configuration") writes each
        /// array item as a repeated sibling Configuration element directly under the wrapper, with
        /// no enclosing list element. A two-item array therefore gives Name followed by two
        /// Configuration elements.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("Configuration")]
        public ConfigurationRef[] Configuration;

        /// <summary>
        /// Leaves Name and Configuration null, for callers or serializers that fill the public
        /// fields afterwards.
        /// </summary>
        public CreateProfileRequest()
        {
        }

        /// <summary>
        /// Assigns both arguments as given, with no null or empty checks. The array is stored by
        /// reference, so changes the caller makes to it after construction are in the message when
        /// it is sent.
        /// </summary>
        public CreateProfileRequest(string Name, ConfigurationRef[] Configuration)
        {
            // `this.` is required here because the parameters share the field names and would
            // otherwise hide them.
            this.Name = Name;
            this.Configuration = Configuration;
        }
    }

    /// <summary>
    /// Reply of the media2 service CreateProfile operation (tr2:CreateProfileResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateProfileResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class CreateProfileResponse
    {
        /// <summary>
        /// The only body member of the reply, at Order 0 inside the CreateProfileResponse wrapper.
        /// In ONVIF it carries the new profile's token, which the ProfileToken members of later
        /// requests in this file take.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string Token;

        /// <summary>
        /// Leaves Token null, so a reply built this way and never filled reads as having no token.
        /// </summary>
        public CreateProfileResponse()
        {
        }

        /// <summary>
        /// Stores the token string unchanged.
        /// </summary>
        public CreateProfileResponse(string Token)
        {
            this.Token = Token;
        }
    }

    /// <summary>
    /// Request of the media2 service GetProfiles operation (tr2:GetProfiles).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetProfiles", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetProfilesRequest1
    {
        /// <summary>
        /// Order 0 places Token before the Type elements in the GetProfiles wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string Token;

        /// <summary>
        /// Each string becomes its own Type element when the XmlSerializer formats the message.
        /// ["VideoSource", "VideoEncoder"] gives two Type elements, and a null or empty array gives
        /// none.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("Type")]
        public string[] Type;

        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=2)]
        public string DeviceToken;

        /// <summary>
        /// All three members stay null, so the request carries no token, no type list and no device
        /// filter until fields are set.
        /// </summary>
        public GetProfilesRequest1()
        {
        }

        /// <summary>
        /// Sets the two standard members and leaves DeviceToken null. A request built here
        /// therefore has no device filter.
        /// </summary>
        public GetProfilesRequest1(string Token, string[] Type)
        {
            // Stored unchanged; a null Token is allowed by this constructor.
            this.Token = Token;
            // The array reference is kept, not copied.
            this.Type = Type;
        }

        /// <summary>
        /// Sets only DeviceToken, and Token and Type stay null. Because this is the only one-string
        /// overload, new GetProfilesRequest1("x") builds a device-filtered request, not a request
        /// for profile token "x". To name a profile, use the two-argument form, for example ("x",
        /// null).
        /// </summary>
        public GetProfilesRequest1(string DeviceToken)
        {
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetProfiles operation (tr2:GetProfilesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetProfilesResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetProfilesResponse1
    {
        /// <summary>
        /// Each profile arrives as a repeated Profiles sibling element, and the XmlSerializer
        /// collects all of them into this array in document order.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Profiles")]
        public MediaProfile[] Profiles;

        /// <summary>
        /// Profiles stays null until deserialization or the caller fills it, so code reading a
        /// reply built this way must allow for null.
        /// </summary>
        public GetProfilesResponse1()
        {
        }

        /// <summary>
        /// Keeps the caller's array reference as the reply's profile list.
        /// </summary>
        public GetProfilesResponse1(MediaProfile[] Profiles)
        {
            this.Profiles = Profiles;
        }
    }

    /// <summary>
    /// Request of the media2 service AddConfiguration operation (tr2:AddConfiguration).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddConfiguration", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class AddConfigurationRequest
    {
        /// <summary>
        /// Order 0: the token of the profile that receives the configurations comes first in the
        /// AddConfiguration wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ProfileToken;

        /// <summary>
        /// Order 1 places Name between ProfileToken and the Configuration elements.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string Name;

        /// <summary>
        /// With the XmlSerializer, each reference becomes a repeated Configuration sibling after
        /// Name. Three references give three Configuration elements, and an empty array gives none.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Configuration")]
        public ConfigurationRef[] Configuration;

        /// <summary>
        /// Leaves all three members null.
        /// </summary>
        public AddConfigurationRequest()
        {
        }

        /// <summary>
        /// Assigns the three arguments in field order with no validation. A null argument leaves
        /// that member null.
        /// </summary>
        public AddConfigurationRequest(string ProfileToken, string Name, ConfigurationRef[] Configuration)
        {
            // Stored as given; whether the profile exists is not checked here.
            this.ProfileToken = ProfileToken;
            // The name string is copied into the field unchanged.
            this.Name = Name;
            // The array is held by reference, so later changes to it by the caller show in the
            // request.
            this.Configuration = Configuration;
        }
    }

    /// <summary>
    /// Reply of the media2 service AddConfiguration operation (tr2:AddConfigurationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class AddConfigurationResponse
    {
    }

    /// <summary>
    /// Request of the media2 service RemoveConfiguration operation (tr2:RemoveConfiguration).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="RemoveConfiguration", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class RemoveConfigurationRequest
    {
        /// <summary>
        /// Order 0 puts the profile token ahead of the Configuration elements in the
        /// RemoveConfiguration wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ProfileToken;

        /// <summary>
        /// Has the same repeated-element layout as the AddConfiguration request, but with no Name
        /// member between the token and the configuration references.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("Configuration")]
        public ConfigurationRef[] Configuration;

        /// <summary>
        /// ProfileToken and Configuration both start null.
        /// </summary>
        public RemoveConfigurationRequest()
        {
        }

        /// <summary>
        /// Stores both arguments unchanged. An empty array gives a request whose wrapper contains
        /// only the profile token.
        /// </summary>
        public RemoveConfigurationRequest(string ProfileToken, ConfigurationRef[] Configuration)
        {
            // No check is made that the token is non-null or non-empty.
            this.ProfileToken = ProfileToken;
            // The array reference is kept as passed.
            this.Configuration = Configuration;
        }
    }

    /// <summary>
    /// Reply of the media2 service RemoveConfiguration operation (tr2:RemoveConfigurationResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="RemoveConfigurationResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class RemoveConfigurationResponse
    {
    }

    /// <summary>
    /// Request of the media2 service GetVideoSourceConfigurations operation (tr2:GetVideoSourceConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceConfigurations", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetVideoSourceConfigurationsRequest1
    {
        /// <summary>
        /// Order 0: ConfigurationToken is the first child of the GetVideoSourceConfigurations
        /// wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Order 1 places ProfileToken after ConfigurationToken and before the DeviceToken
        /// extension.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ProfileToken;

        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=2)]
        public string DeviceToken;

        /// <summary>
        /// Leaves both tokens and DeviceToken null.
        /// </summary>
        public GetVideoSourceConfigurationsRequest1()
        {
        }

        /// <summary>
        /// Fills the two standard tokens and leaves DeviceToken null. Passing ("vsc1", null) sets
        /// only ConfigurationToken.
        /// </summary>
        public GetVideoSourceConfigurationsRequest1(string ConfigurationToken, string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }

        /// <summary>
        /// The single-string overload: one string argument lands in DeviceToken, not
        /// ConfigurationToken. Both standard tokens stay null.
        /// </summary>
        public GetVideoSourceConfigurationsRequest1(string DeviceToken)
        {
            // The only field this constructor touches.
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetVideoSourceConfigurations operation (tr2:GetVideoSourceConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetVideoSourceConfigurationsResponse1
    {
        /// <summary>
        /// Video source configurations come back as repeated Configurations sibling elements and
        /// are gathered into this array in the order received.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public VideoSourceConfiguration[] Configurations;

        /// <summary>
        /// Configurations is null until filled.
        /// </summary>
        public GetVideoSourceConfigurationsResponse1()
        {
        }

        /// <summary>
        /// Keeps the caller's array as the result set.
        /// </summary>
        public GetVideoSourceConfigurationsResponse1(VideoSourceConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media2 service GetVideoEncoderConfigurations operation (tr2:GetVideoEncoderConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoEncoderConfigurations", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetVideoEncoderConfigurationsRequest1
    {
        /// <summary>
        /// Order 0: the first child of the GetVideoEncoderConfigurations wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Order 1 places ProfileToken after ConfigurationToken; the DeviceToken extension follows
        /// at Order 2.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ProfileToken;

        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=2)]
        public string DeviceToken;

        /// <summary>
        /// Every member starts null.
        /// </summary>
        public GetVideoEncoderConfigurationsRequest1()
        {
        }

        /// <summary>
        /// Sets the standard tokens and leaves DeviceToken null, so no device filter is sent.
        /// </summary>
        public GetVideoEncoderConfigurationsRequest1(string ConfigurationToken, string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }

        /// <summary>
        /// The one-string overload, so a single string argument always becomes DeviceToken. Pass
        /// two arguments to send a configuration token alone.
        /// </summary>
        public GetVideoEncoderConfigurationsRequest1(string DeviceToken)
        {
            // ConfigurationToken and ProfileToken stay null.
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetVideoEncoderConfigurations operation (tr2:GetVideoEncoderConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoEncoderConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetVideoEncoderConfigurationsResponse1
    {
        /// <summary>
        /// Items are typed as VideoEncoder2Configuration and are read from repeated Configurations
        /// elements under the reply wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public VideoEncoder2Configuration[] Configurations;

        /// <summary>
        /// Configurations is null until filled.
        /// </summary>
        public GetVideoEncoderConfigurationsResponse1()
        {
        }

        /// <summary>
        /// Stores the array reference unchanged.
        /// </summary>
        public GetVideoEncoderConfigurationsResponse1(VideoEncoder2Configuration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media2 service GetAudioSourceConfigurations operation (tr2:GetAudioSourceConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourceConfigurations", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAudioSourceConfigurationsRequest1
    {
        /// <summary>
        /// Order 0 puts ConfigurationToken first in the GetAudioSourceConfigurations wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Order 1 places ProfileToken between ConfigurationToken and DeviceToken.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ProfileToken;

        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=2)]
        public string DeviceToken;

        /// <summary>
        /// Leaves all three members null.
        /// </summary>
        public GetAudioSourceConfigurationsRequest1()
        {
        }

        /// <summary>
        /// Sets the standard pair and leaves DeviceToken null.
        /// </summary>
        public GetAudioSourceConfigurationsRequest1(string ConfigurationToken, string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }

        /// <summary>
        /// One string argument resolves here, filling only DeviceToken.
        /// </summary>
        public GetAudioSourceConfigurationsRequest1(string DeviceToken)
        {
            // Both standard tokens remain null.
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetAudioSourceConfigurations operation (tr2:GetAudioSourceConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioSourceConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAudioSourceConfigurationsResponse1
    {
        /// <summary>
        /// Audio source configurations arrive as repeated Configurations elements and are collected
        /// here in document order.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public AudioSourceConfiguration[] Configurations;

        /// <summary>
        /// The array stays null until set.
        /// </summary>
        public GetAudioSourceConfigurationsResponse1()
        {
        }

        /// <summary>
        /// Keeps the given array by reference.
        /// </summary>
        public GetAudioSourceConfigurationsResponse1(AudioSourceConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media2 service GetAudioEncoderConfigurations operation (tr2:GetAudioEncoderConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioEncoderConfigurations", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAudioEncoderConfigurationsRequest1
    {
        /// <summary>
        /// Order 0 makes ConfigurationToken the first child of the GetAudioEncoderConfigurations
        /// wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Order 1 places ProfileToken before the Order 2 DeviceToken.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ProfileToken;

        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=2)]
        public string DeviceToken;

        /// <summary>
        /// All members start null.
        /// </summary>
        public GetAudioEncoderConfigurationsRequest1()
        {
        }

        /// <summary>
        /// Sets the standard tokens and leaves DeviceToken null.
        /// </summary>
        public GetAudioEncoderConfigurationsRequest1(string ConfigurationToken, string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }

        /// <summary>
        /// Chosen for any single-string call; it sets only DeviceToken.
        /// </summary>
        public GetAudioEncoderConfigurationsRequest1(string DeviceToken)
        {
            // The standard tokens stay null.
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetAudioEncoderConfigurations operation (tr2:GetAudioEncoderConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioEncoderConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAudioEncoderConfigurationsResponse1
    {
        /// <summary>
        /// Items are typed as AudioEncoder2Configuration, one per repeated Configurations element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public AudioEncoder2Configuration[] Configurations;

        /// <summary>
        /// Configurations is null until filled.
        /// </summary>
        public GetAudioEncoderConfigurationsResponse1()
        {
        }

        /// <summary>
        /// Stores the reference as passed.
        /// </summary>
        public GetAudioEncoderConfigurationsResponse1(AudioEncoder2Configuration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media2 service GetAnalyticsConfigurations operation (tr2:GetAnalyticsConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAnalyticsConfigurations", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAnalyticsConfigurationsRequest
    {
        /// <summary>
        /// Order 0 puts ConfigurationToken first in the GetAnalyticsConfigurations wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Order 1 places ProfileToken second. This request has no DeviceToken member, so its body
        /// holds at most these two elements.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ProfileToken;

        /// <summary>
        /// Both tokens start null.
        /// </summary>
        public GetAnalyticsConfigurationsRequest()
        {
        }

        /// <summary>
        /// Assigns the two tokens unchanged. Because there is no one-string overload, a device
        /// filter cannot be built here.
        /// </summary>
        public GetAnalyticsConfigurationsRequest(string ConfigurationToken, string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetAnalyticsConfigurations operation (tr2:GetAnalyticsConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAnalyticsConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAnalyticsConfigurationsResponse
    {
        /// <summary>
        /// Analytics configurations are typed as VideoAnalyticsConfiguration and arrive as repeated
        /// Configurations elements.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public VideoAnalyticsConfiguration[] Configurations;

        /// <summary>
        /// The array stays null until set.
        /// </summary>
        public GetAnalyticsConfigurationsResponse()
        {
        }

        /// <summary>
        /// Keeps the caller's array reference.
        /// </summary>
        public GetAnalyticsConfigurationsResponse(VideoAnalyticsConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media2 service GetMetadataConfigurations operation (tr2:GetMetadataConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMetadataConfigurations", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetMetadataConfigurationsRequest1
    {
        /// <summary>
        /// Order 0 puts ConfigurationToken first in the GetMetadataConfigurations wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Order 1 places ProfileToken second. As with the analytics request, there is no
        /// DeviceToken member.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ProfileToken;

        /// <summary>
        /// Both tokens start null.
        /// </summary>
        public GetMetadataConfigurationsRequest1()
        {
        }

        /// <summary>
        /// Assigns both tokens as given.
        /// </summary>
        public GetMetadataConfigurationsRequest1(string ConfigurationToken, string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetMetadataConfigurations operation (tr2:GetMetadataConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMetadataConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetMetadataConfigurationsResponse1
    {
        /// <summary>
        /// Metadata configurations come back as repeated Configurations elements and are gathered
        /// in received order.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public MetadataConfiguration[] Configurations;

        /// <summary>
        /// Configurations is null until filled.
        /// </summary>
        public GetMetadataConfigurationsResponse1()
        {
        }

        /// <summary>
        /// Stores the array by reference.
        /// </summary>
        public GetMetadataConfigurationsResponse1(MetadataConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media2 service GetAudioOutputConfigurations operation (tr2:GetAudioOutputConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputConfigurations", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAudioOutputConfigurationsRequest1
    {
        /// <summary>
        /// Order 0 puts ConfigurationToken first in the GetAudioOutputConfigurations wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Order 1 places ProfileToken after ConfigurationToken; DeviceToken follows at Order 2.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ProfileToken;

        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=2)]
        public string DeviceToken;

        /// <summary>
        /// All three members start null.
        /// </summary>
        public GetAudioOutputConfigurationsRequest1()
        {
        }

        /// <summary>
        /// Fills the standard pair and leaves DeviceToken null.
        /// </summary>
        public GetAudioOutputConfigurationsRequest1(string ConfigurationToken, string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }

        /// <summary>
        /// A single string argument goes to DeviceToken only.
        /// </summary>
        public GetAudioOutputConfigurationsRequest1(string DeviceToken)
        {
            // The other two tokens stay null.
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetAudioOutputConfigurations operation (tr2:GetAudioOutputConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioOutputConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAudioOutputConfigurationsResponse1
    {
        /// <summary>
        /// Audio output configurations are read from repeated Configurations elements into this
        /// array.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public AudioOutputConfiguration[] Configurations;

        /// <summary>
        /// The array stays null until set.
        /// </summary>
        public GetAudioOutputConfigurationsResponse1()
        {
        }

        /// <summary>
        /// Keeps the passed array reference.
        /// </summary>
        public GetAudioOutputConfigurationsResponse1(AudioOutputConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media2 service GetAudioDecoderConfigurations operation (tr2:GetAudioDecoderConfigurations).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioDecoderConfigurations", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAudioDecoderConfigurationsRequest1
    {
        /// <summary>
        /// Order 0 puts ConfigurationToken first in the GetAudioDecoderConfigurations wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Order 1 places ProfileToken after ConfigurationToken and before DeviceToken.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ProfileToken;

        /// <summary>
        /// Not an ONVIF part: this product's device filter, sent only when set.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=2)]
        public string DeviceToken;

        /// <summary>
        /// Every member starts null.
        /// </summary>
        public GetAudioDecoderConfigurationsRequest1()
        {
        }

        /// <summary>
        /// Sets the standard tokens and leaves DeviceToken null.
        /// </summary>
        public GetAudioDecoderConfigurationsRequest1(string ConfigurationToken, string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }

        /// <summary>
        /// The one-string overload fills DeviceToken only.
        /// </summary>
        public GetAudioDecoderConfigurationsRequest1(string DeviceToken)
        {
            // ConfigurationToken and ProfileToken remain null.
            this.DeviceToken = DeviceToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetAudioDecoderConfigurations operation (tr2:GetAudioDecoderConfigurationsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioDecoderConfigurationsResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAudioDecoderConfigurationsResponse1
    {
        /// <summary>
        /// Audio decoder configurations arrive as repeated Configurations elements.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public AudioDecoderConfiguration[] Configurations;

        /// <summary>
        /// Configurations is null until filled.
        /// </summary>
        public GetAudioDecoderConfigurationsResponse1()
        {
        }

        /// <summary>
        /// Stores the array reference unchanged.
        /// </summary>
        public GetAudioDecoderConfigurationsResponse1(AudioDecoderConfiguration[] Configurations)
        {
            this.Configurations = Configurations;
        }
    }

    /// <summary>
    /// Request of the media2 service GetVideoEncoderConfigurationOptions operation (tr2:GetVideoEncoderConfigurationOptions).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoEncoderConfigurationOptions", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetVideoEncoderConfigurationOptionsRequest
    {
        /// <summary>
        /// Order 0 puts ConfigurationToken first in the GetVideoEncoderConfigurationOptions
        /// wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Order 1 places ProfileToken second. This options request carries no device filter.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ProfileToken;

        /// <summary>
        /// Both tokens start null.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsRequest()
        {
        }

        /// <summary>
        /// Assigns both tokens as given; either may be null.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsRequest(string ConfigurationToken, string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetVideoEncoderConfigurationOptions operation (tr2:GetVideoEncoderConfigurationOptionsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoEncoderConfigurationOptionsResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetVideoEncoderConfigurationOptionsResponse
    {
        /// <summary>
        /// Each option set is a repeated Options sibling element under the reply wrapper, so one
        /// reply can hold several option sets.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Options")]
        public VideoEncoder2ConfigurationOptions[] Options;

        /// <summary>
        /// Options is null until filled.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsResponse()
        {
        }

        /// <summary>
        /// Keeps the caller's array reference.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsResponse(VideoEncoder2ConfigurationOptions[] Options)
        {
            this.Options = Options;
        }
    }

    /// <summary>
    /// Request of the media2 service GetAudioEncoderConfigurationOptions operation (tr2:GetAudioEncoderConfigurationOptions).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioEncoderConfigurationOptions", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAudioEncoderConfigurationOptionsRequest
    {
        /// <summary>
        /// Order 0 puts ConfigurationToken first in the GetAudioEncoderConfigurationOptions
        /// wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Order 1 places ProfileToken second.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ProfileToken;

        /// <summary>
        /// Both tokens start null.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsRequest()
        {
        }

        /// <summary>
        /// Assigns the two tokens unchanged.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsRequest(string ConfigurationToken, string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetAudioEncoderConfigurationOptions operation (tr2:GetAudioEncoderConfigurationOptionsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioEncoderConfigurationOptionsResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAudioEncoderConfigurationOptionsResponse
    {
        /// <summary>
        /// Option sets are read from repeated Options elements into this array in document order.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Options")]
        public AudioEncoder2ConfigurationOptions[] Options;

        /// <summary>
        /// The array stays null until set.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsResponse()
        {
        }

        /// <summary>
        /// Stores the given array by reference.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsResponse(AudioEncoder2ConfigurationOptions[] Options)
        {
            this.Options = Options;
        }
    }

    /// <summary>
    /// Request of the media2 service GetAudioDecoderConfigurationOptions operation (tr2:GetAudioDecoderConfigurationOptions).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioDecoderConfigurationOptions", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAudioDecoderConfigurationOptionsRequest
    {
        /// <summary>
        /// Order 0 puts ConfigurationToken first in the GetAudioDecoderConfigurationOptions
        /// wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ConfigurationToken;

        /// <summary>
        /// Order 1 places ProfileToken second.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ProfileToken;

        /// <summary>
        /// Both tokens start null.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsRequest()
        {
        }

        /// <summary>
        /// Assigns both tokens as given.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsRequest(string ConfigurationToken, string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetAudioDecoderConfigurationOptions operation (tr2:GetAudioDecoderConfigurationOptionsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAudioDecoderConfigurationOptionsResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetAudioDecoderConfigurationOptionsResponse
    {
        /// <summary>
        /// Option sets arrive as repeated Options sibling elements under the
        /// GetAudioDecoderConfigurationOptionsResponse wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Options")]
        public AudioEncoder2ConfigurationOptions[] Options;

        /// <summary>
        /// Options is null until filled.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsResponse()
        {
        }

        /// <summary>
        /// Keeps the array reference as passed.
        /// </summary>
        public GetAudioDecoderConfigurationOptionsResponse(AudioEncoder2ConfigurationOptions[] Options)
        {
            this.Options = Options;
        }
    }

    /// <summary>
    /// Request of the media2 service GetStreamUri operation (tr2:GetStreamUri).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStreamUri", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetStreamUriRequest
    {
        /// <summary>
        /// Order 0 puts Protocol before ProfileToken in the GetStreamUri wrapper. The string is
        /// sent as given and is not checked against any list of protocols here.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string Protocol;

        /// <summary>
        /// Order 1 places the profile token second.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ProfileToken;

        /// <summary>
        /// Protocol and ProfileToken start null.
        /// </summary>
        public GetStreamUriRequest()
        {
        }

        /// <summary>
        /// Assigns both arguments in the same order as the Order values.
        /// </summary>
        public GetStreamUriRequest(string Protocol, string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.Protocol = Protocol;
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetStreamUri operation (tr2:GetStreamUriResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetStreamUriResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetStreamUriResponse
    {
        /// <summary>
        /// DataType "anyURI" makes the XmlSerializer map this string to xs:anyURI. The field stays
        /// a string, so turning it into a System.Uri is up to the code that reads it.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string Uri;

        /// <summary>
        /// Uri is null until deserialization or the caller sets it.
        /// </summary>
        public GetStreamUriResponse()
        {
        }

        /// <summary>
        /// Stores the URI text unchanged.
        /// </summary>
        public GetStreamUriResponse(string Uri)
        {
            this.Uri = Uri;
        }
    }

    /// <summary>
    /// Request of the media2 service GetSnapshotUri operation (tr2:GetSnapshotUri).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSnapshotUri", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetSnapshotUriRequest
    {
        /// <summary>
        /// The only body member, at Order 0 in the GetSnapshotUri wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string ProfileToken;

        /// <summary>
        /// ProfileToken starts null.
        /// </summary>
        public GetSnapshotUriRequest()
        {
        }

        /// <summary>
        /// Assigns the token as given.
        /// </summary>
        public GetSnapshotUriRequest(string ProfileToken)
        {
            // Assigned unchanged; null is accepted.
            this.ProfileToken = ProfileToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetSnapshotUri operation (tr2:GetSnapshotUriResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSnapshotUriResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetSnapshotUriResponse
    {
        /// <summary>
        /// Has the same xs:anyURI mapping as the stream reply, and the value is likewise kept as
        /// plain text.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string Uri;

        /// <summary>
        /// Uri stays null until filled.
        /// </summary>
        public GetSnapshotUriResponse()
        {
        }

        /// <summary>
        /// Stores the URI text unchanged.
        /// </summary>
        public GetSnapshotUriResponse(string Uri)
        {
            this.Uri = Uri;
        }
    }

    /// <summary>
    /// Request of the media2 service GetVideoSourceModes operation (tr2:GetVideoSourceModes).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceModes", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetVideoSourceModesRequest1
    {
        /// <summary>
        /// The only body member, at Order 0 in the GetVideoSourceModes wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string VideoSourceToken;

        /// <summary>
        /// VideoSourceToken starts null.
        /// </summary>
        public GetVideoSourceModesRequest1()
        {
        }

        /// <summary>
        /// Assigns the token unchanged.
        /// </summary>
        public GetVideoSourceModesRequest1(string VideoSourceToken)
        {
            // Assigned unchanged; null is accepted.
            this.VideoSourceToken = VideoSourceToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetVideoSourceModes operation (tr2:GetVideoSourceModesResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetVideoSourceModesResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetVideoSourceModesResponse1
    {
        /// <summary>
        /// Each mode is a repeated VideoSourceModes sibling element, collected here as
        /// VideoSourceMode1 items in received order.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("VideoSourceModes")]
        public VideoSourceMode1[] VideoSourceModes;

        /// <summary>
        /// The array stays null until set.
        /// </summary>
        public GetVideoSourceModesResponse1()
        {
        }

        /// <summary>
        /// Keeps the caller's array reference.
        /// </summary>
        public GetVideoSourceModesResponse1(VideoSourceMode1[] VideoSourceModes)
        {
            this.VideoSourceModes = VideoSourceModes;
        }
    }

    /// <summary>
    /// Request of the media2 service GetOSDs operation (tr2:GetOSDs).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOSDs", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetOSDsRequest1
    {
        /// <summary>
        /// Order 0 puts OSDToken before ConfigurationToken in the GetOSDs wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string OSDToken;

        /// <summary>
        /// Order 1 places ConfigurationToken second.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ConfigurationToken;

        /// <summary>
        /// Both tokens start null.
        /// </summary>
        public GetOSDsRequest1()
        {
        }

        /// <summary>
        /// Assigns the two tokens in Order sequence.
        /// </summary>
        public GetOSDsRequest1(string OSDToken, string ConfigurationToken)
        {
            // Assigned unchanged; null is accepted.
            this.OSDToken = OSDToken;
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetOSDs operation (tr2:GetOSDsResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetOSDsResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetOSDsResponse1
    {
        /// <summary>
        /// Each entry is a repeated OSDs sibling element, read into OSDConfiguration items.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("OSDs")]
        public OSDConfiguration[] OSDs;

        /// <summary>
        /// OSDs is null until filled.
        /// </summary>
        public GetOSDsResponse1()
        {
        }

        /// <summary>
        /// Stores the array by reference.
        /// </summary>
        public GetOSDsResponse1(OSDConfiguration[] OSDs)
        {
            this.OSDs = OSDs;
        }
    }

    /// <summary>
    /// Request of the media2 service GetMasks operation (tr2:GetMasks).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMasks", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetMasksRequest
    {
        /// <summary>
        /// Order 0 puts Token before ConfigurationToken in the GetMasks wrapper.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        public string Token;

        /// <summary>
        /// Order 1 places ConfigurationToken second.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=1)]
        public string ConfigurationToken;

        /// <summary>
        /// Both tokens start null.
        /// </summary>
        public GetMasksRequest()
        {
        }

        /// <summary>
        /// Assigns the two tokens as given.
        /// </summary>
        public GetMasksRequest(string Token, string ConfigurationToken)
        {
            // Assigned unchanged; null is accepted.
            this.Token = Token;
            // Assigned unchanged; null is accepted.
            this.ConfigurationToken = ConfigurationToken;
        }
    }

    /// <summary>
    /// Reply of the media2 service GetMasks operation (tr2:GetMasksResponse).
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetMasksResponse", WrapperNamespace="http://www.onvif.org/ver20/media/wsdl", IsWrapped=true)]
    public class GetMasksResponse
    {
        /// <summary>
        /// Each mask is a repeated Masks sibling element, collected into this array in document
        /// order.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Masks")]
        public Mask[] Masks;

        /// <summary>
        /// Masks stays null until filled.
        /// </summary>
        public GetMasksResponse()
        {
        }

        /// <summary>
        /// Keeps the caller's array reference as the reply's mask list.
        /// </summary>
        public GetMasksResponse(Mask[] Masks)
        {
            this.Masks = Masks;
        }
    }
}
