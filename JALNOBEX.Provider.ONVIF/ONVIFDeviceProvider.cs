/*
 * Connects the provider to a single device endpoint over WCF. Initialize creates a DeviceWCFClient
 * and initializes it, then stores the services it discovered. It also picks an auxiliary-command
 * proxy and a media proxy, and returns the client as the connection channel. Every other member
 * goes through wcfClient or Services, so Initialize has to finish successfully first. A repeat
 * call to Initialize returns the current client without rebuilding it. Dispose detaches the
 * handler for preferred-version changes and uninitializes the client.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Onvif.Contract.Types;
using JALNOBEX.Common;
using System.ServiceModel;
using JALNOBEX.WCF.Common;
using JALNOBEX.Onvif.Contract;
using JALNOBEX.Onvif.Contract.Analytics;
using JALNOBEX.Onvif.Contract.DeviceIO;
using JALNOBEX.Onvif.Contract.Imaging;
using JALNOBEX.Onvif.Contract.Rule;
using JALNOBEX.Onvif.Contract.Device;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Common.Collections;
using JALNOBEX.Configurations;
using JALNOBEX.Common.Errors;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Types.Extensions.Onvif;
using JALNOBEX.Log;
using JALNOBEX.Common.Types.Net;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Provider.ONVIF.Device;

namespace JALNOBEX.Provider.ONVIF
{
	internal partial class ONVIFDeviceProvider : IDeviceProvider, IDisposable
	{

		/// <summary>
		/// Defaults to NullLog so logging calls have a target before a real logger is assigned.
		/// </summary>
		public ILogger log { get; set; }  = new NullLog();

		protected ConnectionData connectionData;

		public DeviceWCFClient wcfClient;

		/// <summary>
		/// Holds 0 or 1 and is swapped atomically by Initialize. It is set back to 0 when client
		/// initialization throws, so Initialize can be tried again.
		/// </summary>
		private int initialized = 0;

		protected IMediaClientProxy mediaClientProxy;

		public async Task<NvrInfo> GetNvrInformation()
		{
			NvrInfo info = null;
			
			// The dispatch helper runs the lambda and the result is captured through the closure.
			// If the lambda never assigns it, info is still null when returned.
			await wcfClient.DeviceExtDispatchAsync(async dispatcher => 
			{
				info = await dispatcher.GetNvrInformation();
			}, "GetNvrInformation");
			
			return info;
		}

		public OnvifServicesData GetServices()
		{
			return wcfClient.Services;
		}

		/// <summary>
		/// Exposes the same object as Services, so it is null until Initialize has stored it.
		/// </summary>
		public ISuportedServices SuportedServices => Services;

		internal OnvifServicesData Services
		{
			get;
			private set;
		}
		public async Task<IConnectionChannel> Initialize(ConnectionData connectionData, bool isBigReceivedMessageSize)
		{
			// Interlocked.Exchange returns the previous value, so 1 means an earlier call already
			// claimed initialization.
			if (Interlocked.Exchange(ref initialized, 1) == 1)
			{
				log.Warn(string.Format("ONVIFDeviceProvider already initialized for {0}", connectionData.EndPoint));
				return wcfClient;
			}
				
			wcfClient = new DeviceWCFClient(connectionData, log, isBigReceivedMessageSize);
			try
			{
				await wcfClient.Initialize();
			}
			catch
			{
				// Disposes the half-built client, clears the field and releases the flag before
				// rethrowing. The original exception reaches the caller and a later Initialize can
				// start clean.
				wcfClient.Dispose();
				wcfClient = null;
				Interlocked.Exchange(ref initialized, 0);
				throw;
			}

			Services = wcfClient.Services;
			this.connectionData = connectionData;
			// When this throws, the flag stays 1 and wcfClient stays set, so later Initialize
			// calls return that client.
			if (Services == null)
			{
				throw new OperationFaultException("ONVIFDeviceProvider - Initialize, Capabilities is null", ErrorCodes.ArgumentNull);
			}
			// Profile T aux commands take precedence over PTZ. If the device supports neither, the
			// proxy is null and the aux-command methods throw NotSupported.
			auxCommandProxy = Services.ProfileTAuxCommand ? (IAuxCommandProxy)new DeviceAuxCommandProxy(wcfClient, log)
				: Services.IsPtzSupported ? new PTZAuxCommandProxy(wcfClient, log) : null;

			// Picks the media proxy now and then follows later preference changes through the
			// event. Dispose removes this subscription.
			SwitchToVersion(connectionData.PreferredServiceVersion);
			connectionData.PreferedVersionChanged += SwitchToVersion;
			// inform about missing services....
			StringBuilder str = new StringBuilder();
			// Every name is prefixed with a comma, so missing Media2 and PTZ produce ",Media2,PTZ"
			// in the trace message.
			if (!Services.IsDeviceSupported)
				str.Append(",DeviceIO");
			if (!Services.IsMediaSupported)
				str.Append(",Media");
			if (!Services.IsMedia2Supported)
				str.Append(",Media2");
			if (!Services.IsImagingSupported)
				str.Append(",Imaging");
			if (!Services.IsEventsSupported)
				str.Append(",Events");
			if (!Services.IsPtzSupported)
				str.Append(",PTZ");
			if (!Services.IsRecordingSupported)
				str.Append(",Recording");
			if (!Services.IsAnalyticsSupported)
				str.Append(",Analytics");

			log.Write(LogLevel.Trace, str.Length > 0 ?
				string.Format("Device initialization (onvif provider) for {0} finished, Device Don't support {1}.", connectionData.EndPoint.Host, str) :
					string.Format("Device initialization (onvif provider) for {0} finished.", connectionData.EndPoint.Host));
			return wcfClient;
		}

		public async Task Refresh()
		{
			// Services is re-read after the refresh so support checks see the new data. The media
			// and aux proxies chosen in Initialize are not rebuilt here.
			await wcfClient.Refresh();
			Services = wcfClient.Services;
		}

		private void SwitchToVersion(ServiceVersion preferredServiceVersion)
		{
			// Media2 is used when the device has it and either it is preferred or Media is
			// missing. For example, Media preferred on a device that has only Media2 still gets
			// Media2. Every other case gets the Media proxy.
			if (Services.IsMedia2Supported && (preferredServiceVersion == ServiceVersion.Media2 || !Services.IsMediaSupported))
			{
				// Switch to media2 (Preffered version)
				mediaClientProxy = new Media2ClientProxy(wcfClient, log);
				return;
			}

			mediaClientProxy = new MediaClientProxy(wcfClient, log);

		}
		
		public void TestConnection()
		{
			// Uses the time-delta query as a connectivity check and waits on it with
			// WaitForFinish.
			GetTimeDelta().WaitForFinish();
		}
		#region IDisposable Support

		private bool disposedValue = false;

		/// <summary>
		/// The disposedValue flag turns repeat calls into no-ops. Managed cleanup (unsubscribing
		/// and uninitializing the client) runs only when disposing is true, not from the finalizer.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					if (connectionData != null)
						connectionData.PreferedVersionChanged -= SwitchToVersion;
					wcfClient?.Uninitialize();
				}

				disposedValue = true;
			}
		}

		~ONVIFDeviceProvider() {
		   // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
		   Dispose(false);
		}

		// This code added to correctly implement the disposable pattern.
		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
			// Cleanup has already run, so the finalizer is not needed.
			GC.SuppressFinalize(this);
		}
		#endregion

	}
}
