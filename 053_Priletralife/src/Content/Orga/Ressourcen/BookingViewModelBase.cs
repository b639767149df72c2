/*
 * Lists, creates, duplicates, edits and deletes resource bookings for one context, with each
 * change saved through its own data context as soon as the dialog confirms it. ActionCommand sends
 * a string parameter to StartAdd, StartEdit or StartDelete, and these end in EditByDialog or
 * DeleteByDialog. Both of those write through UpdateAsync. After a successful save, a booking is
 * processed by ResourceManager, either awaited or in the background. Background processing is
 * followed by a refresh timer, and BackgroundRefreshTimerCount tracks how many timers are still
 * pending. Subclasses supply the source types, the dialog mode, the dialog preparation and the
 * source ids used by LoadData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.Services.RTFWriterService;
using Raldero.Enums;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Orga.Ressourcen.Managers;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Resources;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Orga.Ressourcen;

public abstract class BookingViewModelBase : ListDataItemsViewModel<AssignmentViewModel>
{
    internal readonly ResourceBookingPageViewModel Parent;

    public BookingViewModelBase(ResourceBookingPageViewModel parent)
    {
        this.Parent = parent;
        this.ActionCommand = new RelayCommand<string>(this.ActionCommandExecuted, this.ActionCommandCanExecute);
    }

    public abstract ResourceAssignmentSourceType[] SourceTypes { get; }

    public abstract ResourceAssignmentSourceType InitialSourceType { get; }

    public abstract ResourceAssignmentEditViewMode EditViewMode { get; }

    /// <summary>
    /// The dialog gets this button only for bookings that already have an Id. It is the default
    /// button and returns MessageResult.OK.
    /// </summary>
    private readonly UICommand OkDialogCommand = new()
    {
        Id = MessageResult.OK,
        Caption = Strings.ButtonTextSaveAndClose,
        IsCancel = false,
        IsDefault = true
    };

    private readonly UICommand CancelDialogCommand = new()
    {
        Id = MessageResult.Cancel,
        Caption = Strings.ButtonTextCancelAndDiscard,
        IsCancel = true,
        IsDefault = false
    };

    /// <summary>
    /// Counts refresh timers that have not yet reached a decided server state. Changing it also
    /// notifies BackgroundRefreshVisibility, so an indicator stays visible while the count is above
    /// zero.
    /// </summary>
    public int BackgroundRefreshTimerCount
    {
        get => this.GetValue<int>();
        set => this.SetValue(value, () => this.RaisePropertyChanged(nameof(this.BackgroundRefreshVisibility)));
    }

    public Visibility BackgroundRefreshVisibility => (this.BackgroundRefreshTimerCount > 0).ToVisibility();

    public RelayCommand<string> ActionCommand { get; }

    private void ActionCommandExecuted(string parameter)
    {
        // Unknown parameters throw here. ActionCommandCanExecute returns false for them, so a
        // bound control stays disabled instead of reaching this throw.
        switch (parameter)
        {
            case "ADD": this.StartAdd(); break;
            case "DUPLICATE": this.StartAdd(this.SelectedItem); break;
            case "EDIT": this.StartEdit(); break;
            case "DELETE": this.StartDelete(); break;
            default:
                throw new NotImplementedException($"Parameter {parameter} is not implemented!");
        }
    }

    private bool ActionCommandCanExecute(string parameter)
    {
        if (string.IsNullOrEmpty(parameter)) return false;

        return
            parameter switch
            {
                "ADD" => ResourceManager.Instance.CanCreateAssignment,
                "DUPLICATE" => ResourceManager.Instance.CanCreateAssignment && this.SelectedItem != null,
                "EDIT" => ResourceManager.Instance.CanEditAssignment && this.SelectedItem != null,
                "DELETE" => ResourceManager.Instance.CanDeleteAssignment && this.SelectedItems?.Any() == true,
                _ => false
            };
    }

    internal void StartAdd(AssignmentViewModel templateEntry = null, Action successCallback = null)
    {
        var hasTemplate = templateEntry != null;
        // A fresh booking starts with amount 1, undefined states, the subclass's InitialSourceType
        // and a server note. It has Id 0, which EditByDialog and UpdateAsync treat as "not yet
        // stored".
        var newEntry = new AssignmentViewModel(new RessourcenZuweisung()
        {
            Anzahl = 1,
            Status = (int)ResourceAssignmentState.Undefined,
            StatusZeit = DateTime.Now,
            QuelleArt = (int)this.InitialSourceType,
            ServerStatus = (int)ResourceServerState.Undefined,
            StatusState = (int)ResourceAssignmentState.Undefined,
            ServerHinweis = "Die Integrität dieser Buchung wurde noch nicht überprüft, dies passiert nach Abschluss der Buchung."
        });

        if (hasTemplate)
        {
            newEntry.Timespan = new(templateEntry.Timespan);
            newEntry.Amount = templateEntry.Amount;
            newEntry.SourceType = templateEntry.SourceType;
            newEntry.SourceId = templateEntry.SourceId;
            newEntry.ResourceId = templateEntry.ResourceId;
            newEntry.Notes = templateEntry.Notes;
            // A duplicate copies the time span, amount, source, resource and notes, and records
            // the template's Id as the previous assignment. Its state fields stay at their fresh
            // defaults.
            newEntry.Properties.PreviousAssignmentId = templateEntry.Id;
        }

        this.EditByDialog(newEntry, successCallback, hasTemplate);
    }

    private void StartEdit()
    {
        this.EditByDialog(this.SelectedItem);
    }

    private void StartDelete()
    {
        this.DeleteByDialog(this.SelectedItems.ToArray());
    }

    private async void DeleteByDialog(AssignmentViewModel[] itemsToDelete)
    {
        // Deletion is allowed only if every selected booking is cancelled on the server or
        // marked deleted. The whole selection is then sent on.
        var isDataDeletable = itemsToDelete.All(x => x.ServerState == ResourceServerState.Deleted || x.State == ResourceAssignmentState.Deleted);
        var count = itemsToDelete.Length;

        if (!isDataDeletable)
        {
            var msg = $"Die {(count > 1 ? count + " " : "")}ausgewählte{(count > 1 ? "n Buchungen können" : " Buchung kann")} nicht gelöscht werden.<br/><br/>Es dürfen nur stornierte oder fehlerhafte Buchungen gelöscht werden.<br/><br/>Ändern Sie ihre Auswahl oder stornieren Sie die entsprechende{(count > 1 ? "n Buchungen" : " Buchung")}.";
            Raldero.Components.Dialogs.Msg.Show("Ressourcen", "Vorgang nicht möglich", msg);
        }
        else
        {
            var question = $"Wollen Sie die {(count > 1 ? count + " " : "")}ausgewählte{(count > 1 ? "n Buchungen" : " Buchung")} wirklich löschen?";
            if (Raldero.Components.Dialogs.Msg.Show("Ressourcen", "Vorgehensweise bestätigen", question, Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Delete) == Raldero.Components.Dialogs.MsgResult.Yes)
            {
                this.SetBusy("Buchungen werden gelöscht...");
                await this.DeleteAsync(itemsToDelete);
                this.ClearBusy();
            }
        }
    }

    private async Task DeleteAsync(AssignmentViewModel[] itemsToDelete)
    { 
        foreach (var item in itemsToDelete)
        {
            // Each item is marked deleted and saved one by one. An item leaves Items only when its
            // save succeeds, so failed items stay visible.
            item.TechDaten.DeletedNow();
            if (await UpdateAsync(item))
            {
                this.Items.Remove(item);
            }
        }
    }

    private async void EditByDialog(AssignmentViewModel entry, Action successCallback = null, bool hasTemplate = false)
    {
        var dialog = Parent.GetDialogService("BookingEditDialog");

        var wasNewEntry = entry.Id == 0;
        // The edit view model receives StartAdd, which lets the dialog start further new bookings
        // itself.
        var editItem = new AssignmentEditViewModel(entry, this.StartAdd, this.EditViewMode, hasTemplate);

        this.PrepareEditViewModel(editItem, hasTemplate);

        bool isNewEntry;
        bool isSyncBooking;

        // The dialog is shown again whenever saving or synchronous processing fails, so the user
        // can correct the data. Every other outcome leaves the loop through the final break.
        while (true)
        {
            // This is re-evaluated on each pass, so a booking that has received an Id since it was
            // opened is shown with the edit title and with the OK button.
            isNewEntry = entry.Id == 0;
            string title = "Buchung " + (isNewEntry ? "hinzufügen" : "bearbeiten");
            var buttons = (isNewEntry) ? new[] { this.CancelDialogCommand } : new[] { this.OkDialogCommand, this.CancelDialogCommand };
            UICommand command = dialog.ShowDialog(buttons, title, editItem);

            // A null result from the dialog is handled like OK.
            switch (command == null ? MessageResult.OK : (MessageResult)command.Id)
            {
                case MessageResult.OK:
                    {
                        successCallback?.Invoke();

                        // remove time from bis date if timeUnit is Day
                        if (entry.Resource.Type.TimeUnit == ResourceTimeUnit.Day)
                        {
                            entry.Timespan.Bis = entry.Timespan.Bis?.Date;
                            entry.TimespanPlanned.Bis = entry.TimespanPlanned.Bis?.Date;
                        }

                        // update an datenbankt
                        if (await UpdateAsync(entry))
                        {
                            // In synchronous mode the booking is processed before the dialog
                            // closes, and a failure reopens it. Otherwise processing starts
                            // without being awaited, and the refresh timer follows the result.
                            isSyncBooking = App.ClientDbSettings.IsResourceBookingSync;
                            if (isSyncBooking)
                            {
                                this.SetBusy("Buchung wird durchgeführt...");
                                var ok = await ResourceManager.Instance.ProcessBookingAsync(entry.ResourceId, entry.Id, entry);
                                this.ClearBusy();

                                // repeat editing if we should restore data...
                                if (!ok) continue;
                            }
                            else
                            {
                                ResourceManager.Instance.StartProcessBookingAsync(entry.ResourceId, entry.Id);
                            }

                            // wenn es eine neue buchung ist, diese der einzelansicht hinzufügen
                            if (wasNewEntry)
                            {
                                // A new booking is added to the list only after it has been saved,
                                // and after processing has succeeded when it is synchronous.
                                this.Items.Add(entry);
                            }

                            if (!isSyncBooking)
                            {
                                this.StartBackgroundRefreshTimer(entry);
                            }

                            await entry.UpdateAssociatedDataAsync();
                        }
                        else
                        {
                            // repeat editing if we should restore data...
                            continue;
                        }

                        break;
                    }
                case MessageResult.Cancel:
                    {
                        // Abbrechen - prüfen, falls Neueintrag bereits gespeichert wurde, soll er wieder gelöscht werden...
                        if (wasNewEntry && !isNewEntry)
                        {
                            var result = Raldero.Components.Dialogs.Msg.Show("Ressourcen", "Buchung beibehalten?", "Diese Buchung wurde bereits gespeichert.<br/><br/>Wollen Sie die Buchung beibehalten?", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Question);
                            if (result == Raldero.Components.Dialogs.MsgResult.No)
                            {
                                await this.DeleteAsync([entry]);
                            }
                        }

                        // restore entitiy data
                        entry.RestoreOriginalValues();
                        break;
                    }
            }

            break;
        }
    }

    private void StartBackgroundRefreshTimer(AssignmentViewModel entry)
    {
        this.BackgroundRefreshTimerCount++;
        entry.IsBackgroundRefreshing = true;
        ResourceManager.Instance.StartRefreshTimer(entry, this.RefreshTimerCallback);
    }

    private void RefreshTimerCallback(AssignmentViewModel entry)
    {
        // The timer re-arms itself while the server state is still Undecided. Once any other state
        // arrives, it clears the entry's flag and lowers the shared count that
        // StartBackgroundRefreshTimer raised.
        if (entry.ServerState == ResourceServerState.Undecided)
        {
            ResourceManager.Instance.StartRefreshTimer(entry, this.RefreshTimerCallback);
        }
        else
        {
            entry.IsBackgroundRefreshing = false;
            this.BackgroundRefreshTimerCount--;
        }
    }

    private async Task<bool> UpdateAsync(AssignmentViewModel item)
    {
        // Decided once before the loop, so a retry after an error takes the same insert or update
        // path.
        var isNewItem = item.Id == 0;
        bool retry;

        await using (var ctx = ConnectionManager.NewDataContext())
        {
            do
            {
                try
                {
                    RessourcenZuweisung entity;

                    if (isNewItem)
                    {
                        // A new booking inserts its own OriginalItem. An existing one is reloaded
                        // by ID, and SingleAsync throws unless exactly one row matches, which
                        // leads to the generic error dialog below.
                        entity = item.OriginalItem;
                        ctx.RessourcenZuweisung.Add(entity);
                    }
                    else
                    {
                        entity = await ctx.RessourcenZuweisung.SingleAsync(b => b.ID == item.Id);
                    }

                    item.WriteValues(entity);

                    // When nothing changed, no save happens, but the method still returns true, so
                    // callers carry on as after a successful save.
                    if (item.HasChanges)
                    {
                        entity.TechDaten.ChangedNow();
                        await ctx.SaveChangesAsync();
                        Log.Info($"RessourcenZuweisung updated with Id {item.Id}");

                        // update original item
                        item.ReadValues(entity);
                        item.OriginalItem = entity;

                        await item.UpdateAssociatedDataAsync();

                        // reset change tracker
                        item.ResetChangeTracker();
                    }

                    return true;
                }
                catch (ValidationException ve)
                {
                    Raldero.Components.Dialogs.Msg.Show("Buchung bearbeiten", "Buchung konnte nicht durchgeführt werden", ve.Message, Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
                    // Validation errors are shown once and never retried, so the method returns
                    // false.
                    retry = false;
                }
                catch (Exception ex)
                {
                    Log.Info($"ResourceBookingViewModel-UpdateAsync-Exception: {ex.Message}");
                    // Choosing Retry runs the loop again in the same data context. Ignore or
                    // Cancel ends it, and the method returns false.
                    retry = Raldero.Components.Dialogs.Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.IgnoreCancelRetry, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Retry, ex) == Raldero.Components.Dialogs.MsgResult.Retry;
                }
            } while (retry);
        }

        return false;
    }

    public override async void LoadData(LoadEventMessage data)
    {
        this.SetBusy("Buchungen werden abgerufen...");
        
        var sourceIds = GetSourceIds();
        var data2 = await ResourceManager.Instance.LoadAssignmentsBySourceAsync(sourceIds);
        // The list is replaced rather than merged, and the first booking is selected, or none when
        // nothing was loaded.
        this.Items = new(data2);
        this.SelectedItem = this.Items.FirstOrDefault();

        this.ClearBusy();
    }

    public override bool LoadDataRequested(LoadEventMessage data) => true;

    /// <summary>
    /// Saving from outside is a no-op that reports success, because each booking is already written
    /// when its dialog is confirmed.
    /// </summary>
    public override bool SaveDataRequested(SaveEventMessage data) => true;

    public override bool SaveData(SaveEventMessage data) =>  true;

    internal abstract void PrepareEditViewModel(AssignmentEditViewModel item, bool hasTemplate);

    /// <summary>
    /// Each tuple pairs a source type with the ids whose bookings LoadData should fetch.
    /// </summary>
    internal abstract (ResourceAssignmentSourceType, int[])[] GetSourceIds();
}
