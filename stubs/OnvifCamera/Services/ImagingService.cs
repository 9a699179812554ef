// Stand-in for an ONVIF camera (a device these machines lack): the imaging service (timg) -
// per-source settings with their options, and a focus that moves continuously or stops.
using System;
using System.Linq;
using System.Xml.Linq;
using static OnvifCamera.Schema;

namespace OnvifCamera
{
    class ImagingService : IService
    {
        static readonly string[] OnOff = { "OFF", "ON" };
        static readonly string[] WhiteBalanceModes = { "AUTO", "MANUAL" };
        static readonly string[] IrCutFilterModes = { "ON", "OFF", "AUTO" };
        static readonly string[] FocusModes = { "AUTO", "MANUAL" };

        readonly CameraState s;

        public ImagingService(CameraState state) { s = state; }

        public XNamespace Namespace => Ns.Timg;
        public string Path => "imaging_service";

        public void Register(SoapServer d)
        {
            d.Add(Ns.Timg + "GetServiceCapabilities", GetServiceCapabilities);
            d.Add(Ns.Timg + "GetImagingSettings", GetImagingSettings);
            d.Add(Ns.Timg + "SetImagingSettings", SetImagingSettings);
            d.Add(Ns.Timg + "GetOptions", GetOptions);
            d.Add(Ns.Timg + "GetMoveOptions", GetMoveOptions);
            d.Add(Ns.Timg + "Move", Move);
            d.Add(Ns.Timg + "Stop", Stop);
            d.Add(Ns.Timg + "GetStatus", GetStatus);
        }

        static XElement R(string operation, params object[] content) => new XElement(Ns.Timg + (operation + "Response"), content);

        static XElement E(string local, params object[] content) => new XElement(Ns.Timg + local, content);

        public XElement Capabilities() =>
            E("Capabilities", new XAttribute("ImageStabilization", false), new XAttribute("Presets", false));

        XElement GetServiceCapabilities(XElement req) => R("GetServiceCapabilities", Capabilities());

        XElement GetImagingSettings(XElement req)
        {
            var i = s.GetImaging(req.Text("VideoSourceToken"));
            return R("GetImagingSettings", E("ImagingSettings",
                T("BacklightCompensation", T("Mode", i.BacklightMode)),
                T("Brightness", i.Brightness),
                T("ColorSaturation", i.ColorSaturation),
                T("Contrast", i.Contrast),
                T("Focus", T("AutoFocusMode", i.AutoFocusMode)),
                T("IrCutFilter", i.IrCutFilter),
                T("Sharpness", i.Sharpness),
                T("WideDynamicRange", T("Mode", i.WdrMode)),
                T("WhiteBalance", T("Mode", i.WhiteBalanceMode))));
        }

        static float Level(XElement settings, string local, float current)
        {
            var v = settings.Float(local) ?? current;
            return v >= 0 && v <= 100 ? v : throw SoapFault.InvalidArg("SettingsInvalid", $"{local} {v} outside 0..100");
        }

        static string Mode(string given, string current, string[] allowed, string what) =>
            given == null ? current
            : allowed.Contains(given) ? given
            : throw SoapFault.InvalidArg("SettingsInvalid", $"{what} mode '{given}'");

        XElement SetImagingSettings(XElement req)
        {
            // ForcePersistence is never read. Each change applies in place, the same whether or
            // not the request asks for it to persist.
            var i = s.GetImaging(req.Text("VideoSourceToken"));
            var n = req.Child("ImagingSettings") ?? throw SoapFault.InvalidArg("SettingsInvalid", "ImagingSettings missing");
            // Check everything first, so a bad value changes nothing.
            var brightness = Level(n, "Brightness", i.Brightness);
            var saturation = Level(n, "ColorSaturation", i.ColorSaturation);
            var contrast = Level(n, "Contrast", i.Contrast);
            var sharpness = Level(n, "Sharpness", i.Sharpness);
            var backlight = Mode(n.Child("BacklightCompensation").Text("Mode"), i.BacklightMode, OnOff, "backlight");
            var wdr = Mode(n.Child("WideDynamicRange").Text("Mode"), i.WdrMode, OnOff, "WDR");
            var whiteBalance = Mode(n.Child("WhiteBalance").Text("Mode"), i.WhiteBalanceMode, WhiteBalanceModes, "white balance");
            var irCut = Mode(n.Text("IrCutFilter"), i.IrCutFilter, IrCutFilterModes, "IR cut filter");
            var focus = Mode(n.Child("Focus").Text("AutoFocusMode"), i.AutoFocusMode, FocusModes, "focus");
            i.Brightness = brightness; i.ColorSaturation = saturation; i.Contrast = contrast; i.Sharpness = sharpness;
            i.BacklightMode = backlight; i.WdrMode = wdr; i.WhiteBalanceMode = whiteBalance; i.IrCutFilter = irCut;
            i.AutoFocusMode = focus;
            return R("SetImagingSettings");
        }

        XElement GetOptions(XElement req)
        {
            s.GetImaging(req.Text("VideoSourceToken"));
            XElement Range(string local) => FloatRange(Ns.Tt + local, 0, 100);
            return R("GetOptions", E("ImagingOptions",
                T("BacklightCompensation", OnOff.Select(m => T("Mode", m))),
                Range("Brightness"),
                Range("ColorSaturation"),
                Range("Contrast"),
                T("Focus", FocusModes.Select(m => T("AutoFocusModes", m))),
                IrCutFilterModes.Select(m => T("IrCutFilterModes", m)),
                Range("Sharpness"),
                T("WideDynamicRange", OnOff.Select(m => T("Mode", m))),
                T("WhiteBalance", WhiteBalanceModes.Select(m => T("Mode", m)))));
        }

        XElement GetMoveOptions(XElement req)
        {
            s.GetImaging(req.Text("VideoSourceToken"));
            return R("GetMoveOptions", E("MoveOptions",
                T("Continuous", FloatRange(Ns.Tt + "Speed", -1, 1))));
        }

        XElement Move(XElement req)
        {
            var i = s.GetImaging(req.Text("VideoSourceToken"));
            // Only continuous focus moves are taken. ONVIF also defines absolute and relative
            // moves; here they get a fault instead.
            var continuous = req.Child("Focus").Child("Continuous")
                ?? throw SoapFault.InvalidArg("SettingsInvalid", "only continuous focus moves are offered");
            var speed = continuous.Float("Speed") ?? 0;
            if (speed < -1 || speed > 1)
                throw SoapFault.InvalidArg("SettingsInvalid", $"focus speed {speed} outside -1..1");
            if (i.AutoFocusMode == "AUTO")
                throw SoapFault.ActionFailed("NoImagingForSource", "focus is automatic");
            i.FocusMoving = speed != 0;
            return R("Move");
        }

        XElement Stop(XElement req)
        {
            s.GetImaging(req.Text("VideoSourceToken")).FocusMoving = false;
            return R("Stop");
        }

        XElement GetStatus(XElement req)
        {
            var i = s.GetImaging(req.Text("VideoSourceToken"));
            return R("GetStatus", E("Status",
                T("FocusStatus20", T("Position", i.FocusPosition), T("MoveStatus", i.FocusMoving ? "MOVING" : "IDLE"))));
        }
    }
}
