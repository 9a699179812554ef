using System.Collections.Concurrent;
using System.Threading;
using log4net.Appender;
using log4net.Core;

namespace JALNOBEX.Log
{
    /// <summary>
    /// Forwards log4net events to its attached appenders on a background thread, so that the
    /// caller does not wait for the writing.
    /// </summary>
    public class AsyncAppender : ForwardingAppender
    {
        private static readonly BlockingCollection<AppenderItem> queue = new BlockingCollection<AppenderItem>();

        static AsyncAppender()
        {
            new Thread(() =>
            {
                foreach (AppenderItem item in queue.GetConsumingEnumerable())
                    item.asyncAppender.Forward(item.loggingEvent);
            }) { IsBackground = true, Name = "AsyncAppender" }.Start();
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            loggingEvent.Fix = FixFlags.All;
            queue.Add(new AppenderItem { loggingEvent = loggingEvent, asyncAppender = this });
        }

        private void Forward(LoggingEvent loggingEvent)
        {
            base.Append(loggingEvent);
        }
    }
}
