/*
 * Loads, edits and saves the training occupations (Ausbildungsberufe) and activities (Tätigkeiten)
 * of one contact, whose id arrives in the navigation parameter. LoadData stores that parameter and
 * fills both collections through AddressManager, with a new data context for each load. The add,
 * edit and delete commands change only the in-memory collections: deleted ids are queued in two
 * lists, and new rows keep Id 0. SaveData writes everything in one SaveChangesAsync call and then
 * clears the queued deletions. If any new rows were saved, it reloads both lists. Every command
 * first passes through CheckPermission, so ReceivedParameters must be set by LoadData before any
 * command, menu callback or save runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Navigation.ViewNavigation;
using Priletra.life.Content.SdKontakt;
using Priletra.life.Content.SdKontakt.Models;
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.Threading.Tasks;

namespace Priletra.life.Content.SdKontakt
{
    public class BerufeViewModel : CollectionNavViewModelBase, ISupportsActionMenu
    {
        #region Members

        /// <summary>
        /// Permission id that CheckPermission passes to PermissionManager.ProtectView with write
        /// access for every add, edit and delete command.
        /// </summary>
        public const string ViewPermissionId = "5982612B-C795-4929-9424-A9337DDA9C53";

        /// <summary>
        /// Keys passed to GetDialogService, one per item type, so that add and edit of the same
        /// type use the same dialog.
        /// </summary>
        private const string EditAusbildungDialogName = "EditAusbildungDialog";
        private const string EditTätigkeitDialogName = "EditTätigkeitDialog";

        /// <summary>
        /// Parameters that were passed to this view and received by <see cref="LoadData"/>
        /// </summary>
        private SdViewParams ReceivedParameters;

        /// <summary>
        /// List of ids that were deleted in the GridView by user AND need to be deleted in database
        /// </summary>
        private readonly List<int> DeletedAusbildungenIds = new List<int>();
        /// <summary>
        /// Tätigkeit ids queued like DeletedAusbildungenIds; at save these rows are marked through
        /// TechDaten.DeletedNow() rather than removed from their table.
        /// </summary>
        private readonly List<int> DeletedTätigkeitenIds = new List<int>();

        #endregion

        #region Constructor

        public BerufeViewModel()
        {
            // Each command is built from CheckPermission and its handler, so the handler is handed
            // to PermissionManager.ProtectView as the continuation instead of being run directly.
            AddAusbildungCommand = new CallbackRelayCommand<AusbildungsberufViewModel>(CheckPermission, AddAusbildungByDialog);
            EditAusbildungCommand = new CallbackRelayCommand<AusbildungsberufViewModel>(CheckPermission, EditAusbildungExecuted);
            DeleteAusbildungCommand = new CallbackRelayCommand<AusbildungsberufViewModel>(CheckPermission, DeleteAusbildungExecuted);

            AddTätigkeitCommand = new CallbackRelayCommand<BetriebTätigkeitViewModel>(CheckPermission, AddTätigkeitByDialog);
            EditTätigkeitCommand = new CallbackRelayCommand<BetriebTätigkeitViewModel>(CheckPermission, EditTätigkeitExecuted);
            DeleteTätigkeitCommand = new CallbackRelayCommand<BetriebTätigkeitViewModel>(CheckPermission, DeleteTätigkeitExecuted);
        }

        #endregion

        #region Properties

        public ObservableCollection<AusbildungsberufViewModel> Ausbildungsberufe
        {
            get => GetValue<ObservableCollection<AusbildungsberufViewModel>>();
            set => SetValue(value);
        }

        public ObservableCollection<BetriebTätigkeitViewModel> Tätigkeiten
        {
            get => GetValue<ObservableCollection<BetriebTätigkeitViewModel>>();
            set => SetValue(value);
        }

        #endregion

        #region Lifecycle Events

        /// <summary>
        /// Always allows loading; there is no check that could block it.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// This is async void because it overrides a synchronous lifecycle hook. Exceptions from
        /// LoadDataAsync are not observed by the caller; ClearBusy still runs if loading
        /// throws.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Stammdaten werden abgerufen...");

            // Set before loading because LoadDataAsync, CheckPermission and UpdateActionMenuItems
            // all read it; a parameter of any other type throws InvalidCastException here.
            ReceivedParameters = (SdViewParams)NavigationParameter;

            try
            {
                await LoadDataAsync();
            }
            finally
            {
                ClearBusy();
            }
        }

        private async Task LoadDataAsync()
        {
            var db = ConnectionManager.NewDataContext();

            try
            {
                // The two loads run one after the other on the same context, since an EF Core
                // context does not support concurrent operations.
                var dbAusbildungsberufe = await Singleton<AddressManager>.Instance
                    .LoadAusbildungen(db, ReceivedParameters.KontaktId);
                var dbTätigkeiten = await Singleton<AddressManager>.Instance
                    .LoadTätigkeiten(db, ReceivedParameters.KontaktId);

                // Assigns new collection instances instead of filling the old ones, so after a
                // reload any reference to a previous item no longer belongs to the list.
                Ausbildungsberufe = new ObservableCollection<AusbildungsberufViewModel>(
                    dbAusbildungsberufe.Select((x) => new AusbildungsberufViewModel(x)));
                Tätigkeiten = new ObservableCollection<BetriebTätigkeitViewModel>(
                    dbTätigkeiten.Select((x) => new BetriebTätigkeitViewModel(x)));
            }
            finally
            {
                await db.DisposeAsync();
            }
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            // Save is requested if deletions are queued or any remaining item reports HasChanges;
            // for example, deleting a saved item and then cancelling nothing else still returns
            // true because its id is in the queue.
            if (DeletedAusbildungenIds.Count > 0 || DeletedTätigkeitenIds.Count > 0)
                return true;

            if (Ausbildungsberufe.Any(x => x.HasChanges))
                return true;

            if (Tätigkeiten.Any(x => x.HasChanges))
                return true;

            return false;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            SetBusy("Berufe werden gespeichert...");

            try
            {
                // The lifecycle override is synchronous, so the async save is run to completion
                // here; any exception reaches the caller after ClearBusy, and true is returned
                // only when no exception occurred.
                AsyncHelper.RunSync(SaveDataAsync);
            }
            finally
            {
                ClearBusy();
            }

            return true;
        }

        private async Task SaveDataAsync()
        {
            var db = ConnectionManager.NewDataContext();

            try
            {
                // Captured before anything is written: a row counts as new while its Id is still
                // 0, and this flag decides whether the lists are reloaded after the save.
                var hasNewItems = Ausbildungsberufe.Any(x => x.Id == 0) || Tätigkeiten.Any(x => x.Id == 0);

                if (DeletedAusbildungenIds.Count > 0)
                {
                    var dbItems =
                        await db.BetriebeAusbildungsberufe.Where(x => DeletedAusbildungenIds.Contains(x.ID)).ToArrayAsync();
                    foreach (var item in dbItems)
                    {
                        // Ausbildungsberufe are deleted from their table, unlike Tätigkeiten
                        // below.
                        db.BetriebeAusbildungsberufe.Remove(item);
                    }
                    // The pending ids are cleared only after SaveChangesAsync succeeds, so a
                    // failed save keeps these deletions for a later save.
                }

                if (DeletedTätigkeitenIds.Count > 0)
                {
                    var dbItems = await db.BetriebeTätigkeiten.Where(x => DeletedTätigkeitenIds.Contains(x.ID)).ToArrayAsync();
                    foreach (var item in dbItems)
                    {
                        // Tätigkeiten rows stay in the table and are only flagged through their
                        // TechDaten, so they are changed on save rather than deleted.
                        item.TechDaten.DeletedNow();
                    }
                }

                // The arguments mark Id 0 as a new item, query the entities whose IDs match the
                // given items, match one entity to an item by ID, and set BetriebID to the contact
                // id.
                await SaveCollectionAsync(Ausbildungsberufe, db.BetriebeAusbildungsberufe, x => x.Id == 0,
                    items =>
                    {
                        var ids = items.Select(b => b.Id).ToArray();
                        return db.BetriebeAusbildungsberufe.Where(x => ids.Contains(x.ID)).ToArrayAsync();
                    },
                    (dbItems, item) => dbItems.SingleOrDefault(x => x.ID == item.Id), (entity) => { entity.BetriebID = ReceivedParameters.KontaktId; });

                await SaveCollectionAsync(Tätigkeiten, db.BetriebeTätigkeiten, x => x.Id == 0,
                    items =>
                    {
                        var ids = items.Select(b => b.Id).ToArray();
                        return db.BetriebeTätigkeiten.Where(x => ids.Contains(x.ID)).ToArrayAsync();
                    },
                    (dbItems, item) => dbItems.SingleOrDefault(x => x.ID == item.Id), (entity) => { entity.BetriebID = ReceivedParameters.KontaktId; });

                try
                {
                    // One SaveChangesAsync call commits the deletions and both collections
                    // together; the queued ids are cleared only after it returns.
                    await db.SaveChangesAsync();

                    DeletedAusbildungenIds.Clear();
                    DeletedTätigkeitenIds.Clear();

                    if (hasNewItems)
                    {
                        // The reload rebuilds both collections from the database, so saved new
                        // rows come back with their database ids instead of 0.
                        await LoadDataAsync();
                    }
                }
                catch (RetryLimitExceededException exp)
                {
                    // When the retry strategy gives up, the wrapped database error is thrown in
                    // its place if there is one; otherwise the retry exception itself propagates.
                    if (exp.InnerException != null)
                    {
                        throw exp.InnerException;
                    }

                    throw;
                }
                catch
                {
                    throw;
                }
            }
            finally
            {
                await db.DisposeAsync();
            }
        }
        #endregion

        #region Ausbildung Commands

        public CallbackRelayCommand<AusbildungsberufViewModel> AddAusbildungCommand { get; }
        public CallbackRelayCommand<AusbildungsberufViewModel> EditAusbildungCommand { get; }
        public CallbackRelayCommand<AusbildungsberufViewModel> DeleteAusbildungCommand { get; }

        public void AddAusbildungByDialog(AusbildungsberufViewModel item = null)
        {
            // The new item goes directly after the given one, or at the end when none is given:
            // with item at index 2 it is inserted at 3. An item not in the list gives IndexOf −1,
            // so the new item is inserted at 0.
            int index = item != null ? Ausbildungsberufe.IndexOf(item) + 1 : Ausbildungsberufe.Count;

            var newItem = new AusbildungsberufViewModel();
            var result = GetDialogService(EditAusbildungDialogName)
                .ShowDialog(MessageButton.OKCancel, "Ausbildungsberuf hinzufügen", newItem);
            // On cancel, nothing is added and the new item is discarded.
            if (result != MessageResult.OK)
                return;

            Ausbildungsberufe.Insert(index, newItem);
        }

        private void EditAusbildungExecuted(AusbildungsberufViewModel item)
        {
            // The dialog edits the item itself, so a result other than OK calls ResetChangeTracker
            // on it.
            var result = GetDialogService(EditAusbildungDialogName)
                .ShowDialog(MessageButton.OKCancel, "Ausbildungsberuf bearbeiten", item);

            if (result != MessageResult.OK)
            {
                item.ResetChangeTracker();
            }
        }

        private void DeleteAusbildungExecuted(AusbildungsberufViewModel item)
        {
            var result = Msg.Show("Berufe", "Ausbildungsberuf löschen?", $"Möchten Sie den Ausbildungsberuf \"{item.Berufsbezeichnung}\" wirklich löschen?",
                MsgButtons.YesNo, MsgIcons.Question);
            if (result != MsgResult.Yes)
                return;

            // Items with Id 0 have never been saved, so they are only removed from the collection;
            // saved items are also queued for the next save.
            if (item.Id != 0)
            {
                DeletedAusbildungenIds.Add(item.Id);
            }
            Ausbildungsberufe.Remove(item);
        }
        #endregion

        #region Tätigkeit Commands

        public CallbackRelayCommand<BetriebTätigkeitViewModel> AddTätigkeitCommand { get; }
        public CallbackRelayCommand<BetriebTätigkeitViewModel> EditTätigkeitCommand { get; }
        public CallbackRelayCommand<BetriebTätigkeitViewModel> DeleteTätigkeitCommand { get; }

        public void AddTätigkeitByDialog(BetriebTätigkeitViewModel item = null)
        {
            // Same placement rule as for Ausbildungsberufe: after the given item, at the end when
            // none is given, or at 0 when the item is not in the list.
            int index = item != null ? Tätigkeiten.IndexOf(item) + 1 : Tätigkeiten.Count;

            var newItem = new BetriebTätigkeitViewModel();
            var result = GetDialogService(EditTätigkeitDialogName)
                .ShowDialog(MessageButton.OKCancel, "Tätigkeit hinzufügen", newItem);
            if (result != MessageResult.OK)
                return;

            Tätigkeiten.Insert(index, newItem);
        }

        private void EditTätigkeitExecuted(BetriebTätigkeitViewModel item)
        {
            // As with Ausbildungsberufe, the dialog edits the item itself, and a result other than
            // OK calls ResetChangeTracker on it.
            var result = GetDialogService(EditTätigkeitDialogName)
                .ShowDialog(MessageButton.OKCancel, "Tätigkeit bearbeiten", item);

            if (result != MessageResult.OK)
            {
                item.ResetChangeTracker();
            }
        }

        private void DeleteTätigkeitExecuted(BetriebTätigkeitViewModel item)
        {
            var result = Msg.Show("Berufe", "Wirklich löschen?", $"Möchten Sie die Tätigkeit \"{item.Tätigkeit}\" wirklich löschen?",
                MsgButtons.YesNo, MsgIcons.Question);
            if (result != MsgResult.Yes)
                return;

            // Unsaved items (Id 0) are only removed from the list; saved ones are queued so that
            // SaveDataAsync flags them as deleted.
            if (item.Id != 0)
            {
                DeletedTätigkeitenIds.Add(item.Id);
            }
            Tätigkeiten.Remove(item);
        }
        #endregion

        #region ISupportsActionMenu

        public ActionItemBase[] ActionMenuItems
        {
            get
            {
                // A new array is built on each get; both entries run their commands through
                // CheckPermission.
                return new ActionItemBase[]
                {
                    new ActionItem("Ausbildung hinzufügen...", "symbol-add-small", AddAusbildungCommand),

                    new ActionItem("Tätigkeit hinzufügen...", "symbol-add-small", AddTätigkeitCommand),
                };
            }
        }

        /// <summary>
        /// This view offers no context menu.
        /// </summary>
        public ActionItemBase[] ContextMenuItems => null;

        public Action<ISupportsActionMenu> UpdateActionMenuItems
        {
            // Forwards to the page view model from the navigation parameter, so it must not be
            // read before LoadData; assigning it always throws.
            get => ReceivedParameters.PageViewModel.UpdateActionMenuItems;
            set => throw new NotSupportedException("Setter isn't supported!");
        }
        #endregion

        #region Permissions

        private void CheckPermission(Action continueExecution)
        {
            // Each command asks for write access on this view's permission id, with the page view
            // model and the command body handed on as the continuation.
            PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, ReceivedParameters.PageViewModel, 
                continueExecution);
        }
        #endregion
    }
}
