using System.Diagnostics;
using System.Threading.Tasks;

namespace JALNOBEX.Common.Shell
{
    /// <summary>
    /// Outcome of a program run by Process.StartAsync.
    /// </summary>
    public class ProcessResult
    {
        public ProcessResult(int exitCode)
        {
            ExitCode = exitCode;
        }

        public int ExitCode { get; private set; }

        /// <summary>
        /// True for exit code 0.
        /// </summary>
        public bool Success
        {
            get { return ExitCode == 0; }
        }
    }

    /// <summary>
    /// Runs a program without a window and completes when it exits.
    /// </summary>
    public static class Process
    {
        public static Task<ProcessResult> StartAsync(string fileName, string arguments)
        {
            var completion = new TaskCompletionSource<ProcessResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            var process = new System.Diagnostics.Process
            {
                StartInfo = new ProcessStartInfo(fileName, arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true
                },
                EnableRaisingEvents = true
            };
            process.Exited += (sender, e) =>
            {
                completion.TrySetResult(new ProcessResult(process.ExitCode));
                process.Dispose();
            };

            process.Start();
            return completion.Task;
        }
    }
}
