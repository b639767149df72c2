/*
 * Drives a vacancy calendar for the resources named in Parameter. It loads their assignments,
 * groups them into one vacancy row per resource, and derives virtual entries for the still-open
 * numbered lanes of each resource. LoadData fills Items and then Bookings, which holds real and
 * virtual entries, and from Bookings it builds two filtered collection views. The ADD, EDIT,
 * DUPLICATE and DELETE actions run through ActionCommand, open an edit dialog, save through
 * UpdateAsync and hand the booking to ResourceManager for processing. Unless booking sync is on, a
 * refresh timer polls each saved booking until it leaves InProgress, and
 * BackgroundRefreshTimerCount counts the polls still open.
 */
using DevExpress.Mvvm;
using DevExpress.XtraScheduler;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Components.VacancyControl;
using Raldero.Enums;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Permissions;
using Raldero.Infrastructure.Types;
using Raldero.Infrastructure.Types.Enums;
using Raldero.Types.Enums;
using Priletra.life.Content.Orga.Ressourcen.Managers;
using Priletra.life.Content.Orga.Ressourcen.Helper;
using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Orga.Ressourcen.Views;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Raldero.Infrastructure.Extensions;
using Raldero.Components.VacancyControl.Data;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels.AssignmentOverview;

public class VacancyViewModel : ViewModelBase, ILoadDataAware
{
	/// <summary>
	/// These are the buttons offered by the edit dialogs. Only an already saved booking gets the OK
	/// button; a new one gets Cancel alone.
	/// </summary>
	private readonly UICommand OkDialogCommand = new UICommand
    {
        Id = MessageResult.OK, 
        Caption = Strings.ButtonTextSaveAndClose,
        IsCancel = false, 
        IsDefault = true
    };

    private readonly UICommand CancelDialogCommand = new UICommand
    {
        Id = MessageResult.Cancel, 
        Caption = Strings.ButtonTextCancelAndDiscard, 
        IsCancel = true, 
        IsDefault = false
    };

    /// <summary>
    /// Supplies the resource ids to load and the resource type exposed by ResourceType.
    /// </summary>
    internal AssignmentsViewParameter Parameter;

    /// <summary>
    /// Holds the real bookings, without default-source and cancelled ones. After an add or cancel
    /// it is recomputed from Bookings minus the Free virtual entries.
    /// </summary>
    private AssignmentViewModel[] Assignments;
	/// <summary>
	/// Holds the resources returned with the assignments. GenerateVirtualBookings walks these to
	/// build the lanes.
	/// </summary>
	private ResourceViewModel[] Resources;
	/// <summary>
	/// Holds the resources with no assignment. It is filled as a side effect while
	/// BuildAssignmentResources is being enumerated.
	/// </summary>
	private ResourceViewModel[] EmptyResources;

	/// <summary>
	/// Holds the name of the selected tab, which the IsIn...View properties compare against fixed
	/// tab names.
	/// </summary>
	private string SelectedTabValue;

	/// <summary>
	/// Only sets up the static lists and the command. The data arrives later through StartLoadData
	/// or LoadData.
	/// </summary>
	public VacancyViewModel(AssignmentsViewParameter parameter)
	{
		Parameter = parameter;

        InitializeTimeRulers();
        InitializeCustomPeriods();

        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
    }

    /// <summary>
    /// Counts refresh timers still waiting for a booking to leave InProgress. Each change also
    /// notifies BackgroundRefreshVisibility, so the indicator shows while any timer is pending.
    /// </summary>
    public int BackgroundRefreshTimerCount
    {
        get => GetValue<int>();
        set => SetValue(value, () => RaisePropertyChanged(nameof(BackgroundRefreshVisibility)));
    }
	
	public Visibility BackgroundRefreshVisibility => (BackgroundRefreshTimerCount > 0).ToVisibility();

	public ResourceTypeViewModel ResourceType => Parameter.ResourceType;

    public ObservableCollection<VacancyEntryViewModel> Items
    {
        get => GetValue<ObservableCollection<VacancyEntryViewModel>>();
        set => SetValue(value);
    }

    public VacancyEntryViewModel SelectedItem
    {
        get => GetValue<VacancyEntryViewModel>();
        set => SetValue(value);
    }

	public DevExpress.Xpf.Core.DXTabItem SelectedTab
	{
		get => GetValue<DevExpress.Xpf.Core.DXTabItem>();
		set => SetValue(value, OnSelectedTabChanged);
	}

	private void OnSelectedTabChanged()
	{
		SelectedTabValue = SelectedTab?.Name;
	}

    /// <summary>
    /// These are computed getters without their own change notification, so ActionCommandCanExecute
    /// reads them afresh on each query.
    /// </summary>
    public bool IsInVacancyView => SelectedTabValue == "VacancyTab";
    public bool IsInBookingView => SelectedTabValue == "BookingTab";
	public bool IsInVacantResourcesView => SelectedTabValue == "FreeResourcesTab";

	public ObservableCollection<AssignmentViewModel> Bookings
    {
        get => GetValue<ObservableCollection<AssignmentViewModel>>();
        set => SetValue(value);
    }

    public AssignmentViewModel SelectedBooking
    {
        get => GetValue<AssignmentViewModel>();
        set => SetValue(value);
    }

