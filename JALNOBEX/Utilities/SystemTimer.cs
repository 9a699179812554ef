using System.Timers;
using JALNOBEX.Tokens;

namespace JALNOBEX.Utilities
{
    /// <summary>
    /// A System.Timers.Timer whose Elapsed handlers run under the system account, like SystemTask:
    /// the first handler, added here, impersonates the system on the timer's thread before the
    /// others run.
    /// </summary>
    public class SystemTimer : Timer
    {
        public SystemTimer(double interval)
            : base(interval)
        {
            Elapsed += (sender, e) => Token.ImpersonateSystem();
        }
    }
}
