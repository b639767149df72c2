/*
 * Import table over Excel sheets: it passes the columns to the base as ImportColumn and stores the
 * sheets, and Rows returns _Rows without loading anything.
 */
using System.Collections.Generic;
using System.Linq;

using DevExpress.Spreadsheet;

using Priletra.life.Import.Excel;

namespace Priletra.life.Import.Csv
{
    public class TableViewModel : ImportTableViewModel
    {
        public List<SheetViewModel> Sheets;

        public override List<Priletra.life.Import.ImportRow> Rows => _Rows;

        public TableViewModel(List<SheetViewModel> Sheets, List<ImportColumnExcel> Columns) : base(Columns.Cast<ImportColumn>().ToList())
        {
            this.Sheets = Sheets;
        }
    }
}
