/*
 * Generic base for list view models that add, edit and delete entities through a dialog and
 * persist them with a new data context for each attempt. StartAdd and StartEdit open the edit
 * dialog, which repeats until a save succeeds or the user leaves. StartDelete asks for
 * confirmation, then either marks items with audit data as deleted and saves them, or removes
 * their rows. On any exception, both persistence paths offer a retry, and Items changes only after
 * success. Subclasses supply the names, the DbSet, the single-entity lookup and the factory
 * methods.
 */
using DevExpress.Mvvm;

using Raldero.Components.BaseClasses;
using Raldero.Components.Dialogs;

using Priletra.life.Classes.BaseClasses;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Resources;

using Microsoft.EntityFrameworkCore;

using NLog;


using Raldero.Components.UI;

namespace Priletra.life
{
    public abstract class CrudDataItemViewModel<TItemViewModelType, TEntityType> : ListDataItemsViewModel<TItemViewModelType>
        where TItemViewModelType : SingleDbDataItemViewModel<TEntityType>, ISingleDataItem<long, TEntityType>
        where TEntityType : CommonEntityBase
    {
        #region public properties

        internal abstract string EntitySingularName { get; }
        internal abstract string EntityPluralName { get; }

        internal abstract string DialogName { get; }

        #endregion

        #region abstract methods References the Entity from the dbcontext and reads items returns number of read items
        internal abstract DbSet<TEntityType> GetObjectSet(QlDataContext db);

        /// <summary>
        /// Used by both remove and update to load the stored entity into the given context, so that
        /// this context tracks what it changes.
        /// </summary>
        internal abstract Task<TEntityType> GetSingleAsync(QlDataContext db, TItemViewModelType item);

        #region ViewModel Factory methods
        /// <summary>
        /// StartAdd may pass a null template. The new item must have Id 0, because EditByDialog and
        /// UpdateItemAsync treat Id 0 as adding.
        /// </summary>
        internal abstract TItemViewModelType CreateNewItem(TItemViewModelType template);
        /// <summary>
        /// Its result is only what the dialog shows. UpdateItemAsync saves item, so dialog edits
        /// must end up on item to be stored.
        /// </summary>
        internal abstract TItemViewModelType CreateNewEditItem(TItemViewModelType item);
        #endregion

        #endregion


        #region Commands implementations

        internal void StartAdd(TItemViewModelType template = null)
        {
            EditByDialog(CreateNewItem(template));
        }

        internal void StartEdit(TItemViewModelType item)
        {
            EditByDialog(item);
        }

        internal void StartDelete()
        {
            // The array fixes the set of items, so removals from Items during deletion do not
            // change what is looped over.
            DeleteByDialog(SelectedItems.ToArray());
        }

        #endregion

        private readonly UICommand OkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
        private readonly UICommand CancelDialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

        /// <summary>
        /// async void: the caller continues as soon as the first await is reached, and nothing is
        /// returned to it.
        /// </summary>
        private async void EditByDialog(TItemViewModelType item)
        {
            bool isAdding = (item.Id == 0);
            var dialogTitle = isAdding ? EntitySingularName + " hinzufügen" : EntitySingularName + " bearbeiten";
            var dialog = GetDialogService(DialogName);

            while (true)
            {
                // Das verpöhnte "while(true)", ist in diesem Fall deutlich übersichtlicher und einfacher lesbar.
                // Wir haben eine Steuereung in welcher wir zur Abfrage immer zurückkehren wenn der Stack verlassen wird.
                var result = (MessageResult)dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, dialogTitle, CreateNewEditItem(item)).Id;

                if (result == MessageResult.OK)
                {
                    // A false result means the user declined to retry. The loop then shows the
                    // dialog again instead of closing it, so the input is not lost.
                    if (await UpdateItemAsync(item))
                        return;
                }
                else
                {
                    // Any result other than OK ends the loop. Only Cancel on an existing item
                    // rolls its values back; a new item was never added to Items, so it is simply
                    // dropped.
                    if (result == MessageResult.Cancel && isAdding == false)
                    {
                        item.RestoreOriginalValues();
                    }
                    return;
                }
            }
        }

