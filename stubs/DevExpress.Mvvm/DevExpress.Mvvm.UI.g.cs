// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.UI), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Mvvm.UI
{
    public partial class BooleanToVisibilityConverterExtension : System.Windows.Markup.MarkupExtension
    {
        public BooleanToVisibilityConverterExtension() { }
    }
    public partial class CurrentWindowService
    {
        public dynamic ActualWindow { get; set; }
    }
    public partial class FocusBehavior : DevExpress.Mvvm.UI.Interactivity.Behavior<System.Windows.FrameworkElement>
    {
        public FocusBehavior() { }
    }
    public partial class InteractionEventArgs : System.EventArgs
    {
    }
    public partial class ServiceBase : DevExpress.Mvvm.UI.Interactivity.Behavior<System.Windows.FrameworkElement>
    {
    }
}
