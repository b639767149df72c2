// Stand-in for DevExpress.Xpf (Core, Docking.Base, Diagram, Grid, Editors.Settings), not served here. Plain and compile-only:
// the types and members that 053's main window, pages and bars use; properties keep the value set and read it back.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Docking.Base
{
    public partial class DockItemClosedEventArgs : ItemEventArgs
    {
    }
}

namespace DevExpress.Xpf.Core
{
    public partial class TabControlTabHidingEventArgs : System.ComponentModel.CancelEventArgs
    {
    }

    public partial class SplashScreenWindow : System.Windows.Window
    {
    }
}

namespace DevExpress.Xpf.Diagram
{
    public partial class DiagramControl : System.Windows.Controls.Control
    {
    }
}

namespace DevExpress.Xpf.Grid
{
    public partial class TreeListNodeAllowEventArgs : System.Windows.RoutedEventArgs
    {
        public object Row { get; set; }
        public bool Allow { get; set; }
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public partial class TrackBarEditSettings : BaseEditSettings
    {
        public double LargeStep { get; set; }
        public double SmallStep { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public System.Windows.Controls.Primitives.TickPlacement TickPlacement { get; set; }
        public DevExpress.Xpf.Editors.TrackBarStyleSettings StyleSettings { get; set; }
    }
}
