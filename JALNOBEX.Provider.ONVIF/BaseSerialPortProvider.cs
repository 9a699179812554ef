/*
 * Base class for serial providers: it queues outgoing command frames and sends them from one
 * background task through the subclass's Transmit(byte[]). Initialize stores the settings and then
 * calls SetPort, so a subclass can open its port from serialSettings. Both public Transmit
 * overloads end in AsyncQueueDispatcher. It pushes the task and starts a drain task only for the
 * caller that moves flag from 0 to 1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Types;
using JALNOBEX.Gateway.Providers.Contract;
using JALNOBEX.Log;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.Provider.ONVIF
{
    public abstract class BaseSerialPortProvider : ISerialProvider
    {
        public ILogger log
        {
            protected get { return _log; }
            set { _log = value; }
        }

        private ILogger _log = new NullLog();

        protected SerialSettings serialSettings;
        protected EndPoint dnsEndPoint;
        protected User user;
        protected SafeDictionaryQueue<object, CmdTask> commandQueue = new SafeDictionaryQueue<object, CmdTask>();

        public struct CmdItem
        {
            public byte[] data;
        }

        /// <summary>
        /// The frames of one task are sent back to back in list order, because a single drain task
        /// pops the task and loops over its cmds.
        /// </summary>
        public struct CmdTask
        {
            public List<CmdItem> cmds;
        }
        
        public void Initialize(EndPoint dnsEndPoint, User user,SerialSettings serialSettings)
        {
            this.serialSettings = serialSettings;
            this.dnsEndPoint = dnsEndPoint;
            this.user = user;
            SetPort();
        }
        public void Transmit(object sender, byte[] buff)
        {
            var t = new CmdTask();
            t.cmds = new List<CmdItem>();
            t.cmds.Add(new CmdItem {data = buff});
            Transmit(sender, t);
        }

        public void Transmit(object sender, CmdTask task)
        {
            AsyncQueueDispatcher(sender,task);
        }

        /// <summary>
        /// The flag is 1 while a drain task runs and 0 otherwise.
        /// </summary>
        private int flag = 0;

        public void AsyncQueueDispatcher(object sender,CmdTask task)
        {
            commandQueue.Push(sender, task);
            // Callers that lose the exchange start nothing and rely on the running loop to pop
            // what they pushed.
            if (Interlocked.CompareExchange(ref flag,1,0) == 0)
            {
                Task.Factory.StartNew(()=>
                {
                    try
                    {
                    while (commandQueue.Size > 0)
                    {
                        foreach (CmdItem cmd in commandQueue.tryPop().cmds)
                        {
                            log.Write(LogLevel.Debug,"Serial Transmit {0}" , BitConverter.ToString(cmd.data));
                            Transmit(cmd.data);
                        }
                    }
                    }
                    finally
                    {
                        // The finally resets the flag even when Transmit throws, so a later push
                        // can start a new drain. Items left in the queue wait until then.
                        Interlocked.Exchange(ref flag, 0);
                    }
                });
            }
        }
        protected abstract void SetPort();
        public abstract void Connect();
        public abstract void Disconnect();
        protected abstract void Transmit(byte[] buff);
        public abstract event Action<byte[]> onReceivedData;
    }
}
