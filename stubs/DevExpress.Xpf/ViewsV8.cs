// Stand-in for DevExpress WPF (DevExpress.Xpf.Grid, .Editors), not served here. Plain and compile-only:
// the members that Priletra.life's finance, invoice and spreadsheet views set in XAML.
namespace DevExpress.Xpf.Grid
{
    // the end of a row drag: dropped on this view, and the drag done (Priletra.life's invoice positions)
    public delegate void DropRecordEventHandler(object sender, global::DevExpress.Xpf.Core.DropRecordEventArgs e);
    public delegate void CompleteRecordDragDropEventHandler(object sender, global::DevExpress.Xpf.Core.CompleteRecordDragDropEventArgs e);

    public partial class DataViewBase
    {
        public event DropRecordEventHandler DropRecord;
        public event CompleteRecordDragDropEventHandler CompleteRecordDragDrop;
    }
}

namespace DevExpress.Xpf.Editors
{
    public partial class PasswordBoxEdit
    {
        /// <summary>The password typed (the spreadsheet's encryption dialog binds it).</summary>
        public string Password { get => (string)GetValue(PasswordProperty); set => SetValue(PasswordProperty, value); }
    }
}

namespace DevExpress.Xpf.Editors
{
    /// <summary>The buttons below a popup editor's content.</summary>
    public enum PopupFooterButtons { None, OkCancel, Close }

    public partial class PopupBaseEdit
    {
        /// <summary>Which footer buttons the popup shows (the invoice interface editor uses OK and Cancel).</summary>
        public PopupFooterButtons PopupFooterButtons { get; set; }
    }
}
