/*
 * View model for one module (Baustein) of a curriculum and the list of its sections (Abschnitte).
 * Sections are added, edited and soft-deleted through ActionCommand, which routes to a modal edit
 * dialog or a delete confirmation. Each database write opens its own data context from
 * ConnectionManager. The module itself is saved through SaveData or Save. Loading fills
 * Data.Abschnitte from the database and, when the parent page has an active report book, attaches
 * the matching report-book texts to each section.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using DevExpress.Mvvm;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Priletra.life.Content.Doku.Bausteine.Views;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Messaging;
using Raldero.Infrastructure.PermissionSystem;
using Raldero.Types.Enums;
using Priletra.life.Shared;

namespace Priletra.life.Content.Doku.Bausteine.ViewModels;

/// <summary>Viewmodel für ein Modul eines Lehrplans.</summary>
public class BausteinViewModel : NavigationAwareDataViewModelBase, ISupportParentViewModel
{
    /// <summary>
    /// Initializes a new instance of the <see cref="BausteinViewModel"/> class.
    /// </summary>
    public BausteinViewModel()
    {
        // Both fields are set here so that the constructors below only need to supply Data;
        // ActionCommandCanExecute reads SelectedAbschnitte and relies on it being non-null.
        SelectedAbschnitte = new();
        ActionCommand = new(ActionCommandExecuted, ActionCommandCanExecute);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BausteinViewModel"/> class.
    /// </summary>
    /// <param name="DbItem">The db item to read from.</param>
    public BausteinViewModel(BausteineTn DbItem)
        : this()
    {
        // Wraps the database entity; this view model never touches BausteineTn directly outside
        // SaveData.
        Data = new BausteinDataViewModel(DbItem);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BausteinViewModel"/> class.
    /// </summary>
    /// <param name="data">The data to set.</param>
    public BausteinViewModel(BausteinDataViewModel data)
        : this()
    {
        Data = data;
    }

    /// <summary>Gets or sets the parent view model.</summary>
    public object ParentViewModel { get; set; }

    /// <summary>Provide some texts.</summary>
    /// <returns>A <see cref="string"/> that represents the current object.</returns>
    public override string ToString()
    {
        // Null-safe so that debugger display and logging work before Data is set, for example "Id
        // 5: 2 - Einführung".
        return $"Id {Data?.ID}: {Data?.Reihenfolge} - {Data?.Bezeichnung}";
    }


    /// <summary>Gets the data.</summary>
    public BausteinDataViewModel Data { get; }


    /// <summary>Gets or sets the selected abschnitt.</summary>
    public AbschnittViewModel SelectedAbschnitt
    {
        get => GetValue<AbschnittViewModel>();
        set => SetValue(value);
    }

    /// <summary>Gets or sets the selected abschnitte.</summary>
    public List<AbschnittViewModel> SelectedAbschnitte
    {
        get => GetValue<List<AbschnittViewModel>>();
        set => SetValue(value);
    }

    /// <summary>Gets the command to add, edit or delete an abschnitt.</summary>
    public RelayCommand<string> ActionCommand { get; }

    /// <summary>
    /// ADD depends only on the rights manager, while EDIT and DELETE also require at least one
    /// selected section; any other parameter disables the command.
    /// </summary>
    private bool ActionCommandCanExecute(string parameter)
    {
        switch (parameter)
        {
            case "ADD":
                return MainModule.GetRightsManager().AllowCommand(typeof(BausteinePage), BausteinePage.AddCommand.Name);

            case "EDIT":
                var allowEdit = MainModule.GetRightsManager().AllowCommand(typeof(BausteinePage), BausteinePage.EditCommand.Name);
                return allowEdit && SelectedAbschnitte.Any();

            case "DELETE":
                var allowDel = MainModule.GetRightsManager().AllowCommand(typeof(BausteinePage), BausteinePage.DelCommand.Name);
                return allowDel && SelectedAbschnitte.Any();

            default: return false;
        }
    }

    /// <summary>
    /// Unknown parameters fall through without effect, matching the false returned by
    /// ActionCommandCanExecute.
    /// </summary>
    private void ActionCommandExecuted(string parameter)
    {
        switch (parameter)
        {
            case "ADD":
                StartAddAbschnitt();
                break;
            case "EDIT":
                StartEditAbschnitt();
                break;
            case "DELETE":
                DeleteAbschnitteByDialog();
                break;
        }
    }

    /// <summary>Starts adding an abschnitt.</summary>
    /// <param name="template">If provided, initialize with template values.</param>
    internal void StartAddAbschnitt(AbschnittViewModel? template = null)
    {
        // The new sort position is one past the current maximum. With sections at 1, 2 and 3 it
        // becomes 4, and with no sections or a maximum of 0 or less it stays 1.
        var newReihenfolge = 1;
        var maxReihenfolge = Data.Abschnitte.Any() ? Data.Abschnitte.Max(x => x.Reihenfolge) : 0;
        if (maxReihenfolge >= newReihenfolge)
        {
            newReihenfolge += maxReihenfolge;
        }

        // The entity is created with the parent ID already set; it stays 0 while the module itself
        // is unsaved and is filled in by EditAbschnittByDialog after saving.
        var item = new AbschnittViewModel(
            new BausteineTnAbschnitte()
            {
                Reihenfolge = newReihenfolge,
                BausteinTnID = Data.ID
            });
        // A template copies content fields only; the sort position stays the computed one and the
        // status is always reset to offen.
        if (template is not null)
        {
            item.Abschnitt = template.Abschnitt;
            item.Abschnittsname = template.Abschnittsname;
            item.BezugARP = template.BezugARP;
            item.BezugRLP = template.BezugRLP;
            // A new RelativerZeitraumType is built from the template's value rather than assigning
            // the template's instance.
            item.RelativerZeitraum = new RelativerZeitraumType(template.RelativerZeitraum);
            item.Kategorie = template.Kategorie;
            item.KompetenzID = template.KompetenzID;
            item.LehrplanabschnittID = template.LehrplanabschnittID;
            item.Methode = template.Methode;
            item.Status = LehrplanAbschnittStatus.offen;
            item.Thema = template.Thema;
        }
        EditAbschnitt(item);
    }

    /// <summary>Starts editing the selected abschnitt.</summary>
    internal void StartEditAbschnitt()
    {
        EditAbschnitt(SelectedAbschnitt);
    }

    /// <summary>
    /// Checks parameters and calls <i>EditAbschnittByDialog</i>.
    /// </summary>
    private void EditAbschnitt(AbschnittViewModel item)
    {
        EditAbschnittByDialog(item);
    }

    /// <summary>
    /// The dialog is shown in a loop. Cancel restores the item's original values and any result
    /// other than OK just returns. OK returns only after a successful save; if saving fails, the
    /// same edit model is shown again with the user's input kept.
    /// </summary>
    internal async void EditAbschnittByDialog(AbschnittViewModel item)
    {
        // An Id of 0 marks a section that is not yet in the database; it only chooses the dialog
        // title here, while UpdateAbschnittAsync makes the same check to choose insert or update.
        var newItem = item.Id == 0;
        var ParentIsNewEntry = Data.ID == 0;
        var dialog = GetDialogService("AbschnittEditDialog");
        var dialogTitle = "Abschnitt " + (newItem ? "hinzufügen" : "bearbeiten");
        // The category choices are the distinct, trimmed, non-empty categories of the existing
        // sections, sorted alphabetically.
        var editItem = new AbschnittEditViewModel(item)
        {
            Categories = Data.Abschnitte
                .Select(x => x.Kategorie?.Trim())
                .Where(x => !string.IsNullOrEmpty(x))
                .Distinct()
                .OrderBy(x => x)
                .ToArray()
        };
        while (true)
        {
            MessageResult result = (MessageResult)dialog.ShowDialog(
                dialogCommands: new[] { OkDialogCommand, CancelDialogCommand },
                title: dialogTitle,
                viewModel: editItem).Id;

            switch (result)
            {
                case MessageResult.Cancel:
                    item.RestoreOriginalValues();
                    return;
                case MessageResult.OK:
                {
                    // A section needs a saved parent, so an unsaved module is stored first and its
                    // new ID is copied into the section before the section is written.
                    if (ParentIsNewEntry)
                    {
                        Save();
                        editItem.Data.BausteinTnID = Data.ID;
                    }

                    if (await UpdateAbschnittAsync(editItem.Data))
                    {
                        // Edited sections are already in the list; only newly created ones are
                        // appended.
                        if (!Data.Abschnitte.Contains(editItem.Data))
                        {
                            Data.Abschnitte.Add(editItem.Data);
                        }
                        return;
                    }
                    break;
                }
                default:
                    return;
            }
        }
    }

    /// <summary>
    /// The Id is cast back to MessageResult in EditAbschnittByDialog, so OK here is what triggers
    /// the save branch.
    /// </summary>
    private static readonly UICommand OkDialogCommand = new()
    {
        Id = MessageResult.OK,
        Caption = Priletra.life.Resources.Strings.ButtonTextSaveAndClose,
        IsCancel = false,
        IsDefault = true
    };

    /// <summary>
    /// Cancelling leads to RestoreOriginalValues on the edited item.
    /// </summary>
    private static readonly UICommand CancelDialogCommand = new()
    {
        Id = MessageResult.Cancel,
        Caption = Priletra.life.Resources.Strings.ButtonTextCancelAndDiscard,
        IsCancel = true,
        IsDefault = false
    };

    /// <summary>
    /// Returns true after a successful write and also when there were no changes to save. It
    /// returns false only when the user declines to retry after an error. Retries reuse the same
    /// data context.
    /// </summary>
    private async Task<bool> UpdateAbschnittAsync(AbschnittViewModel item)
    {
        var result = false;
        var ready = false;
        var newItem = item.Id == 0;
        await using var db = ConnectionManager.NewDataContext();
        while (!ready)
        {
            try
            {
                BausteineTnAbschnitte dbItem;
                if (newItem)
                {
                    // For a new section the view model's own entity instance is added, so the ID
                    // generated by the database ends up on that same object.
                    dbItem = item.OriginalItem;
                    db.BausteineTnAbschnitte.Add(dbItem);
                }
                else
                {
                    // SingleAsync throws if the row no longer exists, which lands in the error
                    // dialog below.
                    dbItem = await db.BausteineTnAbschnitte.SingleAsync(b => b.ID == item.Id);
                }

                item.WriteValues(dbItem);
                // Without changes the database is not touched, but the call still counts as
                // successful.
                if (item.HasChanges)
                {
                    dbItem.TechDaten.ChangedNow();
                    await db.SaveChangesAsync();
                    Log.Info($"Abschnitt updated with Id {item.Id}");
                    // After saving, the view model is re-read from the stored entity and its
                    // change tracker cleared, so a second call with unchanged values writes
                    // nothing.
                    item.OriginalItem = dbItem;
                    item.ReadValues(dbItem);
                    item.ResetChangeTracker();
                }

                ready = true;
                result = true;
            }
            catch (Exception ex)
            {
                Log.Info($"BausteinViewModel-UpdateAbschnittAsync-Exception: {ex.Message}");
                // Retry keeps the loop running; Cancel, Copy or any other answer ends it with
                // result false.
                ready = Msg.Show(
                    "Vorgang bearbeiten",
                    "Fehler beim Speichern",
                    "Es trat ein Fehler beim Speichern auf.<br />" +
                                "Die Fehleranalyse hilft evtl. bei der Ursachenfindung. " +
                                "Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                    MsgButtons.Retry | MsgButtons.Cancel | MsgButtons.Copy,
                    MsgIcons.Error,
                    MsgResult.Retry,
                    ex) != MsgResult.Retry;
            }
        }
        return result;
    }

    /// <summary>
    /// Deletion is soft. Each selected section is flagged as deleted with date and user acronym and
    /// written through UpdateAbschnittAsync, then removed from the in-memory list.
    /// </summary>
    internal async void DeleteAbschnitteByDialog()
    {
        await using var db = ConnectionManager.NewDataContext();
        // The selection is copied first because removing items from Data.Abschnitte below may
        // change SelectedAbschnitte.
        var dataItems = SelectedAbschnitte.ToArray();
        var dataItemIds = dataItems.Select(x => x.Id).ToArray();
        var count = dataItems.Count();

        var single = count == 1;
        var title = count == 1
            ? "Abschnitt löschen" : "Abschnitte löschen";
        // The single-item text uses SelectedAbschnitt, while the count comes from
        // SelectedAbschnitte.
        var message = single
            ? $"den Abschnitt '{SelectedAbschnitt.Abschnittsname}'" : $"{count} ausgewählten Abschnitte";
        if (Msg.Show(title, title, $"Wollen Sie {message} wirklich löschen?",
                MsgButtons.OK | MsgButtons.Cancel, MsgIcons.Confirm, MsgResult.Cancel) == MsgResult.OK)
        {
            foreach (var dataItem in dataItems)
            {
                var techData = dataItem.TechDaten;
                techData.Geloescht = true;
                techData.GeloeschtDatum = DateTime.Now;
                techData.GeloeschtUser = MainModule.ActUser.Acronym;

                await UpdateAbschnittAsync(dataItem);
            }

            Log.Info($"BausteineTnAbschnitte deleted: Ids {string.Join(", ", dataItemIds)}");

            // Items are removed from the list whatever UpdateAbschnittAsync returned for them.
            foreach (var dataItem in dataItems)
            {
                Data.Abschnitte.Remove(dataItem);
            }

            // Selection moves to the first remaining section, or to null when none are left.
            SelectedAbschnitt = Data.Abschnitte.FirstOrDefault();
        }
    }

    public override async void LoadData(LoadEventMessage data)
    {
        SetBusy("Abschnitte werden abgerufen...");

        // The loaded sections replace the whole list, so unsaved in-memory sections are discarded.
        var loadedAbschnitte = await LoadDataAsync(); // get fresh db data for current object

        Data.Abschnitte = new(loadedAbschnitte.Select(x => new AbschnittViewModel(x)));

        // Report-book texts are attached only when the parent is a BausteinePageViewModel with an
        // active report book; otherwise Berichtshefteinträge keeps its existing value.
        var aktivesBerichtsheft = (ParentViewModel as BausteinePageViewModel)?.AktivesBerichtsheft;
        if (aktivesBerichtsheft is not null)
        {
            foreach (var item in Data.Abschnitte)
            {
                // Report-book texts are linked through IndividufenveRixbschnittID; sections without
                // a match get an empty array.
                var bhe = aktivesBerichtsheft.Einträge
                    .SelectMany(x => x.Texte)
                    .Where(x => x.IndividufenveRixbschnittID is not null
                                && x.IndividufenveRixbschnittID == item.Id)
                    .Select(x => new Priletra.note.common.BerichtshefteintragViewModel(x))
                    .ToArray();
                item.Berichtshefteinträge = bhe;
            }
        }
        ClearBusy();
    }

    /// <summary>
    /// Returns only sections of this module that are not soft-deleted, ordered by Reihenfolge with
    /// ID as a tie-breaker. It loads them without change tracking because they are only copied into
    /// view models.
    /// </summary>
    private async Task<BausteineTnAbschnitte[]> LoadDataAsync()
    {
        await using var db = ConnectionManager.NewDataContext();
        return await db.BausteineTnAbschnitte
            .AsNoTracking()
            .Where(a => a.BausteinTnID == Data.ID && a.TechDaten.Geloescht == false)
            .OrderBy(a => a.Reihenfolge).ThenBy(a => a.ID)
            .ToArrayAsync();
    }

    /// <inheritdoc />
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        // A module that was never saved has no sections in the database, so loading is skipped.
        return Data.ID != 0;
    }

    /// <inheritdoc />
    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return Data.HasChanges;
    }

    /// <inheritdoc />
    public override bool SaveData(SaveEventMessage data)
    {
        // The existing module is loaded together with its non-deleted sections. A new module
        // starts as an empty entity that is only added to the context if there are changes.
        using var db = ConnectionManager.NewDataContext();

        var newItem = Data.ID == 0;
        var dbItem = newItem
            ? new()
            : db.BausteineTn
                .Include(x => x.Abschnitte.Where(y => !y.TechDaten.Geloescht))
                .Single(x => x.ID == Data.ID);
        // When a curriculum is referenced, it is loaded into the same context before WriteValues
        // runs; Single throws if no matching row exists.
        if (!newItem && dbItem.LehrplanID is not null)
        {
            _ = db.Lehrpläne
                .Single(x => x.ID == dbItem.LehrplanID);
        }

        Data.WriteValues(dbItem);

        try
        {
            if (Data.HasChanges)
            {
                if (newItem)
                {
                    db.BausteineTn.Add(dbItem);
                }
                else
                {
                    // Only existing rows get their change timestamp here; new rows are added as
                    // they are.
                    dbItem.TechDaten.ChangedNow();
                }

                db.SaveChanges();
                Data.OriginalItem = dbItem;
                Data.ReadValues(dbItem);
                Data.ResetChangeTracker();
            }
        }
        catch (RetryLimitExceededException exrl)
        {
            if (exrl.InnerException != null)
            {
                throw exrl.InnerException;
            }
            throw;
        }
        catch
        {
            throw;
        }

        return true;
    }

    /// <summary>Direkter speichern OHNE Prüfung und Konsistenzabfragen.</summary>
    public bool Save()
    {
        var message = new SaveEventMessage(this, SaveReasons.Default);

        // Short-circuits: with no pending changes nothing is written and the result is true.
        // Otherwise the result is SaveData's return value, and its exceptions reach the caller.
        var result = !SaveDataRequested(message)
                     || SaveData(message);
        return result;
    }
}
