using Aspose.Pdf;
using Aspose.Pdf.Facades;
using Aspose.Pdf.Text;
using Priletra.life.Content.Allgemein.TokenizerControls;
using Priletra.life.data.EntityClasses;

using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using Svc = Raldero.Components.Dialogs;

namespace Priletra.life.Documents
{
    /// <summary>
    /// Bietet Basisfunktionalität für externe Dokumente
    /// </summary>
    public class PdfDocument : ExternalDocumentBase, ISupportsFormLetter<Document>, ISupportsFormLetter, IDisposable, ISupportsDocumentPaginatorSource
    {
        internal static Dictionary<string, SaveFormat> ExtensionDocumentFormatMapping = new Dictionary<string, SaveFormat>();
        /// <summary>
        /// XMP accessor bound to a single Document; SetDocumentSettings replaces it whenever the
        /// document it is given differs, and every AddOrUpdateXmp call writes through it.
        /// </summary>
        private PdfXmpMetadata XmpMetaData;
        private LoadFormat _PdfLoadFormat;
        private SaveFormat _PdfSaveFormat;
        private Document _InternalDocument;
        private readonly ObservableCollection<RecipientsViewModel> _Recipients;
        private bool _IsFormletter;

        private readonly IEnumerable<SaveFormat> AllowedSaveFormats;
        /// <summary>
        /// Shared by all instances and filled once, by the first read of AvailableSaveFormats.
        /// </summary>
        private static IEnumerable<DocumentSaveFormat> _AvailableSaveFormats;
        private DocumentSaveFormat _SelectedSaveFormat;

        /// <summary>
        /// Filled lazily by the PdfFormats getter on its first access.
        /// </summary>
        private static readonly List<Tuple<SaveFormat, string>> _PdfFormats = new List<Tuple<SaveFormat, string>>();

        /// <summary>
        /// Streams kept open by MergeDocuments when CloseStreams is false; Dispose(bool) closes
        /// them.
        /// </summary>
        private List<Stream> StreamsToDispose;

        /// <summary>
        /// True whenever IgnoreFormLetterTokens is false; otherwise true only for texts that do not
        /// start with a FormLetterTokens prefix, compared case-insensitively in the current
        /// culture. Example: with ignore set, a text beginning with a form-letter prefix yields
        /// false and is skipped.
        /// </summary>
        private readonly Func<bool, string, bool> MustReplaceFormLetterTokens = new Func<bool, string, bool>((IgnoreFormLetterTokens, EntryText) => !IgnoreFormLetterTokens || !FormLetterTokens.Any((x) => EntryText.StartsWith(x, true, System.Globalization.CultureInfo.CurrentCulture)));
        /// <summary>
        /// True only when the first argument is true and the text starts with a ParentCompanyTokens
        /// prefix; such texts are kept out of the main tokenizer and go to the separate company
        /// tokenizer. It never returns null, although the type is nullable.
        /// </summary>
        private readonly Func<bool, string, bool?> MustReplaceCompanyTokens = new Func<bool, string, bool?>((MustReplaceFormLetterTokens, EntryText) => MustReplaceFormLetterTokens && ParentCompanyTokens.Any((x) => EntryText.StartsWith(x, true, System.Globalization.CultureInfo.CurrentCulture)));

        /// <summary>
        /// Used by the lazy InternalDocument getter, so even a blank document gets the XMP
        /// defaults.
        /// </summary>
        private Document CreateNewDocument()
        {
            var Document = new Document();
            SetDocumentSettings(Document);
            return Document;
        }
        /// <summary>
        /// Typ des Documents
        /// </summary>
        public LoadFormat PdfLoadFormat
        {
            get => _PdfLoadFormat;
            // Also raises change notifications for IsWordFormat and Filename, so bound views
            // re-read them.
            set
            {
                _PdfLoadFormat = value;
                Changed("PdfLoadFormat");
                Changed("IsWordFormat");
                Changed("Filename");
            }
        }

        /// <summary>
        /// Ausgabeformat des Documents
        /// </summary>
        public SaveFormat PdfSaveFormat
        {
            get => _PdfSaveFormat;
            // Raises the same notifications as PdfLoadFormat; the Filename getter itself reads
            // SelectedSaveFormat, not this value.
            set
            {
                _PdfSaveFormat = value;
                Changed("PdfSaveFormat");
                Changed("IsWordFormat");
                Changed("Filename");
            }
        }

        /// <summary>
        /// Word-Document für Schriftgutassistent
        /// </summary>
        public Document InternalDocument => _InternalDocument ?? (_InternalDocument = CreateNewDocument());

        /// <summary>
        /// Liste der Empfänger
        /// </summary>
        public ObservableCollection<RecipientsViewModel> Recipients => _Recipients;

        /// <summary>
        /// Wird das Dokument als Formletter genutzt?
        /// </summary>
        public override bool IsFormLetter
        {
            get => _IsFormletter;
            set => _IsFormletter = value;
        }

