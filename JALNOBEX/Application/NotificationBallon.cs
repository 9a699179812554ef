using System.Drawing;

namespace JALNOBEX.Application
{
    /// <summary>
    /// What the tray icon shows when the service goes online or offline: the icon and the
    /// balloon tip's title and text.
    /// </summary>
    public class NotificationBallon
    {
        public Icon Icon { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }
    }
}
