using JALNOBEX.Common.Events;
using JALNOBEX.Configurations;
using System;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.Onvif.Contract.Events;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.Provider.ONVIF.Event
{
	/// <summary>
	/// Shared lifecycle for event clients: subscribe, renew, one-time close and resubscribe, with
	/// per-client state history for status dumps.
	/// </summary>
	public abstract class EventClientBase
	{
	    protected readonly DeviceWCFClient wcfClient;
	    protected ConnectionData connectionData;
		/// <summary>
		/// 0 while active, 1 once Close has begun; set only by compare-exchange so teardown runs at
		/// most once.
		/// </summary>
		protected volatile int dispose = 0;
	    protected HistoryDump historyDump;
	    protected EventParser eventParser;
	    protected readonly IEventPublisher eventPublisher;
	    protected OriginType originType;
	    protected Guid targetId;
	    public ILogger log {protected get; set; }

	    protected Service service;
	    protected enum Service
	    {
		    NotificationService,
			PullPointService
	    }

		public abstract bool Succeed { get; protected set; }
		public abstract bool EventWasRecived { get; protected set; }

		protected EventClientBase(DeviceWCFClient wcfClient, ConnectionData connectionData, EventParser eventParser, IEventPublisher eventPublisher, OriginType originType, Guid targetId)
		{
		    this.wcfClient = wcfClient;
		    this.connectionData = connectionData;
		    this.eventParser = eventParser;
		    this.eventPublisher = eventPublisher;
		    this.originType = originType;
		    this.targetId = targetId;
		    //User input via advanced settings
		    var lastStatesSize = Configuration.Get("Configuration/NVR/Event/HistoryDump/Size", 5);
		    historyDump = new HistoryDump(lastStatesSize);
	    }

		public override string ToString()
		{
			return "EventClientBase";
		}

		public DateTime LastSubscribeTime { get; protected set; }

		/// <summary>
		/// Errors are rethrown wrapped with the client and host name, unlike Resubscribe, which
		/// only logs them.
		/// </summary>
		public async Task<bool> Subscribe()
		{
			try
			{
				return await SubscribeInternal();
			}
			catch (Exception ex)
			{
				throw ExceptionFactory.Create(ex, $"{this} Subscribe", connectionData.EndPoint.Host);
			}
		}
		
		public async Task Close()
		{
            log.Info($"{this} Close Event Client connectionData:{connectionData.EndPoint.Host} now:{DateTime.Now}");
            if (0 != Interlocked.CompareExchange(ref dispose, 1, 0))
            {
                log.Warn($"{this} Close - Host {connectionData.EndPoint.Host} allrady disposed");
                return;
            }
            try
            {
                await UnSubscribeInternal();

            }
            catch (Exception ex)
            {
                // A faulted channel is logged as a warning and skips the final log line.
                if (ex is CommunicationObjectFaultedException)
                {
                    log.Warn($"{this} Close, Error to {connectionData.EndPoint.Host} exception:{ex.Message}");
                    return;
                }

                log.Error($"{this} Close, Faild {connectionData.EndPoint.Host} exception:{ex.Message}");
            }
            log.Info($"{this} Close stop listen {connectionData.EndPoint.Host} now:{DateTime.UtcNow}");
        }
		public virtual async Task RenewSubscription()
		{
            await ExceptionHandler.Handle(RenewSubscriptionInternal, $"EventClientBase {connectionData.EndPoint.Host}", log);
		}
	    protected abstract Task<bool> SubscribeInternal();
	    protected abstract Task RenewSubscriptionInternal();
	    protected abstract Task UnSubscribeInternal();
        public abstract object DumpStatus();

        /// <summary>
        /// Used after a pull loop failure; it calls SubscribeInternal directly, so a failure is
        /// logged and not retried here.
        /// </summary>
        public async Task Resubscribe()
        {
            try
            {
                await SubscribeInternal();
                log.Info($"{this} Resubscribe host:{connectionData.EndPoint} Success");
            }
            catch (Exception ex)
            {
                log.Error($"{this} Resubscribe host:{connectionData.EndPoint} faild ex:{ex.Message}");
            }
        }
	}
}
