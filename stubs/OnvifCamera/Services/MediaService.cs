// Stand-in for an ONVIF camera (a device these machines lack): the media service (trt, ver10) -
// profiles, one video source, its configuration, three video encoders, stream and snapshot URIs.
// The camera has no audio: the audio lists are empty and adding audio to a profile is refused.
using System;
using System.Linq;
using System.Xml.Linq;
using static OnvifCamera.Schema;

namespace OnvifCamera
{
    /// <summary>
    /// Answers media-service SOAP requests from the shared CameraState. Register binds each
    /// operation name to a handler, and R wraps each result in an element named after the operation
    /// plus "Response". Handlers look up profiles and configurations by token through the state's
    /// getters. A profile holds only the tokens of the video source, encoder and PTZ configurations
    /// added to it. So an encoder can be added to a profile only after a video source, and a stream
    /// URI needs an encoder.
    /// </summary>
    class MediaService : IService
    {
        readonly CameraState s;

        public MediaService(CameraState state) { s = state; }

        public XNamespace Namespace => Ns.Trt;
        public string Path => "media_service";

        public void Register(SoapServer d)
        {
            d.Add(Ns.Trt + "GetServiceCapabilities", GetServiceCapabilities);
            d.Add(Ns.Trt + "GetProfiles", GetProfiles);
            d.Add(Ns.Trt + "GetProfile", GetProfile);
            d.Add(Ns.Trt + "CreateProfile", CreateProfile);
            d.Add(Ns.Trt + "DeleteProfile", DeleteProfile);
            d.Add(Ns.Trt + "GetVideoSources", GetVideoSources);
            d.Add(Ns.Trt + "GetVideoSourceConfigurations", GetVideoSourceConfigurations);
            d.Add(Ns.Trt + "GetVideoSourceConfiguration", GetVideoSourceConfiguration);
            d.Add(Ns.Trt + "GetCompatibleVideoSourceConfigurations", GetCompatibleVideoSourceConfigurations);
            d.Add(Ns.Trt + "GetVideoSourceConfigurationOptions", GetVideoSourceConfigurationOptions);
            d.Add(Ns.Trt + "SetVideoSourceConfiguration", SetVideoSourceConfiguration);
            d.Add(Ns.Trt + "AddVideoSourceConfiguration", AddVideoSourceConfiguration);
            d.Add(Ns.Trt + "RemoveVideoSourceConfiguration", RemoveVideoSourceConfiguration);
            d.Add(Ns.Trt + "GetVideoEncoderConfigurations", GetVideoEncoderConfigurations);
            d.Add(Ns.Trt + "GetVideoEncoderConfiguration", GetVideoEncoderConfiguration);
            d.Add(Ns.Trt + "GetCompatibleVideoEncoderConfigurations", GetCompatibleVideoEncoderConfigurations);
            d.Add(Ns.Trt + "GetVideoEncoderConfigurationOptions", GetVideoEncoderConfigurationOptions);
            d.Add(Ns.Trt + "SetVideoEncoderConfiguration", SetVideoEncoderConfiguration);
            d.Add(Ns.Trt + "AddVideoEncoderConfiguration", AddVideoEncoderConfiguration);
            d.Add(Ns.Trt + "RemoveVideoEncoderConfiguration", RemoveVideoEncoderConfiguration);
            d.Add(Ns.Trt + "GetGuaranteedNumberOfVideoEncoderInstances", GetGuaranteedNumberOfVideoEncoderInstances);
            d.Add(Ns.Trt + "AddPTZConfiguration", AddPTZConfiguration);
            d.Add(Ns.Trt + "RemovePTZConfiguration", RemovePTZConfiguration);
            d.Add(Ns.Trt + "GetStreamUri", GetStreamUri);
            d.Add(Ns.Trt + "GetSnapshotUri", GetSnapshotUri);
            d.Add(Ns.Trt + "SetSynchronizationPoint", SetSynchronizationPoint);
            // No audio on this camera: empty lists, and no audio configuration to add.
            foreach (var list in new[] { "GetAudioSources", "GetAudioOutputs" })
                d.Add(Ns.Trt + list, req => R(req.Name.LocalName));
            foreach (var list in new[] { "GetAudioSourceConfigurations", "GetAudioEncoderConfigurations",
                         "GetAudioOutputConfigurations", "GetAudioDecoderConfigurations",
                         "GetCompatibleAudioSourceConfigurations", "GetCompatibleAudioEncoderConfigurations" })
                d.Add(Ns.Trt + list, req => R(req.Name.LocalName));
            foreach (var add in new[] { "AddAudioSourceConfiguration", "AddAudioEncoderConfiguration",
                         "AddAudioOutputConfiguration", "AddAudioDecoderConfiguration" })
                d.Add(Ns.Trt + add, AddAudio);
            foreach (var remove in new[] { "RemoveAudioSourceConfiguration", "RemoveAudioEncoderConfiguration",
                         "RemoveAudioOutputConfiguration", "RemoveAudioDecoderConfiguration" })
                d.Add(Ns.Trt + remove, RemoveAudio);
        }

