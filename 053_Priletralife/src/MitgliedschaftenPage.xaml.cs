/*
 * Shows memberships in a grid and lets the user correct them one at a time or in bulk, convert one
 * into a new entry, mark one as deleted, switch between the full, stock and person-filter views,
 * print membership cards, and pass rows to a mailing dialog. Loading runs in stages:
 * LoadDataAsyncBegin clears the list, LoadDataAsync reports each loaded membership as progress,
 * LoadDataAsyncPartial adds it to the view model, and LoadDataAsyncComplete sorts the rows,
 * removes duplicates and checks them. Edits run from the command handlers through EditWindow to
 * its OK and Close handlers, which save with SavePage and so reach SaveData. All handlers share
 * the view model's selection and list mode. The IsCardPrinting flag links the card-print command
 * to the print hooks.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using seltania.controlsWPF;
using Priletra.cleverReach;
using Priletra.life.Cleverreach.ViewModels;
using Raldero.Components.Dialogs;
using Priletra.life.data.EntityClasses;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für MitgliedschaftenPage.xaml
    /// </summary>
    public partial class MitgliedschaftenPage : BasePage
    {
        /// <summary>
        /// Each command has an Executed/CanExecute pair below, and ActivateActionMenu places it in
        /// the action menu with a string, null or bool parameter that those handlers switch on.
        /// </summary>
        public static RoutedCommand OkCommand = new RoutedCommand();
        public static RoutedCommand EditCommand = new RoutedCommand();
        public static RoutedCommand ShowCommand = new RoutedCommand();
        public static RoutedCommand CardPrintCommand = new RoutedCommand();
        /// <summary>
        /// This uses the two-argument RoutedCommand constructor, so the whole pipe-separated text
        /// becomes the command name and the given page type becomes its owner type.
        /// </summary>
        public static RoutedCommand InfoMailCommand = new RoutedCommand("CleverReachCommand|E-Mail-Adressen an CleverReach übertragen|Gestattet es, die E-Mai-Adressen mit CleverReach abzugleichen.", typeof(Priletra.life.VerträgePage));


        /// <summary>
        /// Taken once from the page resources in the constructor, so it is the instance the markup
        /// binds to; every handler reads the selection, the list mode and the busy state from it.
        /// </summary>
        private readonly MitgliedschaftenViewModel ViewModel;
        /// <summary>
        /// Set to true only by CardPrintCommandExecuted just before Print. BeforePrintExecute and
        /// BeforeDesignExecute read it, and AfterPrintExecute clears it, so only card printing gets
        /// the stored card-printer settings.
        /// </summary>
        private bool IsCardPrinting = false;

        public MitgliedschaftenPage()
        {
            // Must run first, because EditWindow, TeilnehmerFilter and the "ViewModel" resource
            // used below come from the markup.
            InitializeComponent();

            this.EditWindow.CloseButtonClicked += EditWindow_CloseButtonClicked;
            this.EditWindow.OkButtonClicked += EditWindow_OkButtonClicked;
            this.Unloaded += MitgliedschaftenPage_Unloaded;

            // Clear removes this subscription again; until then, every completed reload of the
            // person filter list can trigger a data refresh.
            TeilnehmerFilter.TnFilterListe.ListLoadedComplete += PersonFilterChanged;

            ViewModel = ((MitgliedschaftenViewModel)this.FindResource("ViewModel"));
            ViewModel.SetParentPage(this);
            // The page opens as a stock list dated today; LoadDataAsync passes both the stock-list
            // flag and this key date to the loader.
            ViewModel.BestandslisteVisibility = Visibility.Visible;
            ViewModel.Stichtag = DateTime.Now.Date;
        }

        /// <summary>
        /// Reloads the data when the person filter list finishes loading, unless the stock list is
        /// shown; the null argument and the true flag go unchanged to the base RefreshData.
        /// </summary>
        private void PersonFilterChanged(object sender, TnFilterListe.ListLoadedEventArgs e)
        {
            if (!ViewModel.IsBestandsliste)
                this.RefreshData(null, true);
        }

        protected override void Clear()
        {
            // Unsubscribing here means the filter list keeps no reference to this page after it is
            // cleared.
            TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= PersonFilterChanged;
            base.Clear();
        }

        /// <summary>
        /// Under C# overload resolution, a call with no arguments picks the parameterless
        /// constructor, so this one runs only when a flag is passed, and AllowMultiSelection is set
        /// only after the chained constructor has finished.
        /// </summary>
        public MitgliedschaftenPage(bool AllowMultiSelection = true)
            : this()
        {
            ViewModel.AllowMultiSelection = AllowMultiSelection;
        }


        /// <summary>
        /// Both overloads return PageRightZuständigkeitart.Null whatever the arguments are; the
        /// static one hides the base member with 'new'.
        /// </summary>
        public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Null;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Null;
        }

        #region OK Befehl
        private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }
        private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Returns the selected collection when multi-selection is allowed and the single selected
        /// entry otherwise, so callers must expect either type; the modal branch of
        /// EditCommandExecuted follows the same rule.
        /// </summary>
        public override object GetReturnValue()
        {
            if (ViewModel.AllowMultiSelection)
                return ViewModel.SelectedEntries;
            else
                return ViewModel.SelectedEntry;
        }

        #region Edit-Command

        /// <summary>
        /// On a modal page this command confirms the selection by setting ModalReturnValue.
        /// Otherwise the parameter picks the action: null means "CORRECT", and a string matching no
        /// case does nothing.
        /// </summary>
        private void EditCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            if (this.IsModal)
            {
                if (ViewModel.AllowMultiSelection)
                    ModalReturnValue = ViewModel.SelectedEntries;
                else
                    ModalReturnValue = ViewModel.SelectedEntry;
            }
            else
            {
                // Cleared before each action, so the BeforeSelectedEntry?.Refresh in the OK
                // handler affects only an entry that is set during this edit.
                ViewModel.BeforeSelectedEntry = null;
                string feld = e.Parameter?.ToString() ?? "CORRECT";
                switch (feld)
                {
                    case "CORRECT":
                        StartCorrectionDialog();
                        break;
                    case "CHANGE":
                        StartChangingDialog();
                        break;
                    case "STORNO":
                        DeleteMitgliedschaft(ViewModel.SelectedEntry);
                        break;
                }
            }
        }

        /// <summary>
        /// After the user confirms (Cancel is the default), the selected entry is duplicated and
        /// the dialog opens in New mode. On OK, the handler's IsDuplicating branch saves the copy;
        /// on Close, RejectDuplicating discards it.
        /// </summary>
        private void StartChangingDialog()
        {
            var Mitgliedschaft = ViewModel.SelectedEntry;

            if (Msg.Show("Mitgliedsverwaltung", "Mitgliedschaft umwandeln",
                $"Diese Aktion beendet den Mitgliedschaftseintrag Nr. {Mitgliedschaft.Mitgliedschaftnummer} und erzeugt einen neuen zur selben Person.<br/>" +
                $"Führen Sie diese Aktion aus, wenn sich etwas - insbesondere Berechnungsrelevantes - an der Mitgliedschaft ändert (z.B. Mitgliedschaftsart, Beitragsmerkmal, Zahlungsbedingung, Wiedereintritt).<br />" +
                $"<br />" +
                $"Wenn Sie die Mitgliedschaft nur beenden wollen, brechen Sie den Vorgang ab, wählen Sie die Aktion \"Mitgliedschaft korrigeren\" und geben Sie das Austrittsdatum an.<br />" +
                $"<br />" +
                $"Geben Sie im folgenden Dialog als Eintritt den Tag ein, ab dem die Änderung wirksam ist und lassen Sie den Austritt frei.", MsgButtons.OkCancel, MsgIcons.Warning, MsgResult.Cancel) == MsgResult.Ok)
            {
                //Neuer Eintrag
                ViewModel.MultiEntryEdit = false;
                // MultiEntryEdit is set to false first so the OK handler later takes the
                // single-entry path; SelectedEntry is read again below rather than the local
                // variable, so the dialog binds to whatever entry this call leaves selected.
                ViewModel.DuplicateSelectedEntry();

                //Dialog starten
                this.EditWindow.DataContext = ViewModel.SelectedEntry;
                this.EditWindow.Show(EditDialogWindow.EditModes.New);
            }
        }

        /// <summary>
        /// With more than one row selected (for example three, since 3 &gt; 1), the dialog binds to
        /// a new scratch MitgliedschaftViewModel whose Changed* flags tell the OK handler which
        /// fields to copy to all selected rows; with one row, the dialog edits that row directly.
        /// </summary>
        private void StartCorrectionDialog()
        {
            ViewModel.MultiEntryEdit = ViewModel.SelectedEntries.Count > 1;
            if (ViewModel.MultiEntryEdit)
                this.EditWindow.DataContext = new MitgliedschaftViewModel(ViewModel, true);
            else
                this.EditWindow.DataContext = ViewModel.SelectedEntry;

            this.EditWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        /// <summary>
        /// Every action needs a selected entry. "CHANGE" and "STORNO" also need exactly one
        /// selected row, while "CORRECT" allows any number; with two rows selected, only "CORRECT"
        /// is enabled.
        /// </summary>
        private void EditCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            string feld = (e.Parameter == null) ? "CORRECT" : e.Parameter.ToString();
            e.CanExecute = (ViewModel != null && ViewModel.SelectedEntry != null);
            if (e.CanExecute)
                switch (feld)
                {
                    case "CORRECT": break;
                    case "CHANGE": e.CanExecute = ViewModel.SelectedEntries.Count == 1; break;
                    case "STORNO":  
                        e.CanExecute = ViewModel.SelectedEntries.Count == 1;
                        break;
                }
        }

        /// <summary>
        /// Marks the entry as deleted instead of removing it: it sets the deleted flag and records
        /// the time and the current user's acronym in TechDaten, then saves. The row leaves the
        /// list only when SavePage reports success.
        /// </summary>
        private void DeleteMitgliedschaft(MitgliedschaftViewModel Entry)
        {
            if (Msg.Show("Mitgliedsverwaltung", "Mitgliedschaft stornieren",
                $"Diese Aktion löscht den Mitgliedschaftseintrag Nr. {Entry.Mitgliedschaftnummer}.<br/>" +
                $"Führen Sie diese Aktion nur aus, wenn es sich um eine fälschlicher Weise angelegte Mitgliedschaft handelt.<br />" +
                $"<br />" +
                $"Wenn Sie die Mitgliedschaft beenden wollen, wählen Sie die Aktion \"Mitgliedschaft korrigeren\" und geben Sie das Austrittsdatum an.<br />" +
                $"<br />" +
                $"Wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                Entry.TechDaten.Geloescht = true;
                Entry.TechDaten.GeloeschtDatum = DateTime.Now;
                Entry.TechDaten.GeloeschtUser = Identity.IdentityManager.User.Acronym;
                if (base.SavePage(false))
                    ViewModel.Mitgliedschaften.Remove(Entry);
            }
        }

        /// <summary>
        /// "BESTAND" and "FILTER" each make only their own view visible, while "NORMAL" (also used
        /// for a null parameter, as from the third view menu item) collapses both.
        /// </summary>
        private void ShowCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string feld = e.Parameter?.ToString() ?? "NORMAL";
            switch (feld)
            {
                case "BESTAND": ViewModel.BestandslisteVisibility = Visibility.Visible; break;
                case "FILTER": ViewModel.FilterlisteVisibility = Visibility.Visible; break;
                case "NORMAL":
                    ViewModel.BestandslisteVisibility = Visibility.Collapsed;
                    ViewModel.FilterlisteVisibility = Visibility.Collapsed;break;
            }
        }

        private void ShowCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // No view switching while the edit window is in edit mode; each case below also
            // disables switching to the view that is already shown.
            e.CanExecute = ViewModel != null && !EditWindow.InEditMode;
            if (e.CanExecute)
            {
                string feld = e.Parameter?.ToString() ?? "NORMAL";
                switch (feld)
                {
                    case "BESTAND": e.CanExecute = !ViewModel.IsBestandsliste; break;
                    case "FILTER": e.CanExecute = !ViewModel.IsFilterliste; break;
                    case "NORMAL": e.CanExecute = !ViewModel.IsDefaultliste; break;
                }
            }
        }

        private void CardPrintCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The menu passes, as this parameter, whether left Ctrl was down; a null parameter
            // means the normal card print instead of the designer. Printing always goes to
            // preview.
            bool Design = e.Parameter == null ? false : (bool)e.Parameter;

            IsCardPrinting = true;
            Print(Preview: true, Design: Design);
        }

        private void CardPrintCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Card printing is offered only after card-printer settings have been stored in the
            // app settings.
            e.CanExecute = ViewModel != null && !string.IsNullOrEmpty(App.Settings.CardPrinterSettings);
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(this.CloseAndSaveActionMenu, "Schließen", Icons.Cancel1, false);

            // Modal pages get no correct, convert or delete items; there the edit command serves
            // only to confirm the selection.
            if (!IsModal)
            {
                AddMenuItem(EditCommand, "CORRECT", "Mitgliedschaft(en) korrigieren", Icons.Edit1, true);
                AddMenuItem(EditCommand, "CHANGE", "Mitgliedschaft umwandeln", "clipboard-copy-add-filled-small", false, false);
                AddMenuItem(EditCommand, "STORNO", "Mitgliedschaft stornieren", Icons.Delete1, true);
            }

            AddMenuItem(ShowCommand, "FILTER", "Ansicht nach Personenfilter", Icons.Filter1, true, IconColors.Red, IconColors.Silver, true);
            AddMenuItem(ShowCommand, "BESTAND", "Ansicht als Bestandsliste", Icons.Filter1, false, IconColors.Red, IconColors.Silver, true);
            AddMenuItem(ShowCommand, null, "Ansicht aller Mitgliedschaften", Icons.Filter1, false, IconColors.Red, IconColors.Silver, true);
            // The Ctrl key state is read when the menu is built, not when the item is clicked, and
            // is boxed as the bool parameter that CardPrintCommandExecuted reads as its design
            // flag.
            AddMenuItem(CardPrintCommand, Keyboard.GetKeyStates(Key.LeftCtrl) == KeyStates.Down, "Mitgliedsausweis(e) erstellen", Icons.Image1, true, IconColors.Gold, IconColors.Silver, false);


            AddMenuItem(InfoMailCommand, "CleverReach-Schnittstelle", "CleverReachLogo-small", true);
        }

        private void InfoMailCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // With no rows selected, all rows passing the grid's current filter are sent, copied
            // into a list; the cast gives both branches of the conditional operator a common type.
            ViewModel.CleverReachVM.ReceiverSource = !ViewModel.SelectedEntries.Any() ? 
                (IEnumerable<ICleverReachReceiver>)Grid.GetFilteredRows<MitgliedschaftViewModel>().ToList() : ViewModel.SelectedEntries;

            CleverReachWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        private void InfoMailCommandCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        #endregion

        /// <summary>
        /// Runs before the background load: it shows the busy text and empties the list that
        /// LoadDataAsyncPartial refills; it always returns true.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Mitgliedschaften werden abgerufen...");
            ViewModel.Mitgliedschaften.Clear();
            return true;
        }

        /// <summary>
        /// Loads the memberships of the list shown (management, stock or work list) with the fee
        /// attributes and payment terms, and reports each membership as its row.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            // Person IDs come from the person filter only in the filter view; in the stock and
            // full views the loader receives null.
            var Personen = ViewModel.IsFilterliste ? TeilnehmerFilter.GetFilteredTnIDs().ToArray() : null;
            (Mitgliedschaften Mitgliedschaft, Mitgliedschaften[] Frühere)[] Einträge;
            // The database is accessed only while dbLock is held; the loader also gets the client
            // ID, the stock-list flag and the key date.
            using (dbLock.EnterScope())
                Einträge = MitgliedschaftenManager.LoadMitgliedschaften(db, worker, Identity.IdentityManager.ClientId, ViewModel.IsBestandsliste, ViewModel.Stichtag, Personen);
            if (Einträge == null)
                return null;
            // Each membership, together with its earlier memberships, becomes one row view model,
            // reported with percentage 0, which LoadDataAsyncPartial treats as "add a row". A
            // cancel check before each row stops the load and leaves the rows added so far.
            foreach (var (Mitgliedschaft, Frühere) in Einträge)
            {
                if (worker.CancellationPending) return null;
                worker.ReportProgress(0, new MitgliedschaftViewModel(ViewModel)
                {
                    DbEntryMitgliedschaft = Mitgliedschaft,
                    DbEntryMitgliedPerson = Mitgliedschaft.MitgliedPerson,
                    DbEntryMitgliedFirma = Mitgliedschaft.MitgliedFirma,
                    DbEntryFilterfelderMitgliedschaften = Mitgliedschaft.FilterfelderMitgliedschaften,
                    FrühereMitgliedschaften = Frühere
                });
            }
            // All rows arrive through ReportProgress, so the result passed on to the completion
            // step is null.
            return null;
        }

        /// <summary>
        /// The percentage value serves as a message kind, not as progress: 0 adds a row, 1 merges
        /// fee attribute names without duplicates, 2 replaces the payment terms, and 3 is ignored.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            switch (PercentageLoaded)
            {
                case 0:
                    ViewModel.Mitgliedschaften.Add((MitgliedschaftViewModel)PartialLoadedData);
                    break;
                case 1:
                    foreach (string merkmal in (IEnumerable<string>)PartialLoadedData)
                        if (!ViewModel.Beitragsmerkmale.Contains(merkmal))
                            ViewModel.Beitragsmerkmale.Add(merkmal);
                    break;
                case 2:
                    ViewModel.Zahlungsbedingungen = (IEnumerable<RechnungenZahlungsbedingungen>)PartialLoadedData;
                    break;
                case 3:
                    break;
            }
        }

        /// <summary>
        /// On error, the user chooses Retry, which returns false, or Cancel, which clears the busy
        /// state and returns true. A cancelled load skips the post-processing.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel: ViewModel.ClearBusy(); break;
                    case MsgResult.Retry: return false;
                }
            else
            if (!Canceled)
            {
                // Sorting by ID in descending order makes newer memberships win. In the filter
                // view, if IDs 12 and 7 belong to the same person, 12 is processed first and
                // removes 7, and 7 is skipped later because Contains returns false.
                var sortedItems = ViewModel.Mitgliedschaften.OrderByDescending(x => x.DbEntryMitgliedschaft.ID).ToArray();
                for (int z = 0; z < sortedItems.Length; z++)
                {
                    var item = sortedItems[z];
                    // Parent is reset on every row in every view, not only in the filter view.
                    item.Parent = ViewModel;
                    // The Contains check skips rows already removed as duplicates, so a removed
                    // row never removes the row that kept its place.
                    if (ViewModel.IsFilterliste && ViewModel.Mitgliedschaften.Contains(item))
                    {
                        var duplicates = ViewModel.Mitgliedschaften.Where(x => x != item && ((x.DbEntryMitgliedPerson != null && x.DbEntryMitgliedPerson == item.DbEntryMitgliedPerson) || (x.DbEntryMitgliedFirma != null && x.DbEntryMitgliedFirma == item.DbEntryMitgliedFirma))).ToArray();
                        if (duplicates.Any())
                            foreach (var dupItem in duplicates.ToArray())
                                if (ViewModel.Mitgliedschaften.Contains(dupItem))
                                    ViewModel.Mitgliedschaften.Remove(dupItem);
                    }
                }

                // The rows are checked before the view model is refreshed and the busy state
                // cleared, so any problem dialogs appear while the page is still busy.
                CheckMemberships();
                ViewModel.Refresh();
                ViewModel.ClearBusy();
            }

            return true;
        }

        /// <summary>
        /// Checks every row and shows the membership ID and the error text for each problem found.
        /// OK continues with the next row, while Cancel stops checking the rest; rows are never
        /// removed here.
        /// </summary>
        private void CheckMemberships()
        {
            foreach (MitgliedschaftViewModel Membership in ViewModel.Mitgliedschaften)
            {
                try
                {
                    CheckMembership(Membership);
                }
                catch (Exception Ex)
                {
                    var errorText = $"Bei der Mitgliedschaft {Membership.DbEntryMitgliedschaft.ID} wurde ein Problem festgestellt:<br/><br/>" +
                        Ex.Message + "<br/><br/>Kontaktieren Sie Ihren Administrator oder den Support.";
                    if (Msg.Show("Mitgliedschaften", "Problemhinweis", errorText, MsgButtons.OkCancel, MsgIcons.Warning, MsgResult.Ok, Ex) == MsgResult.Cancel)
                        return;
                }
            }
        }

        /// <summary>
        /// A membership must reference a person or a company. A referenced entity that is not
        /// loaded, or has no TechDaten, counts as deleted through '?? true': with a person ID set
        /// but DbEntryMitgliedPerson null, the check throws.
        /// </summary>
        private void CheckMembership(MitgliedschaftViewModel Membership)
        {
            var hatFirma = Membership.DbEntryMitgliedschaft.MitgliedFirmaID != null;
            var hatPerson = Membership.DbEntryMitgliedschaft.MitgliedPersonID != null;
            
            if (!hatPerson && !hatFirma)
                throw new Exception("Die Mitgliedschaft ist weder einer Person, noch einem Kontakt zugeordnet. Dies ist ein inskonstistenter Zustand, der korrigiert werden muss.");
            if (hatPerson && (Membership.DbEntryMitgliedPerson?.TechDaten?.Geloescht ?? true))
                throw new Exception($"Die Mitgliedschaft ist einer Person zugeordnet, die gelöscht wurde. Dies ist ein inkonstistenter Zustand, der korrigiert werden muss. Die Personen-ID ist {Membership.DbEntryMitgliedschaft.MitgliedPersonID}.");
            if (hatFirma && (Membership.DbEntryMitgliedFirma?.TechDaten?.Geloescht ?? true))
                throw new Exception($"Die Mitgliedschaft ist einem Kontakt zugeordnet, der gelöscht wurde. Dies ist ein inkonstistenter Zustand, der korrigiert werden muss. Die Kontakt-ID ist {Membership.DbEntryMitgliedschaft.MitgliedFirmaID}.");
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The loop repeats the save only for Retry: Ignore returns true, the dialog's Cancel
            // returns false, and Retry (the remaining result) runs SaveChanges again.
            while (true)
            {
                ViewModel.SetBusy(Strings.BusySaveData);
                try
                {
                    // When the Cancel argument is true, nothing is written, but the method still
                    // reports success.
                    if (!Cancel)
                    {
                        lock (dbLock)
                        {
                            // SaveChanges runs while dbLock is held, the same lock LoadDataAsync
                            // uses, so saving and loading never touch the database together.
                            db.SaveChanges();
                        }
                    }

                    ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception Ex)
                {
                    /* Es ist ein Fehler aufgetreten */
                    ViewModel.ClearBusy();

                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry,
                            MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, Ex))
                    {
                        case MsgResult.Ignore: return true;
                        case MsgResult.Cancel: return false;
                    }
                }
            }
        }

        /// <summary>
        /// Prints the selected grid rows, or all rows passing the grid filter if none are selected.
        /// The references map the view model's entity properties to the names "Mitgliedschaft",
        /// "Firma" and "Person" under "Mitgliedschaften"; the parameter dictionary stays empty.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            var Parameters = new Dictionary<string, object>();
            EntityDataProvider.NavigationProperties References = new EntityDataProvider.NavigationProperties("Mitgliedschaften", "");
            References.Add(nameof(MitgliedschaftViewModel.DbEntryMitgliedschaft), "Mitgliedschaft");
            References.Add(nameof(MitgliedschaftViewModel.DbEntryMitgliedFirma), "Firma");
            References.Add(nameof(MitgliedschaftViewModel.DbEntryMitgliedPerson), "Person");

            List<MitgliedschaftViewModel> ListDataSet;
            if (this.Grid.SelectedItems.Count > 0)
                ListDataSet = this.Grid.SelectedItems.OfType<MitgliedschaftViewModel>().ToList();
            else
                ListDataSet = Grid.GetFilteredRows<MitgliedschaftViewModel>().ToList();

            base.Print(PrintDocument.Mitgliedschaftsausweise, ListDataSet, References, Parameters, Preview, Design);
        }

        /// <summary>
        /// The stored settings are a Base64 string, decoded into a memory stream that becomes the
        /// automatic printer-settings stream; an empty setting leaves the printer settings
        /// unchanged.
        /// </summary>
        private void ApplyCardPrinterSettings(evrilix.Reporting.ListLabel LL)
        {
            if (!string.IsNullOrEmpty(App.Settings.CardPrinterSettings))
                LL.AutoPrinterSettingsStream = new MemoryStream(Convert.FromBase64String(App.Settings.CardPrinterSettings));
        }

        public override async Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            // Card-printer settings are applied before the base hook runs, and only while a card
            // print started by CardPrintCommandExecuted is in progress.
            if (IsCardPrinting)
                ApplyCardPrinterSettings(e.ListLabel);
            await base.BeforePrintExecute(sender, e);
        }

        public override void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {
            // The same setting applies when the designer opens from the card-print command with
            // Ctrl held.
            if (IsCardPrinting)
                ApplyCardPrinterSettings(e.ListLabel);
            base.BeforeDesignExecute(sender, e);
        }

        public override void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {
            // Reset after every print, so later prints started elsewhere get no card-printer
            // settings.
            IsCardPrinting = false;
            base.AfterPrintExecute(sender, e);
        }


        #region Edit-Window

        /// <summary>
        /// Cancelling the dialog rejects the selected entry's pending changes; an exception there
        /// is caught and ignored. A pending conversion copy is then discarded as well.
        /// </summary>
        private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            try
            {
                db.RejectChanges(ViewModel.SelectedEntry.DbEntryMitgliedschaft);
            }
            catch (Exception)
            {
                /* Dies ist ggf. OK, wenn in einer EditForm neue Entities angelegt wurden, die den Kontakt referenzieren. So werden die
                 * von der EditForm neu geladenen Modelle umverdrahtet. */
            }

            if (ViewModel.IsDuplicating)
                ViewModel.RejectDuplicating();
        }

        /// <summary>
        /// Three paths lead to saving: a conversion adds the copy to the context, a bulk edit
        /// copies the changed fields to every selected row, and a single correction saves the bound
        /// entry directly.
        /// </summary>
        private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            //Änderungen im Edit-Modus Speichern
            MitgliedschaftViewModel Mitgliedschaft = ViewModel.SelectedEntry;

            if (ViewModel.IsDuplicating)
            {
                // A conversion needs the new start date; returning here saves nothing and leaves
                // the dialog open.
                if (Mitgliedschaft.DbEntryMitgliedschaft.Zeitraum.Von == null)
                {
                    Msg.Show("Mitgliedschaft", "Umwandlung der Mitgliedschaft", 
                        $"Es fehlt das neue Beginndatum. Das ist wichtig, um das Ende der vorherigen Mitgliedschaft zu ermitteln. " +
                        $"Geben Sie das Beginndatum ein und wiederholen Sie den Vorgang.",
                        MsgButtons.Ok, MsgIcons.Warning);
                    return;
                }

                // The duplicate is accepted first, and then the new membership and each of its
                // filter field rows are added to the context while dbLock is held.
                ViewModel.AcceptDuplicatedEntry();
                lock (dbLock)
                {
                    db.Mitgliedschaften.Add(Mitgliedschaft.DbEntryMitgliedschaft);
                    foreach (FilterfelderMitgliedschaften FilterfeldTemp in Mitgliedschaft.DbEntryMitgliedschaft.FilterfelderMitgliedschaften)
                        db.FilterfelderMitgliedschaften.Add(FilterfeldTemp);
                }

            }
            else
                if (ViewModel.MultiEntryEdit)
            {
                // The busy state covers only the copying step; the IDs of all selected rows are
                // logged once before any change is made.
                ViewModel.SetBusy("Die neuen Werte werden übernommen...");

                Log.Info("Massenbearbeitung Mitgliedschaften-IDs: " +
                    string.Join(", ", ViewModel.SelectedEntries.Select(x => x.DbEntryMitgliedschaft.ID).ToArray()));

                // The handler's second argument is the dialog itself, so its DataContext is the
                // scratch view model that StartCorrectionDialog created.
                MitgliedschaftViewModel ChangeEntry = (MitgliedschaftViewModel)((FrameworkElement)e).DataContext;
                // The loop runs over a snapshot of the selection. 'first' makes each changed value
                // appear in the log once rather than once per row.
                foreach (MitgliedschaftViewModel Entry in ViewModel.SelectedEntries.ToArray())
                {
                    var first = ViewModel.SelectedEntries.First() == Entry;
                    if (ChangeEntry.ChangedIstAktiv)
                    {
                        if (first) Log.Info($"Massenbearbeitung: IstAktiv={ChangeEntry.DbEntryMitgliedschaft.IstAktiv}");
                        Entry.DbEntryMitgliedschaft.IstAktiv = ChangeEntry.DbEntryMitgliedschaft.IstAktiv;
                    }
                    if (ChangeEntry.ChangedMitgliedschaftsart)
                    {
                        if (first) Log.Info($"Massenbearbeitung: Mitgliedschaftsart={ChangeEntry.Mitgliedschaftsart}");
                        Entry.Mitgliedschaftsart = ChangeEntry.Mitgliedschaftsart;
                    }
                    if (ChangeEntry.ChangedZeitraumVon)
                    {
                        if (first) Log.Info($"Massenbearbeitung: Zeitraum.Von={ChangeEntry.DbEntryMitgliedschaft.Zeitraum.Von}");
                        Entry.DbEntryMitgliedschaft.Zeitraum.Von = ChangeEntry.DbEntryMitgliedschaft.Zeitraum.Von;
                    }
                    if (ChangeEntry.ChangedZeitraumBis)
                    {
                        if (first) Log.Info($"Massenbearbeitung: Zeitraum.Bis={ChangeEntry.DbEntryMitgliedschaft.Zeitraum.Bis}");
                        Entry.DbEntryMitgliedschaft.Zeitraum.Bis = ChangeEntry.DbEntryMitgliedschaft.Zeitraum.Bis;
                    }
                    if (ChangeEntry.ChangedBeitragsmerkmal)
                    {
                        if (first) Log.Info($"Massenbearbeitung: Beitragsmerkmal={ChangeEntry.DbEntryMitgliedschaft.Beitragsmerkmal}");
                        Entry.DbEntryMitgliedschaft.Beitragsmerkmal = ChangeEntry.DbEntryMitgliedschaft.Beitragsmerkmal;
                    }
                    // The additional fee, its factor and its remark form one group and are always
                    // copied together.
                    if (ChangeEntry.ChangedZusatzbeitrag)
                    {
                        if (first) Log.Info($"Massenbearbeitung: Zusatzbeitrag={ChangeEntry.DbEntryMitgliedschaft.Zusatzbeitrag}; Faktor={ChangeEntry.DbEntryMitgliedschaft.ZusatzbeitragFaktor}, Bemerkung={ChangeEntry.DbEntryMitgliedschaft.ZusatzbeitragBemerkung}");
                        Entry.DbEntryMitgliedschaft.Zusatzbeitrag = ChangeEntry.DbEntryMitgliedschaft.Zusatzbeitrag;
                        Entry.DbEntryMitgliedschaft.ZusatzbeitragFaktor = ChangeEntry.DbEntryMitgliedschaft.ZusatzbeitragFaktor;
                        Entry.DbEntryMitgliedschaft.ZusatzbeitragBemerkung = ChangeEntry.DbEntryMitgliedschaft.ZusatzbeitragBemerkung;
                    }
                    if (ChangeEntry.ChangedZahlungsbedingungen)
                    {
                        if (first) Log.Info($"Massenbearbeitung: Zahlungsbedingung={ChangeEntry.Zahlungsbedingung}");
                        Entry.Zahlungsbedingung = ChangeEntry.Zahlungsbedingung;
                    }
                    // Both payer flags are copied before the payer itself, in this fixed order.
                    if (ChangeEntry.ChangedKostenträger)
                    {
                        if (first) Log.Info($"Massenbearbeitung: Kostenträger={ChangeEntry.Kostenträger}; IstMitglied={ChangeEntry.KostenträgerIsMitglied}; IstKontakt={ChangeEntry.KostenträgerIsKontakt}");
                        Entry.KostenträgerIsMitglied = ChangeEntry.KostenträgerIsMitglied;
                        Entry.KostenträgerIsKontakt = ChangeEntry.KostenträgerIsKontakt;
                        Entry.Kostenträger = ChangeEntry.Kostenträger;
                    }
                    if (ChangeEntry.ChangedBemerkungen)
                    {
                        if (first) Log.Info($"Massenbearbeitung: Bemerkungen={ChangeEntry.DbEntryMitgliedschaft.Bemerkungen}");
                        Entry.DbEntryMitgliedschaft.Bemerkungen = ChangeEntry.DbEntryMitgliedschaft.Bemerkungen;
                    }
                }

                ViewModel.ClearBusy();
            }

            // The save result decides everything below; if saving fails, the dialog stays open and
            // no row is refreshed.
            if (base.SavePage(false))
            {
                if (ViewModel.MultiEntryEdit)
                {
                    // New fee attribute values become available in the list of choices, and each
                    // edited row is refreshed.
                    foreach (MitgliedschaftViewModel Entry in ViewModel.SelectedEntries)
                    {
                        if (!ViewModel.Beitragsmerkmale.Contains(Entry.DbEntryMitgliedschaft.Beitragsmerkmal))
                            ViewModel.Beitragsmerkmale.Add(Entry.DbEntryMitgliedschaft.Beitragsmerkmal);
                        Entry.Refresh();
                    }
                }
                else
                {
                    if (!ViewModel.Beitragsmerkmale.Contains(Mitgliedschaft.DbEntryMitgliedschaft.Beitragsmerkmal))
                        ViewModel.Beitragsmerkmale.Add(Mitgliedschaft.DbEntryMitgliedschaft.Beitragsmerkmal);

                    Mitgliedschaft.Refresh();

                    // This refreshes the entry recorded in BeforeSelectedEntry during this edit,
                    // if there is one.
                    ViewModel.BeforeSelectedEntry?.Refresh();

                    // A conversion copy is not yet in the list and is added. An existing row has
                    // its filter fields reloaded from the database and rebound, then is refreshed
                    // again.
                    if (!ViewModel.Mitgliedschaften.Contains(Mitgliedschaft))
                        ViewModel.Mitgliedschaften.Add(Mitgliedschaft);
                    else
                    {
                        db.LoadProperty(Mitgliedschaft.DbEntryMitgliedschaft, nameof(Mitgliedschaft.DbEntryMitgliedschaft.FilterfelderMitgliedschaften));
                        Mitgliedschaft.DbEntryFilterfelderMitgliedschaften = Mitgliedschaft.DbEntryMitgliedschaft.FilterfelderMitgliedschaften;
                        Mitgliedschaft.Refresh();
                    }
                }

                EditWindow.Close();
            }
        }

        /// <summary>
        /// Executes the edit window's OK command with no parameter.
        /// </summary>
        private void Zahlungsbedingungen_EditSource(object sender, EventArgs e)
        {
            EditWindow.OkButtonCommand.Execute(null);
        }

        #endregion

        private void MitgliedschaftenPage_Unloaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
