// Stand-in for DevExpress.Mvvm.UI services (not served here) used by Priletra.text's MainWindow.
// Plain: behaviours that attach to their window and keep the values set on them; no tray icon or toast is shown.
using System.Windows.Media;

namespace DevExpress.Mvvm.UI
{
    public class NotifyIconService : ServiceBase
    {
        public ImageSource Icon { get; set; }
        public string ToolTip { get; set; }
    }

    public class NotificationService : ServiceBase
    {
        public bool UseWin8NotificationsIfAvailable { get; set; }
    }
}
