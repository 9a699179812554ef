/*
 * Holds the state and contract shared by ONVIF event subscription clients. The constructor stores
 * the device WCF client, connection data, parser, publisher, origin type and target id, and sizes
 * a history dump from configuration. Subclasses implement subscribe, renew and unsubscribe as
 * tasks, and report success, subscribe-request completion and a status dump. The dispose flag is a
 * volatile int that subclasses compare against 0 and 1.
 */
using JALNOBEX.Common;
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
	public abstract partial class EventClientBase
	{
	    protected readonly DeviceWCFClient wcfClient;
	    protected ConnectionData connectionData;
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
		/// <summary>
		/// Subclasses clear this before their subscribe request and set it after the request
		/// returns. It marks a completed subscribe call, not a received notification.
		/// </summary>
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

	    protected abstract Task<bool> SubscribeInternal();
	    protected abstract Task RenewSubscriptionInternal();
	    protected abstract Task UnSubscribeInternal();
        public abstract object DumpStatus();
	}
}
