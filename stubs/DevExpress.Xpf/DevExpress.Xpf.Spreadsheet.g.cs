// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Spreadsheet), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Spreadsheet
{
    public partial class SpreadsheetControl : System.Windows.Controls.Control
    {
        public int ActiveViewZoom { get; set; }
        public dynamic ActiveWorksheet { get; set; }
        public void AssignShortcutKeyToCommand(object p0, object p1, object p2) { }
        public void BeginUpdate() { }
        public global::DevExpress.Spreadsheet.IWorkbook Document { get; set; }
        public void EndUpdate() { }
        public dynamic GetCommand(object p0) {  return default; }
        public bool Modified { get; set; }
        public dynamic Options { get; set; }
        public event System.EventHandler<global::System.ComponentModel.PropertyChangedEventArgs> PropertyChanged;
        public void RemoveShortcutKey(object p0, object p1) { }
        public dynamic VisibleRange { get; set; }
        public virtual void LoadDocument() { }
        protected virtual void OnDocumentLoaded(object sender, global::System.EventArgs e) { }
        public virtual bool SaveDocument() { return default; }
        public virtual void SaveDocumentAs() { }
        public virtual bool SaveDocument(global::System.Windows.Forms.IWin32Window parent) { return default; }
        public virtual void SaveDocumentAs(global::System.Windows.Forms.IWin32Window parent) { }
        protected virtual void OnDocumentSaved(object sender, global::System.EventArgs e) { }
    }
    public partial class SpreadsheetDocumentSource
    {
        public SpreadsheetDocumentSource(global::System.IO.Stream p0, object p1) { }
        public SpreadsheetDocumentSource(object p0, object p1) { }
        public SpreadsheetDocumentSource(global::System.IO.Stream p0, global::DevExpress.Spreadsheet.DocumentFormat p1) { }
        public SpreadsheetDocumentSource() { }
    }
}

namespace DevExpress.Xpf.Spreadsheet
{
    public partial class SpreadsheetControl
    {
        public bool ShowFormulaBar { get; set; }
        public object ActiveSheet { get; set; }
        public void CloseCellEditor(global::DevExpress.XtraSpreadsheet.CellEditorEnterValueMode mode) { }
        public void CreateNewDocument() { }
        public void SaveDocument(global::System.IO.Stream stream, global::DevExpress.Spreadsheet.DocumentFormat format, global::DevExpress.Spreadsheet.EncryptionSettings encryptionSettings) { }
    }
}
