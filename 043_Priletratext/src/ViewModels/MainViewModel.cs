/*
 * Drives the main text-block browser. It loads the categories visible to the signed-in client and
 * selects the first top-level one. It then fills Items with that category's child categories,
 * followed by its non-deleted text blocks. Non-empty search text replaces this view with matching
 * text blocks from all categories, and clearing the text restores the category view. Row actions
 * arrive as strings through RowActionCommand and go to OperationManager for sending, copying,
 * editing and hotkeys. IsBusy and BusyContent are set while categories, category contents or
 * search results load.
 */
using DevExpress.Mvvm;
using Priletra.text.Managers;
using Priletra.text.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Components.Commands;
using Raldero.connect.core.Clients.Extensions;
using Priletra.text.ExternalApi;

namespace Priletra.text.ViewModels
{
	public class MainViewModel : ViewModelBase
	{
		/// <summary>
		/// Static, so every MainViewModel shares these dialog buttons; each constructor call
		/// replaces them.
		/// </summary>
		private static UICommand OkDialogCommand = null;
		private static UICommand CancelDialogCommand = null;

        /// <summary>
        /// Mixed list bound to the view: it holds both TextbausteinCategoryViewModel and
        /// TextbausteinViewModel entries, so consumers test the type of SelectedItem.
        /// </summary>
        public ObservableCollection<ViewModelBase> Items { get; } = new ObservableCollection<ViewModelBase>();
        public MainViewModel()
		{
			NavigateCategoryCommand = new RelayCommand<TextbausteinCategoryViewModel>(NavigateCategoryCommandExecuted, NavigateCategoryCommandCanExecute);
			// RowActionCommand binds to the string overloads of the same method names, not to the
			// category overloads used one line above.
			RowActionCommand = new RelayCommand<string>(NavigateCategoryCommandExecuted, NavigateCategoryCommandCanExecute);
			OkDialogCommand = new UICommand() { Id = MessageResult.OK, Caption = "_Speichern & schließen", IsCancel = false, IsDefault = true };
			CancelDialogCommand = new UICommand() { Id = MessageResult.Cancel, Caption = "Abbre_chen und Änderungen verwerfen", IsCancel = true, IsDefault = false };
			// Hotkeys are reloaded before data loading starts, so the hotkey checks in the row
			// action CanExecute see the saved hotkeys.
			HotKeyListeViewModel.Instance.ReloadHotKeysFromSettings();
			LoadData();
		}

		public List<TextbausteinCategoryViewModel> Categories
		{
			get { return GetValue<List<TextbausteinCategoryViewModel>>(); }
			set { SetValue(value); }
		}

		public TextbausteinCategoryViewModel SelectedCategory
		{
			get { return GetValue<TextbausteinCategoryViewModel>(); }
			set { SetValue(value, OnSelectedCategoryChanged); }
		}

		/// <summary>
		/// Setting SelectedCategory to null, for example when no root category exists, leaves Items
		/// unchanged.
		/// </summary>
		private void OnSelectedCategoryChanged()
		{
			if (SelectedCategory != null)
			{
				LoadDataBySelectedCategory();
			}
		}

		/// <summary>
		/// Child categories are added before the text blocks. Example: if category 5 has children 7
		/// and 9, Items shows 7 and 9 first, then the entries filtered to 5, sorted by title.
		/// </summary>
		private async void LoadDataBySelectedCategory()
		{
			SetBusy("Ansicht wird geladen...");

			Items.Clear();
			// Copied before the await so both loads use the same ID even if the selection changes
			// meanwhile.
			var CategoryId = SelectedCategory.ID;
			AddCategoryItems(CategoryId);
			await LoadTextbausteineByCategory(CategoryId);

			ClearBusy();
		}

		public Visibility CategorySelectionVisibility
		{
			get { return GetValue<Visibility>(); }
			set { SetValue(value); }
		}

