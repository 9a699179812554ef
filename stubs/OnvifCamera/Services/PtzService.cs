// Stand-in for an ONVIF camera (a device these machines lack): the PTZ service (tptz) - one node
// with auxiliary commands, one configuration, a position, presets and a home position. Nothing
// actually turns: moves set the position (absolute, relative) or the move status (continuous).
using System;
using System.Linq;
using System.Xml.Linq;
using static OnvifCamera.Schema;

namespace OnvifCamera
{
    /// <summary>
    /// Answers PTZ SOAP requests by reading and writing the pan, tilt, zoom, moving flags, presets
    /// and home position held in the shared CameraState. Every status, move, preset and auxiliary
    /// request first goes through PtzProfile. So the named profile must already carry a PTZ
    /// configuration, added through the media service. Pan and tilt stay within -1..1 and zoom
    /// within 0..1, and relative moves clamp the sum into those ranges.
    /// </summary>
    class PtzService : IService
    {
        readonly CameraState s;

        public PtzService(CameraState state) { s = state; }

        public XNamespace Namespace => Ns.Tptz;
        public string Path => "ptz_service";

        public void Register(SoapServer d)
        {
            d.Add(Ns.Tptz + "GetServiceCapabilities", GetServiceCapabilities);
            d.Add(Ns.Tptz + "GetNodes", GetNodes);
            d.Add(Ns.Tptz + "GetNode", GetNode);
            d.Add(Ns.Tptz + "GetConfigurations", GetConfigurations);
            d.Add(Ns.Tptz + "GetConfiguration", GetConfiguration);
            d.Add(Ns.Tptz + "GetConfigurationOptions", GetConfigurationOptions);
            d.Add(Ns.Tptz + "GetCompatibleConfigurations", GetCompatibleConfigurations);
            d.Add(Ns.Tptz + "SetConfiguration", SetConfiguration);
            d.Add(Ns.Tptz + "SendAuxiliaryCommand", SendAuxiliaryCommand);
            d.Add(Ns.Tptz + "GetStatus", GetStatus);
            d.Add(Ns.Tptz + "AbsoluteMove", AbsoluteMove);
            d.Add(Ns.Tptz + "RelativeMove", RelativeMove);
            d.Add(Ns.Tptz + "ContinuousMove", ContinuousMove);
            d.Add(Ns.Tptz + "Stop", Stop);
            d.Add(Ns.Tptz + "GetPresets", GetPresets);
            d.Add(Ns.Tptz + "SetPreset", SetPreset);
            d.Add(Ns.Tptz + "RemovePreset", RemovePreset);
            d.Add(Ns.Tptz + "GotoPreset", GotoPreset);
            d.Add(Ns.Tptz + "GotoHomePosition", GotoHomePosition);
            d.Add(Ns.Tptz + "SetHomePosition", SetHomePosition);
        }

        static XElement R(string operation, params object[] content) => new XElement(Ns.Tptz + (operation + "Response"), content);

        static XElement E(string local, params object[] content) => new XElement(Ns.Tptz + local, content);

        public XElement Capabilities() =>
            E("Capabilities", new XAttribute("EFlip", false), new XAttribute("Reverse", false),
                new XAttribute("GetCompatibleConfigurations", true), new XAttribute("MoveStatus", true),
                new XAttribute("StatusPosition", true));

        XElement GetServiceCapabilities(XElement req) => R("GetServiceCapabilities", Capabilities());

        /// <summary>The profile a PTZ request names, which must carry a PTZ configuration.</summary>
        Profile PtzProfile(XElement req)
        {
            var profile = s.GetProfile(req.Text("ProfileToken"));
            if (profile.PtzConfig == null)
                throw SoapFault.InvalidArg("NoPTZProfile", $"profile '{profile.Token}' has no PTZ configuration");
            return profile;
        }

        #region Nodes and configurations

        XElement GetNodes(XElement req) => R("GetNodes", s.PtzNodes.Select(n => PtzNode(s, n, Ns.Tptz + "PTZNode")));

        XElement GetNode(XElement req) => R("GetNode", PtzNode(s, s.GetPtzNode(req.Text("NodeToken")), Ns.Tptz + "PTZNode"));

        XElement GetConfigurations(XElement req) =>
            R("GetConfigurations", s.PtzConfigs.Select(c => PtzConfig(s, c, Ns.Tptz + "PTZConfiguration")));

        XElement GetConfiguration(XElement req) =>
            R("GetConfiguration", PtzConfig(s, s.GetPtzConfig(req.Text("PTZConfigurationToken")), Ns.Tptz + "PTZConfiguration"));

