// Stand-in for DevExpress.Data (DevExpress.XtraGrid), not served here. Plain and compile-only: how a
// grid column groups its rows.
namespace DevExpress.XtraGrid
{
    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText }
}
