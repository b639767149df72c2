// Stand-in for DevExpress.Data (DevExpress.Spreadsheet), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing; the workbook reading of the table import is in Part053SpreadsheetImport.cs.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Spreadsheet
{
    public partial class AverageConditionalFormatting : ConditionalFormatting
    {
        public global::DevExpress.Spreadsheet.IWorkbook Formatting { get; set; }
    }
    public partial class Border
    {
        public System.Drawing.Color Color { get; set; }
        public BorderLineStyle LineStyle { get; set; }
    }
    public enum BorderLineStyle { None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair, MediumDashed, DashDot, MediumDashDot, DashDotDot, MediumDashDotDot, SlantDashDot }
    public enum DiagonalBorderType { None, Up, Down, UpAndDown }
    public partial class Borders
    {
        public Border BottomBorder { get; set; }
        public System.Drawing.Color DiagonalBorderColor { get; set; }
        public BorderLineStyle DiagonalBorderLineStyle { get; set; }
        public DiagonalBorderType DiagonalBorderType { get; set; }
        public Border InsideHorizontalBorders { get; set; }
        public Border InsideVerticalBorders { get; set; }
        public Border LeftBorder { get; set; }
        public Border RightBorder { get; set; }
        public Border TopBorder { get; set; }
    }
    public partial class Cell : CellRange
    {
        public dynamic BeginUpdateFormatting() {  return default; }
        public void Calculate() { }
        public void CopyFrom(global::DevExpress.Spreadsheet.CellRange p0, object p1) { }
        public dynamic CurrentRegion { get; set; }
        public dynamic DisplayText { get; set; }
        public void EndUpdateFormatting(object p0) { }
        public void SetValueFromText(string p0) { }
        public CellValue Value { get; set; }
    }
    public partial class CellRange : Formatting
    {
        public int BottomRowIndex { get; set; }
        public int ColumnCount { get; set; }
        public string Formula { get; set; }
        public dynamic GetMergedRanges() {  return default; }
        public dynamic GetReferenceA1() => ReferenceA1(ReferenceElement.None);
        public dynamic GetReferenceA1(object p0) => ReferenceA1(p0 is ReferenceElement options ? options : ReferenceElement.None);
        public bool IsIntersecting(global::DevExpress.Spreadsheet.CellRange p0) {  return default; }
        public bool Contains(global::DevExpress.Spreadsheet.CellRange range) {  return default; }
        public bool IsMerged { get; set; }
        public int LeftColumnIndex { get; set; }
        public dynamic Precedents { get; set; }
        public int RightColumnIndex { get; set; }
        public int RowCount { get; set; }
        public int TopRowIndex { get; set; }
        public dynamic Worksheet { get; set; }
    }
    public partial class ColorScale2ConditionalFormatting : ConditionalFormatting
    {
    }
    public partial class ColorScale3ConditionalFormatting : ColorScale2ConditionalFormatting
    {
    }
    public partial class ConditionalFormatting
    {
    }
    public partial class DataBarConditionalFormatting : ConditionalFormatting
    {
        public System.Drawing.Color AxisColor { get; set; }
        public System.Drawing.Color BorderColor { get; set; }
        public System.Drawing.Color Color { get; set; }
        public System.Drawing.Color NegativeBarBorderColor { get; set; }
        public System.Drawing.Color NegativeBarColor { get; set; }
    }
    public enum DocumentFormat { Csv, OpenXml, Text, Undefined, Xls, Xlsb, Xlsm, Xlsx, Xlt, Xltm, Xltx, XmlSpreadsheet2003 }
    public partial class ExpressionConditionalFormatting : ConditionalFormatting
    {
        public global::DevExpress.Spreadsheet.IWorkbook Formatting { get; set; }
    }
    public partial class Fill
    {
        public System.Drawing.Color BackgroundColor { get; set; }
        public System.Drawing.Color PatternColor { get; set; }
    }
    public partial class FormControl : Shape
    {
    }
    public partial class Formatting
    {
        public global::DevExpress.Spreadsheet.IWorkbook Borders { get; set; }
        public global::DevExpress.Spreadsheet.IWorkbook Fill { get; set; }
        public dynamic Flags { get; set; }
        public global::DevExpress.Spreadsheet.IWorkbook Font { get; set; }
    }
    public partial class FormulaExpressionConditionalFormatting : ConditionalFormatting
    {
        public global::DevExpress.Spreadsheet.IWorkbook Formatting { get; set; }
    }
    public partial interface IWorkbook
    {
        object BackgroundColor { get; set; }
        void BeginUpdate();
        bool BuiltIn { get; set; }
        void CalculateFull();
        object Color { get; set; }
        global::System.Collections.Generic.IList<System.Drawing.Color> ColorPalette { get; }
        global::DevExpress.Spreadsheet.CustomXmlPartCollection CustomXmlParts { get; }
        global::DevExpress.Spreadsheet.DocumentProperties DocumentProperties { get; }
        global::DevExpress.Spreadsheet.DocumentSettings DocumentSettings { get; set; }
        void EndUpdate();
        void LoadDocument(global::System.IO.Stream p0, object p1);
        void LoadDocument(object p0);
        bool Modified { get; set; }
        string Name { get; set; }
        global::DevExpress.Spreadsheet.IRangeProvider Range { get; }
        void SaveDocument(global::System.IO.Stream p0, object p1);
        void SaveDocument(string p0);
        void SaveDocument(global::System.IO.MemoryStream p0, object p1);
        global::DevExpress.Spreadsheet.SheetCollection Sheets { get; }
        global::System.Collections.Generic.IList<Style> Styles { get; }
        global::DevExpress.Spreadsheet.IWorkbook Theme { get; set; }
        global::DevExpress.Spreadsheet.WorksheetCollection Worksheets { get; set; }
        global::DevExpress.Spreadsheet.FormulaEngine FormulaEngine { get; }
    }
    public partial class IconSetConditionalFormatting : ConditionalFormatting
    {
    }
    public partial class Picture
    {
        public System.Drawing.Color BorderColor { get; set; }
        public global::DevExpress.Spreadsheet.IWorkbook Fill { get; set; }
        public dynamic Image { get; set; }
    }
    public partial class RangeConditionalFormatting : ConditionalFormatting
    {
        public global::DevExpress.Spreadsheet.IWorkbook Formatting { get; set; }
    }
    public partial class RankConditionalFormatting : ConditionalFormatting
    {
        public global::DevExpress.Spreadsheet.IWorkbook Formatting { get; set; }
    }
    public partial class ShapeFormatBase
    {
        public global::DevExpress.Spreadsheet.Drawings.ShapeFill Fill { get; set; }
        public global::DevExpress.Spreadsheet.Drawings.ShapeOutline Outline { get; set; }
    }
    public partial class Shape : ShapeFormatBase
    {
        public ShapeText ShapeText { get; set; }
    }
    public partial class GradientStopCollection : global::System.Collections.ObjectModel.Collection<GradientStop>
    {
    }
    public partial class GradientStop
    {
        public System.Drawing.Color Color { get; set; }
        public double Position { get; set; }
    }
    public partial class ShapeText
    {
        public ShapeTextRange Characters() {  return default; }
    }
    public partial class ShapeTextRange : ShapeFormatBase
    {
        public SpreadsheetFont Font { get; set; }
    }
    public partial class SpecialConditionalFormatting : ConditionalFormatting
    {
        public global::DevExpress.Spreadsheet.IWorkbook Formatting { get; set; }
    }
    public partial class SpreadsheetFont
    {
        public System.Drawing.Color Color { get; set; }
    }
    public partial class Style : Formatting
    {
    }
    public partial class Table
    {
        public global::DevExpress.Spreadsheet.IWorkbook DataRange { get; set; }
        public global::DevExpress.Spreadsheet.IWorkbook HeaderRowRange { get; set; }
        public global::DevExpress.Spreadsheet.IWorkbook Range { get; set; }
        public global::DevExpress.Spreadsheet.IWorkbook Style { get; set; }
        public global::DevExpress.Spreadsheet.IWorkbook TotalRowRange { get; set; }
    }
    public partial class TableStyle : object
    {
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public dynamic TableStyleElements { get; set; }
    }
    public enum TableStyleElementType {  }
    public partial class TextConditionalFormatting : ConditionalFormatting
    {
        public global::DevExpress.Spreadsheet.IWorkbook Formatting { get; set; }
    }
    public partial class ThemeColorScheme
    {
        public System.Drawing.Color Accent1 { get; set; }
        public System.Drawing.Color Accent2 { get; set; }
        public System.Drawing.Color Accent3 { get; set; }
        public System.Drawing.Color Accent4 { get; set; }
        public System.Drawing.Color Accent5 { get; set; }
        public System.Drawing.Color Accent6 { get; set; }
        public System.Drawing.Color Dark1 { get; set; }
        public System.Drawing.Color Dark2 { get; set; }
        public System.Drawing.Color FollowedHyperlink { get; set; }
        public System.Drawing.Color Hyperlink { get; set; }
        public System.Drawing.Color Light1 { get; set; }
        public System.Drawing.Color Light2 { get; set; }
    }
    public partial class TimePeriodConditionalFormatting : ConditionalFormatting
    {
        public global::DevExpress.Spreadsheet.IWorkbook Formatting { get; set; }
    }
    public partial class Workbook
    {
        public Workbook() { }
        public Workbook(global::System.IO.Stream p0, object p1) { }
        public dynamic FormulaEngine { get; set; }
        public void LoadDocument(global::System.IO.MemoryStream p0, object p1) => Load(p0);
        public void LoadDocument(global::System.IO.FileStream p0, object p1) => Load(p0);
        public void LoadDocument(object p0) { }
        public void LoadDocument(global::System.IO.Stream p0, object p1) => Load(p0);
        public global::DevExpress.Spreadsheet.WorksheetCollection Worksheets { get; set; } = new global::DevExpress.Spreadsheet.WorksheetCollection();
    }
    public partial class WorkbookTheme
    {
        public global::DevExpress.Spreadsheet.ThemeColorScheme GetColors() {  return default; }
        public void SetColors(global::DevExpress.Spreadsheet.ThemeColorScheme p0) { }
    }
    public partial class Worksheet
    {
        public dynamic Cells { get; set; }
        public dynamic ConditionalFormattings { get; set; }
        public dynamic FormControls { get; set; }
        public dynamic GetCellValue(int p0, int p1) {  return default; }
        public global::DevExpress.Spreadsheet.IWorkbook GetDataRange() {  return default; }
        public dynamic GetExistingCells() {  return default; }
        public global::DevExpress.Spreadsheet.IWorkbook GetPrintableRange() {  return default; }
        public int Index { get; set; }
        public string Name { get; set; }
        public dynamic Pictures { get; set; }
        public dynamic Range { get; set; }
        public dynamic Rows { get; set; }
        public void ScrollTo(int p0, int p1) { }
        public void ScrollTo(global::DevExpress.Spreadsheet.CellRange range) { }
        public global::DevExpress.Spreadsheet.CellRange this[string reference] => global::DevExpress.Spreadsheet.RangeProvider.ParseReference(reference, this);
        public dynamic Shapes { get; set; }
        public dynamic Tables { get; set; }
    }
    public partial class WorksheetCollection : global::System.Collections.Generic.IEnumerable<global::DevExpress.Spreadsheet.Worksheet>
    {
        readonly global::System.Collections.Generic.List<global::DevExpress.Spreadsheet.Worksheet> sheets = new global::System.Collections.Generic.List<global::DevExpress.Spreadsheet.Worksheet>();
        public global::DevExpress.Spreadsheet.Worksheet this[int index] => sheets[index];
        public global::DevExpress.Spreadsheet.Worksheet this[string name] => sheets.Find(x => x.Name == name);
        public global::System.Collections.Generic.IEnumerator<global::DevExpress.Spreadsheet.Worksheet> GetEnumerator() => sheets.GetEnumerator();
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() => sheets.GetEnumerator();
        public global::DevExpress.Spreadsheet.Worksheet ActiveWorksheet { get; set; }
    }
}

