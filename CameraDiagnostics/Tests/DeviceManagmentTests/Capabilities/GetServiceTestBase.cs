/*
 * Shared logic for tests that each check one service address. Subclasses supply the name and
 * choose an address from the services data. The base reads the services, stores the chosen address
 * in XAddr and passes if it is not empty. The work runs synchronously, and its result is returned
 * as an already completed task.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.DeviceManagmentTests.Capabilities
{
    [Services]
    public abstract class GetServiceTestBase : ITest
    {
        public abstract string Name { get; }

        protected abstract string GetServiceAddress(OnvifServicesData capabilities);

        public bool Succeeded { get; protected set; }

        /// <summary>
        /// Mandatory by default, and subclasses override this to become optional. The Services
        /// attribute on this class also applies to every subclass, because attributes are inherited
        /// by default.
        /// </summary>
        public virtual bool Mandatory { get => true; }

        public string Error { get; private set; }

        public string XAddr { get; private set; }

        private Task<bool> StartTest(DeviceHandler handler)
        {
            try
            {
                this.XAddr = GetServiceAddress(handler.DeviceProvider.GetServices());

                if (!string.IsNullOrEmpty(XAddr))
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

            return XAddr.ToJson();
        }
    }
}