	private void InitializeBookingItems()
	{
		// Rebuilds both views from the current Bookings: the first holds everything except the
		// Free virtual entries, the second holds only those.
		BookingCollectionView = InitializeBookingCollectionView(false);
		VakanzCollectionView = InitializeBookingCollectionView(true);

		// The sort descriptions are added synchronously through the application dispatcher, so the
		// views are changed on its thread even when a rebuild starts from a refresh timer
		// callback.
		App.Dispatcher.Invoke(InitializeSortDescriptions);
	}

	private void InitializeSortDescriptions()
	{
		// Sorts by resource, then lane number, then newest start and end first, so each lane's
		// entries sit together.
		BookingCollectionView.SortDescriptions.Add(new SortDescription("Resource.Id", ListSortDirection.Ascending));
		BookingCollectionView.SortDescriptions.Add(new SortDescription("VirtualBookingNo", ListSortDirection.Ascending));
		BookingCollectionView.SortDescriptions.Add(new SortDescription("Timespan.Von", ListSortDirection.Descending));
		BookingCollectionView.SortDescriptions.Add(new SortDescription("Timespan.Bis", ListSortDirection.Descending));

		VakanzCollectionView.SortDescriptions.Add(new SortDescription("Resource.Id", ListSortDirection.Ascending));
		VakanzCollectionView.SortDescriptions.Add(new SortDescription("VirtualBookingNo", ListSortDirection.Ascending));
		VakanzCollectionView.SortDescriptions.Add(new SortDescription("Timespan.Von", ListSortDirection.Descending));
		VakanzCollectionView.SortDescriptions.Add(new SortDescription("Timespan.Bis", ListSortDirection.Descending));
	}

	/// <summary>
	/// The Where lambdas read SelectedTimespan when the source is enumerated, which is why
	/// OnSelectedTimespanChanged only refreshes the views. An entry passes when it overlaps the
	/// chosen span, and a missing Von or Bis counts as open. For example, with a span of days 1 to
	/// 10, an entry from day 8 to day 15 passes, while one starting on day 11 fails the first test.
	/// StateFree true keeps only Free entries; false keeps the rest.
	/// </summary>
	private ICollectionView InitializeBookingCollectionView(bool StateFree)
	{
		return new CollectionViewSource
		{
			Source = Bookings
				.Where(entry => (entry.Timespan.Von == null || SelectedTimespan.End >= entry.Timespan.Von.Value)
								&& (entry.Timespan.Bis == null ||
									SelectedTimespan.Start <= entry.Timespan.Bis.Value))
				.Where(entry => (entry.State == ResourceAssignmentState.Free) == StateFree)
		}.View;
	}

	public ICollectionView BookingCollectionView
    {
        get => GetValue<ICollectionView>();
        set => SetValue(value);
    }

    public ICollectionView VakanzCollectionView
    {
        get => GetValue<ICollectionView>();
        set => SetValue(value);
	}

	public object CurrentCellValue
    {
        get => GetValue<object>();
        set => SetValue(value, OnCurrentCellValueChanged);
    }

    private void OnCurrentCellValueChanged()
    {
        // Only a VacancyCellData value is kept; any other cell content clears SelectedCellData,
        // which EDIT and StartAdd rely on.
        if (CurrentCellValue is VacancyCellData d)
        {
            SelectedCellData = d;
            return;
        }

        SelectedCellData = null;
    }

    public VacancyCellData SelectedCellData
    {
        get => GetValue<VacancyCellData>();
        set => SetValue(value);
    }

    public IList<VacancyTimeScale> TimeScales
    {
        get => GetValue<IList<VacancyTimeScale>>();
        set => SetValue(value);
    }

    public VacancyTimeScale SelectedTimeScale
    {
        get => GetValue<VacancyTimeScale>();
        set => SetValue(value);
    }

    public TimeInterval SelectedTimespan
    {
        get => GetValue<TimeInterval>();
        set => SetValue(value, OnSelectedTimespanChanged);
    }

    private void OnSelectedTimespanChanged()
    {
        // The null-conditional calls are needed because the views exist only after the first load.
        BookingCollectionView?.Refresh();
        VakanzCollectionView?.Refresh();
    }

    public List<CustomPeriodItem> CustomPeriods
    {
        get => GetValue<List<CustomPeriodItem>>();
        // The private setter means the list is only set during construction.
        private set => SetValue(value);
    }

    public RelayCommand<string> ActionCommand { get; }

    private void ActionCommandExecuted(string parameter)
    {
        // DUPLICATE reuses StartAdd with the selected booking as template. Any other parameter
        // throws NotImplementedException.
        switch (parameter)
        {
            case "ADD":
                StartAdd();
                break;

            case "EDIT":
                StartEdit();
                break;

            case "DUPLICATE":
                StartAdd(SelectedBooking);
                break;

            case "DELETE":
                StartDelete();
                break;

			default:
                throw new NotImplementedException("Parameter " + parameter + " is not implemented!");
        }
    }