        static XElement R(string operation, params object[] content) => new XElement(Ns.Trt + (operation + "Response"), content);

        static XElement E(string local, params object[] content) => new XElement(Ns.Trt + local, content);

        public XElement Capabilities() =>
            E("Capabilities", new XAttribute("SnapshotUri", true), new XAttribute("Rotation", false),
                new XAttribute("VideoSourceMode", false), new XAttribute("OSD", false),
                E("ProfileCapabilities", new XAttribute("MaximumNumberOfProfiles", CameraState.MaxProfiles)),
                E("StreamingCapabilities", new XAttribute("RTPMulticast", false), new XAttribute("RTP_TCP", true),
                    new XAttribute("RTP_RTSP_TCP", true), new XAttribute("NonAggregateControl", false)));

        XElement GetServiceCapabilities(XElement req) => R("GetServiceCapabilities", Capabilities());

        #region Profiles

        XElement GetProfiles(XElement req) => R("GetProfiles", s.Profiles.Select(p => Profile(s, p, Ns.Trt + "Profiles")));

        XElement GetProfile(XElement req) => R("GetProfile", Profile(s, s.GetProfile(req.Text("ProfileToken")), Ns.Trt + "Profile"));

        XElement CreateProfile(XElement req)
        {
            var name = req.Required("Name");
            var token = req.Text("Token");
            if (s.Profiles.Count >= CameraState.MaxProfiles)
                throw SoapFault.ActionFailed("MaxNVTProfiles", $"at most {CameraState.MaxProfiles} profiles");
            if (string.IsNullOrEmpty(token))
            {
                do token = "Profile_" + s.NextProfile++; while (s.Profiles.Any(p => p.Token == token));
            }
            else if (s.Profiles.Any(p => p.Token == token))
                throw SoapFault.InvalidArg("ProfileExists", $"profile '{token}' exists");
            var profile = new Profile { Token = token, Name = name };
            s.Profiles.Add(profile);
            return R("CreateProfile", Profile(s, profile, Ns.Trt + "Profile"));
        }

        XElement DeleteProfile(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            if (profile.Fixed)
                throw SoapFault.ActionFailed("DeletionOfFixedProfile", $"profile '{profile.Token}' is fixed");
            s.Profiles.Remove(profile);
            return R("DeleteProfile");
        }

        #endregion

        #region Video source

        XElement GetVideoSources(XElement req) => R("GetVideoSources", s.VideoSources.Select(v => VideoSource(v, Ns.Trt + "VideoSources")));

        XElement GetVideoSourceConfigurations(XElement req) =>
            R("GetVideoSourceConfigurations", s.VideoSourceConfigs.Select(c => VideoSourceConfig(s, c, Ns.Trt + "Configurations")));

        XElement GetVideoSourceConfiguration(XElement req) =>
            R("GetVideoSourceConfiguration", VideoSourceConfig(s, s.GetVideoSourceConfig(req.Text("ConfigurationToken")), Ns.Trt + "Configuration"));

        XElement GetCompatibleVideoSourceConfigurations(XElement req)
        {
            s.GetProfile(req.Text("ProfileToken"));
            return R("GetCompatibleVideoSourceConfigurations", s.VideoSourceConfigs.Select(c => VideoSourceConfig(s, c, Ns.Trt + "Configurations")));
        }

