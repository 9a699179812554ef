using JALNOBEX.Common.Types;
using System;
using System.Threading.Tasks;
using handlers = JALNOBEX.Gateway.NVR.Handlers;

namespace JALNOBEX.SyncManager
{
    /// <summary>
    /// 
    ///     Monitor to use for onvif connections
    /// 
    /// .remarks.
    ///     <para>
    ///        checks if device is operational by checking device information
    ///           if checkIfUserAdmin set to true will also check that the connection user is an administrator
    ///     </para>
    /// 
    /// </summary>
    public class OnvifMonitor : ConnectionMonitor
    {
        /// <summary>
        /// Called on every check, so each check works on whatever handler the factory returns at
        /// that time.
        /// </summary>
        private readonly Func<Task<handlers.BaseHandler>> getHandler;
        private readonly OnvifOperationalChecker onvifOpertionalChecker;
        private readonly bool checkIfUserAdmin;

        public OnvifMonitor(Func<Task<handlers.BaseHandler>> getHandler, ConnectionData connectionData, OnvifOperationalChecker onvifOpertionalChecker, bool checkIfUserAdmin)
            : base(connectionData)
        {
            this.getHandler = getHandler;
            this.checkIfUserAdmin = checkIfUserAdmin;

            this.onvifOpertionalChecker = onvifOpertionalChecker;
        }

        /// <summary>
        /// forceCheckOperational is not used here; every call runs the full check.
        /// </summary>
        protected override async Task CheckIsOperational(bool forceCheckOperational)
        {
            var handler = await getHandler();
            // Refreshes the clock offset before any request. The checker refreshes it again, so it
            // is refreshed twice per check.
            await handler.UpdateTimeDelta();

            // Passes the base monitor's log so the checker's warnings end up in this monitor's
            // log.
            await onvifOpertionalChecker.CheckIsOperational(handler, checkIfUserAdmin, log);
        }
    }
}