    /// <summary>
    /// If the user lacks the create or edit permission, or is outside the vacancy tab, ADD and EDIT
    /// fall back to needing a selected booking; EDIT in the vacancy tab also needs a selected cell.
    /// </summary>
    private bool ActionCommandCanExecute(string parameter)
    {
	    if (string.IsNullOrEmpty(parameter))
		    return false;

	    switch (parameter)
	    {
		    case "ADD":
			    if (ResourceManager.Instance.CanCreateAssignment && IsInVacancyView)
				    return SelectedItem != null;
			    else
				    return SelectedBooking != null;

		    case "EDIT":
			    if (ResourceManager.Instance.CanEditAssignment && IsInVacancyView)
				    return (SelectedCellData?.Data) != null;
			    else
				    return SelectedBooking != null && (!IsInVacancyView || (SelectedCellData?.Data) != null);

		    // DUPLICATE and DELETE are offered only in the booking tab, with the matching right,
		    // and for a selected booking that is not a Free virtual entry. Every other case falls
		    // through to false.
		    case "DUPLICATE":
			    if (IsInBookingView && ResourceManager.Instance.CanCreateAssignment)
				    if (SelectedBooking != null)
					    return SelectedBooking.State != ResourceAssignmentState.Free;
			    break;

		    case "DELETE":
			    if (IsInBookingView && ResourceManager.Instance.CanDeleteAssignment)
				    if (SelectedBooking != null)
					    return SelectedBooking.State != ResourceAssignmentState.Free;
			    break;
			}
		return false;
    }

    /// <summary>
    /// Creates a booking and opens the matching dialog. In the booking tab, a selected Free virtual
    /// entry becomes the template, so its lane period is copied and the call runs as a duplication.
    /// Otherwise the period comes from the calendar cells.
    /// </summary>
    internal void StartAdd(AssignmentViewModel templateEntry = null, Action successCallback = null)
	{
		if (!IsInVacancyView && SelectedBooking.State == ResourceAssignmentState.Free)
			templateEntry = SelectedBooking;

		// Takes the resource of the vacancy row in the vacancy tab, otherwise that of the selected
		// booking.
		var myRessource = IsInVacancyView ? SelectedItem.Resource : SelectedBooking.Resource;

		var isDuplication = templateEntry != null;

		// CreateNewBooking leaves the id at 0, which EditByDialog treats as a new booking.
		var newEntry = new AssignmentViewModel(CreateNewBooking(myRessource), myRessource);

		if (isDuplication == false)
		{
			var selectedCells = View
				?.GetSelectedCells()
				.Select(x => x.Value as VacancyCellData)
				.Where(x => x != null)
				.ToArray();

			// Example: selected cells on day 3 and day 5 give Von day 3 at 00:00 and Bis the end
			// of day 5. With one or no cell it falls back to SelectedCellData's day, then to
			// today.
			if (selectedCells is { Length: > 1 })
			{
				newEntry.Timespan.Von = selectedCells.Min(x => x.Date);
				newEntry.Timespan.Bis = selectedCells.Max(x => x.Date).EndOfDay();
			}
			else
			{
				if (SelectedCellData?.Date != null)
				{
					newEntry.Timespan.Von = SelectedCellData.Date;
					newEntry.Timespan.Bis = SelectedCellData.Date.EndOfDay();
				}
				else
				{
					newEntry.Timespan.Von = DateTime.Now.Date;
					newEntry.Timespan.Bis = DateTime.Now.EndOfDay();
				}
			}
		}
		else
		{
			newEntry.Timespan = new ZeitraumType(templateEntry.Timespan);
			// A template Amount of 0 becomes 1, and PreviousAssignmentId links the copy to the
			// template's id.
			newEntry.Amount = templateEntry.Amount == 0 ? 1 : templateEntry.Amount;
			newEntry.SourceType = templateEntry.SourceType;
			newEntry.SourceId = templateEntry.SourceId;
			newEntry.Notes = templateEntry.Notes;
			newEntry.Properties.PreviousAssignmentId = templateEntry.Id;
		}

		// In the vacancy tab the entry is wrapped so that the vacancy row can be updated after the
		// dialog.
		if (IsInVacancyView)
			EditByDialog(new VacancyAssignmentViewModel(newEntry), SelectedItem, successCallback, isDuplication);
		else
			EditByDialog(newEntry, successCallback, isDuplication);
    }

	/// <summary>
	/// Defaults for a new booking: one unit, Request state stamped with the current time,
	/// unspecified source, inactive server state and a server note. The ID stays unset, so the
	/// booking is saved as new.
	/// </summary>
	private RessourcenZuweisung CreateNewBooking(ResourceViewModel targetResource)
	{
		return new RessourcenZuweisung()
		{
			RessourceID = targetResource.Id,
			Anzahl = 1,
			Status = (byte)ResourceAssignmentState.Request,
			StatusZeit = DateTime.Now,
			QuelleArt = (byte)ResourceAssignmentSourceType.NotSpecified,
			ServerStatus = (byte)ResourceServerState.Inactive,
			StatusState = (byte)ResourceStatusState.None,
			ServerHinweis = "Die Integrität dieser Buchung wurde noch nicht überprüft, dies passiert nach Abschluss der Buchung."
		};
	}

