/*
 * Drives the Feinziele view for the active participant registration. LoadData resolves the
 * registration and its order type, then creates the list view model with its controller and hands
 * the load over to it. Until then Data is null and every action is disabled. All menu entries
 * share one string-parameter command whose CanExecute gates each action on the selection. For
 * printing, it builds print models from the visible entries and adds competences, goal links and
 * each entry's tasks.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;

using Priletra.life.Content.Doku.Feinziele.Controller;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Printing;

using Microsoft.Extensions.DependencyInjection;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;

namespace Priletra.life.Content.Doku.Feinziele.ViewModels
{
	public class FeinzieleViewModel : NavigationAwareDataViewModelBase, ISupportPrinting, ISupportsActionMenu, ISupportsTagsList
	{
		public PrintDocument PrintDocument { get; set; } = PrintDocument.TnFeinziele;
		public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;

		/// <summary>
		/// Data is still null here, so the command stays disabled until LoadData has run.
		/// </summary>
		public FeinzieleViewModel()
		{
			ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
		}

		public FeinzieleDataViewModel Data
		{
			get { return GetValue<FeinzieleDataViewModel>(); }
			set { SetValue(value); }
		}

		public Auftragstyp Auftragstyp { get; set; }

		public IEnumerable FilteredItems
		{
			get { return GetValue<IEnumerable>(); }
			set { SetValue(value); }
		}


		#region ActionMenu

		/// <summary>
		/// A new array is built on every read, and each entry sends its key string to
		/// ActionCommand.
		/// </summary>
		public ActionItemBase[] ActionMenuItems
		{
			get
			{
				return new ActionItemBase[]
				{
					new ActionItem("Ziel hinzufügen...", "symbol-add-small", ActionCommand, "ADD"),
					new ActionItem("Ziel bearbeiten...", "tool-pencil-small", ActionCommand, "EDIT"),
					new ActionItem("Ziel weiterführen...", "clipboard-copy-small", ActionCommand, "DUPLICATE"),
					new ActionSeparatorItem(),
					new ActionItem("Auswahl in andere Tn übernehmen...", "clipboard-copy-add-filled-small", ActionCommand, "COPY"),
					new ActionSeparatorItem(),
					new ActionItem("Ziel(e) löschen...", "trash-small", ActionCommand, "DELETE"),
					new ActionSeparatorItem(),
					new ActionItem("Zur Wiedervorlage als Termin übernehmen...", "appointment-add-small", ActionCommand, "ADDTERMIN"),

				};
			}
		}

		public ActionItemBase[] ContextMenuItems => null;

		public Action<ISupportsActionMenu> UpdateActionMenuItems
		{
			// The getter casts the navigation view model, so it throws if that object does not
			// implement ISupportsActionMenu; setting the property always throws.
			get { return ((ISupportsActionMenu)NavigationViewModel).UpdateActionMenuItems; }
			set { throw new NotSupportedException("Setter isn't supported!"); }
		}

		public RelayCommand<string> ActionCommand { get; }
		private void ActionCommandExecuted(string actionName)
		{
			switch (actionName)
			{
				case "ADD":
					Data.StartAdd();
					break;

				// DCEDIT has no menu entry. When the navigation view model is in dialog-result
				// mode, it invokes the dialog's return action instead of opening the editor.
				case "DCEDIT":
					if (NavigationViewModel is ISupportDialogResult dcContext && dcContext.ReturnDialogResult)
					{
						dcContext.ReturnDialogResultAction.Invoke();
					}
					else
					{
						Data.StartEdit();
					}
					break;

				case "EDIT":
					Data.StartEdit();
					break;

				case "DUPLICATE":
					Data.StartDuplicate();
					break;

				case "COPY":
					Data.StartCopyToTn();
					break;

				case "DELETE":
					Data.StartDelete();
					break;

				case "ADDTERMIN":
					Data.StartAddTermin();
					break;

				// Unknown names throw here, while ActionCommandCanExecute answers false for them.
				default:
					throw new ArgumentException($"Parameter '{actionName}' not supported!");
			}
		}

		private bool ActionCommandCanExecute(string actionName)
		{
			if (Data == null)
				return false;

			switch (actionName)
			{
				case "ADD":
					return true;

				case "DCEDIT":
				case "EDIT":
					return Data.SelectedItem != null;

				case "COPY":
					return Data.SelectedItem != null;

				case "DUPLICATE":
					return Data.SelectedItem != null;

				// Delete works on the whole selection, so any selected entry enables it; the other
				// actions use the single SelectedItem.
				case "DELETE":
					return Data.SelectedItems.Any();

				case "ADDTERMIN":
					return Data.SelectedItem != null;

				default:
					return false;
			}
		}
		#endregion

		public override void LoadData(LoadEventMessage data)
		{
			// FeinzieleDataViewModel.LoadData replaces this busy message and later clears it,
			// calling SetBusy and ClearBusy on this view model.
			SetBusy("Ansicht wird vorbereitet...");

			var registration = MainModule.TeilnehmerOperations.GetActiveRegistration();
			// The order type comes from the abbreviation of the registration's order and is later
			// passed to each task list built for printing.
			Auftragstyp = AufträgeManager.GetOrderTypeEnum(registration.Auftrag.Typ.Kuerzel);
			// The dialog service is passed as a delegate, so the controller reads it when needed
			// rather than at construction.
			Data = new FeinzieleDataViewModel(this, new FeinzieleDataController(registration, () => DialogService));

			Data.LoadData(data);
		}

		public override bool LoadDataRequested(LoadEventMessage data)
		{
			return true;
		}

		public override bool SaveDataRequested(SaveEventMessage data)
		{
			return true;
		}

		public override bool SaveData(SaveEventMessage data)
		{
			return Data.SaveData(data);
		}

		#region print
		public int? PrintSubId { get; set; }
		public bool OneTimeDefinitionRequest { get; set; }
		public bool IsExport { get; set; }

		public NavigationProperties GetPrintNavigationParameter()
		{
			var navs = new NavigationProperties("Feinziele");
			// Aufgaben is followed down into its Items, while Kompetenz and ZielZuordnungen sit
			// one level below Feinziele.
			navs.Add("Aufgaben").Add("Items");
			navs.Add("Kompetenz");
			navs.Add("ZielZuordnungen");
			return navs;
		}

		public System.Collections.Generic.Dictionary<string, object> GetPrintVariables()
		{
			return new System.Collections.Generic.Dictionary<string, object>();
		}

		public async Task<object> GetPrintDataAsync()
		{
			// With a selection, only entries that are both visible and selected are printed:
			// visible A, B, C with selected B, D gives B. Without a selection, every visible entry
			// is printed.
			var relevantItems = (Data.SelectedItems.Any()
					? FilteredItems.OfType<FeinzielViewModel>().Intersect(Data.SelectedItems)
					: FilteredItems.OfType<FeinzielViewModel>())
				.ToArray();

			var registration = MainModule.TeilnehmerOperations.GetActiveRegistration();
			var serviceProvider = App.Host.Services;

			var entryLinksController = serviceProvider.GetService<EntryLinksController>();
			// Links are fetched once for the whole registration and then split per entry by
			// ChildEntryId.
			var zuordnungen = await entryLinksController.GetEntryLinkDataAsync(Raldero.Enums.EntryType.Feinziel, registration.ID, false);

			var feinziele = relevantItems
				.Select(x => new Models.FeinzielPrintModel(x, Data.Controller.Kompetenzen, zuordnungen.Where(y => y.ChildEntryId == x.Id).ToArray()))
				.ToArray();

			// read all the job rows
			foreach (var item in feinziele)
			{
				// Each entry's tasks are loaded one after another through a read-only task list
				// view model.
				var aufgabenVm = new AufgabenViewModel(item.Id, Auftragstyp, true);
				var aufgaben = await aufgabenVm.LoadDataAsync();
				aufgabenVm.InitializeData(aufgaben);

				item.Aufgaben = aufgabenVm.Items
					.Select(x => new Models.FeinzielAufgabenPrintModel(x))
					.ToArray();
			}

			return feinziele;
		}

		public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
		{ }

		public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
		{
			return Task.CompletedTask;
		}

		public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
		{ }

		public void PrintFinished(object sender, EventArgs e)
		{ }


		#endregion print

		/// <summary>
		/// The getter yields null until LoadData has created Data.
		/// </summary>
		public CategoryDisplayViewModel[] AvailableTags { get => Data?.AvailableTags; set => Data.AvailableTags = value; }
	}

}
