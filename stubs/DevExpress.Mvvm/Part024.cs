// Stand-in for DevExpress.Mvvm (not served here): members used by Priletra.drive. Plain: no toast is shown; a
// notification's ShowAsync ends at once as timed out.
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
    // NotificationService itself is declared (not partial) in Text.cs; its member comes as an extension.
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
