/*
 * ReisenPage lists the trips of the current user and offers add, duplicate, edit and delete
 * through routed commands. Their CanExecute handlers look at the view model's busy state, the
 * page's edit mode and the selection. The Executed handlers call the action methods, which change
 * EditedItem or Items and open the single-trip page. Loading goes through the base page's three
 * steps. LoadDataAsyncBegin checks the Bing Maps key and clears the list, LoadDataAsync hands the
 * query to the view model with the page's db context, and LoadDataAsyncComplete fills Items.
 * SaveData writes the shared context under dbLock and asks the user what to do when a save fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.common;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Resources;
using Raldero.Components.Dialogs;
using Raldero.Enums;
using Priletra.Navigator;
using DevExpress.ClipboardSource.SpreadsheetML;
using DevExpress.Mvvm.Native;
using Raldero.Types;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für ReisenPage.xaml
    /// </summary>
    public partial class ReisenPage : BasePage
    {
        #region Properties

        /// <summary>
        /// Each command's name string holds three pipe-separated parts, and `new` hides the base
        /// page's member of the same name.
        /// </summary>
        public new static RoutedCommand AddCommand = new RoutedCommand("AddCommand|Reisen hinzufügen|Gestattet es Benutzer eine Reise hinzuzufügen.", typeof(ReisenPage));
        public new static RoutedCommand DuplicateCommand = new RoutedCommand("DuplicateCommand|Reisen duplizieren|Gestattet es Benutzer eine Reise zu duplizieren.", typeof(ReisenPage));
        public new static RoutedCommand EditCommand = new RoutedCommand("EditCommand|Reisen bearbeiten|Gestattet es Benutzer Ihre Reisen zu bearbeiten.", typeof(ReisenPage));
        public new static RoutedCommand DeleteCommand = new RoutedCommand("DelCommand|Reisen löschen|Gestattet es Benutzer Ihre Reisen zu löschen.", typeof(ReisenPage));

        public DependencyObject ParentView { get; set; }
        public ReisenPageViewModel ViewModel { get; private set; }

        #endregion

        public ReisenPage()
        {
            InitializeComponent();
            // This one view model instance is the state that the command handlers and load
            // callbacks share: Items, SelectedItems and EditedItem.
            ViewModel = new ReisenPageViewModel();
            DataContext = ViewModel;
        }

        #region Menü-Aktionen

        protected override void ActivateActionMenu()
        {
            base.AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), "Schließen", Icons.Close);
            base.AddMenuItem(AddCommand, "Reise hinzufügen", "add-button", true);
            base.AddMenuItem(DuplicateCommand, "Reise duplizieren", "clipboard-copy-add-filled-small", false);
            base.AddMenuItem(EditCommand, "Reise bearbeiten", "edit", true);
            base.AddMenuItem(DeleteCommand, "Reise(n) löschen", "trash", false);
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding is allowed whenever nothing is busy and the page is not in edit mode; a null
            // ViewModel counts as not busy.
            e.CanExecute = !(ViewModel?.IsBusy ?? false) && !PageIsInEditMode;
        }

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            BeginAddItem();
        }

        private void DuplicateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Duplicating needs exactly one selected trip; with a null ViewModel the lifted
            // comparison null == 1 is false, so the command stays disabled.
            e.CanExecute = !(ViewModel?.IsBusy ?? false) && !PageIsInEditMode && ViewModel?.SelectedItems.Count == 1;
        }

        private void DuplicateCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // CanExecute enables this only with exactly one selected trip, so First() finds an
            // element.
            BeginAddItem(ViewModel.SelectedItems.First());
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !(ViewModel?.IsBusy ?? false) && !PageIsInEditMode && ViewModel?.SelectedItems.Count == 1;
        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            BeginEditItem();
        }

        private void DeleteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Unlike duplicate and edit, deletion accepts any non-empty selection.
            e.CanExecute = !(ViewModel?.IsBusy ?? false) && !PageIsInEditMode && ViewModel.SelectedItems.Any();
        }

        private void DeleteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DeleteItems();
        }

        #endregion 

        #region Actions

        /// <summary>
        /// Creates a trip in planning state. With a template, it copies the name, remarks and
        /// period and copies the template's destinations, then inserts and saves the trip before
        /// the edit page opens. Without a template nothing is saved here, and the unsaved trip goes
        /// to the edit page. Because the method is async void, an exception rethrown from the catch
        /// goes to the dispatcher rather than to a caller.
        /// </summary>
        private async void BeginAddItem(ReiseViewModel ItemToDuplicate = null)
        {
            ViewModel.SetBusy("Reise wird dupliziert...");
            ViewModel.EditedItem = new ReiseViewModel { Status = Reisestatus.InPlanung };
            if (ItemToDuplicate != null)
            {
                try
                {
                ViewModel.EditedItem.Bezeichnung = ItemToDuplicate.Bezeichnung;
                ViewModel.EditedItem.Bemerkungen = ItemToDuplicate.Bemerkungen;
                ViewModel.EditedItem.Zeitraum.Von = ItemToDuplicate.Zeitraum.Von;
                ViewModel.EditedItem.Zeitraum.Bis = ItemToDuplicate.Zeitraum.Bis;

                // Only destinations that are not soft-deleted are copied. Each becomes a new
                // Reiseziele with no key or ReiseId of its own, so adding it to the new trip's
                // collection gives the duplicate its own rows and leaves the originals in place.
                foreach (Reiseziele item in await db.Reiseziele.Where(d => d.ReiseId == ItemToDuplicate.Id && d.TechDaten.Geloescht == false).ToArrayAsync())
                {
                    Reiseziele Ziel = new Reiseziele
                    {
                        Beförderungsmittel = item.Beförderungsmittel,
                        Bezeichnung = item.Bezeichnung,
                        Entfernung = item.Entfernung,
                        Positionsnummer = item.Positionsnummer,
                        Route = item.Route,
                        RouteModus = item.RouteModus,
                        RouteOptimierung = item.RouteOptimierung,
                        StartAdresseID = item.StartAdresseID,
                        ZielAdresseID = item.ZielAdresseID,
                        Zeit = item.Zeit
                    };

                    ViewModel.EditedItem.DbEntry.Reiseziele.Add(Ziel);
                }

                // Adding the trip also makes EF Core track the new destinations reachable through
                // DbEntry.Reiseziele. One SaveChanges writes the trip and its destinations
                // together.
                db.Reisen.Add(ViewModel.EditedItem.DbEntry);
                db.SaveChanges();
                }
                catch
                {
                    // The app's unhandled-exception handler shows the error.
                    ViewModel.ClearBusy();
                    throw;
                }
            }

            ViewModel.ClearBusy();
            // The edit page gets the same object that EditedItem holds.
            MainWindow.PageManager.OpenPage(typeof(ReisePage), new object[] { ViewModel.EditedItem }, "Neue Reise");
        }

        private void BeginEditItem()
        {
            // EditedItem is set to the selected instance itself, not a copy, so changes made on
            // the edit page affect this list's item object.
            ViewModel.EditedItem = ViewModel.SelectedItems.First();
            MainWindow.PageManager.OpenPage(typeof(ReisePage), new object[] { ViewModel.EditedItem }, $"Reise #{ViewModel.EditedItem.Id} bearbeiten");
        }

        private void DeleteItems()
        {
            var delItems = ViewModel.SelectedItems.ToArray();
            // The dialog is given No as its default result, and only a Yes answer goes on to
            // delete.
            if (Msg.Show("Reisen", delItems.Length.SelectCase("", "Reise", "Reisen") + " löschen", "Möchten Sie die " + delItems.Length.SelectCase("", "ausgewählte Reise", "ausgewählten Reisen") + " wirklich löschen?<br /><br />Diese Aktion kann nicht rückgängig gemacht werden.", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No, null) == MsgResult.Yes)
            {
                ViewModel.SetBusy("Einträge werden gelöscht...");

                //Vollzug der Löschung
                delItems.ToArray().ForEach(x => {
                    x.DbEntry.TechDaten.Geloescht = true;
                    x.DbEntry.TechDaten.GeloeschtDatum = DateTime.Now;
                    x.DbEntry.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                });

                // The trips are removed from the visible list only when SavePage reports success.
                if (SavePage(false))
                    delItems.ToArray().ForEach(x => ViewModel.Items.Remove(x));

                ViewModel.ClearBusy();
            }
        }

        #endregion

        #region Datenzugriff

        public static string getTitle()
        {
            return "Reisen";
        }

        public override object? GetReturnValue()
        {
            return base.GetReturnValue();
        }

        /// <summary>
        /// Both overloads, the static and the instance one, ignore their arguments and return User.
        /// </summary>
        public new static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.User;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.User;
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // The load is refused, with a message, only when Bing Maps is deactivated in the
            // database settings and the client also has no personal key. Either an active Bing
            // Maps setting or a personal key lets the load continue.
            if (App.DbSettings.BingMapsDeactivated && string.IsNullOrEmpty(App.ClientDbSettings.BingMapsPersonalKey))
            {
                Msg.Show("Reisen", "Bing Maps Schlüssel fehlt", "Es wurde kein Bing Maps Schlüssel angegeben, dieser ist jedoch für die Planung einer Reise erforderlich.<br/><br/>Tragen Sie einen Schlüssel in den mandantenweiten Einstellungen ein und wiederholen Sie den Vorgang.");
                return false;
            }

            ViewModel.SetBusy("Reisen werden abgerufen...");
            // Items is emptied before the load runs, so LoadDataAsyncComplete only appends the new
            // results.
            ViewModel.Items.Clear();

            // The result decides whether the load goes ahead. CanLoadData returns true, so only
            // the Bing Maps check above can stop it.
            return ViewModel.CanLoadData(Argument);
        }

        protected override object? LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            // The view model runs the query on the page's db context and returns the trips without
            // touching Items; the page adds them later in LoadDataAsyncComplete.
            return ViewModel.LoadDataAsync(db, worker, Argument, Close);
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        /// <summary>
        /// Assumes LoadedData is the ReiseViewModel sequence built by the view model; nothing is
        /// added when the load failed or was cancelled, and a load error is shown.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception == null && !Canceled && LoadedData is IEnumerable<ReiseViewModel> loaded)
                loaded.ForEach(x => ViewModel.Items.Add(x));
            ViewModel.ClearBusy();
            // Busy is cleared for every outcome. A cancelled load without an exception adds
            // nothing and shows no message.
            if (Exception != null)
                Msg.Show("Reisen", "Fehler beim Laden", "Die Reisen konnten nicht geladen werden.", MsgButtons.OK, MsgIcons.stop, MsgResult.OK, Exception);
            return true;
        }

        /// <summary>
        /// Saves the pending changes of the shared context. When a save fails, the user picks an
        /// answer: Retry tries again, Ignore returns true without having saved, and Abort, which is
        /// also the dialog's default, returns false. With Cancel set, nothing is written and the
        /// method returns true.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            do
            {
                try
                {
                    if (!Cancel)
                    {
                        // Holding dbLock keeps this SaveChanges from overlapping other code that
                        // takes the same lock on the context.
                        using (dbLock.EnterScope())
                        {
                            db.SaveChanges();
                        }
                    }
                    ViewModel.ClearBusy();
                }
                catch (Exception ex)
                {
                    ViewModel.ClearBusy();
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Abort, ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Abort:
                            return false;
                    }
                    // Retry, or any answer other than Ignore or Abort, reaches continue and runs
                    // SaveChanges again. The break below leaves the loop only after a save without
                    // an exception.
                    continue;
                }
                break;
            } while (true);
            return true;
        }

        #endregion

    }
}
