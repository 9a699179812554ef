using System;
using System.Threading.Tasks;
using JALNOBEX.Log;
using JALNOBEX.Tokens;

namespace JALNOBEX.Utilities
{
    public static class SystemTask
    {
        /// <summary>
        /// Run a task, when working for user
        /// </summary>
        public static Task Run(Func<Task> action)
        {
            // execute in system context
            return Task.Run(async () =>
{
    // Impersonates the system account inside the task, so action runs under it rather than under
    // the calling user.
    Token.ImpersonateSystem();
    await action();
}).LogIfFault(LogLevel.DEBUG, "SystemTask - Run");
        }

        /// <summary>
        /// Run a task with returned Exception
        /// </summary>
        public static Task<Exception> SafeRun(Func<Task> action)
        {
            // execute in system context
            Run(action).LogIfFault(LogLevel.DEBUG, "SystemTask - SafeRun");
            // Always returns null rather than a task; faults are only logged.
            return null;
        }

        /// <summary>
        /// Fire an un-awaited task, preventing compiler warnings
        /// </summary>
        public static void FireAndForget(Func<Task> action)
        {
            // execute in system context
            SafeRun(action);
        }
    }
}
