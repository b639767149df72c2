/*
 * Manages the list of report-card subjects: it loads the ones not flagged as deleted, sorted by
 * Bezeichnung, and lets the user add, edit, delete and merge them through one string-parameterised
 * ActionCommand that both the context menu and the action menu use. Each action first passes
 * PermissionManager.ProtectView with write access, which then runs the matching Start method. Add
 * and edit go through a dialog loop that ends in UpdateItemAsync, and deletes reach the database
 * through the same method. Merging first moves report and template entries to the primary subject,
 * each step in its own data context, and then deletes the secondary subjects.
 */
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers.Permissions;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using Microsoft.EntityFrameworkCore;
using System;
using Raldero.Components.UI;
using System.Collections.Generic;
using Priletra.life.Types;

namespace Priletra.life.Options
{
    class ZeugnisConfigFaecherViewModel :
        ListDataItemsViewModel<ZeugnisConfigFachViewModel>,
        ISupportsActionMenu
    {
        /// <summary>
        /// Permission identifier passed to PermissionManager.ProtectView for all four actions; it
        /// is public, so code outside this class can use it.
        /// </summary>
        public const string ViewPermissionId = "80ED2105-3445-41BC-8048-1B9F47709046";
        /// <summary>
        /// Command parameters that the menu items pass to ActionCommand; both CanExecute and
        /// Execute switch on these exact strings, so a new action needs a case in both.
        /// </summary>
        const string AddParameter = "ADD";
        const string EditParameter = "EDIT";
        const string DeleteParameter = "DELETE";
        const string JoinParameter = "JOIN";


        const string MsgTitle = "Unterrichtsfächer";

        public ZeugnisConfigFaecherViewModel()
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }

        public RelayCommand<string> ActionCommand { get; }

        /// <summary>
        /// Add is always allowed. Edit needs a focused SelectedItem, while delete and join need at
        /// least one entry in SelectedItems. Any other parameter disables the command.
        /// </summary>
        private bool ActionCommandCanExecute(string arg)
        {
            switch (arg)
            {
                case AddParameter:
                    return true;
                case EditParameter:
                    return SelectedItem != null;
                case DeleteParameter:
                case JoinParameter:
                    return SelectedItems.Any();
                default:
                    return false;
            }
        }

