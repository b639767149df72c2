// Stand-in for DevExpress MVVM's window service, not served here. Plain: the service a dialog's view
// carries so that its view model can close (or bring forward) the window it is shown in.
namespace DevExpress.Mvvm.UI
{
    public partial class CurrentWindowService : ServiceBase, DevExpress.Mvvm.ICurrentWindowService
    {
        public void Close() => System.Windows.Window.GetWindow(AssociatedObject)?.Close();
        public void Activate() => System.Windows.Window.GetWindow(AssociatedObject)?.Activate();
    }
}
