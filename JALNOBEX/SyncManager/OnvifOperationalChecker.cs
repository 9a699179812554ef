/*
 * Checks whether a device connection works by refreshing the handler's time delta, optionally
 * confirming that the configured user is an administrator, and then requiring device information
 * to come back. Subclasses decide how device information and the user list are fetched from a
 * handler. Failure is signalled only by exceptions: a communication failure when no device
 * information is returned, or an insufficient-permissions fault from the admin check.
 */
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Log;
using JALNOBEX.WCF.Common;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace JALNOBEX.SyncManager
{
    public abstract class OnvifOperationalChecker
    {
        protected abstract Task<DeviceInfo> GetDeviceInformation(BaseHandler handler);

        protected abstract Task<User[]> GetUsers(BaseHandler handler);

        public async Task CheckIsOperational(BaseHandler handler, bool checkIfUserAdmin, ILogger log)
        {
            await handler.UpdateTimeDelta();

            // The admin check runs before device information is requested, so a permission fault
            // is raised first.
            if (checkIfUserAdmin)
            {
                await CheckIfUserAdmin(handler, log);
            }
            //the call GetDeviceInformation needs to be on a handler
            var di = await GetDeviceInformation(handler);
            // A null result counts as no usable answer, while an exception from
            // GetDeviceInformation passes up unchanged.
            if (di == null)
            {
                throw ErrorException.CommunicationFailure();
            }
        }

        /// <summary>
        /// Returns the matching administrator, or a new User built from the connection's name and
        /// password when no name matches, or null when the list can't be read or is empty, and
        /// throws when the matched user is not an administrator.
        /// </summary>
        public async Task<User> CheckIfUserAdmin(BaseHandler handler, ILogger log)
        {
            User[] users = null;

            User matchingUser;

            // Operation faults are rethrown, while any other failure is logged as a warning and
            // leaves users null, which the empty check below turns into a null return.
            try
            {
                users = await GetUsers(handler);
            }
            catch (OperationFaultException)
            {
                throw;
            }
            catch (Exception ex)
            {
                log.Write(LogLevel.Warning, string.Format("OnvifMonitor - CheckIfUserAdmin. Device {0} ex:{1}", handler.ConnectionData.EndPoint, ex.Message));
            }


            if (users == null || !users.Any())
            {
                log.Write(LogLevel.Warning, string.Format("OnvifMonitor - CheckIfUserAdmin. Device {0} returned an empty list of users", handler.ConnectionData.EndPoint));
                return null;
            }

            matchingUser = Array.Find(users, x => x.Name == handler.ConnectionData.Username);//username is case sensitive
            // For example, a configured 'Admin' with device user 'admin' misses the exact match
            // but is found by the culture-aware case-insensitive search.
            if (matchingUser == null)
            {
                //try again, but case insensitive
                var foundUser = Array.Find(users, x => string.Equals(x.Name, handler.ConnectionData.Username, StringComparison.CurrentCultureIgnoreCase));
                if (foundUser != null)
                {
                    log.Write(LogLevel.Information, string.Format("OnvifMonitor - CheckIfUserAdmin. Device {0} contains user '{1}' but the case is different, Device user:{2}. Recommended to set user is same case as in device.",
                        handler.ConnectionData.EndPoint, handler.ConnectionData.Username, foundUser.Name));
                    if (foundUser.Level == UserLevel.Administrator)
                    {
                        return foundUser;
                    }

                    throw new OperationFaultException(string.Format("OnvifMonitor - CheckIfUserAdmin, username:{0} is not administrator", handler.ConnectionData.Username), ErrorCodes.UserHasInsufficientPremissions);

                }

                //we have a user specified the onvif component ... not able to determine if admin.
                log.Write(LogLevel.Warning, string.Format("OnvifMonitor - CheckIfUserAdmin. Device {0} does not contains user '{1}'. Set different credentials for the device.", handler.ConnectionData.EndPoint, handler.ConnectionData.Username));

                // No name matched, so admin rights can't be confirmed, and the returned user has
                // no Level set.
                return new User
                {
                    Name = handler.ConnectionData.Username,
                    Password = handler.ConnectionData.Password,
                };
            }

            if (matchingUser.Level != UserLevel.Administrator)
            {
                throw new OperationFaultException(string.Format("OnvifMonitor - CheckIfUserAdmin, username:{0} is not administrator", handler.ConnectionData.Username), ErrorCodes.UserHasInsufficientPremissions);
            }

            return matchingUser;
        }
    }
}