        /// <summary>
        /// Each action is handed to ProtectView as a callback, so the Start method runs only after
        /// the write-access check; an unknown parameter throws NotSupportedException.
        /// </summary>
        private void ActionCommandExecuted(string parameter)
        {
            switch (parameter)
            {
                case AddParameter:
                    PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, NavigationViewModel, StartAdd);
                    break;
                case EditParameter:
                    PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, NavigationViewModel, StartEdit);
                    break;
                case DeleteParameter:
                    PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, NavigationViewModel, StartDelete);
                    break;
                case JoinParameter:
                    PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, NavigationViewModel, StartJoin);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        public async void StartAdd()
        {
            // A new entity starts with ID 0, and UpdateItemAsync treats an Id of 0 as an insert.
            var fachViewModel = new ZeugnisConfigFachViewModel(new ZeugnisseFaecher());
            await EditByDialogAsync(fachViewModel, isAdding: true);
        }

        /// <summary>
        /// The dialog edits the listed view model in place, which is why a cancelled edit has to
        /// call RestoreOriginalValues.
        /// </summary>
        public async void StartEdit()
        {
            var fachViewModel = SelectedItem;
            await EditByDialogAsync(fachViewModel);
        }

        private async Task EditByDialogAsync(ZeugnisConfigFachViewModel fachViewModel, bool isAdding = false)
        {
            string dialogTitle = isAdding ? "Fach hinzufügen" : "Fach bearbeiten";
            var dialog = GetDialogService("EditFachDialog");
            await using var db = ConnectionManager.NewDataContext();
            // Collects the distinct non-null Gruppierung values of all subjects, with no filter on
            // deleted rows, and passes them to the edit dialog; the query only reads, hence
            // AsNoTracking.
            var gruppierungen = await db.ZeugnisseFaecher.AsNoTracking()
                .Where(x => x.Gruppierung != null)
                .Select(x => x.Gruppierung)
                .Distinct()
                .ToArrayAsync();
            var dialogVm = new ZeugnisConfigFachEditViewModel(fachViewModel, gruppierungen);
            // After a failed save the same dialog model is shown again, so the user's input is
            // kept; only Cancel, a successful save or any result other than OK ends the loop.
            while (true)
            {
                var result = dialog.ShowDialog(MessageButton.OKCancel, dialogTitle, dialogVm);
                // A cancelled add needs no cleanup because the new view model was never put into
                // Items; a cancelled edit is reset to its stored values.
                if (result == MessageResult.Cancel)
                {
                    if (!isAdding)
                        fachViewModel.RestoreOriginalValues();
                    return;
                }

                if (result == MessageResult.OK)
                {
                    // When UpdateItemAsync returns false, the busy state is cleared before the
                    // dialog is shown again.
                    SetBusy("Fach wird gespeichert...");
                    // A new subject is added to Items only after its save has succeeded.
                    if (await UpdateItemAsync(dialogVm.Data))
                    {
                        if (isAdding)
                            Items.Add(fachViewModel);
                        ClearBusy();
                        return;
                    }
                    ClearBusy();
                }
                else
                {
                    return;
                }
            }
        }

        private void StartDelete()
        {
            // A single selection gets a confirmation that names the subject; several get a summary
            // confirmation and a check of each subject in turn.
            if (SelectedItems.Count == 1)
                DeleteFachByDialog();
            else
                DeleteFächerByDialog();
        }

        public async void DeleteFachByDialog()
        {
            // A subject referenced by any row of ZeugnisseEintraege, with no filter on deleted
            // rows, cannot be deleted; use in templates only needs a second confirmation. Both
            // queries run before either result is checked.
            if (Msg.Show(MsgTitle, "Fach löschen", $"Sind Sie sicher das \"{SelectedItem.Bezeichnung}\" gelöscht werden soll?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                bool usedInZeugnis = await IsUsedInZeugnisAsync(SelectedItem);
                bool usedInVorlage = await IsUsedInVorlageAsync(SelectedItem);

                if (usedInZeugnis)
                {
                    Msg.Show(MsgTitle, "Fach löschen", $"Das Fach wird in Zeugnissen verwendet und kann deshalb nicht gelöscht werden.", MsgButtons.OK, MsgIcons.Error);
                    return;
                }
                if (usedInVorlage)
                {
                    if (Msg.Show(MsgTitle, "Fach löschen", $"Das Fach wurde in Vorlagen verwendet.<br/>" +
                        "Wenn Sie das Fach dennoch löschen, werden die Einträge aus den Vorlagen ebenfalls entfernt.<br/>" +
                        "Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.No)
                    {
                        return;
                    }
                }

                await DeleteFachAsync(SelectedItem);

                Msg.Show(MsgTitle, "Fach löschen", $"Das Fach wurde erfolgreich gelöscht.", MsgButtons.OK, MsgIcons.Information);
            }
        }

        public async void DeleteFächerByDialog()
        {
            // Copied to an array so that both loops below work on a fixed set even though
            // DeleteFachAsync removes deleted subjects from Items.
            var fächer = SelectedItems.ToArray();
            if (Msg.Show(MsgTitle, "Fächer löschen", $"Es wurden {SelectedItems.Count} Fächer zum Löschen ausgewählt.<br/><br/>" +
                $"Sind Sie sicher das die Fächer gelöscht werden sollen?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                SetBusy("Fächer werden auf Verwendung überprüft...");
                bool usedInZeugnis = false;
                bool usedInVorlage = false;
                var usedFächer = new List<ZeugnisConfigFachViewModel>();
                // Every subject is checked for report use so that the error can list all the
                // blocking ones; for templates one hit is enough, so once usedInVorlage is true
                // the || skips any further template query.
                foreach (var fach in fächer)
                {
                    bool currentFachUsedInZeugnis = await IsUsedInZeugnisAsync(fach);
                    if (currentFachUsedInZeugnis)
                        usedFächer.Add(fach);
                    usedInZeugnis |= currentFachUsedInZeugnis;
                    usedInVorlage |= usedInVorlage || await IsUsedInVorlageAsync(fach);
                }
                ClearBusy();

                // If any selected subject is used in reports, nothing is deleted, not even the
                // unused ones.
                if (usedInZeugnis)
                {
                    Msg.Show(MsgTitle, "Fächer löschen", $"Folgende Fächer werden in Zeugnissen verwendet und können deshalb nicht gelöscht werden: " +
                        string.Join("\n", usedFächer.Select(x => x.Bezeichnung)), MsgButtons.OK, MsgIcons.Error);
                    return;
                }
                if (usedInVorlage)
                {
                    if (Msg.Show(MsgTitle, "Fächer löschen", $"Mindestens eines der Fächer wurde in Vorlagen verwendet.<br/>" +
                        "Wenn Sie die Fächer dennoch löschen, werden die Einträge aus den Vorlagen ebenfalls entfernt.<br/>" +
                        "Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.No)
                    {
                        return;
                    }
                }

                SetBusy($"{fächer.Length} Fächer werden gelöscht...");
                // Each subject is deleted with its own save; when a save fails, that subject stays
                // in Items and the loop moves on to the next one.
                foreach (var fach in fächer)
                {
                    await DeleteFachAsync(fach);
                }
                ClearBusy();

                Msg.Show(MsgTitle, "Fächer löschen", $"Die Fächer wurden erfolgreich gelöscht.", MsgButtons.OK, MsgIcons.Information);
            }
        }

        /// <summary>
        /// Deletion is written as a change to the view model's TechDaten through UpdateItemAsync,
        /// not as a row removal; LoadDataAsync skips rows whose TechDaten.Geloescht is set. The
        /// item leaves Items only if the save succeeds.
        /// </summary>
        private async Task DeleteFachAsync(ZeugnisConfigFachViewModel fach)
        {
            fach.TechDaten.DeletedNow();
            fach.HasChanges = true;  // to ensure the delete will be written even if no other value has changed

            if (await UpdateItemAsync(fach))
            {
                Items.Remove(fach);
            }
        }

        /// <summary>
        /// Each check opens its own data context, so the multi-delete loop runs up to two queries
        /// per subject, each with a fresh context.
        /// </summary>
        private async Task<bool> IsUsedInZeugnisAsync(ZeugnisConfigFachViewModel fach)
        {
            await using var db = ConnectionManager.NewDataContext();
            return await db.ZeugnisseEintraege.AsNoTracking().AnyAsync(x => fach.Id == x.FachID);
        }

        private async Task<bool> IsUsedInVorlageAsync(ZeugnisConfigFachViewModel fach)
        {
            await using var db = ConnectionManager.NewDataContext();
            return await db.ZeugnisseVorlagenEintraege.AsNoTracking().AnyAsync(x => fach.Id == x.FachID);
        }

        private void StartJoin()
        {
            JoinFächerByDialog();
        }

        public async void JoinFächerByDialog()
        {
            foreach (var fach in SelectedItems)  // Auch nicht-primäre Fächer als ausgewählt markieren
            {
                if (SelectedItem != fach)
                    fach.IsSelected = true;
            }

            // The join dialog gets all subjects, the focused one as the proposed primary, and the
            // current selection; after OK, its SelectedFach and GetSelections decide the merge,
            // not the selection made here.
            var vm = new ZeugnisConfigFachJoinViewModel(Items.ToArray(), SelectedItem, SelectedItems.ToArray());
            var result = GetDialogService("JoinFachDialog").ShowDialog(MessageButton.OKCancel, "Fächer zusammenführen", vm);
            switch (result)
            {
                case MessageResult.OK:
                    await JoinFächerAsync(vm.SelectedFach, vm.GetSelections());
                    break;
                case MessageResult.Cancel:
                    break;
            }

            // IsSelected is cleared on every subject whatever the dialog returned, so the flags
            // set above do not carry over into the next join.
            Items.ForEach(x => x.IsSelected = false);
        }

        /// <summary>
        /// Order matters: entries are moved to the primary subject before the secondaries are
        /// deleted, so once all steps succeed no report or template entry points at a deleted
        /// subject. Each step saves on its own, so a failure partway leaves the earlier steps
        /// written.
        /// </summary>
        private async Task JoinFächerAsync(ZeugnisConfigFachViewModel primärFach, ZeugnisConfigFachViewModel[] sekundärFächer)
        {
            var sekundärFächerIds = sekundärFächer.Select(x => x.Id).ToArray();
            var primärFachId = primärFach.Id;

            await UpdateZeugnisseAsync(primärFachId, sekundärFächerIds);
            await UpdateVorlagenAsync(primärFachId, sekundärFächerIds);

            foreach (var fach in sekundärFächer)
                await DeleteFachAsync(fach);

            // With one secondary subject the message names it through First(); with more, all
            // names are joined with commas.
            var msg = sekundärFächer.Count() <= 1 
                ? $"Das Fach {sekundärFächer.First().Bezeichnung} wurde erfolgreich mit {primärFach.Bezeichnung} zusammengeführt."
                : $"Die Fächer {string.Join(", ", sekundärFächer.Select(x => x.Bezeichnung))} wurden erfolgreich in {primärFach.Bezeichnung} zusammengeführt.";
            Msg.Show(MsgTitle, "Fächer zusammenführen", msg, MsgButtons.OK, MsgIcons.Information);
        }

        private async Task UpdateZeugnisseAsync(int primärId, int[] sekundärIds)
        {
            await using var db = ConnectionManager.NewDataContext();
            // Only report entries that are not deleted themselves are moved. Each gets the primary
            // FachID and a change stamp, and a single SaveChangesAsync writes them all.
            var zeugnisse = await db.ZeugnisseEintraege.Where(x => sekundärIds.Contains(x.FachID) && !x.TechDaten.Geloescht).ToArrayAsync();
            foreach (var zeugnis in zeugnisse)
            {
                zeugnis.FachID = primärId;
                zeugnis.TechDaten.ChangedNow();
            }
            await db.SaveChangesAsync();
        }

        private async Task UpdateVorlagenAsync(int primärId, int[] sekundärIds)
        {
            await using var db = ConnectionManager.NewDataContext();

            // Loads the entries of the primary subject and of all secondaries that belong to
            // templates not flagged as deleted, together with their template, whose ID and
            // TechDaten are used below.
            var einträge = await db.ZeugnisseVorlagenEintraege
                .Include(x => x.Zeugnisvorlage)
                .Where(x => (primärId == x.FachID || sekundärIds.Contains(x.FachID)) && !x.Zeugnisvorlage.TechDaten.Geloescht)
                .ToArrayAsync();

            // Example: template 7 has entries for primary 1 and secondary 2; template 8 has
            // entries for secondaries 2 and 3. The set starts as {7}. The entry for 2 in template
            // 7 is a duplicate and is removed. The entry for 2 in template 8 adds 8 to the set and
            // is repointed to 1. The entry for 3 in template 8 then collides with it and is
            // removed, so no template gets a second entry for the merged subject.
            var vorlagenDieFachEnthalten = einträge.Where(x => x.FachID == primärId).Select(x => x.Zeugnisvorlage.ID).ToHashSet();
            foreach (var eintrag in einträge.Where(x => x.FachID != primärId))
            {
                if (vorlagenDieFachEnthalten.Add(eintrag.Zeugnisvorlage.ID))
                {
                    eintrag.FachID = primärId;
                    eintrag.Zeugnisvorlage.TechDaten.ChangedNow();
                }
                else
                {
                    // Duplette in der Vorlage: Eintrag löschen
                    db.ZeugnisseVorlagenEintraege.Remove(eintrag);
                }
            }

            await db.SaveChangesAsync();
        }

        /// <summary>
        /// Writes one subject and returns true on success. Every attempt opens a new context and
        /// loads or creates the row again, so a retry starts from a clean state. On an exception
        /// the user chooses Retry or Cancel, and Cancel returns false. When nothing has changed,
        /// nothing is saved but true is still returned.
        /// </summary>
        private async Task<bool> UpdateItemAsync(ZeugnisConfigFachViewModel item)
        {
            bool retry = false;

            do
            {
                try
                {
                    await using var db = ConnectionManager.NewDataContext();
                    if (item.Id != item.OriginalItem.ID)  // Wichtig für "Undo", OriginalItem existiert noch nicht, wenn das ItemId nach dem Öffnen des Edit-Dialogs zugewiesen wird.
                        item.Id = item.OriginalItem.ID;
                    // An Id of 0 means insert. Any other Id is loaded with SingleAsync, which
                    // throws if the row is missing and so leads to the retry prompt.
                    var IsAdding = item.Id == 0;
                    ZeugnisseFaecher dbItem;

                    if (IsAdding)
                    {
                        dbItem = new ZeugnisseFaecher();
                        db.ZeugnisseFaecher.Add(dbItem);
                    }
                    else
                    {
                        dbItem = await db.ZeugnisseFaecher.SingleAsync(b => b.ID == item.Id);
                    }

                    item.WriteValues(dbItem);

                    // Nothing is written when the view model reports no changes, which is why
                    // DeleteFachAsync sets HasChanges itself.
                    if (item.HasChanges)
                    {
                        dbItem.TechDaten.ChangedNow();
                        await db.SaveChangesAsync();
                        Log.Info($"Zeugnisse-Fach {(IsAdding ? "hinzugefügt" : "aktualisiert")}: Id {item.Id}");

                        // After the save, OriginalItem, the shown values and the change tracker
                        // are all taken from the saved entity, so later edits and undo start from
                        // what is stored.
                        item.OriginalItem = dbItem;
                        item.ReadValues(dbItem);
                        item.ResetChangeTracker();
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "ZeugnisConfigFaecherViewModel::UpdateItemAsync()-Exception: " + ex.Message);
                    retry = Msg.Show(MsgTitle, "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />" +
                        "Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.RetryCancel, MsgIcons.Warning, MsgResult.Retry, ex) == MsgResult.Retry;
                }
            } while (retry);

            return false;
        }

        /// <summary>
        /// Items is cleared first so the list is empty during the load; LoadDataAsync then replaces
        /// the collection as a whole rather than filling it.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Laden der Fächer...");
            Items.Clear();
            await LoadDataAsync();
            ClearBusy();
        }

        private async Task LoadDataAsync()
        {
            await using var db = ConnectionManager.NewDataContext();
            // Entities are read without tracking, since all saves go through a fresh context in
            // UpdateItemAsync.
            var dbFächer = await db.ZeugnisseFaecher.AsNoTracking().Where(x => x.TechDaten.Geloescht == false).ToArrayAsync();
            var fächer = new System.Collections.ObjectModel.ObservableCollection<ZeugnisConfigFachViewModel>();
            foreach (var jfach in dbFächer.OrderBy(x => x.Bezeichnung).Select(x => new ZeugnisConfigFachViewModel(x)))
            {
                fächer.Add(jfach);
            }
            Items = fächer;
        }

        /// <summary>
        /// Loading is always allowed. Saving is never requested or done here, because every action
        /// writes its changes right away.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data) { return false; }

        public override bool SaveData(SaveEventMessage data) { return false; }

        /// <summary>
        /// The menu is built on the first request and then cached; ActionMenuItems returns a new
        /// array copy on each call, while ContextMenuItems returns the cached array itself.
        /// </summary>
        ActionItemBase[] contextMenu;
        public ActionItemBase[] ActionMenuItems => GetActionMenu();

        private ActionItemBase[] GetActionMenu()
        {
            return GetContextMenu().ToArray();
        }

        public ActionItemBase[] ContextMenuItems => GetContextMenu();

        private ActionItemBase[] GetContextMenu()
        {
            if (contextMenu != null)
                return contextMenu;

            contextMenu = [
                new ActionItem("Fach hinzufügen...", "symbol-add-small", ActionCommand, CommandParameter: AddParameter),
                new ActionItem("Fach bearbeiten...", "tool-pencil-small", ActionCommand, CommandParameter: EditParameter),
                new ActionItem("Fächer zusammenführen", "magic-wand-small", ActionCommand, CommandParameter: JoinParameter),
                new ActionSeparatorItem(),
                new ActionItem("Fächer löschen...", "trash-small", ActionCommand, CommandParameter: DeleteParameter)
                ];
            return contextMenu;
        }

        public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
    }
}
