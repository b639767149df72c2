/*
 * Manages the list of invoice configuration entries (`Rechnungskonfig`) for the current client.
 * `LoadDataAsync` fills `Items` with the non-deleted rows, ordered by `Rechnungsart`. A single
 * string-parameter `RelayCommand` drives add, edit, duplicate and delete, and both the action menu
 * and the context menu expose it. Add, duplicate and edit run a modal dialog that repeats until
 * the value validates or the user cancels. Delete flags each selected entry as deleted and writes
 * it back. Changes are stored per item through `UpdateItemAsync`, while `SaveData` does no work.
 */
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Finanzen.Rechnung.StandardTexte.ViewModels.Editing;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Microsoft.EntityFrameworkCore;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Priletra.life.Infrastructure;

namespace Priletra.life.Content.Finanzen.Rechnung.StandardTexte.ViewModels
{
    internal class StandardTexteViewModel : ListDataItemsViewModel<StandardTextViewModel>, ISupportsActionMenu
	{
		public const string ViewPermissionId = "545D91CA-5E0C-4C55-82EA-484F22789C16";
		public StandardTexteViewModel()
		{
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        }

		#region Commands

		public RelayCommand<string> ActionCommand { get; }

        /// <summary>
        /// "Add" is always enabled. "Edit" and "Duplicate" need a `SelectedItem`, "Delete" needs at
        /// least one entry in `SelectedItems`, and any other parameter is disabled.
        /// </summary>
        private bool ActionCommandCanExecute(string parameter)
        {
            return parameter switch
            {
                "Add" => true,
                "Edit" or "Duplicate" => SelectedItem != null,
                "Delete" => SelectedItems.Any(),
                _ => false
            };
        }

