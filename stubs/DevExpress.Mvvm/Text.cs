// Stand-in for DevExpress.Mvvm.UI services (not served here) used by Priletra.text's MainWindow.
// Plain: behaviours that attach to their window and keep the values set on them; no tray icon or toast is shown.
using System.Windows.Media;

namespace DevExpress.Mvvm.UI
{
    public partial class NotifyIconService : ServiceBase
    {
        public ImageSource Icon { get; set; }
        public string ToolTip { get; set; }
    }

    public partial class NotificationService : ServiceBase, INotificationService
    {
        public bool UseWin8NotificationsIfAvailable { get; set; }

        // No toast is shown here: the notification ends at once as timed out (as CreateCustomNotification's).
        public INotification CreatePredefinedNotification(string text1, string text2, string text3, ImageSource image = null)
            => new PredefinedNotification();

        private sealed class PredefinedNotification : INotification
        {
            public System.Threading.Tasks.Task<NotificationResult> ShowAsync() => System.Threading.Tasks.Task.FromResult(NotificationResult.TimedOut);
        }
    }
}
