/*
 * Hands every frame that reaches this chain link to a FramePubSub hub created in the constructor,
 * so the hub's subscribers receive the frames; Terminate shuts that hub down.
 */
namespace JALNOBEX.Gateway.NVR
{
    using System;
    using Common;
    using Common.Collections;
    using Common.Events;
    using Log;
    using JALNOBEX.Gateway.Providers.Contract;
    using JALNOBEX.NVR;

    public class DispatcherFilter : Chain<Frame>
    {
        private ILogger _log = new NullLog();
        public ILogger log
        {
            private get { return _log; }
            set { _log = value; }
        }

        public FramePubSub framePubSub { get; private set; }

        public DispatcherFilter()
        {
            // Replaces the NullLog default with the log resolved for the NVR.Gateway name before
            // anything else is logged.
            log = TenantLocator.ResolveLog("NVR.Gateway");
            framePubSub = new FramePubSub();
            if (framePubSub == null)
            {
               log.Write(LogLevel.Error, String.Format("Fail on creating framePubSub for stream "));
            }
        }

        public void Terminate()
        {
            framePubSub.Terminate();
        }


        public override void Process(Frame frame)
        {
            framePubSub?.SubmitItem(frame);

        }


    }
}
