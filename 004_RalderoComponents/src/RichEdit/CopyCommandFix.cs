using DevExpress.Office.Services;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Export;
using System.Windows;

namespace Raldero.Components.RichEdit
{
    /// <summary>
    /// Copy command that, after the standard copy, replaces the clipboard content with the
    /// selection as HTML with embedded images plus plain text.
    /// </summary>
    public class CopyCommandFix : CopySelectionCommand
    {
        public CopyCommandFix(IRichEditControl control)
            : base(control)
        {
        }

        protected override void ExecuteCore()
        {
            // The base copy runs first, so the clipboard set below overwrites whatever it placed
            // there.
            base.ExecuteCore();
            var dataObject = new DataObject();
            var range = Control.Document.Selection;
            // Assumes the control's document is a SubDocument; the cast throws otherwise.
            var html = ((SubDocument)Control.Document).GetHtmlText(range,
                new CustomUriProvider(), new HtmlDocumentExporterOptions() { EmbedImages = true });
            dataObject.SetData("Html", html);
            dataObject.SetData("Text", ((SubDocument)Control.Document).GetText(range));
            Clipboard.SetDataObject(dataObject);
        }
    }
}
