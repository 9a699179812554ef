// Stand-in for an ONVIF camera (a device these machines lack): the media2 service (tr2, ver20),
// over the same profiles and configurations as the media service.
using System;
using System.Linq;
using System.Xml.Linq;
using static OnvifCamera.Schema;

namespace OnvifCamera
{
    class Media2Service : IService
    {
        static readonly string[] ConfigurationTypes = { "VideoSource", "VideoEncoder", "PTZ" };

        readonly CameraState s;

        public Media2Service(CameraState state) { s = state; }

        public XNamespace Namespace => Ns.Tr2;
        public string Path => "media2_service";

        public void Register(SoapServer d)
        {
            d.Add(Ns.Tr2 + "GetServiceCapabilities", GetServiceCapabilities);
            d.Add(Ns.Tr2 + "GetProfiles", GetProfiles);
            d.Add(Ns.Tr2 + "CreateProfile", CreateProfile);
            d.Add(Ns.Tr2 + "DeleteProfile", DeleteProfile);
            d.Add(Ns.Tr2 + "AddConfiguration", AddConfiguration);
            d.Add(Ns.Tr2 + "RemoveConfiguration", RemoveConfiguration);
            d.Add(Ns.Tr2 + "GetVideoSourceConfigurations", GetVideoSourceConfigurations);
            d.Add(Ns.Tr2 + "GetVideoEncoderConfigurations", GetVideoEncoderConfigurations);
            d.Add(Ns.Tr2 + "SetVideoEncoderConfiguration", SetVideoEncoderConfiguration);
            d.Add(Ns.Tr2 + "GetVideoEncoderConfigurationOptions", GetVideoEncoderConfigurationOptions);
            d.Add(Ns.Tr2 + "GetStreamUri", GetStreamUri);
            d.Add(Ns.Tr2 + "GetSnapshotUri", GetSnapshotUri);
        }

        static XElement R(string operation, params object[] content) => new XElement(Ns.Tr2 + (operation + "Response"), content);

        static XElement E(string local, params object[] content) => new XElement(Ns.Tr2 + local, content);

        public XElement Capabilities() =>
            E("Capabilities", new XAttribute("SnapshotUri", true), new XAttribute("Rotation", false),
                new XAttribute("VideoSourceMode", false), new XAttribute("OSD", false),
                E("ProfileCapabilities", new XAttribute("MaximumNumberOfProfiles", CameraState.MaxProfiles),
                    new XAttribute("ConfigurationsSupported", string.Join(" ", ConfigurationTypes))),
                E("StreamingCapabilities", new XAttribute("RTSPStreaming", true), new XAttribute("RTPMulticast", false),
                    new XAttribute("RTP_RTSP_TCP", true), new XAttribute("NonAggregateControl", false)));

        XElement GetServiceCapabilities(XElement req) => R("GetServiceCapabilities", Capabilities());

        XElement GetProfiles(XElement req)
        {
            var token = req.Text("Token");
            var types = req.Children("Type").Select(t => t.Value.Trim()).ToList();
            bool Wanted(string type) => types.Contains("All") || types.Contains(type);
            var profiles = string.IsNullOrEmpty(token) ? s.Profiles : new[] { s.GetProfile(token) }.ToList();
            return R("GetProfiles", profiles.Select(p => MediaProfile(s, p, Ns.Tr2 + "Profiles", Wanted)));
        }

        XElement CreateProfile(XElement req)
        {
            var name = req.Required("Name");
            if (s.Profiles.Count >= CameraState.MaxProfiles)
                throw SoapFault.ActionFailed("MaxProfiles", $"at most {CameraState.MaxProfiles} profiles");
            var profile = new Profile { Name = name };
            do profile.Token = "Profile_" + s.NextProfile++; while (s.Profiles.Any(p => p.Token == profile.Token));
            Apply(profile, req);
            s.Profiles.Add(profile);
            return R("CreateProfile", E("Token", profile.Token));
        }

        XElement DeleteProfile(XElement req)
        {
            var profile = s.GetProfile(req.Text("Token"));
            if (profile.Fixed)
                throw SoapFault.ActionFailed("DeletionOfFixedProfile", $"profile '{profile.Token}' is fixed");
            s.Profiles.Remove(profile);
            return R("DeleteProfile");
        }

