// Stand-in for Aspose.Cells' workbook model (Workbook, Worksheet, Cells, Cell, find options, file formats). The
// workbook is held and saved by ClosedXML; formats other than xlsx/xlsm/xltx/xltm are not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum SaveFormat
    {
        Unknown, CSV, Xlsx, Xlsm, Xltx, Xltm, Xlsb, SpreadsheetML, TabDelimited, Html, MHtml, Ods, Excel97To2003, Xlt, Pdf, Xps,
        Tiff, Svg, Dif, Numbers, Markdown, Json, Xml, Ots, Docx, Pptx, Fods, Epub, Azw3, Auto, Xlam, Xhtml, Tsv, Png, Pcl, Jpg, Gif, Emf, Dbf, Csv = CSV,
    }

    public enum LoadFormat { Unknown, Auto, CSV, Xlsx, Xlsm, Xltx, Xltm, Xlsb, SpreadsheetML, TabDelimited, Html, MHtml, Ods, Excel97To2003, Numbers }

    public enum FileFormatType
    {
        Unknown, CSV, Xlsx, Xlsm, Xltx, Xltm, Xlsb, SpreadsheetML, TabDelimited, Html, MHtml, Ods, Excel97To2003, Excel95, Xlt,
        Ooxml, Pdf, Numbers, Docx, Pptx,
    }

    public class FileFormatInfo
    {
        internal FileFormatInfo(FileFormatType type, LoadFormat loadFormat)
        {
            FileFormatType = type;
            LoadFormat = loadFormat;
        }

        public FileFormatType FileFormatType { get; }

        public LoadFormat LoadFormat { get; }

        /// <summary>
        /// Always false in this stub, whereas Aspose.Cells reports whether the detected file is
        /// encrypted.
        /// </summary>
        public bool IsEncrypted => false;
    }

    public static class FileFormatUtil
    {
        /// <summary>Reads the leading bytes (zip = Office Open XML, D0CF = Excel 97-2003) and rewinds the stream.</summary>
        public static FileFormatInfo DetectFileFormat(Stream stream)
        {
            // This stub recognizes only Office Open XML spreadsheet packages and files starting
            // with D0 CF. Any such compound file is reported as Excel97To2003, and every other
            // input, including CSV and ODS, is reported as Unknown, whereas Aspose.Cells detects
            // those formats.
            var start = stream.Position;
            var head = new byte[4];
            var read = stream.Read(head, 0, 4);
            stream.Position = start;
            if (read == 4 && head[0] == 0x50 && head[1] == 0x4B)
            {
                try
                {
                    using var copy = new MemoryStream();
                    stream.CopyTo(copy);
                    stream.Position = start;
                    copy.Position = 0;
                    using var package = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(copy, false);
                    var type = package.DocumentType switch
                    {
                        DocumentFormat.OpenXml.SpreadsheetDocumentType.MacroEnabledWorkbook => FileFormatType.Xlsm,
                        DocumentFormat.OpenXml.SpreadsheetDocumentType.Template => FileFormatType.Xltx,
                        DocumentFormat.OpenXml.SpreadsheetDocumentType.MacroEnabledTemplate => FileFormatType.Xltm,
                        _ => FileFormatType.Xlsx,
                    };
                    return new FileFormatInfo(type, type switch
                    {
                        FileFormatType.Xlsm => LoadFormat.Xlsm,
                        FileFormatType.Xltx => LoadFormat.Xltx,
                        FileFormatType.Xltm => LoadFormat.Xltm,
                        _ => LoadFormat.Xlsx,
                    });
                }
                catch (Exception)
                {
                    stream.Position = start;
                    return new FileFormatInfo(FileFormatType.Unknown, LoadFormat.Unknown);
                }
            }
            if (read == 4 && head[0] == 0xD0 && head[1] == 0xCF)
                return new FileFormatInfo(FileFormatType.Excel97To2003, LoadFormat.Excel97To2003);
            return new FileFormatInfo(FileFormatType.Unknown, LoadFormat.Unknown);
        }

        public static SaveFormat LoadFormatToSaveFormat(LoadFormat loadFormat) => loadFormat switch
        {
            LoadFormat.CSV => SaveFormat.CSV,
            LoadFormat.Xlsx => SaveFormat.Xlsx,
            LoadFormat.Xlsm => SaveFormat.Xlsm,
            LoadFormat.Xltx => SaveFormat.Xltx,
            LoadFormat.Xltm => SaveFormat.Xltm,
            LoadFormat.Xlsb => SaveFormat.Xlsb,
            LoadFormat.SpreadsheetML => SaveFormat.SpreadsheetML,
            LoadFormat.TabDelimited => SaveFormat.TabDelimited,
            LoadFormat.Html => SaveFormat.Html,
            LoadFormat.MHtml => SaveFormat.MHtml,
            LoadFormat.Ods => SaveFormat.Ods,
            LoadFormat.Excel97To2003 => SaveFormat.Excel97To2003,
            LoadFormat.Numbers => SaveFormat.Numbers,
            _ => SaveFormat.Unknown,
        };

        private static readonly Dictionary<SaveFormat, string> Extensions = new()
        {
            [SaveFormat.CSV] = ".csv", [SaveFormat.Xlsx] = ".xlsx", [SaveFormat.Xlsm] = ".xlsm", [SaveFormat.Xltx] = ".xltx",
            [SaveFormat.Xltm] = ".xltm", [SaveFormat.Xlsb] = ".xlsb", [SaveFormat.SpreadsheetML] = ".xml",
            [SaveFormat.TabDelimited] = ".txt", [SaveFormat.Html] = ".html", [SaveFormat.MHtml] = ".mht", [SaveFormat.Ods] = ".ods",
            [SaveFormat.Excel97To2003] = ".xls", [SaveFormat.Xlt] = ".xlt", [SaveFormat.Pdf] = ".pdf", [SaveFormat.Xps] = ".xps",
            [SaveFormat.Tiff] = ".tiff", [SaveFormat.Svg] = ".svg", [SaveFormat.Dif] = ".dif", [SaveFormat.Numbers] = ".numbers",
            [SaveFormat.Markdown] = ".md", [SaveFormat.Json] = ".json", [SaveFormat.Ots] = ".ots", [SaveFormat.Docx] = ".docx",
            [SaveFormat.Pptx] = ".pptx", [SaveFormat.Fods] = ".fods", [SaveFormat.Epub] = ".epub", [SaveFormat.Azw3] = ".azw3",
        };

        public static string SaveFormatToExtension(SaveFormat format) => Extensions.TryGetValue(format, out var ext) ? ext : "";

        public static SaveFormat ExtensionToSaveFormat(string extension)
        {
            var ext = extension.StartsWith('.') ? extension : "." + extension;
            return Extensions.FirstOrDefault(x => string.Equals(x.Value, ext, StringComparison.OrdinalIgnoreCase)).Key;
        }
    }

    public enum WarningType { Unknown, DuplicateDefinedName, FontSubstitution, IOError, InvalidAutoFilterRange, UnsupportedFileFormat }

    public class WarningInfo
    {
        public object ErrorObject { get; internal set; }

        public object CorrectedObject { get; internal set; }

        public WarningType WarningType { get; internal set; }

        public string Description { get; internal set; }
    }

    public interface IWarningCallback
    {
        void Warning(WarningInfo warningInfo);
    }

    public class LoadOptions
    {
        public IWarningCallback WarningCallback { get; set; }

        public string Password { get; set; }
    }

    public enum ExceptionType { Chart, DataType, DataValidation, ConditionalFormatting, FileFormat, Formula, InvalidData, InvalidOperator, IncorrectPassword, License, Limitation, PageSetup, PivotTable, Shape, Sparkline, SheetName, SheetType, Interrupted, IO, Permission, UnsupportedFeature, UnsupportedStream, UndisclosedInformation, FileCorrupted }

    public class SaveOptions
    {
        public SaveFormat SaveFormat { get; protected set; }
    }

    public class PdfSaveOptions : SaveOptions
    {
        public PdfSaveOptions() { SaveFormat = SaveFormat.Pdf; }
    }

    public class XpsSaveOptions : SaveOptions
    {
        public XpsSaveOptions() { SaveFormat = SaveFormat.Xps; }
    }

    public class CellsException : Exception
    {
        public CellsException(string message, Exception inner = null) : this(ExceptionType.FileFormat, message, inner) { }

        public CellsException(ExceptionType code, string message, Exception inner = null) : base(message, inner) { Code = code; }

        public ExceptionType Code { get; }
    }

    public partial class Workbook : IDisposable
    {
        internal XLWorkbook Inner;

        public Workbook()
        {
            Inner = new XLWorkbook();
            Inner.AddWorksheet("Sheet1");
        }

        private Workbook(XLWorkbook inner) { Inner = inner; }

        internal static Workbook Wrap(XLWorkbook inner) => new(inner);

        public Workbook(Stream stream) : this(stream, null) { }

        /// <summary>
        /// In this stub, loadOptions is ignored by both load constructors: neither Password nor
        /// WarningCallback is used. Aspose.Cells opens encrypted files with the password and
        /// reports load warnings through the callback.
        /// </summary>
        public Workbook(Stream stream, LoadOptions loadOptions)
        {
            try
            {
                Inner = new XLWorkbook(stream);
            }
            catch (Exception ex)
            {
                throw new CellsException("The workbook could not be read: " + ex.Message, ex);
            }
        }

        public Workbook(string file) : this(file, null) { }

        public Workbook(string file, LoadOptions loadOptions)
        {
            using var stream = File.OpenRead(file);
            try
            {
                Inner = new XLWorkbook(stream);
            }
            catch (Exception ex)
            {
                throw new CellsException("The workbook could not be read: " + ex.Message, ex);
            }
        }

        public WorksheetCollection Worksheets => new(this);

        public void Save(Stream stream, SaveFormat format)
        {
            if (format is not (SaveFormat.Xlsx or SaveFormat.Xlsm or SaveFormat.Xltx or SaveFormat.Xltm))
                throw new CellsException($"Saving as {format} is not rebuilt by the stand-in.");
            Inner.SaveAs(stream);
        }

        public void Save(string file, SaveFormat format)
        {
            using var stream = File.Create(file);
            Save(stream, format);
        }

        public void Save(Stream stream, SaveOptions options) => Save(stream, options.SaveFormat);

        public void Save(string file, SaveOptions options) => Save(file, options.SaveFormat);

        public void Save(string file) => Save(file, FileFormatUtil.ExtensionToSaveFormat(Path.GetExtension(file)));

        /// <summary>Computes the formulas of all sheets (ClosedXML's calculation engine).</summary>
        public void CalculateFormula() => Inner.RecalculateAllFormulas();

        public MemoryStream SaveToStream()
        {
            var stream = new MemoryStream();
            Inner.SaveAs(stream);
            stream.Position = 0;
            return stream;
        }

        public void Dispose() => Inner?.Dispose();
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly Workbook _workbook;

        internal WorksheetCollection(Workbook workbook) { _workbook = workbook; }

        public int Count => _workbook.Inner.Worksheets.Count;

        public Worksheet this[int index] => new(_workbook.Inner.Worksheet(index + 1));

        public Worksheet this[string name] => _workbook.Inner.TryGetWorksheet(name, out var sheet) ? new Worksheet(sheet) : null;

        /// <summary>The sheet by its code name; ClosedXML keeps no code names, so a sheet answers to its own name.</summary>
        public Worksheet GetSheetByCodeName(string codeName)
            => this.FirstOrDefault(s => string.Equals(s.Name, codeName, StringComparison.OrdinalIgnoreCase));

        public int Add(string name)
        {
            _workbook.Inner.AddWorksheet(name);
            return Count - 1;
        }

        public IEnumerator<Worksheet> GetEnumerator() => _workbook.Inner.Worksheets.Select(s => new Worksheet(s)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class Worksheet
    {
        internal readonly IXLWorksheet Inner;

        internal Worksheet(IXLWorksheet inner) { Inner = inner; }

        public string Name { get => Inner.Name; set => Inner.Name = value; }

        public int Index => Inner.Position - 1;

        public Cells Cells => new(Inner);

        /// <summary>
        /// Each call wraps the ClosedXML workbook in a new Workbook, unlike Aspose.Cells, which
        /// returns the parent workbook itself. The result is therefore a different reference, and
        /// disposing it disposes the shared XLWorkbook.
        /// </summary>
        public Workbook Workbook => Workbook.Wrap(Inner.Workbook);

        /// <summary>ClosedXML reads no drawing objects or form controls, so a sheet has no shapes here.</summary>
        public Drawing.ShapeCollection Shapes { get; } = new();

        /// <summary>ClosedXML reads no drawing shapes, so a sheet has no text boxes here.</summary>
        public Drawing.TextBoxCollection TextBoxes { get; } = new();
    }

    public enum LookAtType { Contains, StartWith, EndWith, EntireContent }

    public enum LookInType { Formulas, Values, Comments, OnlyFormulas, OriginalValues, ValuesExcludeFormulaCell }

    public class FindOptions
    {
        public bool CaseSensitive { get; set; }

        public LookAtType LookAtType { get; set; } = LookAtType.Contains;

        public LookInType LookInType { get; set; } = LookInType.Values;

        public bool RegexKey { get; set; }
    }

    public class Cells : IEnumerable<Cell>
    {
        private readonly IXLWorksheet _sheet;

        internal Cells(IXLWorksheet sheet) { _sheet = sheet; }

        public Cell this[int row, int column] => new(_sheet.Cell(row + 1, column + 1));

        public Cell this[string name] => new(_sheet.Cell(name));

        public int MaxDataRow => (_sheet.LastRowUsed()?.RowNumber() ?? 0) - 1;

        public int MaxDataColumn => (_sheet.LastColumnUsed()?.ColumnNumber() ?? 0) - 1;

        /// <summary>The next cell after <paramref name="previousCell"/> (row by row) whose text matches; null when none is left.</summary>
        /// <summary>The cells of an A1 range such as "A1:B3"; its Value is an object[rows, columns].</summary>
        public Range CreateRange(string address) => new(_sheet.Range(address));

        /// <summary>
        /// This stub ignores RegexKey and always matches the key as plain text, whereas
        /// Aspose.Cells treats the key as a regular expression when RegexKey is set.
        /// </summary>
        public Cell Find(object what, Cell previousCell, FindOptions findOptions)
        {
            var text = what?.ToString() ?? "";
            var comparison = findOptions?.CaseSensitive == true ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var after = previousCell?.Inner.Address;
            foreach (var cell in _sheet.CellsUsed(XLCellsUsedOptions.Contents).OrderBy(c => c.Address.RowNumber).ThenBy(c => c.Address.ColumnNumber))
            {
                if (after != null && (cell.Address.RowNumber < after.RowNumber
                                      || cell.Address.RowNumber == after.RowNumber && cell.Address.ColumnNumber <= after.ColumnNumber))
                    continue;
                var value = findOptions?.LookInType is LookInType.Formulas or LookInType.OnlyFormulas && cell.HasFormula
                    ? cell.FormulaA1 : cell.GetFormattedString();
                var hit = (findOptions?.LookAtType ?? LookAtType.Contains) switch
                {
                    LookAtType.StartWith => value.StartsWith(text, comparison),
                    LookAtType.EndWith => value.EndsWith(text, comparison),
                    LookAtType.EntireContent => string.Equals(value, text, comparison),
                    _ => value.Contains(text, comparison),
                };
                if (hit)
                    return new Cell(cell);
            }
            return null;
        }

        public IEnumerator<Cell> GetEnumerator() => _sheet.CellsUsed().Select(c => new Cell(c)).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class Cell
    {
        internal readonly IXLCell Inner;

        internal Cell(IXLCell inner) { Inner = inner; }

        public string Name => Inner.Address.ToString();

        public int Row => Inner.Address.RowNumber - 1;

        public int Column => Inner.Address.ColumnNumber - 1;

        public bool IsFormula => Inner.HasFormula;

        public string Formula
        {
            get => Inner.HasFormula ? "=" + Inner.FormulaA1 : null;
            set => Inner.FormulaA1 = value?.TrimStart('=');
        }

        public string StringValue => Inner.GetFormattedString();

        public object Value
        {
            // In this stub, every non-blank value is returned as a string, whereas Aspose.Cells
            // returns typed values such as double, bool or DateTime.
            get => Inner.Value.IsBlank ? null : Inner.Value.ToString();
            set => PutValue(value);
        }

        public void PutValue(object value) => Inner.Value = XLCellValue.FromObject(value);

        /// <summary>
        /// This stub ignores isConverted and always stores the text as a string. Aspose.Cells
        /// converts the text to a number or date when isConverted is true.
        /// </summary>
        public void PutValue(string value, bool isConverted) => Inner.Value = value;
    }
}

namespace Aspose.Cells
{
    public class Range
    {
        private readonly IXLRange _range;

        internal Range(IXLRange range) { _range = range; }

        public object Value
        {
            get
            {
                // In this stub, each entry holds the cell's formatted text rather than the typed
                // value Aspose.Cells would return.
                var rows = _range.RowCount();
                var columns = _range.ColumnCount();
                var values = new object[rows, columns];
                for (int r = 0; r < rows; r++)
                    for (int c = 0; c < columns; c++)
                    {
                        var cell = _range.Cell(r + 1, c + 1);
                        values[r, c] = cell.Value.IsBlank ? null : cell.GetFormattedString();
                    }
                return values;
            }
        }
    }
}

namespace Aspose.Cells.Drawing
{
    public enum MsoDrawingType { Group, Line, Rectangle, Oval, Arc, Chart, TextBox, Button, Picture, Polygon, CheckBox, RadioButton, Label, DialogBox, Spinner, ScrollBar, ListBox, GroupBox, ComboBox, Comment, OleObject, CellsDrawing, Unknown }

    public class Shape
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string InputRange { get; set; }
        public int UpperLeftRow { get; set; }
        public int UpperLeftColumn { get; set; }
        public virtual MsoDrawingType MsoDrawingType => MsoDrawingType.Unknown;
    }

    public class TextBox : Shape
    {
        public override MsoDrawingType MsoDrawingType => MsoDrawingType.TextBox;
    }

    public enum CheckValueType { UnChecked, Checked, Mixed }

    public class ComboBox : Shape
    {
        public int SelectedIndex { get; set; } = -1;

        public override MsoDrawingType MsoDrawingType => MsoDrawingType.ComboBox;
    }

    public class CheckBox : Shape
    {
        public CheckValueType CheckedValue { get; set; }

        public override MsoDrawingType MsoDrawingType => MsoDrawingType.CheckBox;
    }

    public class RadioButton : Shape
    {
        public bool IsChecked { get; set; }

        public override MsoDrawingType MsoDrawingType => MsoDrawingType.RadioButton;
    }

    public class Spinner : Shape
    {
        public int CurrentValue { get; set; }

        public override MsoDrawingType MsoDrawingType => MsoDrawingType.Spinner;
    }

    public class TextBoxCollection : List<TextBox> { }

    public class ShapeCollection : List<Shape> { }
}
