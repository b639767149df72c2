// Stand-in for DevExpress.Data (DevExpress.Data), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Data
{
    public delegate void OperationCompleted(object arguments);
    public enum ColumnSortOrder { None, Ascending, Descending }
    public partial class CustomSummaryProcess
    {
        public static object Calculate { get; set; }
        public static object Start { get; set; }
    }
    public partial class SubstituteDisplayFilterEventArgs : System.EventArgs
    {
        public string DisplayText { get; set; }
        public global::DevExpress.Data.Filtering.CriteriaOperator DisplayFilter { get; set; }
        public bool Handled { get; set; }
    }
    public partial class SubstituteFilterEventArgs : System.EventArgs
    {
        public global::DevExpress.Data.Filtering.CriteriaOperator Filter { get; set; }
    }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
