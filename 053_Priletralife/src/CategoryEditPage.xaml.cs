/*
 * Code-behind for the category management page. It loads the current client's undeleted
 * EntryCategories in the background, wraps each one in an entry view model and adds them one by
 * one to the page view model's list. Routed commands add, edit and mark entries as deleted. Add
 * and Edit set SelectedItem, refresh the usage checkboxes and open EditWindow, whose OK or Cancel
 * then saves through SaveData or rejects the changes. Every access to the shared db context is
 * wrapped in lock(db). A save that touched a category flags a fixed list of other pages to reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System.ComponentModel;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Priletra.life.Content.Doku.Markierungen;

namespace Priletra.life
{
    /// <summary>
    /// Markierungsverwaltung
    /// </summary>
    public partial class CategoryEditPage : BasePage
    {
        /// <summary>
        /// All low 16 bits are set, so every usage flag in that range tests as set. It is used for
        /// new entries, for the ALL parameter and for records whose Nutzung is still null.
        /// </summary>
        private const CategoryNutzung AllCategories = (CategoryNutzung)0xFFFF;

        private readonly CategoryEditPageViewModel ViewModel;

        public CategoryEditPage()
        {
            InitializeComponent();
            // Page and bindings share the one view model instance kept under the resource key
            // ViewModel. FindResource throws if that key cannot be found.
            this.ViewModel = (CategoryEditPageViewModel)base.FindResource("ViewModel");
        }
        #region Informationen zum Datensatz

        public static PageRightZuständigkeitart get_Zuständigkeitart(global::System.String Pagename, global::System.Boolean RightsGuard)
        {
            return PageRightZuständigkeitart.Lage;
        }

        #endregion

        #region Zugriffsschutz

        /// <summary>
        /// Like the static variant above, this returns Lage whatever the argument.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Lage;
        }

        #endregion

        #region Kommandos

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A new entry belongs to the current client, starts white, has every Programm flag on
            // and every usage selected. It is not added to db here, only when OK is pressed in Add
            // mode.
            EntryCategories newEntry = new EntryCategories()
            {
                MandantID = IdentityManager.ClientId,
                Farbe = "#FFFFFFFF",
                ProgrammAce = true,
                ProgrammDokumente = true,
                ProgrammFinanzen = true,
                ProgrammNote = true,
                ProgrammOrganisation = true,
                ProgrammQualifizierung = true,
                ProgrammWorx = true,
                Nutzung = (long)AllCategories
            };
            ViewModel.SelectedItem = new CategoryEditEntryViewModel(newEntry);
            // SelectedItem changed, so each usage checkbox has to re-read IsChecked against the
            // new entry before the dialog opens.
            ViewModel.RefreshUsages();
            EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Add);
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // One command serves three cases by parameter. "ALL" and "NONE" rewrite the selected
            // entry's usage flags in place without opening the dialog; any other value, null
            // included, opens the dialog in Edit mode.
            if (e.Parameter?.ToString() == "ALL")
            {
                // Alle Nutzungen auswählen
                ViewModel.SelectedItem.Nutzung = AllCategories;
                ViewModel.RefreshUsages();
            }
            else if (e.Parameter?.ToString() == "NONE")
            {
                // Alle Nutzungen abwählen
                ViewModel.SelectedItem.Nutzung = CategoryNutzung.None;
                ViewModel.RefreshUsages();
            }
            else
            {
                // Bearbeitung der Markierung
                ViewModel.RefreshUsages();
                EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Edit);
            }
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Requiring SelectedItem keeps every branch of EditCommandExecuted from dereferencing
            // null.
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        private void DeleteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // With three entries selected the text reads "Sie haben 3 Markierungen ..."; with one
            // it reads "eine Markierung".
            var Count = ViewModel.SelectedItems.Count;
            if (Msg.Show("Markierungen löschen", "Markierungen löschen",
                "Sie haben " + (Count == 1 ? "eine Markierung" : $"{Count} Markierungen") +
                " zum löschen ausgewählt. Wollen Sie den Vorgang fortsetzen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.None) == MsgResult.Yes)
            {
                // Entries are only flagged as deleted in TechDaten, with the user's acronym and
                // the time, and are not removed from db; the load query skips them afterwards.
                // ToList copies the selection before looping.
                foreach (CategoryEditEntryViewModel entry in ViewModel.SelectedItems.ToList())
                {
                    var techdaten = entry.DbEntry.TechDaten;
                    techdaten.Geloescht = true;
                    techdaten.GeloeschtUser = MainModule.ActUser.Acronym;
                    techdaten.GeloeschtDatum = DateTime.Now;
                }
                if (SaveData(false))
                {
                    // Entries leave the visible list only when SaveData returns true, that is
                    // after a successful save or when the user chose Ignore.
                    foreach (CategoryEditEntryViewModel entry in ViewModel.SelectedItems.ToList())
                    {
                        ViewModel.Markierungen.Remove(entry);
                    }
                }
            }
        }

        private void DeleteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItems != null && ViewModel.SelectedItems.Any();
        }

        private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only a new record has to be attached to the context. An edited record came from the
            // query, so the context already holds it.
            if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Add)
            {
                lock (db)
                {
                    db.EntryCategories.Add(ViewModel.SelectedItem.DbEntry);
                }
            }
            // If saving fails and the user picks Cancel, the dialog stays open and the input is
            // kept.
            if (SaveData(false))
            {
                EditWindow.Close();
                // The list receives a new entry only after it has been saved.
                if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Add)
                {
                    ViewModel.Markierungen.Add(ViewModel.SelectedItem);
                }
            }
        }

        private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A new record was never added to db, so dropping the reference discards it.
            if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Add)
            {
                ViewModel.SelectedItem = null;
            }
            else
            {
                lock (db)
                {
                    // For an edited record, RejectChanges is asked to undo its edits on the
                    // context. The cached brush is then cleared and Refresh makes the bindings
                    // show the restored values.
                    db.RejectChanges(ViewModel.SelectedItem.DbEntry);
                }
                ViewModel.SelectedItem.UpdateColor();
                ViewModel.SelectedItem.Refresh();
            }
            EditWindow.Close();
        }

        private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public static RoutedCommand AddCommand = new RoutedCommand("Category_ADD|Markierung hinzufügen|Ermöglicht es eine neue Markierung anzulegen.", typeof(CategoryEditPage));

        public static RoutedCommand EditCommand = new RoutedCommand("Category_EDIT|Markierung bearbeiten|Ermöglicht es eine Markierung zu bearbeiten.", typeof(CategoryEditPage));

        public static RoutedCommand DeleteCommand = new RoutedCommand("Category_DEL|Markierung löschen|Ermöglicht es eine Markierung zu löschen.", typeof(CategoryEditPage));

        public static RoutedCommand OkCommand = new RoutedCommand();

        public static RoutedCommand CancelCommand = new RoutedCommand();

        #endregion

        #region Datenverwaltung

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Runs before the background load: it shows the busy text and empties the list, so a
            // reload does not duplicate entries.
            ViewModel.SetBusy("Markierungen werden abgerufen...");
            ViewModel.Markierungen.Clear();
            return true;
        }

        protected override object? LoadDataAsync(global::System.ComponentModel.BackgroundWorker worker, global::System.Object? Argument, ref bool Close)
        {
            RenewContext(worker);
            EntryCategories[] data;
            lock (db)
            {
                // The query runs and is turned into an array inside the lock, so the loop below
                // works without touching db.
                data = db.EntryCategories.OfType<EntryCategories>().Where(cat => cat.MandantID == IdentityManager.ClientId && cat.TechDaten.Geloescht == false).ToArraySafe();
            }
            for (int i = 0; i < data.Length; i++)
            {
                // Cancellation is checked once per entry. Entries already handed to
                // PartialdataLoaded remain in the list.
                if (worker.CancellationPending)
                {
                    return null;
                }
                var entry = data[i];
                // A null usage is treated as all usages. The value is written onto the record held
                // by the context, not only onto the wrapper.
                if (entry.Nutzung == null)
                {
                    entry.Nutzung = (long)AllCategories;
                }
                // Each wrapped entry reaches LoadDataAsyncPartial, which appends it to
                // Markierungen. The percentage passed is always 0.
                PartialdataLoaded(new CategoryEditEntryViewModel(entry), 0);
            }
            return null;
        }

        protected override void LoadDataAsyncPartial(global::System.ComponentModel.BackgroundWorker worker, global::System.Object PartialLoadedData, int PercentageLoaded)
        {
            ViewModel.Markierungen.Add((CategoryEditEntryViewModel)PartialLoadedData);
        }

        protected override bool LoadDataAsyncComplete(global::System.ComponentModel.BackgroundWorker worker, global::System.Object Argument, global::System.Object? LoadedData, global::System.Exception? Exception, global::System.Boolean Canceled)
        {
            if (Exception != null)
            {
                // Cancel clears the busy state and returns true. Retry returns false and leaves
                // the busy state in place.
                var Result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.CancelRetry, MsgIcons.PowerError, MsgResult.Cancel, Exception);
                switch (Result)
                {
                    case MsgResult.Cancel:
                        ViewModel.ClearBusy();
                        return true;
                    case MsgResult.Retry:
                        return false;
                    default:
                        return true;
                }
            }
            if (Canceled)
            {
                ViewModel.ClearBusy();
            }
            else
            {
                ViewModel.ClearBusy();
            }
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Loops until a save succeeds or the user picks Ignore or Cancel in the error dialog.
            // Retry repeats the whole attempt, including the change scan.
            while (true)
            {
                try
                {
                    // With Cancel true nothing is written and no reload is triggered, yet the
                    // method still returns true.
                    bool EntryCategoriesChanged = false;
                    if (!Cancel)
                    {
                        lock (db)
                        {
                            // The scan runs before db.SaveData so that it sees the pending Added
                            // and Modified states. The first EntryCategories entity it finds ends
                            // the scan.
                            var Objekte = db.ChangeTracker.Entries().Where(x => x.State == Microsoft.EntityFrameworkCore.EntityState.Modified || x.State == Microsoft.EntityFrameworkCore.EntityState.Added).ToArray();
                            for (int i = 0; i < Objekte.Length; i++)
                            {
                                var Objekt = Objekte[i];
                                if (Objekt.Entity is EntryCategories)
                                {
                                    EntryCategoriesChanged = true;
                                    break;
                                }
                            }

                            db.SaveData();
                        }
                    }
                    // MustReload is called for every listed page type, but only when a category
                    // was among the pending changes.
                    if (EntryCategoriesChanged)
                    {
                        MustReload(typeof(EintraegePage));
                        MustReload(typeof(Priletra.life.Content.MedDat.MedDatPage));
                        MustReload(typeof(ErgebnissePage));
                        MustReload(typeof(Priletra.life.Ziele.ZielePage));
                        MustReload(typeof(TnUnterrichtePage));
                        MustReload(typeof(BerichtCreatePage));
                        MustReload(typeof(MedikationPage));
                        MustReload(typeof(TestergebnissePage));
                        MustReload(typeof(ChangesOverviewPage));
                        MustReload(typeof(Priletra.life.Content.Personen.ZeugnisPage));
                        MustReload(typeof(TeilnehmerAUBescheinigungenPage));
                        MustReload(typeof(Priletra.life.Content.Doku.Profiling.Views.ProfilingPage));
                        MustReload(typeof(SozialanalysePage));
                        MustReload(typeof(Priletra.life.Content.Doku.Praktika.Views.TätigkeitenPage));
                        MustReload(typeof(LabelingSummaryPage));
                        MustReload(typeof(Priletra.life.Content.Doku.Feinziele.Views.FeinzielePage));
                        MustReload(typeof(Priletra.life.Ziele.ZieleKompetenzenPage));
                        MustReload(typeof(Priletra.life.Content.SdKontakt.SdKontaktPage));
                        MustReload(typeof(MarkierteGesprächsnotizen));
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.PowerError, MsgResult.Cancel, ex))
                    {
                        // Ignore returns true even though nothing was saved, so callers go on as
                        // after a save. Cancel returns false.
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        default:
                            break;
                    }
                }
            }
        }

        #endregion

        #region Drucken
        public override void Print(bool Preview, bool Design)
        {
        }
        #endregion
    }
}
