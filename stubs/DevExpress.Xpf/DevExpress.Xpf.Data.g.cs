// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Data), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Data
{
    public partial class GridDataController
    {
        public bool IsFiltered { get; set; }
        public bool IsSorted { get; set; }
        public bool IsUpdateLocked { get; set; }
        public global::System.Collections.IList GetAllFilteredAndSortedRows() { return default; }
        public object GetRow(int rowHandle, global::DevExpress.Data.OperationCompleted operationCompleted, bool alwaysAsync) { return default; }
    }
    public partial class ValueAndCount : object
    {
        public ValueAndCount(object p0, int p1) { }
        public ValueAndCount() { }
    }
}
