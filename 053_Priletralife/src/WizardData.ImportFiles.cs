/*
 * Reads every XML message in a folder into the wizard's in-memory import lists and runs on a
 * background worker that receives progress reports. ImportFiles first loads the client's
 * non-deleted orders with their related data. It then reads each file in name order: it checks the
 * version, parses the message and skips any event whose ID already exists in the database.
 * Messages that name a customer are merged into a participant in TnDaten by a handler chosen from
 * the version string. Messages with no customer are grouped in RestDaten by event ID. Parse and
 * integration failures go to ImportErrors, and the skipped files are written to a temporary file
 * and announced in a dialog.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using data = Priletra.life.data;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Raldero.Types;
using Priletra.life.iNline2Service;
using Priletra.life.emawUi;
using Priletra.life.data.EntityClasses;
using Priletra.emaw.Core;
using Priletra.life.Enumerations;
using Priletra.life.Types;
using Priletra.life.Identity;
using Priletra.life.InlineService;

namespace Priletra.life
{
    public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged
    {

        #region Propertys

        /// <summary>
        /// Any change to ZipFile calls OnZipFileChanged.
        /// </summary>
        public static readonly DependencyProperty ZipFileProperty =
            DependencyProperty.Register("ZipFile", typeof(FileSystemInfo),
                typeof(WizardData), new UIPropertyMetadata(null, OnZipFileChanged));
        /// <summary>
        /// Lower bound for event dates. Only messages that name a customer are checked against it.
        /// Earlier events are listed as "[dated before 1900]" and skipped.
        /// </summary>
        private static DateTime FirstDate = new DateTime(1900,1,1);

        private static readonly string[] ZipExtensions = new[] {
            ".zip",
            ".tar",
            ".tar.gz"
        };

        private static readonly string[] EmawExtensions = new[] {
            ".xml",
            ".pdf"
        };

        public static readonly DependencyProperty HasZipFileErrorProperty =
            DependencyProperty.Register("HasZipFileError", typeof(bool),
                typeof(WizardData), new UIPropertyMetadata(false));

        public static readonly DependencyProperty ZipFileErrorDescriptionProperty =
            DependencyProperty.Register("ZipFileErrorDescription", typeof(string),
                typeof(WizardData), new UIPropertyMetadata(null));

        public static readonly DependencyProperty IsWorkingProperty =
            DependencyProperty.Register("IsWorking", typeof(bool),
                typeof(WizardData), new UIPropertyMetadata(false));

        public static readonly DependencyProperty WorkingProgressProperty =
            DependencyProperty.Register("WorkingProgress", typeof(double),
                typeof(WizardData), new UIPropertyMetadata((double)0));

        public static readonly DependencyProperty IsImportableProperty =
            DependencyProperty.Register("IsImportable", typeof(bool),
                typeof(WizardData), new UIPropertyMetadata(false));

        public static readonly DependencyProperty ImportDescriptionTextProperty =
            DependencyProperty.Register("ImportDescriptionText", typeof(string),
                typeof(WizardData), new UIPropertyMetadata(null));

        public static readonly DependencyProperty ContentModeProperty =
            DependencyProperty.Register("ContentMode", typeof(TextboxWithChoosing.ContentModes),
                typeof(WizardData), new UIPropertyMetadata(TextboxWithChoosing.ContentModes.Unknown));

        public static readonly DependencyProperty ContentDescriptionTextProperty =
            DependencyProperty.Register("ContentDescriptionText", typeof(string),
                typeof(WizardData), new UIPropertyMetadata(null));

        private struct Day
        {
            public string typ;
            public int jahr;
            public int monat;
            public int tag;
        }

        /// <summary>
        /// Holds one entry for each file that failed to parse or integrate. ErrorText copies the
        /// exception message, and Error keeps the exception itself.
        /// </summary>
        public class ImportError
        {
            public string Filename { get; set; }
            public string ErrorText { get; set; }
            public Exception Error { get; set; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the two observable collections and replaces both ref lists. The returned Aufträge
        /// is the same list that the import classes and integrators updated during the run.
        /// </summary>
        internal static void ImportFiles(System.ComponentModel.BackgroundWorker BW, data.QlDataContext db, DirectoryInfo MemFolder, ObservableCollection<ImportTnClass> TnDaten, ObservableCollection<ImportRestClass> RestDaten, ref List<Auftraege> Aufträge, ref List<ImportError> ImportErrors)
        {

            TnDaten.Clear();
            RestDaten.Clear();
            // A new list is assigned instead of clearing the old one, so a list the caller held
            // before the call is left unchanged.
            ImportErrors = new List<ImportError>();

            // ToList materialises the orders once, together with their includes. All later
            // matching against orders runs on this in-memory list and not against the database.
            Aufträge = db!.Auftraege
                .Include(a => a.EmawDaten)
                .Include(a => a.Konfig)
                .Include(a => a.EmawNummern)
                .Include(a => a.Kontingente)
                .Include(a => a.Stufen)
                .Include(a => a.Anwesenheitsschluessel)
                .Where(a => a.MandantenID == Identity.IdentityManager.ClientId
                           && a.TechDaten.Geloescht == false).ToList();

            // These reason lists are loaded once and kept for later runs. Only entries with no
            // MandantID are taken. The exit handlers look up reasons here with Single(), so a
            // message whose reason has no entry fails its file.
            if (Beendígungsgründe == null)
            {
                Beendígungsgründe = Enumerations.Listings.EmawBeendigungsgründe.Where(x => x.MandantID == null).ToList();
                Verbleibsgründe = Enumerations.Listings.EmawVerbleibsgründe.Where(x => x.MandantID == null).ToList();
            }

            var fs = new seltania.controlsWPF.Levenshtein();

            // This one library instance is shared by every file in the run and is handed to each
            // CreateNeuesEreignis call and each integrator.
            var librarySet = new OnlineDokumentenBibliothek(
                "libEmaw",
                MainModule.DbConnectionString,
                "[intern] emaw_(EMAW-Nachrichten)",
                Raldero.Types.Enums.InterneBibliotheksarten.Emaw);
            // Starts as null and is passed by ref to CreateNeuesEreignis, so a value set while
            // handling one file carries over to the following files. The integrators receive it by
            // value.
            int? userLibrarySetId = null;

            librarySet.CheckSpace = false;

            TreeNode? workTn = librarySet.DirectoryRootTreeNode;
            List<string> ignored = new List<string>();

            // Only the top folder is searched. Name order fixes the processing order, so a later
            // message works on participant data that an earlier one already changed.
            var mainFiles = MemFolder.GetFiles("*.xml")
                .OrderBy(f => f.Name)
                .ToArray();
            var total = mainFiles.Count();
            foreach (var file in mainFiles)
            {
                // Percentage of files reached so far. For the 3rd of 8 files, (2 + 1) / 8 * 100 =
                // 37.5, which truncates to 37, and the last file gives 100. An empty folder never
                // enters the loop, so no division by zero happens.
                var progress = (int)(((Array.IndexOf(mainFiles, file) + 1d) / total) * 100);
                BW.ReportProgress(progress, "Verarbeiten: " + file.Name);
                Log.Debug("Processing file: " + file.Name);
                // The using declaration disposes the stream at the end of each iteration,
                // including every continue.
                using var fs1 = file.OpenRead();

                // A version mismatch counts as ignored, not as an error.
                if (!EmawData.IsValidEmawVersion(fs1))
                {
                    Log.Debug("Ignoring file [no valid EmawVersion]: " + file.Name);
                    ignored.Add(file.Name + " - [no valid EmawVersion]");
                    continue;
                }

                IEmawData? emaw = null;
                try
                {
                    // A parse failure is recorded in ImportErrors only. It does not appear in the
                    // ignored list or in the temporary file.
                    emaw = EmawData.CreateEmawData(fs1);
                }
                catch (Exception ex)
                {
                    ImportErrors.Add(new ImportError
                    {
                        Filename = file.Name,
                        ErrorText = ex.Message,
                        Error = ex
                    });
                    // to next file
                    continue;
                }

                // The duplicate check only looks at events already in the database. Two files in
                // this run that carry the same EreignisID both pass it.
                if (db!.Ereignisse.Any(x => x.EreignisID == emaw.EreignisID))
                {
                    Log.Debug("Ignoring file [already imported]: " + file.Name);
                    ignored.Add(file.Name + " - [already imported]");
                    continue;
                }

                ImportTnClass? tn;

                if (emaw.Kunde != null)
                {
                    // tn gefunden

                    // hat der Kunde ein CoSach?
                    if (!emaw.Kunde.CoSachID.HasValue)
                    {
                        // nein --
                        Log.Debug("Ignoring file [no KundeCoSachID]: " + file.Name);
                        // A customer without a CoSachID cannot be assigned to a participant, so
                        // the file is skipped.
                        ignored.Add(file.Name + " - [no KundeCoSachID]");
                        continue;
                    }


                    if (emaw.EreignisDatum < FirstDate)
                    {
                        //Ereignisdatum fehlerhaft
                        Log.Debug($"Ereignisdatum fehlerhaft");
                        ignored.Add(file.Name + " - [dated before 1900]");
                        continue;
                    }

                    data.EntityClasses.Ereignisse neu;
                    try
                    {
                        // Tn Daten ermitteln oder Obj anlegen; a failed participant lookup (e.g.
                        // two participants with this CoSachID) is listed for this file like any
                        // other import error.
                        tn = CreateCustomer(TnDaten, emaw);
                        // Uses the same percentage as the line above, but names the participant
                        // and the event kind.
                        BW.ReportProgress(progress, "Verarbeiten: " + tn.Vorname + " " + tn.Nachname + " (" + emaw.Ereignisart + ")");

                        Log.Debug($"EventType: {emaw.EreignisTyp}");
                        // neues Ereignis erzeugen
                        neu = CreateNeuesEreignis(tn, emaw, file, librarySet, ref userLibrarySetId, workTn);

                        // ab Version 211 und höher  
                        switch (emaw.Version)
                        {
                            // Only these version strings get version-specific data. Any other
                            // version, for example "2.13", matches no case: the event created
                            // above is kept, no version data is merged, and no error is recorded.
                            case "2.11":
                                // neu is passed by ref, so the handler may replace the event
                                // object created above.
                                IntegrateEmaw211dataInCustomer(emaw, tn, ref neu, Aufträge,
                                    MemFolder, file, librarySet, userLibrarySetId, workTn);
                                break;

                            case "2.12":
                                IntegrateEmaw212dataInCustomer(emaw, tn, ref neu, Aufträge,
                                    MemFolder, file, librarySet, userLibrarySetId, workTn);
                                break;

                            case "2.14":
                                IntegrateEmaw214dataInCustomer(emaw, tn, ref neu, Aufträge,
                                    MemFolder, file, librarySet, userLibrarySetId, workTn);
                                break;

                            case "2.15":
                                IntegrateEmaw215dataInCustomer(emaw, tn, ref neu, Aufträge,
                                    MemFolder, file, librarySet, userLibrarySetId, workTn);
                                break;

                            case "2.16":
                                IntegrateEmaw216dataInCustomer(emaw, tn, ref neu, Aufträge,
                                    MemFolder, file, librarySet, userLibrarySetId, workTn);
                                break;

                            case "2.18":
                                IntegrateEmaw218dataInCustomer(emaw, tn, ref neu, Aufträge,
                                    MemFolder, file, librarySet, userLibrarySetId, workTn);
                                break;

                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures from the participant lookup, the event creation or the
                        // integration are recorded twice: in ImportErrors and in the ignored list.
                        ImportErrors.Add(new ImportError
                        {
                            Filename = file.Name,
                            ErrorText = ex.Message,
                            Error = ex
                        });
                        ignored.Add(file.Name + " - [" + ex.Message + "]");
                        // to next file
                        continue;
                    }

                }
                else
                {
                    // keine Tn da
                    ImportRestClass? rd = RestDaten.Where(a => a.ID == emaw.EreignisID).SingleOrDefault();
                    // rd is null only when no earlier file in this run had the same EreignisID.
                    // Because an entry is added only when it is missing, the SingleOrDefault above
                    // finds at most one match.
                    if (rd == null)
                    {
                        // Each entry keeps the parsed message in Datei and receives the order list
                        // by ref.
                        rd = new ImportRestClass(
                            emaw.Maßnahme,
                            emaw.Träger,
                            emaw.Verfahrenszweig,
                            ref Aufträge)
                        {
                            ID = emaw.EreignisID,
                            MRF = emaw.Maßnahme.Massnahmenummer.ToString(),
                            TRF = emaw.Träger.Traegernummer.ToString(),
                            Datei = emaw
                        };
                        RestDaten.Add(rd);
                    }
                    // This runs outside any try block, so an exception here ends the whole import.
                    // For a repeated EreignisID the event of the later file replaces the earlier
                    // one.
                    rd.Ereignis = CreateNeuesEreignis(rd, emaw, file, librarySet, ref userLibrarySetId, workTn);
                    BW.ReportProgress(progress, "Verarbeiten: " + emaw.EreignisTyp);
                }
                Log.Debug("End reading file: " + file.Name);
            }
            if (ignored.Count > 0)
            {
                // GetTempFileName creates an empty file, which FileMode.Create truncates again.
                // Disposing the writer also closes filestream. The file is kept so the user can
                // open it from the dialog.
                string _schreib = Path.GetTempFileName();
                FileStream filestream = new FileStream(_schreib, FileMode.Create);
                using (var streamwriter = new StreamWriter(filestream, System.Text.Encoding.UTF8))
                {
                    foreach (var p in ignored)
                    {
                        streamwriter.WriteLine(p);
                    }
                    streamwriter.Flush();
                }

                // The count covers every line written, which includes the integration failures
                // listed as ignored.
                Raldero.Components.Dialogs.Msg.Show("EMAW-Schnittstelle",
                    $"Es wurden {ignored.Count} XML-Dateien ignoriert",
                    "Eine Auflistung der ignorierten Dateien ist in der folgenden Datei zu finden: " + _schreib);
            }
            // Sends 998 rather than a percentage. BackgroundWorker passes the value to the
            // ProgressChanged handler without checking its range.
            BW.ReportProgress(998, "Import und Analyse abgeschlossen.");

        }

        #endregion

    }
}