namespace DevExpress.Spreadsheet
{
    /// <summary>Evaluates formulas against a workbook.</summary>
    public partial class FormulaEngine
    {
        public CellValue Evaluate(string formula) { return default; }
    }
    public partial class CellValue
    {
        public bool BooleanValue { get; set; }
    }
}

namespace DevExpress.Spreadsheet
{
    public partial class Workbook : IWorkbook, global::System.IDisposable
    {
        public void Dispose() { }
        object IWorkbook.BackgroundColor { get => default; set { } }
        void IWorkbook.BeginUpdate() { }
        bool IWorkbook.BuiltIn { get => default; set { } }
        void IWorkbook.CalculateFull() { }
        object IWorkbook.Color { get => default; set { } }
        global::System.Collections.Generic.IList<System.Drawing.Color> IWorkbook.ColorPalette => default;
        global::DevExpress.Spreadsheet.CustomXmlPartCollection IWorkbook.CustomXmlParts { get; } = new global::DevExpress.Spreadsheet.CustomXmlPartCollection();
        global::DevExpress.Spreadsheet.DocumentProperties IWorkbook.DocumentProperties { get; } = new global::DevExpress.Spreadsheet.DocumentProperties();
        private global::DevExpress.Spreadsheet.DocumentSettings documentSettings = new global::DevExpress.Spreadsheet.DocumentSettings();
        global::DevExpress.Spreadsheet.DocumentSettings IWorkbook.DocumentSettings { get => documentSettings; set => documentSettings = value; }
        void IWorkbook.EndUpdate() { }
        void IWorkbook.LoadDocument(global::System.IO.Stream p0, object p1) { }
        void IWorkbook.LoadDocument(object p0) => LoadDocument(p0);
        private bool modified;
        bool IWorkbook.Modified { get => modified; set => modified = value; }
        string IWorkbook.Name { get => default; set { } }
        global::DevExpress.Spreadsheet.IRangeProvider IWorkbook.Range => new global::DevExpress.Spreadsheet.RangeProvider(this);
        void IWorkbook.SaveDocument(global::System.IO.Stream p0, object p1) { }
        void IWorkbook.SaveDocument(string p0) { }
        void IWorkbook.SaveDocument(global::System.IO.MemoryStream p0, object p1) { }
        private readonly global::DevExpress.Spreadsheet.SheetCollection sheetCollection = new global::DevExpress.Spreadsheet.SheetCollection();
        global::DevExpress.Spreadsheet.SheetCollection IWorkbook.Sheets => sheetCollection;
        global::System.Collections.Generic.IList<Style> IWorkbook.Styles => default;
        global::DevExpress.Spreadsheet.IWorkbook IWorkbook.Theme { get => default; set { } }
        global::DevExpress.Spreadsheet.WorksheetCollection IWorkbook.Worksheets { get => Worksheets; set => Worksheets = value; }
        global::DevExpress.Spreadsheet.FormulaEngine IWorkbook.FormulaEngine => FormulaEngine;
    }
}

namespace DevExpress.Spreadsheet
{
    public enum SpreadsheetHorizontalAlignment { General, Left, Center, Right, Fill, Justify, CenterContinuous, Distributed }
    public enum SpreadsheetVerticalAlignment { Top, Center, Bottom, Justify, Distributed }
    public partial class SheetCollection : global::System.Collections.Generic.List<object>
    {
        public global::DevExpress.Spreadsheet.Worksheet ActiveSheet { get; set; }
    }
    public partial class DocumentSettings
    {
        public global::DevExpress.Spreadsheet.CalculationOptions Calculation { get; } = new global::DevExpress.Spreadsheet.CalculationOptions();
    }
    public partial class CalculationOptions
    {
        public global::DevExpress.Spreadsheet.CalculationMode Mode { get; set; }
        public bool FullCalculationOnLoad { get; set; }
        public bool EnableMultiThreading { get; set; }
    }
    public enum CalculationMode { Automatic, AutomaticExceptTables, Manual }
    public enum CalculationEngineType { ChainBased, Recursive }
}
