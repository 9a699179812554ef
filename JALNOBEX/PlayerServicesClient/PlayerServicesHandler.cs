/*
 * Turns a raw video frame buffer into image bytes by passing it to a separate player services
 * process through a named-pipe client. The constructor resolves a logger, creates the client and
 * tries to connect once. Each image request then checks the connection again and throws if it
 * still cannot be opened. Setup runs under a lock in a fixed order: make sure the process is
 * running, then try to connect up to three times. The finalizer kills a running process whose name
 * matches the service.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;

namespace JALNOBEX.PlayerServicesClient
{
    public class PlayerServicesHandler
    {
        private readonly WCFNamedPipeClient client;

        private readonly ILogger logger;
        private int connectRetries;
        private readonly object initLock = new object();

        public PlayerServicesHandler()
        {
            logger = TenantLocator.ResolveLog("NVR.PlayerServices.Client");
            client = new WCFNamedPipeClient("PlayerService/images");
            InitServiceConnection();
        }

        /// <summary>
        /// The finalizer kills the first process whose name contains the service name. That process
        /// may not be the one this instance started.
        /// </summary>
        ~PlayerServicesHandler()
        {
            var processes = Process.GetProcesses();

            var process = processes.FirstOrDefault(p => p.ProcessName.Contains("JALNOBEX.PlayerServices"));
            if (process != null && !process.HasExited) process.Kill();
        }

        public async Task<byte[]> GetImageFromFrameBuffer(byte[] buffer, int actualSize, VideoEncodingType encoding, int width, int height)
        {
            // The caller gets an exception, not null, when the process cannot be reached after the
            // start and retry steps.
            if (!InitServiceConnection()) throw new Exception("PlayerServicesClient - Connection to PlayerServices could not be established.");

            try
            {
                return await client.PlayerService.GetImageFromFrameBuffer(buffer, actualSize, encoding, width, height);
            }
            catch (Exception e)
            {
                logger.Error($"PlayerServicesClient - call to GetImageFromFrameBuffer failed. '{e.Message}'");
                // A bare throw rethrows the logged exception with its original stack trace.
                throw;
            }
        }

        private bool InitServiceConnection()
        {
            
            // The check runs outside the lock. A thread that queued behind a successful setup
            // still re-runs both steps, but they return quickly because the process is found and
            // Connect's loop condition fails at once.
            if (!client.Connected)
            {
                lock (initLock)
                {
                    RunExternalProcess();
                    Connect();
                }
            }

            return client.Connected;
        }

        private void Connect()
        {
            // The counter resets on each call, so every setup gets three attempts. Each attempt
            // sleeps 1.5 s first. For example, success on the second try means about 3 s of sleep
            // plus the connect waits.
            connectRetries = 0;
            while (!client.Connected && connectRetries < 3)
            {
                Thread.Sleep(1500);
                connectRetries++;
                logger.Info($"PlayerServicesHandler connection retry {connectRetries}");
                client.Connect();
            }
        }

        private void RunExternalProcess()
        {
            var processes = Process.GetProcesses();
            var process = processes.FirstOrDefault(p => p.ProcessName.Contains("JALNOBEX.PlayerServices"));
            // A new process is launched only when no running match is found.
            if (process == null || process.HasExited)
            {
                try
                {
                    process = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JALNOBEX.PlayerServices.exe")) { WindowStyle = ProcessWindowStyle.Hidden });
                    if (process == null || process.HasExited) throw new Exception("Process start failed.");
                    // The pause gives the started process time before Connect tries the pipe.
                    Thread.Sleep(1000);
                }
                catch (Exception e)
                {
                    logger.Error($"PlayerServicesClient - Failed to start external process. '{e.Message}'");
                    // When the launch fails, an already running process with that exact name is
                    // still accepted. The error is rethrown only if none exists.
                    process = Process.GetProcessesByName("JALNOBEX.PlayerServices").FirstOrDefault();
                    if (process == null) throw;
                }
            }
        }
    }
}
