/*
 * Keeps an event provider's device registration in step with one flag. Register calls the
 * provider's Register only while the flag is clear. Unregister clears the flag in a background
 * task, and Register waits for that task first. ReRegister and SetEventMode force an unregister
 * followed by a register under the lock.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;

namespace JALNOBEX.Gateway.NVR.Handlers
{
	public class EventHandler
	{
		private bool isDeviceRegister = false;
		private volatile Task unregisterTask = Task.FromResult(true);
		private EventType[] includedTypes;
		private Guid serverId;

		public IEventProvider EventProvider { get; private set; }
		public ISourceTranslator SourceTranslator { get; private set; }
		public ILogger log { private get { return _log; } set { _log = value; } }
		private ILogger _log = new NullLog();

		private object locker = new object();

		internal EventHandler(IConnectionChannel connectionChannel, ProviderLocator si, IEventPublisher eventPublisher, Guid devId, ISourceTranslator sourceTranslator,
				ConnectionData connectionData, Guid providerId, EventModes eventMode, EventType[] includeTypes = null)
		{
			try
			{
				this.serverId = devId;
				this.includedTypes = includeTypes;
				this.SourceTranslator = sourceTranslator;

				EventProvider = si.CreateProvider<IEventProvider>(providerId);
				EventProvider.Initialize(connectionChannel, devId, sourceTranslator, connectionData, eventPublisher, eventMode, includedTypes);
			}
			catch (Exception ex)
			{
				// Any failure while creating or initializing the provider is rethrown as
				// TypeInitializationException carrying this type's full name.
				throw new TypeInitializationException(GetType().FullName, ex);
			}
		}

		public void Register()
		{
			bool _;
			Register(out _);
		}

		public void Register(out bool actualRegister)
		{
			actualRegister = false;
			// Blocks until any pending background unregister finishes, so its flag reset cannot
			// land after this registration.
			unregisterTask.Wait();
			if (!isDeviceRegister)
			{
				lock (locker)
				{
					// Checked again inside the lock because another thread may have registered
					// between the first check and taking the lock.
					if (!isDeviceRegister)
					{
						EventProvider.Register();
						isDeviceRegister = true;
						actualRegister = true;
					}
				}
			}
		}

		public void Unregister()
		{
			unregisterTask = Task.Run(() =>
			{
				if (isDeviceRegister)
				{
					lock (locker)
					{
						if (isDeviceRegister)
						{
							try { EventProvider.Unregister().WaitForFinish(); }
							catch (Exception ex)
							{
								log.Write(LogLevel.Error, "EventHandler - Unregister, Error {0} ex:{1}",
										serverId, ex.Message);
							}
							// The flag is cleared even when unregistering failed, so the next
							// Register calls the provider again.
							isDeviceRegister = false;
						}
					}
				}
			});
		}

		public void ReRegister()
		{
			lock (locker)
			{
				try
				{
					// The Unregister task is waited for, so a failure while unregistering also
					// reaches the catch.
					if (isDeviceRegister)
						EventProvider.Unregister().WaitForFinish();
				}
				catch (Exception ex)
				{
					log.Write(LogLevel.Error, "EventHandler - ReRegister, Error {0} ex:{1}",
												serverId, ex.Message);
				}
				finally
				{
					// Runs in finally, so registration happens whether or not the unregister step
					// threw.
					EventProvider.Register();
					isDeviceRegister = true;
				}
			}
		}

		public async Task SetEventMode(EventModes mode)
		{
			await EventProvider.SetEventMode(mode);
			ReRegister();
		}
	}
}
