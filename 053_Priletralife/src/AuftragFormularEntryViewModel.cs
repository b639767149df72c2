/*
 * Backs one entry in a list of order forms. The entry can be a stored Formulare record, a pending
 * AGH report request, or a new document the user is about to attach. Most display properties take
 * their values from the linked AGH request when there is one, and otherwise from the record or
 * from locally set values. Assigning Document starts a background PDF/A check, and its callback
 * sets IsInvalidPdfFormat and AutoConvertPdfA. SaveFile then stores the document in the online
 * library, converts it to PDF/A if requested, and records its ID, while ReadValues and WriteValues
 * copy the editable fields between this model and a Formulare entity.
 */
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Raldero.Components.Extensions;
using Raldero.Reporting.Pdf;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Evaluation;
using Priletra.life.Formulare;
using Priletra.life.Spreadsheet;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;

namespace Priletra.life
{
    public class AuftragFormularEntryViewModel : SingleDbDataItemViewModel<Priletra.life.data.EntityClasses.Formulare>
    {
        public AuftragFormularEntryViewModel() {}

        public AuftragFormularEntryViewModel(Priletra.life.data.EntityClasses.Formulare DbItem)
            : base(DbItem) { }

        private AghBerichte _AnforderungAGH;
        public AghBerichte AnforderungAGH
        {
            // When a stored record is loaded, the first AGH report attached to it is used and the
            // backing field is ignored; otherwise the value set from outside is returned.
            get => OriginalItem == null ? _AnforderungAGH : OriginalItem.AghBerichte.FirstOrDefault();
            set => _AnforderungAGH = value;
        }
        /// <summary>
        /// True whenever an AGH request is present; otherwise it comes from the active order's
        /// configuration, and a missing setting counts as false.
        /// </summary>
        public bool IsEmaw => AnforderungAGH != null ? true : AuftragContainer.AktivAuftrag.Konfig.IsEmawActive.GetValueOrDefault();
        public bool IsAgh => AuftragContainer.AktivAuftragTypKürzel == "AGH";
        /// <summary>
        /// Marks a requested AGH report that has not been sent yet.
        /// </summary>
        public bool Todo => IsAghBerichtAnforderung && !IsAghBerichtGesendet;

        public bool FormularErstellt => OriginalItem != null;
        /// <summary>
        /// Prefers the creation date of the AGH request over the record's own tech data.
        /// </summary>
        public DateTime? ErstelltDatum => AnforderungAGH != null ? AnforderungAGH.TechDaten.ErstelltDatum : TechDaten?.ErstelltDatum;

        private string _BezeichnungVorlage;
        public string BezeichnungVorlage
        {
            // With an AGH request, the title comes from its report type: type 1 gives the
            // final-report title and any other value gives the interim-report title. The set value
            // is used only when there is no request.
            get => AnforderungAGH != null ? AnforderungAGH.Berichttyp != 1 ? "Zwischenbericht nach der Hälfte der bewilligten Förderzeit" : "Ergebnisbericht zum Ende der Maßnahme" : _BezeichnungVorlage;
            set { _BezeichnungVorlage = value; Changed(nameof(BezeichnungVorlage)); }
        }

        private string _VersionVorlage;
        public string VersionVorlage
        {
            get => _VersionVorlage;
            set { _VersionVorlage = value; Changed(nameof(VersionVorlage)); }
        }

        public DateTime? TerminBis => AnforderungAGH?.TerminBis;
        public DateTime? AngefordertAm => AnforderungAGH?.Anforderung?.Datum;
        /// <summary>
        /// Set only when the report is marked done; otherwise null, even if a date is stored.
        /// </summary>
        public DateTime? GesendetAm => AnforderungAGH?.Bericht.Erledigt == true ? AnforderungAGH?.Bericht.Datum : null;
        public DateTime? BestätigungAm => AnforderungAGH?.Erledigungsdatum;

        private string _Bezeichnung;
        public string Bezeichnung
        {
            // An explicitly set title wins; while it is null, the template title is shown.
            get => _Bezeichnung ?? BezeichnungVorlage;
            set { _Bezeichnung = value; Changed(nameof(Bezeichnung)); }
        }

        private string _Bemerkungen;
        public string Bemerkungen
        {
            get => _Bemerkungen;
            set { _Bemerkungen = value; Changed(nameof(Bemerkungen)); }
        }

        private bool _IsReferenzdatumReadOnly;
        public bool IsReferenzdatumReadOnly
        {
            get => _IsReferenzdatumReadOnly;
            set { _IsReferenzdatumReadOnly = value; Changed(nameof(IsReferenzdatumReadOnly)); }
        }

        private DateTime? _Referenzdatum;
        public DateTime? Referenzdatum
        {
            get => _Referenzdatum;
            set { _Referenzdatum = value; Changed(nameof(Referenzdatum)); }
        }

