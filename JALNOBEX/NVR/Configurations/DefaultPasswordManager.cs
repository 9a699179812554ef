/*
 * Detects a device still in its factory-default state, meaning its ONVIF scopes include
 * FactoryDefaultScope, and then sets or creates an "ADMIN" user with a given password, returning
 * the credentials it set. CheckAndSetDefaultPassword runs the state check and then the set step;
 * it turns any error into a warning and always disposes the handler it receives. Callers that need
 * to keep the handler open call CheckDefaultPasswordState and SetDefaultPassword directly.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Log;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.DAL.Configuration;

namespace JALNOBEX.NVR.Configurations
{
    static class DefaultPasswordManager
    {
        public static string FactoryDefaultScope = "onvif://www.onvif.org/Profile/Q/FactoryDefault";

        public static async Task<Credentials> CheckAndSetDefaultPassword(ConnectionData connectionData, string defaultPass, DeviceHandler handler, ILogger log)
        {
            if (String.IsNullOrEmpty(defaultPass))
                return null;
            try
            {
                if (await CheckDefaultPasswordState(handler))
                {
                    return await SetDefaultPassword(connectionData, defaultPass, handler);
                }
            }
            catch (Exception e)
            {
                log.Warn(string.Format("DefaultPasswordManager - CheckAndSetDefaultPassword, Error host:{0} ex:{1}", 
                    connectionData.EndPoint, e.Message));
            }
            finally
            {
                // The handler is disposed on success, on a handled error and when the device is
                // not in default state, so the caller must not reuse it afterwards.
                handler?.Dispose();
            }
            return null;
        }

        public static  async Task<Credentials> SetDefaultPassword(ConnectionData connectionData,  string defaultPass, DeviceHandler handler)
        {
            var users = await handler.DeviceProvider.GetUsersAsync();
            // Names are compared case-insensitively, and a null user list counts as having no
            // admin, so the user is created rather than updated.
            var isAdminUnitExist = users?.Any(x => x.Name.ToLower() == "ADMIN".ToLower()) ?? false;
            if (isAdminUnitExist)
            {
                await handler.DeviceProvider.SetUserPassword("ADMIN", defaultPass);
            }
            else
            {
                await handler.DeviceProvider.CreateDeviceUser(new User() { Password = defaultPass, Name = "ADMIN", Level = UserLevel.LocalSuperAdministrator });
            }
            return  new Credentials() {Password = defaultPass, Username = "ADMIN" } ;
        }

        public static async Task<bool> CheckDefaultPasswordState(DeviceHandler handler)
        {
            var scopes = await handler.DeviceProvider.GetScopes();
            // This is an exact string match against the scope list; a null list gives false.
            return scopes?.Any(x => x == FactoryDefaultScope) ?? false;
        }
    }
}
