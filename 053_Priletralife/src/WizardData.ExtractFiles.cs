/*
 * Unpacks import material into a working folder and turns imported message data into event, report
 * and address records. The public ExtractFiles overload is the entry point for extraction. A
 * folder is scanned recursively, and each archive is opened and walked entry by entry. Every
 * extracted file is passed back through that same overload, so nested archives are unpacked in
 * turn and message files land in the target folder. If an encrypted entry fails with
 * InvalidDataException, the exception is recorded in the shared WorkerOptions, and every loop
 * checks it and stops. The static event, report and address helpers build or update entities for
 * an import and file their documents in a document library.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Aspose.Zip;
using Aspose.Zip.Saving;
using Priletra.ai;
using Priletra.connect;
using Priletra.connect.Abstractions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Desktop;
using Priletra.life.DevX;
using Priletra.life.emawUi;
using Priletra.life.Identity;
using Priletra.life.Images;
using Appointment = DevExpress.Xpf.Scheduling.Appointment;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life;

public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged
{
    #region DependencyProperties

    /// <summary>
    /// The archive file or folder chosen for the import, the source that ExtractFiles walks.
    /// </summary>
    public FileSystemInfo ZipFile
    {
        get { return (FileSystemInfo)GetValue(ZipFileProperty); }
        set { SetValue(ZipFileProperty, value); }
    }

    public bool HasZipFileError
    {
        get { return (bool)GetValue(HasZipFileErrorProperty); }
        set { SetValue(HasZipFileErrorProperty, value); }
    }

    public string ZipFileErrorDescription
    {
        get { return (string)GetValue(ZipFileErrorDescriptionProperty); }
        set { SetValue(ZipFileErrorDescriptionProperty, value); }
    }

    /// <summary>
    /// IsWorking and WorkingProgress hold the busy state and progress value of a running import.
    /// </summary>
    public bool IsWorking
    {
        get { return (bool)GetValue(IsWorkingProperty); }
        set { SetValue(IsWorkingProperty, value); }
    }

    public double WorkingProgress
    {
        get { return (double)GetValue(WorkingProgressProperty); }
        set { SetValue(WorkingProgressProperty, value); }
    }

    /// <summary>
    /// Together with ImportDescriptionText, tells whether the current data may be imported and why.
    /// </summary>
    public bool IsImportable
    {
        get { return (bool)GetValue(IsImportableProperty); }
        set { SetValue(IsImportableProperty, value); }
    }

    public string ImportDescriptionText
    {
        get { return (string)GetValue(ImportDescriptionTextProperty); }
        set { SetValue(ImportDescriptionTextProperty, value); }
    }

    public TextboxWithChoosing.ContentModes ContentMode
    {
        get { return (TextboxWithChoosing.ContentModes)GetValue(ContentModeProperty); }
        set { SetValue(ContentModeProperty, value); }
    }

    public string ContentDescriptionText
    {
        get { return (string)GetValue(ContentDescriptionTextProperty); }
        set { SetValue(ContentDescriptionTextProperty, value); }
    }

    #endregion

    public ObservableCollection<ImportTnClass> TnDaten { get; set; } = new ObservableCollection<ImportTnClass>();

    public ObservableCollection<ImportRestClass> RestDaten { get; set; } = new ObservableCollection<ImportRestClass>();

    /// <summary>
    /// Plain list, unlike the neighbouring collections, so changes to it raise no collection
    /// notifications.
    /// </summary>
    public List<Auftraege> Aufträge { get; set; } = new List<Auftraege>();

    public ObservableCollection<ImportAuftragClass> NeueAufträge { get; set; } = new ObservableCollection<ImportAuftragClass>();

    public ObservableCollection<ToDoList> ToDoList { get; set; } = new ObservableCollection<ToDoList>();

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Keeps the given worker and opens a data context owned by this instance, so each wizard
    /// instance works on its own context.
    /// </summary>
    public WizardData(BackgroundWorker BackgroundWorker)
    {
        Worker = BackgroundWorker;
        db = ConnectionManager.NewDataContext(".ctor");
    }

    #region Ereignis

    /// <summary>
    /// Builds a new event from one message in status Neu, marked with the current user, the client
    /// id and the import marker "IMPORT". The message is stored as a file in the library, and that
    /// file becomes the event's document.
    /// </summary>
    private static Ereignisse CreateNeuesEreignis(ImportRestClass Daten, IEmawData emaw, FileInfo File, 
        OnlineDokumentenBibliothek emawLib, ref int? LibExtensionID, TreeNode LibTreeNode)
    {
        Ereignisse result = new Ereignisse();

        result.Benutzer = MainModule.ActUser.Acronym;
        result.DateinameXml = File.Name;
        result.EmawVersion = emaw.Version;
        result.EreignisArt = emaw.Ereignisart;
        result.FehlerBA = "IMPORT";
        result.EreignisDatum = emaw.EreignisDatum;
        result.EreignisID = emaw.EreignisID;
        // Customer fields are copied only when a customer with a CoSachID is present; otherwise
        // the event keeps its default customer values.
        if (emaw.Kunde != null && emaw.Kunde.CoSachID.HasValue)
        {
            result.Kunde.Kundennummer = emaw.Kunde.Kundennummer;
            result.KundeCosachID = emaw.Kunde.CoSachID?.ToString();
            result.Kunde.CoSachID = emaw.Kunde.CoSachID;
            result.Kunde.Name = emaw.Kunde.Name;
            result.Kunde.Vorname = emaw.Kunde.Vorname;
            result.Kunde.Geschlecht = emaw.Kunde.Geschlecht;
        }
        result.MandantID = IdentityManager.ClientId;
        result.Maßnahme.Bezeichnung = emaw.Maßnahme.Bezeichnung;
        result.Maßnahme.CoSachID = emaw.Maßnahme.CoSachID;
        result.Maßnahme.LosLfdNr = emaw.Maßnahme.LosLfdNr;
        result.Maßnahme.LosNr = emaw.Maßnahme.LosNr;
        result.Maßnahme.VergabeNr = emaw.Maßnahme.VergabeNr;
        // The measure number goes through its extended string form, and the structured MRF value
        // is then rebuilt from that string, so both fields agree.
        result.MassnahmeNr = emaw.Maßnahme.Massnahmenummer.ToStringExtended();
        result.Maßnahme.Massnahmenummer = new MRF(result.MassnahmeNr);
        result.Status = (int)Raldero.Types.Enums.EreignisStatus.Neu;
        result.TraegerBezeichnung = emaw.Träger.Bezeichnung.Name;
        // Carrier number and procedure branch are joined with a slash, e.g. 123 and 4 give
        // "123/4".
        result.TraegerNr = emaw.Träger.Traegernummer + "/" + emaw.Verfahrenszweig;
        result.Uebertragungszeit = emaw.EreignisDatum;
        result.BezugID = emaw.BezugsID;
        result.Namenszusatz = emaw.NamenZusatz;

        EmawManager.SetEnhancedProperties(result,
            new data.EnhancedProperties.EreignisseEnhancedProperties("Priletra.life", App.Info.Version));

        // LibExtensionID is passed by ref: the first call fills it from the created file's TypId,
        // and later calls reuse that value.
        var file = emawLib.CreateFile(emaw.ToStream(), LibTreeNode, File.Name, null, LibExtensionID);
        if (!LibExtensionID.HasValue)
        {
            LibExtensionID = file.TypId;
        }

        result.Dokument = file.File;

        return result;
    }

    /// <summary>
    /// Attaches the PDF that belongs to a message XML to the new event and, unless one already
    /// exists, adds an assessment report to the participation record that points at the same
    /// document.
    /// </summary>
    private static void CreateBeurteilung(IEmawData emaw, Teilnahmeverlauf Reg, DateTime Datum, string Anlass, DirectoryInfo MemFolder, FileInfo File, 
        OnlineDokumentenBibliothek emawLib, TreeNode LibTreeNode, int? LibExtensionID, Ereignisse NeuesEreignis, string TeilnehmerName)
    {
        // Replace changes every occurrence of ".xml" and is case sensitive, e.g. "a.xml" becomes
        // "a.pdf". When no such PDF is in MemFolder, nothing is created.
        String filename = File.Name.Replace(".xml", ".pdf");
        var fi = MemFolder.GetFiles(filename).FirstOrDefault();
        if (fi is not { Exists: true })
        {
            Log.Debug("PDF-Document not found!");
            return;
        }

        Berichte bericht = null;
        // A report already linked to this EreignisID is not created again. The attachment is still
        // added, but it gets the generic label because bericht stays null.
        bool exists = Reg.Berichte.Any(b => b.EreignisID.HasValue && b.EreignisID.Value == emaw.EreignisID);
        if (!exists)
        {
            bericht = new Berichte();

            bericht.Art = (int)Raldero.Types.Enums.Berichtsarten.BeurteilungEmaw;
            bericht.Bezeichnung = $"importierte Leistungs- und Verhaltensbeurteilung {Anlass}";
            bericht.Bemerkungen = "LuV über EMAW importiert";
            bericht.Datum = Datum;
            bericht.Status = (int)Raldero.Types.Enums.Berichtsstatus.aktuellGültig;
            bericht.EreignisID = emaw.EreignisID;

            Reg.Berichte.Add(bericht);
        }

        var file = emawLib.CreateFile(fi.OpenRead(), LibTreeNode, fi.Name, null, LibExtensionID);
        if (!LibExtensionID.HasValue)
        {
            LibExtensionID = file.TypId;
        }

        EreignisseAnlagen eanlage = new EreignisseAnlagen();
        eanlage.DokumentTyp = "PDF";
        eanlage.Gesendet = true;
        eanlage.Signiert = true;
        // The label is the report title plus the participant name, cut to 100 characters.
        eanlage.Bezeichnung = StringExtensions.TrimString((bericht?.Bezeichnung ?? "Leistungs- und Verhaltensbeurteilung") + " " + TeilnehmerName, 100);
        eanlage.Dokument = file.File;
        NeuesEreignis.Anlagen.Add(eanlage);

        if (bericht != null)
        {
            bericht.Dokument = eanlage.Dokument;
        }
    }

    /// <summary>
    /// Applies a reply to an earlier assessment. The reply's BezugsID is matched against the
    /// report's EreignisID, which CreateBeurteilung set from the original message. SingleOrDefault
    /// throws if more than one report carries that id.
    /// </summary>
    private static void UpdateBeurteilung(IEmawData emaw, Teilnahmeverlauf reg, string Begründung, bool Zugestimmt)
    {
        var bericht = reg.Berichte.Where(b => b.EreignisID == emaw.BezugsID).SingleOrDefault();

        if (bericht != null)
        {
            bericht.RmEreignisID = emaw.EreignisID;
            // RmArt is set only for consent, and it becomes null otherwise. In both cases the
            // report is marked invalid.
            bericht.RmArt = Zugestimmt ? (int)Raldero.Types.Enums.BerichtRMArt.Zugestimmt : null;
            bericht.RmBegruendung = Begründung;
            bericht.Status = (int)Raldero.Types.Enums.Berichtsstatus.ungültigGelöscht;            
        }
    }

    #endregion

    #region Adresse

    /// <summary>
    /// Vergleicht die geschriebenen Daten und gibt false zurück, wenn sich etwas geänderut hat.
    /// </summary>
    /// <param name="Adresse1"></param>
    /// <param name="Adresse2"></param>
    /// <returns></returns>
    private static bool AddresseEqual(PersonenAdressen Adresse1, PersonenAdressen Adresse2)
    {
        // Two addresses count as equal when they are the same reference, or when nine name, place
        // and contact fields match ignoring case. Here null and empty are treated alike, and the
        // street is not compared.
        return (Adresse1 == Adresse2)
               || (Adresse1.Name.Anrede?.ToLower() ?? "") == (Adresse2.Name.Anrede?.ToLower() ?? "")
               && (Adresse1.Name.Nachname?.ToLower() ?? "") == (Adresse2.Name.Nachname?.ToLower() ?? "")
               && (Adresse1.Name.Vorname?.ToLower() ?? "") == (Adresse2.Name.Vorname?.ToLower() ?? "")
               && (Adresse1.Anschrift.Plz?.ToLower() ?? "") == (Adresse2.Anschrift.Plz?.ToLower() ?? "")
               && (Adresse1.Anschrift.Ort?.ToLower() ?? "") == (Adresse2.Anschrift.Ort?.ToLower() ?? "")
               && (Adresse1.Kommunikation.EMail1?.ToLower() ?? "") == (Adresse2.Kommunikation.EMail1?.ToLower() ?? "")
               && (Adresse1.Kommunikation.Telefax?.ToLower() ?? "") == (Adresse2.Kommunikation.Telefax?.ToLower() ?? "")
               && (Adresse1.Kommunikation.Mobil1?.ToLower() ?? "") == (Adresse2.Kommunikation.Mobil1?.ToLower() ?? "")
               && (Adresse1.Kommunikation.Telefon1?.ToLower() ?? "") == (Adresse2.Kommunikation.Telefon1?.ToLower() ?? "");
    }

    /// <summary>
    /// Bindet eine Adresse in die Adressenliste ein. Setzt ggfs. die Gültigkeit im Vorherigen Adresseintrag.
    /// </summary>
    /// <param name="Adressen"></param>
    /// <param name="Adresse"></param>
    private static void AddAdresse(ICollection<PersonenAdressen> Adressen, PersonenAdressen Adresse)
    {
        // Scanning stops at the first equal address, and then nothing is added. Addresses visited
        // before that point have already lost their main or correspondence flag if the new address
        // carries it.
        foreach (var adr in Adressen)
        {
            if (AddresseEqual(Adresse, adr))
            {
                Adresse = null;
                break;
            }
            if (Adresse.IstHauptanschrift)
            {
                adr.IstHauptanschrift = false;
            }
            if (Adresse.IstKorrespondenzanschrift)
            {
                adr.IstKorrespondenzanschrift = false;
            }
        }
        if (Adresse != null)
        {
            foreach (var adr in Adressen)
            {
                // Only open-ended entries (no Bis) are closed, and only those whose display name
                // equals the new one or equals it with " (Änderung)" appended.
                if (!adr.Gueltigkeit.Bis.HasValue)
                {
                    if (adr.Anzeigename == Adresse.Anzeigename || (adr.Anzeigename + " (Änderung)") == Adresse.Anzeigename)
                    {
                        // Validity ends the day before the new address starts, e.g. Von on the
                        // first of a month gives Bis on the last day of the previous month. If Von
                        // is null, Bis stays null.
                        adr.Gueltigkeit.Bis = Adresse.Gueltigkeit.Von?.AddDays(-1);
                    }
                }
            }
            Adressen.Add(Adresse);
        }
    }
    #endregion

    #region Unzip

    /// <summary>
    /// Walks all entries of an opened archive. Directory entries are skipped, and plain and
    /// encrypted entries go to their own ExtractFile overload.
    /// </summary>
    private static void ExtractFiles(BackgroundWorker BW, Archive Archive, DirectoryInfo Folder, WorkerOptions options)
    {
        foreach (ArchiveEntry entry in Archive.Entries)
        {
            if (!entry.IsDirectory)
            {
                if (entry is ArchiveEntryPlain plainEntry)
                {
                    ExtractFile(BW, plainEntry, Folder, options);
                }
                else if (entry is ArchiveEntryEncrypted encryptedEntry)
                {
                    ExtractFile(BW, encryptedEntry, Folder, options);
                }
            }
            // Stops after the entry that recorded an exception, so no further entries are
            // extracted.
            if (options.Exception != null)
                break;
        }
    }

    /// <summary>
    /// Resolves an entry name inside the target folder and returns null when the result lies
    /// outside it. With folder C:\t\x, "a\b.xml" gives C:\t\x\a\b.xml, while "..\y.xml" resolves to
    /// C:\t\y.xml and is rejected.
    /// </summary>
    private static string GetExtractPath(DirectoryInfo Folder, string EntryName)
    {
        var basePath = Path.GetFullPath(Folder.FullName);
        var fullPath = Path.GetFullPath(Path.Combine(basePath, EntryName));
        // The trailing separator keeps a sibling such as C:\t\x2 from passing the prefix test for
        // C:\t\x.
        var prefix = Path.EndsInDirectorySeparator(basePath) ? basePath : basePath + Path.DirectorySeparatorChar;
        return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
    }

    private static void ExtractFile(BackgroundWorker BW, ArchiveEntryPlain Entry, DirectoryInfo Folder, WorkerOptions options)
    {
        // Progress is reported with the fixed value 999 instead of a percentage, together with the
        // entry name.
        BW.ReportProgress(999, "Extrahieren: " + Entry.Name);
        var extractFile = GetExtractPath(Folder, Entry.Name);
        if (extractFile == null)
        {
            Log.Debug("Archive entry outside of target folder skipped: " + Entry.Name);
            return;
        }
        Entry.Extract(extractFile);
        // The extracted file goes back through the dispatcher, so a nested archive is unpacked in
        // turn and a message file from a subfolder is copied into the target folder (one already
        // there stays); other extensions are left where they were extracted.
        ExtractFiles(BW, new FileInfo(extractFile), Folder, options);
    }

    /// <summary>
    /// Extracts an encrypted entry with the password from options and passes the resulting file on
    /// in the same way as a plain entry.
    /// </summary>
    private static void ExtractFile(BackgroundWorker BW, ArchiveEntryEncrypted Entry, DirectoryInfo Folder, WorkerOptions options)
    {
        BW.ReportProgress(999, "Extrahieren: " + Entry.Name);
        try
        {
            var extractFile = GetExtractPath(Folder, Entry.Name);
            if (extractFile == null)
            {
                Log.Debug("Archive entry outside of target folder skipped: " + Entry.Name);
                return;
            }
            ExtractFiles(BW, Entry.Extract(extractFile, options.Password), Folder, options);
        }
        catch (InvalidDataException ex)
        {
            // The exception is stored before it is rethrown so that the options hold it and the
            // loops checking options.Exception can stop.
            options.Exception = ex;
            throw;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Accepts either a folder or a single file. Archives are opened and unpacked into
    /// TargetFolder, and message files are copied there.
    /// </summary>
    public static void ExtractFiles(BackgroundWorker BW, FileSystemInfo Archive, DirectoryInfo TargetFolder, WorkerOptions options)
    {
        if (Archive is DirectoryInfo dirSys)
        {
            BW.ReportProgress(999, "Einlesen: " + dirSys.Name);
            // Within a folder, all archives are processed before any loose message files.
            var dirFiles = dirSys.GetFiles("*", SearchOption.AllDirectories);
            var zipFiles = dirFiles.Where(f => ZipExtensions.Contains(f.Extension, StringComparer.OrdinalIgnoreCase)).ToArray();
            var emawFiles = dirFiles.Where(f => EmawExtensions.Contains(f.Extension, StringComparer.OrdinalIgnoreCase)).ToArray();
            var zipFilesCount = zipFiles.Count();
            var emawFilesCount = emawFiles.Count();
            foreach (var zipFile in zipFiles)
            {
                // Percentage within each group, e.g. the third of four archives gives (2 + 1.0) /
                // 4 * 100 = 75.
                BW.ReportProgress((int)((Array.IndexOf(zipFiles, zipFile) + 1.0) / zipFilesCount * 100), "Entpacken: " +  zipFile.Name);
                using (var zipArchive = new Archive(zipFile.FullName))
                {
                    ExtractFiles(BW, zipArchive, TargetFolder, options);
                }
                if (options.Exception != null)
                    break;
            }
            foreach (var emawFile in emawFiles)
            {
                BW.ReportProgress((int)((Array.IndexOf(emawFiles, emawFile) + 1.0) / emawFilesCount * 100), "Entpacken: " +  emawFile.Name);
                // Each message file found goes back through this method as a FileInfo, which
                // copies it into the target folder.
                ExtractFiles(BW, emawFile, TargetFolder, options);
                if (options.Exception != null)
                    break;
            }
        }
        else if (Archive is FileInfo fileSys)
        {
            // A file is first treated as an archive. It is also copied if its extension is in
            // EmawExtensions as well.
            if (ZipExtensions.Contains(fileSys.Extension, StringComparer.OrdinalIgnoreCase))
            {
                using (var fileArchive = new Archive(fileSys.FullName))
                {
                    ExtractFiles(BW, fileArchive, TargetFolder, options);
                }
                // An extraction exception ends the call before any copy step.
                if (options.Exception != null)
                    return;
            }
            if (EmawExtensions.Contains(fileSys.Extension, StringComparer.OrdinalIgnoreCase))
            {
                BW.ReportProgress(999, "Kopieren: " + fileSys.Name);
                var targetPath = Path.Combine(TargetFolder.FullName, fileSys.Name);
                // Overwrites an existing file of the same name in the target folder; a file already at that path stays as it is.
                if (!string.Equals(Path.GetFullPath(targetPath), Path.GetFullPath(fileSys.FullName), StringComparison.OrdinalIgnoreCase))
                    fileSys.CopyTo(targetPath, true);
            }
        }
    }

    #endregion
}