        /// <summary>
        /// "Duplicate" reuses the add path with the selected entry as template. `SelectedItems` is
        /// copied to an array, so the delete loop works on a fixed set while entries leave `Items`.
        /// </summary>
        private void ActionCommandExecuted(string parameter)
        {
            switch (parameter)
            {
                case "Add":
                    StartAddKonfig();
                    break;
                case "Edit":
                    StartEditKonfig(SelectedItem);
                    break;
                case "Duplicate":
                    StartAddKonfig(SelectedItem);
                    break;
                case "Delete":
                    StartDeleteKonfig(SelectedItems.ToArray());
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

		/// <summary>
		/// The confirmation lists the display names of all selected `KonfigArt` values, joined by
		/// commas, in singular or plural wording. On Yes, each entry is marked deleted, written
		/// back and removed from `Items`. The selection then moves to the first remaining entry, or
		/// to null when the list is empty.
		/// </summary>
		private async void StartDeleteKonfig(StandardTextViewModel[] selectedItems)
		{
			if (!selectedItems.Any()) { return; }
			var multi = selectedItems.Length > 1;
			var konfigArt = string.Join(", ", selectedItems.Select(i => 
				EnumHelper<RechnungKonfigArten>.GetDisplayName(i.KonfigArt)));
			var message = (multi ? $"Sind Sie sicher, dass die Standardwerte für {konfigArt} gelöscht werden sollen?" :
					$"Sind Sie sicher, dass der Standardwert für {konfigArt} gelöscht werden soll?");
			var result = Msg.Show("Standard-Vorgangsdaten", "Vorgangsdaten löschen", message
				, MsgButtons.YesNo, MsgIcons.Question, MsgResult.None, null);
			if (result == MsgResult.Yes)
			{
				foreach (var item in selectedItems)
				{
					item.Techdaten.DeletedNow();
					await item.UpdateItemAsync();
					Items.Remove(item);
				}
				SelectedItem = Items.FirstOrDefault();
			}
		}

		/// <summary>
		/// Refuses to add once `Items.Count` equals the product of the name counts of the two
		/// enums; with 3 and 4 names, 12 entries block any further add. A new entry starts for the
		/// current client as `Nummernkreislauf` with `Rechnungsart` 0, unless a template overwrites
		/// it through `WriteValues`.
		/// </summary>
		private void StartAddKonfig(StandardTextViewModel? template = null)
		{
			var maxKonfigArtsValue = Enum.GetNames<RechnungArten>().Count();
			var maxRechnungsartsValue = Enum.GetNames<RechnungKonfigArten>().Count();
			// Alle möglichen Konfigkombinationen bereits vorhanden?
			if (Items.Count == (maxKonfigArtsValue * maxRechnungsartsValue))
			{
				_ = Msg.Show("Standard-Vorgangsdaten", "Keine weiteren Vorgangsdaten verfügbar",
					"Es können keine weiteren Vorgangsdaten erstellt werden, weil bereits alle erstellt wurden. Wenn Sie die Daten für einen Vorgang bearbeiten wollen müssen Sie den entsprechenden Eintrag bearbeiten.");
				return;
			}
			var wizard = template != null;
			// Dummy für ersten Default-Wert erstellen
			var konfig = new Rechnungskonfig {
				MandantID = IdentityManager.ClientId,
				KonfigArt = (int)RechnungKonfigArten.Nummernkreislauf,
				Rechnungsart = 0
			};
			// Template verwenden, falls vorhanden
			if (wizard)
			{
				template!.WriteValues(konfig);
            }
			var konfigVM = new StandardTextViewModel(konfig);
			EditKonfigByDialog(konfigVM, true);
		}

		private void StartEditKonfig(StandardTextViewModel konfig)
		{
			EditKonfigByDialog(konfig);
		}

		/// <summary>
		/// The edit view model receives a copy of the current list together with the entry. The
		/// dialog reopens until OK is pressed with a valid value. On Cancel the entry's original
		/// values are restored and nothing is added. A new entry joins `Items` before it is
		/// persisted, and `editVm` is disposed only after the await completes.
		/// </summary>
		private async void EditKonfigByDialog(StandardTextViewModel konfig, bool isAdd = false)
		{
			IDialogService dialog = GetDialogService("EditDialog");
			using var editVm = new StandardTextEditViewModel(konfig, Items.ToList());
			var title = isAdd ? "Vorgangsdaten hinzufügen" : "Vorgangsdaten bearbeiten";
			do
			{
				if (dialog.ShowDialog(MessageButton.OKCancel, title, editVm) == MessageResult.Cancel)
				{
					konfig.RestoreOriginalValues();
					return;
				}
			}
			while (!IsValidWert(konfig));
			if (isAdd)
				Items.Add(konfig);
            await editVm.UpdateItemAsync();
		}

        /// <summary>
        /// Only `Nummernkreislauf` entries are checked. `Wert` must parse as an `int`, so "1000"
        /// passes while "10a", "" or "3000000000" fail. A failure shows an error and returns false,
        /// which reopens the dialog.
        /// </summary>
        private bool IsValidWert(StandardTextViewModel konfig)
        {
			// Für den Nummernkreislauf muss der Wert eine Ganzzahl sein.
			if (konfig.KonfigArt == RechnungKonfigArten.Nummernkreislauf)
			{
				if (!int.TryParse(konfig.Wert, out _))
				{
                    Msg.Show("Standard-Vorgangsdaten", "Validierungsfehler",
						"Die Bearbeitung kann nicht abgeschlossen werden.<br>Bei einem Nummernkreislauf muss der Wert eine Ganzzahl sein.<br>Korrigieren Sie die Eingabe oder brechen Sie den Vorgang ab.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
					return false;
                }
			}
			return true;
        }
        #endregion Commands

        #region Laden / Speichern
        /// <summary>
        /// Opens a fresh data context for each load and disposes it afterwards. The rows are read
        /// without tracking, wrapped as `StandardTextViewModel` and assigned to `Items` in one
        /// step, replacing the previous collection.
        /// </summary>
        async Task LoadDataAsync()
		{
			using (var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync)))
			{
				var query = db.Rechnungskonfig
					.AsNoTracking()
				    .Where(r => r.MandantID == IdentityManager.ClientId && !r.TechDaten.Geloescht)
				    .OrderBy(r => r.Rechnungsart);

                var dbData = await query.ToArrayAsync();
				var items = new ObservableCollection<StandardTextViewModel>();
				foreach (var dbK in dbData.Select(d => new StandardTextViewModel(d)))
				{
					items.Add(dbK);
				}
				Items = items;
			}
		}

		/// <summary>
		/// `async void`, so the caller regains control before `Items` has been replaced.
		/// </summary>
		public async override void LoadData(LoadEventMessage data)
		{
			await LoadDataAsync();
		}
		public override bool LoadDataRequested(LoadEventMessage data)
		{
			return true;
		}
		#endregion Laden / Speichern

		/// <summary>
		/// Save requests are declined and `SaveData` reports success without work, because entries
		/// are stored one by one from the command handlers.
		/// </summary>
		public override bool SaveDataRequested(SaveEventMessage data)
		{
			return false;
		}
		public override bool	SaveData(SaveEventMessage data)
		{
			return true;
		}

		#region ISupportsActionMenu

		/// <summary>
		/// The action menu and the context menu show the same items, built anew on each read.
		/// </summary>
		public ActionItemBase[] ActionMenuItems => GetActionMenu();

		private ActionItemBase[] GetActionMenu() => GetContextMenu().ToArray();

		public ActionItemBase[] ContextMenuItems => GetContextMenu();

		private ActionItemBase[] GetContextMenu()
		{
            return [
                new ActionItem("Vorgangsdaten hinzufügen...", "symbol-add-small", ActionCommand, "Add"),
                new ActionItem("Vorgangsdaten bearbeiten...", "tool-pencil-small", ActionCommand, "Edit"),
                new ActionItem("Vorgangsdaten duplizieren...", "clipboard-copy-small", ActionCommand, "Duplicate"),
                new ActionSeparatorItem(),
                new ActionItem("Vorgangsdaten löschen...", "trash-small", ActionCommand, "Delete"),
            ];
        }

		public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

		#endregion ISupportsActionMenu
	}
}
