// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Editors.Filtering), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Editors.Filtering
{
    public partial class FilterColumn
    {
        public FilterColumn() { }
        public global::System.Type ColumnType { get; set; }
        public string FieldName { get; set; }
    }
    public partial class FilterControl : System.Windows.Controls.Control
    {
        public void ApplyFilter() { }
        public event ShowValueEditorEventHandler BeforeShowValueEditor;
        public global::System.Collections.Generic.List<global::DevExpress.Xpf.Editors.Filtering.FilterColumn> FilterColumns { get; set; }
    }
    public delegate void ShowValueEditorEventHandler(object sender, ShowValueEditorEventArgs e);
    public partial class ShowValueEditorEventArgs : System.EventArgs
    {
        public dynamic CurrentNode { get; set; }
        public dynamic CustomEditSettings { get; set; }
    }
}
