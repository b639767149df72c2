/*
 * Manages the resource bookings of one contract. LoadData reads the contract from the navigation
 * parameter and fills Data.Items, and it must run before adding, because new entries take
 * ContractId from it. The string-keyed ActionCommand sends ADD and EDIT to EditByDialog and DELETE
 * to DeleteByDialog. Every write goes through UpdateAsync, which saves one assignment and offers a
 * retry on failure. Background bookings start refresh timers, and BackgroundRefreshTimerCount
 * tracks how many are pending.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Orga.Ressourcen.Managers;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class ResourcesViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Set by LoadData. StartAdd stores it as QuelleID on new entries, so adding before a load
        /// would use 0.
        /// </summary>
        private int ContractId;

        /// <summary>
        /// Only offered for entries that already have an Id. New entries get just the cancel
        /// command.
        /// </summary>
        private readonly UICommand OkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
        private readonly UICommand CancelDialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

        public ResourcesViewModel()
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);

            Data = new ResourcesDataViewModel();
        }

        /// <summary>
        /// Counts refresh timers still pending, and BackgroundRefreshVisibility is re-raised when
        /// it changes. For example, two background bookings give 2 and Visible; once both callbacks
        /// decrement, it is 0 and the visibility flips.
        /// </summary>
        public int BackgroundRefreshTimerCount { get { return GetValue<int>(); } set { SetValue<int>(value, () => RaisePropertyChanged(nameof(BackgroundRefreshVisibility))); } }
        public Visibility BackgroundRefreshVisibility => (BackgroundRefreshTimerCount > 0).ToVisibility();

        public ResourcesDataViewModel Data { get { return GetValue<ResourcesDataViewModel>(); } private set { SetValue<ResourcesDataViewModel>(value); } }
        public RelayCommand<string> ActionCommand { get; }

        private void ActionCommandExecuted(string parameter)
        {
            switch (parameter)
            {
                case "ADD": StartAdd(); break;
                case "EDIT": StartEdit(); break;
                case "DELETE": StartDelete(); break;
                default: throw new NotImplementedException($"Parameter {parameter} is not implemented!");
            }
        }
        /// <summary>
        /// EDIT needs a single selected item, and DELETE needs at least one item in the
        /// multi-selection. A null SelectedItems disables DELETE through the ?? false fallback.
        /// </summary>
        private bool ActionCommandCanExecute(string parameter)
        {
            if (string.IsNullOrEmpty(parameter)) return false;
            return parameter switch
            {
                "ADD" => true,
                "EDIT" => Data.SelectedItem != null,
                "DELETE" => Data.SelectedItems?.Any() ?? false,
                _ => false,
            };
        }

        /// <summary>
        /// Also handed to AssignmentEditViewModel as its add callback. With a template, the new
        /// entry first gets the defaults and then takes the template's timespan, amount, source,
        /// resource and notes, so the template's source replaces the contract defaults.
        /// </summary>
        internal void StartAdd(AssignmentViewModel templateEntry = null, Action successCallback = null)
        {
            var isDuplication = templateEntry != null;
            // Defaults for a new booking are one unit and entry-list status stamped with the
            // current time. It is sourced from the current contract, has no server state yet, and
            // carries a notice that integrity is checked after booking.
            var entry = new AssignmentViewModel(new RessourcenZuweisung { Anzahl = 1, Status = (int)ResourceAssignmentState.EntryList, StatusZeit = DateTime.Now, QuelleID = ContractId, QuelleArt = (int)ResourceAssignmentSourceType.Contract, ServerStatus = (int)ResourceServerState.None, StatusState = (int)ResourceServerState.None, ServerHinweis = "Die Integrität dieser Buchung wurde noch nicht überprüft, dies passiert nach Abschluss der Buchung." });
            if (isDuplication)
            {
                // A new ZeitraumType is built from the template's value instead of assigning the
                // same reference.
                entry.Timespan = new ZeitraumType(templateEntry.Timespan);
                entry.Amount = templateEntry.Amount;
                entry.SourceType = templateEntry.SourceType;
                entry.SourceId = templateEntry.SourceId;
                entry.ResourceId = templateEntry.ResourceId;
                entry.Notes = templateEntry.Notes;
                // Links the duplicate to the assignment it came from.
                entry.Properties.PreviousAssignmentId = templateEntry.Id;
            }
            EditByDialog(entry, successCallback, isDuplication);
        }
        private void StartEdit()
        {
            EditByDialog(Data.SelectedItem);
        }
        private void StartDelete()
        {
            // ToArray fixes the set of items to delete before any are removed from Data.Items.
            DeleteByDialog(Data.SelectedItems.ToArray());
        }
        private async void DeleteByDialog(AssignmentViewModel[] itemsToDelete)
        {
            // The selection may be deleted only when every item is both cancelled and in server
            // error state.
            var permission = itemsToDelete.All(x => x.ServerState == ResourceServerState.Fehler && x.State == ResourceAssignmentState.Storno);

            var itemCount = itemsToDelete.Length;
            // Wording follows the count. One item gives "Buchung löschen"; three give "Buchungen
            // löschen", and the message names "3".
            var caption = $"Buchung{(itemCount > 1 ? "en" : "")} löschen";
            if (!permission)
            {
                var messageNoPermission = $"Die {(itemCount > 1 ? itemCount + " " : "")}ausgewählte{(itemCount > 1 ? "n Buchungen können" : " Buchung kann")} nicht gelöscht werden.<br/><br/>Es dürfen nur stornierte Buchungen gelöscht werden.<br/><br/>Ändern Sie ihre Auswahl oder stornieren Sie die entsprechende{(itemCount > 1 ? "n Buchungen" : " Buchung")}.";
                Msg.Show(caption, "Vorgang nicht möglich", messageNoPermission, MsgButtons.Ok, MsgIcons.Info);
            }
            else
            {
                var message = $"Wollen Sie die {(itemCount > 1 ? itemCount + " " : "")}ausgewählte{(itemCount > 1 ? "n Buchungen" : " Buchung")} wirklich löschen?";
                var result = Msg.Show(caption, caption, message, MsgButtons.YesNo, MsgIcons.Question);
                if (result == MsgResult.Yes)
                {
                    // The busy state covers all deletions and is cleared after DeleteAsync
                    // returns, including when some items failed.
                    SetBusy("Buchungen werden gelöscht...");
                    await DeleteAsync(itemsToDelete);
                    ClearBusy();
                }
            }
        }
        /// <summary>
        /// Deletion uses the same save path as edits: DeletedNow is called on TechDaten, and the
        /// item is saved through UpdateAsync. Only items whose save succeeds are removed from the
        /// list; failed ones stay visible.
        /// </summary>
        private async Task DeleteAsync(AssignmentViewModel[] itemsToDelete)
        {
            foreach (var item in itemsToDelete)
            {
                item.TechDaten.DeletedNow();

                var success = await UpdateAsync(item);
                if (success)
                {
                    Data.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// Loops until the user cancels, or until a save succeeds and, with synchronous booking,
        /// the booking succeeds too. A failed save or failed synchronous booking reopens the dialog
        /// with the same edit view model and entry.
        /// </summary>
        private async void EditByDialog(AssignmentViewModel entry, Action successCallback = null, bool isDuplication = false)
        {
            // Captured once before the loop. A pass can save the entry and assign an Id, and the
            // session still needs to know it started as new.
            var wasNewEntry = entry.Id == 0;
            var dialog = GetDialogService("AssignmentEditDialog");
            var editItem = new AssignmentEditViewModel(entry, StartAdd, ResourceAssignmentEditViewMode.ContractGrid, isDuplication);
            while (true)
            {
                // Recomputed on each pass. After a save assigned an Id, the title switches to
                // editing and the OK command appears.
                var isNewEntry = entry.Id == 0;
                var title = "Buchung " + (isNewEntry ? "hinzufügen" : "bearbeiten");
                var commands = isNewEntry ? new[] { CancelDialogCommand } : new[] { OkDialogCommand, CancelDialogCommand };
                var result = dialog.ShowDialog(commands, title, editItem);
                // A null dialog result is treated as OK.
                var resultId = result == null ? MessageResult.OK : (MessageResult)result.Id;
                if (resultId == MessageResult.OK)
                {
                    var success = await UpdateAsync(entry);
                    if (success)
                    {
                        // Runs after the save but before booking, so it has already run if a
                        // synchronous booking then fails and the dialog reopens.
                        successCallback?.Invoke();

                        // The client setting chooses between starting the booking without waiting
                        // and awaiting it under the busy state. Only the awaited path can reopen
                        // the dialog on failure.
                        var isSyncBooking = App.ClientDbSettings.IsResourceBookingSync;
                        if (!isSyncBooking)
                        {
                            ResourceManager.Instance.StartProcessBookingAsync(entry.ResourceId, entry.Id);
                        }
                        else
                        {
                            SetBusy("Buchung wird durchgeführt...");
                            var successSync = await ResourceManager.Instance.ProcessBookingAsync(entry.ResourceId, entry.Id, entry);
                            // The entry is already saved at this point, so the next pass shows it
                            // as existing, with OK available.
                            if (!successSync) { ClearBusy(); continue; }

                            ClearBusy();
                        }

                        // Uses the session flag, so an entry that was new when the dialog opened
                        // is added to the list once its booking succeeds.
                        if (wasNewEntry)
                        {
                            Data.Items.Add(entry);
                        }

                        // Refresh timers are started only for background bookings of entries not
                        // in Storno state.
                        if (!isSyncBooking && entry.State != ResourceAssignmentState.Storno)
                        {
                            StartBackgroundRefreshTimer(entry);
                        }
                    }
                    else
                    {
                        // UpdateAsync already offered a retry. False means the user declined, and
                        // the dialog is shown again.
                        continue;
                    }
                }
                else if (resultId == MessageResult.Cancel)
                {
                    // An earlier pass saved this new entry, so the saved booking exists, and the
                    // user chooses whether to keep it or delete it through DeleteAsync.
                    if (wasNewEntry && !isNewEntry)
                    {
                        var resultAnswer = Msg.Show("Ressourcen", "Buchung beibehalten?", "Diese Buchung wurde bereits gespeichert.<br/><br/>Wollen Sie die Buchung beibehalten?", MsgButtons.YesNo, MsgIcons.Question);
                        if (resultAnswer == MsgResult.No)
                        {
                            await DeleteAsync(new[] { entry });
                        }
                    }

                    // Runs on every cancel, whether the entry was kept, deleted or never saved.
                    entry.RestoreOriginalValues();
                }
                // Ends the loop after a successful pass or a cancel.
                break;
            }
        }

        /// <summary>
        /// The count is raised before the timer starts. RefreshTimerCallback lowers it once the
        /// entry leaves the Neu server state.
        /// </summary>
        private void StartBackgroundRefreshTimer(AssignmentViewModel entry)
        {
            BackgroundRefreshTimerCount++;
            ResourceManager.Instance.StartRefreshTimer(entry, RefreshTimerCallback);
        }
        private void RefreshTimerCallback(AssignmentViewModel entry)
        {
            // While the server state is still Neu, the same entry is rescheduled with this
            // callback, so the count stays raised across restarts.
            if (entry.ServerState == ResourceServerState.Neu)
            {
                // restart...
                ResourceManager.Instance.StartRefreshTimer(entry, RefreshTimerCallback);
            }
            else
            {
                BackgroundRefreshTimerCount--;
            }
        }

        /// <summary>
        /// Returns true when the item was saved or had nothing to save. Returns false when saving
        /// failed and the user declined to retry. All retries share one data context.
        /// </summary>
        private async Task<bool> UpdateAsync(AssignmentViewModel item)
        {
            var isNewEntry = item.Id == 0;
            await using (var context = ConnectionManager.NewDataContext())
            {
                RessourcenZuweisung entity = null;
                bool retry;
                do
                {
                    try
                    {
                        if (isNewEntry)
                        {
                            // New entries persist their OriginalItem entity directly. Existing
                            // ones are reloaded by ID, and SingleAsync throws when none or several
                            // match, which leads to the retry prompt.
                            entity = item.OriginalItem;
                            context.RessourcenZuweisung.Add(entity);
                        }
                        else
                        {
                            entity = await context.RessourcenZuweisung.SingleAsync(b => b.ID == item.Id);
                        }
                        // Values are written before HasChanges is checked. An unchanged item
                        // returns true without saving or calling ChangedNow.
                        item.WriteValues(entity);

                        if (!item.HasChanges)
                            return true;

                        entity.TechDaten.ChangedNow();
                        await context.SaveChangesAsync();
                        Log.Info($"RessourcenZuweisung updated with Id {item.Id}");

                        // After saving, the view model re-reads the stored entity, which now
                        // carries its Id, and adopts it as OriginalItem. Associated data is then
                        // updated and the change tracker reset.
                        item.ReadValues(entity);
                        item.OriginalItem = entity;

                        await item.UpdateAssociatedDataAsync();
                        item.ResetChangeTracker();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Log.Info("ResourcesViewModel-UpdateAsync-Exception: " + ex.Message);
                        // Only Retry repeats the lookup, write and save; Ignore and Cancel both
                        // end in false.
                        retry = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry;
                    }
                }
                while (retry);
                return false;
            }
        }

        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Buchungen werden abgerufen...");

            // The cast throws if the navigation parameter is any other type.
            var currentPage = (AuftraegeBearbeitenPageViewModel)NavigationParameter;

            ContractId = currentPage.ActAuftrag.ID;

            // Queries one source, the contract type paired with this contract's Id. The result
            // replaces Data.Items with a new collection instead of merging into it.
            var entries = await ResourceManager.Instance.LoadAssignmentsBySourceAsync(new[] { (ResourceAssignmentSourceType.Contract, new[] { ContractId }) });
            Data.Items = new ObservableCollection<AssignmentViewModel>(entries);

            ClearBusy();
        }


        /// <summary>
        /// These hooks always report success. Persisting happens per entry in UpdateAsync, so
        /// SaveData has nothing left to save.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data) => true;
        public override bool SaveDataRequested(SaveEventMessage data) => true;
        public override bool SaveData(SaveEventMessage data) => true;
    }
}