        XElement GetVideoSourceConfigurationOptions(XElement req)
        {
            var token = req.Text("ConfigurationToken");
            if (!string.IsNullOrEmpty(token)) s.GetVideoSourceConfig(token);
            var profile = req.Text("ProfileToken");
            if (!string.IsNullOrEmpty(profile)) s.GetProfile(profile);
            var source = s.VideoSources[0];
            return R("GetVideoSourceConfigurationOptions",
                E("Options", new XAttribute("MaximumNumberOfProfiles", CameraState.MaxProfiles),
                    T("BoundsRange",
                        IntRange(Ns.Tt + "XRange", 0, source.Width - 1), IntRange(Ns.Tt + "YRange", 0, source.Height - 1),
                        IntRange(Ns.Tt + "WidthRange", 1, source.Width), IntRange(Ns.Tt + "HeightRange", 1, source.Height)),
                    s.VideoSources.Select(v => T("VideoSourceTokensAvailable", v.Token))));
        }

        XElement SetVideoSourceConfiguration(XElement req)
        {
            var c = req.Child("Configuration") ?? throw SoapFault.InvalidArg("InvalidArgs", "Configuration missing");
            ApplyVideoSource(s, s.GetVideoSourceConfig(c.Attr("token")), c);
            return R("SetVideoSourceConfiguration");
        }

        XElement AddVideoSourceConfiguration(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            profile.VideoSourceConfig = s.GetVideoSourceConfig(req.Text("ConfigurationToken")).Token;
            return R("AddVideoSourceConfiguration");
        }

        XElement RemoveVideoSourceConfiguration(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            profile.VideoSourceConfig = null;
            return R("RemoveVideoSourceConfiguration");
        }

        #endregion

        #region Video encoders

        XElement GetVideoEncoderConfigurations(XElement req) =>
            R("GetVideoEncoderConfigurations", s.VideoEncoderConfigs.Select(c => VideoEncoderConfig(s, c, Ns.Trt + "Configurations")));

        XElement GetVideoEncoderConfiguration(XElement req) =>
            R("GetVideoEncoderConfiguration", VideoEncoderConfig(s, s.GetVideoEncoderConfig(req.Text("ConfigurationToken")), Ns.Trt + "Configuration"));

        XElement GetCompatibleVideoEncoderConfigurations(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            if (profile.VideoSourceConfig == null)
                throw SoapFault.ActionFailed("IncompatibleConfiguration", "the profile has no video source configuration");
            return R("GetCompatibleVideoEncoderConfigurations", s.VideoEncoderConfigs.Select(c => VideoEncoderConfig(s, c, Ns.Trt + "Configurations")));
        }

        XElement GetVideoEncoderConfigurationOptions(XElement req)
        {
            var token = req.Text("ConfigurationToken");
            if (!string.IsNullOrEmpty(token)) s.GetVideoEncoderConfig(token);
            var profile = req.Text("ProfileToken");
            if (!string.IsNullOrEmpty(profile)) s.GetProfile(profile);
            object Resolutions() => CameraState.Resolutions.Select(r => T("ResolutionsAvailable", T("Width", r.W), T("Height", r.H)));
            var fps = IntRange(Ns.Tt + "FrameRateRange", 1, CameraState.MaxFrameRate);
            var interval = IntRange(Ns.Tt + "EncodingIntervalRange", 1, 1);
            var bitrate = IntRange(Ns.Tt + "BitrateRange", 64, 16384);
            return R("GetVideoEncoderConfigurationOptions",
                E("Options",
                    FloatRange(Ns.Tt + "QualityRange", 1, 10),
                    T("JPEG", Resolutions(), fps, interval),
                    T("H264", Resolutions(), IntRange(Ns.Tt + "GovLengthRange", 1, 100), fps, interval,
                        T("H264ProfilesSupported", "Baseline"), T("H264ProfilesSupported", "Main"), T("H264ProfilesSupported", "High")),
                    T("Extension",
                        T("JPEG", Resolutions(), fps, interval, bitrate),
                        T("H264", Resolutions(), IntRange(Ns.Tt + "GovLengthRange", 1, 100), fps, interval,
                            T("H264ProfilesSupported", "Baseline"), T("H264ProfilesSupported", "Main"), T("H264ProfilesSupported", "High"),
                            bitrate))));
        }

        XElement SetVideoEncoderConfiguration(XElement req)
        {
            var c = req.Child("Configuration") ?? throw SoapFault.InvalidArg("InvalidArgs", "Configuration missing");
            // Only the Configuration element reaches ApplyVideoEncoder, so the request's
            // ForcePersistence flag, which ONVIF defines for this call, is not read.
            ApplyVideoEncoder(s.GetVideoEncoderConfig(c.Attr("token")), c, media2: false);
            return R("SetVideoEncoderConfiguration");
        }

