/*
 * Optional test that sends a discovery probe to the device's host and reads the name from the
 * first response. It passes when that name contains the expected vendor marker, compared without
 * regard to case. The name, or null when nothing answered, is kept in Vendor and serialised by
 * GetData.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Net;

namespace CameraDiagnostics.Tests.DeviceManagmentTests
{
    [System]
    public class IsValnebexDeviceTest : ITest
    {
        public string Name => "Valnebex Device";

        public bool Succeeded { get; private set; }

        public bool Mandatory { get => false; }

        public string Error { get; private set; }


        public string Vendor { get; set; }


        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var devices = await DeviceDiscovery.ProbeDevice(new string[] { device.Host } );

                Vendor = devices.FirstOrDefault()?.Name;
                // Only the first probe result is checked, so a host with several responders is
                // judged by whichever one comes first.
                if (!string.IsNullOrEmpty(Vendor) && Vendor.Contains("VALNEBEX", StringComparison.InvariantCultureIgnoreCase))
                    Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return Succeeded;
        }

        public string GetData()
        {
            return Vendor.ToJson();
        }
    }
}
