/*
 * Drives the form template page. Its commands add, duplicate, edit, soft-delete and distribute
 * form templates, and start previewing, designing or exporting their print definitions. Loading
 * runs through a BackgroundWorker that queries matching templates under dbLock and passes each one
 * through ReportProgress; LoadDataAsyncPartial then wraps each delivered entity in a
 * FormularVorlageViewModel. Add, edit and delete change entities tracked by the page's db context
 * and then call SavePage. Export callers set Vorlage, Variablen and GetFormularCallback and run
 * PrintPage, and AfterPrintExecute hands the result to that callback and resets Vorlage and
 * IsExport.
 */
using evrilix.Reporting;
using Microsoft.EntityFrameworkCore;
using seltania.BusinessObjects;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.Types;
using Raldero.Components.UI;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Dialoge;
using Priletra.life.Identity;
using Priletra.life.Printing;
using Priletra.life.Reporting;
using Priletra.life.Resources;
using Priletra.life.Statics;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using static Priletra.life.MainModule;

namespace Priletra.life.Formulare
{
    /// <summary>
    /// Interaktionslogik für FormularVorlagenPage.xaml
    /// </summary>
    public partial class FormularVorlagenPage : BasePage
    {

        /// <summary>
        /// Only loads the XAML and sets no ViewModel, so the commands below, which read ViewModel,
        /// need the overload taking the allowed modes.
        /// </summary>
        public FormularVorlagenPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the view model, binds it as DataContext and stores the allowed modes; when they
        /// contain a Tn mode the page requires an assigned person through NeededTnStatus, otherwise
        /// the person status does not matter.
        /// </summary>
        public FormularVorlagenPage(IEnumerable<VorlagenModus> AllowedModi)
            : this()
        {
            ViewModel = new FormularVorlagenPageViewModel();
            DataContext = ViewModel;
            ViewModel.AllowedModi = AllowedModi;
            NeededTnStatus = ViewModel.AllowedModiContainsTnModus ? NeededTnTeilnahmestatus.PersonMustBeAsssigned : NeededTnTeilnahmestatus.DontCare;
        }

        /// <summary>
        /// Replaces the allowed modes only when the first parameter is a sequence of VorlagenModus;
        /// any other first parameter leaves them as they are. Params must hold at least one
        /// element, because Params[0] is read before the type test.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            if (Params[0] is IEnumerable<VorlagenModus>)
                ViewModel.AllowedModi = (IEnumerable<VorlagenModus>)Params[0];

            base.NavigatedTo(Params);
        }

