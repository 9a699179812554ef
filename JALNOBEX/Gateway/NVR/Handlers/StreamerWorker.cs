/*
 * Runs one background loop that takes Start, Stop and Retry actions from a queue and applies them
 * to the stream provider one at a time. A one-shot timer checks for frames, first 15 seconds after
 * each start and then every 5 seconds. When no frames came and either the provider has not
 * received data within 3 seconds or its extra waits are used up, the timer queues a Retry. The
 * first frame after a reset marks the stream active in the StreamOracle, and timeouts, aborts,
 * errors and disposal remove that mark.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Utilities;
using JALNOBEX.Configurations;
using JALNOBEX.Gateway.NVR.Stream;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;

namespace JALNOBEX.Gateway.NVR.Handlers
{
	public class StreamerWorker : IDisposable
	{
		readonly FrameFactory frameFactory;
		readonly MediaType mediaType;
		private readonly IStreamProvider streamProvider;
		/// <summary>
		/// The queue holds up to 1000 actions; Start and Stop from callers and Retry from the timer
		/// all reach the single consumer in Worker.
		/// </summary>
		readonly AsyncProducerOneConsumer<ActionType> workQ = new AsyncProducerOneConsumer<ActionType>(1000);
		readonly ILogger log;
		bool abort = false;
		Timer timeOutTimer;
		TimeSpan lastPacketRcvTimeOut = TimeSpan.FromSeconds(3);
		int disposed;
		bool frameRecived;
		const int rcvTimeOut = 5 * 1000;  // after no frames
		const int firstRcvTimeOut = 15 * 1000;
		/// <summary>
		/// Counts the extra 5-second waits allowed while the provider reports recent data but no
		/// frames arrive; it is reset to 3 on each start and whenever frames arrive.
		/// </summary>
		long retryTimeOut = 3;
		object locker = new object();
		StreamOracle streamOracle;
		string streamOracleKey;
		public JALNOBEX.NVR.Types.Receiver Receiver { get; set; }
		public String MediaUri { get { return Receiver.MediaUri?.ToString(); } }
		bool isStopped = true;
		long __dbgState = 0;


		enum ActionType { Start, Stop, Retry }

		public StreamerWorker(IStreamProvider streamProvider, FrameFactory frameFactory, JALNOBEX.NVR.Types.Receiver receiver, MediaType mediaType)
		{
			this.streamProvider = streamProvider;
			this.frameFactory = frameFactory;
			Receiver = receiver;
			this.mediaType = mediaType;
			streamProvider.onAbort += OnAbort;

			streamOracle = TenantLocator.Resolve<StreamOracle>();
			streamOracleKey = streamOracle.CreateKey(receiver.MediaUri, receiver.mediaType);

			timeOutTimer = new Timer(OnTimeout, null, Timeout.Infinite, Timeout.Infinite);
			log = TenantLocator.ResolveLog("NVR.Gateway");
			log.Write(LogLevel.Information, "StreamerWorker - Create Stream  [uri:{0}]", receiver.MediaUri);

			// The worker loop runs for the object's lifetime; any fault that escapes it is only
			// logged.
			Task.Run(async () => { await Worker(); }).LogIfFault(LogLevel.Error, "StreamerWorker - Worker");
		}

		async Task Worker()
		{
			ActionType lastState = ActionType.Retry;
			try
			{
				while (!abort)
				{
					try
					{
						__dbgState = 0;
						var p = await workQ.GetAsync();
						__dbgState = 1;
						if (workQ.Count > 0)
						{
							log.Write(LogLevel.Information, "StreamerWorker - Handle Multiple Actions  [uri:{0}]", MediaUri);
						}
						__dbgState = 2;
						switch (p)
						{
							case ActionType.Retry:
								__dbgState = 3;
								// Retry restarts only when the last explicit action was Start, so
								// a timer firing after Stop cannot revive a stopped stream.
								if (lastState == ActionType.Start)
								{
									retryTimeOut = 3;
									__dbgState = 4;

									log.Info("(Debug) StreamerWorker:Action - Retry Streaming  [uri:{0}]", MediaUri);
									frameRecived = false;
									isStopped = false;
									await streamProvider.StartStream(frameFactory, Receiver.MediaUri, Receiver.user, mediaType, Receiver.transportInfo);
									__dbgState = 5;
									// The longer first timeout gives the new stream 15 seconds to
									// deliver its first frame before the 5-second checks begin.
									SetTimer(firstRcvTimeOut);
									log.Info("(Debug)StreamerWorker:Action - Retry Streaming  [uri:{0}] Done", MediaUri);
									__dbgState = 6;
								}
								break;
							case ActionType.Start:
								{
									retryTimeOut = 3;
									__dbgState = 7;
									log.Info("(Debug)StreamerWorker:Action - Start Streaming  [uri:{0}]", MediaUri);
									lastState = ActionType.Start;
									frameRecived = false;
									isStopped = false;
									await streamProvider.StartStream(frameFactory, Receiver.MediaUri, Receiver.user, mediaType, Receiver.transportInfo);
									__dbgState = 8;
									SetTimer(firstRcvTimeOut);
									__dbgState = 9;
									log.Info("(Debug)StreamerWorker:Action - Start Streaming  [uri:{0}] Done", MediaUri);
								}
								break;
							case ActionType.Stop:
								{
									__dbgState = 10;
									log.Info("(Debug)StreamerWorker:Action - Stop Streaming  [uri:{0}]", MediaUri);
									lastState = ActionType.Stop;
									__dbgState = 11;
									SetTimer(Timeout.Infinite);
									await streamProvider.StopStream();
									isStopped = true;
									__dbgState = 12;
									log.Info("(Debug)StreamerWorker:Action - Stop Streaming  [uri:{0}] Done", MediaUri);
								}
								break;
						}
					}
					catch (Exception ex)
					{
						streamOracle.RemoveActiveStream(streamOracleKey);  // just in case that RemoveActiveStream was never called
						__dbgState = 13;
						if (abort)
						{
							__dbgState = 14;
							log.Info("StreamerWorker - was Aborted [uri:{0}]", MediaUri);
							break;
						}
						// Unless aborting, the loop continues, and the 5-second timer lets
						// OnTimeout decide whether to queue a Retry.
						__dbgState = 15;
						log.Warn("StreamerWorker - Worker exception [uri:{0}] Ex:{1}", MediaUri, ex.Message);
						SetTimer(rcvTimeOut);
					}
				}
			}
			finally
			{
				streamOracle.RemoveActiveStream(streamOracleKey);  // just in case that RemoveActiveStream was never called
				__dbgState = 16;
				// On exit the provider is stopped only if the last action left it started; the
				// frame factory is then disposed.
				if (!isStopped)
					await streamProvider.StopStream();
				frameFactory.Dispose();
			}
			__dbgState = 17;
		}

		public object DumpStatus()
		{
			return frameFactory.DumpStatus();
		}

		void SetTimer(int timeOut)
		{
			lock (locker)
				timeOutTimer?.Change(timeOut, Timeout.Infinite);
		}

		public void SetFrameLivePoolSize(int size)
		{
			frameFactory.LivePoolSize = size;
		}

		public void SetFrameRecordingPoolSize(int size)
		{
			frameFactory.RecordingPoolSize = size;
		}

		public JALNOBEX.NVR.Types.ControlSessionInfo GetSessionParameters()
		{
			return streamProvider.GetSessionInfo(Receiver.MediaUri, Receiver.user);
		}

		public void Start()
		{
			log.Info("StreamerWorker: Start Stream [uri:{0}] {1}", MediaUri, __dbgState);
			workQ.Add(ActionType.Start);
		}

		public void Stop()
		{
			log.Info("StreamerWorker:  Stop Stream [uri:{0}] {1}", MediaUri, __dbgState);
			workQ.Add(ActionType.Stop);
		}

		public void Dispose()
		{
			if (Interlocked.Exchange(ref disposed, 1) != 0)
				return;

			abort = true;
			streamProvider.onAbort -= OnAbort;
			SetTimer(Timeout.Infinite);

			// The timer is disposed and nulled under the same lock as SetTimer, so a concurrent
			// SetTimer sees null and does nothing.
			lock (locker)
			{
				timeOutTimer.Dispose();
				timeOutTimer = null;
			}

			workQ.Close();

			streamOracle.RemoveActiveStream(streamOracleKey);
		}

		public void OnFrame()
		{
			// Only the first frame after each reset registers the stream as active; later frames
			// just keep the flag set.
			if (!frameRecived)
				streamOracle.AddActiveStream(streamOracleKey);

			frameRecived = true;
		}

		void OnAbort(bool wasStoped)
		{
			log.Warn("StreamerWorker: Stream [uri:{0}] was aborted", MediaUri);
			// An abort does not restart at once; it rearms the 5-second timer so OnTimeout decides
			// whether to retry.
			SetTimer(rcvTimeOut);
			streamOracle.RemoveActiveStream(streamOracleKey);
		}

		void OnTimeout(object source)
		{
			try
			{
				// Case 1: some frames recived
				if (frameRecived)
				{
					// Frames arrived since the last check, so the flag is cleared for the next
					// interval and the active mark removed; the next frame adds it again.
					frameRecived = false;
					retryTimeOut = 3;
					streamOracle.RemoveActiveStream(streamOracleKey);
					SetTimer(rcvTimeOut);
					return;
				}
				// Case 2: No frames -  but stream is active     ==> retry time out
				if ((DateTime.UtcNow - streamProvider.GetLastReceiveTime() < lastPacketRcvTimeOut) && (retryTimeOut-- > 0))
				{
					log.Warn("StreamerWorker: OnTimeout - No Frames - but stream is Active [uri:{0}]", MediaUri);
					SetTimer(rcvTimeOut);
					return;
				}

				// Case 3: No frames - No stream ==>  ReStart Stream
				log.Warn("StreamerWorker: OnTimeout - Restart Stream [uri:{0}] {1}", MediaUri, __dbgState);

				// For example, with no frames and the provider's last receive 4 seconds ago, the
				// 3-second window fails, so the timer stays disarmed until the restart rearms it.
				SetTimer(Timeout.Infinite);
				workQ.Add(ActionType.Retry);
			}
			catch (Exception ex)
			{
				log.Warn("StreamerWorker: OnTimeout: Stream Terminate falied [uri:{0}] {1}", MediaUri, ex.Message);
			}
		}


	}
}
