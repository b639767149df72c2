/*
 * Manages the responsibilities attached to one participation case (Teilnahmeverlauf): loading
 * them, gating menu actions by selection and permission, editing, deleting and copying them to the
 * person's other cases. LoadDataAsync must run first, because it fills Teilnahme and Items, which
 * the add, copy and debitor paths read. Outside the MA theme, two extra entries built from the
 * case itself (a debitor entry and an optional care-provider entry) join the list and use their
 * own dialog and delete paths instead of the base class. Commands pass from the action menu
 * through ActionCommandCanExecute and ActionCommandExecuted, and ProtectAction maps each generic
 * action to its permission key before running the callback. At most one Betreuer-type
 * responsibility is accepted on update, and DeleteByDialog refuses to remove it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Collections;
using Raldero.Infrastructure.Converters;
using Raldero.Types.Enums;
using Priletra.life.Content.Personen.Teilnahme;
using Priletra.life.Content.Teilnahme.Views;
using Priletra.life.data;
using Priletra.life.Enumerations;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Cases.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Resources;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Types;

namespace Priletra.life.Content.Teilnahme.ViewModels;

public class TnResponsibilitiesDataViewModel
	: ResponsibilitiesDataViewModelBase<TnResponsibilityViewModel, TeilnehmerZustaendigkeiten>
{
	/// <summary>
	/// Permission keys handed to PermissionManager; ViewPermissionId is checked for write access
	/// before any of the command-specific keys below.
	/// </summary>
	public const string ViewPermissionId = "6BAE1D91-58FE-432E-9F7F-1DA068017D13";
	public const string EditPbViewPermissionId = "D280B698-1B77-462B-B372-A072997E021E";
	public const string EditDebitorViewPermissionId = "FD93C2B0-4C04-480B-86FE-E1E545116096";
	public const string EditViewPermissionId = "3B627BBF-F9DE-4EF9-896F-668468840C20";
	public const string CopyViewPermissionId = "14B219E5-CE49-4C21-9100-535CB8A4B80B";
	public const string DeleteViewPermissionId = "7E0FDF73-9A95-4709-B64B-825E6C37855B";

	/// <summary>
	/// Case loaded by LoadDataAsync without change tracking; null until then, so copy and
	/// add-care-provider depend on a prior load.
	/// </summary>
	private Teilnahmeverlauf Teilnahme;

	public TnResponsibilitiesDataViewModel(ResponsibilitiesViewModel parent) : base(parent)
	{

	}

	public override ActionItemBase[] ActionMenuItems
	{
		get
		{
			// Built anew on each read; the two menu-only parameters are translated to ADD and
			// ADDMB in ActionCommandExecuted.
			return new ActionItemBase[]
			{
				new ActionItem("Zuständigkeit hinzufügen...", "symbol-add-small",
					ActionCommand, "AddFromActionMenu"),
				new ActionItem("Maßnahmebetreuung hinzufügen...", "symbol-add-small",
					ActionCommand, "AddMnbFromActionMenu"),
				new ActionItem("Gewählten Eintrag bearbeiten...", "tool-pencil-small",
					ActionCommand, "EDIT"),
				new ActionSeparatorItem(),
				new ActionItem("Gewählte Eintrag kopieren...", "clipboard-copy-small",
					ActionCommand, "COPY"),
				new ActionSeparatorItem(),
				new ActionItem("Gewählten Eintrag löschen...", "trash-small",
					ActionCommand, "DEL")
			};
		}
	}

	/// <summary>
	/// Casts the navigation view model, so a parent page of another type throws
	/// InvalidCastException.
	/// </summary>
	internal bool IsMa
	{
		// allow only for theme
		get { return ((TnPageViewModel)Parent.NavigationViewModel).IsMa; }
	}

	public override System.Type SourceEntityType
	{
		get { return typeof(Teilnahmeverlauf); }
	}

	/// <summary>
	/// Matches only Zustaendigkeiten rows flagged IstMaßnahmeZust.
	/// </summary>
	protected override Expression<Func<Zustaendigkeiten, bool>> AdditionalTypePredicate
	{
		get { return z => z.IstMaßnahmeZust; }
	}

	internal override bool ActionCommandCanExecute(string parameter)
	{
		switch (parameter)
		{
			case "ADDMB":
				// Maßnahmebetreuung - nur im KanditatInnen-Themen
				if (SelectedItem is TnDebitorResponsibilityViewModel)
				{
					// Only one care-provider entry may exist, so the add is disabled once the list
					// holds one.
					return !Items.Any(x => x is TnMbResponsibilityViewModel);
				}

				return false;
			case "AddMnbFromActionMenu":
				// Maßnahmebetreuung - nur im KanditatInnen-Themen
				return !Items.Any(x => x is TnMbResponsibilityViewModel) && !IsMa;
			case "ADD":
			case "AddFromActionMenu":
				return true;
			case "EDIT":
				return SelectedItem != null;
			case "COPY":
				// Debitor entries come from the case itself, so any debitor in the selection
				// blocks copying.
				return SelectedItems.Any() && !SelectedItems.Any(x => x is TnDebitorResponsibilityViewModel);
			case "DEL":
				// && binds tighter than ||: allowed when the selection has no debitor entry, or
				// when exactly one item is selected and it is a debitor.
				return SelectedItems.Any() &&
				       !SelectedItems.Any(x => x is TnDebitorResponsibilityViewModel) ||
				       (SelectedItems.Count == 1 && SelectedItem is TnDebitorResponsibilityViewModel);
		}

		return false;
	}

	internal override void ActionCommandExecuted(string action)
	{
		// Debitor-type entries and the menu's care-provider add bypass the base class and are
		// guarded by EditDebitorViewPermissionId instead of the per-action keys in ProtectAction.
		if (SelectedItem is TnDebitorResponsibilityViewModel || action == "AddMnbFromActionMenu")
		{
			if (!PermissionManager.AllowSavePage<TnPage>())
			{
				// Missing page save rights throw, while the two checks below merely end the action
				// quietly.
				throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung um diese Aktion auszuführen.");
			}

			if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess,
				    ViewPermissionId, false))
			{
				return;
			}

			if (!PermissionManager.ProtectCommand(ViewPermissionId, EditDebitorViewPermissionId, false))
			{
				return;
			}

			switch (action)
			{
				case "ADDMB":
				case "AddMnbFromActionMenu":
					StartAddMb();
					break;
				case "ADD":
				case "AddFromActionMenu":
					base.ActionCommandExecuted("ADD");
					break;
				case "EDIT":
					StartEditDebitor((TnDebitorResponsibilityViewModel)SelectedItem);
					break;
				case "DEL":
					StartDeleteDebitor((TnDebitorResponsibilityViewModel)SelectedItem);
					break;
				default:
					// COPY and any unknown action reach here while a debitor entry is selected.
					throw new ArgumentOutOfRangeException();
			}

			return;
		}

		// Maps menu-only parameters onto the names the base class handles; all other actions pass
		// through unchanged.
		base.ActionCommandExecuted(action switch
		{
			"AddFromActionMenu" => "ADD",
			"AddMnbFromActionMenu" => "ADDMB",
			_ => action
		});
	}

	internal override void ProtectAction(string actionName, Action callback)
	{
		if (!PermissionManager.AllowSavePage<TnPage>())
		{
			throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung, um diese Aktion auszuführen.");
		}

		// A failed view check returns without running the callback, so the action simply does
		// nothing.
		if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId, false))
		{
			return;
		}

		switch (actionName)
		{
			case "ADD":
				PermissionManager.ProtectCommand(EditViewPermissionId, Parent.Parent, callback, false);
				break;
			case "EDIT":
				// Editing the primary Betreuer needs its own key; every other type uses the
				// general edit key.
				if (SelectedItem?.Type?.Typ == Raldero.Types.Enums.Zuständigkeitsarten.Betreuer)
				{
					PermissionManager.ProtectCommand(EditPbViewPermissionId, Parent.Parent, callback, false);
				}
				else
				{
					PermissionManager.ProtectCommand(EditViewPermissionId, Parent.Parent, callback, false);
				}

				break;
			case "COPY":
				PermissionManager.ProtectCommand(CopyViewPermissionId, Parent.Parent, callback, false);
				break;
			case "DEL":
				PermissionManager.ProtectCommand(DeleteViewPermissionId, Parent.Parent, callback, false);
				break;
			default:
				throw new ArgumentException("Parameter '" + actionName + "' is not supported !");
		}
	}

	internal override TnResponsibilityViewModel CreateNewItem(TnResponsibilityViewModel template = null)
	{
		// New entries belong to the current case and start today with an open end; a template
		// overwrites these defaults through ReadValues.
		TnResponsibilityViewModel item = new TnResponsibilityViewModel(new TeilnehmerZustaendigkeiten
		{
			TeilnahmeverlaufID = Parent.SourceId,
			Zeitraum = new ZeitraumType
			{
				Von = DateTime.Now.Date
			}
		});

		if (template != null)
		{
			// set default values
			item.ReadValues(template.OriginalItem);
		}

		return item;
	}

	internal override ResponsibilityEditViewModel<TeilnehmerZustaendigkeiten> CreateNewEditItem(TnResponsibilityViewModel item)
	{
		var types = GetAllowedTypes(item);

		return new ResponsibilityEditViewModel<TeilnehmerZustaendigkeiten>(item, types)
		{
			
		};
	}

	internal override bool CanUpdateItem(TnResponsibilityViewModel item)
	{
		if (item.Type?.Typ == Raldero.Types.Enums.Zuständigkeitsarten.Betreuer)
		{
			// Compared by reference, so re-saving the existing Betreuer itself passes; a second
			// one is refused with a message.
			if (Items.Any(x => x != item && x.Type?.Typ == Raldero.Types.Enums.Zuständigkeitsarten.Betreuer))
			{
				// only one primary type ist allowed
				Msg.Show("Zuständigkeiten",
					"Vorgehensweise nicht möglich",
					"Es gibt bereits einen primären Betreuer. Es darf nur einen primären Betreuer geben." +
					"<br/><br/>Ändern Sie die Zuständigkeit oder brechen Sie den Vorgang ab.");

				return false;
			}
		}

		return base.CanUpdateItem(item);
	}

	internal override void DeleteByDialog(TnResponsibilityViewModel[] itemsToDelete)
	{
		// primary type is not allowed to delete
		if (itemsToDelete.Any(x => x.Type?.Typ == Raldero.Types.Enums.Zuständigkeitsarten.Betreuer))
		{
			Msg.Show("Zuständigkeiten",
				"Vorgehensweise nicht möglich",
				"Der primäre Betreuer darf nicht entfernt werden." +
				"<br/><br/>Der Vorgang wird abgebrochen.");

			return;
		}

		base.DeleteByDialog(itemsToDelete);
	}

	protected override async void StartCopy(TnResponsibilityViewModel[] Items)
	{
		await using var db = ConnectionManager.NewDataContext(nameof(StartCopy));
		// Every non-deleted case of the person, including the current one, so tnvs.Length counts
		// the source case too.
		var tnvs = Items
			.Select(x => {
				// Every selected item maps to the same person, so after Distinct the copies go to
				// that person's cases (the one they come from is skipped in CopyCore).
				return Teilnahme.TeilnehmerID;
			})
			.Distinct()
			.SelectMany(x => db.Teilnahmeverlauf.Where(t => t.TeilnehmerID == x && !t.TechDaten.Geloescht))
			.ToArray();

		// Asks for confirmation only when the selection spans more than one responsibility type.
		if (Items.Select(x => x.ZuständigkeitId).Distinct().Count() > 1)
		{
			var varyingResponsibilities = Raldero.Types.Enums.Zuständigkeitsarten.Betreuer.GetEnumDescription(true);
			// zuständigkeit
			string msg = "Zuständigkeitinnen";
			// Singular or plural follows SelectedItems, not the Items parameter.
			if (SelectedItems.Count == 1)
				msg = "Zuständigkeit";

			var result = Msg.Show("Zuständigkeiten", "Zuständigkeiten kopieren",
				"Für die hier ausgewählten Zuständigkeiten " +
				$"gibt es {varyingResponsibilities}sunterschiede. Möchten Sie wirklich diese {msg} " +
				$"auf {tnvs.Length} Teilnehmer kopieren?", MsgButtons.OKCancel);

			if (result != MsgResult.OK)
				return;
		}

		// CopyCore returns true whenever it finishes without an exception, so the success message
		// follows every completed run.
		if (await CopyCore(Items, tnvs))
		{
			Msg.Show("Zuständigkeiten", "Zuständigkeiten kopieren",
				(tnvs.Length > 1 ? "Die ausgewählten Zuständigkeiten wurden auf die hier einsehbaren " +
				                   $"Fälle kopiert." : "Die ausgewählten Zuständigkeiten wurden auf den " +
				                                       "hier einsehbaren Fall kopiert.") +
				"<br/><br/>Alle kopierten Zuständigkeiten benötigen eine Freigabeprüfung",
				MsgButtons.Ok, MsgIcons.Information);
		}
	}

	/// <summary>
	/// Example: two items and a person with three cases give 2 × 2 = 4 new rows, because both items
	/// are skipped on their own case.
	/// </summary>
	async Task<bool> CopyCore(TnResponsibilityViewModel[] Items, Teilnahmeverlauf[] Tnvs)
	{
		await using var db = ConnectionManager.NewDataContext(nameof(CopyCore));
		foreach (var targetTeilnahme in Tnvs)
		{
			foreach (var item in Items)
			{
				// if origins are the same do not copy onto themself
				if (item.OriginalItem.TeilnahmeverlaufID == targetTeilnahme.ID)
					continue;

				// prepare a copy of the selected item
				var targetItem = new TeilnehmerZustaendigkeiten { TechDaten = new TechDatenType() };
				// Plain values only: key, navigations and the owned value types stay the copy's own.
				item.OriginalItem.CopyProperties(targetItem, p => p.Name != nameof(TeilnehmerZustaendigkeiten.ID) && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)));

				// update foreign primary key for tn verlauf
				targetItem.TeilnahmeverlaufID = targetTeilnahme.ID;

				// the period is the copy's own value, not the original's instance
				targetItem.Zeitraum = new ZeitraumType { Von = item.OriginalItem.Zeitraum?.Von, Bis = item.OriginalItem.Zeitraum?.Bis };

				// insert new item
				targetItem = db.TeilnehmerZustaendigkeiten.Add(targetItem).Entity;

				// Saved per row so targetItem.ID is assigned before the trace; an exception later
				// leaves the rows saved so far in place.
				await db.SaveChangesAsync();

				// sync with primary member if an applicant
				if (item.Type?.Typ == Raldero.Types.Enums.Zuständigkeitsarten.Betreuer && targetTeilnahme.TeilnehmerID != null)
				{
					// Copies of a Betreuer also set the target case's BetreuerID, which needs the
					// copy's MitarbeiterID and throws when it is null.
					db.Teilnahmeverlauf.Single(t => t.ID == targetTeilnahme.ID).BetreuerID =
						targetItem.MitarbeiterID ??
						throw new Exception("Die Mitarbeiterzuständigkeit wurde nicht korrekt gesetzt.");
					await db.SaveChangesAsync();
				}

				System.Diagnostics.Trace.TraceInformation(
					$"Zuständigkeit {targetItem.ID} auf Teilnahme {targetTeilnahme.ID} kopiert");
			}
		}

		return true;
	}

	internal override async Task LoadDataAsync(QlDataContext db)
	{
		// load required data
		await base.LoadDataAsync(db);

		// load primary data
		Teilnahme = await db.Teilnahmeverlauf.AsNoTracking().SingleAsync(x => x.ID == Parent.SourceId);

		// Load data according to the view predicate
		var items = await db.TeilnehmerZustaendigkeiten.AsNoTracking()
			.Where(x => x.TeilnahmeverlaufID == Parent.SourceId && !x.TechDaten.Geloescht)
			.ToArrayAsync();

		var linkedEmployees = await LoadLinkedEmployeesAsync(items);

		// SingleOrDefault leaves the type or employee null when no match exists and throws on
		// duplicate IDs.
		var responsibilities = items.Select(x => new TnResponsibilityViewModel(x,
			Types.SingleOrDefault(y => y.ID == x.ZustaendigkeitID),
			linkedEmployees.SingleOrDefault(y => y.Id == x.MitarbeiterID)));

		// insert additional schemas of maßnahme zuständigkeiten
		// only for applicants theme
		if (!IsMa)
		{
			// The care-provider entry is prepended first and the debitor after it, but the sort
			// below decides the final order.
			if (Teilnahme.BetreuungKontaktID != null)
			{
				// insert optional debitor care provider schema
				responsibilities = responsibilities
					.Prepend(new TnMbResponsibilityViewModel(Teilnahme));
			}

			// insert debitor schema on top (always existed)
			responsibilities = responsibilities
				.Prepend(new TnDebitorResponsibilityViewModel(Teilnahme));
		}

		// order allows primary type on top
		Items = new AdvancedObservableCollection<TnResponsibilityViewModel>(x => x
			.OrderByDescending(x => x.Type == null || x.Type.IstIntern) // auch sonstige (x => debitor)
			.ThenBy(x => x.Type != null ? (int?)x.Type.Typ : -1) // primär, zweit, etc..
			.ThenBy(x => x.Bezeichnung), responsibilities);
	}

	internal bool SaveData(int Id)
	{
		// Ignore returns true, Cancel returns false and any other dialog result repeats the loop.
		while (true)
		{
			try
			{
				return true;
			}
			catch (Exception exc)
			{
				// handle message dialog
				switch (Msg.Show(Strings.SaveErrorMessageDialogTilte,
					        Strings.SaveErrorMessageTitle,
					        Strings.SaveErrorMessageIgnoreCancelRetry,
					        MsgButtons.IgnoreCancelRetry, MsgIcons.Error,
					        MsgResult.Cancel, exc))
				{
					// ignore
					case MsgResult.Ignore: return true;
					case MsgResult.Cancel: return false;
				}
			}
		}
	}


	// add new debitor maßnahme care provider
	private void StartAddMb()
	{
		// The new entry comes from the loaded case and reaches the list only if the dialog is
		// confirmed.
		EditDebitorByDialog(new TnMbResponsibilityViewModel(Teilnahme), true);
	}

	// edit debitor maßnahme care provider
	private void StartEditDebitor(TnDebitorResponsibilityViewModel item)
	{
		EditDebitorByDialog(item);
	}

	async void EditDebitorByDialog(TnDebitorResponsibilityViewModel item, bool isAdding = false)
	{
		var title = item.DisplayName + " " + (isAdding ? "hinzufügen" : "bearbeiten");
		var dialog = Parent.GetDialogService("DebitorEditDialog");
		var model = new DebitorEditViewModel(item);

		// Results other than OK and Cancel leave the item untouched.
		switch (dialog
				.ShowDialog([OkDialogCommand, CancelDialogCommand], title, model).Id)
		{
			case MessageResult.OK:
				// save item changes
				await item.UpdateDataAsync();

				// add new item if is new
				if (isAdding)
				{
					// Only additions are inserted and re-sorted; an edited item is already in the
					// list.
					Items.Add(item);

					// order items
					if (Items is AdvancedObservableCollection<TnResponsibilityViewModel> items)
					{
						items.ApplySort();
					}

					// evaluate grid for start of posthebung flag
					Parent.EvaluateGridView();
				}

				// Not awaited, so linked data may refresh after this method returns.
				item.ApplyLinkedDataAsync(true);

				break;

			case MessageResult.Cancel:
				// A cancelled add needs no restore because the new item was never put in the list.
				if (isAdding == false)
				{
					// restore original data
					item.RestoreOriginalValues();
				}

				break;
		}
	}

	// delete debitor maßnahme care provider
	private async void StartDeleteDebitor(TnDebitorResponsibilityViewModel item)
	{
		if (Msg.Show("Zuständigkeiten",
			    "Zuständigkeit löschen",
			    "Möchten Sie die ausgewählte Zuständigkeit wirklich löschen?",
			    MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
		{
			await item.DeleteAsync();

			// remove mb care provider from list
			if (item is TnMbResponsibilityViewModel)
			{
				Items.Remove(item);
			}
		}
	}
}
