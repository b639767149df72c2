/*
 * Puts the current selection on the clipboard both as HTML with embedded images and as plain text.
 * After the base copy runs, ExecuteCore exports the selection and puts it in one data object, and
 * ToClipboardHtml wraps the HTML in the clipboard HTML header with fragment markers.
 */
using DevExpress.Office.Services;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Export;
using System;
using System.Text;
using System.Windows;

namespace Raldero.Components.RichEdit
{
    public class CopyCommandFix : CopySelectionCommand
    {
        public CopyCommandFix(IRichEditControl control)
            : base(control)
        {
        }

        protected override void ExecuteCore()
        {
            base.ExecuteCore();
            var dataObject = new DataObject();
            var range = Control.Document.Selection;
            // The SubDocument cast reaches the export overload that takes a URI provider;
            // CustomUriProvider keeps each image's stored URI and gives stylesheets an empty one.
            var html = ((SubDocument)Control.Document).GetHtmlText(range,
                new CustomUriProvider(), new HtmlDocumentExporterOptions() { EmbedImages = true });
            dataObject.SetData(DataFormats.Html, ToClipboardHtml(html));
            dataObject.SetData("Text", ((SubDocument)Control.Document).GetText(range));
            // This replaces whatever the base copy stored on the clipboard.
            Clipboard.SetDataObject(dataObject);
        }

        private static string ToClipboardHtml(string html)
        {
            const string header = "Version:0.9\r\nStartHTML:{0:0000000000}\r\nEndHTML:{1:0000000000}\r\nStartFragment:{2:0000000000}\r\nEndFragment:{3:0000000000}\r\n";
            const string startMarker = "<!--StartFragment-->";
            const string endMarker = "<!--EndFragment-->";
            int bodyStart = html.IndexOf("<body", StringComparison.OrdinalIgnoreCase);
            // The fragment starts after the '>' that closes the body tag, or at 0 when there is no
            // body tag.
            int fragStart = bodyStart < 0 ? 0 : html.IndexOf('>', bodyStart) + 1;
            int fragEnd = html.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
            // A missing closing body tag gives -1, which is below fragStart, so the fragment then
            // runs to the end of the HTML.
            if (fragEnd < fragStart)
                fragEnd = html.Length;
            string before = html.Substring(0, fragStart);
            string fragment = html.Substring(fragStart, fragEnd - fragStart);
            string content = before + startMarker + fragment + endMarker + html.Substring(fragEnd);
            // The ten-digit fields keep the header length fixed, so measuring it with zeros works:
            // 13 + 22 + 20 + 26 + 24 = 105 ASCII characters, which is also 105 bytes.
            int headerLength = string.Format(header, 0, 0, 0, 0).Length;
            // Offsets are UTF-8 byte counts from the start of the result: with 40 bytes before the
            // fragment and the 20-byte start marker, StartFragment is 105 + 40 + 20 = 165.
            int startFragment = headerLength + Encoding.UTF8.GetByteCount(before) + Encoding.UTF8.GetByteCount(startMarker);
            int endFragment = startFragment + Encoding.UTF8.GetByteCount(fragment);
            int endHtml = headerLength + Encoding.UTF8.GetByteCount(content);
            return string.Format(header, headerLength, endHtml, startFragment, endFragment) + content;
        }
    }
}
