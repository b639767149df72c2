// Stand-in for DevExpress.Data (DevExpress.XtraRichEdit.API.Native), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.XtraRichEdit.API.Native
{
    public partial class CharacterProperties : CharacterPropertiesBase
    {
    }
    public partial class CharacterPropertiesBase
    {
        public System.Drawing.Color? BackColor { get; set; }
        public System.Drawing.Color? ForeColor { get; set; }
        public System.Drawing.Color? HighlightColor { get; set; }
        public System.Drawing.Color? UnderlineColor { get; set; }
        public string FontName { get; set; }
        public float? FontSize { get; set; }
        public bool? Bold { get; set; }
        public bool? Italic { get; set; }
        public DevExpress.XtraRichEdit.API.Native.UnderlineType? Underline { get; set; }
    }
    public partial class CharacterStyle : CharacterPropertiesBase
    {
    }
    public partial class CharacterStyleCollection : System.Collections.Generic.List<DevExpress.XtraRichEdit.API.Native.CharacterStyle>
    {
    }
    public partial class Document : SubDocument
    {
        public Document(global::System.IO.Stream p0) { }
        public Document(object p0) { }
        public Document(global::System.IO.MemoryStream p0) { }
        public Document() { }
        public void AppendRtfText(string p0) { }
        public void AppendText(string p0) { }
        public void ApplySyntaxHighlight(global::System.Collections.Generic.List<global::DevExpress.XtraRichEdit.API.Native.SyntaxHighlightToken> p0) { }
        public void BeginUpdate() { }
        public dynamic BeginUpdateCharacters(object p0) {  return default; }
        public global::DevExpress.XtraRichEdit.API.Native.CharacterProperties BeginUpdateCharacters(int start, int length) {  return default; }
        public dynamic BeginUpdateCharacters(global::DevExpress.XtraRichEdit.API.Native.DocumentRange p0) {  return default; }
        public global::DevExpress.XtraRichEdit.API.Native.ParagraphProperties BeginUpdateParagraphs(object p0) {  return default; }
        public dynamic CharacterStyles { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.DocumentPosition CreatePosition(int p0) {  return default; }
        public dynamic CreateRange(object p0, object p1) {  return default; }
        public global::DevExpress.XtraRichEdit.API.Native.DocumentRange CreateRange(int p0, int p1) {  return default; }
        public dynamic DefaultCharacterProperties { get; set; }
        public dynamic DefaultParagraphProperties { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.Document DefaultTableProperties { get; set; }
        public void EndUpdate() { }
        public void EndUpdateCharacters(global::DevExpress.XtraRichEdit.API.Native.CharacterProperties p0) { }
        public void EndUpdateCharacters(object p0) { }
        public void EndUpdateParagraphs(global::DevExpress.XtraRichEdit.API.Native.ParagraphProperties p0) { }
        public dynamic FindAll(global::System.Text.RegularExpressions.Regex p0) {  return default; }
        public global::DevExpress.XtraRichEdit.API.Native.DocumentRange[] FindAll(global::System.Text.RegularExpressions.Regex p0, global::DevExpress.XtraRichEdit.API.Native.DocumentRange p1) => [];
        public string GetHtmlText(dynamic p0, object p1, global::DevExpress.XtraRichEdit.Export.HtmlDocumentExporterOptions p2) {  return default; }
        public global::System.ReadOnlySpan<char> GetRtfText(object p0) {  return default; }
        public dynamic GetText(object p0) {  return default; }
        public string HtmlText { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.Document Images { get; set; }
        public void InsertHtmlText(object p0, string p1) { }
        public void InsertHtmlText(object p0, object p1) { }
        public void InsertText(object p0, string p1) { }
        public int Length { get; set; }
        public dynamic ParagraphStyles { get; set; }
        public dynamic Paragraphs { get; set; }
        public string RtfText { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.DocumentRange Selection { get; set; }
        public dynamic Selections { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.ShapeCollection Shapes { get; set; } = new();
        public global::DevExpress.XtraRichEdit.API.Native.Document TableStyles { get; set; }
        public string Text { get; set; }
        public dynamic Theme { get; set; }
        public string WordMLText { get; set; }
    }
    public partial class DocumentBookmarkEnd : DocumentElementBase
    {
    }
    public partial class DocumentBookmarkStart : DocumentElementBase
    {
    }
    public partial class DocumentCheckBox : DocumentElementBase
    {
        public int Position { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.ReadOnlyTextProperties TextProperties { get; set; }
    }
    public partial class DocumentCommentEnd : DocumentElementBase
    {
    }
    public partial class DocumentCommentStart : DocumentElementBase
    {
    }
    public partial class DocumentElementBase
    {
    }
    public partial class DocumentEndnoteCustomMark : DocumentText
    {
    }
    public partial class DocumentEndnoteEmptyReference : DocumentElementBase
    {
        public int Position { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.ReadOnlyTextProperties TextProperties { get; set; }
    }
    public partial class DocumentEndnoteReference : DocumentElementBase
    {
        public int Position { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.ReadOnlyTextProperties TextProperties { get; set; }
    }
    public partial class DocumentFieldCodeEnd : DocumentElementBase
    {
    }
    public partial class DocumentFieldCodeStart : DocumentElementBase
    {
    }
    public partial class DocumentFieldResultEnd : DocumentElementBase
    {
    }
    public partial class DocumentFootnoteCustomMark : DocumentText
    {
    }
    public partial class DocumentFootnoteEmptyReference : DocumentElementBase
    {
        public int Position { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.ReadOnlyTextProperties TextProperties { get; set; }
    }
    public partial class DocumentFootnoteReference : DocumentElementBase
    {
        public int Position { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.ReadOnlyTextProperties TextProperties { get; set; }
    }
    public partial class DocumentHyperlinkEnd : DocumentElementBase
    {
    }
    public partial class DocumentHyperlinkStart : DocumentElementBase
    {
    }
    public partial class DocumentImage
    {
        public dynamic Image { get; set; }
    }
    public partial class DocumentImageCollection : System.Collections.Generic.List<DevExpress.XtraRichEdit.API.Native.DocumentImage>
    {
    }
    public partial class DocumentInlinePicture : DocumentElementBase
    {
    }
    public partial class DocumentIterator
    {
        public DocumentIterator(object p0, bool p1) { }
        public DocumentIterator() { }
        public dynamic Current { get; set; }
        public bool MoveNext() {  return default; }
    }
    public partial class DocumentParagraphEnd : DocumentText
    {
    }
    public partial class DocumentParagraphStart : DocumentElementBase
    {
        public global::DevExpress.XtraRichEdit.API.Native.ReadOnlyParagraphProperties ParagraphProperties { get; set; }
        public int Position { get; set; }
    }
    public partial class DocumentPicture : DocumentElementBase
    {
    }
    public partial class DocumentPosition
    {
        public dynamic ToInt() {  return default; }
    }
    public partial class DocumentRange
    {
        public global::DevExpress.XtraRichEdit.API.Native.SubDocument BeginUpdateDocument() {  return default; }
        public dynamic End { get; set; }
        public void EndUpdateDocument(global::DevExpress.XtraRichEdit.API.Native.SubDocument p0) { }
        public int Length { get; set; }
        public dynamic Start { get; set; }
    }
    public partial class DocumentRangePermissionEnd : DocumentElementBase
    {
    }
    public partial class DocumentRangePermissionStart : DocumentElementBase
    {
    }
    public partial class DocumentSectionEnd : DocumentText
    {
    }
    public partial class DocumentSectionStart : DocumentElementBase
    {
    }
    public partial class DocumentTableCellBorder : DocumentElementBase
    {
        public int Position { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.ReadOnlyParagraphProperties TableCellBorderProperties { get; set; }
    }
    public partial class DocumentText : DocumentElementBase
    {
        public int Length { get; set; }
        public int Position { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.ReadOnlyTextProperties TextProperties { get; set; }
    }
    public partial class DocumentTextBox : DocumentElementBase
    {
    }
    public partial class DocumentVisitorBase
    {
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentText text) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentSectionEnd sectionEnd) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentTextBox item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentPicture item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentHyperlinkStart item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentHyperlinkEnd item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentRangePermissionStart item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentRangePermissionEnd item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentSectionStart item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentCommentEnd item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentFieldCodeStart item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentFieldCodeEnd item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentFieldResultEnd item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentBookmarkStart item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentBookmarkEnd item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentCommentStart item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentInlinePicture item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentParagraphStart item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentParagraphEnd item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentTableCellBorder item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentEndnoteCustomMark item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentEndnoteEmptyReference item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentFootnoteCustomMark item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentCheckBox item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentFootnoteReference item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentEndnoteReference item) { }
        public virtual void Visit(global::DevExpress.XtraRichEdit.API.Native.DocumentFootnoteEmptyReference item) { }
    }
    public partial class Field
    {
        public dynamic Range { get; set; }
    }
    public enum FillType { Gradient, Pattern, Solid }
    public partial class GradientStop
    {
        public GradientStop(float position, global::System.Drawing.Color color) { Position = position; Color = color; }
        public GradientStop() { }
        public float Position { get; set; }
        public global::System.Drawing.Color Color { get; set; }
    }
    public enum GradientType { Linear, Radial, Rectangular, Path }
    public enum PatternType { Percent5, Percent10, Percent20, Horizontal, Vertical, Cross }
    public partial class GradientFillFormat
    {
        public GradientType GradientType { get; set; }
        public global::System.Collections.Generic.IList<GradientStop> GradientStops { get; set; }
    }
    public partial class PatternFillFormat
    {
        public PatternType Pattern { get; set; }
        public global::System.Drawing.Color ForegroundColor { get; set; }
        public global::System.Drawing.Color BackgroundColor { get; set; }
    }
    public partial class SolidFillFormat
    {
        public global::System.Drawing.Color Color { get; set; }
    }
    public partial interface IDocumentTheme
    {
    }
    public partial class LineFillFormat
    {
        public FillType FillType { get; set; }
        public GradientFillFormat GradientFill { get; set; }
        public PatternFillFormat PatternFill { get; set; }
        public void SetGradientFill(GradientType p0, GradientStop[] p1) { }
        public void SetPatternFill(PatternType p0, global::System.Drawing.Color p1, global::System.Drawing.Color p2) { }
        public void SetSolidFill(global::System.Drawing.Color p0) { }
        public SolidFillFormat SolidFill { get; set; }
    }
    public partial class Paragraph
    {
        public System.Drawing.Color BackColor { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.DocumentRange Range { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.Document Style { get; set; }
    }
    public enum ParagraphAlignment { Center, Justify, Left, Right }
    public partial class ParagraphCollection : System.Collections.Generic.List<DevExpress.XtraRichEdit.API.Native.Paragraph>
    {
    }
    public partial class ParagraphProperties : ParagraphPropertiesBase
    {
    }
    public partial class ParagraphPropertiesBase : CharacterPropertiesBase
    {
        public global::DevExpress.XtraRichEdit.API.Native.ParagraphAlignment? Alignment { get; set; }
    }
    public partial class ParagraphStyle : ParagraphPropertiesBase
    {
    }
    public partial class ParagraphStyleCollection : System.Collections.Generic.List<DevExpress.XtraRichEdit.API.Native.ParagraphStyle>
    {
    }
    public partial class ReadOnlyParagraphCollection : System.Collections.Generic.List<DevExpress.XtraRichEdit.API.Native.Paragraph>
    {
    }
    public partial class ReadOnlyParagraphProperties
    {
        public System.Drawing.Color BackColor { get; set; }
    }
    public partial class ReadOnlyTableCellBorderProperties
    {
    }
    public partial class ReadOnlyTextProperties
    {
        public System.Drawing.Color BackColor { get; set; }
        public System.Drawing.Color ForeColor { get; set; }
        public System.Drawing.Color HighlightColor { get; set; }
        public System.Drawing.Color UnderlineColor { get; set; }
    }
    public partial class Section
    {
        public global::DevExpress.XtraRichEdit.API.Native.Document Paragraphs { get; set; }
    }
    public partial class SectionCollection : System.Collections.Generic.List<DevExpress.XtraRichEdit.API.Native.Section>
    {
    }
    public partial class Shape
    {
        public global::DevExpress.XtraRichEdit.API.Native.ShapeFill Fill { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.ShapeLine Line { get; set; }
    }
    public partial class ShapeCollection : System.Collections.Generic.List<DevExpress.XtraRichEdit.API.Native.Shape>
    {
    }
    public partial class ShapeFill
    {
        public System.Drawing.Color Color { get; set; }
        public FillType FillType { get; set; }
        public GradientFillFormat GradientFill { get; set; }
        public PatternFillFormat PatternFill { get; set; }
        public void SetGradientFill(GradientType p0, GradientStop[] p1) { }
        public void SetPatternFill(PatternType p0, global::System.Drawing.Color p1, global::System.Drawing.Color p2) { }
        public void SetSolidFill(global::System.Drawing.Color p0) { }
        public SolidFillFormat SolidFill { get; set; }
    }
    public partial class ShapeLine
    {
        public System.Drawing.Color Color { get; set; }
        public global::DevExpress.XtraRichEdit.API.Native.LineFillFormat Fill { get; set; }
    }
    public partial class SubDocument
    {
        public global::DevExpress.XtraRichEdit.API.Native.CharacterProperties BeginUpdateCharacters(global::DevExpress.XtraRichEdit.API.Native.DocumentRange p0) {  return default; }
        public global::System.Collections.Generic.List<global::DevExpress.XtraRichEdit.API.Native.ContentControlBase> ContentControls { get; set; } = new();
        public object CreatePosition(dynamic p0) {  return default; }
        public void EndUpdateCharacters(global::DevExpress.XtraRichEdit.API.Native.CharacterProperties p0) { }
        public global::System.Collections.Generic.List<global::DevExpress.XtraRichEdit.API.Native.Field> Fields { get; set; } = new();
        public global::System.Collections.Generic.List<global::DevExpress.XtraRichEdit.API.Native.FormField> FormFields { get; set; } = new();
        public dynamic GetHtmlText(dynamic p0, object p1, global::DevExpress.XtraRichEdit.Export.HtmlDocumentExporterOptions p2) {  return default; }
        public string GetText(global::DevExpress.XtraRichEdit.API.Native.DocumentRange p0) {  return default; }
        public string GetText(object p0) {  return default; }
        public void InsertSingleLineText(object p0, string p1) { }
        public void Replace(global::DevExpress.XtraRichEdit.API.Native.DocumentRange range, string text) { }
        public dynamic Range { get; set; }
        public dynamic Paragraphs { get; set; }
    }
    public partial class SyntaxHighlightProperties
    {
        public SyntaxHighlightProperties() { }
        public System.Drawing.Color ForeColor { get; set; }
    }
    public partial class SyntaxHighlightToken
    {
        public SyntaxHighlightToken(int p0, int p1, object p2) { }
        public SyntaxHighlightToken() { }
        public int End { get; set; }
        public int Start { get; set; }
    }
    public partial class TableCellPropertiesBase : ParagraphPropertiesBase
    {
        public System.Drawing.Color? CellBackgroundColor { get; set; }
    }
    public partial class TablePropertiesBase : TableCellPropertiesBase
    {
        public System.Drawing.Color? TableBackgroundColor { get; set; }
    }
    public partial class TableStyle : TablePropertiesBase
    {
    }
    public partial class TableStyleCollection : System.Collections.Generic.List<DevExpress.XtraRichEdit.API.Native.TableStyle>
    {
    }
    public enum UnderlineType { None, Single }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public partial class Document
    {
        public DocumentPosition CaretPosition { get; set; }
        public void Replace(object range, string text) { }
        public bool IsDocumentProtected { get; set; }
        public void UpdateAllFields() { }
        public void UnlinkAllFields() { }
        public void SaveDocument(global::System.IO.Stream stream, global::DevExpress.XtraRichEdit.DocumentFormat format) { }
    }
}
