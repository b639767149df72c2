// Stand-in for DevExpress Spreadsheet (DevExpress.Spreadsheet), not served here: the workbook reading that
// Priletra.life's table import from Excel uses (Workbook.LoadDocument, a worksheet's used range, cells, rows and
// range references). The .xlsx is read with ClosedXML into the sheets' cell texts; nothing is written back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    public partial class Workbook
    {
        /// <summary> Reads the workbook's sheets (names, order, cell values) from an Office Open XML stream. </summary>
        private void Load(Stream stream)
        {
            if (!stream.CanSeek)
            {
                var copy = new MemoryStream();
                stream.CopyTo(copy);
                copy.Position = 0;
                stream = copy;
            }
            using var book = new XLWorkbook(stream);
            var sheets = book.Worksheets.Select((ws, i) => Worksheet.Read(ws, i, this)).ToList();
            Worksheets = new WorksheetCollection();
            Worksheets.Fill(sheets);
            Worksheets.ActiveWorksheet = sheets.FirstOrDefault(s => book.Worksheet(s.Index + 1).TabActive) ?? sheets.FirstOrDefault();
        }
    }

    public partial class WorksheetCollection
    {
        internal void Fill(IEnumerable<Worksheet> worksheets)
        {
            sheets.Clear();
            sheets.AddRange(worksheets);
        }
    }

    public partial class Worksheet
    {
        private readonly Dictionary<(int Row, int Column), (XLCellValue Value, string Text)> cellValues = new Dictionary<(int Row, int Column), (XLCellValue Value, string Text)>();
        private CellRange usedRange;

        internal static Worksheet Read(IXLWorksheet ws, int index, Workbook workbook)
        {
            var sheet = new Worksheet { Name = ws.Name, Index = index };
            foreach (var cell in ws.CellsUsed())
                sheet.cellValues[(cell.Address.RowNumber - 1, cell.Address.ColumnNumber - 1)] = (cell.Value, cell.GetFormattedString());
            var used = ws.RangeUsed();
            sheet.usedRange = used == null
                ? CellRange.FromBounds(0, 0, 0, 0, sheet)
                : CellRange.FromBounds(used.FirstColumn().ColumnNumber() - 1, used.FirstRow().RowNumber() - 1,
                    used.LastColumn().ColumnNumber() - 1, used.LastRow().RowNumber() - 1, sheet);
            sheet.Cells = new CellCollection(sheet);
            sheet.Rows = new RowCollection(sheet, (ws.LastRowUsed()?.RowNumber() ?? 0) - 1);
            sheet.Range = new WorksheetRangeProvider(sheet, workbook);
            return sheet;
        }

        /// <summary> The cell at a zero-based position, with its value and displayed text. </summary>
        internal Cell GetCell(int row, int column)
        {
            var cell = (Cell)CellRange.FromBounds(column, row, column, row, this, new Cell());
            if (cellValues.TryGetValue((row, column), out var found))
            {
                cell.Value = new CellValue(found.Value);
                cell.DisplayText = found.Text;
            }
            else
            {
                cell.Value = new CellValue(Blank.Value);
                cell.DisplayText = string.Empty;
            }
            return cell;
        }

        /// <summary> The range from the first to the last cell that holds a value (A1 on an empty sheet). </summary>
        public CellRange GetUsedRange() => usedRange ?? CellRange.FromBounds(0, 0, 0, 0, this);
    }

    public class CellCollection
    {
        private readonly Worksheet sheet;
        internal CellCollection(Worksheet sheet) { this.sheet = sheet; }
        public Cell this[int row, int column] => sheet.GetCell(row, column);
    }

    public class RowCollection
    {
        private readonly Worksheet sheet;
        internal RowCollection(Worksheet sheet, int lastUsedIndex) { this.sheet = sheet; LastUsedIndex = lastUsedIndex; }
        /// <summary> Zero-based index of the last row that holds a value; -1 on an empty sheet. </summary>
        public int LastUsedIndex { get; }
        public Row this[int index] => (Row)CellRange.FromBounds(0, index, 16383, index, sheet, new Row());
    }

    public class Row : CellRange
    {
        /// <summary> The cell of this row in a zero-based column. </summary>
        public Cell this[int column] => ((global::DevExpress.Spreadsheet.Worksheet)Worksheet).GetCell(TopRowIndex, column);
    }

    public class WorksheetRangeProvider : IRangeProvider
    {
        private readonly Worksheet sheet;
        private readonly Workbook workbook;
        internal WorksheetRangeProvider(Worksheet sheet, Workbook workbook) { this.sheet = sheet; this.workbook = workbook; }

        /// <summary> "A1", "A1:C3", "1:2", "A:C", or with a sheet name "Sheet!A1:C3". </summary>
        public CellRange Parse(string reference)
        {
            var bang = reference.LastIndexOf('!');
            var target = bang < 0 ? sheet : workbook.Worksheets[reference.Substring(0, bang).Trim('\'')];
            return RangeProvider.ParseReference(bang < 0 ? reference : reference.Substring(bang + 1), target);
        }

        /// <summary> The range between zero-based left column, top row, right column and bottom row. </summary>
        public CellRange FromLTRB(int left, int top, int right, int bottom) => CellRange.FromBounds(left, top, right, bottom, sheet);
    }

    public partial class CellValue
    {
        private readonly XLCellValue value;
        public CellValue() { value = Blank.Value; }
        internal CellValue(XLCellValue value) { this.value = value; }

        /// <summary> The text of a text value; null for numbers, dates, booleans, errors and empty cells. </summary>
        public string TextValue => value.IsText ? value.GetText() : null;

        public override string ToString() => value.ToString();
        public static implicit operator string(CellValue value) => value?.ToString();
        public static implicit operator CellValue(string text) => text == null ? null : new CellValue(text);
    }

    public partial class CellRange
    {
        /// <summary> "A1" or "A1:C3"; "$" before the column or row and the quoted sheet name as the flags ask. </summary>
        private string ReferenceA1(ReferenceElement options)
        {
            string cell(int column, int row) => (options.HasFlag(ReferenceElement.ColumnAbsolute) ? "$" : "") + ColumnLetters(column)
                + (options.HasFlag(ReferenceElement.RowAbsolute) ? "$" : "") + (row + 1);
            var reference = cell(LeftColumnIndex, TopRowIndex);
            if (RightColumnIndex != LeftColumnIndex || BottomRowIndex != TopRowIndex)
                reference += ":" + cell(RightColumnIndex, BottomRowIndex);
            if (options.HasFlag(ReferenceElement.IncludeSheetName) && Worksheet is global::DevExpress.Spreadsheet.Worksheet sheet)
                reference = (Regex.IsMatch(sheet.Name, @"^[A-Za-z_][A-Za-z0-9_.]*$") ? sheet.Name : "'" + sheet.Name.Replace("'", "''") + "'") + "!" + reference;
            return reference;
        }

        private static string ColumnLetters(int column)
        {
            var letters = string.Empty;
            for (column++; column > 0; column = (column - 1) / 26)
                letters = (char)('A' + (column - 1) % 26) + letters;
            return letters;
        }
    }
}
