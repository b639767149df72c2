// Stand-in for DevExpress WPF (DevExpress.Xpf.Core, .Editors, .Grid), not served here. Plain and
// compile-only: the types and members that Priletra.life's Content views use; properties keep the
// value set and read it back.
namespace DevExpress.Xpf.Core
{
    public enum HeaderLocation { None, Left, Top, Right, Bottom }
}

namespace DevExpress.Xpf.Editors
{
    public class SpinEventArgs : System.Windows.RoutedEventArgs
    {
        public bool IsSpinUp { get; set; }
    }
}

namespace DevExpress.Xpf.Grid
{
    public class CustomColumnDisplayTextEventArgs : System.EventArgs
    {
        public GridColumn Column { get; set; }
        public object Value { get; set; }
        public string DisplayText { get; set; }
    }
}
