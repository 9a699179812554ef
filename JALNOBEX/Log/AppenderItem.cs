/*
 * Pairs a log4net LoggingEvent with an AsyncAppender as one struct value.
 */
using log4net.Appender;
using log4net.Core;

namespace JALNOBEX.Log
{
    public struct AppenderItem
    {
        public LoggingEvent loggingEvent;
        public AsyncAppender asyncAppender;
    }
}
