// Stand-in for DevExpress.Xpf (DevExpress.Xpf.RichEdit), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.RichEdit
{
    public partial class DXRichEditHorizontalRulerOptions
    {
    }
    public partial class DXRichEditNumberingOptions
    {
        public DXRichEditNumberingOptions() { }
        public dynamic Bulleted { get; set; }
        public dynamic MultiLevel { get; set; }
        public dynamic Simple { get; set; }
    }
    public partial class DXRichEditVerticalRulerOptions
    {
    }
    public partial class Document
    {
    }
    public partial class RichEditControl : System.Windows.Controls.Control, DevExpress.XtraRichEdit.IRichEditControl
    {
        public dynamic ActiveView { get; set; }
        public global::DevExpress.XtraRichEdit.DXRichEditBehaviorOptions BehaviorOptions { get; } = new global::DevExpress.XtraRichEdit.DXRichEditBehaviorOptions();
        public event System.EventHandler ActiveViewChanged;
        public object ActiveViewType { get; set; }
        public static readonly System.Windows.DependencyProperty BarManagerProperty = System.Windows.DependencyProperty.Register("BarManager", typeof(object), typeof(RichEditControl));
        public void BeginUpdate() { }
        public event System.EventHandler ContentChanged;
        public void CreateNewDocument(bool p0) { }
        public global::DevExpress.XtraRichEdit.API.Native.Document Document { get; set; }
        public dynamic DocumentCapabilitiesOptions { get; set; }
        public static dynamic DocumentFormat { get; set; }
        public dynamic DocumentLayout { get; set; }
        public event System.EventHandler DocumentLoaded;
        public object DocumentSource { get; set; }
        public event System.EventHandler EmptyDocumentCreated;
        public void EndUpdate() { }
        public dynamic ExportOptions { get; set; }
        public object HorizontalRulerOptions { get; set; }
        public string HtmlText { get; set; }
        public event System.EventHandler<global::DevExpress.XtraRichEdit.HyperlinkClickEventArgs> HyperlinkClick;
        public event System.EventHandler InitializeDocument;
        public void LoadDocument(global::System.IO.MemoryStream p0, object p1) { }
        public void LoadDocument(global::System.IO.Stream p0, object p1) { }
        public void LoadDocument(byte[] p0, object p1) { }
        public dynamic Options { get; set; }
        public event System.EventHandler<global::System.ComponentModel.PropertyChangedEventArgs> PropertyChanged;
        public bool ReadOnly { get; set; }
        public global::DevExpress.XtraRichEdit.DXRichEditSearchOptions SearchOptions { get; } = new global::DevExpress.XtraRichEdit.DXRichEditSearchOptions();
        public void ReplaceService<TM>(object p0) { }
        public string RtfText { get; set; }
        public event System.EventHandler SelectionChanged;
        public void SetBinding(object p0, object p1) { }
        public bool ShowBorder { get; set; }
        public global::DevExpress.XtraSpellChecker.ISpellChecker SpellChecker { get; set; }
        public string Text { get; set; }
        public object VerticalRulerOptions { get; set; }
        public dynamic Views { get; set; }
        public virtual global::DevExpress.XtraRichEdit.Commands.RichEditCommand CreateCommand(global::DevExpress.XtraRichEdit.Commands.RichEditCommandId commandId) { return default; }
        public virtual bool SaveDocument() { return default; }
        public virtual void SaveDocument(string fileName, global::DevExpress.XtraRichEdit.DocumentFormat documentFormat) { }
        public virtual void SaveDocument(global::System.IO.Stream stream, global::DevExpress.XtraRichEdit.DocumentFormat documentFormat) { }
        public virtual void SaveDocumentAs() { }
        public virtual bool SaveDocument(global::System.Windows.Forms.IWin32Window parent) { return default; }
        public virtual void SaveDocumentAs(global::System.Windows.Forms.IWin32Window parent) { }
        public void LoadDocument(string p0, object p1) { }
    }
    public partial class RichEditUICommand
    {
        public RichEditUICommand() { }
    }
}

namespace DevExpress.Xpf.RichEdit
{
    public partial class RichEditControl
    {
        public RichEditCommandProvider CommandProvider { get; } = new RichEditCommandProvider();
        public RichEditMailMergeOptions MailMergeOptions { get; } = new RichEditMailMergeOptions();
        public void ExportToPdf(global::System.IO.Stream stream) { }
        public void ScrollToCaret() { }
        public event System.EventHandler<PopupMenuShowingEventArgs> PopupMenuShowing;
    }
    public partial class PopupMenuShowingEventArgs : System.EventArgs
    {
        public System.Collections.ObjectModel.Collection<object> Customizations { get; } = new System.Collections.ObjectModel.Collection<object>();
    }
    public partial class RichEditCommandProvider
    {
        public global::System.Windows.Input.ICommand MailMergeShowAllFieldCodes { get; set; }
        public global::System.Windows.Input.ICommand MailMergeShowAllFieldResults { get; set; }
    }
    public partial class RichEditMailMergeOptions
    {
        public object DataSource { get; set; }
        public bool ViewMergedData { get; set; }
    }
}
