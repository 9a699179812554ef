/*
 * Mandatory test that reads the full services data from the device provider and passes when the
 * result is not null. The call is synchronous, so the private overload wraps its result in an
 * already completed task. GetData serialises the whole services object.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.DeviceManagmentTests.Capabilities
{
    [Services]
    public class GetServicesTest : ITest
    {
        public string Name => "Get All Services";

        public bool Succeeded { get; private set; }

       
        public bool Mandatory { get => true; }
        public string Error { get; private set; }


        public OnvifServicesData Services { get; private set; }

        private Task<bool> StartTest(DeviceHandler handler)
        {
            try
            {
                this.Services = handler.DeviceProvider.GetServices();
                // Only null counts as a failure here. A services object whose addresses are all
                // empty still passes.
                if (this.Services != null)
                    Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            return Task.FromResult(Succeeded);
        }

        public Task<bool> StartTest(Device device)
        {
            return StartTest(device.deviceHandler);
        }

        public string GetData()
        {
          
            return Services.ToJson();
        }
    }
}
