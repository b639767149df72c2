// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.UI), not served here. Plain: the current window
// service that Priletra.life's contingent edit views declare, so that their view model can close
// the dialog window it is shown in.
namespace DevExpress.Mvvm.UI
{
    public partial class CurrentWindowService : ServiceBase, DevExpress.Mvvm.ICurrentWindowService
    {
        public void Close() => (ActualWindow as System.Windows.Window)?.Close();

        public void Activate() => (ActualWindow as System.Windows.Window)?.Activate();
    }
}