        /// <summary>
        /// Returns Zuständigkeit_es_gibt_keine whatever the page name or rights flag, so no
        /// responsibility check applies to this page.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Zuständigkeit_es_gibt_keine;
        }

        /// <summary>
        /// Ignores ChangeRights and gives the same value as the static overload.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Zuständigkeit_es_gibt_keine;
        }

        /// <summary>
        /// ADD and COPY share AddCommand and differ only by the parameter string that
        /// AddCommandExecuted and AddCommandCanExecute read. The distribute entry is added only
        /// when the current user has IsDeploymentAllowed, so without it VorlageVerteilenCommand
        /// gets no menu item.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Priletra.Navigator.BasePageCore.Icons.WhiteX, false, Priletra.Navigator.BasePageCore.IconColors.Default, Priletra.Navigator.BasePageCore.IconColors.Inherited, false);
            AddMenuItem(AddCommand, "ADD", "Vorlage hinzufügen", Priletra.Navigator.BasePageCore.Icons.AddNew, true, Priletra.Navigator.BasePageCore.IconColors.Default, Priletra.Navigator.BasePageCore.IconColors.Inherited);
            AddMenuItem(AddCommand, "COPY", "Vorlage duplizieren", Priletra.Navigator.BasePageCore.Icons.DuplicateData, false, Priletra.Navigator.BasePageCore.IconColors.Default, Priletra.Navigator.BasePageCore.IconColors.Inherited);
            AddMenuItem(EditCommand, "Vorlage bearbeiten", Priletra.Navigator.BasePageCore.Icons.BlueEdit, true, Priletra.Navigator.BasePageCore.IconColors.Additional2, Priletra.Navigator.BasePageCore.IconColors.Inherited);
            AddMenuItem(DelCommand, "Vorlage löschen", Priletra.Navigator.BasePageCore.Icons.RedTrash, false, Priletra.Navigator.BasePageCore.IconColors.Additional1, Priletra.Navigator.BasePageCore.IconColors.Inherited);
            AddMenuItem(PrintAddCommand, "Druckvorschau/erste Druckvorlage anlegen", Priletra.Navigator.BasePageCore.Icons.GreenPrint, true, Priletra.Navigator.BasePageCore.IconColors.Important2, Priletra.Navigator.BasePageCore.IconColors.Inherited, true);
            AddMenuItem(PrintEditCommand, "Druckvorlage bearbeiten", "printer-setup-small", false);
            if(IdentityManager.User.IsDeploymentAllowed)
            {
                AddMenuItem(VorlageVerteilenCommand, "Formularvorlage verteilen", Priletra.Navigator.BasePageCore.Icons.DuplicateData, true, Priletra.Navigator.BasePageCore.IconColors.Additional1, Priletra.Navigator.BasePageCore.IconColors.Inherited);
            }
          
        }


        //Add/Edit
        private async void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A missing parameter counts as ADD; any other string, such as COPY, takes the
            // duplicate branch.
            var EditMode = e.Parameter?.ToString() ?? "ADD";
            FormularVorlageViewModel vm;
                      

            if (EditMode == "ADD")
            {
                // A new template starts with DokumentID 0, takes its internal flag from
                // SeltaniaMode, and is valid from now.
                vm = new FormularVorlageViewModel
                {
                    DokumentID = 0,
                    IstIntern = ViewModel.SeltaniaMode,
                    Gültigkeitszeitraum = new ZeitraumType { Von = DateTime.Now },
                    Modus = VorlagenModus.VorlagenmanagerA
                };
                ViewModel.IsDuplicating = false;
                ViewModel.TemplateToDuplicate = null;
            }
            else
            {
                // Duplicate branch: the new view model takes the selected template's DokumentID,
                // mode, texts, client and version number but not its ID, and its validity again
                // starts now.
                var selected = ViewModel.SelectedItem;
                vm = new FormularVorlageViewModel
                {
                    DokumentID = selected.DokumentID,
                    IstIntern = selected.IstIntern,
                    Gültigkeitszeitraum = new ZeitraumType { Von = DateTime.Now },

                    Modus = selected.Modus,
                    Beschreibung = selected.Beschreibung,
                    Bezeichnung = selected.Bezeichnung,
                    MandantID = selected.MandantID,
                    Versionsnummer = selected.Versionsnummer
                };
                // These two values tell SaveItem to copy the print definitions of the selected
                // template once the new entry has been written.
                ViewModel.IsDuplicating = true;
                ViewModel.TemplateToDuplicate = selected;
            }
            // SaveItem runs only when the dialog reports confirmation; after a cancel nothing is
            // written, but the duplicating flag is still cleared.
            if (await ViewModel.StartAddByDialog(vm))
                SaveItem(vm);
            // The duplicating flag is cleared once the dialog has closed.
            ViewModel.IsDuplicating = false;
        }
        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var EditMode = e.Parameter?.ToString() ?? "ADD";
            // ADD is always allowed; COPY needs a selection to copy from.
            e.CanExecute = EditMode == "ADD" || ViewModel.SelectedItem != null;
        }

        private async void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // In a modal page, a command parameter makes the selected template the modal result
            // instead of opening the editor.
            if (IsModal && e.Parameter != null)
            {
                this.ModalReturnValue = GetReturnValue();
            }
            else
            {
                // The flag is derived before the dialog: MandantID null gives true, MandantID 5
                // gives false. SaveItem later turns the flag back into MandantID.
                ViewModel.SelectedItem.Mandantenübergreifend = !ViewModel.SelectedItem.MandantID.HasValue;
                if (await ViewModel.StartEditByDialog(ViewModel.SelectedItem))
                    SaveItem(ViewModel.SelectedItem);
            }
        }
        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The null-conditional covers queries made while no view model exists, as after the
            // parameterless constructor.
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Nothing happens unless the user answers Yes.
            if (Msg.Show("Formular löschen", "Formular löschen", "Möchten sie das ausgewählte Formular wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.Default) == MsgResult.Yes)
            {
                // Internal templates can be deleted only in SeltaniaMode. Other templates can
                // always be deleted after confirmation.
                if (!ViewModel.SelectedItem.IstIntern || ViewModel.SeltaniaMode)
                {
                    // The change and the save run under dbLock, the same lock LoadDataAsync holds
                    // while querying, so a load and a delete do not use db at the same moment.
                    using (dbLock.EnterScope())
                    {
                        var Entry = ViewModel.SelectedItem;

                        // Deletion is soft: the row stays in the database, is flagged with date
                        // and user acronym, and LoadDataAsync skips it through its Geloescht
                        // filter.
                        var tD = Entry.TechDaten;
                        tD.Geloescht = true;
                        tD.GeloeschtDatum = DateTime.Now;
                        tD.GeloeschtUser = ActUser.Acronym;

                        // WriteValues moves the view model's values onto the tracked OriginalItem
                        // before saving; the entry leaves Items only when SavePage reports
                        // success.
                        Entry.WriteValues(Entry.OriginalItem);

                        //Delete
                        if (SavePage(false, false))
                            ViewModel.Items.Remove(Entry);
                    }
                }
            }
        }
        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        /// <summary>
        /// The three PrintPage flags differ per caller: this one sets the first,
        /// PrintEditCommandExecuted the second, and CreateFormular the third.
        /// </summary>
        private void PrintAddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PrintPage(true, false, false);
        }
        private void PrintAddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        private void PrintEditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PrintPage(false, true, false);
        }

        private void PrintEditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        /// <summary>
        /// Uses the selected template's ID; the CanExecute below allows this only for saved
        /// internal templates without a client.
        /// </summary>
        private void VorlageVerteilenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
           VorlageVerteilen(ViewModel.SelectedItem.ID);
        }
        private void VorlageVerteilenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Offered only for a saved (ID above 0), internal template with no MandantID;
            // VorlageVerteilen checks the same conditions again in its own query.
            e.CanExecute = ViewModel?.SelectedItem != null
                && ViewModel.SelectedItem.IstIntern 
                && ViewModel.SelectedItem.MandantID == null
                && ViewModel.SelectedItem.ID > 0;
        }

        /// <summary>
        /// Speichert das Element in der Datenbank ( Add, Edit ).
        /// </summary>
        private void SaveItem(FormularVorlageViewModel Entry)
        {
            //Add
            if (Entry.ID == 0)
            {
                // An ID of 0 marks an unsaved entry: a fresh entity is created and added to the
                // context, so the following WriteValues fills a tracked object.
                Entry.OriginalItem = new Formularvorlagen();
                db.Formularvorlagen.Add(Entry.OriginalItem);
            }

            //Update
            // MandantID becomes null for cross-client or internal templates. Otherwise it is the
            // current client's ID.
            Entry.MandantID = Entry.Mandantenübergreifend || Entry.IstIntern ? null : (int?)IdentityManager.ClientId;
            // Runs after MandantID is derived, so the entity receives the derived client.
            Entry.WriteValues(Entry.OriginalItem);

            // Only duplications copy print definitions; at this point the new entry's values are
            // written to the entity but not yet saved.
            if (ViewModel.IsDuplicating)
            {
                try
                {
                    // A false result is turned into an exception so that both kinds of failure
                    // reach the same dialog.
                    if (!CopyPrintDefinition(ViewModel.TemplateToDuplicate, Entry))
                        throw new Exception("CopyPrintDefinition returns false.");
                }
                catch (Exception)
                {
                    // Cancel aborts the save; Yes and No both go on to the save below despite the
                    // failed copy.
                    if (Msg.Show("Formularmanager", "Druckdefinition fehlerhaft", "Die Druckdefinition(en) des Quellformulars konnte(n) nicht kopiert werden." +
                        "<br/>Die Fehleranalyse gibt evtl. Aufschluss über die Ursache des Problems.", MsgButtons.YesNoCancel, MsgIcons.Exclamation, MsgResult.Default) == MsgResult.Cancel)
                    {
                        // For a new entry the added entity is detached, so a later SaveChanges on
                        // the shared context does not insert it.
                        if (Entry.ID == 0)
                            db.Entry(Entry.OriginalItem).State = EntityState.Detached;
                        return;
                    }
                }

            }

            //Save
            //In DB schreiben
            if (SavePage(false, false, null, 0, true))
            {
                // After the save, ReadValues refreshes the view model from the entity, for example
                // with a database-generated ID of a new row.
                Entry.ReadValues(Entry.OriginalItem);

                // Edited entries are already in Items; only new ones are appended and selected.
                if (!ViewModel.Items.Contains(Entry))
                {
                    ViewModel.Items.Add(Entry);
                    ViewModel.SelectedItem = Entry;
                }
            }
        }
        /// <summary>
        /// Copies every file of the source's print definition to Target.DokumentID in the same
        /// library; library names, library kind and document kind all follow Source.IstIntern.
        /// Returns false at the first file CreateFile rejects, leaving files copied before it in
        /// place; a source with no files returns true.
        /// </summary>
        private bool CopyPrintDefinition(FormularVorlageViewModel Source, FormularVorlageViewModel Target)
        {
            string h1 = Source.IstIntern ? "libStandardAuswertungsdefinitionen" : "libAuswertungsdefinitionen";
            string h2 = Source.IstIntern ? "[intern] StandardAuswertungsdefinitionen_(Standardauswertungsdefinitionen)" : "[intern] Auswertungsdefinitionen_(Auswertungsdefinitionen)";
            InterneBibliotheksarten iba = Source.IstIntern ? InterneBibliotheksarten.StandardAuswertungsdefinitionen : InterneBibliotheksarten.Auswertungsdefinitionen;
            PrintDocument pd = Source.IstIntern ? PrintDocument.Auswertungsdefinition : PrintDocument.Auswertungsdefinition_QS;
            using (OnlineDokumentenBibliothek bibl = new OnlineDokumentenBibliothek(h1, MainModule.DbConnectionString, h2, iba))
            {
                // Only OnlineDirectoryEntryFile entries are copied. Each stream is read at the
                // file's LastMeta, and the two flags are set when TypBezeichnung contains "ST" or
                // "QS"; a TypBezeichnung containing both sets both.
                foreach (var file in bibl.GetFileList(pd, Source.DokumentID).OfType<OnlineDirectoryEntryFile>())
                {
                    if (!bibl.CreateFile(
                        file.GetStream(file.LastMeta),
                        pd,
                        Target.DokumentID,
                        file.Bezeichnung,
                        file.TypBezeichnung.Contains("ST"),
                        file.TypBezeichnung.Contains("QS")))
                        return false;
                }
            }

            //Erfolg
            return true;
        }

        /// <summary>
        /// Distribution needs two confirmations, reloads the template in its own context and passes
        /// the entity to VorlageVerteilenBackground through ThreadHelper.BeginAsyncThenDispatcher;
        /// the callback closes the splash screen and reports the outcome.
        /// </summary>
        public void VorlageVerteilen(int VorlageID)
        {
            if (Msg.Show("Formularvorlage verteilen",
                "Formularvorlage auf alle Datenbanken verteilen.",
                "Bitte stellen Sie Sicher das die Auswertungsdefinition für die Formularvorlage als QS (Priletra Standart) markiert ist und auf " +
                "alle Datenbanken verteilt wurde bzw. wird. (Dies kann auch nach der Verteilung der Vorlage gemacht werden).",
                MsgButtons.OkCancel, MsgIcons.Information, MsgResult.Cancel) == MsgResult.Ok)
            {
                if (Msg.Show("Formularvorlage verteilen",
                    $"Sind Sie Sicher?",
                    $"Bitte Das Verteilen nochmal Bestätigen. Dieser Vorgang kann etwas Zeit in Anspruch nehmen.",
                    MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
                {
                    try
                    {
                        Formularvorlagen vorlage;

                        // A separate context is created for this query and disposed right after
                        // it, so db and dbLock are not involved. The query repeats the CanExecute
                        // conditions, and a template that no longer matches them leads to the
                        // not-found message.
                        using (QlDataContext db = ConnectionManager.NewDataContext("VorlageVerteilen"))
                        {
                            vorlage = db.Formularvorlagen.FirstOrDefault(x => x.ID == VorlageID && x.IstIntern == true && x.MandantID == null);
                        }

                        if (vorlage != null)
                        {
                            MainModule.ActivateSplashScreen("Formularvorlage verteilen...");
                            // A Tuple<bool, int, int> result is treated as a count report and
                            // anything else as an exception. With (true, 12, 12) the message names
                            // 12 databases, with (true, 10, 12) it names 10/12, and a false first
                            // item reports an abort with the count pair.
                            ThreadHelper.BeginAsyncThenDispatcher(VorlageVerteilenBackground, (Parameter) =>
                            {
                                MainModule.DeactivateSplashScreen();
                                if (Parameter is Tuple<bool, int, int> tuple)
                                {
                                    if (tuple.Item1)
                                        Msg.Show("Formularvorlage verteilen", "Verteilung Abgeschlossen.",
                                            $"Die Formularvorlage wurde auf {((tuple.Item2 == tuple.Item3) ? $"{tuple.Item2}" : $"{tuple.Item2}/{tuple.Item3}")} Datenbanken übertragen. Bitte nicht vergessen die Auswertungsdefinition auch " +
                                            "zu verteilen, falls dies noch nicht geschehen ist!", MsgButtons.Ok, MsgIcons.Error);
                                    else
                                        Msg.Show("Formularvorlage verteilen", "Verteilung Abgebrochen.",
                                            $"Die Formularvorlage wurde auf {tuple.Item2}/{tuple.Item3} Datenbanken übertragen. Bitte nicht vergessen die Auswertungsdefinition auch " +
                                            "zu verteilen, falls dies noch nicht geschehen ist!", MsgButtons.Ok, MsgIcons.Error);
                                }
                                else
                                {
                                    var ex = (Exception)Parameter;
                                    Msg.Show("Formularvorlage verteilen", "Unerwarteter Fehler.",
                                        $"Es ist ein unerwarteter Fehler aufgetreten. Überprüfen Sie die Details.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, ex);
                                }

                            }, vorlage);

                        }
                        else
                        {
                            Msg.Show("Formularvorlage verteilen", "Keine Interne Vorlage gefunden.",
                                $"Es wurde keine als interne Vorlage markierte Formularvorlage mit der ID {VorlageID} in der Datenbank gefunden.", MsgButtons.Ok, MsgIcons.Error);
                        }

                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the query or from starting the background call land
                        // here; the result callback reports its own outcome.
                        Msg.Show("Formularvorlage verteilen", "Unerwarteter Fehler.",
                            $"Es ist ein unerwarteter Fehler aufgetreten bitte überprüfen Sie die Details.", MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, ex);

                    }
                }
            }

        }


        #region WorkerThread

        /// <summary>
        /// The templates of the allowed modes (the argument, else the view model's), of this client
        /// and the internal ones shared by all clients, each reported on its own.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // After RenewContext, the modes are turned into ints so that Contains can be compared
            // with the int column Modus in the query.
            RenewContext(worker);
            // A non-null argument of type IEnumerable<VorlagenModus> takes precedence; any other
            // argument, including null, falls back to ViewModel.AllowedModi.
            int[] Modi = (Argument as IEnumerable<VorlagenModus> ?? ViewModel.AllowedModi).Select(m => (int)m).ToArray();
            Formularvorlagen[] Vorlagen;
            // ToArray materializes the result inside the lock, so the reporting loop below no
            // longer touches the context.
            using (dbLock.EnterScope())
            {
                // Besides matching mode and not being deleted, a row must belong to the current
                // client or be internal without a client; an internal template carrying some
                // MandantID other than the current client is left out.
                Vorlagen = db.Formularvorlagen.Where(x => Modi.Contains(x.Modus) && x.TechDaten.Geloescht == false &&
                                                          (x.MandantID == IdentityManager.ClientId || x.IstIntern && x.MandantID == null))
                                              .OrderBy(x => x.Bezeichnung).ToArray();
            }
            // Each template is reported on its own with percentage 0. On cancellation the loop
            // stops and templates already reported stay in Items. The return value is always null,
            // since the data arrives only through the partial reports.
            foreach (var Vorlage in Vorlagen)
            {
                if (worker.CancellationPending) return null;
                worker.ReportProgress(0, Vorlage);
            }
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Entities arrive in query order, so Items ends up sorted by Bezeichnung.
            ViewModel.Items.Add(new FormularVorlageViewModel((Formularvorlagen)PartialLoadedData));
        }
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            {
                // Retry returns false and leaves the busy state set; Cancel clears it and returns
                // true, as does any load without an exception, a canceled one included.
                if (Exception != null)
                {
                    var Result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception);
                    if (Result == MsgResult.Retry)
                        return false;
                    else if (Result == MsgResult.Cancel)
                        ViewModel.ClearBusy();

                }
                else
                    ViewModel.ClearBusy();
            }

            return true;
        }
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Formularvorlagen werden abgerufen...");
            // Items is emptied before each load because the partial reports only append; without
            // this, reloads would duplicate entries.
            ViewModel.Items.Clear();

            return true;
        }
        #endregion
        #region TN
        /// <summary>
        /// A change of the active registration recomputes the modes and reloads with them.
        /// </summary>
        protected override void TnActiveRegistrationHasChanged(object sender, PersonOperations.ActiveRegistrationChangedEventArgs e)
        {
            DetermineAllowedModi(e.Tn, e.NewActiveRegistration);
            RefreshData(ViewModel.AllowedModi, true);
        }

        /// <summary>
        /// Within Tn operation, participants or cases get Tn and VorlagenmanagerTn, plus Tv when
        /// there is an active registration; other persons get Ma and VorlagenmanagerTn. Without a
        /// Tn mode in the current modes, AuftragVorlagenModi is used whatever the person.
        /// </summary>
        private void DetermineAllowedModi(AutoLoadPerson Person, Teilnahmeverlauf Tn)
        {
            if (ViewModel.AllowedModiContainsTnModus)
            {
                if (Person.IsTeilnehmer || Person.IsFall)
                {
                    if (Tn == null)
                        ViewModel.AllowedModi = new VorlagenModus[] { VorlagenModus.Tn, VorlagenModus.VorlagenmanagerTn };
                    else
                        ViewModel.AllowedModi = new VorlagenModus[] { VorlagenModus.Tn, VorlagenModus.Tv, VorlagenModus.VorlagenmanagerTn };
                }
                else
                    ViewModel.AllowedModi = new VorlagenModus[] { VorlagenModus.Ma, VorlagenModus.VorlagenmanagerTn };
            }
            else
                ViewModel.AllowedModi = AuftragVorlagenModi;
        }
        #endregion

        /// <summary>
        /// Returns the selected view model, or null when there is no view model or no selection.
        /// </summary>
        public override object GetReturnValue()
        {
            return ViewModel?.SelectedItem;
        }
        /// <summary>
        /// Loops until SaveChanges succeeds or the user decides: Ignore reports success although
        /// nothing was saved, Cancel reports failure, and Retry tries again. With Cancel set,
        /// nothing is saved and true is returned.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                try
                {
                    if (!Cancel)
                        db.SaveChanges();
                    return true;
                }
                catch (Exception ex)
                {
                    var Result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex);
                    if (Result == MsgResult.Ignore)
                        return true;
                    else if (Result == MsgResult.Cancel)
                        return false;
                    //else retry
                }
            }
        }

        #region Formular
        /// <summary>
        /// Erstellt das Formular aus der aktuellen ausgewählten Vorlage.
        /// </summary>
        public void CreateFormular(FormularCallback GetFormularCallback, Variable[] Variablen)
        {
            // With neither a selection nor a preset Vorlage, the callback immediately gets four
            // nulls and no print starts.
            if (ViewModel.SelectedItem == null && Vorlage == null)
            {
                GetFormularCallback(null, null, null, null);
                return;
            }

            // These are kept on the page because the print ends in AfterPrintExecute, which reads
            // them to deliver the result.
            IsExport = true;
            this.Variablen = Variablen;
            this.GetFormularCallback = GetFormularCallback;
            PrintPage(false, false, true);
        }
        /// <summary>
        /// Erstellt das Formular aus der gegebenen Vorlage.
        /// </summary>
        public void CreateFormular(FormularCallback GetFormularCallback, Variable[] Variablen, FormularVorlageViewModel Vorlage = null)
        {
            // Passes the entity of the given view model, or null, on to the entity overload.
            CreateFormular(GetFormularCallback, Variablen, Vorlage?.OriginalItem);
        }
        /// <summary>
        /// Erstellt das Formular aus der gegebenen Vorlage.
        /// </summary>
        public void CreateFormular(FormularCallback GetFormularCallback, Variable[] Variablen, Formularvorlagen Vorlage = null)
        {
            // Stores Vorlage even when it is null; the two-argument overload then falls back to
            // the selected item.
            this.Vorlage = Vorlage;
            CreateFormular(GetFormularCallback, Variablen);
        }
        #endregion
        #region Printing
        #region Events

        /// <summary>
        /// The barcode code page is set before designing and before printing, each time ahead of
        /// the base handling.
        /// </summary>
        public override void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {
            SetBarcodeOptions(e.ListLabel);
            base.BeforeDesignExecute(sender, e);
        }
        public override async Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            SetBarcodeOptions(e.ListLabel);
            await base.BeforePrintExecute(sender, e);
        }
        private void SetBarcodeOptions(ListLabel ll)
        {
            // Set UTF-8 code page for all barcode expressions.
            ll.Core.LlSetOption(LlOption.BarCodeCodePage, CodePage_UTF8);
        }

        /// <summary>
        /// Reacts only to export runs; ordinary previews and designs pass through without a
        /// callback.
        /// </summary>
        public override void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {
            if (IsExport)
            {
                if (e.HasException)
                {
                    // Retry restarts CreateFormular with the stored callback and variables while
                    // Vorlage is still set, so the same template is used again.
                    if (Msg.Show("Formular erstellen", "Formularerstellung nicht möglich", $"Beim Erstellen des Formulars ist ein unerwarteter Fehler aufgetreten.", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, e.Exception) == MsgResult.Retry)
                    {
                        CreateFormular(GetFormularCallback, Variablen);
                        return;
                    }
                    else
                    {
                        // Vorlage is copied to a local and cleared before the callback, so the
                        // page is reset even if the callback starts another export.
                        var tmp = Vorlage;
                        Vorlage = null;
                        IsExport = false;

                        // After an error the callback gets the template but null IDs and a null
                        // stream.
                        if (tmp == null)
                            GetFormularCallback(ViewModel.SelectedItem.OriginalItem, null, null, null);
                        else
                            GetFormularCallback(tmp, null, null, null);

                        return;
                    }

                }

                var tmp2 = Vorlage;
                Vorlage = null;
                IsExport = false;

                // Without a preset Vorlage the selected item's entity is passed; the person and
                // registration IDs are null when TnData or its active registration is missing.
                if (tmp2 == null)
                    GetFormularCallback(ViewModel.SelectedItem.OriginalItem, TnData?.ID, TnData?.ActiveRegistration?.ID, e.ExportStream);
                else
                    GetFormularCallback(tmp2, TnData?.ID, TnData?.ActiveRegistration?.ID, e.ExportStream);
            }
        }
        #endregion

        #region TN Open

        internal override void TNBeginOpening(object sender, PersonOperations.BeginOpeningEventArgs e)
        {
            // The busy state set here is cleared by TNOpenCanceled when the opening is canceled.
            ViewModel.SetBusy("Teilnehmer wird geöffnet...");
            base.TNBeginOpening(sender, e);
        }

        internal override void TNOpenCanceled(object sender, PersonOperations.OpenCanceledEventArgs e)
        {
            // Only clears the busy state; the base handler is not called.
            ViewModel.ClearBusy();
        }
        #endregion
        #region General
        /// <summary>
        /// Nimmt die Formularvorlage und startet die richtige VorlageStarten Methode. Entweder im Formulardesigner oder als Vorschau.
        /// </summary>
        private void StartPrint(Formularvorlagen Formularvorlage, Object Daten, bool Preview, bool Design)
        {
            // Both helpers receive Daten by ref and may replace it before Print; a null variable
            // result aborts the print.
            EntityDataProvider.NavigationProperties NaviProperties = GetPrintNavigation(Formularvorlage, ref Daten);
            var variables = GetPrintVariables(Formularvorlage, ref Daten);
            if (variables == null) return;



            // DokumentID 10 or 11 sets onlyOnePrintable, which is passed to Print as its last
            // argument.
            bool onlyOnePrintable = (Formularvorlage.DokumentID == 11 || Formularvorlage.DokumentID == 10);
            // Internal templates print the Auswertungsdefinition under their DokumentID; other
            // templates print Auswertungsdefinition_QS under their own ID.
            if (Formularvorlage.IstIntern)
                Print(PrintDocument.Auswertungsdefinition, Formularvorlage.DokumentID, Daten, NaviProperties, variables, Preview, Design, false, false, onlyOnePrintable);
            else
                Print(PrintDocument.Auswertungsdefinition_QS, Formularvorlage.ID, Daten, NaviProperties, variables, Preview, Design, false, false, onlyOnePrintable);
        }

        public override void Print(bool Preview, bool Design)
        {
            Formularvorlagen Formularvorlage;
            // A preset Vorlage takes precedence over the selection; with neither, nothing happens.
            if (ViewModel.SelectedItem != null || Vorlage != null)
            {
                if (Vorlage == null)
                    Formularvorlage = ViewModel.SelectedItem.OriginalItem;
                else
                    Formularvorlage = Vorlage;

                Cursor old = Mouse.OverrideCursor;

                // Variables are collected only while Variablen is still null. When the template
                // needs any, the cursor override is removed while the dialog is open, and the
                // dialog's callbacks continue the print.
                if (Variablen == null)
                {
                    Variablen = GetVariables(Formularvorlage);
                    if (Variablen.Any())
                    {
                        Mouse.OverrideCursor = null;
                        // DruckClosure keeps the template, both flags and the previous cursor, so
                        // the callback can resume the print once the dialog returns.
                        Druck = new DruckClosure { page = this, Formularvorlage = Formularvorlage, Preview = Preview, Design = Design, old = old };
                        Dialog.ShowSelectDialog<Variable[]>(
                            typeof(FormularVariablePage),
                            /*Title:*/"Zusätzlich benötigte Angaben:",
                            FormularVariableCallback,
                            FormularVariableCanceld,
                            new object[] { Variablen });
                        return;
                    }
                }
                // Without needed variables, or with Variablen already set, ActivatePrintPage
                // starts at once on a new thread and receives template, Preview and Design
                // together as one Triple.
                new Thread(ActivatePrintPage).Start(new Triple<Formularvorlagen, bool, bool>(Formularvorlage, Preview, Design));
            }
        }
        public Variable[] GetVariables(FormularVorlageViewModel Formularvorlage)
        {
            // Forwards the view model's entity to the entity overload.
            return GetVariables(Formularvorlage.OriginalItem);
        }

        #endregion

        #endregion

    }
}