	private void StartEdit()
	{
		// EDIT in the vacancy tab takes the assignment from the selected cell. In the booking tab,
		// a Free virtual entry turns into an add instead.
		if (IsInVacancyView)
		{
			var entry = SelectedItem;
			var booking = (VacancyAssignmentViewModel)SelectedCellData.Data;

			EditByDialog(booking, entry);
		}
		else
		{
			if (SelectedBooking.State == ResourceAssignmentState.Free)
				 StartAdd();
			else
				EditByDialog(SelectedBooking);
		}
	}

	/// <summary>
	/// Shows the edit dialog until the booking is saved and processed or the user cancels, then
	/// updates the vacancy row. wasNewEntry is taken once before the loop. isNewEntry is read again
	/// on each pass, because a failed processing round leaves a saved item that already has an id.
	/// </summary>
	private async void EditByDialog(VacancyAssignmentViewModel entry, VacancyEntryViewModel target, Action successCallback = null, bool isDuplication = false )
	{
		var item = entry.Assignment;
		var wasNewEntry = item.Id == 0;
		
		var dialog = GetDialogService("AssignmentEditDialog");
		var editItem = new AssignmentEditViewModel(item, StartAdd, ResourceAssignmentEditViewMode.UnmodifiableResource, isDuplication);

		bool isNewEntry;
		bool isSyncBooking;

		while (true)
		{
			isNewEntry = item.Id == 0;

			var buttons = isNewEntry
				? new[] { CancelDialogCommand }
				: new[] { OkDialogCommand, CancelDialogCommand };

			var result = dialog.ShowDialog(
				dialogCommands: buttons,
				title: "Buchung " + (isNewEntry ? "hinzufügen" : "bearbeiten"),
				viewModel: editItem
			);

			// A null dialog result counts as OK.
			var messageResult = result == null ? MessageResult.OK : (MessageResult)result.Id;

			if (messageResult == MessageResult.OK)
			{
				successCallback?.Invoke();

				// For day-based resources, the end times are cut to midnight of their day before
				// saving.
				if (item.Resource.Type.TimeUnit == ResourceTimeUnit.Day)
				{
					item.Timespan.Bis = item.Timespan.Bis?.Date;
					item.TimespanPlanned.Bis = item.TimespanPlanned.Bis?.Date;
				}

				// If saving fails, or synchronous processing returns false, the loop shows the
				// dialog again with the same edit model.
				if (await UpdateAsync(editItem))
				{
					isSyncBooking = App.ClientDbSettings.IsResourceBookingSync;

					if (!isSyncBooking)
					{
					    // Without sync, processing is started without awaiting it and the loop
					    // ends; the refresh timer picks up the outcome.
					    ResourceManager.Instance.StartProcessBookingAsync(item.ResourceId, item.Id);
					    
						break;
					}
					else
					{
						SetBusy("Buchung wird durchgeführt...");

						if (await ResourceManager.Instance.ProcessBookingAsync(item.ResourceId, item.Id, item))
							break;

						ClearBusy();
					}
				}
			}
			else if (messageResult == MessageResult.Cancel)
			{
				// Cancelling a new booking that an earlier pass already saved asks whether to keep
				// it, and No deletes it. Either way, the item's values are restored afterwards.
				if (wasNewEntry && item.Id != 0)
				{
					if (Msg.Show("Ressourcen", "Buchung beibehalten?",
						"Diese Buchung wurde bereits gespeichert.<br/><br/>Wollen Sie die Buchung beibehalten?",
						MsgButtons.YesNo, MsgIcons.Question, MsgResult.None) == MsgResult.No)
					{
						await DeleteAsync(new[] { item });
					}
				}

				item.RestoreOriginalValues();
				return;
			}
			else
				return;
		}

		// The sync branch left the busy state set when it broke out on success.
		if (isSyncBooking)
			ClearBusy();

		if (wasNewEntry)
		{
			target.AddAssignment(entry);
		}
		else
		{
			if (item.State == ResourceAssignmentState.Cancelled)
				target.RemoveAssignment(entry);
		}

		entry.ReadValues();

		// Assigning the row to its own index makes the ObservableCollection raise a replace
		// notification. A row left with no ranges is removed instead.
		if (target.Ranges.Any())
			Items[Items.IndexOf(target)] = target;
		else
			Items.Remove(target);

		if (!isSyncBooking)
			StartBackgroundRefreshTimer(entry);
    }