        /// <summary>
        /// Dateiname
        /// </summary>
        public override string Filename
        {
            // Derives the extension from SelectedSaveFormat, which must be set, and stores it in
            // FileExtension as a side effect. Example: with DocX selected, a cleaned name "Brief"
            // becomes "Brief.docx", while a name already ending in ".docx" is returned as is.
            get
            {
                FileExtension = GetFileExtensionFromSaveFormat((SaveFormat)SelectedSaveFormat.Format);
                var Result = Bezeichnung.Trim().AsFilenameName();
                if (!Result.EndsWith(FileExtension))
                    return Result + FileExtension;
                else
                    return Result;
            }
            set
            {
                // Keeps only the part before the first dot, so "Brief.v2.pdf" sets Bezeichnung to
                // "Brief". A value without a dot, or with a dot only at index 0, is kept whole.
                int i = value.IndexOf(".");
                if (i > 0)
                    Bezeichnung = value.Substring(0, i);
                else
                    Bezeichnung = value;
            }
        }
        /// <summary>
        /// Inverse of GetSaveFormatFromFileExtension for the listed formats; MobiXml maps to
        /// ".mobi" and Excel to ".xlsx". Any other format yields an empty string, which every name
        /// ends with, so Filename then appends nothing.
        /// </summary>
        internal static string GetFileExtensionFromSaveFormat(SaveFormat SaveFormat)
        {
            switch (SaveFormat)
            {
                case SaveFormat.Doc: return ".doc";
                case SaveFormat.Pdf: return ".pdf";
                case SaveFormat.Xps: return ".xps";
                case SaveFormat.Html: return ".html";
                case SaveFormat.Xml: return ".xml";
                case SaveFormat.TeX: return ".tex";
                case SaveFormat.DocX: return ".docx";
                case SaveFormat.Svg: return ".svg";
                case SaveFormat.MobiXml: return ".mobi";
                case SaveFormat.Excel: return ".xlsx";
                case SaveFormat.Epub: return ".epub";
                case SaveFormat.Pptx: return ".pptx";
                default: return string.Empty;
            }
        }

        internal static SaveFormat GetSaveFormatFromFileExtension(string Extension)
        {
            // Null, empty or blank input falls back to Pdf, as does any unknown extension in the
            // switch below.
            if (String.IsNullOrWhiteSpace(Extension))
                return SaveFormat.Pdf;
            // Normalize: ensure leading dot and lower case
            string normalized = Extension.StartsWith(".", StringComparison.Ordinal) ? Extension : "." + Extension;
            // Example: "DOCX" becomes ".docx" and maps to DocX; ".Pdf" becomes ".pdf" and maps to
            // Pdf.
            normalized = normalized.ToLowerInvariant();

            switch (normalized)
            {
                case ".doc": return SaveFormat.Doc;
                case ".pdf": return SaveFormat.Pdf;
                case ".xps": return SaveFormat.Xps;
                case ".html": return SaveFormat.Html;
                case ".xml": return SaveFormat.Xml;
                case ".tex": return SaveFormat.TeX;
                case ".docx": return SaveFormat.DocX;
                case ".svg": return SaveFormat.Svg;
                case ".mobi": return SaveFormat.MobiXml;
                case ".xlsx": return SaveFormat.Excel;
                case ".epub": return SaveFormat.Epub;
                case ".pptx": return SaveFormat.Pptx;
                default: return SaveFormat.Pdf;
            }
        }
        /// <summary>
        /// Erzeugt ein neues PDF-Dokument
        /// </summary>
        /// <param name="Format"></param>
        /// <returns></returns>
        public static PdfDocument CreateDocument(SaveFormat Format)
        {
            // The instance comes from the base factory. SelectedSaveFormat ends up null when
            // Format is not among AvailableSaveFormats, and Filename needs a selection.
            var Document = ExternalDocumentBase.Create<PdfDocument>();
            Document.PdfSaveFormat = Format;
            Document.SelectedSaveFormat = Document.AvailableSaveFormats.SingleOrDefault((x) => (SaveFormat)x.Format == Format);
            return Document;
        }
        /// <summary>
        /// Lädt das Document
        /// </summary>
        /// <param name="Stream"></param>
        /// <param name="Format"></param>
        public override void LoadDocumentTemplate<T>(Stream Stream, T Format)
        {
            // Replaces any previous internal document; SetDocumentSettings then rebinds
            // XmpMetaData to the new one and stamps fresh dates.
            _InternalDocument = new Document(Stream);
            SetDocumentSettings(_InternalDocument);
        }

        /// <summary>
        /// Lädt eine andere Vorlage per Dialog
        /// </summary>
        /// <param name="DialogTitle"></param>
        public override void LoadDocumentTemplateFileWithDialog<T>(string DialogTitle)
        {
            // Only PdfDocument is accepted as T; any other type throws before the dialog opens.
            if (typeof(T) != typeof(PdfDocument))
                throw new ArgumentException("The document format of a word document ist limited to WordDocument.");

            using var Dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog()
            {
                Title = DialogTitle,
                Multiselect = false,
                EnsureFileExists = true,
                EnsurePathExists = true,
            };
            Dialog.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("Adobe PDF-Dokumente", "*.pdf"));
            Dialog.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("Alle Dateien", "*.*"));
            // On cancel, the document, its name and its metadata stay unchanged.
            if (Dialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
            {
                FileInfo FileInfo = new FileInfo(Dialog.FileName);
                _InternalDocument = new Document(Dialog.FileName);
                // Goes through the Filename setter, so Bezeichnung becomes the file name up to its
                // first dot.
                Filename = FileInfo.Name;
                SetDocumentSettings(_InternalDocument);
            }
        }

