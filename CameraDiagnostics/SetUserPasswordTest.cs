/*
 * Exercises user management on the device. It creates a temporary super-administrator user and
 * checks that the user list contains it. It then changes that user's password and switches the
 * shared connection credentials to the new user. The original credentials are always restored, and
 * the user is then deleted. Errors from both stages are collected in Error, and the test succeeds
 * only if no error text was recorded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using CameraDiagnostics.Tests;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics
{
    [SystemAttribute]
    class SetUserPasswordTest : ITest
    {
        public string Name => "Create, Set And Delete User";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }
        

        public async Task<bool> StartTest(Device device)
        {
            var currentPassword = device.connectionData.Password;
            var currentUser = device.connectionData.Username;
            var newUser = new User() { Name = "JalnobexUserTest", Password = "1234", Level = UserLevel.LocalSuperAdministrator };
            try
            {
                await device.deviceHandler.DeviceProvider.CreateDeviceUser(newUser);
                var users = await device.deviceHandler.DeviceProvider.GetUsersAsync();
                // The name match uses Equals, so it is case-sensitive.
                if (users == null || !users.Any(x => x.Name.Equals(newUser.Name)))
                    throw new Exception("Error GetUser didn't return the new user");
                
                await device.deviceHandler.DeviceProvider.SetUserPassword(newUser.Name, "1111");
                device.connectionData.UpdateCredentials(newUser.Name, "1111"); // needs to use the new user to continue work...
                users = await device.deviceHandler.DeviceProvider.GetUsersAsync();

            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            finally
            {
                // Runs even if creation or lookup threw, so DeleteUser below always runs with the
                // original account.
                device.connectionData.UpdateCredentials(currentUser, currentPassword); // needs to be able to work with the old user also when the tests are complete...
            }
            try
            {
                await device.deviceHandler.DeviceProvider.DeleteUser(newUser.Name);
            }
            catch (Exception ex)
            {
                // A delete error is placed before any earlier message, giving text like "delete
                // message, earlier message".
                Error = $"{ex.Message}, {Error}";
            }
            Succeeded = string.IsNullOrEmpty(Error);
            return Succeeded;

        }

        public string GetData()
        {
            return "Delete JalnobexUserTest from device";
        }
    }
}
