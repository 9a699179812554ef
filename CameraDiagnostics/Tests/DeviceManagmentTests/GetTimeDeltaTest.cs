/*
 * Mandatory system test that asks the device provider for its time delta. Any call that completes
 * counts as success, and GetData returns the delta as JSON.
 */
using System;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;

namespace CameraDiagnostics.Tests.DeviceManagmentTests
{
    [System]
    class GetTimeDeltaTest : ITest
    {
        public string Name { get { return "Get Time Delta"; } }

        public bool Succeeded { get; private set; }

        public bool Mandatory { get { return true; } }

        public string Error { get; private set; }

        public TimeSpan TimeDelta { get; set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {

                TimeDelta = await device.deviceHandler.DeviceProvider.GetTimeDelta();
                // No range check is applied to the delta, so a zero or a very large TimeSpan both
                // pass. Only an exception fails the test.
                Succeeded = true;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            return Succeeded;
        }


        public string GetData()
        {
            return TimeDelta.ToJson();
        }
    }
}