        XElement GetConfigurationOptions(XElement req)
        {
            s.GetPtzConfig(req.Text("ConfigurationToken"));
            return R("GetConfigurationOptions", E("PTZConfigurationOptions",
                Spaces(Ns.Tt + "Spaces"),
                T("PTZTimeout", T("Min", TimeSpan.FromSeconds(1)), T("Max", TimeSpan.FromSeconds(60)))));
        }

        XElement GetCompatibleConfigurations(XElement req)
        {
            s.GetProfile(req.Text("ProfileToken"));
            return R("GetCompatibleConfigurations", s.PtzConfigs.Select(c => PtzConfig(s, c, Ns.Tptz + "PTZConfiguration")));
        }

        XElement SetConfiguration(XElement req)
        {
            var c = req.Child("PTZConfiguration") ?? throw SoapFault.InvalidArg("InvalidArgs", "PTZConfiguration missing");
            var config = s.GetPtzConfig(c.Attr("token"));
            var node = c.Text("NodeToken");
            if (node != null) s.GetPtzNode(node);
            var timeout = c.Duration("DefaultPTZTimeout");
            if (timeout != null && (timeout < TimeSpan.FromSeconds(1) || timeout > TimeSpan.FromSeconds(60)))
                throw SoapFault.InvalidArg("ConfigModify", $"timeout {timeout} outside 1..60 s");
            var name = c.Text("Name");
            if (!string.IsNullOrEmpty(name)) config.Name = name;
            if (node != null) config.NodeToken = node;
            if (timeout != null) config.DefaultTimeout = timeout.Value;
            return R("SetConfiguration");
        }

        XElement SendAuxiliaryCommand(XElement req)
        {
            PtzProfile(req);
            var command = req.Required("AuxiliaryData");
            if (!s.AuxiliaryCommands.Contains(command))
                throw SoapFault.InvalidArg("AuxiliaryDataNotSupported", $"auxiliary command '{command}'");
            var parts = command.Split('|');
            s.AuxiliaryState[parts[0]] = parts.Length > 1 ? parts[1] : "";
            return R("SendAuxiliaryCommand", E("AuxiliaryResponse", command));
        }

        #endregion

        #region Position and moves

        XElement GetStatus(XElement req)
        {
            PtzProfile(req);
            return R("GetStatus", E("PTZStatus",
                Position(Ns.Tt + "Position", s.Pan, s.Tilt, s.Zoom),
                T("MoveStatus", T("PanTilt", s.PanTiltMoving ? "MOVING" : "IDLE"), T("Zoom", s.ZoomMoving ? "MOVING" : "IDLE")),
                T("UtcTime", UtcText(s.UtcNow))));
        }

        static float? X(XElement vector, string part) => Req.ParseFloat(vector.Child(part).Attr("x"), part + " x");

        static float? Y(XElement vector, string part) => Req.ParseFloat(vector.Child(part).Attr("y"), part + " y");

        static float Check(float v, float min, float max, string sub, string what) =>
            v >= min && v <= max ? v : throw SoapFault.InvalidArg(sub, $"{what} {v} outside {min}..{max}");

        /// <summary>
        /// Any Speed element in the request is ignored here, as it is in RelativeMove, GotoPreset
        /// and GotoHomePosition. The new position holds at once, where a real device reaches it
        /// over time.
        /// </summary>
        XElement AbsoluteMove(XElement req)
        {
            PtzProfile(req);
            var p = req.Child("Position") ?? throw SoapFault.InvalidArg("InvalidPosition", "Position missing");
            float pan = Check(X(p, "PanTilt") ?? s.Pan, -1, 1, "InvalidPosition", "pan");
            float tilt = Check(Y(p, "PanTilt") ?? s.Tilt, -1, 1, "InvalidPosition", "tilt");
            float zoom = Check(X(p, "Zoom") ?? s.Zoom, 0, 1, "InvalidPosition", "zoom");
            s.Pan = pan; s.Tilt = tilt; s.Zoom = zoom;
            s.PanTiltMoving = s.ZoomMoving = false;
            return R("AbsoluteMove");
        }

