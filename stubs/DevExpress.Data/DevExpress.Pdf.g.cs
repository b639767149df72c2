// Stand-in for DevExpress.Data (DevExpress.Pdf), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Pdf
{
    public partial class PdfDocumentProcessor
    {
        public PdfDocumentProcessor() { }
        public void CloseDocument() { }
        public dynamic Document { get; set; }
        public PdfDocumentFacade DocumentFacade { get; } = new PdfDocumentFacade();
        public void LoadDocument(object p0) { }
        public void RemoveFormField(object p0) { }
        public void SaveDocument(object p0) { }
        public void SaveDocument(string p0) { }
    }
}

namespace DevExpress.Pdf
{
    public partial class PdfRectangle
    {
        public PdfRectangle(double left, double bottom, double right, double top) { Left = left; Bottom = bottom; Right = right; Top = top; }
        public double Left { get; }
        public double Bottom { get; }
        public double Right { get; }
        public double Top { get; }
    }
    public partial class PdfDocumentArea
    {
        public PdfDocumentArea(int pageNumber, PdfRectangle area) { PageNumber = pageNumber; Area = area; }
        public int PageNumber { get; }
        public PdfRectangle Area { get; }
    }
    public enum PdfFormFieldType { Text, CheckBox, RadioGroup, ComboBox, ListBox, Button, Signature }
    public enum PdfTextJustification { LeftJustified, Centered, RightJustified }
    public partial class PdfDocumentFacade
    {
        public PdfAcroFormFacade AcroForm { get; } = new PdfAcroFormFacade();
    }
    /// <summary>The form fields of a document, by full name.</summary>
    public partial class PdfAcroFormFacade
    {
        readonly global::System.Collections.Generic.Dictionary<string, PdfFormFieldFacade> fields = new global::System.Collections.Generic.Dictionary<string, PdfFormFieldFacade>();
        public PdfFormFieldFacade GetFormField(string fullName) => fields[fullName];
        public global::System.Collections.Generic.IEnumerable<PdfFormFieldFacade> GetFields() => fields.Values;
    }
    public partial class PdfWidgetFacade
    {
        public int PageNumber { get; set; }
        public PdfRectangle Rectangle { get; set; }
    }
    public abstract partial class PdfFormFieldFacade
    {
        public string FullName { get; set; }
        public abstract PdfFormFieldType Type { get; }
    }
    public abstract partial class PdfFieldFacade<TWidget> : PdfFormFieldFacade where TWidget : PdfWidgetFacade
    {
        public global::System.Collections.Generic.IList<TWidget> Widgets { get; } = new global::System.Collections.Generic.List<TWidget>();
    }
    public partial class PdfOptionsFormFieldOption
    {
        public string Value { get; set; }
        public string DisplayText { get; set; }
    }
    public partial class PdfCheckBoxFormFieldFacade : PdfFieldFacade<PdfWidgetFacade>
    {
        public bool IsChecked { get; set; }
        public override PdfFormFieldType Type => PdfFormFieldType.CheckBox;
    }
    public partial class PdfComboBoxFormFieldFacade : PdfFieldFacade<PdfWidgetFacade>
    {
        public global::System.Collections.Generic.IList<PdfOptionsFormFieldOption> Items { get; } = new global::System.Collections.Generic.List<PdfOptionsFormFieldOption>();
        public string Value { get; set; }
        public override PdfFormFieldType Type => PdfFormFieldType.ComboBox;
    }
    public partial class PdfListBoxFormFieldFacade : PdfFieldFacade<PdfWidgetFacade>
    {
        public global::System.Collections.Generic.IList<PdfOptionsFormFieldOption> Items { get; } = new global::System.Collections.Generic.List<PdfOptionsFormFieldOption>();
        public global::System.Collections.Generic.IList<string> Values { get; set; } = new global::System.Collections.Generic.List<string>();
        public override PdfFormFieldType Type => PdfFormFieldType.ListBox;
    }
    public partial class PdfRadioGroupFormFieldFacade : PdfFieldFacade<PdfWidgetFacade>
    {
        public global::System.Collections.Generic.IList<PdfOptionsFormFieldOption> Items { get; } = new global::System.Collections.Generic.List<PdfOptionsFormFieldOption>();
        public string Value { get; set; }
        public override PdfFormFieldType Type => PdfFormFieldType.RadioGroup;
    }
    public partial class PdfTextFormFieldFacade : PdfFieldFacade<PdfWidgetFacade>
    {
        public bool Multiline { get; set; }
        public bool Scrollable { get; set; }
        public PdfTextJustification TextJustification { get; set; }
        public string Value { get; set; }
        public override PdfFormFieldType Type => PdfFormFieldType.Text;
    }
    public partial class PdfButtonFormFieldFacade : PdfFieldFacade<PdfWidgetFacade>
    {
        public override PdfFormFieldType Type => PdfFormFieldType.Button;
    }
    public partial class PdfSignatureFormFieldFacade : PdfFieldFacade<PdfWidgetFacade>
    {
        public override PdfFormFieldType Type => PdfFormFieldType.Signature;
    }
}
