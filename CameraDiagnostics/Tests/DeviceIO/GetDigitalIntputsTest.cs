/*
 * Optional test that reads the device data from Device.LoadDeviceData and passes when it contains
 * at least one digital input. Every failure ends up as a message in Error, so StartTest does not
 * throw.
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
    public class GetDigitalIntputsTest : ITest
    {
        public string Name => "Digital Inputs Supported";

        public bool Succeeded { get; private set; }

        public bool Mandatory { get => false; }

        public string Error { get; private set; }

        public DigitalIO[] DigitalInputs { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var result = await device.LoadDeviceData();
                DigitalInputs = result.DigitalInputs;
                // A null or empty array is treated like a failed call: the throw lands in the
                // catch below, so Error gets the message and Succeeded stays false.
                if (DigitalInputs != null && DigitalInputs.Any())
                    Succeeded = true;
                else
                    throw new Exception("GetDigitalIntputsTest - Error, Device didn't return any digital input");
            }
            catch (Exception e)
            {
                Error = e.Message;
            }

            return Succeeded;
        }

        public string GetData()
        {
            return DigitalInputs.ToJson();
        }
    }
}