	/// <summary>
	/// Booking-tab variant of the same dialog loop. It adds a save-right check that restores the
	/// values and stops on OK, and afterwards it updates Bookings instead of a vacancy row.
	/// </summary>
	private async void EditByDialog(AssignmentViewModel item, Action successCallback = null, bool isDuplication = false)
	{
		var wasNewEntry = item.Id == 0;
		var dialog = GetDialogService("AssignmentEditDialog");
		var editItem = new AssignmentEditViewModel(item, StartAdd, ResourceAssignmentEditViewMode.UnmodifiableResource, isDuplication);

		bool isNewEntry;
		bool isSyncBooking;

		while (true)
		{
			isNewEntry = item.Id == 0;

			var buttons = isNewEntry
				? new[] { CancelDialogCommand }
				: new[] { OkDialogCommand, CancelDialogCommand };

			var result = dialog.ShowDialog(
				dialogCommands: buttons,
				title: "Buchung " + (isNewEntry ? "hinzufügen" : "bearbeiten"),
				viewModel: editItem
			);

			var messageResult = result == null ? MessageResult.OK : (MessageResult)result.Id;
			if (messageResult == MessageResult.OK)
			{
				if (MainModule.RightManager().AllowSavePage(typeof(ResourceAssignmentOverviewPage)) == false)
				{
					item.RestoreOriginalValues();
					Msg.Show("Vakanzkalender", "Fehlenden Berechtigung", "Für die Bearbeitung im Vakanzkalender fehlen Ihnen die passenden Berechtigungen.<br/>Wenden Sie sich ggfs. an Ihrem Administrator.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
					return;
				}

				successCallback?.Invoke();

				if (await UpdateAsync(editItem))
				{
					isSyncBooking = App.ClientDbSettings.IsResourceBookingSync;

					if (!isSyncBooking)
					{
					    ResourceManager.Instance.StartProcessBookingAsync(item.ResourceId, item.Id);
					    
						break;
					}
					else
					{
						SetBusy("Buchung wird durchgeführt...");

						if (await ResourceManager.Instance.ProcessBookingAsync(item.ResourceId, item.Id, item))
							break;

						ClearBusy();
					}
				}
			}
			else if (messageResult == MessageResult.Cancel)
			{
				if (wasNewEntry && item.Id != 0)
				{
					if (Msg.Show("Ressourcen", "Buchung beibehalten?",
						"Diese Buchung wurde bereits gespeichert.<br/><br/>Wollen Sie die Buchung beibehalten?",
						MsgButtons.YesNo, MsgIcons.Question, MsgResult.None) == MsgResult.No)
					{
						await DeleteAsync(new[] { item });
					}
				}

				item.RestoreOriginalValues();
				return;
			}
			else
				return;
		}
		
		if (isSyncBooking)
			ClearBusy();

		// Only a new or cancelled booking changes the set of real bookings, so only then is
		// Assignments recomputed. The collection views are not rebuilt here.
		var updateAssignments = false;
		if (wasNewEntry)
		{
			updateAssignments = true;
			Bookings.Add(item);
		}
		else
		{
			if (item.State == ResourceAssignmentState.Cancelled)
			{
				updateAssignments = true;
				Bookings.Remove(item);
			}
		}

		if (updateAssignments)
			UpdateAssignments();

		// Cancelled bookings get no refresh timer, and in sync mode none is started.
		if (item.State != ResourceAssignmentState.Cancelled && !isSyncBooking)
			StartBackgroundRefreshTimer(item);

		await item.UpdateAssociatedDataAsync();
	}

	private void UpdateAssignments()
	{
		// Drops the Free virtual entries that BuildBookingItems mixed into Bookings.
		Assignments = Bookings.Where(x => x.State != ResourceAssignmentState.Free)
			.ToArray();
	}

	private void StartDelete()
    {
        DeleteByDialog(SelectedBooking);
    }

    /// <summary>
    /// The selection may be deleted only when every item is cancelled or in error.
    /// </summary>
    private async void DeleteByDialog(params AssignmentViewModel[] itemsToDelete)
    {
        var canDelete = itemsToDelete.All(x => x.ServerState == ResourceServerState.Error || x.State == ResourceAssignmentState.Cancelled);

        var count = itemsToDelete.Length;

        const string caption = "Ressourcen";

        if (!canDelete)
        {
            // The message picks singular or plural wording from count, and inserts the number only
            // when more than one item is selected.
            var message = $"Die {(count > 1 ? count + " " : "")}ausgewählte{(count > 1 ? "n Buchungen können" : " Buchung kann")} nicht gelöscht werden.<br/><br/>Es dürfen nur stornierte oder fehlerhafte Buchungen gelöscht werden.<br/><br/>Ändern Sie ihre Auswahl oder stornieren Sie die entsprechende{(count > 1 ? "n Buchungen" : " Buchung")}.";

            Msg.Show(caption, "Vorgang nicht möglich", message, MsgButtons.OK, MsgIcons.None, MsgResult.None);

            return;
        }

        var question = $"Wollen Sie die {(count > 1 ? count + " " : "")}ausgewählte{(count > 1 ? "n Buchungen" : " Buchung")} wirklich löschen?";

        var result = Msg.Show(caption, "Vorgehensweise bestätigen", question, MsgButtons.YesNo, MsgIcons.Request, MsgResult.None);
        if (result == MsgResult.Yes)
        {
            SetBusy("Buchungen werden gelöscht...");

            await DeleteAsync(itemsToDelete);

            ClearBusy();
        }
    }

	/// <summary>
	/// Each item is flagged deleted through its TechDaten and saved like an edit. Only a successful
	/// save removes it and rebuilds Assignments and the booking views, once per item.
	/// </summary>
	private async Task DeleteAsync(AssignmentViewModel[] itemsToDelete)
	{
		foreach (var item in itemsToDelete)
		{
			item.TechDaten.DeletedNow();

			if (await UpdateAsync(item))
			{
				Bookings.Remove(item);

				UpdateAssignments();
				UpdateBookingItems();
			}
		}
	}

	/// <summary>
	/// Each started timer adds one to the count. The matching callback subtracts it once the
	/// booking is no longer InProgress.
	/// </summary>
	private void StartBackgroundRefreshTimer(AssignmentViewModel entry)
	{
		BackgroundRefreshTimerCount++;
		entry.IsBackgroundRefreshing = true;

	    ResourceManager.Instance.StartRefreshTimer(entry, RefreshTimerCallback);
	}

	private void RefreshTimerCallback(AssignmentViewModel entry)
	{
		// While the booking is still processing, the timer is re-armed and the count stays
		// unchanged.
		if (entry.ServerState == ResourceServerState.InProgress)
		{
		    ResourceManager.Instance.StartRefreshTimer(entry, RefreshTimerCallback);
		    
			return;
		}

		// Rebuilds Bookings and the views so the new server state and lanes show.
		UpdateBookingItems();

		BackgroundRefreshTimerCount--;
		entry.IsBackgroundRefreshing = false;
	}

	private void StartBackgroundRefreshTimer(VacancyAssignmentViewModel entry)
	{
		BackgroundRefreshTimerCount++;

	    ResourceManager.Instance.StartRefreshTimer(entry, RefreshTimerCallback);
	}

	/// <summary>
	/// The vacancy variant reloads the wrapper's values first, so the state check reads fresh data.
	/// It does not rebuild Bookings.
	/// </summary>
	private void RefreshTimerCallback(VacancyAssignmentViewModel entry)
	{
		entry.ReadValues();

		if (entry.Assignment.ServerState == ResourceServerState.InProgress)
		{
		    ResourceManager.Instance.StartRefreshTimer(entry, RefreshTimerCallback);
		    
			return;
		}

		BackgroundRefreshTimerCount--;
	}

	private Task<bool> UpdateAsync(AssignmentEditViewModel editItem) => UpdateAsync(editItem.Data);

	/// <summary>
	/// Saves one booking in its own data context. It returns true on success or when nothing
	/// changed, and false when the user gives up after an error. Without the save right it throws
	/// PermissionException before touching the database.
	/// </summary>
	private async Task<bool> UpdateAsync(AssignmentViewModel item)
	{
		if (MainModule.RightManager().AllowSavePage(typeof(ResourceAssignmentOverviewPage)) == false)
			throw new PermissionException();
		
		var wasNewEntry = item.Id == 0;

		await using (var ctx = ConnectionManager.NewDataContext($"{nameof(UpdateAsync)}"))
		{
			do
			{
				try
				{
					RessourcenZuweisung assignment;

					// A new booking attaches the entity it already holds. An existing one is
					// reloaded by id, and SingleAsync throws unless exactly one row matches, which
					// ends up in the retry handling.
					if (wasNewEntry)
					{
						assignment = item.OriginalItem;
						ctx.RessourcenZuweisung.Add(assignment);
					}
					else
					{
						assignment = await ctx.RessourcenZuweisung.SingleAsync(b => b.ID == item.Id);
					}

					// Values are written first and HasChanges is checked afterwards, so an
					// unchanged booking returns true without a save or timestamp.
					item.WriteValues(assignment);

					if (!item.HasChanges)
						return true;

					assignment.TechDaten.ChangedNow();

					await ctx.SaveChangesAsync();

					Log.Info($"{nameof(RessourcenZuweisung)} updated with Id {item.Id}");
					
					// Reading back from the saved entity and resetting the tracker makes the
					// stored state the new baseline for HasChanges.
					item.ReadValues(assignment);
					item.OriginalItem = assignment;
					item.ResetChangeTracker();

					return true;
				}
				catch (Exception exc)
				{
					Log.Info("RessourcenPageViewModel-UpdateResourceAsync-Exception: " + exc.Message);

					// Retry repeats the whole load, write and save. Ignore or Cancel fall through
					// to the break, and the method returns false.
					if (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Retry, exc) == MsgResult.Retry)
						continue;
				}

				break;
			} while (true);
		}

		return false;
	}

