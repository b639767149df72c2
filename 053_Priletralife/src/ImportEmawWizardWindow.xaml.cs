/*
 * Imports an EMAW data package through a wizard. A single BackgroundWorker extracts the archive,
 * imports the files into lists of participants and remaining events, and later saves the database
 * context, moving the active entry through a four-entry to-do list as it goes. One WorkerOptions
 * object carries the action, inputs, results and any captured exception from WorkerStart to
 * WorkerCompleted, and the same object is passed back when the user retries or enters a password.
 * On Finish, participants with the same customer number and similar names are merged, participants
 * without addresses may be dropped after one question, and events are added while skipping IDs
 * already stored; the final save then runs on the worker. A separate button handler rewrites daily
 * attendance from stored monthly attendance events, and page changes redirect the file choice to
 * the zip page and collect the new orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Priletra.life.data;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Raldero.Components.Dialogs;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Wizard;
using Raldero.Types.Enums;
using Priletra.life.Types.Events;
using Priletra.life.Aw;
using seltania.controlsWPF;
using NLog.LayoutRenderers;
using Priletra.life.Types.Enums;
using Microsoft.EntityFrameworkCore;
using emaw218 = Priletra.emaw.Core.emaw218;
using Priletra.life.Enumerations;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for ImportEmawWizardWindow.xaml
    /// </summary>
    public partial class ImportEmawWizardWindow : Raldero.Components.Windows.ThemedWindow
    {
        /// <summary>
        /// Wires the window and wizard events, creates the worker and fills the to-do list in the
        /// order that the progress codes rely on.
        /// </summary>
        public ImportEmawWizardWindow()
        {
            this.InitializeComponent();
            this.Closing += WizardWindow_Closing;
            this.Closed += WizardWindow_Closed;
            this.wizard.Finish += wizard_Finish;
            this.wizard.SelectedPageChanging += wizard_SelectedPageChanging;
            // InitializeWorker must run before WizardData is constructed, because BW is passed to
            // it and would otherwise still be null.
            InitializeWorker();
            this.Owner = MainModule.GetMainWindow();
            WizardUIData = new WizardData(BW);
            // The four entries are addressed by index elsewhere: 0 waiting for a package, 1
            // extracting, 2 analysing and importing, 3 the prompt to continue. Only entry 0 starts
            // active. WorkerProgress and WorkerCompleted move the InProcess flag along these
            // indexes, so inserting or reordering entries shifts every step code.
            WizardUIData.ToDoList.Add(new ToDoList()
            {
                InProcess = true,
                IsIndeterminate = true,
                ProgressValue = 0,
                Text = "Warte auf Auswahl des Datenpakets"
            });
            WizardUIData.ToDoList.Add(new ToDoList()
            {
                InProcess = false,
                IsIndeterminate = true,
                ProgressValue = 0,
                Text = "Extrahiere Daten"
            });
            WizardUIData.ToDoList.Add(new ToDoList()
            {
                InProcess = false,
                IsIndeterminate = true,
                ProgressValue = 0,
                Text = "Analysiere und importiere Daten"
            });
            WizardUIData.ToDoList.Add(new ToDoList()
            {
                InProcess = false,
                IsIndeterminate = true,
                ProgressValue = 0,
                Text = "Klicken Sie auf \"Weiter\""
            });
            // From here on, the window's bindings resolve against the wizard data.
            DataContext = WizardUIData;
            Log.Info("EMAW-Importassistent wird aufgerufen");
        }

        /// <summary>
        /// This one worker runs every background step in turn, and each RunWorkerAsync call carries
        /// a WorkerOptions that names the action. A BackgroundWorker refuses a new run while one is
        /// in progress, so follow-up steps and retries are started from WorkerCompleted, after the
        /// previous run has ended.
        /// </summary>
        private BackgroundWorker BW;

        /// <summary>
        /// Referenz auf die Daten für die Wizard-Anzeige
        /// </summary>
        private readonly WizardData WizardUIData;

        /// <summary>
        /// Setting e.Cancel keeps the window open. As soon as DialogResult has any value, or the
        /// wizard's cancel button is enabled, the close goes through.
        /// </summary>
        void WizardWindow_Closing(object sender, CancelEventArgs e)
        {
            // If shown as Dialog, prohibit closing whenever...
            // ...the user has not yet reached an end page.
            e.Cancel = !DialogResult.HasValue && !wizard.CancelButtonEnabled;
        }

        void WizardWindow_Closed(object sender, System.EventArgs e)
        {
            Log.Info("EMAW-Importassistent geschlossen!");
        }

        /// <summary>
        /// Initializes the Worker Class
        /// </summary>
        private void InitializeWorker()
        {
            // Progress and completion events are raised on the thread that started the run.
            // WorkerProgress and WorkerCompleted may therefore touch the UI, while WorkerStart
            // runs on a pool thread and must not.
            BW = new BackgroundWorker();
            BW.RunWorkerCompleted += WorkerCompleted;
            BW.DoWork += WorkerStart;
            BW.ProgressChanged += WorkerProgress;
            BW.WorkerSupportsCancellation = true;
            // Progress reporting has to be enabled, or every ReportProgress call in WorkerStart
            // throws an InvalidOperationException.
            BW.WorkerReportsProgress = true;
        }

        /// <summary>
        /// Startet den entsprechenden Untertask als Hintergrundlauf
        /// </summary>
        private void WorkerStart(object sender, DoWorkEventArgs e)
        {
            // The argument is the WorkerOptions passed to RunWorkerAsync. The same instance is
            // assigned to e.Result at the end, so results written here reach WorkerCompleted, and
            // a retry can pass it back as is. Before dispatching, an exception left over from an
            // earlier run of the same options is cleared.
            WorkerOptions Args = (WorkerOptions)e.Argument;
            BackgroundWorker bw = (BackgroundWorker)sender;
            // Selbst erstellte Exception snachträglich auslesen
            Args.Exception = null;

            switch (Args.WorkerAction)
            {
                case WorkerOptions.WorkerActions.Extract:
                    {
                        // Code 1000 ends to-do entry 0 and starts entry 1 (see WorkerProgress).
                        bw.ReportProgress(1000);
                        // Extraction failures are stored in Args.Exception instead of propagating.
                        // WorkerCompleted can then tell an encrypted archive
                        // (InvalidDataException) from other errors and offer a password prompt or
                        // a retry.
                        try
                        {

                            WizardData.ExtractFiles(bw, Args.ImportFileSystemInfo, Args.TargetFolder, Args);
                        }
                        catch (Exception ex)
                        {
                            Args.Exception = ex;
                        }
                        // Code 999 replaces the text of entry 1 with the given message. It is sent
                        // even when the extraction failed.
                        bw.ReportProgress(999, "Daten wurden eingelesen.");
                        break;
                    }
                case WorkerOptions.WorkerActions.Import:
                    {
                        // Code 1001 ends entry 1 and starts entry 2.
                        bw.ReportProgress(1001);
                        System.IO.DirectoryInfo targetDir = Args.TargetFolder;

                        // Properties cannot be passed by ref, so the order and error lists are
                        // copied into locals, passed by ref, and written back afterwards. Any
                        // replacement made by ImportFiles thereby reaches WorkerCompleted.
                        var Aufträge =  Args.Aufträge;
                        var ImportErrors =  Args.ImportErrors;
                        // There is no try block here. An exception from ImportFiles leaves the
                        // worker and arrives in WorkerCompleted as e.Error, which shows a message
                        // and stops without touching the to-do list.
                        WizardData.ImportFiles(bw, Args.dbContext, targetDir, Args.TnDaten, Args.RestDaten, ref Aufträge, ref ImportErrors);
                        Args.Aufträge = Aufträge;
                        Args.ImportErrors = ImportErrors;
                        break;
                    }
                case WorkerOptions.WorkerActions.Save:
                    {
                        try
                        {
                            // Saves everything the context tracks, using the context that
                            // wizard_Finish handed over. A failure is stored on Args so
                            // WorkerCompleted can build a specific message and offer a retry.
                            Args.dbContext.SaveChanges();
                        }
                        catch (Exception ex)
                        {
                            Args.Exception = ex;
                        }
                        break;
                    }
            }

            e.Result = Args;
        }

        /// <summary>
        /// Sets the Progressbar Value for the any Background Task
        /// </summary>
        private void WorkerProgress(object sender, ProgressChangedEventArgs e)
        {
            // Progress values are both codes and percentages. 999 and 998 set the text of entries
            // 1 and 2 from UserState, values of 1000 or more advance the active entry, and
            // anything else is a plain percentage for the progress bar.
            if(e.ProgressPercentage == 999)
            {
                //EmawImportierenVordergrund-Ende
                WizardUIData.ToDoList[1].Text = e.UserState?.ToString();
                return;
            }
            if(e.ProgressPercentage == 998)
            {
                //EmawImportierenHintergrund-Ende
                WizardUIData.ToDoList[2].Text = e.UserState?.ToString();
                return;
            }
            if(e.ProgressPercentage >= 1000)
            {
                // The offset from 1000 is the index of the entry that finishes, and the next entry
                // starts. For example, 1001 makes entry 1 inactive and entry 2 active. With four
                // entries, only 1000 to 1002 have a following entry.
                WizardUIData.ToDoList[e.ProgressPercentage - 1000].InProcess = false;
                WizardUIData.ToDoList[e.ProgressPercentage - 1000 + 1].InProcess = true;
                return;
            }
            // Only values below 998 reach this line.
            WizardUIData.WorkingProgress = e.ProgressPercentage;

        }

        /// <summary>
        /// Determines the worker's Result and executes depending actions
        /// </summary>
        private void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error is set when an exception escaped WorkerStart, such as one from the Import
            // branch. The result is not read in that case, because reading e.Result would rethrow
            // the error.
            if (e.Error != null)
            {
                Mouse.OverrideCursor = null;
                Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehler beim Importieren", "Es ist ein Fehler aufgetreten: " + e.Error.Message);
                return;
            }

            // This is the same options object that was passed in, now holding what WorkerStart
            // filled in.
            WorkerOptions Options = (WorkerOptions)e.Result;

            switch (Options.WorkerAction)
            {
                case WorkerOptions.WorkerActions.Extract:
                    {
                        if (Options.Exception != null)
                        {
                            // An InvalidDataException is taken as the sign that the archive needs
                            // a password.
                            if (Options.Exception is System.IO.InvalidDataException)
                            {
                                // Kennwort benötigt
                                if (PasswordDialog(Options))
                                {
                                    // Restarting from the completed handler works because the
                                    // worker is no longer busy. The options now hold the newly
                                    // entered password, and the extraction starts again from the
                                    // beginning.
                                    BW.RunWorkerAsync(Options);
                                    return;
                                }
                                else
                                {
                                    // If no password is given, the wizard is marked as not
                                    // importable and shows the zip error.
                                    WizardUIData.IsImportable = false;
                                    WizardUIData.HasZipFileError = true;
                                    WizardUIData.ZipFileErrorDescription = "Abbruch durch Benutzer";
                                    return;
                                }
                            }
                            else
                            {
                                WizardUIData.IsImportable = false;
                                WizardUIData.HasZipFileError = true;
                                WizardUIData.ZipFileErrorDescription = Options.Exception.Message;
                                // Abort and Ignore leave the error flags set and fall through to
                                // break. Only Retry starts the extraction again with the same
                                // options.
                                if (Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehler beim Extrahieren", "Es ist ein Fehler aufgetreten. Die Detailangaben könnten Aufschluss über die Ursache zulassen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, Options.Exception) == MsgResult.Retry)
                                {
                                    BW.RunWorkerAsync(Options);
                                    return;
                                }

                            }
                        }
                        else
                        {
                            // No errors
                            Options.TnDaten = new ObservableCollection<ImportTnClass>();
                            // Fresh empty participant and event collections are stored on the
                            // options. They are handed to ExtractingCompleted together with the
                            // target folder and the order list.
                            Options.RestDaten = new ObservableCollection<ImportRestClass>();
                            WizardUIData.ExtractingCompleted(Options.TargetFolder, Options.TnDaten, Options.RestDaten, Options.Aufträge);
                        }
                        break;
                    }
                case WorkerOptions.WorkerActions.Import:
                    {
                        // ImportingCompleted receives the filled collections and the import
                        // errors. Entry 2 is then closed and the final entry 3 activated directly,
                        // without a progress code, before the wizard moves to the next page.
                        WizardUIData.ImportingCompleted(Options.TnDaten, Options.RestDaten, Options.Aufträge, Options.ImportErrors);
                        WizardUIData.ToDoList[2].InProcess = false;
                        WizardUIData.ToDoList[3].InProcess = true;
                        wizard.NavigationController.NavigateForward();
                        break;
                    }
                case WorkerOptions.WorkerActions.Save:
                    {
                        // The cursor and the busy indicator are cleared before any message so the
                        // dialog can be used. A retry sets both again.
                        Mouse.OverrideCursor = null;
                        FinishBusy.IsBusy = false;
                        if (Options.Exception != null)
                        {
                            String ExceptionMsg = "Es ist ein Fehler aufgetreten.";
                            // A DbUpdateException whose inner SqlException has an error message
                            // containing PRIMARY KEY is reported as a duplicate. All other
                            // exceptions get the general message below.
                            if (Options.Exception is DbUpdateException dbUpdateEx)
                            {
                                var PrimaryKeyError = false;
                                if (dbUpdateEx.InnerException is Microsoft.Data.SqlClient.SqlException SqlEx)
                                {
                                    foreach (Microsoft.Data.SqlClient.SqlError err in SqlEx.Errors)
                                    {
                                        if (err.Message.Contains("PRIMARY KEY"))
                                        {
                                            PrimaryKeyError = true;
                                        }
                                    }
                                }

                                // Der Fehler konnte anhand bekannter SQL-Fehler nicht zugeordnet werden. Wir zeigen daher die fehlgeschlagenen Ereignisse an.
                                foreach (var item in dbUpdateEx.Entries)
                                {
                                    // The first failed entry that is an Ereignisse sets the
                                    // message and ends the loop. Entries of other types only
                                    // overwrite the message with their type name until then. For
                                    // example, a person entry followed by an event entry gives the
                                    // event message, and a lone person entry gives the type
                                    // message.
                                    if (item.Entity is Ereignisse Event)
                                    {
                                        if (PrimaryKeyError)
                                        {
                                            ExceptionMsg = $"Das Ereignis {Event.EreignisArt} vom {Event.EreignisDatum.ToShortDateString()} zum Tn {Event.Kunde.Vorname} {Event.Kunde.Name} ist bereits in der Datenbank vorhanden. Jedes Ereignis kann nur einmal gespeichert werden. Die Ereignis-ID lautet {Event.EreignisID}.";
                                        }
                                        else
                                        {
                                            ExceptionMsg = $"Das Ereignis {Event.EreignisArt} vom {Event.EreignisDatum.ToShortDateString()} zum Tn {Event.Kunde.Vorname} {Event.Kunde.Name} konnte nicht gespeichert werden. Die Ereignis-ID lautet {Event.EreignisID}.";
                                        }

                                        break;
                                    }
                                    else
                                    {
                                        ExceptionMsg = $"Ein Eintrag vom Typ {item.Entity.GetType()} konnte nicht gespeichert werden.";
                                    }
                                }
                            }
                            else
                            {
                                ExceptionMsg = "Es ist ein Fehler aufgetreten. Wenn die Ursache hierfür eine instabile Internetverbindung war, können Sie den Vorgang wiederholen. Anderenfalls wenden Sie sich an den Support.";
                            }


                            // Retry runs the same save options again. Abort and Ignore leave the
                            // wizard where it is.
                            if (Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehler beim Speichern",
                                ExceptionMsg + "<br /><br />Die Detailangaben könnten Aufschluss über die Ursache zulassen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, Options.Exception) == MsgResult.Retry)
                            {
                                Mouse.OverrideCursor = Cursors.Wait;
                                FinishBusy.IsBusy = true;
                                BW.RunWorkerAsync(Options);
                                return;
                            }

                        }
                        else
                        {
                            // These counts are read after Finish has merged and possibly removed
                            // participants, so merged duplicates are counted once. The order count
                            // is the NeueAufträge list built when leaving the participant page.
                            Int32 nTn = WizardUIData.TnDaten.Count;
                            Int32 nA = WizardUIData.NeueAufträge.Count;
                            Int32 nEreignisse = WizardUIData.RestDaten.Count;

                            Msg.Show("Import", "Importvorgang abgeschlossen",
                                $"Es wurden {nTn} Teilnehmer, {nA} Maßnahmen und {nEreignisse} sonstige Nachrichten importiert.");
                        }

                        break;
                    }
            }
        }

        private Boolean PasswordDialog(WorkerOptions Options)
        {
            // The current password is passed by ref to Input.Show, and the value left there is
            // written back to the options for the next extraction run. The dialog's result is
            // returned, and WorkerCompleted restarts the extraction when it is true.
            String passphrase = Options.Password;
            var Abbruch = Input.Show("Kennwort eingeben", "Mindestens eine Datei im Archiv ist verschlüsselt. Zum Entschlüsseln ist ein Kennwort erforderlich. Geben Sie das Kennwort hier ein:", ref passphrase, Input.InputTypes.Password);
            Options.Password = passphrase;
            return Abbruch;
        }

        /// <summary>
        /// Removes the specified Tn from Dataset and Import List.
        /// </summary>
        /// <param name="Tn"></param>
        private void RemoveTn(ImportTnClass Tn)
        {
            // An dieser Stelle sollen alle Einträge, die sich auf den Tn beziehen in der DB und der Datagrid angezeigt werden. Diese ungültigen Einträge werden gelöscht.
            var Registrierungen = Tn.Teilnehmer.Registrierungen.ToArray();
            // Each registration of the participant is unlinked from its order, its stages from
            // their order stages, and its attendance records from the attendance and planning
            // keys, in each case only where that reference is set. The registrations are copied to
            // an array before the loop.
            foreach (Teilnahmeverlauf Reg in Registrierungen)
            {
                if (Reg.Auftrag != null)
                {
                    Reg.Auftrag.Teilnahmeverlauf.Remove(Reg);
                }

                foreach (TeilnahmeverlaufsStufen item in Reg.Qualifizierungsstufen)
                {
                    if (item.Auftragsstufe != null)
                    {
                        item.Auftragsstufe.TeilnahmeverlaufStufen.Remove(item);
                    }
                }

                foreach (AnwesenheitTn item in Reg.Anwesenheit)
                {
                    if (item.Anwesenheitsschluessel != null)
                    {
                        item.Anwesenheitsschluessel.AnwesenheitTn.Remove(item);
                    }

                    if (item.Planungsschluessel != null)
                    {
                        item.Planungsschluessel.AnwesenheitTnPlanung.Remove(item);
                    }
                }
            }

            // Finally the wrapper leaves TnDaten, so Finish neither saves nor counts it.
            WizardUIData.TnDaten.Remove(Tn);
        }

        /// <summary>
        /// Runs in four steps: merge look-alike participants, decide on participants without
        /// addresses, add participants and events with intermediate saves, then start the final
        /// save on the worker. Setting e.Cancel keeps the wizard open. Any exception thrown before
        /// the worker starts is handled by the catch at the end.
        /// </summary>
        void wizard_Finish(object sender, CancelEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                Log.Info("EMAW-Importassistent wird Fertiggestellt");
                // This is the shared context from WizardData, and the final save below hands the
                // same context to the worker.
                var db = WizardData.db;
                // Import-Vorgang abschließen
                // Doppelte Teilnehmer können bereits vor dem Importieren zusammengeführt werden. In seltenen Fällen sind doppelte Teilnehmer jedoch nicht erkennbar.
                // Solche Teilnehmer werden Gruppiert nach KundenNr dargestellt und müssen hier zusammengeführt werden.
                var a4 = (from t in this.WizardUIData.TnDaten
                          group t by t.KundenNr into NeueListe select NeueListe).ToArray();

                var levenshtein = new seltania.controlsWPF.Levenshtein();

                // Each group holds the participants with one KundenNr. A group of one has nothing
                // to merge.
                foreach (var TnDoppelt in a4)
                {
                    // Sorting by participant ID fixes the merge direction. For a pair i < j, the
                    // entry with the lower ID (Tn1) is merged into the one with the higher ID
                    // (Tn2).
                    var OrderedTnDoppelt = (from y in TnDoppelt orderby y.Teilnehmer.ID select y).ToArray();

                    for (var i = 0; i <= OrderedTnDoppelt.Length - 1; i++)
                    {
                        var Tn1 = OrderedTnDoppelt.ElementAtOrDefault(i);
                        for (var j = i + 1; j <= OrderedTnDoppelt.Length - 1; j++)
                        {
                            // A pair matches when first and last names agree ignoring case, or
                            // when the two Compute results for last and first name add up to less
                            // than 40, or when the same sum with first and last name swapped is
                            // below 40. For example, "Anna MEYER" and "anna meyer" match by the
                            // first rule.
                            var Tn2 = OrderedTnDoppelt.ElementAtOrDefault(j);

                            // Wenn die beiden Tn gleich sind bzw.
                            // Die Entfernung zwischen den beiden Datensätzen ist kleiner als 40 Zeichen-Änderungen!
                            if (Tn1.Nachname.ToLower() == Tn2.Nachname.ToLower() && Tn1.Vorname.ToLower() == Tn2.Vorname.ToLower()
                                || levenshtein.Compute(Tn1.Nachname, Tn2.Nachname) + levenshtein.Compute(Tn1.Vorname, Tn2.Vorname) < 40
                                || levenshtein.Compute(Tn1.Nachname, Tn2.Vorname) + levenshtein.Compute(Tn1.Vorname, Tn2.Nachname) < 40)
                            {

                                // Adressen, Ausbildungen, Beschäftigungen, Fähigkeiten, Schuldaten und Registrierungen übernehmen
                                foreach (PersonenAdressen item in Tn1.Teilnehmer.Adressen.ToArray())
                                {
                                    // Only addresses that Tn2 does not already hold are moved. A
                                    // moved address becomes the correspondence or main address
                                    // only if Tn2 has none with that flag yet. For example, if Tn2
                                    // has no addresses and Tn1 has two, the first moved address
                                    // gets both flags and the second gets neither.
                                    if (!Tn2.Teilnehmer.Adressen.Contains(item))
                                    {
                                        item.IstKorrespondenzanschrift = !Tn2.Teilnehmer.Adressen.Where(b => b.IstKorrespondenzanschrift).Any();
                                        item.IstHauptanschrift = !Tn2.Teilnehmer.Adressen.Where(b => b.IstHauptanschrift).Any();

                                        Tn1.Teilnehmer.Adressen.Remove(item);
                                        Tn2.Teilnehmer.Adressen.Add(item);
                                    }
                                }

                                // Education and school records are added to Tn2 marked as not
                                // current, so Tn2's own current entries stay current. Career,
                                // internship and qualification records are added unchanged.
                                foreach (BerufsdatenAusbildungen item in Tn1.Teilnehmer.Berufsdaten.Ausbildungen.ToArray())
                                {
                                    item.IstAktuell = false;
                                    Tn2.Teilnehmer.Berufsdaten.Ausbildungen.Add(item);
                                }

                                foreach (BerufsdatenWerdegang item in Tn1.Teilnehmer.Berufsdaten.Werdegang.ToArray())
                                {
                                    Tn2.Teilnehmer.Berufsdaten.Werdegang.Add(item);
                                }

                                foreach (BerufsdatenPraktika item in Tn1.Teilnehmer.Berufsdaten.Praktika.ToArray())
                                {
                                    Tn2.Teilnehmer.Berufsdaten.Praktika.Add(item);
                                }

                                foreach (BerufsdatenQualifikationen item in Tn1.Teilnehmer.Berufsdaten.Qualifikationen.ToArray())
                                {
                                    Tn2.Teilnehmer.Berufsdaten.Qualifikationen.Add(item);
                                }

                                foreach (SchuldatenAllgemein item in Tn1.Teilnehmer.Schuldaten.Allgemein.ToArray())
                                {
                                    item.IstAktuell = false;
                                    Tn2.Teilnehmer.Schuldaten.Allgemein.Add(item);
                                }

                                foreach (SchuldatenAkademisch item in Tn1.Teilnehmer.Schuldaten.Akademisch.ToArray())
                                {
                                    item.IstAktuell = false;
                                    Tn2.Teilnehmer.Schuldaten.Akademisch.Add(item);
                                }

                                foreach (SchuldatenBeruflich item in Tn1.Teilnehmer.Schuldaten.Beruflich.ToArray())
                                {
                                    item.IstAktuell = false;
                                    Tn2.Teilnehmer.Schuldaten.Beruflich.Add(item);
                                }

                                // Tn1's registrations are added to Tn2 as well.
                                foreach (Teilnahmeverlauf item in Tn1.Teilnehmer.Registrierungen.ToArray())
                                {
                                    Tn2.Teilnehmer.Registrierungen.Add(item);
                                }

                                // Stammdaten des Tn mergen.
                                if (Tn2.Teilnehmer.Geburtsdatum == null)
                                {
                                    // Master data only fills gaps. Each field of Tn2 takes Tn1's
                                    // value only when Tn2's is null or blank, so wherever both
                                    // have a value, Tn2's value is kept.
                                    Tn2.Teilnehmer.Geburtsdatum = Tn1.Teilnehmer.Geburtsdatum;
                                }

                                if (Tn2.Teilnehmer.Geschlecht == null)
                                {
                                    Tn2.Teilnehmer.Geschlecht = Tn1.Teilnehmer.Geschlecht;
                                }

                                if (string.IsNullOrWhiteSpace(Tn2.Teilnehmer.Infos.Rentenversicherungsnummer))
                                {
                                    Tn2.Teilnehmer.Infos.Rentenversicherungsnummer = Tn1.Teilnehmer.Infos.Rentenversicherungsnummer;
                                }

                                if (string.IsNullOrWhiteSpace(Tn2.Teilnehmer.Infos.SVNr))
                                {
                                    Tn2.Teilnehmer.Infos.SVNr = Tn1.Teilnehmer.Infos.SVNr;
                                }

                                if (Tn2.Teilnehmer.Infos.SVAnmeldungErforderlich == null)
                                {
                                    Tn2.Teilnehmer.Infos.SVAnmeldungErforderlich = Tn1.Teilnehmer.Infos.SVAnmeldungErforderlich;
                                }

                                {
                                    // The additional info follows the same gap-filling rule for
                                    // RehaFall.
                                    var ZusatzinfosTn2 = Tn2.Teilnehmer.Zusatzinfos;
                                    {
                                        var ZusatzinfosTn1 = Tn1.Teilnehmer.Zusatzinfos;
                                        if (ZusatzinfosTn2.RehaFall == null)
                                        {
                                            ZusatzinfosTn2.RehaFall = ZusatzinfosTn1.RehaFall;
                                        }

                                        // Verlauf mergen
                                        foreach (Ereignisse item in Tn1.Ereignisse)
                                        {
                                            // Tn1's events are appended to Tn2's event list.
                                            Tn2.Ereignisse.Add(item);
                                        }

                                        // Tn1 zu löschen, weil es übernommen wurde.
                                        WizardUIData.TnDaten.Remove(Tn1);
                                        // After the merge, Tn1 leaves TnDaten and the inner loop
                                        // stops, so Tn1 is merged into one partner only. The outer
                                        // loop continues over the array. For example, if A (ID 3),
                                        // B (ID 5) and C (ID 8) all match, A goes into B, then B
                                        // goes into C, and C ends up with the data of all three.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Prüfen, ob einer der TN sonstiige Probleme aufweist. Falls wir noch nicht nachgefragt haben, ob der Import fortgesetzt werden soll, wird der Benutzer jetzt gefragt.
                var i1 = 0;


                // i1 holds the answer for participants without any address: 0 means not asked yet,
                // 1 keep them, 2 skip them. The question is asked at most once, at the first such
                // participant. The loop runs over an array because RemoveTn removes entries from
                // TnDaten.
                foreach (var Tn in WizardUIData.TnDaten.ToArray())
                {

                    // Solch ein Tn sollte, nur aufgrund der Umständlichkeit dieser Anwesenheitsimporte vrokommen.
                    if (Tn.Teilnehmer.Adressen.Count == 0 && i1 == 0)
                    {
                        // The wait cursor is cleared so the dialog can be used, and Button2 (skip)
                        // is passed as the default result.
                        Mouse.OverrideCursor = null;
                        switch (Msg.Show("Import", "Fehlende Daten", "Es wurden Teilnehmer importiert, zu denen nur unvollständige Daten vorliegen. Es fehlt hier mindestens eine Anmeldung Kontakt oder eine Maßnahmeanmeldung. In diesem Fall sind zum Teilnehmer nur Namen und Kundennummer, jedoch keine Kontaktadressen vorhanden. Möchten Sie solche Teilnehmer speichern oder sollen sie ausgelassen werden?", new MsgCustomButtons() { Button1Content = "Tn speichern", Button2Content = "Tn auslassen", Button3Content = "Import abbrechen", MsgButtons = MsgButtons.Custom }, MsgIcons.Question, MsgResult.Button2))
                        {
                            case MsgResult.Button1:
                                {
                                    i1 = 1;
                                    break;
                                }

                            case MsgResult.Button2:
                                {
                                    i1 = 2;
                                    break;
                                }

                            case MsgResult.Button3:
                                {
                                    // Abbruch, um fehlende Daten zu ergänzen.
                                    wizard.NavigationController.SetPage(TnPage);
                                    // Cancelling goes back to the participant page before anything
                                    // has been saved in this handler. The merges done above stay
                                    // in TnDaten and run again on the next Finish.
                                    Log.Info("EMAW-Importassistent Abgebrochen: unvollständige Daten");

                                    e.Cancel = true;
                                    return;
                                }
                        }
                    }

                    // This check also runs for the participant that triggered the question, so
                    // with answer 2 it is removed too. With answer 1 no participant is removed.
                    if (Tn.Teilnehmer.Adressen.Count == 0 && i1 == 2)
                    {
                        RemoveTn(Tn);
                    }
                }

                // The IDs of all events already in the database are loaded once. The list grows
                // with every event added below, so each ID is added at most once across
                // participants and RestDaten.
                var Events = (from x in db.Ereignisse select x.EreignisID).ToList();

                // For each remaining participant, the stored remarks are appended to its EMAW
                // data, the participant is added to the context unless the context already tracks
                // it, new events are added, and the changes are saved.
                foreach (var Tn in WizardUIData.TnDaten.ToArray())
                {
                    // Verkettungen anpassen, da entkettet gespeichert wurde
                    foreach (var reg in Tn.Teilnehmer.Registrierungen)
                    {
                        foreach (var emawdaten in reg.EmawDaten)
                        {
                            // CoSachID is nullable, and .Value throws an InvalidOperationException
                            // when it is empty, which ends in the catch below. Null existing
                            // remarks count as not containing the new text, because of the "!=
                            // true" test.
                            var Bemerkungen = Tn.get_Bemerkungen(emawdaten.Kundendaten.CoSachID.Value);
                            if (!string.IsNullOrWhiteSpace(Bemerkungen.ToString()) && emawdaten.Bemerkungen?.Contains(Bemerkungen.ToString()) != true)
                            {
                                // Remarks are appended, not replaced. Remarks already present
                                // are not appended again when Finish runs after a Retry.
                                emawdaten.Bemerkungen += Bemerkungen;
                            }
                        }
                    }

                    // Da bekanntlich mehr Ereignisse existieren, als es Emaw-Datenobjekte gibt, fügen wir das Ereignis direkt hinzu.
                    // Muss vor DB-Speicherung initial erfolgen, weil diese leirch verbunden sind. Ein doppelt anfügen ist nicht möglich
                    if (!db.IsInContext(Tn.Teilnehmer))
                    {
                        // Es ist nicht möglich, einen TN mit einem bereits vorhandenen CoSach-TN zu verbinden!
                        db.PersonenBase.Add(Tn.Teilnehmer);
                    }

                    foreach (Ereignisse item in Tn.Ereignisse)
                    {
                        // Events of kind "Beurteilung" are never added here, whatever their ID.
                        if (Events.Contains(item.EreignisID) == false && item.EreignisArt != "Beurteilung")
                        {
                            db.Ereignisse.Add(item);
                            Events.Add(item.EreignisID);
                        }
                    }

                    // Saving after each participant stores the work done so far. If a later
                    // participant fails, the catch offers a retry, and the reloaded ID list plus
                    // the IsInContext check keep the participants and events saved earlier from
                    // being added again.
                    db.SaveChanges();
                }

                // Remaining events are matched by the wrapper's ID, but the wrapped Ereignis is
                // what gets added. Each item is saved on its own.
                foreach (var item in WizardUIData.RestDaten.ToArray())
                {
                    if (Events.Contains(item.ID) == false)
                    {
                        db.Ereignisse.Add(item.Ereignis);
                        Events.Add(item.ID);
                    }

                    db.SaveChanges();
                }

                // Speichervorgang über Hintergrundprozess ausführen
                FinishBusy.IsBusy = true;

                // The final SaveChanges runs on the worker with the same context. Its outcome is
                // handled by the Save branch of WorkerCompleted, which also clears the busy
                // indicator.
                var OptionsSave = new WorkerOptions()
                {
                    dbContext = db,
                    WorkerAction = WorkerOptions.WorkerActions.Save
                };
                BW.RunWorkerAsync(OptionsSave);
                // The handler returns right after starting the worker, so the success log line is
                // written before the result of the save is known.
                Mouse.OverrideCursor = null;

                Log.Info("EMAW-Importassistent Fertiggestellt: Erfolgreich");
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;

#pragma warning disable CA1305 // Specify IFormatProvider
                // CA1305 is suppressed around the date formatting, which uses the current culture.
                // The message logic is the same as in the Save branch of WorkerCompleted. If a
                // DbUpdateException has no entries, ExceptionMsg stays null and only the hint
                // about the details is shown.
                String ExceptionMsg = null;
                if (ex is DbUpdateException dbUpdateEx)
                {
                    var PrimaryKeyError = false;
                    if (ex.InnerException is Microsoft.Data.SqlClient.SqlException SqlEx)
                    {
                        foreach (Microsoft.Data.SqlClient.SqlError err in SqlEx.Errors)
                        {
                            if (err.Message.Contains("PRIMARY KEY"))
                            {
                                PrimaryKeyError = true;
                            }
                        }
                    }

                    // Der Fehler konnte anhand bekannter SQL-Fehler nicht zugeordnet werden. Wir zeigen daher die fehlgeschlagenen Ereignisse an.
                    foreach (var item in dbUpdateEx.Entries)
                    {
                        if (item.Entity is Ereignisse Event)
                        {
                            if (PrimaryKeyError)
                            {
                                ExceptionMsg = $"Das Ereignis {Event.EreignisArt} vom {Event.EreignisDatum.ToShortDateString()} zum Tn {Event.Kunde.Vorname} {Event.Kunde.Name} ist bereits in der Datenbank vorhanden. Jedes Ereignis kann nur einmal gespeichert werden. Die Ereignis-ID lautet {Event.EreignisID}.";
                            }
                            else
                            {
                                ExceptionMsg = $"Das Ereignis {Event.EreignisArt} vom {Event.EreignisDatum.ToShortDateString()} zum Tn {Event.Kunde.Vorname} {Event.Kunde.Name} konnte nicht gespeichert werden. Die Ereignis-ID lautet {Event.EreignisID}.";
                            }

                            break;
                        }
                        else
                        {
                            ExceptionMsg = $"Ein Eintrag vom Typ {item.Entity.GetType()} konnte nicht gespeichert werden.";
                        }
                    }
                }
                else
                {
                    ExceptionMsg = "Es ist ein Fehler aufgetreten. Wenn die Ursache hierfür eine instabile Internetverbindung war, können Sie den Vorgang wiederholen. Anderenfalls wenden Sie sich an den Support.";
                }

#pragma warning restore CA1305 // Specify IFormatProvider
                if (Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehler beim Speichern", ExceptionMsg + "<br /><br />Die Detailangaben könnten Aufschluss über die Ursache zulassen.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Abort, ex) == MsgResult.Retry)
                {
                    //Prüfen, ob Fehler auch während Fertigstellung im Vergleich zu Save aufgetaucht sind
                    e.Cancel = true;
                    // Retry cancels this finish and runs the wizard's finish command again, with
                    // the wizard as parameter and this window as target, so Finish is invoked once
                    // more.
                    WizardCommands.FinishCommand.Execute(wizard, this);
                }
            }
        }

        private void KorrekturAW_Click(object sender, RoutedEventArgs e)
        {
            // Uses its own context, disposed at the end of the handler and separate from the
            // wizard's shared context.
            using (var db = ConnectionManager.NewDataContext(nameof(KorrekturAW_Click)))
            {
                // Wir wollen alle Datensätze modifizieren.
                // 1. wir suchen alle Ereignisse von emaw2.10 mit AnwesenheitMonat
                // 2. Diese werden nach kunden-emaw-Id gruppiert
                // 3. Wir rufen den TN mit der CoSach <-> EmawId ab
                // 4. Wir sortieren die Ereignisse nach Ereignisdatum absteigend => Datum des zuletzt importierten Datenpaketes
                //
                var Hinweise = new OnlineDokumentenBibliothek("EmawVerlauflib", MainModule.DbConnectionString, "[intern] emaw_(EMAW-Nachrichten)", InterneBibliotheksarten.emaw_EMAW_Nachrichten);

                // The filters run in the database; ToArray then loads the events, so the grouping
                // by the customer's CoSachID happens in memory. Events already marked IMPORT1 are
                // not selected again.
                var events = db
                    .Ereignisse
                    .Where(x => x.EmawVersion == "2.10" & x.EreignisArt == "AnwesenheitMonat" & x.FehlerBA == "IMPORT")
                    .ToArray()
                    .GroupBy(a => a.Kunde.CoSachID)
                    .ToArray();

                // cEv and cIt only feed the debug log. cIt is increased even for groups without a
                // registration.
                var cEv = events.Length;
                var cIt = 1;
                foreach (var KundeCoSach in events)
                {
                    // Zu jedem Ereigns gibt es 1-5 Registrierungen. Diese Sind unabhängig, sodass die Registrierungen mehrfach geladen werden.
                    // Anwesenheiten liegt bezogen auf die Registrierung vor.
                    //
                    var reg = db.Teilnahmeverlauf.Where(t => t.EmawDaten.Where(a => a.Kundendaten.CoSachID == KundeCoSach.Key).Any() && t.TechDaten.Geloescht == false && t.Teilnehmer.TechDaten.Geloescht == false).FirstOrDefault();
                    // Only the first registration whose EMAW data has this CoSachID, where neither
                    // the registration nor its participant is deleted, is updated. Its attendance,
                    // its order and the order's attendance keys are loaded by name before writing.
                    // Without such a registration, the group's events keep their mark and are
                    // selected again next time.
                    if (reg != null)
                    {
                        db.LoadProperty(reg, "Anwesenheit");
                        db.LoadProperty(reg, "Auftrag");
                        db.LoadProperty(reg.Auftrag, "Anwesenheitsschluessel");

                        Log.Debug($"Process {cIt}/{cEv}");

                        foreach (Ereignisse item in KundeCoSach)
                        {
                            // Each event is turned into EMAW data using the note library, with
                            // this handler's context assigned to it.
                            emawUi.IEmawData d = new emawUi.emawMessageData(item, Hinweise) { db =  db }.getEmawData();

                            // Jeden Tag
                            if (d.Version == "2.11")
                            {
                                // Only data whose parsed version is 2.11 is rewritten, although
                                // the query selects events stored as 2.10. Events with other
                                // parsed versions are only marked.
                                var AnwesenheitData = d.Ereignis<emaw218.AnwesenheitMonatTyp>(false);
                                // The three month variants differ only in the type of their day
                                // array, and each is handled the same way.
                                switch (AnwesenheitData.Item.GetType())
                                {
                                    case var itemType when itemType == typeof(emaw218.AnwesenheitMonat28Oder29Typ):
                                        {
                                            var tag = ((emaw218.AnwesenheitMonat28Oder29Typ)AnwesenheitData.Item).tag;
                                            // Days run from 1 to the length of the month, and
                                            // tag[h - 1] is day h. Days beyond the array are null
                                            // and skipped; for example, February 2024 gives 29
                                            // days, so a 28-entry array leaves out day 29. jahr is
                                            // a string parsed with int.Parse, which throws on
                                            // anything that is not a number.
                                            for (var h = 1; h <= DateTime.DaysInMonth(int.Parse(AnwesenheitData.jahr), AnwesenheitData.Monat); h++)
                                            {
                                                var Anwesenheit = tag!.Length >= h ? tag[h - 1] : null;
                                                if (Anwesenheit != null)
                                                {
                                                    // Days marked keinTermin write nothing. Other days
                                                    // write the value's XML enum description for that
                                                    // date, or an empty string when the description is
                                                    // blank.
                                                    if (Anwesenheit.auspraegung != emaw218.AnwesenheitAuspraegungTyp.keinTermin)
                                                    {
                                                        // In PriletraLife muss für jeden Tag ein 1:1 Datensatz erstellt werden, da sonst leere Tag zu beachten sind.
                                                        Anwesenheiten.SetAnwesenheitImport(reg, (string.IsNullOrWhiteSpace(Anwesenheit.auspraegung.GetXMLEnumDescription()) ? "" : Anwesenheit.auspraegung.GetXMLEnumDescription()), new DateTime(int.Parse(AnwesenheitData.jahr), AnwesenheitData.Monat, h), false);
                                                    }
                                                }
                                            }

                                            break;
                                        }

                                    case var itemType when itemType == typeof(emaw218.AnwesenheitMonat30Typ):
                                        {
                                            var tag = ((emaw218.AnwesenheitMonat30Typ)AnwesenheitData.Item).tag;
                                            for (var h = 1; h <= DateTime.DaysInMonth(int.Parse(AnwesenheitData.jahr), AnwesenheitData.Monat); h++)
                                            {
                                                var Anwesenheit = tag!.Length >= h ? tag[h - 1] : null;
                                                if (Anwesenheit != null)
                                                {
                                                    if (Anwesenheit.auspraegung != emaw218.AnwesenheitAuspraegungTyp.keinTermin)
                                                    {
                                                        // In PriletraLife muss für jeden Tag ein 1:1 Datensatz erstellt werden, da sonst leere Tag zu beachten sind.
                                                        Anwesenheiten.SetAnwesenheitImport(reg, (string.IsNullOrWhiteSpace(Anwesenheit.auspraegung.GetXMLEnumDescription()) ? "" : Anwesenheit.auspraegung.GetXMLEnumDescription()), new DateTime(int.Parse(AnwesenheitData.jahr), AnwesenheitData.Monat, h), false);
                                                    }
                                                }
                                            }

                                            break;
                                        }

                                    case var itemType when itemType == typeof(emaw218.AnwesenheitMonat31Typ):
                                        {
                                            var tag = ((emaw218.AnwesenheitMonat31Typ)AnwesenheitData.Item).tag;
                                            for (var h = 1; h <= DateTime.DaysInMonth(int.Parse(AnwesenheitData.jahr), AnwesenheitData.Monat); h++)
                                            {
                                                var Anwesenheit = tag!.Length >= h ? tag[h - 1] : null;
                                                if (Anwesenheit != null)
                                                {
                                                    if (Anwesenheit.auspraegung != (emaw218.AnwesenheitAuspraegungTyp.keinTermin))
                                                    {
                                                        // In PriletraLife muss für jeden Tag ein 1:1 Datensatz erstellt werden, da sonst leere Tag zu beachten sind.
                                                        Anwesenheiten.SetAnwesenheitImport(reg, (string.IsNullOrWhiteSpace(Anwesenheit.auspraegung.GetXMLEnumDescription()) ? "" : Anwesenheit.auspraegung.GetXMLEnumDescription()), new DateTime(int.Parse(AnwesenheitData.jahr), AnwesenheitData.Monat, h), false);
                                                    }
                                                }
                                            }

                                            break;
                                        }
                                }
                            }

                            // Every event of a group with a registration is marked IMPORT1,
                            // including those whose version was not rewritten, so the query above
                            // does not select it again.
                            item.FehlerBA = "IMPORT1";
                        }
                    }
                    else
                    {
                        Log.Debug($"REG NOT FOUND - {KundeCoSach.Key}");
                    }

                    cIt += 1;

                    // Changes are saved once per customer group, so an exception leaves the
                    // earlier groups stored and marked.
                    db.SaveChanges();
                }
            }
        }

        private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // Leaving the choose page, FilePage and FolderPage only decide the chooser mode and
            // its prompt. Any target other than KorrekturPage is then replaced by ZipPage, so the
            // user lands on the zip page instead.
            if (e.OldSelectedPage == ChoosePage)
            {
                // Select correct path for the Fileselection of the next page
                if (ReferenceEquals(e.NewSelectedPage, FilePage))
                {
                    this.WizardUIData.ContentMode = TextboxWithChoosing.ContentModes.Datei;
                    this.WizardUIData.ContentDescriptionText = "Wählen Sie die gepackte Datei aus.";
                }
                else if (ReferenceEquals(e.NewSelectedPage, FolderPage))
                {
                    this.WizardUIData.ContentMode = TextboxWithChoosing.ContentModes.Verzeichnis;
                    this.WizardUIData.ContentDescriptionText = "Wählen Sie das Verzeichnis aus, das die komprimierten oder unkomprimierten Dateien enthält.";
                }

                if (!ReferenceEquals(e.NewSelectedPage, KorrekturPage))
                {
                    e.NewSelectedPage = ZipPage;
                }
            }
            else if (ReferenceEquals(e.OldSelectedPage, TnPage) & ReferenceEquals(e.NewSelectedPage, MaßnahmenPage))
            {
                // Moving from the participant page to the order page rebuilds NeueAufträge from
                // scratch. It lists only orders with ID 0 that have at least one registration, and
                // it supplies the order count in the final success message. The "&" operator
                // evaluates both page comparisons.
                WizardUIData.NeueAufträge.Clear();
                foreach (Auftraege Auftrag in this.WizardUIData.Aufträge)
                {
                    if (Auftrag.ID == 0 && Auftrag.Teilnahmeverlauf.Count > 0)
                    {
                        WizardUIData.NeueAufträge.Add(new ImportAuftragClass(Auftrag));
                    }
                }
            }
        }


        /// <summary>
        /// A single static instance is shared by every window of this type.
        /// </summary>
        public static RoutedCommand DelTnCommand = new RoutedCommand();

        private void DelTnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {

        }

        private void DelTnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is reported as available at all times, with no check of its parameter.
            e.CanExecute = true;
        }
    }
}
