/*
 * Shows the sick-note certificates (AnwesenheitAUB) of the active registrations, lets the user
 * add, edit and soft-delete them in an edit dialog, and stores one attached file per certificate
 * in a document library keyed by the certificate's ID. A second dialog turns the selected
 * certificate into a progress-control entry. Loading runs in three steps. LoadDataAsyncBegin
 * clears the collections, LoadDataAsync queries on a BackgroundWorker and reports each item, and
 * LoadDataAsyncPartial adds the items on the receiving side. Saving from the edit dialog validates
 * the period, saves the certificate, stores a pending file, saves again, and then either writes or
 * removes the matching attendance days. All steps share the page's db context and
 * ViewModel.SelectedBescheinigung, which every command and both dialogs read.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Raldero.Components.Dialogs;
using Priletra.life;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Raldero.Types.Enums;
using System.Data.SqlClient;
using Raldero.Components.Helpers;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using seltania.controlsWPF;
using Priletra.bamf;
using Priletra.life.Aw;
using Priletra.life.Enumerations;
using Priletra.life.Identity;

namespace Priletra.life
{
    public partial class TeilnehmerAUBescheinigungenPage : BasePage
    {
        /// <summary>
        /// Page view model taken from the XAML resources. It holds the list, the single selection
        /// used by most commands, the multi-selection used by delete, and the markings and
        /// responsibilities passed to each row.
        /// </summary>
        private readonly AuBescheinigungenPageViewModel ViewModel;
        /// <summary>
        /// View model of the takeover dialog. Its DataContext must be the page's current db, so it
        /// is set here and set again after every context renewal in LoadDataAsync.
        /// </summary>
        private readonly EintragÜbernahmeViewModel ÜbernahmeViewModel;
        /// <summary>
        /// Library of certificate files. Files are found and created by the certificate's ID, so a
        /// file can only be stored once the certificate has been saved and has its ID.
        /// </summary>
        private readonly OnlineDokumentenBibliothek AULibary = new("AUBlib", MainModule.DbConnectionString, "[intern] AUBecheinigungen_(AU-Bescheinigungen)", InterneBibliotheksarten.AUBescheinigungen);
        private int LastTeilnehmerID = -1;

        public TeilnehmerAUBescheinigungenPage()
        {
            // Must run first, because the dialog fields and the view model resources used below
            // are created by it.
            InitializeComponent();

            // Fenster werden hier verbunden
            ÜbernahmeWindow.OkButtonClicked += ÜbernahmeWindow_OkButtonClicked;
            ÜbernahmeWindow.CloseButtonClicked += ÜbernahmeWindow_CloseButtonClicked;
            EditWindow.OkButtonClicked += EditWindows_OkButtonClicked;
            EditWindow.CloseButtonClicked += EditWindows_CloseButtonClicked;

            // ViewModels auslesen
            ViewModel = (AuBescheinigungenPageViewModel)FindResource("ViewModel");
            // The same instance the XAML binds to, so changes made here show in the dialog.
            ÜbernahmeViewModel = (EintragÜbernahmeViewModel)FindResource("ÜbernahmeViewModel");

            ÜbernahmeViewModel.DataContext = db;
            ÜbernahmeViewModel.EditWindow = ÜbernahmeWindow;
        }

        /// <summary>
        /// Gibt den Titel der aktuellen Seite zurück.
        /// </summary>
        /// <param name="Params">Seitenparameter</param>
        /// <returns>Der Titel der Seite.</returns>
        public static string getTitle(params object[] Params)
        {
            return "AU-Bescheinigungen";
        }

        /// <summary>
        /// Routed events to connect Controls and Code-Behind.
        /// </summary>
        public static RoutedCommand ÜbernahmeEntryCommand = new("Entry_Übernahme|Eintrag übernehmen|Ermöglicht die Übernahme in die Verlaufs- und Erfolgskontrolle.", typeof(TeilnehmerAUBescheinigungenPage));
        /// <summary>
        /// Each command name holds three pipe-separated parts, as the other command names below do.
        /// </summary>
        public static RoutedCommand AddCommand = new("AUBescheinigung_ADD|Bescheinigung anlegen|ermöglicht es eine neue Bescheinigung anzulegen", typeof(TeilnehmerAUBescheinigungenPage));
        public static RoutedCommand EditCommand = new("AUBescheinigung_EDIT|Bescheinigung bearbeiten|ermöglicht es eine Bescheinigung zu bearbeiten", typeof(TeilnehmerAUBescheinigungenPage));
        public static RoutedCommand DelCommand = new("AUBescheinigung_DEL|Bescheinigung entfernen|ermöglicht es eine Bescheinigung zu entfernen", typeof(TeilnehmerAUBescheinigungenPage));

        public static RoutedCommand OpenCommand = new("AUFile_OPEN|Datei öffnen|ermöglicht es die hinterlegte AU-Bescheinigung mit dem Standardprogram von Windows zu öffnen", typeof(TeilnehmerAUBescheinigungenPage));
        public static RoutedCommand PrintCommand = new("AUFile_PRINT|Datei ausdrucken|ermöglicht es die hinterlegte AU-Bescheinigung mit dem Standardprogram von Windows auszudrucken", typeof(TeilnehmerAUBescheinigungenPage));
        public static RoutedCommand MailCommand = new("AUFile_Mail|Datei per E-Mail versenden|ermöglicht es die hinterlegte AU-Bescheinigung als E-Mail zu versenden", typeof(TeilnehmerAUBescheinigungenPage));
        public static RoutedCommand AddFileCommand = new("AUFile_ADD|Datei hinterlegen|ermöglicht es eine Datei als AU-Bescheinigung zu hinterlegen", typeof(TeilnehmerAUBescheinigungenPage));
        public static RoutedCommand DelFileCommand = new("AUFile_DEL|Datei löschen|ermöglicht es die hinterlegte AU-Bescheinigung zu entfernen", typeof(TeilnehmerAUBescheinigungenPage));

        /// <summary>
        /// Übernimmt den ausgewählten Eintragsvorschlag.
        /// </summary>
        private void ÜbernahmeEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Takeover needs a selected certificate and an active client. Without both the button
            // stays disabled.
            e.CanExecute = ViewModel.SelectedBescheinigung != null && MainModule.ActMandant != null;
        }

        private void ÜbernahmeEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var bescheinigung = ViewModel.SelectedBescheinigung;
            // The entry text uses the certificate's date, or the placeholder "DATUM FEHLT" when
            // that date is null, followed by the period as its string form.
            var theEintragstext = $"Es wurde am {bescheinigung.AU.Datum?.ToShortDateString() ?? "DATUM FEHLT"} für den Zeitraum {bescheinigung.AU.Zeitraum} die Arbeitsunfähigkeit bescheinigt.";
            // The proposed entry is dated with the certificate's creation date rather than its
            // certificate date, and it belongs to the certificate's registration.
            var eintragsViewModel = new EintragViewModel (
                    new EintraegeVerlaufsErfolgskontrolle
                    {
                        TeilnahmeverlaufID = bescheinigung.AU.TeilnahmeverlaufID,
                        Datum = bescheinigung.AU.TechDaten.ErstelltDatum,
                        Thema = "Teilnahmeunterbrechung",
                        Eintrag = theEintragstext
                    },
                    ViewModel.Categories.OfType<EntryCategories>(),
                    ViewModel.Responsibilities,
                    null
                    )
            { 
                // Working-time data for the same registration, so the takeover dialog can adjust
                // it alongside the entry.
                ÜbernahmeArbeitszeiten = new ArbeitszeitenContainer(bescheinigung.AU.TeilnahmeverlaufID) 
            };

            // Set before the rights check because the check and its message read the entry's
            // Eintragsart. It is reset to null when the right is missing.
            ÜbernahmeViewModel.SelectedEntry = eintragsViewModel;
            
            // prüfen ob der Benutzer die Berechtigung besitzt, auf die Seite zugreifen zu dürfen.
            if (!Navigator.RightManager.AllowSavePage(typeof(EintraegePage), new object[] { ÜbernahmeViewModel.SelectedEntry.Eintragsart }))
            {
                Msg.Show($"Berechtigungen", "Keine Berechtigung", $"Sie besitzen keine ausreichenden Berechtigungen, um den markierten Eintrag in die {ÜbernahmeViewModel.SelectedEntry.EintragsartString} zu übernehmen. Sie benötigen mindestens Schreibberechtigung im Programmbereich {ÜbernahmeViewModel.SelectedEntry.EintragsartString}.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None);
                ÜbernahmeViewModel.SelectedEntry = null;
                return;
            }

            // Links the new entry to this certificate as its parent, then opens the dialog in Add
            // mode. Its OK button leads to ÜbernahmeWindow_OkButtonClicked.
            ÜbernahmeWindow.LoadParentsFrom(bescheinigung.AU.TeilnahmeverlaufID, bescheinigung.AU.ID, Raldero.Enums.EntryType.Anwesenheiten);
            ÜbernahmeWindow.Show(EditDialogWindow.EditModes.Add);
        }

        /// <summary>
        /// Cancel of the takeover dialog. It undoes what the dialog or a failed OK left in the
        /// context, so a later page save writes none of it.
        /// </summary>
        private void ÜbernahmeWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            // A new service created in the dialog is deleted only if it is still tracked by the
            // context. An existing linked service is left untouched.
            if (ÜbernahmeViewModel.SelectedEntry?.IsNewLeistung == true)
                if (ÜbernahmeViewModel.SelectedEntry?.LinkedLeistung?.DbEntry != null)
                    if (db.IsInContext(ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.DbEntry))
                        db.DeleteObject(ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.DbEntry);

            // An entry that OK added to the context before a failed save is removed again, so a
            // later page save does not write it.
            var dbEntry = ÜbernahmeViewModel?.SelectedEntry?.DbEntry;
            if (dbEntry != null && db.ObjectStateManager.TryGetObjectStateEntry(dbEntry, out var stateEntry) && stateEntry.State == Microsoft.EntityFrameworkCore.EntityState.Added)
                db.DeleteObject(dbEntry);

            if (ÜbernahmeViewModel?.SelectedEntry != null)
            {
                // The takeover view model is reused for the next takeover, so its link is dropped
                // and its display refreshed.
                ÜbernahmeViewModel.SelectedEntry.LinkedLeistung = null;
                ÜbernahmeViewModel.SelectedEntry.Refresh();
            }
        }

        #region Page Rights
        /// <summary>
        /// Optional Routine um statische Funktion "get_Zuständigkeitart" zu überladen
        /// </summary>
        /// <value>Enum PageRightZuständigkeitart</value>
        /// <returns>Gibt den Wert aus der Pagedefinition zurück</returns>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Both overloads return Gruppe, whatever the page name or flags passed in.
            return PageRightZuständigkeitart.Gruppe;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Gruppe;
        }
        #endregion

        /// <summary>
        /// Neue Bescheinigung anlegen.
        /// </summary>
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The new certificate starts as a first certificate for an adult, dated today and tied
            // to the active registration. It is not added to the context here.
            var newItem = new AnwesenheitAUB()
            {
                TeilnahmeverlaufID = ActiveRegistration.ID,
                KindKrank = false,
                Erstbescheinigung = true,
                Datum = DateTime.Now.Date
            };

            // Locks on db as SaveData does, so creating the selection and opening the dialog
            // cannot interleave with a save.
            lock (db)
            {
                // The attendance-sync choice starts from the value stored after the last new
                // certificate was saved, in the OK handler.
                ViewModel.SelectedBescheinigung = new BescheinigungViewModel(ViewModel, newItem, ViewModel.Categories.OfType<EntryCategories>(), ViewModel.Responsibilities)
                {
                    AwAbgleich = App.Settings.LastAuBescheinigungAwSyncSetting
                };

                EditWindow.Show(EditDialogWindow.EditModes.Add);
            }
        }
        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding is always offered. AddCommandExecuted still reads ActiveRegistration.ID.
            e.CanExecute = true;
        }

        /// <summary>
        /// AU Bescheinigung bearbeiten.
        /// </summary>
        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedBescheinigung != null;
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Delete works on the grid's multi-selection, not on SelectedBescheinigung, so it can
            // remove several rows at once.
            e.CanExecute = ViewModel != null && ViewModel.SelectedItems.Any();
        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Edits go straight to the tracked entity. Cancel rejects them in
            // EditWindows_CloseButtonClicked.
            EditWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        /// <summary>
        /// Marks the selected certificates deleted after a confirmation and takes them out of the
        /// list once the save succeeded.
        /// </summary>
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Taken as an array first, so the count in the question and both loops use the same
            // items.
            var items = ViewModel.SelectedItems.ToArray();
            if (Msg.Show("AU-Bescheinigung löschen", "AU-Bescheinigungen löschen", $"Wollen Sie {items.Length} Bescheinigung(en) wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) != MsgResult.Yes)
                return;
            // This is a soft delete. The flags are set on each certificate, and
            // LoadBescheinigungen skips flagged rows on the next load.
            foreach (var item in items)
            {
                item.AU.TechDaten.Geloescht = true;
                item.AU.TechDaten.GeloeschtDatum = DateTime.Now;
                item.AU.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
            }
            // Rows leave the list only when the save succeeds. Otherwise they stay visible, with
            // the deletion flags still set in the context.
            if (SavePage(false))
            {
                foreach (var item in items)
                    ViewModel.Bescheinigungen.Remove(item);
            }
        }

        // Datei-Behandlung.
        private DirectoryEntryFile GetFile()
        {
            // Requires a selection. Callers treat a null result as "no stored file", which also
            // holds for a file picked but not yet saved.
            var auID = ViewModel.SelectedBescheinigung.AU.ID;
            return AULibary.DirectoryRootTreeNode.GetFile(auID);
        }

        private void OpenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A picked but unsaved file sets HasScan without being stored, so GetFile can return
            // null here even though the command is enabled.
            var file = GetFile();
            if (file != null)
                file.Open();
            else
            {
                // Reparaturabfrage, falls die Datei bei der letzten Bearbeitung nicht gespeichert wurde
                using var db = ConnectionManager.NewDataContext("AUB-Reparieren", MainModule.DbConnectionString);
                var auID = ViewModel.SelectedBescheinigung.AU.ID;
                // A separate context looks for a live document linked to this certificate in the
                // client's AU category, which may sit outside the library root.
                var scan = db.Dokumente
                    .OfType<Dokumente>()
                    .Where(scan => scan.LinkID == auID
                        && scan.TechDaten.Geloescht == false
                        && scan.Pfad.Dokumentkategorien.KategorieArt == (int)InterneBibliotheksarten.AUBescheinigungen
                        && scan.Pfad.Dokumentkategorien.MandantenId == Identity.IdentityManager.ClientId)
                    .FirstOrDefaultSafe();
                if (scan != null)
                {
                    // Moves the found document into the library root, where GetFile searches. It
                    // then saves and refreshes the library so the retry below can find it.
                    scan.PfadId = AULibary.DirectoryRootTreeNode.ID;
                    db.SaveData();
                    AULibary.MustRefreshContext();
                    // Runs the open again on the moved file.
                    OpenCommandExecuted(sender, e);
                }
                else
                {
                    // No document exists at all, so the user is told to save the certificate to
                    // store its file.
                    Msg.Show("AU-Bescheinigung bearbeiten", "Öffnen nicht möglich", "Die abgelegte Datei wurde noch nicht gespeichert. Speichern Sie diesen Eintrag um auf die Datei wieder zuzugreifen.");
                }
            }
        }

        private void OpenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Open, print, mail and delete file are offered only when HasScan is set. HasScan
            // comes from LoadScans, from picking a file, or from SaveAddedFile.
            e.CanExecute = ViewModel?.SelectedBescheinigung != null && ViewModel.SelectedBescheinigung.HasScan;
        }

        private void PrintCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Unlike open, printing has no repair path and only reports that the file is missing.
            var file = GetFile();
            if (file != null)
                file.Print();
            else
                Msg.Show("AU-Bescheinigung bearbeiten", Strings.TopDruckenNichtMöglich, "Die abgelegte Datei wurde noch nicht gespeichert. Speichern Sie diesen Eintrag um auf die Datei wieder zuzugreifen.");
        }

        private void PrintCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedBescheinigung != null && ViewModel.SelectedBescheinigung.HasScan;
        }

        private void MailCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Same lookup as print. Without a stored file only a message appears.
            var file = GetFile();
            if (file != null)
                file.Mail();
            else
                Msg.Show("AU-Bescheinigung bearbeiten", "Senden nicht möglich", "Die abgelegte Datei wurde noch nicht gespeichert. Speichern Sie diesen Eintrag um auf die Datei wieder zuzugreifen.");
        }

        private void MailCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedBescheinigung != null && ViewModel.SelectedBescheinigung.HasScan;
        }

        private void AddFileCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Single-file picker limited to PDF and common image types. The second and third
            // filter entries narrow it to PDFs or images.
            var proposeFilesFilter = new OpenFileDialog()
            {
                CheckFileExists = true,
                Multiselect = false,
                Title = "Wählen Sie die hinzuzufügende Datei aus:",
                Filter = "Alle erlaubten Dateitypen|*.pdf; *.jpg; *.jpeg; *.png; *.gif; *.bmp; *.tif; *.tiff; *.pcx; *.dib, *.pic; *.tga; *.wpg"
                       + "|PDF-Dokument|*.pdf"
                       + "|Bild|*.jpg; *.jpeg; *.png; *.gif; *.bmp; *.tif; *.tiff; *.pcx; *.dib, *.pic; *.tga; *.wpg"
            };
            // The file's existence is checked again after the dialog closes, before it is opened.
            if (proposeFilesFilter.ShowDialog() == true && File.Exists(proposeFilesFilter.FileName))
            {
                // Opened with FileShare.None, so the file stays locked until SaveAddedFile or the
                // cancel handler closes the stream.
                var fs = new FileStream(proposeFilesFilter.FileName, FileMode.Open, FileAccess.Read, FileShare.None);
                if (fs != null)
                {
                    // The file is only held on the view model here. It is written to the library
                    // after the certificate's next successful save from the edit dialog.
                    ViewModel.SelectedBescheinigung.AUFilename = proposeFilesFilter.FileName;
                    ViewModel.SelectedBescheinigung.AUStream = fs;
                    ViewModel.SelectedBescheinigung.HasScan = true;
                }
            }
        }

        private void AddFileCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedBescheinigung != null;
        }

        private void DelFileCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Deletes the stored file immediately rather than on OK, so cancelling the dialog does
            // not bring it back.
            AnwesenheitAUB au = ViewModel.SelectedBescheinigung.AU;
            var file = AULibary.DirectoryRootTreeNode.GetFile(au.ID);
            if (file != null) 
                file.Delete();

            // Cleared even when no stored file was found, which also drops the enabled state of a
            // picked but unsaved file.
            ViewModel.SelectedBescheinigung.HasScan = false;
        }

        private void DelFileCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedBescheinigung != null && ViewModel.SelectedBescheinigung.HasScan;
        }

        /// <summary>
        /// OK of the takeover dialog. It adds the entry, saves, and only on success records the
        /// parent link, closes the dialog and finishes the linked service. On a failed save the
        /// dialog stays open with the entry still in Added state, and cancel removes it.
        /// </summary>
        private void ÜbernahmeWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            this.db.EintraegeBase.AddObject(this.ÜbernahmeViewModel.SelectedEntry.DbEntry);

            if (this.SavePage())
            {
                // Runs after the save because the entry's ID is assigned only then.
                ÜbernahmeWindow.SaveParentZiel(this.ÜbernahmeViewModel.SelectedEntry.DbEntry.ID);

                ÜbernahmeWindow.Close();
            
                if (this.ÜbernahmeViewModel.SelectedEntry.LinkedLeistung != null)
                {
                    this.db.DetectChanges(); //Wichtig an dieser Stelle, mit den NationalisierungstBefehlen wurde von Leistungen en Elternobjekt geschrieben. Änderung in Nationalisierung im Context muss im Kontext durchgeführt werden.
                    var dbLeistung = this.ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.DbEntry;
                    dbLeistung.Quelle = 0; // Verlaufsbericht, as the takeover view model writes it
                    // Points the service at the saved entry's ID. The second save below writes
                    // this back-reference.
                    dbLeistung.QuelleID = (int?)this.ÜbernahmeViewModel.SelectedEntry.DbEntry.ID;
                    this.ÜbernahmeViewModel.SelectedEntry.LeistungID = this.ÜbernahmeViewModel.SelectedEntry.LinkedLeistung.DbEntry.ID;

                    this.SavePage();
                }
                
                // Applies the attendance values chosen in the dialog after both saves.
                this.ÜbernahmeViewModel.AnwesenheitAbgleichVm.ApplyValues();

                Msg.Show("Übernahme in Verlaufs- und Erfolgskontrolle","Übernahme erfolgreich","Der neue Eintrag wurde erfolgreich in der Verlaufs- und Erfolgskontrolle dieser Dokumentation gespeichert.",MsgButtons.OK,MsgIcons.Info,MsgResult.OK);

                // The entries page shows the new entry only after it reloads.
                MustReload(typeof(EintraegePage));
            }          
        }

        /// <summary>
        /// Writes the picked file into the library under the certificate's ID. It must run after
        /// the certificate is saved, because new certificates get their ID only then.
        /// </summary>
        public void SaveAddedFile()
        {
            var dbAu = this.ViewModel.SelectedBescheinigung.AU;
            var myBescheinigungDir = this.AULibary.DirectoryRootTreeNode;
            var scanFile = myBescheinigungDir.GetFile(dbAu.ID);

            // Without an existing file a new one is created under the picked file's name.
            // Otherwise the existing file's content is replaced, keeping its name.
            if (scanFile == null)
            {
                myBescheinigungDir.CreateFile(this.ViewModel.SelectedBescheinigung.AUStream, Path.GetFileName(this.ViewModel.SelectedBescheinigung.AUFilename), dbAu.ID);
            }
            else
            {
                scanFile.FillWithStream(this.ViewModel.SelectedBescheinigung.AUStream);
            }
            // Closing releases the lock taken in AddFileCommandExecuted. Clearing the stream stops
            // a later OK from storing the file again.
            this.ViewModel.SelectedBescheinigung.AUStream.Close();
            this.ViewModel.SelectedBescheinigung.AUStream = null;

            // HasScan is read back from the database with the same filter as LoadScans, so it
            // reflects whether the file really landed in the AU library.
            this.ViewModel.SelectedBescheinigung.HasScan = this.db.Dokumente.OfType<Dokumente>().AnySafe(scan => scan.LinkID == dbAu.ID && scan.TechDaten.Geloescht == false && scan.Pfad.Dokumentkategorien.KategorieArt == (int)InterneBibliotheksarten.AUBescheinigungen && scan.Pfad.Dokumentkategorien.MandantenId == IdentityManager.ClientId);            
        }

        /// <summary>
        /// OK of the edit dialog. It validates, saves the certificate, stores a pending file, saves
        /// again, and then writes or removes attendance days. Each early return leaves the dialog
        /// open. Only the path that reaches the end closes it.
        /// </summary>
        private void EditWindows_OkButtonClicked(object sender, EditDialogWindow e)
        {
            var myAu = this.ViewModel.SelectedBescheinigung.AU;

            // The period is checked only when both dates are set. An open-ended period passes here
            // but cannot be synced to attendance further down.
            if (myAu.Zeitraum.Von != null && myAu.Zeitraum.Bis != null)
            {
                if (myAu.Zeitraum.Bis < myAu.Zeitraum.Von)
                {
                    Msg.Show("AU-Bescheinigung bearbeiten", "Zeiträume nicht korrekt", "Das Enddatum darf nicht vor dem Anfangsdatum liegen. Korrigieren Sie Ihre Eingabe oder brechen Sie den Vorgang ab.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                    return;
                }
            }

            // Audit fields are set on every OK, including for new certificates.
            myAu.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
            myAu.TechDaten.GeaendertDatum = DateTime.Now;

            // Only New mode adds the entity to the context. In other modes it is expected to be
            // tracked already.
            if (e.EditMode == EditDialogWindow.EditModes.New)
                this.db.EntryBase.AddObject(this.ViewModel.SelectedBescheinigung.AU);

            // A KindKrank of false clears the child's name. A null KindKrank leaves the name as it
            // is.
            if (myAu.KindKrank != null)
            {
                if (myAu.KindKrank == false)
                {
                    myAu.KindName = null;
                }
            }

            // If this first save fails, nothing else runs and the dialog stays open for
            // correction.
            if (this.SavePage())
            {
                if (e.EditMode == EditDialogWindow.EditModes.New)
                {
                    // Stores the sync choice as the default for the next new certificate. It also
                    // adds the row and switches the dialog to Edit, so a second OK does not add
                    // the entity again.
                    App.Settings.LastAuBescheinigungAwSyncSetting = this.ViewModel.SelectedBescheinigung.AwAbgleich;

                    this.ViewModel.Bescheinigungen.Add(this.ViewModel.SelectedBescheinigung);

                    e.EditMode = EditDialogWindow.EditModes.Edit;
                }
                
                // Refreshes the row view model so the list shows the saved values.
                this.ViewModel.SelectedBescheinigung.Refresh();

                // A stream is present only when a file was picked since the last save.
                if (this.ViewModel.SelectedBescheinigung.AUStream != null)
                {
                    this.SaveAddedFile();
                }

                // The second save writes the stored file's document record along with the first
                // save's follow-ups.
                if (this.SavePage())
                {    
                    //Anwesenheitsliste Anpassen
                    if (this.ViewModel.SelectedBescheinigung.AwAbgleich)
                    {
                        // The sync is a one-shot request. It is reset here, so the next OK of the
                        // same dialog takes the removal branch unless the user ticks it again.
                        this.ViewModel.SelectedBescheinigung.AwAbgleich = false;

                        // Syncing needs both dates in the right order. Each failure returns
                        // without closing the dialog.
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
                        if (Anwesenheiten.HasAnwesenheitExcept(this.ActiveRegistration.ID, myAu.Zeitraum.Von.Value, myAu.Zeitraum.Bis.Value, (int)AwHerkunft.AUBescheinigung, myAu.ID, !ViewModel.SelectedBescheinigung.AwWeekEnd, !ViewModel.SelectedBescheinigung.AwWeekEnd, this.ActiveRegistration.AuftragID))
                        {
                            Msg.Show("Übernahme in Anwesenheiten", "Abgleich mit Anwesenheitsliste", "Die Bescheinigung kann nicht übernommen werden. Es existiert eine Überschneidung mit einer anderen AU-Bescheinigung. Überprüfen sie die Zeiträume der einzelnen Bescheinigungen.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                            return;
                        }

                        //die Anzahl der Tage muss angezeigt werden, da das Abgleichen der Dokumente ewig lange dauern kann.
                        if ((myAu.Zeitraum.Bis.Value - myAu.Zeitraum.Von.Value).Days < 90 || Msg.Show("Übernahme in Anwesenheiten", "Abgleich mit Anwesenheitsliste", "Die AU-Bescheinigung umfasst mehr als 3 Monate. Der Abgleich mit der Anwesenheitsliste kann sehr lange dauern. Fortfahren?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.Yes) == MsgResult.Yes)
                        {

                            #region EMAW
                            // For EMAW registrations the key follows the certificate: child sick
                            // before first certificate before follow-up. A failure is shown, and
                            // the page is still saved afterwards.
                            if (TnData.ActiveRegistration.EmawAktiv)
                            {
                                try
                                {
                                    Anwesenheiten.SetPrimäreAnwesenheit(this.db,
                                                                        this.ActiveRegistration.ID,
                                                                        (int)this.ActiveRegistration.AuftragID,
                                                                        myAu.KindKrank == true ? AnwesendEmawSchluessel.FehlzeitKind :
                                                                        myAu.Erstbescheinigung == true ? AnwesendEmawSchluessel.FehlzeitErst : AnwesendEmawSchluessel.FehlzeitFolge,
                                                                        myAu.Zeitraum.Von.Value,
                                                                        myAu.Zeitraum.Bis.Value,
                                                                        AwHerkunft.AUBescheinigung,
                                                                        myAu.ID, null,
                                                                        !ViewModel.SelectedBescheinigung.AwWeekEnd,
                                                                        !ViewModel.SelectedBescheinigung.AwWeekEnd);
                                }
                                catch (Exception ex)
                                {
                                    Msg.Show("Fehler beim Abgleich (EMAW)", "Abgleich mit Anwesenheitsliste", "Es trat ein Fehler beim Abgleich der Bescheinigung mit der Anwesenheitsliste auf. Stellen Sie sicher, dass die EMAW-Ausprägungen \"Krank - Erstbescheinigung\", \"Krank - Folgebescheinigung\" und \"Krank - Kind krank\" je einem Anwesenheitsschlüssel zugeordnet wurden. Kontaktieren Sie ggfs. Ihren Maßnahmekoordinator oder Administrator.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
                                }
                            }
                            


                            #endregion
                            #region Nicht_EMAW
                            else
                            {
                                //AnwesenheitsSchlüssel bestimmen
                                Anwesenheitsschluessel key = null;

                                // Employees look up keys by their client, all others by the active
                                // registration's contract. Both use the same order of choice.
                                if (this.TnData.IsMitarbeiter)
                                {
                                    // A child-sick key is tried only when KindKrank is true. A
                                    // follow-up key is tried only when no key was found yet and
                                    // the certificate is not a first one. The general AU key is
                                    // the fallback. For example, a follow-up certificate with no
                                    // follow-up key defined uses the general key.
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
                                    // Without any usable key the sync cannot run. The method
                                    // returns before saving, and the dialog stays open.
                                    Msg.Show("AU-Bescheinigungen", "Übernahme in Anwesenheitliste", "In der aktuellen Maßnahme wurde der erforderliche Anwesenheitsschlüssel für die Verwendung bei den AU-Bescheinigungen nicht definiert. Dies muss geschehen, bevor die automatische Synchronisierung der Anwesenheitsliste mit der Bescheinigung durchgeführt werden kann. Kontaktieren Sie ggfs. Ihren Administrator oder den Maßnahmekoordinator.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                                    return;
                                }

                                // Each round removes every entity in Added state from the context,
                                // whatever its type, before SetAnwesenheit runs again. A retry
                                // therefore starts from the tracked, unadded state.
                                do
                                {
                                    this.db.DetectChanges();

                                    foreach (var addedEntry in this.db.ObjectStateManager.GetObjectStateEntries(Microsoft.EntityFrameworkCore.EntityState.Added))
                                    {
                                        this.db.Remove(addedEntry.Entity); //Entfernt um Fehler beim Einfügen zu vermeiden
                                    }

                                   
                                    var result = Anwesenheiten.SetAnwesenheit(this.db, ActiveRegistration.ID, myAu.Zeitraum.Von.Value, myAu.Zeitraum.Bis.Value, AwHerkunft.AUBescheinigung, myAu.ID, new AwData { AWKey = key }, !ViewModel.SelectedBescheinigung.AwWeekEnd, !ViewModel.SelectedBescheinigung.AwWeekEnd, this.ActiveRegistration.AuftragID);

                                    // Retry after an exception repeats the round. Any other answer
                                    // falls through to the frozen-date checks below.
                                    if (result.Exception != null && Msg.Show("Anwesenheiten", "Fehler beim Abgleich mit der Anwesenheitsliste.", AnwesenheitenError.MsgExceptionDetails(), MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, result.Exception) == MsgResult.Retry) continue;
                                    // Dates that could not be set or removed are shown. Only Retry
                                    // repeats the round, and every other answer, or having no
                                    // frozen dates, ends the loop.
                                    if (result.FrozenSetDates.Any())
                                    {
                                        if (Msg.Show("Anwesenheiten", "Es konnten nicht alle Anwesenheiten gesetzt werden.", result.MsgFrozenSetDetails(), MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Ignore) != MsgResult.Retry) break;
                                    }
                                    else if (!result.FrozenRemoveDates.Any() || Msg.Show("Anwesenheiten", "Es konnten nicht alle Anwesenheiten entfernt werden.", result.MsgFrozenRemoveDetails(), MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Ignore) != MsgResult.Retry) break;

                                } while (true);
                            }
                            #endregion

                            // Stores the attendance changes made by either branch.
                            this.SavePage();
                        }
                        else
                        {
                            return;
                        }
                    }

                    else
                    {
                        // Sync not requested: attendance days that this certificate's ID created
                        // earlier are removed.
                        MsgResult RetryQuestion;
                        do
                        {                           
                            var Result = Anwesenheiten.RemoveAnwesenheit(this.db,
                                                                         this.ActiveRegistration.ID,
                                                                         this.ActiveRegistration.AuftragID,
                                                                         1,
                                                                         myAu.ID);

                            // A clean removal leaves the loop without asking anything.
                            if (Result.Exception == null && !Result.FrozenRemoveDates.Any()) break;
                            RetryQuestion = Msg.Show("Anwesenheiten", Result.Exception != null ? "Fehler beim Abgleich mit der Anwesenheitsliste." : "Es konnten nicht alle Anwesenheiten entfernt werden.",
                                                      Result.Exception != null ? AnwesenheitenError.MsgExceptionDetails() : Result.MsgFrozenRemoveDetails(), MsgButtons.AbortIgnoreRetry, Result.Exception != null ? MsgIcons.Warning : MsgIcons.Info, MsgResult.Abort);

                            // Abort reloads the page data and returns, leaving the dialog open.
                            // Ignore keeps the partial result, and Retry runs the removal again.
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
                
                // Reached only after both saves succeeded and the attendance step did not return
                // early.
                EditWindow.Close();
            }
        }

        /// <summary>
        /// Cancel of the edit dialog. It releases a picked file and then reverts or drops the
        /// edited certificate.
        /// </summary>
        private void EditWindows_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            // Closing the stream releases the FileShare.None lock on the picked file. Clearing it
            // stops a later OK from storing it.
            if (ViewModel.SelectedBescheinigung.AUStream != null)
            {
                ViewModel.SelectedBescheinigung.AUStream.Close();
                ViewModel.SelectedBescheinigung.AUStream = null;
            }

            // In Edit mode the entity's changes are rejected and the view model reloaded from it.
            // In Add mode the new, unsaved item is removed from the context, if OK added it there,
            // and dropped by clearing the selection.
            if (e.EditMode == EditDialogWindow.EditModes.Edit)
            {
                db.RejectChanges(ViewModel.SelectedBescheinigung.AU);
                db.DetectChanges();
                ViewModel.SelectedBescheinigung.Refresh();
            }
            else
            {
                if (ViewModel.SelectedBescheinigung.AU != null && db.IsInContext(ViewModel.SelectedBescheinigung.AU))
                    db.DeleteObject(ViewModel.SelectedBescheinigung.AU);
                ViewModel.SelectedBescheinigung = null;
            }
        }

        /// <summary>
        /// Runs before the worker starts. The collections are emptied here rather than in the
        /// worker, so the reported items are added to fresh lists.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            this.ViewModel.SetBusy("Bescheinigungen werden abgerufen...");
            this.ViewModel.Responsibilities.Clear();
            this.ViewModel.Categories.Clear();
            this.ViewModel.Bescheinigungen.Clear();
            this.ÜbernahmeViewModel.ClearThemenList();
            // The LBR flag falls back to false when there is no active contract or configuration.
            this.ÜbernahmeViewModel.IstLBRAktiv = AuftragContainer.AktivAuftrag?.Konfig?.IsLbrActive ?? false;
            return true;
        }

        /// <summary>
        /// Reports the page's markings (1) and the client's responsibilities (2), then each
        /// certificate of the active registrations as its row.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // When cancelled or without an active registration, nothing is reported.
            // LoadDataAsyncComplete still clears the busy state.
            if (worker.CancellationPending || ActiveRegistration == null) return null;
            // The IDs are copied before the context is renewed, and the queries then run on the
            // new context.
            var TvIDs = ActiveRegistrationIDs.ToArray();
            RenewContext(worker);
            // RenewContext replaces db, so the takeover view model is pointed at the new context again.
            ÜbernahmeViewModel.DataContext = db;

            EntryCategories[] Categories;
            object[] Responsibilities;
            AnwesenheitAUB[] Bescheinigungen;
            HashSet<long> Scans;
            // All queries run under the context lock, and the results are reported only after it
            // is released.
            using (dbLock.EnterScope())
            {
                Categories = MainModule.Queries.QueryMarkierungenForAUBescheinigungenPage(db, IdentityManager.ClientId).ToArray();
                Responsibilities = MainModule.Queries.QueryZuständigkeitenSmall(db, IdentityManager.ClientId).ToArray();
                Bescheinigungen = AuBescheinigungenPageViewModel.LoadBescheinigungen(db, TvIDs);
                Scans = AuBescheinigungenPageViewModel.LoadScans(db, Bescheinigungen.Select(x => x.ID), IdentityManager.ClientId);
            }
            // The progress percentage serves as a channel tag: 1 for markings, 2 for
            // responsibilities, 0 for certificate rows. LoadDataAsyncPartial dispatches on it.
            foreach (var Category in Categories)
                worker.ReportProgress(1, Category);
            foreach (var Responsibility in Responsibilities)
                worker.ReportProgress(2, Responsibility);
            foreach (var Bescheinigung in Bescheinigungen)
            {
                // Cancellation is checked per row, so a long list stops early. Rows already
                // reported stay in the list.
                if (worker.CancellationPending) return null;
                // HasScan comes from one set lookup per row instead of a query per certificate.
                worker.ReportProgress(0, new BescheinigungViewModel(ViewModel, Bescheinigung, Categories, Responsibilities) { HasScan = Scans.Contains(Bescheinigung.ID) });
            }
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Any tag other than 1 or 2 is treated as a certificate row, matching the tag 0 sent
            // by LoadDataAsync.
            if (PercentageLoaded == 1)
            {
                ViewModel.Categories.Add((EntryCategories)PartialLoadedData);
            }
            else if (PercentageLoaded == 2)
            {
                ViewModel.Responsibilities.Add(PartialLoadedData);
            }
            else
            {
                ViewModel.Bescheinigungen.Add((BescheinigungViewModel)PartialLoadedData);
            }
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // Retry returns false, which asks the base page to run the load again. Abort and
                // Ignore clear the busy state, while any other answer ends the load without
                // clearing it.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.abortRetryIgnore, MsgIcons.Stop, MsgResult.Abort, Exception))
                {
                    case MsgResult.Ignore:
                    case MsgResult.Abort:
                        ViewModel.ClearBusy();
                        return true;
                    case MsgResult.Retry:
                        return false;
                    default:
                        return true;
                }
            }

            // A load without an exception, whether cancelled or not, ends the busy state.
            ViewModel.ClearBusy();
            return true;
        }

        /// <summary>
        /// Saves db in a loop that repeats on Retry. With Cancel set it writes nothing and reports
        /// success. Ignore reports success and Abort reports failure.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            lock (db)
            {
                while (true)
                {
                    try
                    {
                        if (!Cancel)
                        {
                            db.SaveData();
                        }
                        return true;
                    }
                    catch (Exception err)
                    {
                        // Recognised by its message text: the database write succeeded, but the
                        // tracked objects did not update. The page is marked for reload, and the
                        // save counts as done.
                        if (err is InvalidOperationException && err.Message.Contains("The changes to the database were committed successfully, but an error occurred while updating the object context. The ObjectContext might be in an inconsistent state."))
                        {
                            TeilnehmerAUBescheinigungenPage.MustReload(GetType(), Programbereich);
                            return true;
                        }
                        else if (err is SqlException && err.Message.Contains("\"PK_"))
                        {
                            switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, "doppelte Anwesenheiten", "Überprüfen Sie die mit der Anwesenheitsliste abzugleichenden AUBescheinigungen auf Überschneidungen.", MsgButtons.abortRetryIgnore, MsgIcons.Stop, MsgResult.Abort, err))
                            {
                                case MsgResult.Ignore:
                                    {
                                        return true;
                                    }
                                case MsgResult.Abort:
                                    {
                                        return false;
                                    }
                            }
                        }
                        else
                        {
                            // Any other error uses the generic save message. Retry, or any answer
                            // besides Ignore and Abort, loops back and saves again.
                            switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.abortRetryIgnore, MsgIcons.Stop, MsgResult.Abort, err))
                            {
                                case MsgResult.Ignore:
                                    {
                                        return true;
                                    }
                                case MsgResult.Abort:
                                    {
                                        return false;
                                    }
                            }
                        }
                    }
                }
            }
        }

        public override object GetReturnValue()
        {
            // The selected certificate, or null when nothing is selected.
            return ViewModel.SelectedBescheinigung;
        }

        public override void Print(bool Preview, bool Design)
        {
            // The report reaches each certificate's AU entity and its TechDaten through this
            // navigation path.
            var navi = new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("AUBescheinigungen");
            navi.Add("AU").Add("TechDaten");

            var liste = new List<BescheinigungViewModel>();
            // Only the rows left after the grid's filter are printed.
            foreach (BescheinigungViewModel au in Grid.GetFilteredRows())
            {
                liste.Add(au);
            }

            var AUBescheinigungenParams = new Dictionary<string, object>();
            // While the edit dialog is open, only the certificate being edited is printed, wrapped
            // in a new row view model with HasScan false.
            if (EditWindow.IsWindowOpen)
            {
                List<BescheinigungViewModel> blub = new();
                blub.Add(new BescheinigungViewModel() { Parent = ViewModel, AU = ViewModel.SelectedBescheinigung.AU, HasScan = false });

                // Participants and cases use the AU report, and employees use the employee
                // variant. If none of these flags is set, nothing is printed.
                if (TnData.IsTeilnehmer || TnData.IsFall)
                {
                    base.Print(PrintDocument.AUBescheinigung, blub, navi, AUBescheinigungenParams, Preview, Design);
                    return;
                }
                else if (TnData.IsMitarbeiter)
                {
                    base.Print(PrintDocument.AUBescheinigung_Mitarbeiter, blub, navi, AUBescheinigungenParams, Preview, Design);
                    return;
                }
            }
            else
            {
                if (TnData.IsTeilnehmer || TnData.IsFall)
                {
                    base.Print(PrintDocument.AUBescheinigung, liste, navi, AUBescheinigungenParams, Preview, Design);
                    return;
                }
                else if (TnData.IsMitarbeiter)
                {
                    base.Print(PrintDocument.AUBescheinigung_Mitarbeiter, liste, navi, AUBescheinigungenParams, Preview, Design);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Holds the page's bound state. Its two static loaders are called by LoadDataAsync on the
    /// background worker under the context lock.
    /// </summary>
    public class AuBescheinigungenPageViewModel : ViewModelBase
    {
        public ObservableCollection<BescheinigungViewModel> Bescheinigungen { get; set; } = new();

        /// <summary>
        /// The setter raises a change notification on every assignment, even of the same value, so
        /// bindings and command states refresh.
        /// </summary>
        private BescheinigungViewModel _SelectedBescheinigung;
        public BescheinigungViewModel SelectedBescheinigung
        {
            get
            {
                return _SelectedBescheinigung;
            }
            set
            {
                _SelectedBescheinigung = value;
                Changed("SelectedBescheinigung");
            }
        }

        public ObservableCollection<EntryCategories> Categories { get; set; } = new();
        public ObservableCollection<object> Responsibilities { get; set; } = new();

        /// <summary>
        /// The grid's multi-selection, read only by the delete command.
        /// </summary>
        private ObservableCollection<BescheinigungViewModel> _SelectedItems = new();
        public ObservableCollection<BescheinigungViewModel> SelectedItems
        {
            get
            {
                return _SelectedItems;
            }
            set 
            { 
                _SelectedItems = value; 
                Changed("SelectedItems"); 
            }
        }

        /// <summary>
        /// The certificates of the registrations, not deleted, newest first, with their markings.
        /// </summary>
        internal static AnwesenheitAUB[] LoadBescheinigungen(QlDataContext db, IEnumerable<int> TvIDs)
            => db.EntryBase.OfType<AnwesenheitAUB>().Include(x => x.Categories)
                .Where(x => TvIDs.Contains(x.TeilnahmeverlaufID) && !x.TechDaten.Geloescht)
                .OrderByDescending(x => x.Datum).ThenByDescending(x => x.ID).ToArray();

        /// <summary>
        /// The IDs of those certificates whose file lies, not deleted, in the client's AU library
        /// (where AddFileCommand's file is stored), so that open, print, mail and delete file offer themselves.
        /// </summary>
        internal static HashSet<long> LoadScans(QlDataContext db, IEnumerable<long> AuIDs, int ClientId)
        {
            // Cast to long? so that Contains can be compared with the nullable LinkID in the
            // query.
            var IDs = AuIDs.Select(x => (long?)x).ToArray();
            // Matches documents with the same filter as SaveAddedFile and the repair in
            // OpenCommandExecuted: live and linked to one of the certificates in the client's AU
            // category. The hash set allows a fast lookup per row.
            return db.Dokumente.OfType<Dokumente>()
                .Where(scan => IDs.Contains(scan.LinkID) && scan.TechDaten.Geloescht == false && scan.Pfad.Dokumentkategorien.KategorieArt == (int)InterneBibliotheksarten.AUBescheinigungen && scan.Pfad.Dokumentkategorien.MandantenId == ClientId)
                .Select(scan => scan.LinkID.Value).ToHashSet();
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
