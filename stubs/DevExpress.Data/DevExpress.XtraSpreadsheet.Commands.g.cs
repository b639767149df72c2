// Stand-in for DevExpress.Data (DevExpress.XtraSpreadsheet.Commands), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.XtraSpreadsheet.Commands
{
    public enum SpreadsheetCommandId { FormulasCalculateSheet, ViewZoom, ViewZoom100Percent }
}
