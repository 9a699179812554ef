/*
 * Holds a duplex WCF channel to a local named-pipe endpoint and acts as the callback object for
 * it. Connect creates the channel on a background task, hooks its Opened and Faulted events, opens
 * it with a 5 s timeout, and blocks on a wait handle. The wait ends when the Opened handler has
 * registered for notifications, when the Faulted handler has closed the channel, or when Open
 * throws. Connected is derived from the channel's state and reads as Closed when there is no
 * channel yet.
 */
using System;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common;
using JALNOBEX.Log;
using JALNOBEX.PlayerServices.PlayerService;

namespace JALNOBEX.PlayerServicesClient
{
    internal class WCFNamedPipeClient : IPlayerServiceCallback
    {
        private readonly ILogger logger;
        internal IPlayerService PlayerService => pipeChannelProxy;
        internal CommunicationState State => ((IClientChannel)pipeChannelProxy)?.State ?? CommunicationState.Closed;
        internal bool Connected => State == CommunicationState.Opened;

        private readonly ChannelFactory<IPlayerService> pipeChannelFactory;
        private readonly object connectionLock = new object();
        private IPlayerService pipeChannelProxy;
        private AutoResetEvent connectionWaitHandle;

        internal WCFNamedPipeClient(string epAddress)
        {
            logger = TenantLocator.ResolveLog("PlayerServicesClient.WCFNamedPipeClient");
            
            // Setting both size limits to int.MaxValue lets large frame buffers and the returned
            // images fit in a single message.
            pipeChannelFactory = new DuplexChannelFactory<IPlayerService>(
                new InstanceContext(this),
                new NetNamedPipeBinding()
                {
                    MaxReceivedMessageSize = int.MaxValue,
                    MaxBufferSize = int.MaxValue
                },
            new EndpointAddress($"net.pipe://localhost/{epAddress}"));
        }

        internal void Connect()
        {
            lock (connectionLock)
            {
                // Because && binds tighter than ||, this reads as: no proxy, or neither Opened nor
                // Opening. A channel that is already live or still opening is left alone.
                if (pipeChannelProxy == null || State != CommunicationState.Opened && State != CommunicationState.Opening)
                {
                    logger.Info($"Openning connection channel to PlayerServices server process.");
                    // A fresh handle is made per attempt. The event handlers signal whichever
                    // handle is current.
                    connectionWaitHandle = new AutoResetEvent(false);
                    var connectionTask = Task.Run(() =>
                    {
                        try
                        {
                            // The handlers are subscribed before Open so the Opened event is not
                            // missed. Service calls then get a 3 minute timeout.
                            pipeChannelProxy = pipeChannelFactory.CreateChannel();
                            ((IClientChannel) pipeChannelProxy).Faulted += PipeProxyFaulted;
                            ((IClientChannel) pipeChannelProxy).Opened += PipeProxyOpened;
                            ((IClientChannel) pipeChannelProxy).OperationTimeout = TimeSpan.FromMinutes(3);
                            ((IClientChannel) pipeChannelProxy).Open(TimeSpan.FromSeconds(5));
                        }
                        catch (Exception ex)
                        {
                            // An Open failure is logged and releases the wait below.
                            logger.Write(ex, "Error opening connection to PlayerServices server process.");
                            connectionWaitHandle.Set();
                        }
                    });
                    // Blocks until Opened, Faulted or a failed Open signals, while holding
                    // connectionLock.
                    connectionWaitHandle.WaitOne();
                }
            };
        }

        private void PipeProxyOpened(object sender, EventArgs e)
        {
            logger.Info($"Connection to PlayerServices server opened.");
            // Registration happens before the signal, so Connect returns only after the
            // notification registration call.
            pipeChannelProxy.RegisterForNotifications();
            connectionWaitHandle.Set();

        }

        private void PipeProxyFaulted(object sender, EventArgs e)
        {
            logger.Warn($"Connection to PlayerServices server process lost.");
            try
            {
                ((IClientChannel)pipeChannelProxy)?.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                // The signal is in finally so a waiting Connect is released even if Close throws.
                connectionWaitHandle.Set();
            }
        }

        /// <summary>
        /// This is the service callback, and the code it receives is ignored.
        /// </summary>
        public void Finished(int code)
        {
        }
    }
}
