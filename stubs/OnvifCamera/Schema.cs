// Stand-in for an ONVIF camera (a device these machines lack): builders for the ONVIF schema
// (tt) types that several services answer with, in the schema's element order.
using System;
using System.Linq;
using System.Xml.Linq;

namespace OnvifCamera
{
    static class Schema
    {
        const string PtSpaces = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/";
        const string ZSpaces = "http://www.onvif.org/ver10/tptz/ZoomSpaces/";
        public const string PanTiltPositionSpace = PtSpaces + "PositionGenericSpace";
        public const string ZoomPositionSpace = ZSpaces + "PositionGenericSpace";

        /// <summary>An element in the tt namespace.</summary>
        public static XElement T(string local, params object[] content) => new XElement(Ns.Tt + local, content);

        public static XElement FloatRange(XName name, float min, float max) => new XElement(name, T("Min", min), T("Max", max));

        public static XElement IntRange(XName name, int min, int max) => new XElement(name, T("Min", min), T("Max", max));

        /// <summary>tt:DateTime: Time then Date.</summary>
        public static XElement DateTimeXml(XName name, DateTime t) =>
            new XElement(name,
                T("Time", T("Hour", t.Hour), T("Minute", t.Minute), T("Second", t.Second)),
                T("Date", T("Year", t.Year), T("Month", t.Month), T("Day", t.Day)));

        public static string UtcText(DateTime t) => t.ToString("yyyy-MM-ddTHH:mm:ssZ");

        public static XElement VideoSource(VideoSource v, XName name) =>
            new XElement(name, new XAttribute("token", v.Token),
                T("Framerate", v.Framerate),
                T("Resolution", T("Width", v.Width), T("Height", v.Height)));

        public static XElement VideoSourceConfig(CameraState s, VideoSourceConfig c, XName name) =>
            new XElement(name, new XAttribute("token", c.Token),
                T("Name", c.Name),
                T("UseCount", s.UseCount(p => p.VideoSourceConfig, c.Token)),
                T("SourceToken", c.SourceToken),
                T("Bounds", new XAttribute("x", c.X), new XAttribute("y", c.Y),
                    new XAttribute("width", c.Width), new XAttribute("height", c.Height)));

        static XElement Multicast() =>
            T("Multicast",
                T("Address", T("Type", "IPv4"), T("IPv4Address", "0.0.0.0")),
                T("Port", 0), T("TTL", 1), T("AutoStart", false));

        /// <summary>Media (ver10) tt:VideoEncoderConfiguration.</summary>
        public static XElement VideoEncoderConfig(CameraState s, VideoEncoderConfig c, XName name) =>
            new XElement(name, new XAttribute("token", c.Token),
                T("Name", c.Name),
                T("UseCount", s.UseCount(p => p.VideoEncoderConfig, c.Token)),
                T("Encoding", c.Encoding),
                T("Resolution", T("Width", c.Width), T("Height", c.Height)),
                T("Quality", c.Quality),
                T("RateControl", T("FrameRateLimit", c.FrameRate), T("EncodingInterval", c.EncodingInterval),
                    T("BitrateLimit", c.Bitrate)),
                c.Encoding == "H264" ? T("H264", T("GovLength", c.GovLength), T("H264Profile", c.H264Profile)) : null,
                Multicast(),
                T("SessionTimeout", c.SessionTimeout));

        /// <summary>Media2 (ver20) tt:VideoEncoder2Configuration.</summary>
        public static XElement VideoEncoder2Config(CameraState s, VideoEncoderConfig c, XName name) =>
            new XElement(name, new XAttribute("token", c.Token),
                c.Encoding == "H264" ? new XAttribute("GovLength", c.GovLength) : null,
                c.Encoding == "H264" ? new XAttribute("Profile", c.H264Profile) : null,
                T("Name", c.Name),
                T("UseCount", s.UseCount(p => p.VideoEncoderConfig, c.Token)),
                T("Encoding", c.Encoding),
                T("Resolution", T("Width", c.Width), T("Height", c.Height)),
                T("RateControl", new XAttribute("ConstantBitRate", false),
                    T("FrameRateLimit", (float)c.FrameRate), T("BitrateLimit", c.Bitrate)),
                Multicast(),
                T("Quality", c.Quality));