        private void SetDocumentSettings(Document Document)
        {
            // Supplies the creation date written below; it is reset to now on every call,
            // including the re-read after each PDF save in GetStream.
            var DocInfo = new DocumentInfo(Document) { CreationDate = DateTime.Now };
            // Recreate the accessor when none exists or when it belongs to another Document, so
            // the metadata always targets the document passed in.
            if (XmpMetaData == null || XmpMetaData?.Document != Document)
            {
                XmpMetaData = new PdfXmpMetadata(Document);
            }

            // Each prefix is registered only when no URI is known for it, so repeated calls on the
            // same document do not register a prefix twice.
            if (String.IsNullOrEmpty(XmpMetaData.GetNamespaceURIByPrefix("xmp")))
                XmpMetaData.RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
            if (String.IsNullOrEmpty(XmpMetaData.GetNamespaceURIByPrefix("dc")))
                XmpMetaData.RegisterNamespaceURI("dc", "http://purl.org/dc/elements/1.1/");
            if (String.IsNullOrEmpty(XmpMetaData.GetNamespaceURIByPrefix("pdf")))
                XmpMetaData.RegisterNamespaceURI("pdf", "http://ns.adobe.com/pdf/1.3/");
            if (String.IsNullOrEmpty(XmpMetaData.GetNamespaceURIByPrefix("priletra")))
                XmpMetaData.RegisterNamespaceURI("priletra", "http://schemas.priletra.example/xmp/1.0/");

            AddOrUpdateXmp(DefaultMetadataProperties.CreateDate, DocInfo.CreationDate);
            AddOrUpdateXmp(DefaultMetadataProperties.MetadataDate, DateTime.Now);
            AddOrUpdateXmp(DefaultMetadataProperties.ModifyDate, DateTime.Now);

            AddOrUpdateXmp(DefaultMetadataProperties.CreatorTool, "Priletra.life");
            AddOrUpdateXmp(DefaultMetadataProperties.Nickname, Identity.IdentityManager.User.Acronym);

            AddOrUpdateXmp("xmp:Creator", "Seltania GmbH");
            AddOrUpdateXmp("xmp:Producer", $"Priletra.life {App.Info.Version}");

            AddOrUpdateXmp("pdf:Producer", $"Priletra.life {App.Info.Version}");
            AddOrUpdateXmp("pdf:CreatorTool", "Priletra.life");

            AddOrUpdateXmp("dc:title", string.Empty);
            AddOrUpdateXmp("dc:subject", "Schriftgut");
            AddOrUpdateXmp("dc:publisher", MainModule.ActMandant.Firmenname.ToString(" "));
            AddOrUpdateXmp("dc:creator", Identity.IdentityManager.User.FullName ?? Identity.IdentityManager.User.UserName);
            AddOrUpdateXmp("dc:description", $"Dieses Dokument wurde vom Schriftgut-Assistenten durch Priletra.life erstellt. Programmversion: {App.Info.Version}");
            AddOrUpdateXmp("dc:language", "de-DE");

            AddOrUpdateXmp("priletra:Version", App.Info.Version.ToString());
            // The client id is zero-padded to four digits; for example, ID 7 gives "#0007".
            AddOrUpdateXmp("priletra:ClientId", $"#{MainModule.ActMandant.ID:D4}");
            AddOrUpdateXmp("priletra:User", Identity.IdentityManager.User.UserName);
            AddOrUpdateXmp("priletra:UserId", Identity.IdentityManager.User.ExternalUserId.ToString());
        }