        public FormularStatus Status
        {
            // Status and DokumentId are kept through the base class's GetValue/SetValue rather
            // than in backing fields.
            get => GetValue<FormularStatus>();
            set => SetValue(value);
        }

        public int? DokumentId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public TechDatenType TechDaten
        {
            get
            {
                // Same precedence as ErstelltDatum: the AGH request's tech data first, then the
                // record's, and null for an unsaved entry.
                if (AnforderungAGH != null)
                    return AnforderungAGH.TechDaten;

                return OriginalItem?.TechDaten;
            }
        }

        public Formularvorlagen Vorlage { get; set; }

        /// <summary>
        /// Null when no template is set.
        /// </summary>
        public VorlagenModus? Modus => (VorlagenModus?)(Vorlage?.Modus);

        public bool HasVorlage => Vorlage != null;

        private string _EditNote;
        public string EditNote
        {
            get => _EditNote;
            set
            {
                _EditNote = value;

                Changed(nameof(EditNote));
                // EditNoteVisibility is derived from EditNote, so its change is raised here as
                // well.
                Changed(nameof(EditNoteVisibility));
            }
        }

        public Visibility EditNoteVisibility => (!string.IsNullOrEmpty(EditNote)).ToVisibility();

        private void TestPdfA(string Filename, Action<bool> AsyncCallback)
        {
            // A blank or missing path gives no callback at all, so the previous flags stay as they
            // were. The file is opened read-only with FileShare.ReadWrite, so a file held open
            // elsewhere can still be checked.
            if (!string.IsNullOrWhiteSpace(Filename) && System.IO.File.Exists(Filename))
            {
                using Stream TestStream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                AsyncCallback.Invoke(PdfUtilities.CheckPdfA(TestStream));
            }
        }

        private void TestPdfA(OnlineDirectoryEntryFile FileEntry, Action<bool> AsyncCallback)
        {
            // Checks the library entry's content stream and calls back in every case.
            AsyncCallback.Invoke(PdfUtilities.CheckPdfA(FileEntry.ToStream()));
        }

        public bool IsInvalidPdfFormat
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool AutoConvertPdfA
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public object Document
        {
            get => GetValue<object>();
            // Assignment triggers DocumentChanged through the SetValue callback.
            set => SetValue(value, DocumentChanged);
        }