        static XElement Space2D(string local, string uri, float min, float max) =>
            T(local, T("URI", uri), FloatRange(Ns.Tt + "XRange", min, max), FloatRange(Ns.Tt + "YRange", min, max));

        static XElement Space1D(string local, string uri, float min, float max) =>
            T(local, T("URI", uri), FloatRange(Ns.Tt + "XRange", min, max));

        /// <summary>tt:PTZSpaces of the one node: generic position, translation, velocity and speed spaces.</summary>
        public static XElement Spaces(XName name) =>
            new XElement(name,
                Space2D("AbsolutePanTiltPositionSpace", PanTiltPositionSpace, -1, 1),
                Space1D("AbsoluteZoomPositionSpace", ZoomPositionSpace, 0, 1),
                Space2D("RelativePanTiltTranslationSpace", PtSpaces + "TranslationGenericSpace", -1, 1),
                Space1D("RelativeZoomTranslationSpace", ZSpaces + "TranslationGenericSpace", -1, 1),
                Space2D("ContinuousPanTiltVelocitySpace", PtSpaces + "VelocityGenericSpace", -1, 1),
                Space1D("ContinuousZoomVelocitySpace", ZSpaces + "VelocityGenericSpace", -1, 1),
                Space1D("PanTiltSpeedSpace", PtSpaces + "GenericSpeedSpace", 0, 1),
                Space1D("ZoomSpeedSpace", ZSpaces + "ZoomGenericSpeedSpace", 0, 1));

        public static XElement PtzNode(CameraState s, PtzNode n, XName name) =>
            new XElement(name, new XAttribute("token", n.Token), new XAttribute("FixedHomePosition", false),
                T("Name", n.Name),
                Spaces(Ns.Tt + "SupportedPTZSpaces"),
                T("MaximumNumberOfPresets", n.MaxPresets),
                T("HomeSupported", n.HomeSupported),
                s.AuxiliaryCommands.Select(a => T("AuxiliaryCommands", a)));

        public static XElement PtzConfig(CameraState s, PtzConfig c, XName name) =>
            new XElement(name, new XAttribute("token", c.Token),
                T("Name", c.Name),
                T("UseCount", s.UseCount(p => p.PtzConfig, c.Token)),
                T("NodeToken", c.NodeToken),
                T("DefaultAbsolutePantTiltPositionSpace", PanTiltPositionSpace),
                T("DefaultAbsoluteZoomPositionSpace", ZoomPositionSpace),
                T("DefaultRelativePanTiltTranslationSpace", PtSpaces + "TranslationGenericSpace"),
                T("DefaultRelativeZoomTranslationSpace", ZSpaces + "TranslationGenericSpace"),
                T("DefaultContinuousPanTiltVelocitySpace", PtSpaces + "VelocityGenericSpace"),
                T("DefaultContinuousZoomVelocitySpace", ZSpaces + "VelocityGenericSpace"),
                T("DefaultPTZSpeed",
                    T("PanTilt", new XAttribute("x", 1f), new XAttribute("y", 1f), new XAttribute("space", PtSpaces + "GenericSpeedSpace")),
                    T("Zoom", new XAttribute("x", 1f), new XAttribute("space", ZSpaces + "ZoomGenericSpeedSpace"))),
                T("DefaultPTZTimeout", c.DefaultTimeout),
                T("PanTiltLimits", T("Range", T("URI", PanTiltPositionSpace),
                    FloatRange(Ns.Tt + "XRange", -1, 1), FloatRange(Ns.Tt + "YRange", -1, 1))),
                T("ZoomLimits", T("Range", T("URI", ZoomPositionSpace), FloatRange(Ns.Tt + "XRange", 0, 1))));

        /// <summary>tt:PTZVector with the generic position spaces.</summary>
        public static XElement Position(XName name, float pan, float tilt, float zoom) =>
            new XElement(name,
                T("PanTilt", new XAttribute("x", pan), new XAttribute("y", tilt), new XAttribute("space", PanTiltPositionSpace)),
                T("Zoom", new XAttribute("x", zoom), new XAttribute("space", ZoomPositionSpace)));

