/*
 * Manages one media stream shared by many clients. A stream provider created by strategy id feeds
 * frames into OnFrame. OnFrame updates the FPS and bitrate counters, notifies the worker and
 * passes each frame to a dispatcher filter whose FramePubSub is handed to clients. Client keys are
 * counted under a lock: the first Start starts the StreamerWorker and the last Stop stops it.
 * Describe data from the provider is cached, so clients joining a stream that is already running
 * still receive it.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.PerformanceCounters;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR;
using JALNOBEX.NVR.Types.Statistics;

namespace JALNOBEX.Gateway.NVR.Handlers
{
	public class StreamHandler : IDisposable
	{
		DispatcherFilter dispatcher;
		StreamerWorker streamerWorker;
		private PerfCountersBase perfWrap { get; set; }
		private PerfCounterInstance fpsPerfCounter { get; set; }
		private PerfCounterInstance pbsPerfCounter { get; set; }
		private PerfCounterInstance framePoolPerfCounter { get; set; }

		private HashSet<string> activeClients = new HashSet<string>();
		private object locker = new object();
		private ILogger log;
		private BitRateAgrigator bitRateSample = null;

		private IStreamProvider streamProvider { get; set; }
		public String MediaUri { get { return streamerWorker?.MediaUri; } }
		private Chain<Frame> StreamFilter { get; set; }
		public event Action<StreamDescribeData> onDescribe;
		public event OnEvent onEvent
		{
			add { streamProvider.onEvent += value; }
			remove { streamProvider.onEvent -= value; }
		}
		private StreamDescribeData describeData = null;
		private int disposed = 0;

		public void onInternalDescribe(StreamDescribeData describeData)
		{
			this.describeData = describeData;
			// The data is cached before the event is raised, so later joiners in Start can be
			// replayed the same data.
			onDescribe?.Invoke(describeData);
		}

		public FramePubSub framePubSub
		{
			get
			{
				if ((dispatcher == null) || (dispatcher.framePubSub == null))
					return null;
				return dispatcher.framePubSub;
			}
		}

		public StreamHandler(ProviderLocator si, PerfCountersBase perfWrap, JALNOBEX.NVR.Types.Receiver receiver, MediaType mediaType, Guid providerStrategyId)
		{
			log = TenantLocator.ResolveLog("NVR.Gateway");
			log.Write(LogLevel.Information, "StreamHandler - Create Stream  [uri:{0}]", receiver.MediaUri);
			this.bitRateSample = receiver.bitRateSample;
			this.perfWrap = perfWrap;
			var instanceName = receiver.MediaUri?.ToString();
			if (string.IsNullOrEmpty(instanceName))
				instanceName = string.Format("Token {0}", receiver.Token);
			else
			{
				if (instanceName.Length > 50)
					instanceName = instanceName.Substring(0, 50);
				instanceName = instanceName.Replace(":", "_").Replace("//", "").Replace("/", "_");
			}

			pbsPerfCounter = new PerfCounterInstance(perfWrap, "BitRate", instanceName, true);
			fpsPerfCounter = new PerfCounterInstance(perfWrap, "FPS", instanceName, true);
			framePoolPerfCounter = new PerfCounterInstance(perfWrap, "FramePool", instanceName, true);

			streamProvider = si.CreateProvider<IStreamProvider>(providerStrategyId);
			streamProvider.onFrame += OnFrame;
			streamProvider.onDescribe += onInternalDescribe;

			// The dispatcher serves both as the frame filter chain and as the source of the
			// FramePubSub returned to clients.
			dispatcher = new DispatcherFilter();
			StreamFilter = dispatcher;

			var f = new FrameFactory(framePoolPerfCounter);
			streamerWorker = new StreamerWorker(streamProvider, f, receiver, mediaType);
		}

		public void SetFrameLivePoolSize(int size)
		{
			streamerWorker.SetFrameLivePoolSize(size);
		}

		public void SetFrameRecordingPoolSize(int size)
		{
			streamerWorker.SetFrameRecordingPoolSize(size);

		}

		public JALNOBEX.NVR.Types.ControlSessionInfo GetSessionParameters()
		{
			return streamerWorker.GetSessionParameters();
		}

		public JALNOBEX.NVR.Types.Receiver Receiver
		{
			get { return streamerWorker.Receiver; }
			set { streamerWorker.Receiver = value; }
		}


		public FramePubSub Start(string clientKey)
		{
			var startStreamer = false;
			lock (locker)
			{
				// A duplicate key adds nothing and leaves startStreamer false; only the step from
				// zero to one client starts the worker.
				if (activeClients.Add(clientKey))
					startStreamer = activeClients.Count == 1;
				if (startStreamer)
				{
					log.Write(LogLevel.Warning, "StreamHandler - Stream was Start [uri:{0}, ActiveClients:{1}]", MediaUri, activeClients.Count);
					streamerWorker.Start();
				}
			}
			if (!startStreamer)
			{
				// A client joining a running stream gets the cached describe data at once, since
				// no new start is requested from the provider.
				if (describeData != null)
				{
					log.Write(LogLevel.Information, "StreamHandler - Start Request ignored [uri:{0}, ActiveClients:{1}]", MediaUri, activeClients.Count);
					onDescribe?.Invoke(describeData);
				}

			}
			return dispatcher.framePubSub;
		}

		public void Stop(string clientKey)
		{
			var stopStreamer = false;
			lock (locker)
			{
				// Removing an unknown key changes nothing and only logs; the worker stops only
				// when the last known client leaves.
				if (activeClients.Remove(clientKey))
					stopStreamer = activeClients.Count == 0;
				if (stopStreamer)
				{
					log.Write(LogLevel.Warning, "StreamHandler - Stream was stoped [uri:{0}, ActiveClients:{1}]", MediaUri, activeClients.Count);
					streamerWorker.Stop();
				}
				else
					log.Write(LogLevel.Information, "StreamHandler - Stop Request ignored [uri:{0}, ActiveClients:{1}]", MediaUri, activeClients.Count);
			}
		}

		public void RestartStream()
		{
			log.Write(LogLevel.Warning, "StreamHandler - Restart Request [uri:{0}, ActiveClients:{1}]", MediaUri, activeClients.Count);
			// Restarts only while some client still holds the stream; with no clients the request
			// is dropped.
			lock (locker)
				if (activeClients.Count >= 1)
					streamerWorker.Start();

		}




		public void OnFrame(Frame frame)
		{
			fpsPerfCounter.Increment(1);
			// Size times 8 is added to the bitrate counter and the sample; for example, a frame of
			// Size 1500 adds 12000.
			pbsPerfCounter.Increment(frame.Size * 8);
			bitRateSample?.SetBits(frame.Size * 8);
			// The null-conditional call lets frames that arrive after Dispose has nulled the
			// worker pass without throwing.
			streamerWorker?.OnFrame();
			StreamFilter?.Process(frame);
		}

		public object DumpStatus()
		{
			return new
			{
				MediaUri = MediaUri,
				Receiver = Receiver,
				FramePool = streamerWorker.DumpStatus()
			};
		}

		public void Dispose()
		{
			// Unsubscribes from the provider before disposing the worker, so no further frames or
			// describes reach this handler.
			if (System.Threading.Interlocked.Exchange(ref disposed, 1) == 0)
			{
				log.Write(LogLevel.Information, "StreamHandler - Despose Stream  [uri:{0}]", MediaUri);
				activeClients.Clear();
				streamProvider.onFrame -= OnFrame;
				streamProvider.onDescribe -= onInternalDescribe;
				streamProvider = null;
				streamerWorker.Dispose();
				streamerWorker = null;
				fpsPerfCounter.Dispose();
				pbsPerfCounter.Dispose();
				framePoolPerfCounter.Dispose();
			}
		}
	}
}
