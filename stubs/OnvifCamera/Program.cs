// Stand-in for an ONVIF camera (a device these machines lack), so the program can run here end to
// end. Usage: mono OnvifCamera.exe <port> <user> <password> [<discovery port, default 3702>]
// [<RTSP port, default port + 1>]. It answers SOAP 1.2 on http://127.0.0.1:<port>/onvif/<service>,
// WS-Discovery probes on UDP and RTSP on rtsp://127.0.0.1:<RTSP port>/<profile>, and prints one
// line per request served and one per request refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace OnvifCamera
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 3 || args.Length > 5
                || !int.TryParse(args[0], NumberStyles.None, CultureInfo.InvariantCulture, out var port) || port < 1 || port > 65535)
            {
                Console.Error.WriteLine("usage: mono OnvifCamera.exe <port> <user> <password> [<discovery port, default 3702>] [<RTSP port, default port + 1>]");
                return 2;
            }
            var discoveryPort = 3702;
            if (args.Length >= 4 && (!int.TryParse(args[3], NumberStyles.None, CultureInfo.InvariantCulture, out discoveryPort) || discoveryPort < 1 || discoveryPort > 65535))
            {
                Console.Error.WriteLine("the discovery port must be a number from 1 to 65535");
                return 2;
            }
            var rtspPort = port + 1;
            if (args.Length == 5 && (!int.TryParse(args[4], NumberStyles.None, CultureInfo.InvariantCulture, out rtspPort) || rtspPort < 1 || rtspPort > 65535))
            {
                Console.Error.WriteLine("the RTSP port must be a number from 1 to 65535");
                return 2;
            }

            var state = new CameraState(port, rtspPort, args[1], args[2]);
            var server = new SoapServer(state);
            var services = new List<IService>();
            services.Add(new DeviceService(state, () => services));
            services.Add(new MediaService(state));
            services.Add(new Media2Service(state));
            services.Add(new PtzService(state));
            services.Add(new ImagingService(state));
            services.Add(new DeviceIOService(state));
            services.Add(new EventService(state));
            foreach (var service in services)
                service.Register(server);

            try
            {
                server.Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"cannot listen on http://127.0.0.1:{port}/ : {e.Message}");
                return 1;
            }
            var discovery = new Discovery(state).Start(discoveryPort) ? $"discovery on UDP 127.0.0.1:{discoveryPort}" : "no discovery";
            var rtsp = new RtspServer(state).Start() ? $"RTSP on {state.RtspUri}/<profile>" : "no RTSP";

            Log.Line($"ONVIF camera stand-in on http://127.0.0.1:{port}/onvif/device_service, user '{args[1]}', " +
                     $"{server.Operations.Count()} operations, {discovery}, {rtsp}");
            foreach (var service in services)
                Log.Line($"  {service.Namespace.NamespaceName} at {state.XAddr(service.Path)}");

            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
