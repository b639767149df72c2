/*
 * Manages the Lehrmittel rows of the active Auftrag as a list of entry view models backed by the
 * AuftraegeLehrmittel table. LoadData stores the active order id and starts an asynchronous load
 * of every row not flagged as deleted. Add, edit and duplicate show a modal edit dialog in a loop
 * and save through a fresh data context per operation. A failed save shows a Retry/Cancel message,
 * and Retry runs the save again. Delete sets deletion flags on each selected item and saves them
 * through the edit path, so rows stay in the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Resources;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Auftrag
{
	public class LehrmittelViewModel : ListDataItemsViewModel<LehrmittelEntryViewModelBase>
	{
		/// <summary>
		/// Shared dialog buttons: the OK Id triggers a save, and the Cancel Id closes the dialog
		/// without saving.
		/// </summary>
		private static readonly UICommand OkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsDefault = true, IsCancel = false };
		private static readonly UICommand CancelDialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsDefault = false, IsCancel = true };

		/// <summary>
		/// Set in LoadData. New rows are assigned to this order, and LoadDataAsync compares against
		/// it to drop results for an order that is no longer active.
		/// </summary>
		private int ActiveAuftragId;

	#region Konstruktoren
		public LehrmittelViewModel()
		{
			this.AddCommand = new RelayCommand("AddCommand", AddCommandExecuted, AddCommandCanExecute);
			this.EditCommand = new RelayCommand("EditCommand", EditCommandExecuted, EditCommandCanExecute);
			this.DuplicateCommand = new RelayCommand("DuplicateCommand", DuplicateCommandExecuted, DuplicateCommandCanExecute);
			this.DeleteCommand = new RelayCommand("DeleteCommand", DeleteCommandExecuted, DeleteCommandCanExecute);
		}
	#endregion Konstruktoren

	#region Properties
		#region HasItems
		/// <summary>
		/// Computed from Items on every read and not raised by themselves, so any code that changes
		/// Items must call ItemsChanged afterwards.
		/// </summary>
		public Visibility HasItemsVisibility => Items.Any().ToVisibility();

		public Visibility NotHasItemsVisibility => Items.Any().ToVisibilityReverse();

		private void ItemsChanged()
		{
			RaisePropertiesChanged(nameof(HasItemsVisibility), nameof(NotHasItemsVisibility));
		}
	#endregion HasItems
	#endregion Properties

	#region Commands
		#region AddCommand
		public RelayCommand AddCommand { get; private set; }

		private void AddCommandExecuted()
		{
			AddLehrmittelByDialog();
		}

		private bool AddCommandCanExecute()
		{
			return true;
		}

		/// <summary>
		/// Shows the dialog until a save succeeds or the user leaves it. With ItemToDuplicate the
		/// given copy is inserted; otherwise an empty item with quantity 1 is inserted.
		/// </summary>
		private async void AddLehrmittelByDialog(LehrwerkViewModel ItemToDuplicate = null)
		{
			const int NEW_QUANTITY = 1;

			Mouse.OverrideCursor = Cursors.Wait;

			var NewItem = ItemToDuplicate ?? new LehrwerkViewModel { Quantity = NEW_QUANTITY };
			var Dialog = GetDialogService("LehrmittelEditDialog");
			var EditItem = new LehrmittelEditViewModel<LehrwerkViewModel>(NewItem);

			var ShowDialog = true;
			while (ShowDialog)
			{
				var Result = Dialog.ShowDialog(new[]{ OkDialogCommand, CancelDialogCommand }, "Neues Lehrmittel", EditItem);
				// A null result, meaning the dialog closed without a command, ends the loop
				// without saving.
				if (Result == null)
					break;

				switch (Result.Id)
				{
					case MessageResult.OK:
						// If the save fails and the user cancels the error prompt, the result is
						// false and the dialog reopens with the entered values still in EditItem.
						ShowDialog = !await AddLehrmittelAsync(NewItem);
						if (!ShowDialog)
							ItemsChanged();
						break;

					default:
						ShowDialog = false;
						break;
				}
			}
		}

		/// <summary>
		/// Builds a new row for ActiveAuftragId with Art Allgemein and creation stamps, then copies
		/// the item's values in and inserts the row. It reads the saved row back into the item and
		/// adds and selects it in Items. The whole attempt repeats while the user picks Retry, and
		/// the method returns true only on success.
		/// </summary>
		private async Task<bool> AddLehrmittelAsync(LehrmittelEntryViewModelBase Item)
		{
			var Result = false;

			var db = ConnectionManager.NewDataContext("LehrmittelViewModel::AddLehrmittelAsync");
			while (true)
			{
				try
				{
					var Lehrmittel = new AuftraegeLehrmittel
					{
						AuftragID = ActiveAuftragId,
						Art = (int)Raldero.Types.Enums.Lehrmittelarten.Allgemein,
						TechDaten = new TechDatenType
						{
							ErstelltUser = MainModule.ActUser.Acronym,
							ErstelltDatum = DateTime.Now
						}
					};

					Item.WriteValues(Lehrmittel);
					db.AuftraegeLehrmittel.Add(Lehrmittel);
					await db.SaveChangesAsync();

					Item.ReadValues(Lehrmittel);
					Item.OriginalItem = Lehrmittel;

					Items.Add(Item);
					SelectedItem = Item;

					Log.Info($"Lehrmittel hinzugefügt: ID {Item.ID}");

					Result = true;
					break;
				}
				catch (Exception ex)
				{
					// Each attempt adds a fresh entity, so the failed one is detached to stop the
					// same context from inserting it again on the retry.
					foreach (var Entry in db.ChangeTracker.Entries<AuftraegeLehrmittel>().ToList())
						Entry.State = EntityState.Detached;
					if (!EvaluateOperationException("Lehrmittel hinzufügen", ex))
						break;
				}
			}
			// The context is disposed after the loop, both on success and when the user cancels.
			if (db != null)
				await db.DisposeAsync();

			return Result;
		}
		#endregion AddCommand

		#region EditCommand
		public RelayCommand EditCommand { get; private set; }

		private void EditCommandExecuted()
		{
			EditLehrmittelByDialog();
		}

		private bool EditCommandCanExecute()
		{
			return SelectedItem != null;
		}

		private async void EditLehrmittelByDialog()
		{
			Mouse.OverrideCursor = Cursors.Wait;

			// The dialog edits the same instance that is shown in the list, which is why Cancel
			// must call RestoreOriginalValues.
			var CurrentItem = (LehrwerkViewModel)SelectedItem;
			var Dialog = GetDialogService("LehrmittelEditDialog");
			var EditItem = new LehrmittelEditViewModel<LehrwerkViewModel>(CurrentItem);

			var ShowDialog = true;
			while (ShowDialog)
			{
				var Result = Dialog.ShowDialog(new[]{ OkDialogCommand, CancelDialogCommand }, "Lehrmittel bearbeiten", EditItem);
				if (Result == null)
					break;

				switch (Result.Id)
				{
					case MessageResult.OK:
						ShowDialog = !await UpdateLehrmittelAsync(CurrentItem);
						if (!ShowDialog)
							ItemsChanged();
						break;

					case MessageResult.Cancel:
						ShowDialog = false;
						CurrentItem.RestoreOriginalValues();
						break;

					default:
						ShowDialog = false;
						break;
				}
			}
		}

		/// <summary>
		/// Loads the row by Item.ID; SingleAsync throws unless exactly one row matches, which leads
		/// to the retry prompt. The change stamps are set and the row saved only if writing the
		/// item's values changed something. The method returns true even when nothing changed.
		/// </summary>
		private async Task<bool> UpdateLehrmittelAsync(LehrmittelEntryViewModelBase Item)
		{
			var Result = false;

			var db = ConnectionManager.NewDataContext("LehrmittelViewModel::UpdateLehrmittelAsync");
			while (true)
			{
				try
				{
					var Lehrmittel = await db.AuftraegeLehrmittel.SingleAsync(Lehrmittel => Lehrmittel.ID == Item.ID);
					Item.WriteValues(Lehrmittel);

					if (db.HasChanges())
					{
						Lehrmittel.TechDaten.GeaendertDatum = DateTime.Now;
						Lehrmittel.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
						await db.SaveChangesAsync();

						Item.ReadValues(Lehrmittel);
						Item.OriginalItem = Lehrmittel;

						Log.Info($"Lehrmittel bearbeitet: ID {Item.ID}");
					}

					Result = true;
					break;
				}
				catch (Exception ex)
				{
					if (!EvaluateOperationException("Lehrmittel bearbeiten", ex))
						break;
				}
			}
			if (db != null)
				await db.DisposeAsync();

			return Result;
		}
		#endregion EditCommand

		#region DuplicateCommand
		public RelayCommand DuplicateCommand { get; private set; }

		private void DuplicateCommandExecuted()
		{
			DuplicateLehrmittelByDialog();
		}

		private bool DuplicateCommandCanExecute()
		{
			return SelectedItem != null;
		}
		
		/// <summary>
		/// Copies the listed fields, but not ID or TechDaten, into a new item and runs the add
		/// dialog, so the copy is saved as a new row.
		/// </summary>
		private void DuplicateLehrmittelByDialog()
		{
			var Item = new LehrwerkViewModel {
				Type = SelectedItem.Type,
				Title = SelectedItem.Title,
				Manufacturer = SelectedItem.Manufacturer,
				Quantity = SelectedItem.Quantity,
				Price = SelectedItem.Price,
				Note = SelectedItem.Note,
				Comments = SelectedItem.Comments
			};

			AddLehrmittelByDialog(Item);
		}
		#endregion DuplicateCommand

		#region DeleteCommand
		public RelayCommand DeleteCommand { get; private set; }

		private void DeleteCommandExecuted()
		{
			DeleteLehrmittelByDialog();
		}

		private bool DeleteCommandCanExecute()
		{
			return SelectedItems.Any();
		}
		
		private async void DeleteLehrmittelByDialog()
		{
			var Count = SelectedItems.Count;
			// The array fixes the set of items to delete, so removing entries from Items during
			// the loop does not affect what is iterated.
			var TempItems = SelectedItems.ToArray();

			// With one selected item the message names its Title; with 3 it reads "Es werden die 3
			// ausgewählten Lehrmittel gelöscht". No is the default button.
			var Message =
				(Count == 1) ? $"Es wird das Lehrmittel \"{SelectedItem.Title}\" gelöscht.<br/><br/>Soll der Vorgang fortgesetzt werden?"
				: $"Es werden die {Count} ausgewählten Lehrmittel gelöscht.<br/><br/>Soll der Vorgang fortgesetzt werden?";
			var Result = Msg.Show("Löschen bestätigen", "Wirklich löschen?", Message, MsgButtons.YesNo, MsgIcons.Question, MsgResult.No);
			if (Result == MsgResult.Yes)
			{
				foreach (var Item in TempItems)
				{
					// Soft delete: the flags are saved through UpdateLehrmittelAsync and
					// LoadDataAsync filters on Geloescht. Only items whose save succeeds leave the
					// list; the others keep their flags set.
					var tdt = Item.TechDaten;
					tdt.Geloescht = true;
					tdt.GeloeschtDatum = DateTime.Now;
					tdt.GeloeschtUser = MainModule.ActUser.Acronym;

					if (await UpdateLehrmittelAsync(Item))
					{
						Log.Info($"Lehrmittel gelöscht: ID {Item.ID}");
						Items.Remove(Item);
					}
				}
				ItemsChanged();
			}
		}
		#endregion DeleteCommand
	#endregion Commands

	#region Methoden
		/// <summary>
		/// Logs the exception message and shows a Retry/Cancel prompt with Retry as default.
		/// Returning true for Retry makes the caller's loop try again.
		/// </summary>
		private bool EvaluateOperationException(string Action, Exception ex)
		{
			Log.Info($"{nameof(LehrmittelViewModel)}::\"{Action}\"-Exception: {ex.Message}");

			var Result = Msg.Show(Action, "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex);
			return Result == MsgResult.Retry;
		}

		public void Clear()
		{
			Items.Clear();
		}

		public override void LoadData(LoadEventMessage data)
		{
			// Clearing first removes the previous order's rows at once. LoadDataAsync is not
			// awaited, so LoadData returns before the new rows arrive.
			Clear();

			ActiveAuftragId = AuftragContainer.AktivAuftragID;

			LoadDataAsync();
		}

		private async void LoadDataAsync()
		{
			SetBusy("Lehrmittel werden geladen...");
			// A local copy is compared after the query. If a load for order 5 is running and the
			// user switches to order 7, ActiveAuftragId becomes 7 and the rows for order 5 are
			// discarded.
			var AuftragId = ActiveAuftragId;

			await using (var db = ConnectionManager.NewDataContext("LehrmittelViewModel::LoadDataAsync"))
			{
				var AuftraegeLehrmittel = await db.AuftraegeLehrmittel
						.Where(Lehrmittel => (Lehrmittel.AuftragID == AuftragId)
							&& !Lehrmittel.TechDaten.Geloescht)
						.ToArrayAsync();

				if (AuftragId == ActiveAuftragId)
					foreach (var Lehrmittel in AuftraegeLehrmittel)
						Items.Add(new LehrwerkViewModel(Lehrmittel));
			}

			ItemsChanged();

			ClearBusy();
		}

		/// <summary>
		/// Load and save requests are always accepted. SaveData has nothing to do because each
		/// command already writes its change to the database.
		/// </summary>
		public override bool LoadDataRequested(LoadEventMessage data) => true;

		public override bool SaveDataRequested(SaveEventMessage data) => true;

		public override bool SaveData(SaveEventMessage data) => true;
	#endregion Methoden
	}
}