        /// <summary>
        /// Any exception while reading or writing the property is logged as a warning and
        /// swallowed, so a failed property does not abort the calling method.
        /// </summary>
        void AddOrUpdateXmp(DefaultMetadataProperties Key, string Value)
        {
            try
            {
                if (XmpMetaData[Key] == null)
                    XmpMetaData.Add(Key, (XmpValue)Value);
                else
                    XmpMetaData[Key] = (XmpValue)Value;
            }
            catch (Exception)
            {
                Raldero.Components.UI.ViewModelBase.Log.Warn($"Fehler beim Schreiben von PDF-XMP-Eigenschaft: {Key}: {Value}");
            }
        }
        /// <summary>
        /// DateTime overload with the same add-or-overwrite logic and the same log-and-continue
        /// handling of failures.
        /// </summary>
        void AddOrUpdateXmp(DefaultMetadataProperties Key, DateTime Value)
        {
            try
            {
                if (XmpMetaData[Key] == null)
                    XmpMetaData.Add(Key, (XmpValue)Value);
                else
                    XmpMetaData[Key] = (XmpValue)Value;
            }
            catch (Exception)
            {
                Raldero.Components.UI.ViewModelBase.Log.Warn($"Fehler beim Schreiben von PDF-XMP-Eigenschaft: {Key}: {Value}");
            }
        }
        void AddOrUpdateXmp(string Key, string Value)
        {
            try
            {
                // Trace: when the stored string differs from Value, including when the key is
                // absent and the lookup gives null, the value goes through Add. When it already
                // equals Value, it is written again through the indexer.
                if (XmpMetaData[Key]?.ToStringValue() != Value)
                    XmpMetaData.Add(Key, (XmpValue)Value);
                else
                    XmpMetaData[Key] = (XmpValue)Value;
            }
            catch (Exception)
            {
                Raldero.Components.UI.ViewModelBase.Log.Warn($"Fehler beim Schreiben von PDF-XMP-Eigenschaft: {Key}: {Value}");
            }
        }
        /// <summary>
        /// Liste von Speicherformaten für die Dialoge
        /// </summary>
        public static List<Tuple<SaveFormat, string>> PdfFormats
        {
            get
            {
                // Populated only while the list is empty; the order added here is the order
                // AvailableSaveFormats keeps.
                if (!_PdfFormats.Any())
                {
                    _PdfFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Pdf, "Adobe PDF-Dokument (*.pdf)"));
                    _PdfFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.DocX, "Microsoft Word-Dokument (*.docx)"));
                    _PdfFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Doc, "Microsoft Word bis 2003 (*.doc)"));
                    _PdfFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Excel, "Microsoft Excel-Arbeitsmappe (*.xslx)"));
                    _PdfFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Html, "Html (*.html)"));
                    _PdfFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Pptx, "PowerPoint-Präsentation (*.pptx)"));
                    _PdfFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Xps, "Microsoft XPS-Datei (*.xps)"));
                }
                return _PdfFormats;
            }
        }

        /// <summary>
        /// Computed once and kept in the static _AvailableSaveFormats, so the AllowedSaveFormats of
        /// the first instance that reads it determines the list for every later instance. ToArray
        /// fixes the result, so later reads do not rerun the filter.
        /// </summary>
        public override IEnumerable<DocumentSaveFormat> AvailableSaveFormats => 
            _AvailableSaveFormats ?? (_AvailableSaveFormats = PdfFormats
                    .Where((x) => AllowedSaveFormats.Contains(x.Item1))
                    .Select((x) => new DocumentSaveFormat(x.Item1, x.Item2))
                    .ToArray());

        /// <summary>
        /// Ausgewähltes Speicherformat
        /// </summary>
        public override DocumentSaveFormat SelectedSaveFormat
        {
            // Only SelectedSaveFormat changes here. PdfSaveFormat is untouched, so
            // GetStream(false) and both ref-based Save overloads keep using it.
            get => _SelectedSaveFormat;
            set
            {
                _SelectedSaveFormat = value;
                Changed("SelectedSaveFormat");
            }
        }

        public static PdfDocument CreateFromTemplate(SaveFormat Format, Stream TemplateStream)
        {
            PdfDocument Pdf = null;
            Pdf = new PdfDocument();
            // Any failure while loading or selecting the format is rethrown as a general
            // Exception, with the original kept as InnerException.
            try
            {
                Pdf.LoadDocumentTemplate(TemplateStream, Format);
                Pdf.SelectedSaveFormat = Pdf.AvailableSaveFormats.SingleOrDefault((x) => (SaveFormat)x.Format == Format);
            }
            catch (Exception ex)
            {
                throw new Exception("Die Vorlage konnte nicht geladen werden.", ex);
            }
            return Pdf;
        }

        /// <summary>
        /// Erstellt ein Serienbrief aus einer Empfängerliste mit bestehender Vorlage
        /// </summary>
        public async System.Threading.Tasks.Task CreateFormLetter(TokenReferenceModel TokenReference, bool CreateIndividualDocuments, bool MultiDocumentMode, Action<object> ProgressCallback, ISupportsTokenizerReference tokenizerReference)
        {
            // Progress is reported as an object array: { recipient count, step }. Step is 0 first,
            // then 1..n per recipient, -2 before merging and -1 at the end. For individual
            // documents, the array instead carries the stream array with step -3.
            if (ProgressCallback != null)
            {
                var Progress = 0;
                ProgressCallback.Invoke(new object[] { Recipients.Count, Progress });
            }
            // Form letters are always produced as PDF, because the per-recipient copies are saved
            // in PdfSaveFormat and then merged or handed out.
            if (PdfSaveFormat != SaveFormat.Pdf)
                PdfSaveFormat = SaveFormat.Pdf;
            // Outside multi-document mode, the shared placeholders are filled once in the template
            // itself. TnvID takes precedence over ID and switches the reference type to Teilnahme.
            // IgnoreFormLetterTokens is passed as true, so recipient tokens remain for the loop
            // and the company pass, which would need AdressInhaberId, is skipped.
            if (!MultiDocumentMode)
                await ReplaceTokens(InternalDocument, TokenReference.TnvID ?? TokenReference.ID, TokenReference.TnvID == null ? TokenReference.TokenReferenceType : ReferenceType.Teilnahme, TokenReference.TätigkeitID, TokenReference.AddressID, null, true, TokenReference.RessourcenzuweisungID, TokenReference.TnvAuftragId, tokenizerReference: tokenizerReference);
            // Snapshot of the template after the shared tokens are filled and before any recipient
            // data; as a PDF save, it also reloads InternalDocument from this stream.
            var TemplateStream = GetStream();
            Raldero.Components.UI.ViewModelBase.Log.Debug($"CreateFormLetter - START: {Recipients.Count} Recips");
            // One slot per recipient. Slot 0 stays empty in the loop because the first recipient
            // is filled directly into InternalDocument.
            var DocumentList = new Stream[Recipients.Count];
            int Counter = 0;
            using (PdfDocument NewDoc = new PdfDocument())
            {
                foreach (RecipientsViewModel Recipient in Recipients)
                {
                    if (ProgressCallback != null)
                    {
                        // IndexOf returns the first match, so a recipient listed twice reports the
                        // position of its first occurrence.
                        var Progress = Recipients.IndexOf(Recipient) + 1;
                        ProgressCallback.Invoke(new object[] { Recipients.Count, Progress });
                    }
                    // Recipient 0 goes into InternalDocument itself. Every later recipient gets a
                    // fresh copy of the snapshot, saved to its own MemoryStream.
                    if (Counter > 0)
                    {
                        // Rewind so each recipient starts from the unfilled snapshot; NewDoc is
                        // reused and its document replaced on every pass.
                        TemplateStream.Position = 0;
                        NewDoc.LoadDocumentTemplate(TemplateStream, PdfLoadFormat);
                        // Replacement runs through this instance, so the XMP ids are written to
                        // this instance's metadata, not NewDoc's.
                        await ((ISupportsFormLetter<Document>)this).ReplaceTokens(NewDoc.InternalDocument, Recipient, false, tokenizerReference);
                        DocumentList[Counter] = new MemoryStream();
                        NewDoc.InternalDocument.Save(DocumentList[Counter], PdfSaveFormat);
                    }
                    else
                        await ((ISupportsFormLetter<Document>)this).ReplaceTokens(InternalDocument, Recipient, false, tokenizerReference);
                    Counter++;
                }
            }
            Raldero.Components.UI.ViewModelBase.Log.Debug($"CreateFormLetter: {DocumentList.Length} Docs");
            if (CreateIndividualDocuments)
            {
                if (ProgressCallback != null)
                {
                    var Progress = -3;
                    // Slot 0 now receives the filled InternalDocument in the selected save format,
                    // so the array holds one document per recipient, in list order. With no
                    // recipients the array is empty and this assignment throws
                    // IndexOutOfRangeException.
                    DocumentList[0] = GetStream(true);
                    foreach (var Stream in DocumentList)
                        Stream.Position = 0;
                    ProgressCallback.Invoke(new object[] { DocumentList, Progress });
                }
            }
            else
            {
                if (ProgressCallback != null)
                {
                    var Progress = -2;
                    ProgressCallback.Invoke(new object[] { Recipients.Count, Progress });
                }
                // Except removes the empty slot 0 and, being a set operation, any duplicate
                // entries. The pages of recipients 2..n are then appended after recipient 1, which
                // is already in InternalDocument. With no recipients, First() throws
                // InvalidOperationException.
                MergeDocuments(DocumentList.Except(new Stream[] { DocumentList.First() }), false);
            }
            Raldero.Components.UI.ViewModelBase.Log.Debug("CreateFormLetter - END");
            if (ProgressCallback != null)
            {
                var Progress = -1;
                ProgressCallback.Invoke(new object[] { Recipients.Count, Progress });
            }
        }

        /// <summary>
        /// Fügt eine Liste von Word-Dokumenten in dieses Dokument ein.
        /// </summary>
        /// <param name="Streams"></param>
        /// <param name="CloseStreams"></param>
        public void MergeDocuments(IEnumerable<Stream> Streams, bool CloseStreams)
        {
            foreach (var Stream in Streams)
            {
                // Each stream is read from its start, whatever its current position.
                Stream.Position = 0;
                Document document = new Document(Stream);
                // Pages are appended after the existing ones, in stream order.
                InternalDocument.Pages.Add(document.Pages);
                if (CloseStreams)
                    Stream.Close();
                else
                    StreamsToDispose.AddRange(Streams);
            }
        }

        /// <summary>
        /// Prüft, welche Tokens im Dokument verwendet werden.
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="ReferenceType"></param>
        /// <param name="TätigkeitID"></param>
        /// <param name="AdressId"></param>
        /// <param name="AdressInhaberId"></param>
        /// <returns></returns>
        public override IEnumerable<TokenBase> GetTokens(int? ID, ReferenceType ReferenceType, long? TätigkeitID = null, int? AdressId = null, int? AdressInhaberId = null, bool IgnoreFormLetterTokens = false, int? ResourcenzuweisungID = null, int? TnvAuftragId = null, int? MitgliedschaftId = null, ISupportsTokenizerReference tokenizerReference = null)
            => GetTokens(InternalDocument, ID, ReferenceType, TätigkeitID, AdressId, AdressInhaberId, IgnoreFormLetterTokens, ResourcenzuweisungID, TnvAuftragId, MitgliedschaftId, tokenizerReference);

        /// <summary>
        /// Prüft, welche Tokens im Dokument verwendet werden.
        /// </summary>
        /// <param name="Document"></param>
        /// <param name="ID"></param>
        /// <param name="ReferenceType"></param>
        /// <param name="TätigkeitID"></param>
        /// <param name="AdressId"></param>
        /// <param name="AdressInhaberId"></param>
        /// <returns></returns>
        public IEnumerable<TokenBase> GetTokens(Document Document, int? ID, ReferenceType ReferenceType, long? TätigkeitID = null, int? AdressId = null, int? AdressInhaberId = null, bool IgnoreFormLetterTokens = false, int? ResourcenzuweisungID = null, int? TnvAuftragId = null, int? MitgliedschaftId = null, ISupportsTokenizerReference tokenizerReference = null)
        {
            // Collect-only pass: tokens are gathered without replacement callbacks, so the
            // document text stays unchanged.
            var Tokenizer = new Raldero.Tokens.Tokenizer();
            this.ApplyReferences(Tokenizer, tokenizerReference);
            // Each supplied id becomes a context id for its reference type; TemplateDocId is taken
            // from the instance, not from the parameters.
            if (ID != null) Tokenizer.ContextIds.AddOrUpdate(ReferenceType, ID.Value);
            if (TätigkeitID != null) Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Praktikum, TätigkeitID.Value);
            if (AdressId != null) Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Adresse, AdressId.Value);
            if (ResourcenzuweisungID != null) Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Ressource, ResourcenzuweisungID.Value);
            if (TnvAuftragId != null) Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Auftrag, TnvAuftragId.Value);
            if (TemplateDocId != null) Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Dokument, TemplateDocId.Value);
            if (MitgliedschaftId != null) Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Mitgliedschaft, MitgliedschaftId.Value);
            // Page text is scanned first; the texts of the form fields are scanned separately
            // below when the document has a form.
            var Texts = SearchReplaceHelper.FindTextInDocument(Document);
            Tokenizer.BeginCollection();
            foreach (var Entry in Texts)
            {
                var MustReplaceFormLetterTokens = this.MustReplaceFormLetterTokens.Invoke(IgnoreFormLetterTokens, Entry.Text);
                // A text reaches the main tokenizer when it passes the form-letter filter and does
                // not start with a company prefix.
                if (MustReplaceFormLetterTokens && MustReplaceCompanyTokens.Invoke(MustReplaceFormLetterTokens, Entry.Text) == false)
                {
                    Raldero.Components.UI.ViewModelBase.Log.Debug("Found Token \"" + Entry.Text + "\"");
                    Tokenizer.Collect(Entry.Text);
                }
            }
            IEnumerable<string> FormTexts = null;
            if (Document.Form != null)
            {
                FormTexts = SearchReplaceHelper.FindTextInDocument(Document.Form);
                foreach (var Entry in FormTexts)
                {
                    var MustReplaceFormLetterTokens = this.MustReplaceFormLetterTokens.Invoke(IgnoreFormLetterTokens, Entry);
                    if (MustReplaceFormLetterTokens && MustReplaceCompanyTokens.Invoke(MustReplaceFormLetterTokens, Entry) == false)
                    {
                        Raldero.Components.UI.ViewModelBase.Log.Debug("Found Form Token \"" + Entry + "\"");
                        Tokenizer.Collect(Entry);
                    }
                }
            }
            // Company tokens are only handled when form-letter tokens are not ignored. In that
            // case AdressInhaberId must have a value, because .Value throws
            // InvalidOperationException on null.
            if (!IgnoreFormLetterTokens)
            {
                var CompanyTokenizer = new Raldero.Tokens.Tokenizer(AdressInhaberId.Value, ReferenceType.Kontakt, null);
                // Rewrites "#Adresse.SD" or "#A.SD", in any letter case, to "#SD" before
                // collecting; for example, "#a.SD.Name" becomes "#SD.Name".
                var Regex = new Regex(@"\#(Adresse|A)\.SD", RegexOptions.IgnoreCase);
                CompanyTokenizer.BeginCollection();
                foreach (var Entry in Texts)
                {
                    if (ParentCompanyTokens.Any((x) => Entry.Text.StartsWith(x, true, System.Globalization.CultureInfo.CurrentCulture)))
                    {
                        Raldero.Components.UI.ViewModelBase.Log.Debug("Found Company Token \"" + Entry.Text + "\"");
                        CompanyTokenizer.Collect(Regex.Replace(Entry.Text, "#SD"));
                    }
                }
                if (FormTexts != null)
                {
                    foreach (var Entry in FormTexts)
                    {
                        if (ParentCompanyTokens.Any((x) => Entry.StartsWith(x, true, System.Globalization.CultureInfo.CurrentCulture)))
                        {
                            Raldero.Components.UI.ViewModelBase.Log.Debug("Found Company Token \"" + Entry + "\"");
                            CompanyTokenizer.Collect(Regex.Replace(Entry, "#SD"));
                        }

                    }
                }
                // Main tokens come first, then company tokens; the same sequence goes to
                // DetermineUsedTokenTypes and back to the caller.
                var Result = Tokenizer.GetTokenCollection().Concat(CompanyTokenizer.GetTokenCollection());
                DetermineUsedTokenTypes(Tokenizer, Result.ToArray());
                return Result;
            }
            else
            {
                var Result = Tokenizer.GetTokenCollection();
                DetermineUsedTokenTypes(Tokenizer, Result.ToArray());
                return Result;
            }
        }

        /// <summary>
        /// Maps a recipient's ids onto the full ReplaceTokens; no TnvAuftragId or MitgliedschaftId
        /// is passed for recipients.
        /// </summary>
        async System.Threading.Tasks.Task ISupportsFormLetter<Document>.ReplaceTokens(Document Document, RecipientsViewModel Recipient, bool IgnoreFormLetterTokens, ISupportsTokenizerReference tokenizerReference)
            => await ReplaceTokens(Document, Recipient.RecipientID, Recipient.RecipientReferenceType, Recipient.TätigkeitID, Recipient.RecipientAddressID, Recipient.RecipientAddressHolderId, IgnoreFormLetterTokens, Recipient.RessourcenzuweisungID, null, null, tokenizerReference);

        /// <summary>
        /// Setzt die Platzhalter des Documents
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="ReferenceType"></param>
        /// <param name="TätigkeitID"></param>
        /// <param name="AdressId"></param>
        /// <returns></returns>
        public override async System.Threading.Tasks.Task<IEnumerable<TokenBase>> ReplaceTokens(int? ID, ReferenceType ReferenceType, long? TätigkeitID = null, int? AdressId = null, int? AdressInhaberId = null, bool IgnoreFormLetterTokens = false, int? ResourcenzuweisungID = null, int? TnvAuftragId = null, int? MitgliedschaftId = null, ISupportsTokenizerReference tokenizerReference = null)
            => await ReplaceTokens(InternalDocument, ID, ReferenceType, TätigkeitID, AdressId, AdressInhaberId, IgnoreFormLetterTokens, ResourcenzuweisungID, TnvAuftragId, MitgliedschaftId, tokenizerReference);

        /// <summary>
        /// Setzt die Platzhalter des Documents
        /// </summary>
        /// <param name="Document"></param>
        /// <param name="ID"></param>
        /// <param name="ReferenceType"></param>
        /// <param name="TätigkeitID"></param>
        /// <param name="AdressId"></param>
        /// <returns></returns>
        private async System.Threading.Tasks.Task<IEnumerable<TokenBase>> ReplaceTokens(Document Document, int? ID, ReferenceType ReferenceType, long? TätigkeitID = null, int? AdressId = null, int? AdressInhaberId = null, bool IgnoreFormLetterTokens = false, int? ResourcenzuweisungID = null, int? TnvAuftragId = null, int? MitgliedschaftId = null, ISupportsTokenizerReference tokenizerReference = null)
        {
            // Follows the same collection rules as GetTokens, but each collected token gets a
            // callback that replaces its text, and each context id is also recorded as an XMP
            // property.
            var Tokenizer = new Raldero.Tokens.Tokenizer();
            this.ApplyReferences(Tokenizer, tokenizerReference);
            if (ID != null)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType, ID.Value);
                // Maps the reference type to the XMP property name that holds ID; a value not
                // listed makes the switch expression throw SwitchExpressionException.
                string refId = ReferenceType switch
                {
                    ReferenceType.None => "priletra:NoneId",
                    ReferenceType.Person => "priletra:PersonId",
                    ReferenceType.Teilnahme => "priletra:TnId",
                    ReferenceType.Mitgliedschaft => "priletra:MemberId",
                    ReferenceType.Kontakt => "priletra:ContactId",
                    ReferenceType.Auftrag => "priletra:ProjectId",
                    ReferenceType.Adresse => "priletra:AddressId",
                    ReferenceType.Benutzer => "priletra:UserId",
                    ReferenceType.Praktikum => "priletra:JobId",
                    ReferenceType.Ressource => "priletra:ResourceId",
                    ReferenceType.Vorgang => "priletra:TicketId",
                    ReferenceType.Vertrag => "priletra:ContractId",
                    ReferenceType.Abschnitt => "priletra:ProjectPartId",
                    ReferenceType.AghAbrechnung => "priletra:AghAbrId",
                    ReferenceType.Dokument => "priletra:DocumentId",
                    ReferenceType.DokuEintrag => "priletra:DocuEntryId",
                };
                // Writes to this instance's XmpMetaData, which belongs to the document last passed
                // to SetDocumentSettings, not necessarily to Document.
                AddOrUpdateXmp(refId, ID.Value.ToString());
            }
            if (TätigkeitID != null)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Praktikum, TätigkeitID.Value);
                AddOrUpdateXmp("priletra:addJobId", TätigkeitID.Value.ToString());
            }
            if (AdressId != null)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Adresse, AdressId.Value);
                AddOrUpdateXmp("priletra:addAddressId", AdressId.Value.ToString());
            }
            if (ResourcenzuweisungID != null)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Ressource, ResourcenzuweisungID.Value);
                AddOrUpdateXmp("priletra:addResourceId", ResourcenzuweisungID.Value.ToString());
            }
            if (TnvAuftragId != null)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Auftrag, TnvAuftragId.Value);
                AddOrUpdateXmp("priletra:addProjectId", TnvAuftragId.ToString());
            }
            if (TemplateDocId != null)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Dokument, TemplateDocId.Value);
                AddOrUpdateXmp("priletra:addTemplateDocId", TemplateDocId.ToString());
            }
            if (MitgliedschaftId != null)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Mitgliedschaft, MitgliedschaftId.Value);
                AddOrUpdateXmp("priletra:addMemberId", MitgliedschaftId.ToString());
            }


            var Texts = SearchReplaceHelper.FindTextInDocument(Document);
            Tokenizer.BeginCollection();
            foreach (var Entry in Texts)
            {
                var MustReplaceFormLetterTokens = this.MustReplaceFormLetterTokens.Invoke(IgnoreFormLetterTokens, Entry.Text);
                if (MustReplaceFormLetterTokens && MustReplaceCompanyTokens.Invoke(MustReplaceFormLetterTokens, Entry.Text) == false)
                {
                    Raldero.Components.UI.ViewModelBase.Log.Debug("Found Token \"" + Entry.Text + "\"");
                    // The callback receives the token result as a string and replaces the exact
                    // source text in both the page text and the form fields.
                    Tokenizer.Collect(Entry.Text, (Result) =>
                    {
                        ReplaceText(Document, Entry.Text, Result);
                    });
                }
            }
            IEnumerable<string> FormTexts = null;
            if (Document.Form != null)
            {
                FormTexts = SearchReplaceHelper.FindTextInDocument(Document.Form);
                foreach (var Entry in FormTexts)
                {
                    var MustReplaceFormLetterTokens = this.MustReplaceFormLetterTokens.Invoke(IgnoreFormLetterTokens, Entry);
                    if (MustReplaceFormLetterTokens && MustReplaceCompanyTokens.Invoke(MustReplaceFormLetterTokens, Entry) == false)
                    {
                        Raldero.Components.UI.ViewModelBase.Log.Debug("Found Form Token \"" + Entry + "\"");
                        Tokenizer.Collect(Entry, (Result) => ReplaceText(Document, Entry, Result));
                    }
                }
            }
            if (!IgnoreFormLetterTokens)
            {
                var CompanyTokenizer = new Raldero.Tokens.Tokenizer(AdressInhaberId.Value, ReferenceType.Kontakt, null);
                AddOrUpdateXmp("priletra:addContactAddressId", AdressInhaberId.ToString());
                var Regex = new Regex(@"\#(Adresse|A)\.SD", RegexOptions.IgnoreCase);
                CompanyTokenizer.BeginCollection();
                foreach (var Entry in Texts)
                {
                    if (ParentCompanyTokens.Any((x) => Entry.Text.StartsWith(x, true, System.Globalization.CultureInfo.CurrentCulture)))
                    {
                        Raldero.Components.UI.ViewModelBase.Log.Debug("Found Company Token \"" + Entry.Text + "\"");
                        var Text = Regex.Replace(Entry.Text, "#SD");
                        CompanyTokenizer.Collect(Text, (Result) => ReplaceText(Document, Text, Result));
                    }
                }
                if (FormTexts != null)
                {
                    foreach (var Entry in FormTexts)
                    {
                        if (ParentCompanyTokens.Any((x) => Entry.StartsWith(x, true, System.Globalization.CultureInfo.CurrentCulture)))
                        {
                            Raldero.Components.UI.ViewModelBase.Log.Debug("Found Company Token \"" + Entry + "\"");
                            var Text = Regex.Replace(Entry, "#SD");
                            CompanyTokenizer.Collect(Text, (Result) => ReplaceText(Document, Text, Result));
                        }
                    }
                }
                // The company tokenizer runs to completion before the main one, and only the main
                // tokenizer's ReplacedTokens are returned.
                await CompanyTokenizer.ExecuteCollection();
            }

            await Tokenizer.ExecuteCollection();
            return Tokenizer.ReplacedTokens;
        }

        private void ReplaceText(Document Document, string SearchText, string ReplaceText)
        {
            // Applies the same replacement to the page text and to the form fields.
            SearchReplaceHelper.ReplaceTextInDocument(Document, SearchText, ReplaceText);
            SearchReplaceHelper.ReplaceTextInDocument(Document.Form, SearchText, ReplaceText);
        }

        /// <summary>
        /// Returns a Stream of this Document
        /// </summary>
        /// <returns></returns>
        public override Stream GetStream(bool UseSelectedSaveFormat = false)
        {
            // Saves into memory in PdfSaveFormat, or in SelectedSaveFormat when
            // UseSelectedSaveFormat is true.
            var Stream = new MemoryStream();
            // This throws a NullReferenceException if no save format is selected and
            // UseSelectedSaveFormat is true.
            var actualSaveFormatForGetStream = UseSelectedSaveFormat ? (SaveFormat)SelectedSaveFormat.Format : PdfSaveFormat;

            InternalDocument.Save(Stream, actualSaveFormatForGetStream);
            Stream.Position = 0;

            // After a PDF save, the internal document is reloaded from the saved bytes and its XMP
            // settings are reapplied, so further edits continue on the saved state. The returned
            // MemoryStream is the same one used to load the reloaded document.
            if (actualSaveFormatForGetStream == Aspose.Pdf.SaveFormat.Pdf)
            {
                _InternalDocument = new Document(Stream);
                SetDocumentSettings(_InternalDocument);
            }
            // Rewind again so the caller reads from the start, whatever loading did to the
            // position.
            Stream.Position = 0;
            return Stream;
        }

        /// <summary>
        /// Save to FileStream
        /// </summary>
        /// <param name="Filename"></param>
        public override void Save(string Filename)
        {
            if (string.IsNullOrWhiteSpace(Filename))
                throw new ArgumentNullException("Filename");
            if (InternalDocument == null)
                throw new ArgumentNullException("InternalDocument");

            // FileMode.Create overwrites an existing file; the content uses SelectedSaveFormat,
            // which must be set.
            using (var Stream = new FileStream(Filename, FileMode.Create))
            {
                GetStream(true).CopyTo(Stream);
                Stream.Flush();
                Stream.Close();
            }
        }

        public override void Save(ref Stream Stream)
        {
            if (InternalDocument == null)
                throw new ArgumentNullException("InternalDocument");
            // Replaces the caller's reference with a new MemoryStream in PdfSaveFormat; the stream
            // passed in is not written to.
            Stream = GetStream();
        }

        public override void Save(ref DirectoryEntryFile FileEntry)
        {
            if (FileEntry == null)
                throw new ArgumentNullException("FileEntry");
            if (InternalDocument == null)
                throw new ArgumentNullException("InternalDocument");
            // Uses PdfSaveFormat rather than the selected format.
            FileEntry.FillWithStream(GetStream(false));
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Closes the streams kept by MergeDocuments, then drops the list so a second call
                // does nothing.
                if (StreamsToDispose != null)
                {
                    foreach (var Stream in StreamsToDispose)
                    {
                        if (Stream != null)
                        {
                            Stream.Close();
                            Stream.Dispose();
                        }
                    }
                    StreamsToDispose = null;
                }
            }
        }

        public IDocumentPaginatorSource AsFixedDocumentSequence()
        {
            // Renders the document to XPS in memory; the stream stays open after return, because
            // the package and the returned sequence are read from it.
            XpsDocumentStream = new MemoryStream();
            var saveOptions = new Aspose.Pdf.XpsSaveOptions();
            InternalDocument.Save(XpsDocumentStream, saveOptions);
            XpsDocumentStream.Position = 0;
            var package = System.IO.Packaging.Package.Open(XpsDocumentStream);

            // Add the Package to the Package Store
            if (System.IO.Packaging.PackageStore.GetPackage(PackageUri) == null)
                System.IO.Packaging.PackageStore.AddPackage(PackageUri, package);

            // Load XpsDocument using Uri
            XpsDocument xpsDocument = new XpsDocument(package, System.IO.Packaging.CompressionOption.Fast, PackageUriString);
            // Repeats until the sequence loads or the user chooses Abort, which rethrows the
            // exception; Retry, Ignore and any other answer try again.
            while (true)
            {
                try
                {
                    InternalFixedDoumentSequence = xpsDocument.GetFixedDocumentSequence();
                    break;
                }
                catch (Exception ex)
                {
                    switch (Svc.Msg.Show("Vorschau erstellen", "Fehler beim Erstellen der Vorschau", "Es ist ein Fehler beim Erstellen der Vorschau aufgetreten. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:<br/><br/>" + ex.Message, Svc.MsgButtons.AbortRetryIgnore, Svc.MsgIcons.Error, Svc.MsgResult.Abort, ex))
                    {
                        case Svc.MsgResult.Abort: throw;
                        case Svc.MsgResult.Retry:
                        case Svc.MsgResult.Ignore:
                        default: continue;
                    }
                }
                break;
            }
            xpsDocument.Close();
            return InternalFixedDoumentSequence;
        }

        /// <summary>
        /// Errors from removing the package are ignored, so the stream is still closed and the
        /// cached sequence cleared.
        /// </summary>
        public void DisposeFixedDocumentSequence()
        {
            try
            {
                System.IO.Packaging.PackageStore.RemovePackage(PackageUri);
            }
            catch (Exception)
            {
            }
            XpsDocumentStream?.Close();
            XpsDocumentStream?.Dispose();
            InternalFixedDoumentSequence = null;
        }

        /// <summary>
        /// One fixed URI is shared by every instance, so the process-wide PackageStore holds at
        /// most one preview package under it, and AsFixedDocumentSequence skips registration while
        /// one is present.
        /// </summary>
        private const string PackageUriString = "memorystream://printstream0815";

        private readonly Uri PackageUri = new Uri(PackageUriString);

        private MemoryStream XpsDocumentStream;

        private IDocumentPaginatorSource InternalFixedDoumentSequence;

        public override void UpdateFields()
        {
        }

        public override void Dispose()
        {
            // Uses the field rather than InternalDocument, so disposing does not create a new
            // document through the lazy getter.
            _InternalDocument?.Dispose();
            XpsDocumentStream?.Dispose();
        }
    }
}
