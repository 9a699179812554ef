/*
 * Optional test that loads the device data, keeps its Relays array and passes when that array is
 * not empty. Otherwise the thrown message, or any error from loading, is stored in Error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.DeviceIO
{
    [TestAttributes.DeviceIO]
    public class GetRelaysTest : ITest
    {
        public string Name => "Relays Supported";

        public bool Succeeded { get; private set; }

        public bool Mandatory { get => false; }

        public string Error { get; private set; }

        public Relay[] Relays { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var result = await device.LoadDeviceData();
                Relays = result.Relays;
                if (Relays != null && Relays.Any())
                    Succeeded = true;
                else
                    throw new Exception("GetDigitalIntputsTest - Error, Device didn't return any relay");
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return Succeeded;
        }

        public string GetData()
        {
            // Returns whatever StartTest stored, which stays unassigned if loading failed before
            // Relays was set.
            return Relays.ToJson();
        }
    }
}
