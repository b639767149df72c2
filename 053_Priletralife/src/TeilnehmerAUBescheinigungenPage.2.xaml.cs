/*
 * Code-behind for a page that manages the AU-Bescheinigungen of the active registration. Users can
 * create, edit and soft-delete certificates, attach a scan file and then open, print, mail or
 * delete it, carry a certificate over into a Verlaufs- und Erfolgskontrolle entry, and sync it
 * with the Anwesenheiten. Routed commands drive the handlers. Each handler acts on
 * ViewModel.SelectedBescheinigung and opens EditWindow or ÜbernahmeWindow. The dialogs' OK
 * handlers write into this.db and persist through SavePage, which ends in the SaveData override
 * below. A scan chosen by the user is held open as AUStream until SaveAddedFile stores it or the
 * dialog's close handler drops it. The list itself is filled by the LoadDataAsyncBegin,
 * LoadDataAsyncPartial and LoadDataAsyncComplete overrides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using DevExpress.Xpf.SpellChecker;
using Priletra.life.Aw;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Resources;
using Priletra.life.Identity;
using Raldero.Components.Dialogs;
using Microsoft.Win32;
using seltania.controlsWPF;
using Raldero.Types.Enums;
using DevExpress.XtraRichEdit.Layout;
using System.IO;
using DevExpress.Xpf.LayoutControl;

namespace Priletra.life
{
    #region TeilnehmerAUBescheinigungenPage

    /// <summary>
    /// Interaktionslogik für TeilnehmerAUBescheinigungenPage.xaml
    /// </summary>
    public partial class TeilnehmerAUBescheinigungenPage : BasePage
    {
        #region Init

        #region Commands

        /// <summary>
        /// Each command name holds three pipe-separated parts, in the same layout for every command
        /// of this page, and the owner type ties the command to this page; its CanExecute and
        /// Executed handlers are the methods with matching names further down.
        /// </summary>
        public static RoutedCommand ÜbernahmeEntryCommand = new RoutedCommand("Entry_Übernahme|Eintrag übernehmen|Ermöglicht die Übernahme in die Verlaufs- und Erfolgskontrolle.", typeof(TeilnehmerAUBescheinigungenPage));

        /// <summary>
        /// Commands that act on the certificate records themselves: create, edit and delete.
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand("AUBescheinigung_ADD|Bescheinigung anlegen|ermöglicht es eine neue Bescheinigung anzulegen", typeof(TeilnehmerAUBescheinigungenPage));
        public static RoutedCommand EditCommand = new RoutedCommand("AUBescheinigung_EDIT|Bescheinigung bearbeiten|ermöglicht es eine Bescheinigung zu bearbeiten", typeof(TeilnehmerAUBescheinigungenPage));
        public static RoutedCommand DelCommand = new RoutedCommand("AUBescheinigung_DEL|Bescheinigung entfernen|ermöglicht es eine Bescheinigung zu entfernen", typeof(TeilnehmerAUBescheinigungenPage));
        /// <summary>
        /// Open, Print and Mail all act on the stored file found through GetFile and are enabled
        /// only while the selected certificate reports HasScan.
        /// </summary>
        public static RoutedCommand OpenCommand = new RoutedCommand("AUFile_OPEN|Datei öffnen|ermöglicht es die hinterlegte AU-Bescheinigung mit dem Standardprogram von Windows zu öffnen", typeof(TeilnehmerAUBescheinigungenPage));
        public static RoutedCommand PrintCommand = new RoutedCommand("AUFile_PRINT|Datei ausdrucken|ermöglicht es die hinterlegte AU-Bescheinigung mit dem Standardprogram von Windows auszudrucken", typeof(TeilnehmerAUBescheinigungenPage));
        public static RoutedCommand MailCommand = new RoutedCommand("AUFile_Mail|Datei per E-Mail versenden|ermöglicht es die hinterlegte AU-Bescheinigung als E-Mail zu versenden", typeof(TeilnehmerAUBescheinigungenPage));
        /// <summary>
        /// AddFile only stages a local file on the view model; DelFile removes the already stored
        /// file at once.
        /// </summary>
        public static RoutedCommand AddFileCommand = new RoutedCommand("AUFile_ADD|Datei hinterlegen|ermöglicht es eine Datei als AU-Bescheinigung zu hinterlegen", typeof(TeilnehmerAUBescheinigungenPage));
        public static RoutedCommand DelFileCommand = new RoutedCommand("AUFile_DEL|Datei löschen|ermöglicht es die hinterlegte AU-Bescheinigung zu entfernen", typeof(TeilnehmerAUBescheinigungenPage));


        #endregion
        #region Construction & Destruction

        /// <summary>
        /// Taken from the page resources in the constructor; holds the list, the selection and the
        /// lookup collections that every handler reads.
        /// </summary>
        private AuBescheinigungenPageViewModel ViewModel { get; }
        /// <summary>
        /// Also taken from the page resources; its SelectedEntry is the entry being carried over
        /// and is set only between ÜbernahmeEntryCommandExecuted and one of the ÜbernahmeWindow
        /// handlers.
        /// </summary>
        private EintragÜbernahmeViewModel ÜbernahmeViewModel {get;}

        /// <summary>
        /// Document library for the scans; files in its DirectoryRootTreeNode are looked up,
        /// created and deleted by the certificate's ID, so a certificate can only get a file after
        /// it has been saved.
        /// </summary>
        private readonly OnlineDokumentenBibliothek AULibary = new OnlineDokumentenBibliothek("AUBlib", MainModule.DbConnectionString, "[intern] AUBecheinigungen_(AU-Bescheinigungen)", InterneBibliotheksarten.AUBescheinigung);

        private int LastTeilnehmerID = -1;

        /// <summary>
        /// InitializeComponent runs first so that the named dialogs and the page resources exist
        /// before events are wired and resources are looked up.
        /// </summary>
        public TeilnehmerAUBescheinigungenPage()
        {
            InitializeComponent();

            // Saving and rollback for both dialogs happen only in these four handlers, so the
            // dialogs themselves never touch this.db.
            this.ÜbernahmeWindow.OkButtonClicked += this.ÜbernahmeWindow_OkButtonClicked;
            this.ÜbernahmeWindow.CloseButtonClicked += this.ÜbernahmeWindow_CloseButtonClicked;
            this.EditWindow.OkButtonClicked += this.EditWindows_OkButtonClicked;
            this.EditWindow.CloseButtonClicked += this.EditWindows_CloseButtonClicked;

            // FindResource throws when the key is missing, and the cast throws when the resource
            // has another type, so the page cannot be built without both view models.
            ViewModel = (AuBescheinigungenPageViewModel)FindResource("ViewModel");
            ÜbernahmeViewModel = (EintragÜbernahmeViewModel) FindResource("ÜbernahmeViewModel");
            // Giving the carry-over view model this.db and the dialog means the entry it builds
            // lives in the same context that ÜbernahmeWindow_OkButtonClicked later saves.
            this.ÜbernahmeViewModel.DataContext = db;
            this.ÜbernahmeViewModel.EditWindow = ÜbernahmeWindow;
        }


        /// <summary>
        /// Hides the base static with a fixed title; Params is ignored.
        /// </summary>
        public new static string getTitle(params object[] Params)
        {
            return "AU-Bescheinigungen";
        }

        /// <summary>
        /// Registers the close-and-save entry plus the add, edit, delete and carry-over commands in
        /// the action menu, each with its caption and icon.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            this.AddMenuItem(this.CloseAndSaveActionMenu, Strings.ActionMenuClose, Icons.Exit, false);
            this.AddMenuItem(AddCommand, "Neue Bescheinigung ablegen", Icons.Add, true);
            this.AddMenuItem(EditCommand, "Bescheinigung bearbeiten", Icons.Edit, false);
            this.AddMenuItem(DelCommand, "Bescheinigung löschen", Icons.Reject, false);
            this.AddMenuItem(ÜbernahmeEntryCommand, "In Verlaufs- und Erfolgskontrolle übernehmen", Icons.RightArrow, true, IconColors.Blue);
        }

        private void ÜbernahmeEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A carry-over needs both a selected certificate and a current ActMandant.
            e.CanExecute = this.ViewModel.SelectedBescheinigung != null && MainModule.ActMandant != null;
        }

        private void ÜbernahmeEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Builds a prefilled entry in memory and opens the dialog in New mode; nothing is
            // added to this.db until the user confirms in ÜbernahmeWindow_OkButtonClicked.
            var myBescheinigung = this.ViewModel.SelectedBescheinigung;

            // A missing certificate Datum is written as the literal text DATUM FEHLT; an existing
            // one is formatted with the current culture's short date pattern.
            var neueText = $"Es wurde am {myBescheinigung.AU.Datum?.ToShortDateString() ?? "DATUM FEHLT"} für den Zeitraum {myBescheinigung.AU.Zeitraum} die Arbeitsunfähigkeit bescheinigt.";
            //Aufruf der Fenster zum erfassen der Eintragsübernahme.

            this.ÜbernahmeViewModel.SelectedEntry = new EintragViewModel(new EintraegeVerlaufsErfolgskontrolle{ TeilnahmeverlaufID = myBescheinigung.AU.TeilnahmeverlaufID,
                                                                                                                Datum = myBescheinigung.AU.TechDaten.ErstelltDatum, 
                                                                                                                Thema = "Teilnahmeunterbrechung",
                                                                                                                Eintrag = neueText},
                                                                                                                this.ViewModel.Categories.OfType<EntryCategories>(),
                                                                                                                this.ViewModel.Responsibilities, null);

            // Working times are attached through a container built for the same TeilnahmeverlaufID
            // as the certificate.
            this.ÜbernahmeViewModel.SelectedEntry.ÜbernahmeArbeitszeiten = new ArbeitszeitenContainer(myBescheinigung.AU.TeilnahmeverlaufID);

            // Rights are checked against the Eintragsart of the entry just built; on refusal
            // SelectedEntry is reset to null, so the close handler later finds nothing to roll
            // back.
            if (!this.Navigator.RightManager.AllowSavePage(typeof(EintraegePage), this.ÜbernahmeViewModel.SelectedEntry.Eintragsart))
            {
                Msg.Show("Berechtigungen",
                         "Keine Berechtigung",
                         $"Sie besitzen keine ausreichenden Berechtigungen, um den markierten Eintrag in die {this.ÜbernahmeViewModel.SelectedEntry.EintragsartString} zu übernehmen. Sie benötigen mindestens Schreibberechtigung im Programmbereich {this.ÜbernahmeViewModel.SelectedEntry.EintragsartString}.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                this.ÜbernahmeViewModel.SelectedEntry = null;
                return;
            }

            // Passes the registration, the certificate ID and EntryType.Anwesenheiten to the
            // dialog; after a successful save the OK handler hands the new entry's ID to
            // SaveParentZiel.
            this.ÜbernahmeWindow.LoadParentsFrom(myBescheinigung.AU.TeilnahmeverlaufID,myBescheinigung.AU.ID,Raldero.Enums.EntryType.Anwesenheiten);
            this.ÜbernahmeWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.New);
        }


        /// <summary>
        /// The entry is added first and saved; if SavePage fails, nothing below runs, the dialog
        /// stays open, and the added entry is left for the close handler to remove.
        /// </summary>
        private void ÜbernahmeWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            this.db.EintraegeBase.AddObject(this.ÜbernahmeViewModel.SelectedEntry.DbEntry);

            if (this.SavePage())
            {
                // Runs only after a successful save, so the ID passed on is the one the stored
                // entry carries.
                this.ÜbernahmeWindow.SaveParentZiel(this.ÜbernahmeViewModel.SelectedEntry.DbEntry.ID);

                this.ÜbernahmeWindow.Close();
            
                // When a Leistung is linked, it is marked as coming from a Verlaufsbericht with
                // the new entry's ID as QuelleID, and its ID is stored on the entry; a second
                // SavePage persists this, and its result is not checked.
                if (this.ÜbernahmeViewModel.SelectedEntry.LinkedLeistung != null)
                {
                    this.db.DetectChanges(); //Wichtig an dieser Stelle, mit den NationalisierungstBefehlen wurde von Leistungen en Elternobjekt geschrieben. Änderung in Nationalisierung im Context muss im Kontext durchgeführt werden.
                    var dbLeistung = this.ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.DbEntry;
                    dbLeistung.Quelle = (int?)EintragQuelle.Verlaufsbericht;
                    dbLeistung.QuelleID = (int?)this.ÜbernahmeViewModel.SelectedEntry.DbEntry.ID;
                    this.ÜbernahmeViewModel.SelectedEntry.LeistungID = this.ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.DbEntry.ID;

                    this.SavePage();
                }
                
                // Attendance values from the dialog are applied only after the entry has been
                // saved.
                this.ÜbernahmeViewModel.AnwesenheitAbgleichVm.ApplyValues();

                Msg.Show("Übernahme in Verlaufs- und Erfolgskontrolle","Übernahme erfolgreich","Der neue Eintrag wurde erfolgreich in der Verlaufs- und Erfolgskontrolle dieser Dokumentation gespeichert.",MsgButtons.OK,MsgIcons.Info,MsgResult.OK);

                // EintraegePage is flagged to reload so that it shows the new entry.
                MustReload(typeof(EintraegePage));
            }          
        }

        /// <summary>
        /// Rolls back whatever the carry-over dialog put into this.db: a newly planned Leistung,
        /// the entry if it is still only Added, and the Leistung link on the view model.
        /// </summary>
        private void ÜbernahmeWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            // Only a Leistung flagged as new is deleted; an existing linked Leistung is left
            // untouched. The IsInContext check skips one that was never attached.
            if (this.ÜbernahmeViewModel.SelectedEntry?.IsNewLeistung ?? false)
            {
                //Weil ein neuer Kontakt vorgesehen war, wurde auch evtl eine neu Leistung vorgesehen, die nun wieder entfernt werden muss
                if (this.ÜbernahmeViewModel?.SelectedEntry?.LinkedLeistung?.DbEntry != null &&
                    this.db.IsInContext(this.ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.DbEntry))
                {
                    this.db.DeleteObject(this.ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.DbEntry);
                }
            }

            var dbEntry = this.ÜbernahmeViewModel?.SelectedEntry?.DbEntry;
            // TryGetObjectStateEntry is false for an entry that is not tracked; only an entry
            // still in the Added state is removed, so one that was already saved stays in the
            // database.
            if (dbEntry != null && this.db.ObjectStateManager.TryGetObjectStateEntry(dbEntry, out var stateEntry) && stateEntry.State == EntityState.Added)
            {
                this.db.DeleteObject(dbEntry);
            }

            if (this.ÜbernahmeViewModel?.SelectedEntry != null)
            {
                // The link is cleared in every case, even when nothing was deleted, so a later
                // carry-over starts without it.
                this.ÜbernahmeViewModel.SelectedEntry.LinkedLeistung = null; //auf jeden Fall an dieser Stelle löschen
                this.ÜbernahmeViewModel.SelectedEntry.Refresh();
            }
        }

        /// <summary>
        /// Both the static and the instance overrides report Eigene, regardless of their arguments.
        /// </summary>
        public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Eigene;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Eigene;
        }

        
        
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Defaults for a new certificate: not for a sick child, a first certificate, and dated
            // today with no time part. It is not added to this.db until the OK handler runs in New
            // mode.
            var neueBescheinigung = new AnwesenheitAUB{ TeilnahmeverlaufID = ActiveRegistration.ID,
                                                        KindKrank = false,
                                                        Erstbescheinigung = true,
                                                        Datum = DateTime.Now.Date
            };

            // Locking this.db serialises with SaveData, which locks the same object.
            lock (this.db)
            {
                //Die ViewModel erstellen um den Bearbeiten-Dialog zu limitieren
                this.ViewModel.SelectedBescheinigung = new BescheinigungViewModel(this.ViewModel,
                                                                                  neueBescheinigung,
                                                                                  this.ViewModel.Categories.OfType<EntryCategories>(),
                                                                                  this.ViewModel.Responsibilities);
                // The sync checkbox starts with the value remembered from the last certificate
                // that was successfully created.
                this.ViewModel.SelectedBescheinigung.AwAbgleich = App.Settings.LastAuBescheinigungAwSyncSetting;

                this.EditWindow.Show(EditDialogWindow.EditModes.New);
            }
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Creating a certificate is always allowed.
            e.CanExecute = true;
        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // In modal mode the page only returns the selection to its caller and does not open
            // the dialog.
            if (this.IsModal)
            {
                this.ModalReturnValue = this.GetReturnValue();
                return;
            }

            // CanExecute guarantees a selection here.
            var myBescheinigung = this.ViewModel.SelectedBescheinigung.AU;

            // With both dates set, HasAnwesenheitAndWeekEnd is asked whether attendance from this
            // certificate exists and whether it covers weekends, and the two flags prefill the
            // dialog; with either date missing, both flags are false.
            lock (this.db)
            {
                (this.ViewModel.SelectedBescheinigung.AwAbgleich, this.ViewModel.SelectedBescheinigung.AwWeekEnd) = myBescheinigung.Zeitraum.Von != null && myBescheinigung.Zeitraum.Bis != null ? Anwesenheiten.HasAnwesenheitAndWeekEnd(this.db, ActiveRegistration.ID, myBescheinigung.Zeitraum.Von.Value, myBescheinigung.Zeitraum.Bis.Value, AwHerkunft.AUBescheinigung, (int)myBescheinigung.ID, ActiveRegistration.AuftragID) : (false, false);
                this.EditWindow.Show(EditDialogWindow.EditModes.Edit);
            }
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Editing needs exactly the current selection, not the multi-selection.
            e.CanExecute = this.ViewModel?.SelectedBescheinigung != null;
        }

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The wording depends on the count. Three selected items give the text for die
            // ausgewählten 3 Bescheinigungen; one item with no Datum gives the undated singular
            // text; one item with a Datum names its short date.
            var msg = this.ViewModel.SelectedItems.Count == 1 ? "Bescheinigung Löschen" : "Bescheinigungen Löschen";
            var title = "Löschen bestätigen";
            var desc = "Möchten Sie " + (this.ViewModel.SelectedItems.Count != 1 ? "die ausgewählten " +
                                                                        this.ViewModel.SelectedItems.Count + " Bescheinigungen" :
                                                                        this.ViewModel.SelectedItems[0].AU.Datum == null ? "die ausgewähle Bescheinigung" :
                                                                                "die ausgewählte Bescheinigung vom " + this.ViewModel.SelectedItems[0].AU.Datum?.ToShortDateString() ) + " wirklich Löschen? Automatisch gesetze Anwesenheiten werden hierbei zurückgenommen.";

            if (Msg.Show(msg, title, desc, MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {   
                // The loop runs over a fixed list taken from the selection, so removing items from
                // ViewModel.Bescheinigungen inside the loop does not change what is being
                // enumerated.
                var removeList = this.ViewModel.SelectedItems.OfType<BescheinigungViewModel>().ToList();

                foreach(var bescheinigungVm in removeList)
                { 
                    Dokumente dbFile = null;
                    var dbAU = bescheinigungVm.AU;
                    var AU_ID = dbAU.ID;

                    if (dbAU != null)
                    {
                        // The matching scan is a non-deleted Dokumente row whose LinkID is this
                        // certificate's ID and whose category is of the AUBescheinigung kind; it
                        // is soft-deleted together with the certificate.
                        dbFile = this.db.Dokumente.OfType<Dokumente>().Where(file => file.LinkID == AU_ID && file.Pfad.Dokumentkategorien.KategorieArt == (int)InterneBibliotheksarten.AUBescheinigung && file.TechDaten.Geloescht == false).SingleOrDefaultSafe();

                        MsgResult RetryQuestion;

                        // Attendance created from this certificate is removed first. The loop ends
                        // at once on full success. Otherwise the user chooses: Abort reloads the
                        // page and stops the whole deletion, leaving this and all later
                        // certificates in place; Ignore deletes anyway; Retry tries again.
                        do
                        {                           
                            var Result = Anwesenheiten.RemoveAnwesenheit(this.db,
                                                                         dbAU.TeilnahmeverlaufID,
                                                                         this.ActiveRegistration?.AuftragID,
                                                                         1,
                                                                         dbAU.ID);

                            if (Result.Exception == null && !Result.FrozenRemoveDates.Any()) break;
                            RetryQuestion = Msg.Show("Anwesenheiten", Result.Exception != null ? "Fehler beim Abgleich mit der Anwesenheitsliste." : "Es konnten nicht alle Anwesenheiten entfernt werden.",
                                                      Result.Exception != null ? AnwesenheitenError.MsgExceptionDetails($"der Bescheinigung vom {bescheinigungVm.AU.Zeitraum.Von} bis zum {bescheinigungVm.AU.Zeitraum.Bis}") : Result.MsgFrozenRemoveDetails($"der Bescheinigung vom {bescheinigungVm.AU.Zeitraum.Von} bis zum {bescheinigungVm.AU.Zeitraum.Bis}"), MsgButtons.AbortIgnoreRetry, Result.Exception != null ? MsgIcons.Warning : MsgIcons.Info, MsgResult.Abort);

                            if (RetryQuestion == MsgResult.Abort) { this.RefreshData(null, true); return; }
                            if (RetryQuestion == MsgResult.Ignore) { break; } 
                        }
                        while (RetryQuestion == MsgResult.Retry);                  

                        // Deletion is a soft delete: the flag, the time and the current user's
                        // acronym are set, and the same is done for the scan when there is one.
                        dbAU.TechDaten.Geloescht = true;
                        dbAU.TechDaten.GeloeschtDatum = DateTime.Now;
                        dbAU.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;

                        if (dbFile != null)
                        {
                            dbFile.TechDaten.Geloescht = true;
                            dbFile.TechDaten.GeloeschtDatum = DateTime.Now;
                            dbFile.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                        }                       
                    }
                    
                    // Each certificate is saved on its own. On success it leaves the list; on
                    // failure the Geloescht flags are set back so that the record stays visible as
                    // not deleted.
                    if (this.SavePage()) this.ViewModel.Bescheinigungen.Remove(bescheinigungVm);
                    else
                    {
                        dbAU.TechDaten.Geloescht = false;
                        if (dbFile != null) {dbFile.TechDaten.Geloescht = false;}
                    }
                }
            }
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled when the selection holds at least one certificate view model.
            e.CanExecute = this.ViewModel != null && this.ViewModel.SelectedItems.OfType<BescheinigungViewModel>().Any();
        }

        /// <summary>
        /// Callers treat a null result as meaning that no stored file exists yet for the selected
        /// certificate.
        /// </summary>
        private DirectoryEntryFile GetFile()
        {
            var AuId = this.ViewModel.SelectedBescheinigung.AU.ID; 
            return AULibary.DirectoryRootTreeNode.GetFile(AuId);
        }

        private void OpenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A found file is opened directly. Otherwise the code tries to repair a scan row that
            // exists in the database but is not reachable under the library's root node.
            var fileToOpen = GetFile();
            if (fileToOpen != null)
            {
                fileToOpen.Open();
            }
            else
            {
                //Es besteht die Möglichkeit, dass die Datei seitens der Datanbank schon gesetzt ist, da aber ein neuer Datensatz anelegt wurde wird diese Information nicht gezählt.
                //Dies ist ein Anzeichen dafür, dass beim Editieren vorher beim Speichern ein Fehler aufgetreten ist.
                //In diesem Fall muss automatisch der Datensatz repariert werden.

                using (var reparaturDB = ConnectionManager.NewDataContext("AUB-Reparieren",MainModule.DbConnectionString))
                {
                    // A separate context looks for a non-deleted scan linked to this certificate
                    // in an AUBescheinigung category of the current client.
                    var AUID = ViewModel.SelectedBescheinigung.AU.ID;
                    var scan = reparaturDB.Dokumente.OfType<Dokumente>().Where(scan => scan.LinkID == AUID && scan.TechDaten.Geloescht == false && scan.Pfad.Dokumentkategorien.KategorieArt == (int)InterneBibliotheksarten.AUBescheinigung && scan.Pfad.Dokumentkategorien.MandantenId == IdentityManager.ClientId).FirstOrDefaultSafe();

                    // A found scan is moved under the library's root node and saved, the library
                    // context is refreshed, and opening is tried again through a recursive call.
                    if (scan != null)
                    {
                        //Reparatur
                        scan.PfadId = this.AULibary.DirectoryRootTreeNode.ID;
                        reparaturDB.SaveData();
                        this.AULibary.MustRefreshContext();

                        //Öffnen erneut versuchen.
                        OpenCommandExecuted(sender,e);
                        return;
                    }

                    //Nachricht falls Fehler nicht behebbar ist.
                    Msg.Show("AU-Bescheinigung bearbeiten","Öffnen nicht möglich","Die abgelegte Datei wurde noch nicht gespeichert. Speichern Sie diesen Eintrag um auf die Datei wieder zuzugreifen.",MsgButtons.OK,MsgIcons.Info,MsgResult.OK);
                }   
            }
        }

        private void OpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when the selected certificate reports a scan; HasScan turns true as
            // soon as a file is staged, before it is stored.
            e.CanExecute = this.ViewModel?.SelectedBescheinigung != null && this.ViewModel.SelectedBescheinigung.HasScan;
        }

        private void PrintCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Unlike opening, printing does not attempt the repair; a file that cannot be found
            // only produces the not-yet-saved message.
            var fileToPrint = this.GetFile();
             if (fileToPrint != null)
             {
                fileToPrint.Print();
             }
             else
             {
                Msg.Show("AU-Bescheinigung bearbeiten",Strings.TopDruckenNichtMöglich,"Die abgelegte Datei wurde noch nicht gespeichert. Speichern Sie diesen Eintrag um auf die Datei wieder zuzugreifen.",MsgButtons.OK,MsgIcons.Info,MsgResult.OK);
             }
        }

        private void PrintCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.ViewModel?.SelectedBescheinigung != null && this.ViewModel.SelectedBescheinigung.HasScan;
        }

        private void MailCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Works like printing: the stored file is mailed, or the user learns that the file has
            // not been saved yet.
            var fileToMail = this.GetFile();
             if (fileToMail != null)
             {
                fileToMail.Mail();
             }
            else
            {
                Msg.Show("AU-Bescheinigung bearbeiten","Senden nicht möglich","Die abgelegte Datei wurde noch nicht gespeichert. Speichern Sie diesen Eintrag um auf die Datei wieder zuzugreifen.",MsgButtons.OK,MsgIcons.Info,MsgResult.OK);
            }
        }

        private void MailCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.ViewModel?.SelectedBescheinigung != null && this.ViewModel.SelectedBescheinigung.HasScan;
        }

        private void AddFileCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only one existing file can be picked; the first filter entry combines the PDF and
            // image patterns of the other two.
            var dlg = new Microsoft.Win32.OpenFileDialog()
            {
                CheckFileExists = true,
                Multiselect = false,
                Title = "Wählen Sie die hinzuzufügende Datei aus:",
                Filter = "Alle erlaubten Dateitypen|*.pdf; *.jpg; *.jpeg; *.png; *.gif; *.bmp; *.tif; *.tiff; *.pcx; *.dib, *.pic; *.tga; *.wpg|PDF-Dokument|*.pdf|Bild|*.jpg; *.jpeg; *.png; *.gif; *.bmp; *.tif; *.tiff; *.pcx; *.dib, *.pic; *.tga; *.wpg"
            };
            
            // ShowDialog returns a nullable bool, so only an explicit true counts, and the file's
            // existence is checked again before it is opened.
            if (dlg.ShowDialog() == true && System.IO.File.Exists(dlg.FileName))
            {
                // FileShare.None keeps the file locked until the stream is closed, which happens
                // in SaveAddedFile or in the edit dialog's close handler.
                FileStream fs = new FileStream(dlg.FileName, FileMode.Open, FileAccess.Read, FileShare.None);

                if (fs != null)
                {
                    // Only the path and the open stream are staged here; HasScan is set at once,
                    // but GetFile keeps returning null until the record has been saved with OK.
                    this.ViewModel.SelectedBescheinigung.AUFilename = dlg.FileName;
                    this.ViewModel.SelectedBescheinigung.AUStream = fs;
                    this.ViewModel.SelectedBescheinigung.HasScan = true;
                }
            }
        }

        private void AddFileCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A file can be staged for a new certificate that has not been saved yet.
            e.CanExecute = this.ViewModel?.SelectedBescheinigung != null;
        }

        private void DelFileCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var dbAu = this.ViewModel.SelectedBescheinigung.AU;

            // The stored file is deleted immediately, independent of the dialog's OK or Cancel;
            // with no stored file, the call is skipped and only HasScan is cleared.
            var fileToDelete = this.AULibary.DirectoryRootTreeNode.GetFile(dbAu.ID);
            fileToDelete?.Delete();
            this.ViewModel.SelectedBescheinigung.HasScan = false;
        }

        private void DelFileCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.ViewModel?.SelectedBescheinigung != null && this.ViewModel.SelectedBescheinigung.HasScan;
        }

        /// <summary>
        /// Called after the record has been saved, because the library keys files by the
        /// certificate's ID; requires a staged AUStream.
        /// </summary>
        public void SaveAddedFile()
        {
            var dbAu = this.ViewModel.SelectedBescheinigung.AU;
            var myBescheinigungDir = this.AULibary.DirectoryRootTreeNode;
            var scanFile = myBescheinigungDir.GetFile(dbAu.ID);

            // With no stored file, a new one is created under the chosen file's name without its
            // folder part; an existing file is overwritten with the new content.
            if (scanFile == null)
            {
                myBescheinigungDir.CreateFile(this.ViewModel.SelectedBescheinigung.AUStream, Path.GetFileName(this.ViewModel.SelectedBescheinigung.AUFilename), dbAu.ID);
            }
            else
            {
                scanFile.FillWithStream(this.ViewModel.SelectedBescheinigung.AUStream);
            }
            // The stream is closed and cleared, which releases the lock taken in
            // AddFileCommandExecuted.
            this.ViewModel.SelectedBescheinigung.AUStream.Close();
            this.ViewModel.SelectedBescheinigung.AUStream = null;

            // HasScan is recomputed from the database instead of being assumed, using the same
            // non-deleted, category and client conditions as the repair lookup.
            this.ViewModel.SelectedBescheinigung.HasScan = this.db.Dokumente.OfType<Dokumente>().AnySafe(scan => scan.LinkID == dbAu.ID && scan.TechDaten.Geloescht == false && scan.Pfad.Dokumentkategorien.KategorieArt == (int)InterneBibliotheksarten.AUBescheinigung && scan.Pfad.Dokumentkategorien.MandantenId == IdentityManager.ClientId);            
        }

        #region EditWindow
        private void EditWindows_OkButtonClicked(object sender, EditDialogWindow e)
        {
            // Validates the dates, saves the record and its file, then syncs attendance. Every
            // early return leaves the dialog open.
            var myAu = this.ViewModel.SelectedBescheinigung.AU;

            if (myAu.Zeitraum.Von != null && myAu.Zeitraum.Bis != null)
            {
                // With both dates set, an end date before the start date is rejected before
                // anything is saved.
                if (myAu.Zeitraum.Bis < myAu.Zeitraum.Von)
                {
                    Msg.Show("AU-Bescheinigung bearbeiten", "Zeiträume nicht korrekt", "Das Enddatum darf nicht vor dem Anfangsdatum liegen. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                    return;
                }
            }

            // The change stamp is set before saving, in both New and Edit mode.
            myAu.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
            myAu.TechDaten.GeaendertDatum = DateTime.Now;

            if (e.EditMode == EditDialogWindow.EditModes.New)
                this.db.EntryBase.AddObject(this.ViewModel.SelectedBescheinigung.AU);

            // KindName is cleared only when KindKrank is explicitly false; a null KindKrank keeps
            // it.
            if (myAu.KindKrank != null)
            {
                if (myAu.KindKrank == false)
                {
                    myAu.KindName = null;
                }
            }

            // If the first save fails, the else branch below keeps the dialog open so that the
            // input can be corrected.
            if (this.SavePage())
            {
                // After a first successful save the sync setting is remembered, the record joins
                // the list, and EditMode switches to Edit. A second OK therefore does not add it
                // again, and a later Cancel rejects changes instead of deleting the saved record.
                if (e.EditMode == EditDialogWindow.EditModes.New)
                {
                    App.Settings.LastAuBescheinigungAwSyncSetting = this.ViewModel.SelectedBescheinigung.AwAbgleich;

                    this.ViewModel.Bescheinigungen.Add(this.ViewModel.SelectedBescheinigung);

                    e.EditMode = EditDialogWindow.EditModes.Edit;
                }
                
                this.ViewModel.SelectedBescheinigung.Refresh();

                // The staged file can only be stored now that the record has its ID.
                if (this.ViewModel.SelectedBescheinigung.AUStream != null)
                {
                    this.SaveAddedFile();
                }

                // The second save persists the file's database changes; attendance sync runs only
                // when it succeeds.
                if (this.SavePage())
                {    
                    //Anwesenheitsliste Anpassen
                    if (this.ViewModel.SelectedBescheinigung.AwAbgleich)
                    {
                        // The sync flag is reset before any check, so a rejected sync is not
                        // repeated on the next OK unless the user sets it again.
                        this.ViewModel.SelectedBescheinigung.AwAbgleich = false;

                        if (myAu.Zeitraum.Von != null && myAu.Zeitraum.Bis != null)
                        {
                            if (myAu.Zeitraum.Von > myAu.Zeitraum.Bis)
                            {
                                Msg.Show("Übernahme in Anwesenheiten", "Abgleich mit Anwesenheitsliste", "Die Bescheinigung kann nicht übernommen werden. Das Anfangsdatum muss vor dem Enddatum liegen.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                                return;
                            }
                        }
                        else
                        {
                            Msg.Show("Übernahme in Anwesenheiten", "Abgleich mit Anwesenheitsliste", "Die Bescheinigung kann nicht übernommen werden. Es muss ein Anfangs- und ein Enddatum eingegeben werden.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                            return;
                        }

                        //Überschneidungen müssen vermieden werden.
                        if (Anwesenheiten.HasAnwesenheitExcept(this.db, this.ActiveRegistration.ID, myAu.Zeitraum.Von.Value, myAu.Zeitraum.Bis.Value, (int)AwHerkunft.AUBescheinigung, myAu.ID, !ViewModel.SelectedBescheinigung.AwWeekEnd, !ViewModel.SelectedBescheinigung.AwWeekEnd, this.ActiveRegistration.AuftragID))
                        {
                            Msg.Show("Übernahme in Anwesenheiten", "Abgleich mit Anwesenheitsliste", "Die Bescheinigung kann nicht übernommen werden. Es existiert eine Überschneidung mit einer anderen AU-Bescheinigung. Überprüfen sie die Zeiträume der einzelnen Bescheinigungen.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                            return;
                        }

                        //die Anzahl der Tage muss angezeigt werden, da das Abgleichen der Dokumente ewig lange dauern kann.
                        if ((myAu.Zeitraum.Bis.Value - myAu.Zeitraum.Von.Value).Days < 90 || Msg.Show("Übernahme in Anwesenheiten", "Abgleich mit Anwesenheitsliste", "Die AU-Bescheinigung umfasst mehr als 3 Monate. Der Abgleich mit der Anwesenheitsliste kann sehr lange dauern. Fortfahren?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.Yes) == MsgResult.Yes)
                        {

                            #region EMAW
                            // With EMAW active, the key follows the certificate: a sick child
                            // first, then a first certificate, otherwise a follow-up certificate,
                            // which also covers a null Erstbescheinigung.
                            if (TnData.ActiveRegistration.EmawAktiv)
                            {
                                try
                                {
                                    Anwesenheiten.SetPrimäreAnwesenheit(this.db,
                                                                        this.ActiveRegistration.ID,
                                                                        (int)this.ActiveRegistration.AuftragID,
                                                                        myAu.KindKrank == true ? AnwesendEmawSchluessel.Krank_KindKrank :
                                                                        myAu.Erstbescheinigung == true ? AnwesendEmawSchluessel.Krank_Erstbescheinigung : AnwesendEmawSchluessel.Krank_Folgebescheinigung,
                                                                        myAu.Zeitraum.Von.Value,
                                                                        myAu.Zeitraum.Bis.Value,
                                                                        AwHerkunft.AUBescheinigung,
                                                                        myAu.ID, null,
                                                                        !ViewModel.SelectedBescheinigung.AwWeekEnd,
                                                                        !ViewModel.SelectedBescheinigung.AwWeekEnd);
                                }
                                catch (Exception ex)
                                {
                                    // A failure is only reported; the code still falls through to
                                    // the final SavePage and closes the dialog.
                                    Msg.Show("Fehler beim Abgleich (EMAW)", "Abgleich mit Anwesenheitsliste", "Es trat ein Fehler beim Abgleich der Bescheinigung mit der Anwesenheitsliste auf. Stellen Sie sicher, dass die EMAW-Ausprägungen \"Krank - Erstbescheinigung\", \"Krank - Folgebescheinigung\" und \"Krank - Kind krank\" je einem Anwesenheitsschlüssel zugeordnet wurden. Kontaktieren Sie ggfs. Ihren Maßnahmekoordinator oder Administrator.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
                                }
                            }
                            


                            #endregion
                            #region Nicht_EMAW
                            else
                            {
                                //AnwesenheitsSchlüssel bestimmen
                                Anwesenheitsschluessel key = null;

                                // Employees use the client's keys (by MandantID), everyone else
                                // uses the Maßnahme's keys (by AuftragID). Each level is queried
                                // only if the one before found nothing: the sick-child key, then
                                // the follow-up key unless this is a first certificate, then the
                                // general key. For example, a follow-up certificate with KindKrank
                                // false and no follow-up key falls back to the general key.
                                if (this.TnData.IsMitarbeiter)
                                {
                                    if (myAu.KindKrank != null) { if (myAu.KindKrank == true) { key = this.db.Anwesenheitsschluessel.OfType<AnwesenheitsschluesselMandanten>().Where(x => x.MandantID == TnData.MitarbeiterData.MandantID && x.IstAUBKindkrankSchlüssel == true).FirstOrDefaultSafe(); } }
                                    if (key == null && myAu.Erstbescheinigung != true) { key = this.db.Anwesenheitsschluessel.OfType<AnwesenheitsschluesselMandanten>().Where(x => x.MandantID == TnData.MitarbeiterData.MandantID && x.IstAUBFolgeSchlüssel == true).FirstOrDefaultSafe(); }
                                    if (key == null) { key = this.db.Anwesenheitsschluessel.OfType<AnwesenheitsschluesselMandanten>().Where(x => x.MandantID == TnData.MitarbeiterData.MandantID && x.IstAUBSchlüssel == true).FirstOrDefaultSafe(); }
                                }
                                else
                                {
                                    if (myAu.KindKrank != null) { if (myAu.KindKrank == true) { key = this.db.Anwesenheitsschluessel.OfType<AnwesenheitsschluesselMassnahmen>().Where(x => x.AuftragID == this.ActiveRegistration.AuftragID && x.IstAUBKindkrankSchlüssel == true).FirstOrDefaultSafe(); } }
                                    if (key == null && myAu.Erstbescheinigung != true) { key = this.db.Anwesenheitsschluessel.OfType<AnwesenheitsschluesselMassnahmen>().Where(x => x.AuftragID == this.ActiveRegistration.AuftragID && x.IstAUBFolgeSchlüssel == true).FirstOrDefaultSafe(); }
                                    if (key == null) { key = this.db.Anwesenheitsschluessel.OfType<AnwesenheitsschluesselMassnahmen>().Where(x => x.AuftragID == this.ActiveRegistration.AuftragID && x.IstAUBSchlüssel == true).FirstOrDefaultSafe(); }
                                }
                                //Ausgabe wenn nciht definiert wurde, dass ein Schlüssel Für AU genutzt werden soll.
                                if (key == null)
                                {
                                    Msg.Show("AU-Bescheinigungen", "Übernahme in Anwesenheitliste", "In der aktuellen Maßnahme wurde der erforderliche Anwesenheitsschlüssel für die Verwendung bei den AU-Bescheinigungen nicht definiert. Dies muss geschehen, bevor die automatische Synchronisierung der Anwesenheitsliste mit der Bescheinigung durchgeführt werden kann. Kontaktieren Sie ggfs. Ihren Administrator oder den Maßnahmekoordinator.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                                    return;
                                }

                                do
                                {
                                    // Each round, including a retry, starts by detecting changes
                                    // and removing every pending Added object from this.db before
                                    // SetAnwesenheit runs.
                                    this.db.DetectChanges();

                                    foreach (var addedEntry in this.db.ObjectStateManager.GetObjectStateEntries(EntityState.Added))
                                    {
                                        this.db.Remove(addedEntry.Entity); //Entfernt um Fehler beim Einfügen zu vermeiden
                                    }

                                   
                                    var result = Anwesenheiten.SetAnwesenheit(this.db, ActiveRegistration.ID, myAu.Zeitraum.Von.Value, myAu.Zeitraum.Bis.Value, (int)AwHerkunft.AUBescheinigung, myAu.ID, new AwData { AWKey = key }, !ViewModel.SelectedBescheinigung.AwWeekEnd, !ViewModel.SelectedBescheinigung.AwWeekEnd, this.ActiveRegistration.AuftragID);

                                    // On an exception, only Retry starts the next round; Abort or
                                    // Ignore go on to the checks below. Frozen dates that could
                                    // not be set end the loop unless the user picks Retry.
                                    // Otherwise the loop ends when no frozen removal dates remain,
                                    // or when the user answers anything but Retry.
                                    if (result.Exception != null && Msg.Show("Anwesenheiten", "Fehler beim Abgleich mit der Anwesenheitsliste.", AnwesenheitenError.MsgExceptionDetails(), MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, result.Exception) == MsgResult.Retry) continue;
                                    if (result.FrozenSetDates.Any())
                                    {
                                        if (Msg.Show("Anwesenheiten", "Es konnten nicht alle Anwesenheiten gesetzt werden.", result.MsgFrozenSetDetails(), MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Ignore) != MsgResult.Retry) break;
                                    }
                                    else if (!result.FrozenRemoveDates.Any() || Msg.Show("Anwesenheiten", "Es konnten nicht alle Anwesenheiten entfernt werden.", result.MsgFrozenRemoveDetails(), MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Ignore) != MsgResult.Retry) break;

                                } while (true);
                            }
                            #endregion

                            // The attendance changes are saved, and the result is not checked
                            // before the dialog closes.
                            this.SavePage();
                        }
                        else
                        {
                            return;
                        }
                    }

                    else
                    {
                        // With sync switched off, attendance created from this certificate is
                        // removed using the same Abort, Ignore and Retry handling as in the
                        // deletion; Abort reloads the page and keeps the dialog open.
                        MsgResult RetryQuestion;
                        do
                        {                           
                            var Result = Anwesenheiten.RemoveAnwesenheit(this.db,
                                                                         this.ActiveRegistration.ID,
                                                                         this.ActiveRegistration.AuftragID,
                                                                         1,
                                                                         myAu.ID);

                            if (Result.Exception == null && !Result.FrozenRemoveDates.Any()) break;
                            RetryQuestion = Msg.Show("Anwesenheiten", Result.Exception != null ? "Fehler beim Abgleich mit der Anwesenheitsliste." : "Es konnten nicht alle Anwesenheiten entfernt werden.",
                                                      Result.Exception != null ? AnwesenheitenError.MsgExceptionDetails() : Result.MsgFrozenRemoveDetails(), MsgButtons.AbortIgnoreRetry, Result.Exception != null ? MsgIcons.Warning : MsgIcons.Info, MsgResult.Abort);

                            if (RetryQuestion == MsgResult.Abort) { this.RefreshData(null, true); return; }
                            if (RetryQuestion == MsgResult.Ignore) { break; }
                        }
                        while (RetryQuestion == MsgResult.Retry);

                        //Leistungsentfernen bezieungsweise alte Anwesenheitszuordnung automatisch durch EID-Unterschung entfernt.
                        this.SavePage();
                    }
                }

                else
                {
                    //Das Fenster nicht schließen, es können neue Dateien eingefügt werden, oder der Benutzer kann die Eingabe korrigieren.
                    return;
                }
                
                // Reached only after the record was saved and the sync path did not return early.
                this.EditWindow.Close();
            }
        }

        private void EditWindows_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            // A staged but unsaved file is released here, so the file lock does not outlive the
            // dialog.
            if (this.ViewModel.SelectedBescheinigung.AUStream != null)
            {
                this.ViewModel.SelectedBescheinigung.AUStream.Close();
                this.ViewModel.SelectedBescheinigung.AUStream = null;
            }

            // When editing an existing note, changes to the entity are rejected and the view model
            // is refreshed from it. A new note is removed from the context, if it was added there,
            // and dropped from the selection.
            if (e.EditMode == EditDialogWindow.EditModes.Edit)
            {
                // This branch also covers a record created in this dialog and saved earlier,
                // because the OK handler switched EditMode to Edit after the first save.
                this.db.RejectChanges(this.ViewModel.SelectedBescheinigung.AU);
                this.db.DetectChanges();
                this.ViewModel.SelectedBescheinigung.Refresh();
            }
            else
            {
                // A new record that never reached a successful OK may not be in the context at
                // all, hence the IsInContext check before deleting it.
                if (this.ViewModel.SelectedBescheinigung.AU != null && this.db.IsInContext(this.ViewModel.SelectedBescheinigung.AU))
                {
                    this.db.DeleteObject(this.ViewModel.SelectedBescheinigung.AU);
                }
                this.ViewModel.SelectedBescheinigung = null;
            }
        }
        #endregion

        #endregion
        #region PropertyChanged

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Shows the busy state and empties every collection before the background load refills
            // them through LoadDataAsyncPartial.
            this.ViewModel.SetBusy("Bescheinigungen werden abgerufen...");
            this.ViewModel.Responsibilities.Clear();
            this.ViewModel.Categories.Clear();
            this.ViewModel.Bescheinigungen.Clear();
            this.ÜbernahmeViewModel.ClearThemenList();
            // The LBR flag comes from the active Auftrag's configuration and is false when there
            // is no Auftrag or no configuration.
            this.ÜbernahmeViewModel.IstLBRAktiv = AuftragContainer.AktivAuftrag?.Konfig?.IsLbrActive ?? false;


            return true;
        }

        /// <summary>
        /// Loops until one of the returns is reached. With Cancel set, nothing is written and the
        /// result is true. Otherwise this.db is saved under the same lock the command handlers use.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            lock(this.db)
            {
                while (true)
                {
                    try
                    {
                        if (!Cancel)
                        {
                            this.db.SaveData();
                        }
                        return true;
                    }
                    catch (InvalidOperationException ioex) when (ioex.Message.Contains("The changes to the database were committed successfully, but an error occurred while updating the object context. The ObjectContext might be in an inconsistent state."))
                    {
                        MustReload(GetType(), Programbereich);
                        return true;
                    }
                    catch (SqlException sqlEx) when (sqlEx.Message.Contains("\"PK_"))
                    {
                        switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, "doppelte Anwesenheiten", "Überprüfen Sie die mit der Anwesenheitsliste abzugleichenden AUBescheinigungen auf Überschneidungen.", MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, sqlEx))
                        {
                            case MsgResult.Ignore:
                                return true;
                            case MsgResult.Cancel:
                                return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
                        {
                            case MsgResult.Ignore:
                                return true;
                            case MsgResult.Cancel:
                                return false;
                        }
                    }
                }
            }
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // After a load error, Retry returns false and Cancel clears the busy state and returns
            // true; any other answer also returns true.
            if (Exception != null)
            {
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, (Exception)Exception))
                {
                case MsgResult.Cancel:
                        this.ViewModel.ClearBusy();
                        break;
                case MsgResult.Retry:
                    return false;
                }
            }
            else
            {
                this.ViewModel.ClearBusy();
            }
            return true;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // PercentageLoaded is used as a tag: 1 delivers a category, 2 a responsibility, and
            // any other value a certificate view model. A payload of the wrong type makes the cast
            // throw.
            if (PercentageLoaded == 1)
            {
                this.ViewModel.Categories.Add((EntryCategories)PartialLoadedData);
                return;
            }

            if (PercentageLoaded == 2)
            {
                this.ViewModel.Responsibilities.Add(PartialLoadedData);
                return;
            }

            this.ViewModel.Bescheinigungen.Add((BescheinigungViewModel)PartialLoadedData);
        }

        public override object GetReturnValue()
        {
            // The selection is the value EditCommandExecuted hands back as ModalReturnValue in
            // modal mode.
            return ViewModel.SelectedBescheinigung;
        }
        #endregion
        #endregion

        public override void Print(bool Preview, bool Design)
        {
            // The report's data provider is told to follow the navigation path AU then TechDaten
            // from each row.
            var nav = new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("AUBescheinigungen");
            nav.Add("AU").Add("TechDaten");
            List<BescheinigungViewModel> getFilteredRows = new List<BescheinigungViewModel>();

            // Only the rows currently passing the grid's filter are printed; each row is cast to
            // BescheinigungViewModel.
            foreach (BescheinigungViewModel bsp in Grid.GetFilteredRows())
            {
                getFilteredRows.Add(bsp);             
            }

            Dictionary<string, object> p = new Dictionary<string, object>();

            // While the edit dialog is open, only the certificate being edited is printed, wrapped
            // in a fresh view model with HasScan false.
            if (EditWindow.IsWindowOpen)
            {
                var Print = new List<BescheinigungViewModel>();
                Print.Add(new BescheinigungViewModel() { Parent = this.ViewModel, AU = this.ViewModel.SelectedBescheinigung.AU, HasScan = false });
                // Teilnehmer and Fall records use the Kt template and Mitarbeiter records use the
                // MA template; when none of these applies, nothing is printed.
                if (TnData.IsTeilnehmer || TnData.IsFall)
                {
                    base.Print(PrintDocument.AU_Bescheinigung_Kt, Print, nav, p, Preview, Design, false, false);
                }
                else
                {
                    if (TnData.IsMitarbeiter)
                    {
                        base.Print(PrintDocument.AU_Bescheinigung_MA, Print, nav, p, Preview, Design, false, false);
                    }
                }               
            }
            else
            {
                if (TnData.IsTeilnehmer || TnData.IsFall)
                {
                    base.Print(PrintDocument.AU_Bescheinigung_Kt, getFilteredRows, nav, p, Preview, Design, false, false);
                }
                else
                {
                    if (TnData.IsMitarbeiter)
                    {
                        base.Print(PrintDocument.AU_Bescheinigung_MA, getFilteredRows, nav, p, Preview, Design, false, false);
                    }
                }
            }        
        }
    }

    #endregion
}
