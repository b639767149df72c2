// Stand-in for DevExpress.Xpf (Core, Docking.Base, Diagram, Grid, Editors.Settings, RichEdit), not served here. Plain and compile-only:
// the types and members that 053's main window, start, pages and bars use; properties keep the value set and read it back.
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
        public SplashScreenWindow() { }
        /// <summary>A splash window in the named theme.</summary>
        public SplashScreenWindow(string themeName) { ThemeName = themeName; }
        public string ThemeName { get; set; }
    }

    public partial class SplashScreenManager
    {
        /// <summary>
        /// windowCreator is ignored in this stub, so no splash window is ever created; DevExpress
        /// calls it to build one. Only defaultViewModel is kept.
        /// </summary>
        public static SplashScreenManager Create(System.Func<System.Windows.Window> windowCreator, DevExpress.Mvvm.DXSplashScreenViewModel defaultViewModel = null) => new SplashScreenManager { ViewModel = defaultViewModel };
    }

    public enum InputBlockMode { None, Owner, Window, WindowContent }

    public interface IWorkspaceManager
    {
        bool CaptureWorkspace(string name);
        bool ApplyWorkspace(string name);
        bool LoadWorkspace(string name, object path);
        bool SaveWorkspace(string name, object path);
    }

    public partial class WorkspaceManager
    {
        /// <summary>
        /// Always gives null in this stub, whereas DevExpress returns the workspace manager
        /// attached to the element, if it has one.
        /// </summary>
        public static IWorkspaceManager GetWorkspaceManager(System.Windows.FrameworkElement p0) { return default; }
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

    public delegate void TreeListNodeAllowEventHandler(object sender, TreeListNodeAllowEventArgs e);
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

namespace DevExpress.Xpf.RichEdit.Controls.Internal
{
    public partial class KeyCodeConverter : System.Windows.Controls.TextBox
    {
    }
}

namespace DevExpress.Xpf.RichEdit
{
    public partial class RichEditControl
    {
        public Controls.Internal.KeyCodeConverter KeyCodeConverter { get; set; }
    }
}