		private async Task LoadTextbausteineByCategory(int CategoryId)
		{
			var datasvc = Raldero.connect.QlIdClient.Desktop.Managers.IdentityManager.Instance.IdClient.CreateDataClient();
			// The filter registrations are expanded so the Where clause can match entries linked
			// to CategoryId; entries marked as deleted are excluded.
			var Result = await datasvc.Textbausteine.ExpandProperty(x => x.TextbausteinfilterReg).Where(x => x.TextbausteinfilterReg.Any(f => f.TextbausteinfilterID == CategoryId) && x.TechDaten.Geloescht == false).OrderBy(x => x.Titel).ToArrayAsync();

			foreach (var Item in Result.Select(x => new TextbausteinViewModel(x, this)))
			{
				Items.Add(Item);
			}
		}

		private void AddCategoryItems(int CategoryId)
		{
			// Depends on Categories already being loaded. Root categories have no ParentID, so
			// they only appear when navigating from a level above them.
			var Result = Categories.Where(x => x.ParentID.HasValue && x.ParentID.Value == CategoryId);
			foreach (var Item in Result)
			{
				Items.Add(Item);
			}
		}

		public ViewModelBase SelectedItem
		{
			get { return GetValue<ViewModelBase>(); }
			set { SetValue(value); }
		}


		public string SearchText
		{
			get { return GetValue<string>(); }
			set { SetValue(value, OnSearchTextChanged); }
		}

		private void OnSearchTextChanged()
		{
			// A non-empty search hides category selection and ignores the current category. An
			// empty string goes back to reloading the selected category.
			if (!string.IsNullOrEmpty(SearchText))
			{
				CategorySelectionVisibility = Visibility.Collapsed;
				Items.Clear();

				LoadSearchResultsAsync(SearchText);
			}
			else
			{
				CategorySelectionVisibility = Visibility.Visible;
				LoadDataBySelectedCategory();
			}
		}

		private async void LoadSearchResultsAsync(string Text)
		{
			SetBusy("Einträge werden gesucht...");

			var datasvc = Raldero.connect.QlIdClient.Desktop.Managers.IdentityManager.Instance.IdClient.CreateDataClient();
			// Case-insensitive substring match on title or body. For example, "gruß" finds both
			// "Gruß" in a title and "GRUSS" only if lowercasing maps them equal.
			var Result = await datasvc.Textbausteine.Where(x => x.TechDaten.Geloescht == false && (x.Titel.ToLower().Contains(Text.ToLower()) || x.Text.ToLower().Contains(Text.ToLower()))).OrderBy(x => x.Titel).ToArrayAsync();

			foreach (var Item in Result.Select(x => new TextbausteinViewModel(x, this)))
			{
				Items.Add(Item);
			}

			ClearBusy();
		}

		public RelayCommand<TextbausteinCategoryViewModel> NavigateCategoryCommand { get; }

		private bool NavigateCategoryCommandCanExecute(TextbausteinCategoryViewModel Parameter)
		{
			return (Parameter != null);
		}

		private void NavigateCategoryCommandExecuted(TextbausteinCategoryViewModel Parameter)
		{
			SelectedCategory = Parameter;
		}

		public RelayCommand<string> RowActionCommand { get; }

		/// <summary>
		/// Decides which row actions are enabled. For a selected text block, ADDHOTKEY and
		/// DELHOTKEY are mutually exclusive because they test opposite results of ItemHasHotkey.
		/// GOBACK needs a current category that has a parent, and unknown strings are always
		/// disabled.
		/// </summary>
		private bool NavigateCategoryCommandCanExecute(string Parameter)
		{
			switch (Parameter)
			{
				case "DOUBLECLICK":
				case "SENDTOWINDOW":
				case "COPY":
				case "EDIT":
					return (SelectedItem != null);

				case "ADDHOTKEY":
					return ((SelectedItem != null) && (SelectedItem is TextbausteinViewModel) && (!OperationManager.Instance.ItemHasHotkey(SelectedItem as TextbausteinViewModel)));

				case "DELHOTKEY":
					return ((SelectedItem != null) && (SelectedItem is TextbausteinViewModel) && (OperationManager.Instance.ItemHasHotkey(SelectedItem as TextbausteinViewModel)));

				case "GOBACK":
					return ((SelectedCategory != null) && (SelectedCategory.ParentID != null));

				default:
					return false;
			}
		}

