// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.UI), not served here. Plain and compile-only: the
// window service 053's selection dialogs (DebitorSelectView) and contingent edit views place in their
// behaviors, so that their view model reaches (and closes) the window it is shown in.
namespace DevExpress.Mvvm.UI
{
    public partial class CurrentWindowService : ServiceBase, global::DevExpress.Mvvm.ICurrentWindowService
    {
        // Close and Activate stand once, in Part053ViewsV3.cs (the window the service's element is in)
    }
}
