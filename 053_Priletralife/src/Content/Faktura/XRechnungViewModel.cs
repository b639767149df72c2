/*
 * Shows an e-invoice's XML as a server-rendered preview and validates it through a service client.
 * The XML comes from the invoice's Fußtext for electronic invoices. Otherwise it comes from the
 * single XRechnung, ZUGFeRD or Factur-X file embedded in the stored PDF, or is generated by
 * InvoiceManager as a fallback. DataUrl is shared: it holds either a preview URL paired with
 * FormData or a complete inline HTML status page built by ShowHtmlMessage. Validation fills
 * CheckreportHtml, IsValid and Assessment. SetInvoice must be called before LoadData, because
 * loading dereferences Invoice.
 */
using System.Windows;
using System.Text.Json;
using System.Net.Http;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Aspose.Pdf;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Extensions;
using Raldero.connect.core;
using Raldero.Infrastructure.Messages;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Faktura
{
    public class XRechnungViewModel : NavigationAwareDataViewModelBase
    {
        const string HtmlDefaultTextStyle = @"<style> html, body { height: 100%; padding: 0; margin: 0; font-family: ""Segoe UI"", tahoma, arial; } .container { height: 100%; display: flex; } .container .inner {width: 100%;align-self: center;text-align: center; padding: 0 15px;} .container .inner span { font-size: 1em; } h1 { font-size: 1.4em;font-weight: normal; color: #295370;margin: 0 0 5px 0; } </style>";
        /// <summary>
        /// Placeholders: {0} takes the style block, {1} the heading and {2} the detail text. The
        /// detail is inserted as raw HTML, so it may contain "&lt;br /&gt;".
        /// </summary>
        const string HtmlDefaultTextTemplate = @"<!DOCTYPE html><html><head> <meta name=""viewport"" content=""width=device-width, initial-scale=1, maximum-scale=1"">{0}</head><body><div class=""container""> <div class=""inner""><h1>{1}</h1><span>{2}</span></div></div></body></html>";
        /// <summary>
        /// Each view model instance gets its own library from InvoiceManager. The library is used
        /// to find the stored PDF by invoice ID.
        /// </summary>
        internal readonly OnlineDokumentenBibliothek Library = InvoiceManager.GetNewLibrary();
        /// <summary>
        /// The reject warning starts hidden. Only LoadValidationAsync changes it.
        /// </summary>
        public XRechnungViewModel()
        {
            ValidationWarningVisibility = Visibility.Hidden;
        }
        public InvoiceViewModel Invoice { get => GetValue<InvoiceViewModel>(); set { SetValue(value); } }
        public string DataUrl { get => GetValue<string>(); set { SetValue(value); } }
        public FormUrlEncodedContent FormData { get => GetValue<FormUrlEncodedContent>(); set { SetValue(value); } }
        public string CheckreportHtml { get => GetValue<string>(); set { SetValue(value); } }
        public string? Assessment { get => GetValue<string?>(); set { SetValue(value); } }
        public Visibility ValidationWarningVisibility { get => GetValue<Visibility>(); set { SetValue(value); } }
        public bool IsValid { get => GetValue<bool>(); set { SetValue(value); } }
        internal void SetInvoice(InvoiceViewModel Invoice)
        {
            this.Invoice = Invoice;
        }
        public override void LoadData(LoadEventMessage data)
        {
            LoadDataAsync();
        }
        /// <summary>
        /// This is async void, so exceptions from the client or JSON parsing are caught here, a
        /// message is shown, and ClearBusy always runs.
        /// </summary>
        public async void LoadDataAsync()
        {
            SetBusy("Daten werden aufbereitet...");
            try
            {

            // Electronic invoices carry their XML directly in Fußtext, so no PDF lookup is needed.
            if (Invoice.IsElectronicInvoice)
            {
                LoadPreviewAsync(Invoice.Fußtext!);
                await LoadValidationAsync(Invoice.Fußtext!);
            }
            else
            {
                // A missing PDF falls back to XML generated by InvoiceManager. A status page is
                // shown first, while that call is awaited. IDs are padded to five digits, e.g. 42
                // shows as "#00042".
                OnlineDirectoryEntryFile? File = Library.GetFileByLinkID(Invoice.ID);
                string XmlData = string.Empty;
                if (File == null)
                {
                    ShowHtmlMessage("Kein Dokument vorhanden", $"Zum Vorgang #{Invoice.ID:00000} wurde noch kein PDF-Dokument generiert.<br />Warten Sie, bis die elektronische Rechnung erstellt und validiert wurde...");
                    XmlData = await InvoiceManager.Instance.GetEInvoiceXmlString(Invoice.ID);
                }
                else
                {
                    ShowHtmlMessage("Dokument vorhanden", $"Zum Vorgang #{Invoice.ID:00000} wurde ein PDF-Dokument generiert.<br />Warten Sie, bis die elektronische Rechnung geladen und validiert wurde...");
                    // DetermineXmlFile returns null for zero or several embedded XML files and
                    // shows its own message. The generated XML is then used instead.
                    FileSpecification? XmlFile = DetermineXmlFile(File);
                    if (XmlFile != null)
                        XmlData = await GetXmlDataAsync(XmlFile);
                    else
                        XmlData = await InvoiceManager.Instance.GetEInvoiceXmlString(Invoice.ID);
                }

                // Empty or whitespace XML only replaces the status page. No preview or validation
                // is requested.
                if (string.IsNullOrWhiteSpace(XmlData))
                {
                    ShowHtmlMessage("Keine XML-Daten vorhanden", $"Zum Vorgang #{Invoice.ID:00000} wurde ein PDF-Dokument generiert.<br />Es beinhaltet jedoch keine XML-Daten.");
                }
                else
                {
                    // Holding the new-tab shortcut asks the server for a PDF preview instead of
                    // HTML. The preview is set before validation is awaited, so it shows while
                    // validation runs.
                    LoadPreviewAsync(XmlData, KeyboardManager.HoldsShortcutForNewTab() ? "PDF" : "HTML");
                    await LoadValidationAsync(XmlData);
                }
            }
            }
            catch
            {
                // Any exception from the branches above ends here, and the status page replaces
                // whatever DataUrl held.
                ShowHtmlMessage("Fehler", $"Die elektronische Rechnung zum Vorgang #{Invoice?.ID:00000} konnte nicht geladen oder validiert werden.");
            }
            finally
            {
                ClearBusy();
            }
        }
        /// <summary>
        /// Despite its name, this runs synchronously: it only sets the two properties that describe
        /// the preview request. FormData is assigned before DataUrl, so anything reacting to the
        /// DataUrl change finds the matching body, e.g. "{server}/e-invoice/preview/HTML" with the
        /// fields FileContent and MimeType.
        /// </summary>
        private void LoadPreviewAsync(string XmlData, string OutputFormat = "HTML")
        {
            FormData = new FormUrlEncodedContent(new Dictionary<string, string>() {
                { "FileContent", XmlData },
                { "MimeType", "text/xml" }
            });

            DataUrl = $"{ServiceUrlManager.DataAccessServerUrl}/e-invoice/preview/{OutputFormat}";
        }
        /// <summary>
        /// Previous results are reset first, so a failed validation never leaves an earlier verdict
        /// on screen. The response must be JSON with "result" (string), "isValid" (bool) and
        /// "assessment" (string). A missing property throws KeyNotFoundException, which
        /// LoadDataAsync catches.
        /// </summary>
        private async Task LoadValidationAsync(string XmlData)
        {
            ValidationWarningVisibility = Visibility.Hidden;
            Assessment = null;
            IsValid = false;

            Raldero.connect.core.Clients.QlSpecialDataClient Client = IdentityManager.GetSpecialDataClient();
            try
            {
                JsonDocument JsonDocument = JsonDocument.Parse(await Client.GetXRechnungValidateAsync(XmlData, "text/xml"));
                CheckreportHtml = JsonDocument.RootElement.GetProperty("result").GetString();
                IsValid = JsonDocument.RootElement.GetProperty("isValid").GetBoolean();
                Assessment = JsonDocument.RootElement.GetProperty("assessment").GetString();
                // The warning depends only on an exact, case-sensitive match of "reject". Any
                // other assessment, or null, does not turn it on.
                ValidationWarningVisibility = (Assessment == "reject").ToVisibility();

            }
            finally
            {
                // The client is disposed whether parsing succeeds or throws.
                Client?.Dispose();
            }
        }
        /// <summary>
        /// Reads the whole stream as text, with StreamReader's default UTF-8 decoding and
        /// byte-order-mark detection. Disposing the reader also disposes the stream.
        /// </summary>
        private static async Task<string?> GetXmlDataAsync(FileSpecification XmlFile)
        {
            using (StreamReader Reader = new StreamReader(XmlFile.StreamContents))
            {
                return await Reader.ReadToEndAsync().ConfigureAwait(true);
            }
        }
        private FileSpecification? DetermineXmlFile(OnlineDirectoryEntryFile File)
        {
            // The document is disposed when this method returns, so the returned
            // FileSpecification holds a copy of the embedded file's contents.
            using (Document Document = new Document(File.GetStream()))
            {
                // Matching is by exact file name only, through IsXmlFilename. Other XML
                // attachments are ignored.
                FileSpecification[] XmlFiles = Document.EmbeddedFiles.Where(x => IsXmlFilename(x.Name)).ToArray();
                if (XmlFiles.Length == 0)
                {
                    ShowHtmlMessage("Kein Dokument vorhanden", $"Der Vorgang #{Invoice.ID:00000} verfügt über keine XML-Daten vom Typ XRechnung, ZUGFeRD oder Factur-X. Wahrscheinlich war die entsprechende Funktion zum Zeitpunkt der Generierung des PDF-Dokuments deaktiviert.<br />Warten Sie, bis die elektronische Rechnung erstellt und validiert wurde...");
                    return null;
                }
                if (XmlFiles.Length > 1)
                {
                    ShowHtmlMessage("Fehlerhafte Daten", $"Der Vorgang #{Invoice.ID:00000} verfügt über mehr als eine XML-Datei vom Typ XRechnung, ZUGFeRD oder Factur-X. Wahrscheinlich ist ein Fehler bei der Generierung aufgetreten. Informieren Sie den Support.");
                    return null;
                }
                MemoryStream Buffer = new MemoryStream();
                XmlFiles.Single().StreamContents.CopyTo(Buffer);
                // Rewinds the copy after CopyTo. Without this, GetXmlDataAsync would start reading
                // at the end and return an empty string.
                Buffer.Position = 0;
                return new FileSpecification(Buffer, XmlFiles.Single().Name);
            }
        }
        /// <summary>
        /// Compares whole names, ignoring case in the current culture: "XRechnung.XML" matches,
        /// "invoice.xml" and "xrechnung.xml.bak" do not.
        /// </summary>
        internal static bool IsXmlFilename(string name) => string.Compare(name, "xrechnung.xml", true) == 0 || string.Compare(name, "zugferd-invoice.xml", true) == 0 || string.Compare(name, "factur-x.xml", true) == 0;
        /// <summary>
        /// The style is passed as a format argument rather than written into the template. Its CSS
        /// braces would otherwise make string.Format throw FormatException.
        /// </summary>
        private void ShowHtmlMessage(string Title, string DetailText)
        {
            DataUrl = string.Format(HtmlDefaultTextTemplate, HtmlDefaultTextStyle, Title, DetailText);
        }
        #region NavigationAware Members
        /// <summary>
        /// Loading is always allowed and saving always reports success. The view model has nothing
        /// to persist.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }
        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }
        #endregion NavigationAware Members
    }
}
