/*
 * Keeps a device's stored address and login in step with new connection data by overriding the
 * endpoint, credential and duplicate-address members of ConnectionDataUpdater. The duplicate check
 * loads every stored device and throws OperationFaultException with DeviceAlreadyExists when
 * another device already uses the same host and port. An endpoint change writes host, port and the
 * secured flag to the device record, then rewrites the profile URIs for this ServerId from the new
 * host.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.SyncManager;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.NVR.Configurations.StateMonitor
{
    class DeviceConnectionDataUpdater : ConnectionDataUpdater
    {
        private readonly DBDevice dbDevice = new DBDevice();

        public DeviceConnectionDataUpdater(Guid serverId, ConnectionData connectionData) : base(connectionData, serverId) { }

        /// <summary>
        /// Guid.Empty means a device that is not saved yet, so any host and port match is a clash.
        /// With a real id, the device's own row is skipped, so re-saving an unchanged address
        /// passes. For example, device A saved with host h and port 80 passes for A, but fails if
        /// device B also holds h:80. Host is compared with ==, so the match is an exact string
        /// match.
        /// </summary>
        public static Task ValidateDuplicateAddress(Guid id, string host, int port)
        {
            var devices = new DBDevice().GetDevices();

            if (id == Guid.Empty)
            {
                //New device
                if (devices.Any(x => x.Host == host && x.Port == port))
                {
                    throw new OperationFaultException(
                        $"ValidateDuplicateAddress failed. Device with host {host}:{port} already exist.", JALNOBEX.Common.Errors.ErrorCodes.DeviceAlreadyExists);
                }
            }
            else
            {
                //Existing device
                if (devices.Any(x => x.Id != id && x.Host == host && x.Port == port))
                { 
                    throw new OperationFaultException(
                        $"ValidateDuplicateAddress failed. Device with host {host}:{port} already exist.", JALNOBEX.Common.Errors.ErrorCodes.DeviceAlreadyExists);
                }
            }

            // The check runs before the task is returned, so a clash throws on the call itself
            // rather than through the task.
            return TaskExtension.VoidTaskResult();
        }

        public override Task ValidateDuplicateAddress(string host, int port)
        {
            return ValidateDuplicateAddress(ServerId, host, port);
        }

        /// <summary>
        /// Only the device record gets the port and secured flag; the profile URIs are rebuilt from
        /// the host alone.
        /// </summary>
        protected override Task UpdateServerEndPoint(string host, int port, bool secured)
        {
            dbDevice.UpdateHostName(this.ServerId, host, port, secured);

            //Update profiles Source URI so PTZ Service can connect to device.
            var dbProfile = new DBProfile();
            dbProfile.UpdateProfilesUris(host, ServerId);
            return TaskExtension.VoidTaskResult();
        }

        /// <summary>
        /// userOperation is not used here; only the username and password are written.
        /// </summary>
        protected override Task UpdateDBServerCredentials(Credentials credentials, bool userOperation)
        {
            dbDevice.UpdateUser(this.ServerId, credentials.Username, credentials.Password);

            return TaskExtension.VoidTaskResult();
        }


    }
}