        private async void DeleteByDialog(TItemViewModelType[] itemsToDelete)
        {
            // With 3 items the text reads "die ausgewählten 3" followed by the plural name. Only a
            // length of 1 uses the singular wording, and an empty array takes the plural path with
            // 0.
            var dialogTitle = itemsToDelete.Length == 1 ? (EntitySingularName + " löschen") : EntityPluralName + " löschen";
            var dialogMessage = itemsToDelete.Length == 1
                            ? "die ausgewählte " + EntitySingularName
                            : $"die ausgewählten {itemsToDelete.Length} {EntityPluralName}";

            if (Msg.Show(dialogTitle, dialogTitle,
                $"Möchten Sie {dialogMessage} wirklich löschen?",
                    buttons: MsgButtons.YesNo,
                    defaultButton: MsgResult.None,
                    icon: MsgIcons.Question) == MsgResult.Yes)
            {
                await DeleteItems(itemsToDelete);
            }
        }

        #region Persistence methods

        private async Task DeleteItems(TItemViewModelType[] itemsToDelete)
        {
            foreach (var item in itemsToDelete)
            {
                // Items with audit data are marked deleted and saved through UpdateItemAsync
                // rather than removed as rows, and they leave Items only if that save succeeds.
                if (item is ISupportTechDaten t)
                    t.TechDaten.DeletedNow();
                else
                {
                    // Items without audit data are removed as rows.
                    if (await RemoveItemAsync(item))
                        Items.Remove(item);
                    continue;
                }

                if (await UpdateItemAsync(item))
                    Items.Remove(item);
            }
        }

        private async Task<bool> RemoveItemAsync(TItemViewModelType item)
        {
            bool retry;
            do
            {
                try
                {
                    await using (var db = ConnectionManager.NewDataContext(nameof(RemoveItemAsync)))
                    {
                        // The entity is loaded in this same context before Remove, so the context
                        // tracks it when SaveChangesAsync runs.
                        GetObjectSet(db).Remove(await GetSingleAsync(db, item));
                        await db.SaveChangesAsync();
                        Log.Info($"{EntitySingularName} gelöscht: Id {item.Id}");
                        return true;
                    }
                }
                catch (Exception e)
                {
                    Log.Info($"CrudDataItemViewModel::RemoveItemAsync - Exception: " + e.Message);
                    // Retry starts a new attempt with a new context. Cancel ends with false, and
                    // the item stays in Items.
                    retry = Msg.Show(EntityPluralName,
                                     "Fehler beim Löschen", "Leider trat ein Fehler beim Löschen auf.",
                            MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, e) == MsgResult.Retry;
                }
            } while (retry);
            return false;
        }

        private async Task<bool> UpdateItemAsync(TItemViewModelType item)
        {
            bool retry;
            do
            {
                try
                {
                    await using (var db = ConnectionManager.NewDataContext(nameof(UpdateItemAsync)))
                    {
                        var IsAdding = item.Id == 0;
                        // Id 0 means insert, so the entity held in OriginalItem is added.
                        // Otherwise the stored row is loaded for update.
                        var dbItem = IsAdding
                            ? item.OriginalItem
                            : await GetSingleAsync(db, item);

                        if (IsAdding)
                            GetObjectSet(db).Add(dbItem);

                        // Values are copied onto the entity before HasChanges is checked. With no
                        // changes nothing is saved, but true is still returned, so the dialog
                        // closes.
                        item.WriteValues(dbItem);

                        if (item.HasChanges)
                        {
                            await db.SaveChangesAsync();
                            Log.Info($"{EntitySingularName} {( IsAdding ? "hinzugefügt" : "aktualisiert")}: Id {item.Id}");
                            // Reading back after the save brings values set by the database, such
                            // as a new key, into the view model, and OriginalItem then points at
                            // the saved entity.
                            item.ReadValues(dbItem);
                            item.OriginalItem = dbItem;
                            // Only a newly inserted item joins Items, and only after a successful
                            // save.
                            if (IsAdding)
                                Items.Add(item);

                            item.ResetChangeTracker();
                        }

                        return true;
                    }
                }
                catch (Exception e)
                {
                    Log.Info($"CrudDataItemViewModel::UpdateItemAsync - Exception: " + e.Message);

                    var msg = $"Leider trat ein Fehler beim Speichern auf.<br />" +
                              $"Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.";
                    retry = Msg.Show(EntityPluralName,
                                     "Fehler beim Speichern", msg,
                            MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, e) == MsgResult.Retry;
                }
            } while (retry);
            // Reached only when the user chose Cancel after a failure.
            return false;
        }
        #endregion

    }
}
