/*
 * Manages a list of member roles with add, edit, delete and show-or-hide-expired actions, exposed
 * through an action menu and a context menu. Each menu entry calls the one ActionCommand with a
 * string key, which checks permissions and then starts the matching workflow. Adds and edits run
 * through a modal dialog, and confirmed changes are saved at once. Loading queries the database
 * into a fresh collection that replaces Items. Batch saving writes only the items that report
 * changes.
 */
using DevExpress.Mvvm;

using Priletra.life.Content.Club.Models;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers.Permissions;

using System.Collections.ObjectModel;

using Microsoft.EntityFrameworkCore;

using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Club.ViewModels
{
    class MemberRolesViewModel : ListDataItemsViewModel<MemberRoleViewModel>, ISupportsActionMenu
    {
        /// <summary>
        /// Passed as the second argument to PermissionManager.ProtectCommand; the edit id gates
        /// adding, editing and the batch SaveData.
        /// </summary>
        public const string EditCommandPermissionId = "1385A434-AF58-4E13-9E22-D5C0C8E22764"; 
        public const string EditClassicCommandName = "Funktion_EDIT";
        public const string DeleteCommandPermissionId = "590E4C4C-B0FD-43DF-9568-9B22AFD76091"; 
        public const string DeleteClassicCommandName = "Funktion_DEL";

        public MemberRolesViewModel()
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }

        public bool ShowObsoleteEntries
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public RelayCommand<string> ActionCommand { get; }

        #region ActionMenu

        /// <summary>
        /// The keys must match those used in GetContextMenu and GetActionMenu. Any other key
        /// returns false, so a mistyped key disables its menu item.
        /// </summary>
        private bool ActionCommandCanExecute(string parameter)
        {
            switch (parameter)
            {
                case "AddRole": return true;
                case "EditRole": return SelectedItem != null;
                case "DeleteRoles": return SelectedItems.Count > 0;
                case "ToggleArchived": return true;
            }
            return false;
        }

        /// <summary>
        /// The first switch only does permission checks, and a false result from ProtectCommand
        /// ends the method before anything runs. ToggleArchived has no check. The second switch
        /// dispatches, and an unknown key throws NotImplementedException.
        /// </summary>
        private void ActionCommandExecuted(string parameter)
        {
            switch (parameter)
            {
                case "AddRole": if (!PermissionManager.ProtectCommand("E0092CDA-6987-4B21-A757-9F549DB01C18", EditCommandPermissionId)) return; break;
                case "EditRole": if (!PermissionManager.ProtectCommand("E0092CDA-6987-4B21-A757-9F549DB01C18", EditCommandPermissionId)) return; break;
                case "DeleteRoles": if (!PermissionManager.ProtectCommand("E0092CDA-6987-4B21-A757-9F549DB01C18", DeleteCommandPermissionId)) return; break;
            }

            switch (parameter)
            {
                case "AddRole": StartAddRole(); break;
                case "EditRole": StartEditRole(); break;
                case "DeleteRoles": StartDeleteRoles(SelectedItems); break;
                case "ToggleArchived": StartToggleArchived(); break;
                default: throw new NotImplementedException();
            }
        }
        #endregion

        private void StartAddRole()
        {
            // A new role starts with a blank entity. Its Id stays 0 until saved, which DeleteRoles
            // relies on.
            var role = new MemberRoleViewModel(new MemberRoleModel() { Role = new MitgliederFunktionen() });
            EditRoleByDialog(role, true);
        }

        private void StartEditRole()
        {
            EditRoleByDialog(SelectedItem);
        }

        /// <summary>
        /// The edit view model is disposed when this method returns, so its Rang must be copied to
        /// the role before then.
        /// </summary>
        private void EditRoleByDialog(MemberRoleViewModel role, bool isAdd = false)
        {
            var dialog = this.GetDialogService("EditRoleDialog");
            
            using var vm = new Editing.MemberRoleEditViewModel(role);
            var title = isAdd ? "Funktion hinzufügen" : "Funktion bearbeiten";
            var result = dialog.ShowDialog(MessageButton.OKCancel, title, vm);
            // Only OK is taken as confirmation; closing the dialog by any other route discards
            // the edit.
            if (result == MessageResult.OK)
            {
                role.Rang = vm.Rang;
                // The role is added to the list only after OK. A cancelled add is simply dropped.
                if (isAdd) Items.Add(role);
                role.SaveData();
                
                // Reorder
                var items = new ObservableCollection<MemberRoleViewModel>();
                // Items is replaced by a new collection sorted by Rang, then LsbNr, then
                // Zeitraum.Bis ascending, so the edited or added role moves to its place.
                foreach (var item in Items.OrderBy(i => i.Rang).ThenBy(i => i.LsbNr).ThenBy(i => i.Zeitraum.Bis))
                {
                    items.Add(item);
                }
                Items = items;
            }
            else
            {
                // Restores the values that the dialog changed on the shared role object.
                role.RestoreOriginalValues();
            }

        }
        
        /// <summary>
        /// The plural forms follow the count: one role gives "Funktion ... soll", and two or more
        /// give "Funktionen ... sollen".
        /// </summary>
        private void StartDeleteRoles(IEnumerable<MemberRoleViewModel> roles)
        {
            var isMoreThanOne = roles.Count() > 1;
            var funktion = isMoreThanOne ? "Funktionen" : "Funktion";
            var soll = isMoreThanOne ? "sollen" : "soll";
            var title = isMoreThanOne
                ? "Funktionen löschen"
                : "Funktion löschen";
            var funktionen = string.Join(", ", roles.Select(r => r.Funktionsname));
            var message = $"Sind Sie sicher das die {funktion}: {funktionen} gelöscht werden {soll}?";

            var result = Msg.Show("Funktionen", title, message, MsgButtons.YesNo,
                MsgIcons.Question);
            if (result != MsgResult.Yes) return;

            // Takes a snapshot of the roles first, so the loop in DeleteRoles works on a fixed set
            // while it removes items from Items.
            DeleteRoles(roles.ToArray());
        }

        private void DeleteRoles(MemberRoleViewModel[] roles)
        {
            foreach (var role in roles)
            {
                // An Id of 0 marks a role that was never saved, so there is nothing to delete in
                // the database.
                if (role.Id == 0)
                {
                    Items.Remove(role);
                    continue;
                }

                // The row is marked with DeletedNow and saved rather than removed. The load query
                // leaves out rows whose TechDaten.Geloescht is set.
                role.Techdaten.DeletedNow();
                role.SaveData();
                Items.Remove(role);
            }
        }

        private void StartToggleArchived()
        {
            // The flag is flipped before reloading, because LoadDataAsync reads it inside its
            // query filter.
            ShowObsoleteEntries = !ShowObsoleteEntries;
            LoadData(new LoadEventMessage(this, LoadReasons.Refresh));
        }

        #region data managing
        /// <summary>
        /// Being async void, callers get control back at the first await, before Items has been
        /// replaced.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            await LoadDataAsync();
        }

        private async Task LoadDataAsync()
        {
            await using var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));

            // Keeps rows that are not deleted and, unless ShowObsoleteEntries is set, whose
            // Zeitraum.Bis is empty or later than now. For example, a role that ended yesterday is
            // hidden by default. The member name and LsbNr are taken through navigation properties
            // in the same query.
            var states = await db.MitgliederFunktionen
                .AsNoTracking()
                    .Where(m => !m.TechDaten.Geloescht
                    && (ShowObsoleteEntries || (!m.Zeitraum.Bis.HasValue || (m.Zeitraum.Bis > DateTime.Now))))
                    .Select(m => new MemberRoleModel
                    {
                        Role = m,
                        MemberName = m.Mitglied.Name,
                        LsbNr = m.Funktion.LsbNr
                    }).OrderBy(m => m.Role.Rang).ThenBy(m => m.LsbNr).ThenByDescending(m => m.Role.Zeitraum.Bis)
                .ToArrayAsync();

            var items = new ObservableCollection<MemberRoleViewModel>();
            foreach (var item in states.Select(f => new MemberRoleViewModel(f)))
                items.Add(item);
            Items = items;
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Reports that saving is needed as soon as any single role has changes.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return Items.Any(i => i.HasChanges);
        }

        public override bool SaveData(SaveEventMessage data)
        {
            // Saving is gated by the edit permission. A denied check returns false and saves
            // nothing.
            if (!PermissionManager.ProtectCommand("E0092CDA-6987-4B21-A757-9F549DB01C18", EditCommandPermissionId)) return false;

            foreach (var role in Items)
            {
                if (role.HasChanges)
                    role.SaveData();
            }
            return true;
        }
        #endregion

        #region ISupportsActionMenu members
        public ActionItemBase[] ActionMenuItems => GetActionMenu();
        /// <summary>
        /// The array holds the context entries, a separator and the toggle. With the three context
        /// items that makes length 5: indices 0 to 2 copied, 3 the separator, 4 the toggle.
        /// </summary>
        private ActionItemBase[] GetActionMenu()
        {
            var contextMenu = GetContextMenu();
            int index = 0;
            var menu = new ActionItemBase[contextMenu.Length + 2];
            contextMenu.CopyTo(menu.AsSpan(index, contextMenu.Length));
            index += contextMenu.Length;
            menu[index] = new ActionSeparatorItem();
            index++;
            menu[index] = new ActionItem("Ungültige Funktionen ein/ausblenden", "eye", ActionCommand, "ToggleArchived");

            return menu;
        }

        /// <summary>
        /// A new array is built on every read, so both menus always share the same entries.
        /// </summary>
        public ActionItemBase[] ContextMenuItems => GetContextMenu();
        private ActionItemBase[] GetContextMenu()
        {
            return new ActionItemBase[]
            {
                new ActionItem("Funktion hinzufügen...", "symbol-add-small", ActionCommand, "AddRole"),
                new ActionItem("Funktion bearbeiten...", "tool-pencil-small", ActionCommand, "EditRole"),
                new ActionItem("Funktion(en) löschen", "trash-small", ActionCommand, "DeleteRoles")
            };
        }

        public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
        #endregion
    }
}