	private void InitializeTimeRulers()
	{
		 var rulers = new List<VacancyTimeScale>();

		 rulers.Add(new VacancyTimeScale("Minuten", new TimeSpan(0, 1, 0)));
		 rulers.Add(new VacancyTimeScale("Stunden", new TimeSpan(1, 0, 0)));
		 rulers.Add(new VacancyTimeScale("Tage", new TimeSpan(24, 0, 0)));
		 rulers.Add(new VacancyTimeScale("Wochen", new TimeSpan(5, 0, 0, 0)));
		 rulers.Add(new VacancyTimeScale("Monate", new TimeSpan(30, 0, 0, 0, 0)));

		 TimeScales = rulers;

		 // The first scale, one minute, is selected initially.
		 SelectedTimeScale = TimeScales.First();
	}

	private void InitializeCustomPeriods()
	{
		// The dates are computed once from DateTime.Now at construction. Each period starts at
		// today's midnight and ends at the end of the day 7, 14 or 30 days ahead.
		CustomPeriods = new List<CustomPeriodItem>
		{
			new()
			{
				Name = "Die nächsten 7 Tage",
				StartDate = DateTime.Now.Date,
				EndDate = DateTime.Now.Date.AddDays(7).EndOfDay()
            },
			new()
			{
				Name = "Die nächsten 14 Tage",
				StartDate = DateTime.Now.Date,
				EndDate = DateTime.Now.Date.AddDays(14).EndOfDay()
            },
			new()
			{
				Name = "Die nächsten 30 Tage",
				StartDate = DateTime.Now.Date,
				EndDate = DateTime.Now.Date.AddDays(30).EndOfDay()
            }
        };
    }

