using System;
using System.Runtime.InteropServices;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// The console window of the process (Windows only: the calls go to kernel32 and user32).
    /// </summary>
    public static class ConsoleUtil
    {
        private const int SW_MINIMIZE = 6;

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Minimizes the console window; a process without one is left as it is.
        /// </summary>
        public static void MinimizeConsoleWindow()
        {
            var window = GetConsoleWindow();
            if (window != IntPtr.Zero)
                ShowWindow(window, SW_MINIMIZE);
        }
    }
}