		private void NavigateCategoryCommandExecuted(string Parameter)
		{
			switch (Parameter)
			{
				// A double-click on a category navigates into it, while a double-click on a text
				// block sends its text to a window.
				case "DOUBLECLICK":
					if (SelectedItem is TextbausteinCategoryViewModel)
					{
						NavigateCategoryCommand.Execute(SelectedItem as TextbausteinCategoryViewModel);
					}
					else if (SelectedItem is TextbausteinViewModel)
					{
						OperationManager.Instance.SendTextToWindow(SelectedItem as TextbausteinViewModel);
					}
					break;

				case "SENDTOWINDOW":
					OperationManager.Instance.SendTextToWindow(SelectedItem as TextbausteinViewModel);
					break;

				case "COPY":
					OperationManager.Instance.CopyItemToClipboard(SelectedItem as TextbausteinViewModel);
					break;

				case "EDIT":
					// Passes the current category ID along with the selected row, whatever its
					// type.
					OperationManager.Instance.SendEditRequest(SelectedItem, SelectedCategory.ID);
					break;

				case "ADDHOTKEY":
					AddHotkeyByDialog();
					break;

				case "DELHOTKEY":
					DeleteHotkeyByDialog();
					break;

				case "GOBACK":
					// Single requires exactly one loaded category with the parent's ID; otherwise
					// it throws.
					SelectedCategory = Categories.Where(x => x.ID == SelectedCategory.ParentID.Value).Single();
					break;

				default:
					break;
			}
		}

		private void AddHotkeyByDialog()
		{
			var dialogService = this.GetService<IDialogService>();
			// The dialog starts from an empty gesture (Key.None), not from any existing hotkey.
			var viewModel = new HotkeyEditViewModel(new MyKeyGesture(System.Windows.Input.Key.None));
			var Result = dialogService.ShowDialog(new UICommand[] { OkDialogCommand, CancelDialogCommand }, "Tastenkürzel bearbeiten", viewModel);

			// The cast works because both dialog buttons use MessageResult values as their Id.
			var returnValue = (MessageResult)Result.Id;
			if (returnValue == MessageResult.OK)
			{
				// Edits are written back only on OK, so Cancel discards them and registers
				// nothing.
				viewModel.WriteValues();
				OperationManager.Instance.AddHotkey(viewModel, SelectedItem as TextbausteinViewModel);
			}
		}

		private void DeleteHotkeyByDialog()
		{
			OperationManager.Instance.DeleteHotkey(SelectedItem as TextbausteinViewModel);
		}


		public void LoadData()
		{
			// Without a signed-in user nothing loads and Categories stays unset.
			if (Raldero.connect.QlIdClient.Desktop.Managers.IdentityManager.User != null)
			{
				LoadCategoriesAsync();
			}
		}

		public async void LoadCategoriesAsync()
		{
			SetBusy("Kategorien werden geladen...");

			var datasvc = Raldero.connect.QlIdClient.Desktop.Managers.IdentityManager.Instance.IdClient.CreateDataClient();

			var ClientId = Raldero.connect.QlIdClient.Desktop.Managers.IdentityManager.Instance.IdClient.Result.User.ClientId;

			// Includes filters shared by all clients (no MandantID) and those of the user's own
			// client, skipping deleted ones. Example: with ClientId 3, MandantID null or 3 pass
			// and MandantID 4 is dropped.
			var Result = await datasvc.Textbausteinfilter.Where(x => (x.MandantID == null || x.MandantID.Value == ClientId) && x.TechDaten.Geloescht == false).OrderBy(x => x.Bezeichnung).ToArrayAsync();

			Categories = new List<TextbausteinCategoryViewModel>(Result.Select(x => new TextbausteinCategoryViewModel(x, this)));
			// Selecting a category triggers OnSelectedCategoryChanged, which loads the Items for
			// it.
			EvaluateSelectedCategory();

			ClearBusy();
		}

		private void EvaluateSelectedCategory()
		{
			// Takes the first root category in name order, or null if none exists.
			SelectedCategory = Categories.Where(x => x.ParentID == null).FirstOrDefault();
		}

		public bool IsBusy
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}

		public object BusyContent
		{
			get { return GetValue<object>(); }
			set { SetValue(value); }
		}

		private void SetBusy(object BusyContent)
		{
			this.BusyContent = BusyContent;
			IsBusy = true;
		}

		private void ClearBusy()
		{
			BusyContent = null;
			IsBusy = false;
		}
	}
}
