// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.UI.Interactivity), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Mvvm.UI.Interactivity
{
    public partial class Behavior<T>
    {
        protected virtual bool AllowAttachInDesignMode { get; set; }
    }
}
