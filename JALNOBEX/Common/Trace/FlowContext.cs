using System.Threading;

namespace JALNOBEX.Common.Trace
{
    /// <summary>
    /// Numbers the flows of work (a request, a recording) so their log lines can be told apart:
    /// the current flow number follows the call flow, also across awaits and started tasks, and is
    /// written in each log line as the log4net property "flow".
    /// </summary>
    public static class FlowContext
    {
        private static long lastFlow;
        private static readonly AsyncLocal<long> current = new AsyncLocal<long>();

        /// <summary>
        /// Starts a new flow on the current call flow and returns its number.
        /// </summary>
        public static long StartFlow()
        {
            var flow = Interlocked.Increment(ref lastFlow);
            SetFlow(flow);
            return flow;
        }

        /// <summary>
        /// The number of the current flow; 0 when none was started.
        /// </summary>
        public static long GetFlow()
        {
            return current.Value;
        }

        /// <summary>
        /// Continues the given flow on the current call flow, e.g. on a worker thread.
        /// </summary>
        public static void SetFlow(long flow)
        {
            current.Value = flow;
            log4net.LogicalThreadContext.Properties["flow"] = flow;
        }
    }
}
