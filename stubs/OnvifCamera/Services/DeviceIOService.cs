// Stand-in for an ONVIF camera (a device these machines lack): the device IO service (tmd) - one
// relay output and one digital input.
using System;
using System.Linq;
using System.Xml.Linq;
using static OnvifCamera.Schema;

namespace OnvifCamera
{
    class DeviceIOService : IService
    {
        /// <summary>
        /// A fixed list offered for every relay by GetRelayOutputOptions as "1 2 5 10" with
        /// Discrete set. SetRelayOutputSettings here rejects any other monostable delay, such as
        /// three seconds. The device service's SetRelayOutputSettings applies its properties
        /// without this check.
        /// </summary>
        static readonly TimeSpan[] DelayTimes = { TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(10) };

        readonly CameraState s;

        public DeviceIOService(CameraState state) { s = state; }

        public XNamespace Namespace => Ns.Tmd;
        public string Path => "deviceio_service";

        public void Register(SoapServer d)
        {
            d.Add(Ns.Tmd + "GetServiceCapabilities", GetServiceCapabilities);
            d.Add(Ns.Tmd + "GetRelayOutputs", GetRelayOutputs);
            d.Add(Ns.Tmd + "GetRelayOutputOptions", GetRelayOutputOptions);
            d.Add(Ns.Tmd + "SetRelayOutputSettings", SetRelayOutputSettings);
            d.Add(Ns.Tmd + "SetRelayOutputState", SetRelayOutputState);
            d.Add(Ns.Tmd + "GetDigitalInputs", GetDigitalInputs);
            d.Add(Ns.Tmd + "GetDigitalInputConfigurationOptions", GetDigitalInputConfigurationOptions);
            d.Add(Ns.Tmd + "SetDigitalInputConfigurations", SetDigitalInputConfigurations);
        }

        static XElement R(string operation, params object[] content) => new XElement(Ns.Tmd + (operation + "Response"), content);

        static XElement E(string local, params object[] content) => new XElement(Ns.Tmd + local, content);

        public XElement Capabilities() =>
            E("Capabilities",
                new XAttribute("VideoSources", s.VideoSources.Count), new XAttribute("VideoOutputs", 0),
                new XAttribute("AudioSources", 0), new XAttribute("AudioOutputs", 0),
                new XAttribute("RelayOutputs", s.Relays.Count), new XAttribute("SerialPorts", 0),
                new XAttribute("DigitalInputs", s.DigitalInputs.Count), new XAttribute("DigitalInputOptions", true));

        XElement GetServiceCapabilities(XElement req) => R("GetServiceCapabilities", Capabilities());

        XElement GetRelayOutputs(XElement req)
        {
            var token = req.Text("RelayOutputToken");
            var relays = string.IsNullOrEmpty(token) ? s.Relays : new[] { s.GetRelay(token) }.ToList();
            return R("GetRelayOutputs", relays.Select(r => RelayOutput(r, Ns.Tmd + "RelayOutputs")));
        }

        XElement GetRelayOutputOptions(XElement req)
        {
            var token = req.Text("RelayOutputToken");
            var relays = string.IsNullOrEmpty(token) ? s.Relays : new[] { s.GetRelay(token) }.ToList();
            return R("GetRelayOutputOptions", relays.Select(r =>
                E("RelayOutputOptions", new XAttribute("token", r.Token),
                    E("Mode", "Monostable"), E("Mode", "Bistable"),
                    E("DelayTimes", string.Join(" ", DelayTimes.Select(t => t.TotalSeconds.ToString(System.Globalization.CultureInfo.InvariantCulture)))),
                    E("Discrete", true))));
        }

        XElement SetRelayOutputSettings(XElement req)
        {
            var relay = req.Child("RelayOutput") ?? throw SoapFault.InvalidArg("RelayToken", "RelayOutput missing");
            var r = s.GetRelay(relay.Attr("token"));
            var delay = relay.Child("Properties").Duration("DelayTime");
            if (relay.Child("Properties").Text("Mode") == "Monostable" && delay != null && !DelayTimes.Contains(delay.Value))
                throw SoapFault.InvalidArg("DelayTimeError", $"delay {delay} is not one of the offered times");
            ApplyRelaySettings(r, relay.Child("Properties"));
            return R("SetRelayOutputSettings");
        }

        XElement SetRelayOutputState(XElement req)
        {
            SetRelayState(s, s.GetRelay(req.Text("RelayOutputToken")), req.Text("LogicalState"));
            return R("SetRelayOutputState");
        }

        XElement GetDigitalInputs(XElement req) =>
            R("GetDigitalInputs", s.DigitalInputs.Select(i =>
                E("DigitalInputs", new XAttribute("token", i.Token), new XAttribute("IdleState", i.IdleState))));

        XElement GetDigitalInputConfigurationOptions(XElement req)
        {
            var token = req.Text("Token");
            if (!string.IsNullOrEmpty(token) && s.DigitalInputs.All(i => i.Token != token))
                throw SoapFault.InvalidArg("InvalidToken", $"no digital input '{token}'");
            return R("GetDigitalInputConfigurationOptions", E("DigitalInputOptions", E("IdleState", "closed"), E("IdleState", "open")));
        }

        XElement SetDigitalInputConfigurations(XElement req)
        {
            var changes = req.Children("DigitalInputs").Select(e =>
            {
                var token = e.Attr("token");
                var input = s.DigitalInputs.FirstOrDefault(i => i.Token == token)
                    ?? throw SoapFault.InvalidArg("InvalidToken", $"no digital input '{token}'");
                var idle = e.Attr("IdleState") ?? input.IdleState;
                if (idle != "open" && idle != "closed")
                    throw SoapFault.InvalidArg("InvalidArgs", $"idle state '{idle}'");
                return (input, idle);
            }).ToList();
            foreach (var (input, idle) in changes) input.IdleState = idle;
            return R("SetDigitalInputConfigurations");
        }
    }
}
