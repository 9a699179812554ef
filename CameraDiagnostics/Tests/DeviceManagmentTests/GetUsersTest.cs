/*
 * Optional test that asks the device provider for its user list. It passes whenever a non-null
 * array comes back, even an empty one, and any exception is stored in Error with Succeeded left
 * false. GetData serialises the array exactly as it was received.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.DeviceManagmentTests
{
    [System]
    internal class GetUsersTest : ITest
    {
        public string Name => "Get Users";

        public bool Succeeded { get; private set; }

        public bool Mandatory { get => false; }

        public string Error { get; private set; }


        public User[] Users { get; set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                Users = await device.deviceHandler.DeviceProvider.GetUsersAsync();
                if (Users != null)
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
            return Users.ToJson();
        }
    }
}