        /// <summary>Adds the request's tr2:Configuration (Type, Token) references to a profile.</summary>
        void Apply(Profile profile, XElement req)
        {
            foreach (var c in req.Children("Configuration"))
            {
                var type = c.Text("Type");
                var token = c.Text("Token");
                switch (type)
                {
                    case "VideoSource":
                        profile.VideoSourceConfig = (token == null ? s.VideoSourceConfigs[0] : s.GetVideoSourceConfig(token)).Token;
                        break;
                    case "VideoEncoder":
                        profile.VideoEncoderConfig = (token == null ? s.VideoEncoderConfigs[0] : s.GetVideoEncoderConfig(token)).Token;
                        break;
                    case "PTZ":
                        profile.PtzConfig = (token == null ? s.PtzConfigs[0] : s.GetPtzConfig(token)).Token;
                        break;
                    default:
                        throw SoapFault.InvalidArg("ConfigurationNotSupported", $"configuration type '{type}'");
                }
            }
        }

        XElement AddConfiguration(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            var name = req.Text("Name");
            Apply(profile, req);
            if (!string.IsNullOrEmpty(name)) profile.Name = name;
            return R("AddConfiguration");
        }

        XElement RemoveConfiguration(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            foreach (var c in req.Children("Configuration"))
            {
                switch (c.Text("Type"))
                {
                    case "All": profile.VideoSourceConfig = profile.VideoEncoderConfig = profile.PtzConfig = null; break;
                    case "VideoSource": profile.VideoSourceConfig = null; break;
                    case "VideoEncoder": profile.VideoEncoderConfig = null; break;
                    case "PTZ": profile.PtzConfig = null; break;
                    default: throw SoapFault.InvalidArg("ConfigurationNotSupported", $"configuration type '{c.Text("Type")}'");
                }
            }
            return R("RemoveConfiguration");
        }

        XElement GetVideoSourceConfigurations(XElement req)
        {
            var token = req.Text("ConfigurationToken");
            var list = string.IsNullOrEmpty(token) ? s.VideoSourceConfigs : new[] { s.GetVideoSourceConfig(token) }.ToList();
            return R("GetVideoSourceConfigurations", list.Select(c => VideoSourceConfig(s, c, Ns.Tr2 + "Configurations")));
        }

        XElement GetVideoEncoderConfigurations(XElement req)
        {
            var token = req.Text("ConfigurationToken");
            var list = string.IsNullOrEmpty(token) ? s.VideoEncoderConfigs : new[] { s.GetVideoEncoderConfig(token) }.ToList();
            return R("GetVideoEncoderConfigurations", list.Select(c => VideoEncoder2Config(s, c, Ns.Tr2 + "Configurations")));
        }

        XElement SetVideoEncoderConfiguration(XElement req)
        {
            var c = req.Child("Configuration") ?? throw SoapFault.InvalidArg("InvalidArgs", "Configuration missing");
            ApplyVideoEncoder(s.GetVideoEncoderConfig(c.Attr("token")), c, media2: true);
            return R("SetVideoEncoderConfiguration");
        }

        XElement GetVideoEncoderConfigurationOptions(XElement req)
        {
            // The configuration token is only looked up, and a ProfileToken is never read. Every
            // encoder configuration therefore gets the same JPEG and H264 options.
            var token = req.Text("ConfigurationToken");
            if (!string.IsNullOrEmpty(token)) s.GetVideoEncoderConfig(token);
            object Common(string encoding) => new object[]
            {
                T("Encoding", encoding),
                FloatRange(Ns.Tt + "QualityRange", 1, 10),
                CameraState.Resolutions.Select(r => T("ResolutionsAvailable", T("Width", r.W), T("Height", r.H))),
                IntRange(Ns.Tt + "BitrateRange", 64, 16384),
            };
            var rates = string.Join(" ", Enumerable.Range(1, CameraState.MaxFrameRate).Reverse());
            return R("GetVideoEncoderConfigurationOptions",
                E("Options", new XAttribute("FrameRatesSupported", rates), Common("JPEG")),
                E("Options", new XAttribute("GovLengthRange", "1 100"), new XAttribute("FrameRatesSupported", rates),
                    new XAttribute("ProfilesSupported", "Baseline Main High"), Common("H264")));
        }

        XElement GetStreamUri(XElement req)
        {
            // ONVIF requires Protocol in a media2 GetStreamUri request. Here a missing one is
            // taken as RTSP instead of being refused.
            var protocol = req.Text("Protocol") ?? "RTSP";
            if (protocol != "RtspUnicast" && protocol != "RTSP" && protocol != "RtspOverHttp")
                throw SoapFault.InvalidArg("InvalidStreamSetup", $"protocol '{protocol}' (no multicast)");
            var profile = s.GetProfile(req.Text("ProfileToken"));
            return R("GetStreamUri", E("Uri", MediaService.StreamUri(s, profile, protocol == "RtspOverHttp" ? "HTTP" : "RTSP")));
        }

        XElement GetSnapshotUri(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            return R("GetSnapshotUri", E("Uri", $"{s.BaseUri}/snapshot/{profile.Token}"));
        }
    }
}
