/*
 * View model behind a bank-connection list editor. It works on the control's collection of bank
 * connection items and exposes add, edit and delete commands, each built with CallPermissionCheck,
 * which hands the action to the control's permission check. Add and edit show the control's edit
 * dialog with save and cancel buttons, then pass the item to a rule that adjusts its primary flag.
 * That rule forces the item to primary when no entry is primary, and asks the user when a second
 * primary would appear. Delete never removes the last entry or a primary one, and it records
 * removed nonzero Ids on the control.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using DevExpress.Mvvm;

using Priletra.life.Content.SdKontakt.Models;
using Priletra.life.Content.Views.Components;
using Priletra.life.Resources;

using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;

namespace Priletra.life.Content.ViewModels.Components;

public class BankverbindungenEditViewModel : Raldero.Components.UI.ViewModelBase
{
    /// <summary>
    /// The control supplies the edit dialog, the permission check and the list of deleted Ids.
    /// </summary>
    private readonly BankverbindungenEdit Parent;
    public BankverbindungenEditViewModel(BankverbindungenEdit control)
    {
        Parent = control;
        // The collection is read from the control once, at construction.
        Bankverbindungen = control.Bankverbindungen;
        // CallPermissionCheck is passed to every command together with its execute handler.
        AddCommand = new CallbackRelayCommand<BankverbindungViewModel>(CallPermissionCheck, AddItemExecuted);
        EditCommand = new CallbackRelayCommand<BankverbindungViewModel>(CallPermissionCheck, EditItemExecuted);
        DeleteCommand = new CallbackRelayCommand<BankverbindungViewModel>(CallPermissionCheck,
            DeleteItemExecuted);
    }

    public ObservableCollection<BankverbindungViewModel> Bankverbindungen
    {
        get { return GetValue<ObservableCollection<BankverbindungViewModel>>();}
        set { SetValue(value);}
    }

    public RelayCommand<BankverbindungViewModel> AddCommand
    {
        get { return GetValue<RelayCommand<BankverbindungViewModel>>();}
        set { SetValue(value);}
    }

    public RelayCommand<BankverbindungViewModel> EditCommand
    {
        get { return GetValue<RelayCommand<BankverbindungViewModel>>();}
        set { SetValue(value);}
    }

    public RelayCommand<BankverbindungViewModel> DeleteCommand
    {
        get { return GetValue<RelayCommand<BankverbindungViewModel>>();}
        set { SetValue(value);}
    }

    /// <summary>
    /// Shared by the add and edit dialogs. The result Id is cast to MessageResult, so OK saves and
    /// any other result discards.
    /// </summary>
    private readonly UICommand[] DialogCommands = new[]
   {
       new UICommand{ Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true },
       new UICommand{ Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false },
   };

    void AddItemExecuted(BankverbindungViewModel selectedItem)
    {
        var newItem = new BankverbindungViewModel();
        // The new entry becomes primary only when no existing entry carries the primary flag;
        // otherwise it starts as Abbuchung.
        if (!Bankverbindungen.Any(b => b.NutzungsartID.HasValue && b.NutzungsartID.Value.HasFlag(BankverbindungNutzungsart.Primär)))
            newItem.NutzungsartID = BankverbindungNutzungsart.Primär;
        else
            newItem.NutzungsartID = BankverbindungNutzungsart.Abbuchung;
        var res = Parent.EditBankverbindungDialog.ShowDialog(DialogCommands, "Neue Bankverbindung hinzufügen", newItem);
        // On cancel, newItem is dropped and the list stays unchanged.
        if ((MessageResult)res.Id != MessageResult.OK) return;
        // This runs before the insert, so the item is not yet in the list and the uniqueness check
        // treats it as new.
        EnsureUniquePrimaryBankverbindung(newItem);
        // With the selected item at index 2, the new entry goes to index 3, just after it. With no
        // selection, or a selection not in the list (IndexOf gives -1), it goes to index 0.
        var idx = selectedItem is null ? 0 : Bankverbindungen.IndexOf(selectedItem) + 1;
        Bankverbindungen.Insert(idx, newItem);
    }

    void EditItemExecuted(BankverbindungViewModel item)
    {
        var res = Parent.EditBankverbindungDialog.ShowDialog(DialogCommands, "Bankverbindung bearbeiten", item);
        // On cancel the values are restored, but the primary check below still runs on the
        // restored item.
        if ((MessageResult)res.Id != MessageResult.OK) 
            item.RestoreOriginalValues();
        EnsureUniquePrimaryBankverbindung(item);
    }

    private void EnsureUniquePrimaryBankverbindung( BankverbindungViewModel item)
    {
        // An edited item is already in the list, so when it is primary it counts itself. That is
        // why the limit below is 1 for existing items and 0 for new ones.
        var isNewItem = !Bankverbindungen.Contains(item);
        var isPrimary = item.NutzungsartID != null && item.NutzungsartID.Value.HasFlag(BankverbindungNutzungsart.Primär);
        // The query is lazy, so each Any, Count and foreach re-reads the current flags.
        var primaryBankverbindungen = Bankverbindungen.Where(b => b.NutzungsartID != null && b.NutzungsartID.Value.HasFlag(BankverbindungNutzungsart.Primär));
        if (!isPrimary && !primaryBankverbindungen.Any())
        {
            Msg.Show("Bankverbindungen", "Fehlende primäre Bankverbindung",
                $"Es muss eine primäre Bankverbindung geben. Diese Bankverbindung wird deshalb zur primären Bankverbindung. Sie können die primäre Bankverbindung später ändern.",
                MsgButtons.OK, MsgIcons.Exclamation);
            // OR-ing keeps any usage flags already set; a null NutzungsartID is treated as
            // having no flags.
            item.NutzungsartID = (item.NutzungsartID ?? default(BankverbindungNutzungsart)) | BankverbindungNutzungsart.Primär;
        }
        else if (isPrimary && primaryBankverbindungen.Count() > (isNewItem ? 0 : 1))
        {
            // Example: a new primary item when one primary already exists gives a count of 1 > 0.
            // An edited primary item with one other primary gives 2 > 1. Either way the user is
            // asked.
            var res = Msg.Show("Bankverbindungen", "Mehrfache primäre Bankverbindung",
                $"Sie haben angegeben, dass diese Bankverbindung als die Primäre behandelt werden soll. Es ist jedoch bereits eine andere Bankverbindung als die Primäre definiert."+
                "<br><br>Soll die Ausprägung \"primär\" neu gesetzt werden?"+
                "<br><br>Andernfalls wird die Ausprägung \"primär\" aus dieser Bankverbindung entfernt.",
                MsgButtons.YesNo,
                MsgIcons.Exclamation);
            if (res == MsgResult.Yes)
            {
                // For an edited item the item is itself in this set and loses its flag here, so
                // the next statement sets it again afterwards.
                foreach (var other in primaryBankverbindungen)
                {
                    other.NutzungsartID = other.NutzungsartID & ~BankverbindungNutzungsart.Primär;
                }
                item.NutzungsartID = item.NutzungsartID | BankverbindungNutzungsart.Primär;
            }
            else
            {
                // Answering No keeps the existing primary and strips the flag from this item only.
                item.NutzungsartID = item.NutzungsartID & ~BankverbindungNutzungsart.Primär;
            }
        }
    }

    void DeleteItemExecuted(BankverbindungViewModel item)
    {
        var isPrimary = item.NutzungsartID is not null && ((BankverbindungNutzungsart)item.NutzungsartID).HasFlag(BankverbindungNutzungsart.Primär);
        // The only remaining entry is never removed, even when it is primary. After confirmation
        // only its bank data is cleared.
        if (Bankverbindungen.Count() == 1)
        {
            if (Msg.Show("Bankverbindungen", "Löschen nicht möglich", "Dies ist die einzige Bankverbindung, und kann nicht gelöscht werden. Es werden lediglich die Daten aus der Bankverbindung entfernt.", MsgButtons.OKCancel, MsgIcons.Exclamation) == MsgResult.Cancel) return;
            item.ClearVerbindungsdaten();
            return;
        }
        else if (isPrimary)
        {
            // This check runs only when more than one entry exists.
            Msg.Show("Bankverbindungen", "Löschen nicht möglich", "Die primäre Bankverbindung kann nicht gelöscht werden.<br/><br/>Legen Sie zuerst eine andere Bankverbindung als primär fest. ", MsgButtons.OK, MsgIcons.Exclamation);
            return;
        }
        else if (item.Id == 0)
        {
            // An entry with Id 0 is removed at once, with no prompt, and is not added to
            // DeletedIds.
            Bankverbindungen.Remove(item);
            return;
        }
        else if (Msg.Show("Bankverbindungen", "Bankverbindung löschen", "Möchten Sie die ausgewählte Bankverbindung (" + item.DisplayNumber + ") wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question) != MsgResult.Yes)
            return;
        Bankverbindungen.Remove(item);
        // Only entries with a nonzero Id, confirmed with Yes, reach this step.
        Parent.DeletedIds.Add(item.Id);
    }

    private void CallPermissionCheck(Action continueExec)
    {
        Parent.CheckPermission(continueExec);
    }

    protected override bool ChangeTrackingEnabled { get { return false; } }
}
