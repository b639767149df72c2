// Stand-in for DevExpress.Data (DevExpress.XtraSpreadsheet), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.XtraSpreadsheet
{
    public enum DocumentCapability { Default, Hidden }
}

namespace DevExpress.XtraSpreadsheet
{
    public enum CellEditorEnterValueMode { Default, ActiveCell, SelectedCells, ArrayFormula }
}
