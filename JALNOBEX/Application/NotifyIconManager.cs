using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Threading.Timer;

namespace JALNOBEX.Application
{
    public class NotifyIconManager : IDisposable
    {
        // Instance member
        private readonly NotifyIcon notifyIcon1 = new NotifyIcon();
        public event Action OnSystrayRightMouseDown;

        private Timer timer;

        private int IconIndex;
        /// <summary>
        /// Cleared by the first StateChangeEvent, so only later state changes show a balloon.
        /// </summary>
        private bool skipFirstBalloon = true;

        public NotifyIconManager(WinServiceManager serviceManager, Icon[] onlineIcons, Icon offlineIcon, NotificationBallon onlineBallon, NotificationBallon offlineBallon)
        {
            notifyIcon1.Icon = offlineIcon;
            this.timer = new Timer(new TimerCallback((e) =>
            {
                // While the service is stopped the icon is left as is, but the timer keeps
                // ticking.
                if (serviceManager.IsRunning)
                {
                    IconIndex++;
                    // Wraps the frame index; with 3 icons it runs 1, 2, 0, 1. onlineIcons must
                    // hold at least one icon, or indexing throws while the service runs.
                    if (IconIndex >= onlineIcons.Length)
                        IconIndex = 0;

                    notifyIcon1.Icon = onlineIcons[IconIndex];
                }
                // The timer is one-shot and re-armed only after the tick's work, so ticks never
                // overlap. Each next tick comes 500 ms after the previous one ends.
                this.timer.Change(500, Timeout.Infinite);
            }), null, 500, Timeout.Infinite);

            serviceManager.StateChangeEvent += (bool isRunning) =>
            {
                notifyIcon1.Visible = true;
                if (isRunning)
                {
                    // The balloon icon also becomes the tray icon until the next animation tick
                    // replaces it while running.
                    notifyIcon1.Icon = onlineBallon.Icon;
                    notifyIcon1.BalloonTipTitle = onlineBallon.Title;
                    notifyIcon1.BalloonTipText = onlineBallon.Text;
                }
                else
                {
                    notifyIcon1.Icon = offlineBallon.Icon;
                    notifyIcon1.BalloonTipTitle = offlineBallon.Title;
                    notifyIcon1.BalloonTipText = offlineBallon.Text;
                }

                //
                // it starts silently.
                //
                if (skipFirstBalloon)
                {
                    skipFirstBalloon = false;
                    return;
                }

                notifyIcon1.ShowBalloonTip(500);
            };

            notifyIcon1.Visible = true;
            // A double-click with any button raises the same event as a right mouse-down.
            notifyIcon1.DoubleClick += (o, e) =>
            {
                if (OnSystrayRightMouseDown != null)
                    OnSystrayRightMouseDown();
            };

            notifyIcon1.MouseDown += (o, e) =>
            {
                if (e.Button == MouseButtons.Right)
                    if (OnSystrayRightMouseDown != null)
                        OnSystrayRightMouseDown();
            };
        }

        ~NotifyIconManager()
        {
            this.Dispose(false);
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        private bool disposed = false;
        /// <summary>
        /// Only the first call acts. The finalizer path (disposing false) leaves the icon
        /// untouched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    notifyIcon1.Visible = false;
                }

                // Indicate that the instance has been disposed.
                this.disposed = true;
            }
        }
    }
}
