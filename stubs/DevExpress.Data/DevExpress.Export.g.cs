// Stand-in for DevExpress.Data (DevExpress.Export), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Export
{
    public partial class CustomizeCellEventArgs : System.EventArgs
    {
        public dynamic AreaType { get; set; }
        public dynamic Formatting { get; set; }
        public bool Handled { get; set; }
        public dynamic Value { get; set; }
    }
    public partial class CustomizeCellEventArgsExtended : CustomizeCellEventArgs
    {
        public dynamic Column { get; set; }
    }
    public partial class CustomizeSheetEventArgs : System.EventArgs
    {
        public dynamic Sheet { get; set; }
    }
    public delegate void CustomizeCellEventHandler(CustomizeCellEventArgs e);
    public delegate void CustomizeSheetEventHandler(CustomizeSheetEventArgs e);
    public enum SheetAreaType { DataArea, Header, GroupHeader, GroupFooter, TotalFooter }
    public enum GroupState { Default, ExpandAll, CollapseAll }
    public enum UnboundExpressionExportMode { AsFormula, AsValue }
    public enum ExportType { DataAware, WYSIWYG }
    public enum LayoutMode { Standard, Table }
}
