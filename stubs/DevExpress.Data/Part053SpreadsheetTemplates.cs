// Stand-in for DevExpress Spreadsheet (DevExpress.Spreadsheet), not served here: the ranges, custom XML parts and
// document properties that Priletra.life's spreadsheet templates use. Plain: a range is its bounds on a sheet (A1
// references are parsed into them, its cells are positions without values); parts and properties keep what is set.
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DevExpress.Spreadsheet
{
    public interface IRangeProvider
    {
        CellRange Parse(string reference);
    }

    public class RangeProvider(IWorkbook workbook) : IRangeProvider
    {
        /// <summary> "A1", "A1:C3" or "Sheet!A1:C3" (sheet names may be quoted); without a sheet the active one. </summary>
        public CellRange Parse(string reference)
        {
            var bang = reference.LastIndexOf('!');
            var sheet = bang < 0 ? workbook.Worksheets?.ActiveWorksheet : workbook.Worksheets?[reference.Substring(0, bang).Trim('\'')];
            return ParseReference(bang < 0 ? reference : reference.Substring(bang + 1), sheet);
        }

        public static CellRange ParseReference(string reference, Worksheet sheet)
        {
            reference = reference.Replace("$", "");
            // Whole rows ("1:2") and whole columns ("A:C") span the sheet's 16384 columns or 1048576 rows.
            var whole = Regex.Match(reference, @"^(?:(\d+):(\d+)|([A-Z]+):([A-Z]+))$", RegexOptions.IgnoreCase);
            if (whole.Success)
                reference = whole.Groups[1].Success ? "A" + whole.Groups[1].Value + ":XFD" + whole.Groups[2].Value
                    : whole.Groups[3].Value + "1:" + whole.Groups[4].Value + "1048576";
            var m = Regex.Match(reference, @"^([A-Z]+)(\d+)(?::([A-Z]+)(\d+))?$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new System.ArgumentException("No cell or cell range: " + reference);
            int left = Column(m.Groups[1].Value), top = int.Parse(m.Groups[2].Value) - 1;
            int right = m.Groups[3].Success ? Column(m.Groups[3].Value) : left, bottom = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) - 1 : top;
            return CellRange.FromBounds(System.Math.Min(left, right), System.Math.Min(top, bottom), System.Math.Max(left, right), System.Math.Max(top, bottom), sheet);
        }

        private static int Column(string letters)
        {
            int column = 0;
            foreach (char c in letters.ToUpperInvariant())
                column = column * 26 + (c - 'A' + 1);
            return column - 1;
        }
    }

    public partial class CellRange : IEnumerable<Cell>
    {
        internal static CellRange FromBounds(int left, int top, int right, int bottom, Worksheet sheet, CellRange range = null)
        {
            range ??= new CellRange();
            range.LeftColumnIndex = left;
            range.TopRowIndex = top;
            range.RightColumnIndex = right;
            range.BottomRowIndex = bottom;
            range.ColumnCount = right - left + 1;
            range.RowCount = bottom - top + 1;
            range.Worksheet = sheet;
            return range;
        }

        /// <summary> The smallest range that holds both. </summary>
        public CellRange Union(CellRange other)
            => FromBounds(System.Math.Min(LeftColumnIndex, other.LeftColumnIndex), System.Math.Min(TopRowIndex, other.TopRowIndex),
                System.Math.Max(RightColumnIndex, other.RightColumnIndex), System.Math.Max(BottomRowIndex, other.BottomRowIndex), Worksheet);

        /// <summary> The cells both hold; null when they do not overlap. </summary>
        public CellRange Intersect(CellRange other)
        {
            if (other == null) return null;
            int left = System.Math.Max(LeftColumnIndex, other.LeftColumnIndex), top = System.Math.Max(TopRowIndex, other.TopRowIndex);
            int right = System.Math.Min(RightColumnIndex, other.RightColumnIndex), bottom = System.Math.Min(BottomRowIndex, other.BottomRowIndex);
            return left > right || top > bottom ? null : FromBounds(left, top, right, bottom, Worksheet);
        }

        /// <summary> The cells row by row. </summary>
        public IEnumerator<Cell> GetEnumerator()
        {
            for (int row = TopRowIndex; row <= BottomRowIndex; row++)
                for (int column = LeftColumnIndex; column <= RightColumnIndex; column++)
                    yield return (Cell)FromBounds(column, row, column, row, Worksheet, new Cell());
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    [System.Flags]
    public enum PasteSpecial
    {
        Values = 1,
        Formulas = 2,
        NumberFormats = 4,
        Borders = 8,
        Formats = 16,
        FormattingAndFormulas = Formulas | NumberFormats | Borders | Formats,
    }

    public class CustomXmlPart
    {
        public System.Xml.XmlDocument CustomXmlPartDocument { get; } = new System.Xml.XmlDocument();
    }

    public class CustomXmlPartCollection : List<CustomXmlPart>
    {
        public CustomXmlPart Add(string xml)
        {
            var part = new CustomXmlPart();
            part.CustomXmlPartDocument.LoadXml(xml);
            Add(part);
            return part;
        }
    }

    public class DocumentProperties
    {
        public Dictionary<string, object> Custom { get; } = new Dictionary<string, object>();
        public string Application { get; set; }
        public string Author { get; set; }
        public string Company { get; set; }
        public string Subject { get; set; }
        public string Version { get; set; }
    }
}
