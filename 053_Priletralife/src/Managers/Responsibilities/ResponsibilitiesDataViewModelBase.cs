/*
 * Provides the shared logic for a list of responsibility entries: it loads the responsibility
 * types available to the current client, and it adds, copies, edits and deletes entries through a
 * string-keyed command. ActionCommand sends each action through the subclass's ProtectAction.
 * Editing shows a modal dialog in a loop until the user cancels or a save succeeds.
 * UpdateItemAsync copies the entry into an entity in a fresh data context and saves it; deletion
 * marks entries as deleted and saves them through the same method. LoadData has to run first,
 * because GetAllowedTypes reads Types, which only LoadDataAsync fills.
 */
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Collections;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Seltania.Verträge.ViewModels;
using Priletra.life.data;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers.Cases;
using Priletra.life.Resources;

namespace Priletra.life.Managers.Responsibilities
{
    public abstract class ResponsibilitiesDataViewModelBase<TResponsiblityEntryType, TEntityType> : ListDataItemsViewModel<TResponsiblityEntryType>, IResponsibilitiesData
        where TResponsiblityEntryType : ResponsibilityEntryViewModelBase<TEntityType>
        where TEntityType : ZustaendigkeitenBase
    {
        public abstract Type SourceEntityType { get; }
        public abstract ActionItemBase[] ActionMenuItems { get; }

        /// <summary>
        /// Applied in LoadDataAsync after the client and not-deleted filters, so each subclass
        /// narrows the loaded types to its own kind of responsibility.
        /// </summary>
        protected abstract Expression<Func<Zustaendigkeiten, bool>> AdditionalTypePredicate { get; }

        /// <summary>
        /// EditByDialog casts the Id of the pressed command back to MessageResult to decide between
        /// saving and discarding.
        /// </summary>
        internal readonly UICommand OkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true};
        internal readonly UICommand CancelDialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

        public ResponsibilitiesDataViewModelBase(ResponsibilitiesViewModel parent)
        {
            Parent = parent;
            // The command parameter string selects the action, and ActionCommandCanExecute enables
            // or disables each action.
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }

        public ResponsibilitiesViewModel Parent { get; set; }

        /// <summary>
        /// Interpolating a Type uses its full name, so each subclass with a different
        /// SourceEntityType gets its own grid layout key.
        /// </summary>
        public string GridSettingsName => $@"ResponsibilitiesView{SourceEntityType}Settings";

        public int ItemsCount => Items.Count;

        /// <summary>
        /// Stays null until LoadDataAsync has run, and it is ordered by Bezeichnung because of the
        /// load query.
        /// </summary>
        protected ResponsibilityTypeViewModel[] Types { get; private set; }

        internal ResponsibilityTypeViewModel[] GetAllowedTypes(TResponsiblityEntryType item)
        {
            // Asks the manager which of the loaded types are allowed. An existing entry (Id not 0)
            // also keeps its current type even when that type is no longer allowed. Example:
            // allowed IDs {3,5} and an entry with Id 12 and type 7 give {3,5,7}, while a new entry
            // with Id 0 gets only {3,5}. The result keeps the order of Types.
            var allowedTypeIds = ZuständigkeitenManager.Instance.GetAllowedZuständigkeiten(Types.Select(x => x.OriginalItem), null)
                .Select(x => x.ID).ToArray();
            if (item.Id != 0 && !allowedTypeIds.Contains(item.ZuständigkeitId))
            {
                allowedTypeIds = allowedTypeIds.Append(item.ZuständigkeitId).ToArray();
            }
            return Types.Where(x => allowedTypeIds.Contains(x.ID)).ToArray();
        }

        public RelayCommand<string> ActionCommand { get; }

