// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.Xpf), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Mvvm.Xpf
{
    public partial class NewRowArgs
    {
        public object Item { get; set; }
    }
    public partial class NodeSummaryArgs
    {
        public dynamic FieldValue { get; set; }
        public bool IsTotalSummary { get; set; }
        public dynamic Path { get; set; }
        public dynamic SummaryItem { get; set; }
        public SummaryProcess SummaryProcess { get; set; }
        public double TotalValue { get; set; }
        public bool TotalValueReady { get; set; }
    }
    public partial class RowFilterArgs
    {
    }
    public partial class RowSortArgs
    {
        public string FieldName { get; set; }
        public int Result { get; set; }
    }
    public partial class RowValidationArgs
    {
        public object Item { get; set; }
        public global::DevExpress.Mvvm.Xpf.ValidationErrorInfo Result { get; set; }
    }
    public partial class UnboundColumnDataArgs : UnboundColumnRowArgs
    {
        public object Item { get; set; }
    }
    public partial class UnboundColumnRowArgs
    {
        public string FieldName { get; set; }
        public string Value { get; set; }
    }
    public partial class ValidateRowDeletionArgs
    {
        public object Result { get; set; }
    }
    public partial class ValidationErrorInfo
    {
        public ValidationErrorInfo(string p0, object p1) { }
        public ValidationErrorInfo(object p0, object p1) { }
        public ValidationErrorInfo() { }
    }
}

namespace DevExpress.Mvvm.Xpf
{
    public enum SummaryProcess { Start, Calculate, Finalize }
    /// <summary>The kinds of a validation result that 053's grids set (written from their callers).</summary>
    public enum ValidationErrorType { None, Critical }
    /// <summary>What a grid's row deletion check answers (written from 053's callers).</summary>
    public enum ValidateDeletionResult { CancelRequest, RequestArchivation }
}