        /// <summary>Media (ver10) tt:Profile.</summary>
        public static XElement Profile(CameraState s, Profile p, XName name)
        {
            var vsc = s.VideoSourceConfigs.FirstOrDefault(c => c.Token == p.VideoSourceConfig);
            var vec = s.VideoEncoderConfigs.FirstOrDefault(c => c.Token == p.VideoEncoderConfig);
            var ptz = s.PtzConfigs.FirstOrDefault(c => c.Token == p.PtzConfig);
            // Only the video source, video encoder and PTZ configurations are written. The audio,
            // analytics and metadata configurations that a ver10 tt:Profile may hold never appear,
            // so every profile looks video-only.
            return new XElement(name, new XAttribute("token", p.Token), new XAttribute("fixed", p.Fixed),
                T("Name", p.Name),
                vsc == null ? null : VideoSourceConfig(s, vsc, Ns.Tt + "VideoSourceConfiguration"),
                vec == null ? null : VideoEncoderConfig(s, vec, Ns.Tt + "VideoEncoderConfiguration"),
                ptz == null ? null : PtzConfig(s, ptz, Ns.Tt + "PTZConfiguration"));
        }

        /// <summary>Media2 (ver20) tr2:MediaProfile.</summary>
        public static XElement MediaProfile(CameraState s, Profile p, XName name, Func<string, bool> wanted)
        {
            var vsc = s.VideoSourceConfigs.FirstOrDefault(c => c.Token == p.VideoSourceConfig);
            var vec = s.VideoEncoderConfigs.FirstOrDefault(c => c.Token == p.VideoEncoderConfig);
            var ptz = s.PtzConfigs.FirstOrDefault(c => c.Token == p.PtzConfig);
            // Likewise, only VideoSource, VideoEncoder and PTZ can appear under Configurations, so
            // a wanted type such as AudioSource or Metadata yields nothing.
            return new XElement(name, new XAttribute("token", p.Token), new XAttribute("fixed", p.Fixed),
                new XElement(Ns.Tr2 + "Name", p.Name),
                new XElement(Ns.Tr2 + "Configurations",
                    vsc == null || !wanted("VideoSource") ? null : VideoSourceConfig(s, vsc, Ns.Tr2 + "VideoSource"),
                    vec == null || !wanted("VideoEncoder") ? null : VideoEncoder2Config(s, vec, Ns.Tr2 + "VideoEncoder"),
                    ptz == null || !wanted("PTZ") ? null : PtzConfig(s, ptz, Ns.Tr2 + "PTZ")));
        }

        public static XElement RelayOutput(Relay r, XName name) =>
            new XElement(name, new XAttribute("token", r.Token),
                T("Properties", T("Mode", r.Mode), T("DelayTime", r.DelayTime), T("IdleState", r.IdleState)));

        /// <summary>Reads tt:RelayOutputSettings (Mode, DelayTime, IdleState) into a relay.</summary>
        public static void ApplyRelaySettings(Relay r, XElement props)
        {
            if (props == null) throw SoapFault.InvalidArg("InvalidArgs", "Properties missing");
            var mode = props.Text("Mode");
            var idle = props.Text("IdleState");
            if (mode != "Monostable" && mode != "Bistable")
                throw SoapFault.InvalidArg("ModeError", $"relay mode '{mode}'");
            if (idle != "open" && idle != "closed")
                throw SoapFault.InvalidArg("IdleStateError", $"relay idle state '{idle}'");
            var delay = props.Duration("DelayTime");
            if (mode == "Monostable" && (delay == null || delay.Value <= TimeSpan.Zero))
                throw SoapFault.InvalidArg("DelayTimeError", "a monostable relay needs a positive DelayTime");
            r.Mode = mode;
            r.IdleState = idle;
            if (delay != null) r.DelayTime = delay.Value;
        }

        public static void SetRelayState(CameraState s, Relay r, string state)
        {
            if (state != "active" && state != "inactive")
                throw SoapFault.InvalidArg("InvalidArgs", $"relay logical state '{state}'");
            if (r.LogicalState == state) return;
            r.LogicalState = state;
            s.PropertyChanged("tns1:Device/Trigger/Relay", r.Token, state);
        }