        XElement AddVideoEncoderConfiguration(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            var encoder = s.GetVideoEncoderConfig(req.Text("ConfigurationToken"));
            if (profile.VideoSourceConfig == null)
                throw SoapFault.ActionFailed("IncompatibleConfiguration", "add a video source configuration first");
            profile.VideoEncoderConfig = encoder.Token;
            return R("AddVideoEncoderConfiguration");
        }

        XElement RemoveVideoEncoderConfiguration(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            profile.VideoEncoderConfig = null;
            return R("RemoveVideoEncoderConfiguration");
        }

        /// <summary>
        /// After the token is found, the same fixed counts come back whatever configuration it
        /// names, whereas a real device reports what it can guarantee for that source.
        /// </summary>
        XElement GetGuaranteedNumberOfVideoEncoderInstances(XElement req)
        {
            s.GetVideoSourceConfig(req.Text("ConfigurationToken"));
            return R("GetGuaranteedNumberOfVideoEncoderInstances",
                E("TotalNumber", CameraState.MaxProfiles), E("JPEG", 2), E("H264", 4));
        }

        #endregion

        #region PTZ in profiles

        XElement AddPTZConfiguration(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            profile.PtzConfig = s.GetPtzConfig(req.Text("ConfigurationToken")).Token;
            return R("AddPTZConfiguration");
        }

        XElement RemovePTZConfiguration(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            profile.PtzConfig = null;
            return R("RemovePTZConfiguration");
        }

        #endregion

        #region Audio (none)

        XElement AddAudio(XElement req)
        {
            s.GetProfile(req.Text("ProfileToken"));
            throw SoapFault.InvalidArg("NoConfig", "this camera has no audio");
        }

        XElement RemoveAudio(XElement req)
        {
            s.GetProfile(req.Text("ProfileToken"));
            return R(req.Name.LocalName);
        }

        #endregion

        #region URIs

        /// <summary>RTSP for UDP and RTSP transports (RtspServer streams them), HTTP tunnelling otherwise (nothing streams there).</summary>
        internal static string StreamUri(CameraState s, Profile p, string protocol)
        {
            if (p.VideoEncoderConfig == null)
                throw SoapFault.ActionFailed("IncompleteConfiguration", $"profile '{p.Token}' has no video encoder");
            return protocol == "HTTP"
                ? $"{s.BaseUri}/stream/{p.Token}"
                : $"{s.RtspUri}/{p.Token}";
        }

        XElement GetStreamUri(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            var setup = req.Child("StreamSetup");
            var stream = setup.Text("Stream") ?? "RTP-Unicast";
            // ONVIF also defines RTP-Multicast, which a camera offering multicast would serve.
            // This stub accepts only RTP-Unicast, in line with its capabilities reporting
            // RTPMulticast false.
            if (stream != "RTP-Unicast")
                throw SoapFault.InvalidArg("InvalidStreamSetup", $"stream type '{stream}' (no multicast)");
            var protocol = setup.Child("Transport").Text("Protocol") ?? "RTSP";
            if (protocol != "UDP" && protocol != "TCP" && protocol != "RTSP" && protocol != "HTTP")
                throw SoapFault.InvalidArg("InvalidStreamSetup", $"transport '{protocol}'");
            return R("GetStreamUri", E("MediaUri",
                T("Uri", StreamUri(s, profile, protocol)),
                T("InvalidAfterConnect", false), T("InvalidAfterReboot", false), T("Timeout", TimeSpan.FromSeconds(60))));
        }

        XElement GetSnapshotUri(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            return R("GetSnapshotUri", E("MediaUri",
                T("Uri", $"{s.BaseUri}/snapshot/{profile.Token}"),
                T("InvalidAfterConnect", false), T("InvalidAfterReboot", false), T("Timeout", TimeSpan.FromSeconds(60))));
        }

        /// <summary>
        /// In ONVIF this asks the device to insert a synchronization point, such as an I-frame,
        /// into the profile's ongoing streams. Here the profile token is checked and nothing else
        /// happens.
        /// </summary>
        XElement SetSynchronizationPoint(XElement req)
        {
            s.GetProfile(req.Text("ProfileToken"));
            return R("SetSynchronizationPoint");
        }

        #endregion
    }
}