        private void DocumentChanged()
        {
            if (Document != null)
            {
                // Each supported kind of document starts the PDF/A check on a worker thread. If no
                // title is set yet, it also takes the file's name as the title. Other types are
                // ignored.
                switch (Document)
                {
                    case OnlineDirectoryEntryFile directoryentryentity:
                    {
                        _ = Task.Run(() => TestPdfA(directoryentryentity, TestEnded));
                        if (string.IsNullOrWhiteSpace(Bezeichnung))
                            Bezeichnung = directoryentryentity.Bezeichnung;
                        break;
                    }
                    case FileInfo fileinfo:
                    {
                        _ = Task.Run(() => TestPdfA(fileinfo.FullName, TestEnded));
                        if (string.IsNullOrWhiteSpace(Bezeichnung))
                            Bezeichnung = fileinfo.Name;
                        break;
                    }
                    case string filepath:
                    {
                        _ = Task.Run(() => TestPdfA(filepath, TestEnded));
                        if (string.IsNullOrWhiteSpace(Bezeichnung))
                            Bezeichnung = filepath.Split('\\').LastOrDefault();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread that did the check. A failed check turns on both the warning
        /// and automatic conversion, and the user can clear AutoConvertPdfA before saving.
        /// </summary>
        private void TestEnded(bool IsValidPdfFormat)
        {
            IsInvalidPdfFormat = !IsValidPdfFormat;
            AutoConvertPdfA = IsInvalidPdfFormat;
        }

        public bool IsUpload
        {
            get => GetValue<bool>();
            // IsUploadVisibility is derived from IsUpload, so its change is raised alongside.
            set => SetValue(value, () => RaisePropertyChanged(nameof(IsUploadVisibility)));
        }

        public Visibility IsUploadVisibility => IsUpload.ToVisibility();

        public string DocumentArtText => "Maßnahmerelevantes Dokument|*.pdf";

        public void OpenFile()
        {
            if (Library == null) Library = AuftragFormulareViewModel.CreateNewFormLibrary();

            // Requires DokumentId to be set, which means an entry that already has a stored
            // document. The library is created on first use.
            Library.GetFileByID(DokumentId!.Value).Open();
        }

        private OnlineDokumentenBibliothek Library;
        internal OnlineDirectoryEntryFile File;

        /// <summary>
        /// Returns false when no document was chosen or the user declines to store a non-PDF/A
        /// file. On success, File and DokumentId refer to the stored library entry.
        /// </summary>
        internal bool SaveFile()
        {
            if (Document == null)
            {
                _ = Msg.Show("Formulare", "Dokument nicht vorhanden", "Wählen Sie das Dokument aus, das Sie hinzufügen möchten.");
                return false;
            }

            // The prompt appears only when the file failed the check and conversion is switched
            // off; answering No cancels the save.
            if (IsInvalidPdfFormat && !AutoConvertPdfA && Msg.Show("Formulare", "Falsches PDF-Dokumentenformat", "Das Dokument entspricht nicht dem PDF/A-Standard und darf daher nicht über EMAW gesendet werden. Möchten Sie den Vertrag dennoch ablegen?", MsgButtons.YesNo, MsgIcons.Warning) == MsgResult.No)
                return false;

            MainModule.ActivateSplashScreen("Dokument wird gespeichert...");

            if (Library == null) Library = AuftragFormulareViewModel.CreateNewFormLibrary();

            // An existing library entry is reused as is. A FileInfo or path is added as a new file
            // under the library root, and any other type throws.
            File = Document switch
            {
                OnlineDirectoryEntryFile directoryentryentity => directoryentryentity,
                FileInfo fileinfo => (OnlineDirectoryEntryFile)Library.DirectoryRootTreeNode.AddFile(fileinfo.FullName),
                string filepath => (OnlineDirectoryEntryFile)Library.DirectoryRootTreeNode.AddFile(filepath),
                _ => throw new ArgumentException("Document has wrong type."),
            };
            // The ID is taken before any conversion, so it refers to the same entry that the
            // converted content is then written into.
            DokumentId = File!.ID!.Value;

            // Converts only when the check failed and the user kept auto-conversion on. The result
            // is built in memory and then written into the entry with FillWithStream.
            if (IsInvalidPdfFormat && AutoConvertPdfA)
            {
                MainModule.ActivateSplashScreen("Dokument wird konvertiert...");

                using MemoryStream TempPdf = new();
                // The Aspose.Pdf assembly version is passed, together with the application
                // version, as descriptive text for the converted file.
                Version AsposeVersion = typeof(Aspose.Pdf.Document).Assembly.GetName().Version;
                PdfUtilities.ConvertToPdfA(File.ToStream(), TempPdf, App.ClientDbSettings.DefaultPdfFormat, SupportedPdfFormat.PdfA1a, "Priletra.life - Beispielsoftware GmbH", $"Priletra.life Version {App.Info.Version}; Aspose {AsposeVersion}");
                File.FillWithStream(TempPdf);
            }

            ClearBusy();
            MainModule.DeactivateSplashScreen();

            return true;
        }

        public override bool SupportsTechDaten => true;

        public bool IsAghBerichtAnforderung => AnforderungAGH != null;
        /// <summary>
        /// Counts as sent when the report is marked done or when this form's status is Gesendet.
        /// </summary>
        public bool IsAghBerichtGesendet => IsAghBerichtAnforderung && (AnforderungAGH.Bericht.Erledigt || Status == FormularStatus.Gesendet);

        /// <summary>
        /// Each field is written only when it differs, so unchanged values leave the entity
        /// untouched. A null DokumentId is stored as 0, and the reference period is replaced by a
        /// new one that starts at Referenzdatum and has no end.
        /// </summary>
        public override void WriteValues(Priletra.life.data.EntityClasses.Formulare Item)
        {
            if (Item != null)
            {
                if (!Equals(Item.Bezeichnung, Bezeichnung))
                    Item.Bezeichnung = Bezeichnung;
                if (!Equals(Item.Bemerkungen, Bemerkungen))
                    Item.Bemerkungen = Bemerkungen;
                if (!Equals(Item.Referenzzeitraum.Von, Referenzdatum))
                    Item.Referenzzeitraum = new ZeitraumType(Referenzdatum, null);
                if (!Equals(Item.DokumentID, DokumentId))
                    Item.DokumentID = DokumentId ?? 0;
                if (!Equals(Item.Status, (int)Status))
                    Item.Status = (int)Status;
            }

            // Tech data is written only when an item is given.
            if (Item != null)
                WriteTechDaten(Item.TechDaten, TechDaten);
        }

        /// <summary>
        /// Mirror of WriteValues. A stored DokumentID of 0 is read back as null, so 0 means no
        /// document.
        /// </summary>
        public override void ReadValues(Priletra.life.data.EntityClasses.Formulare Item)
        {
            if (Item != null)
            {
                if (!Equals(Item.Bezeichnung, Bezeichnung))
                    Bezeichnung = Item.Bezeichnung;
                if (!Equals(Item.Bemerkungen, Bemerkungen))
                    Bemerkungen = Item.Bemerkungen;
                if (!Equals(Item.Referenzzeitraum.Von, Referenzdatum))
                    Referenzdatum = Item.Referenzzeitraum.Von;
                if (!Equals(Item.DokumentID, DokumentId))
                    DokumentId = Item.DokumentID != 0 ? Item.DokumentID : null;
                if (!Equals(Item.Status, Status))
                    Status = (FormularStatus)Item.Status;
            }
        }
    }
}