    public void StartLoadData()
    {
        // Loads without a message; LoadData does not use its argument.
        LoadData(null);
    }

    /// <summary>
    /// Because this is async void, callers cannot await it. Items is replaced and the booking views
    /// are rebuilt only after loading finishes.
    /// </summary>
    public async void LoadData(LoadEventMessage data)
    {
        SetBusy("Buchungen werden geladen...");

        var items = await LoadResourcesAssignmentsAsync();

        Items = new ObservableCollection<VacancyEntryViewModel>(items);

        UpdateBookingItems();

        ClearBusy();
    }

	private void BuildBookingItems()
	{
		var virtualBookings = GenerateVirtualBookings()
			.ToArray();

		// Bookings holds the real bookings followed by the virtual lane entries.
		Bookings = new ObservableCollection<AssignmentViewModel>(Assignments.Concat(virtualBookings).ToArray());
	}

    private void UpdateBookingItems()
    {
        // Needs Assignments and Resources to be set first, since both feed the virtual bookings.
        BuildBookingItems();
        InitializeBookingItems();
    }


    public bool LoadDataRequested(LoadEventMessage data)
    {
        // Every load request is accepted.
        return true;
    }

    public bool IsLoaded { get; set; }

    private async Task<IList<VacancyEntryViewModel>> LoadResourcesAssignmentsAsync()
    {
		// Item1 of the result holds the resources, Item2 the assignments.
		var assignments = await ResourceManager.Instance.LoadAssignmentsAsync(null, Parameter.ResourceIds, true);

		Assignments = assignments.Item2.Where(x => x.SourceType != ResourceAssignmentSourceType.DefaultBooking &&
													   x.State != ResourceAssignmentState.Cancelled)
													   .ToArray();
		Resources = assignments.Item1;

		return BuildAssignmentResources(Assignments, Resources).ToArray();
    }

