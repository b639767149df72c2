// Stand-in for DevExpress WPF Grid (DevExpress.Xpf.Grid), not served here. Plain and compile-only:
// the event arguments Priletra.life's time tracking uses; properties keep the value set.
namespace DevExpress.Xpf.Grid
{
    public class CurrentColumnChangedEventArgs : global::System.Windows.RoutedEventArgs
    {
        public ColumnBase NewColumn { get; set; }
        public ColumnBase OldColumn { get; set; }
    }

    public class EditorEventArgs : global::System.Windows.RoutedEventArgs
    {
        public global::DevExpress.Xpf.Editors.BaseEdit Editor { get; set; }
        public ColumnBase Column { get; set; }
    }
}

namespace DevExpress.Xpf.Editors.Popups
{
    /// <summary>The list a combo box edit shows in its popup.</summary>
    public class PopupListBox : global::System.Windows.Controls.ListBox
    {
    }
}

namespace DevExpress.Xpf.Editors
{
    /// <summary>A multi-line text editor with a popup.</summary>
    public partial class MemoEdit : PopupBaseEdit
    {
    }
}