        #region Action
        internal virtual void ActionCommandExecuted(string action)
        {
            // COPY and DEL work on an array snapshot of the selection. Any action string not
            // listed here throws.
            switch (action)
            {
                case "ADD":
                case "AddFromActionMenu":
                    ProtectAction(action, () => StartAdd());
                    break;

                case "COPY":
                    ProtectAction(action, () => StartCopy(SelectedItems.ToArray()));
                    break;

                case "EDIT":
                    ProtectAction(action, () => StartEdit(SelectedItem));
                    break;

                case "DEL":
                    ProtectAction(action, () => DeleteByDialog(SelectedItems.ToArray()));
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Each subclass decides whether and how to run the callback for the named action.
        /// </summary>
        internal abstract void ProtectAction(string actionName, Action callback);

        internal virtual bool ActionCommandCanExecute(string parameter)
        {
            switch (parameter)
            {
                case "ADD":
                case "AddFromActionMenu": return true;
                case "COPY": return SelectedItems.Any();
                case "EDIT":
                case "DEL": return SelectedItem != null;
            }
            // Unknown parameters leave the command disabled.
            return false;
        }

        private void StartAdd(TResponsiblityEntryType template = null)
        {
            // The new entry has Id 0, and EditByDialog treats that as adding.
            EditByDialog(CreateNewItem(template));
        }

        private void StartEdit(TResponsiblityEntryType item)
        {
            EditByDialog(item);
        }

        private async void EditByDialog(TResponsiblityEntryType item)
        {
            var isAdding = item.Id == 0;
            var dialogTitle = isAdding ? "Zuständigkeit hinzufügen" : "Zuständigkeit bearbeiten";
            var Dialog = Parent.GetDialogService("ResponsibilityEditDialog");

            // Each pass builds the edit view model again from the same entry, so after a failed
            // check or save the dialog reopens showing the values already entered.
            while (true)
            {
                var r = Dialog.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, dialogTitle, CreateNewEditItem(item));
                switch ((MessageResult)r.Id)
                {
                    case MessageResult.Cancel:
                        // Only existing entries have their original values restored. A new entry
                        // is never added to Items unless a save succeeds, so cancelling simply
                        // drops it.
                        if (!isAdding)
                        {
                            item.RestoreOriginalValues();
                        }
                        return;

                    case MessageResult.OK:
                        // UpdateItemAsync runs only if validation passes. If either returns false,
                        // the break leaves the switch but not the loop, so the dialog shows again.
                        if (CanUpdateItem(item) && await UpdateItemAsync(item))
                        {
                            // The list is re-sorted only when Items is an
                            // AdvancedObservableCollection; other collections keep their order.
                            if (Items is AdvancedObservableCollection<TResponsiblityEntryType> sortable)
                            {
                                sortable.ApplySort();
                            }

                            await UpdateLinkedResponsibilityAsync(item);
                            Parent.EvaluateGridView();
                            return;
                        }
                        break;

                    default:
                        // Any other result closes the dialog without restoring the original
                        // values.
                        return;
                }
            }
        }

        internal abstract ResponsibilityEditViewModel<TEntityType> CreateNewEditItem(TResponsiblityEntryType item);
        internal abstract TResponsiblityEntryType CreateNewItem(TResponsiblityEntryType template = null);

        protected abstract void StartCopy(TResponsiblityEntryType[] Items);

        /// <summary>
        /// When several required parties are missing, the message names the last one checked.
        /// Example: a type that needs both an employee and a contact, with neither set, reports
        /// "Kontakt".
        /// </summary>
        internal virtual bool CanUpdateItem(TResponsiblityEntryType item)
        {
            string missingThing = null;
            bool noBenutzer = item.Type.IstBenutzer && item.MitarbeiterId == null;
            if (noBenutzer)
            {
                missingThing = "Mitarbeiter";
            }

            bool noKontakt = item.Type.IstKontakt && item.KontaktId == null;
            if (noKontakt)
            {
                missingThing = "Kontakt";
            }

            bool noInstitution = item.Type.IstInstitut && item.InstitutionId == null;
            if (noInstitution)
            {
                missingThing = "Institut";
            }

            if (noBenutzer || noKontakt || noInstitution)
            {

                Msg.Show("Zuständigkeiten", "Unvollständige Angaben", "Es wurde kein " + missingThing + " ausgewählt.<br/><br/>Diese Angabe ist für die Zuständigkeit erforderlich.<br/><br/>Vervollständigen Sie diese Angabe oder brechen Sie den Vorgang ab.", MsgButtons.OK, MsgIcons.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// An employee ID takes precedence, and the employee is reloaded only when the linked
        /// record is missing or has a different Id. Otherwise contract entries are resolved through
        /// PersonId with the same check, medical-data entries are reloaded by KontaktId every time,
        /// and all other entries lose their link. SingleOrDefault yields null when nothing is
        /// found.
        /// </summary>
        private static async Task UpdateLinkedResponsibilityAsync(TResponsiblityEntryType item)
        {
            if (item.MitarbeiterId.HasValue)
            {
                if ((item.LinkedResponsibility == null) || (item.LinkedResponsibility.Id != item.MitarbeiterId.Value))
                {
                    var employees = await CaseManager.Instance.LoadEmployeesAsync(new[] { item.MitarbeiterId.Value });
                    item.LinkedResponsibility = employees.SingleOrDefault();
                }
            }
            else
            {
                if (item is VertragResponsibilityViewModel vertData && vertData.PersonId.HasValue)
                {
                    // Load needs the id of the object to be retrieved, anyway it might be returned null
                    if ((item.LinkedResponsibility == null) || (item.LinkedResponsibility.Id != vertData.PersonId.Value))
                    {
                        var loaded = await CaseManager.Instance.LoadCompanyApAsync(new[] { vertData.PersonId.Value });
                        item.LinkedResponsibility = loaded.SingleOrDefault();
                    }
                }
                else if (item is MedDataResponsiblityViewModel medData && medData.KontaktId != null)
                {
                    // Load needs the id of the object to be retrieved, anyway it might be returned null
                    var loaded = await CaseManager.Instance.LoadCompaniesAsync(new[] { medData.KontaktId.Value }, false);
                    item.LinkedResponsibility = loaded.SingleOrDefault();
                }
                else
                {
                    item.LinkedResponsibility = null;
                }
            }
        }

        /// <summary>
        /// Returns true after a successful save and also when there were no changes. It returns
        /// false only when the user declines to retry after an exception.
        /// </summary>
        private async Task<bool> UpdateItemAsync(TResponsiblityEntryType item)
        {
            bool retry;
            do
            {
                try
                {
                    var isAdding = item.Id == 0;
                    // Each attempt uses its own context, which is disposed at the end of the
                    // attempt, so a retry starts without the tracked state of the failed attempt.
                    await using var dbc = ConnectionManager.NewDataContext();

                    TEntityType? itemEntity;
                    ZustaendigkeitenBase zustaendigkeitsbase;

                    if (isAdding)
                    {
                        zustaendigkeitsbase = item.OriginalItem;
                        itemEntity = (TEntityType)zustaendigkeitsbase;
                        dbc.ZustaendigkeitenBase.Add(zustaendigkeitsbase);
                    }
                    else
                    {
                        // SingleAsync throws if the row no longer exists, and that error goes to
                        // the retry dialog below.
                        itemEntity = await dbc.ZustaendigkeitenBase.OfType<TEntityType>().SingleAsync(b => b.ID == item.Id);
                        zustaendigkeitsbase = (itemEntity);
                    }

                    // Changes are saved only when WriteValues left the entry with differences.
                    item.WriteValues(itemEntity);
                    if (item.HasChanges)
                    {
                        // Stamps the change metadata before saving so that it is stored in the
                        // same save.
                        zustaendigkeitsbase.TechDaten.ChangedNow();
                        await dbc.SaveChangesAsync();
                        Log.Info($"Zuständigkeit {(isAdding ? "hinzugefügt" : "aktualisiert")}: Id {item.Id}");
                        // Reading back from the saved entity and making it the new original keeps
                        // the entry in step with what was stored.
                        item.ReadValues(itemEntity);
                        item.OriginalItem = itemEntity;

                        if (isAdding)
                        {
                            // A new entry joins the list only after its first successful save.
                            Items.Add(item);
                        }

                        // Resets the baseline used by HasChanges and RestoreOriginalValues to the
                        // saved state.
                        item.ResetChangeTracker();
                    }

                    return true;
                }
                catch (Exception e)
                {
                    // Catches every exception. Retry, which is the default button, runs the loop
                    // again; any other answer ends it with false.
                    Log.Info($"ResponsibilitiesDataViewModelBase::UpdateItemAsync - Exception: {e.Message}");

                    var r = Msg.Show("Zuständigkeiten",
                        "Fehler beim Speichern",
                        "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        MsgButtons.RetryCancelDetails,
                        MsgIcons.Stop, MsgResult.Retry, e);
                    retry = r == MsgResult.Retry;
                }
            } while (retry);

            return false;
        }

        /// <summary>
        /// The confirmation text switches between singular and plural. Example: three selected
        /// entries ask about "die ausgewählten 3 Zuständigkeiten".
        /// </summary>
        internal virtual async void DeleteByDialog(TResponsiblityEntryType[] itemsToDelete)
        {
            var title = itemsToDelete.Length == 1 ? "Zuständigkeit löschen" : "Zuständigkeiten löschen";

            if (Msg.Show("Zuständigkeiten", title,
                    "Möchten Sie " + (itemsToDelete.Length == 1 ? "die ausgewählte Zuständigkeit" : $"die ausgewählten {itemsToDelete.Length} Zuständigkeiten") + " wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                await DeleteItems(itemsToDelete);
            }
        }

        /// <summary>
        /// Each entry is marked deleted and saved on its own. An entry whose save fails stays in
        /// the list, and the loop goes on with the rest.
        /// </summary>
        private async Task DeleteItems(TResponsiblityEntryType[] itemsToDelete)
        {
            foreach (var item in itemsToDelete)
            {
                item.TechDaten.DeletedNow();

                var result = await UpdateItemAsync(item);
                if (result)
                {
                    Items.Remove(item);
                }

            }
        }
        #endregion

        /// <summary>
        /// Busy is cleared once the load and grid evaluation finish or fail; an exception still
        /// goes on to the application's handler.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Zuständigkeiten werden abgerufen...");
            try
            {
                // The same context is passed to LoadDataAsync, so overrides load their data from
                // it, and it is disposed after the grid is evaluated.
                await using var db = ConnectionManager.NewDataContext();

                await LoadDataAsync(db);

                Parent.EvaluateGridView();
            }
            finally
            {
                ClearBusy();
            }
        }

        internal virtual async Task LoadDataAsync(QlDataContext db)
        {
            // Reads without change tracking, keeps only the current client's types that are not
            // deleted, applies the subclass predicate, and sorts by Bezeichnung.
            var loaded = await db.Zustaendigkeiten.AsNoTracking()
                .Where(m => m.MandantID == IdentityManager.ClientId && !m.TechDaten.Geloescht)
                .Where(AdditionalTypePredicate)
                .OrderBy(m => m.Bezeichnung)
                .ToArrayAsync();

            Types = loaded.Select(x => new ResponsibilityTypeViewModel(x)).ToArray();
        }

        internal async Task<IAddressableData[]> LoadLinkedEmployeesAsync(ZustaendigkeitenBase[] loadedData)
        {
            // Skips entries without an employee and loads the rest in one call; repeated IDs are
            // passed through unchanged.
            var qs = loadedData.Where(x => x.MitarbeiterID != null)
                .Select(x => x.MitarbeiterID!.Value).ToArray();
            return await CaseManager.Instance.LoadEmployeesAsync(qs);
        }

        /// <summary>
        /// Load requests are always accepted.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data) => true;

        public override bool SaveDataRequested(SaveEventMessage data) => true;

        /// <summary>
        /// Reports success without writing, because entries are already saved one at a time in
        /// UpdateItemAsync.
        /// </summary>
        public override bool SaveData(SaveEventMessage data) => true;
    }
}