	/// <summary>
	/// Builds virtual entries per resource. Each resource gets numbered lanes, and each lane
	/// collects blocked periods. Selected bookings are placed into lanes where they fit, and the
	/// gaps left in each lane become entries numbered lane + 1.
	/// </summary>
	private AssignmentViewModel[] GenerateVirtualBookings()
	{
		var list = new List<AssignmentViewModel>();

		foreach (var resource in Resources)
		{
			var timeUnit = resource.Type.Properties.TimeUnit;

			// Per lane, these hold the free periods produced at the end and the blocked periods
			// collected before that.
			var freeTimeSpans = new Dictionary<int, List<ZeitraumType>>();

			var virtualGroups = new Dictionary<int, List<ZeitraumType>>();

			// Only bookings whose combined state is NotAvailableSoon or Deactivated take a lane
			// here, in order of start.
			var bookings = Assignments.Where(x => x.ResourceId == resource.Id)
				.ToArray()
				.OrderBy(x => x.Timespan.Von)
				.ToArray()
				.Where(x => x.CombinedState == ResourceCombinedState.NotAvailableSoon || x.CombinedState == ResourceCombinedState.Deactivated)
				.ToArray();

			// In default mode, the lane count is AnzahlStandard. Each availability with an Anzahl
			// blocks its period on the first Anzahl lanes, capped at the lane count.
			if (resource.VerfügbarkeitsmodusStandard == ResourceAvailabilityMode.Default)
			{
				for (var i = 0; i < resource.AnzahlStandard; i++)
				{
					freeTimeSpans.Add(i, new List<ZeitraumType>());
					virtualGroups.Add(i, new List<ZeitraumType>());
				}

				foreach (var avail in resource.Availabilities.Where(x => x.Anzahl != null).OrderBy(x => x.ZeitraumVon).ToArray())
				{
					for (var i = 0; i < Math.Min(virtualGroups.Count, avail.Anzahl.Value); i++)
					{
						virtualGroups[i].Add(avail.Zeitraum);
					}
				}
			}
			else
			{
				// In the other mode availabilities are what is free. The lanes are blocked in the
				// gaps before, between and after them, and lanes above an entry's Anzahl also through
				// that entry. The lane count is the largest Anzahl,
				// falling back to AnzahlStandard when Anzahl is null or there are no entries.
				var maxSerials = resource.Availabilities.Any()
					? resource.Availabilities.Max(x => x.Anzahl ?? resource.AnzahlStandard)
					: resource.AnzahlStandard;

				for (var i = 0; i < maxSerials; i++)
				{
					freeTimeSpans.Add(i, new List<ZeitraumType>());
					virtualGroups.Add(i, new List<ZeitraumType>());
				}

				var availabilities = resource.Availabilities.Where(x => x.Anzahl != null).OrderBy(x => x.ZeitraumVon).ToArray();

				// Marks the start of the next gap. The first gap starts at DateTime.MinValue, so
				// it covers everything before the first availability.
				var last = DateTime.MinValue;

				foreach(var avail in availabilities)
				{
					var start = avail.Zeitraum.Von.Value;
					var end = avail.Zeitraum.Bis.Value;

					var pre = ResourceDateTimeHelper.GetPreviousDateTime(timeUnit, start);
					var post = ResourceDateTimeHelper.GetNextDateTime(timeUnit, end);

					for (var i = 0; i < maxSerials; i++)
					{
						virtualGroups[i].Add(new ZeitraumType(last, i < avail.Anzahl.Value ? pre : end));
					}

					// The next gap begins one time-unit step after this availability ends.
					last = post;
				}

				// Adds a closing block from the last gap start to DateTime.MaxValue.
				for (var i = 0; i < maxSerials; i++)
				{
					virtualGroups[i].Add(new ZeitraumType(last, DateTime.MaxValue));
				}
			}

			foreach (var booking in bookings)
			{
				// Selects lanes whose blocked periods all end before the booking starts or start
				// after it ends; touching ends count as fitting. For example, a block from day 1
				// to day 5 and a booking from day 5 to day 8 fit together.
				var items = virtualGroups
					.Where(y => y.Value.All(x =>
						x.Von.Value >= booking.Timespan.Bis.Value || booking.Timespan.Von.Value >= x.Bis.Value)).ToArray();

				// The booking fills up to Amount of those lanes, in the order the dictionary
				// yields them, and becomes a block in each. VirtualBookingNo keeps the number of
				// the last lane it took.
				for (var i = 0; i < Math.Min(items.Length, booking.Amount); i++)
				{
					var item = items[i];

					booking.VirtualBookingNo = item.Key + 1;

					item.Value.Add(booking.Timespan);
				}
			}

			foreach (var kvp in virtualGroups)
			{
				var list2 = freeTimeSpans[kvp.Key];

				// A lane with no blocks gets one default-constructed ZeitraumType as its free
				// period.
				if (kvp.Value.Count == 0)
				{
					list2.Add(new ZeitraumType());
					continue;
				}

				// Free periods are the gaps between the sorted blocks. The time-unit helper moves
				// one step before a start or after an end.
				var sorted = kvp.Value.OrderBy(x => x.Von).ToArray();

				for (var i = 0; i < sorted.Length; i++)
				{
					var item = sorted[i];
					var itemStart = item.Von.Value;
					var itemEnd = item.Bis.Value;

					// Before the first block, unless that block starts at DateTime.MinValue, an
					// open-start gap runs up to the step before it.
					if (i == 0 && itemStart != DateTime.MinValue)
					{
						var pre = ResourceDateTimeHelper.GetPreviousDateTime(timeUnit, itemStart);
						list2.Add(new ZeitraumType(null, pre));
					}

					if (sorted.Length - 1 != i)
					{
						var entryInNext = sorted[i + 1];
						var nextStart = entryInNext.Von.Value;

						var afterItemEnd = ResourceDateTimeHelper.GetNextDateTime(timeUnit, itemEnd);

						// If the step after this block equals the next block's start, the blocks
						// are adjacent and no gap is added.
						if (afterItemEnd != nextStart)
						{
							var pre = ResourceDateTimeHelper.GetPreviousDateTime(timeUnit, nextStart);

							list2.Add(new ZeitraumType(afterItemEnd, pre));
						}
					}
					else
					{
						// After the last block, unless it ends at DateTime.MaxValue, an open-ended
						// gap starts one step after it.
						if (itemEnd != DateTime.MaxValue)
						{
							var post = ResourceDateTimeHelper.GetNextDateTime(timeUnit, itemEnd);

							list2.Add(new ZeitraumType(post, null));
						}
					}
				}
			}

			foreach (var freeTimeSpan in freeTimeSpans)
			{
				// Each free period becomes a virtual AssignmentViewModel carrying lane number key
				// + 1 and the resource.
				list.AddRange(freeTimeSpan.Value.Select(x => new AssignmentViewModel(freeTimeSpan.Key + 1, resource)
				{
					Timespan = x
				}).ToArray());
			}
		}

		return list.ToArray();
	}

	/// <summary>
	/// This lazy iterator yields one entry per resource with assignments, grouped by resource type,
	/// with assignments ordered by display text and then start. Entries for resources without any
	/// assignment follow. EmptyResources is assigned only once enumeration passes the groups, which
	/// the ToArray in LoadResourcesAssignmentsAsync ensures.
	/// </summary>
	private IEnumerable<VacancyEntryViewModel> BuildAssignmentResources(AssignmentViewModel[] assignments, ResourceViewModel[] resources)
	{
		var typedPlanningLines = assignments.GroupBy(x => x.Resource).GroupBy(x => x.Key.Type);
		foreach (var item in typedPlanningLines)
		{
			foreach (var x in item)
			{
				var entryAssignments = x.Select(x => new VacancyAssignmentViewModel(x))
					.OrderBy(x => x.DisplayText).ThenBy(x => x.StartDate).ToArray();

				var entry = new VacancyEntryViewModel(x.Key, entryAssignments);
				yield return entry;
			}
		}

		EmptyResources = resources.Where(x => assignments.All(y => y.ResourceId != x.Id)).ToArray();

		foreach (var resource in EmptyResources) 
			yield return new VacancyEntryViewModel(resource);
    }

    /// <summary>
    /// Turns off the base class's change tracking for this view model.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// Set from outside; StartAdd reads its selected cells and copes with null.
    /// </summary>
    public VacancyView View { get; set; }
}