        XElement RelativeMove(XElement req)
        {
            PtzProfile(req);
            var t = req.Child("Translation") ?? throw SoapFault.InvalidArg("InvalidTranslation", "Translation missing");
            float dp = Check(X(t, "PanTilt") ?? 0, -1, 1, "InvalidTranslation", "pan");
            float dt = Check(Y(t, "PanTilt") ?? 0, -1, 1, "InvalidTranslation", "tilt");
            float dz = Check(X(t, "Zoom") ?? 0, -1, 1, "InvalidTranslation", "zoom");
            s.Pan = Math.Max(-1, Math.Min(1, s.Pan + dp));
            s.Tilt = Math.Max(-1, Math.Min(1, s.Tilt + dt));
            s.Zoom = Math.Max(0, Math.Min(1, s.Zoom + dz));
            return R("RelativeMove");
        }

        /// <summary>
        /// The request's Timeout is not read, and the position never changes. The moving flags stay
        /// set until Stop or AbsoluteMove clears them, whereas in ONVIF a continuous move also ends
        /// by itself once its timeout runs out.
        /// </summary>
        XElement ContinuousMove(XElement req)
        {
            PtzProfile(req);
            var v = req.Child("Velocity") ?? throw SoapFault.InvalidArg("InvalidVelocity", "Velocity missing");
            float pan = Check(X(v, "PanTilt") ?? 0, -1, 1, "InvalidVelocity", "pan speed");
            float tilt = Check(Y(v, "PanTilt") ?? 0, -1, 1, "InvalidVelocity", "tilt speed");
            float zoom = Check(X(v, "Zoom") ?? 0, -1, 1, "InvalidVelocity", "zoom speed");
            s.PanTiltMoving = pan != 0 || tilt != 0;
            s.ZoomMoving = zoom != 0;
            return R("ContinuousMove");
        }

        XElement Stop(XElement req)
        {
            PtzProfile(req);
            if (req.Bool("PanTilt") ?? true) s.PanTiltMoving = false;
            if (req.Bool("Zoom") ?? true) s.ZoomMoving = false;
            return R("Stop");
        }

        #endregion

        #region Presets and home

        XElement GetPresets(XElement req)
        {
            PtzProfile(req);
            return R("GetPresets", s.Presets.Select(p =>
                E("Preset", new XAttribute("token", p.Token), T("Name", p.Name), Position(Ns.Tt + "PTZPosition", p.Pan, p.Tilt, p.Zoom))));
        }

        XElement SetPreset(XElement req)
        {
            PtzProfile(req);
            var token = req.Text("PresetToken");
            var name = req.Text("PresetName");
            Preset preset;
            if (!string.IsNullOrEmpty(token))
            {
                preset = s.Presets.FirstOrDefault(p => p.Token == token)
                    ?? throw SoapFault.InvalidArg("NoToken", $"no preset '{token}'");
            }
            else
            {
                if (s.Presets.Count >= s.PtzNodes[0].MaxPresets)
                    throw SoapFault.ActionFailed("TooManyPresets", $"at most {s.PtzNodes[0].MaxPresets} presets");
                preset = new Preset { Token = "Preset_" + s.NextPreset++ };
                s.Presets.Add(preset);
            }
            if (!string.IsNullOrEmpty(name))
            {
                if (s.Presets.Any(p => p != preset && p.Name == name))
                    throw SoapFault.InvalidArg("PresetExist", $"preset name '{name}' is taken");
                preset.Name = name;
            }
            preset.Name = preset.Name ?? preset.Token;
            preset.Pan = s.Pan; preset.Tilt = s.Tilt; preset.Zoom = s.Zoom;
            return R("SetPreset", E("PresetToken", preset.Token));
        }

        XElement RemovePreset(XElement req)
        {
            PtzProfile(req);
            var token = req.Text("PresetToken");
            if (s.Presets.RemoveAll(p => p.Token == token) == 0)
                throw SoapFault.InvalidArg("NoToken", $"no preset '{token}'");
            return R("RemovePreset");
        }

        XElement GotoPreset(XElement req)
        {
            PtzProfile(req);
            var token = req.Text("PresetToken");
            var preset = s.Presets.FirstOrDefault(p => p.Token == token)
                ?? throw SoapFault.InvalidArg("NoToken", $"no preset '{token}'");
            s.Pan = preset.Pan; s.Tilt = preset.Tilt; s.Zoom = preset.Zoom;
            return R("GotoPreset");
        }

        XElement GotoHomePosition(XElement req)
        {
            PtzProfile(req);
            s.Pan = s.HomePan; s.Tilt = s.HomeTilt; s.Zoom = s.HomeZoom;
            return R("GotoHomePosition");
        }

        XElement SetHomePosition(XElement req)
        {
            PtzProfile(req);
            s.HomePan = s.Pan; s.HomeTilt = s.Tilt; s.HomeZoom = s.Zoom;
            return R("SetHomePosition");
        }

        #endregion
    }
}