        /// <summary>Checks a video encoder configuration sent by a client and copies it onto ours.</summary>
        public static void ApplyVideoEncoder(VideoEncoderConfig target, XElement c, bool media2)
        {
            var encoding = c.Text("Encoding");
            // Only H264 and JPEG are accepted; MPEG4 in Media and H265 in Media2, both encodings
            // those services define, are refused with ConfigModify.
            if (encoding != "H264" && encoding != "JPEG")
                throw SoapFault.InvalidArg("ConfigModify", $"encoding '{encoding}' is not supported");
            var res = c.Child("Resolution");
            int w = res.Int("Width") ?? target.Width, h = res.Int("Height") ?? target.Height;
            if (!CameraState.Resolutions.Contains((w, h)))
                throw SoapFault.InvalidArg("ConfigModify", $"resolution {w}x{h} is not offered");
            var quality = c.Float("Quality") ?? target.Quality;
            if (quality < 1 || quality > 10)
                throw SoapFault.InvalidArg("ConfigModify", $"quality {quality} outside 1..10");
            var rate = c.Child("RateControl");
            // A fractional frame rate is rounded to even, so a Media2 FrameRateLimit of 12.5 is
            // stored as 12 and 13.5 as 14. The ver10 EncodingInterval is never read, so the stored
            // value stays as it was.
            var fps = (int)Math.Round(rate.Float("FrameRateLimit") ?? target.FrameRate);
            if (fps < 1 || fps > CameraState.MaxFrameRate)
                throw SoapFault.InvalidArg("ConfigModify", $"frame rate {fps} outside 1..{CameraState.MaxFrameRate}");
            var bitrate = rate.Int("BitrateLimit") ?? target.Bitrate;
            if (bitrate < 64 || bitrate > 16384)
                throw SoapFault.InvalidArg("ConfigModify", $"bitrate {bitrate} outside 64..16384");
            var gov = media2 ? (int?)ParseInt(c.Attr("GovLength")) : c.Child("H264").Int("GovLength");
            var profile = media2 ? c.Attr("Profile") : c.Child("H264").Text("H264Profile");
            if (encoding == "H264")
            {
                gov = gov ?? (target.GovLength > 0 ? target.GovLength : 50);
                profile = profile ?? target.H264Profile ?? "Main";
                if (gov < 1 || gov > 100)
                    throw SoapFault.InvalidArg("ConfigModify", $"GOV length {gov} outside 1..100");
                if (profile != "Baseline" && profile != "Main" && profile != "High")
                    throw SoapFault.InvalidArg("ConfigModify", $"H.264 profile '{profile}'");
            }
            var name = c.Text("Name");
            if (!string.IsNullOrEmpty(name)) target.Name = name;
            target.Encoding = encoding;
            target.Width = w;
            target.Height = h;
            target.Quality = quality;
            target.FrameRate = fps;
            target.Bitrate = bitrate;
            target.GovLength = encoding == "H264" ? gov.Value : 0;
            target.H264Profile = encoding == "H264" ? profile : null;
            var timeout = c.Duration("SessionTimeout");
            if (timeout != null) target.SessionTimeout = timeout.Value;
        }

        static int? ParseInt(string v) =>
            string.IsNullOrEmpty(v) ? (int?)null
            : int.TryParse(v, out var i) ? i : throw SoapFault.InvalidArg("ConfigModify", $"'{v}' is not an integer");

        /// <summary>Checks a video source configuration sent by a client and copies it onto ours.</summary>
        public static void ApplyVideoSource(CameraState s, VideoSourceConfig target, XElement c)
        {
            var sourceToken = c.Text("SourceToken") ?? target.SourceToken;
            var source = s.VideoSources.FirstOrDefault(v => v.Token == sourceToken)
                ?? throw SoapFault.InvalidArg("ConfigModify", $"no video source '{sourceToken}'");
            var b = c.Child("Bounds");
            int x = ParseInt(b.Attr("x")) ?? target.X, y = ParseInt(b.Attr("y")) ?? target.Y;
            int w = ParseInt(b.Attr("width")) ?? target.Width, h = ParseInt(b.Attr("height")) ?? target.Height;
            if (x < 0 || y < 0 || w < 1 || h < 1 || x + w > source.Width || y + h > source.Height)
                throw SoapFault.InvalidArg("ConfigModify", $"bounds {x},{y},{w}x{h} outside the {source.Width}x{source.Height} source");
            var name = c.Text("Name");
            if (!string.IsNullOrEmpty(name)) target.Name = name;
            target.SourceToken = sourceToken;
            target.X = x; target.Y = y; target.Width = w; target.Height = h;
        }
    }
}
