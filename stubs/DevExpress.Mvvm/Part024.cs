// Stand-in for DevExpress.Mvvm (not served here): members used by Priletra.drive. Plain: no toast is shown; a
// notification's ShowAsync ends at once as timed out; the tray icon keeps its menu and double-click command.
using System.Threading.Tasks;

namespace DevExpress.Mvvm
{
    public interface ICommand<T> : System.Windows.Input.ICommand { }

    public enum NotificationResult
    {
        Activated,
        UserCanceled,
        TimedOut,
        ApplicationHidden,
        Dropped,
    }

    public interface INotification
    {
        Task<NotificationResult> ShowAsync();
    }

    public interface INotificationService
    {
        INotification CreatePredefinedNotification(string text1, string text2, string text3, System.Windows.Media.ImageSource image = null);
    }
}

namespace DevExpress.Mvvm.UI
{
    public partial class NotifyIconService
    {
        public static readonly System.Windows.DependencyProperty LeftDoubleClickCommandProperty =
            System.Windows.DependencyProperty.Register(nameof(LeftDoubleClickCommand), typeof(System.Windows.Input.ICommand), typeof(NotifyIconService));
        /// <summary>Run on a double click on the tray icon.</summary>
        public System.Windows.Input.ICommand LeftDoubleClickCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(LeftDoubleClickCommandProperty);
            set => SetValue(LeftDoubleClickCommandProperty, value);
        }
        /// <summary>The tray icon's menu.</summary>
        public System.Windows.Controls.ContextMenu ContextMenu { get; set; }
    }

    public partial class NotificationService
    {
        /// <summary>The template a custom notification's view model is shown with.</summary>
        public System.Windows.DataTemplate CustomNotificationTemplate { get; set; }
    }

    // NotificationService (Text.cs) creates its custom notifications through this extension.
    public static class NotificationServiceExtensions
    {
        public static INotification CreateCustomNotification(this NotificationService service, object viewModel) => new CustomNotification(viewModel);

        private sealed class CustomNotification(object viewModel) : INotification
        {
            public object ViewModel { get; } = viewModel;
            public Task<NotificationResult> ShowAsync() => Task.FromResult(NotificationResult.TimedOut);
        }
    }
}
