/*
 * Narrows OnvifMonitor's operational check. If a stream from the device's host is active and no
 * forced check is asked for, the check is skipped. Otherwise the call is logged and passed on to
 * the base. The StreamOracle is resolved once, in the constructor, through TenantLocator.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Gateway.NVR.Handlers;
using JALNOBEX.Gateway.NVR.Stream;
using JALNOBEX.SyncManager;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Configurations.StateMonitor
{
    public class StreamableOnvifMonitor : OnvifMonitor
    {
        private readonly StreamOracle streamOracle;

        public StreamableOnvifMonitor(Func<Task<BaseHandler>> getHandler, ConnectionData connectionData, OnvifOperationalChecker onvifOperationalChecker, bool checkIfUserAdmin)
            : base(getHandler, connectionData, onvifOperationalChecker, checkIfUserAdmin)
        {
            streamOracle = TenantLocator.Resolve<StreamOracle>();
        }

        protected override Task CheckIsOperational(bool forceCheckOperational)
        {
            // The lookup uses the host alone; the endpoint's port is not part of it.
            var containActiveStream = streamOracle.ContainActiveStream(connectionData.EndPoint.Host);

            // force true always runs the base check. force false with an active stream returns at
            // once. force false with no active stream runs the base check.
            if (forceCheckOperational == false && containActiveStream)
            {
                return Task.CompletedTask;
            }

            // Reached only when the base check is about to run.
            suppressRepeatLogger.Info($"StreamableOnvifMonitor - CheckIsOperational, Host:{connectionData.EndPoint}," +
                $"  ContainActiveStream:{containActiveStream}, ForceCheckOperational:{forceCheckOperational}");

            return base.CheckIsOperational(forceCheckOperational);
        }
    }
}
