// Stand-in for DevExpress.Data (DevExpress.XtraGrid, DevExpress.Spreadsheet), not served here. Plain and compile-only: how a
// grid column groups its rows and which parts an A1 cell reference shows.
namespace DevExpress.XtraGrid
{
    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText }
}

namespace DevExpress.Spreadsheet
{
    /// <summary>Parts of an A1 reference: absolute column/row, the sheet name.</summary>
    [System.Flags]
    public enum ReferenceElement { None = 0, ColumnAbsolute = 1, RowAbsolute = 2, IncludeSheetName = 4, ThisSheet = 8 }
}
