using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.Spreadsheet;


namespace Priletra.life.Import.Excel
{
    /// <summary>
    /// Data object for the UI representation of an Excel table (see <see cref="ImportDataObject"/>).
    /// </summary>
    public class TableViewModel : ImportTableViewModel
    {

        public List<SheetViewModel> Sheets;

        public override List<ImportRow> Rows
        {
            get
            {
                // Rows are built only once: when _Rows already holds entries they are returned as
                // they are, so later changes to Sheets or column mappings are not picked up.
                if (Sheets != null && _Rows.Count == 0)
                {
                    foreach (SheetViewModel Sheet in this.Sheets)
                    {
                        // RowCounter is one-based, so row index i is counted as i+1; a header area
                        // ending at bottom row 2 gives FirstDataRowIndex 3, and index 3 is the
                        // first row taken.
                        int RowCounter = 0;

                        /* Loop through ALL import table rows.
                         * Even though we will only use
                         * those that lie beyond the HeaderCellArea,
                         * we need to know how many rows will lie above.
                         */
                        int MaxRows = Sheet.Worksheet.Rows.LastUsedIndex;
                        // LastUsedIndex is inclusive, hence the <= bound; a sheet whose last used
                        // row is 10 yields indices 0 to 10.
                        for (int ImportRowIndex = 0; ImportRowIndex <= MaxRows; ImportRowIndex++)
                        {
                            //Get the index of the first data row.
                            int FirstDataRowIndex = Sheet.Worksheet.Range.Parse(Sheet.HeaderCellArea).BottomRowIndex + 1;
                            var ImportTableRow = Sheet.Worksheet.Rows[ImportRowIndex];

                            RowCounter++;
                            // Rows inside or above the header area are skipped without being read
                            // into cells.
                            if (RowCounter > FirstDataRowIndex)
                            {
                                ImportRow NewRow = new ImportRow(this, _Rows.Count);

                                /* Go through all enabled import columns and
                                 * add specific cells that apply to the current import excel column
                                 * to the current import row.
                                 */
                                foreach (var ImportCellExcel in _Columns.OfType<ImportColumnExcel>())
                                {
                                    // A column can map to several worksheets; only the first entry
                                    // for this sheet is used.
                                    var Column = ImportCellExcel.Tabellen.Where(t => t.Item1 == Sheet.Worksheet).Select(t => t.Item2).FirstOrDefault();
                                    if (Column != null)
                                    {
                                        NewRow._Cells.Add(new ImportExcelCell() { Column = ImportCellExcel, Cell = ImportTableRow[Column.Index] });
                                    }
                                    else
                                    {
                                        // A cell with a null Cell keeps the cell list aligned with
                                        // _Columns for sheets where this column has no mapping.
                                        NewRow._Cells.Add(new ImportExcelCell() { Column = ImportCellExcel, Cell = null });
                                    }
                                }
                                // Only cells with a non-null Cell and non-whitespace text count,
                                // so a row made of unmapped or blank cells ends this sheet.
                                bool NoValueInRow = !NewRow._Cells.Where(c => c is ImportExcelCell e && e.Cell != null && !string.IsNullOrWhiteSpace(e.Textvalue)).Any();
                                if (NoValueInRow)
                                {
                                    //This row has no cell with a value in it.
                                    //This indicates the end of the table.
                                    break;
                                }
                                // NewRow got its index from _Rows.Count before the add, so indexes
                                // run on across sheets.
                                _Rows.Add(NewRow);
                            }
                        }
                    }
                }
                return _Rows;
            }
        }

        public TableViewModel(List<SheetViewModel> Sheets, List<ImportColumnExcel> Columns) : base(Columns.Cast<ImportColumn>().ToList())
        {
            this.Sheets = Sheets;
        }

    }

    [Serializable]
    public class TableSettings
    {
        public string HeaderCellArea { get; set; }
        public string Name { get; set; }
        public bool UsePreviousTableAsHeader { get; set; } = false;
        public string WorksheetName { get; set; }

        public int ColumnsCount { get; set; }
        public ColumnSettings[] Columns { get; set; }
    }
}
