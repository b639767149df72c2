/*
 * Drives the test-results screen by routing action-menu commands, loading data and supplying print
 * data. LoadData creates the data view model on the first call and later only switches the
 * controller to the active participation. It then hands over a completion callback that refreshes
 * tags and clears the busy state. Each menu entry calls ActionCommand with an action name, and the
 * command's can-execute check uses the current selection. Print data comes from the filtered rows,
 * limited to the selected ones when any are selected.
 */
using System.Collections;

using Raldero.Components.Commands;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Messages;

using Priletra.life.Content.Doku.Testergebnisse.Models;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing;

namespace Priletra.life.Content.Doku.Testergebnisse.ViewModels;

public class TestergebnisseViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu, ISupportPrinting, ISupportsTagsList {

	/// <summary>
	/// The print document and data type default to test results and participation, and both can be
	/// changed later through their setters.
	/// </summary>
	public PrintDocument PrintDocument { get; set; } = PrintDocument.Testergebnisse;

	public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;

	public TestergebnisseViewModel() {

        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
    }

	#region View Bindings

	public TestergebnisseDataViewModel Data {

        get => GetValue<TestergebnisseDataViewModel>();
        set => SetValue(value);
    }

	public IEnumerable FilteredItems {

        get => GetValue<IEnumerable>();
        set => SetValue(value);
    }

	#endregion

	#region Commands

	public RelayCommand<string> ActionCommand { get; }

    /// <summary>
    /// The action names here must match those in GetActionMenu and ActionCommandCanExecute. Any
    /// other name throws NotSupportedException.
    /// </summary>
    private void ActionCommandExecuted(string actionName) {

        switch (actionName) {

            case "ADD":
                Data.StartAdd();
                break;
            case "EDIT":
                Data.StartEdit();
                break;

            case "DUPLICATE":
                Data.StartDuplicate();
                break;

            case "DELETE":

                Data.StartDelete();
                break;

            case "COPY":
                Data.StartCopyToTn();
                break;

            case "COPYTOVE":
                Data.StartCopyToVe();
                break;

            default:
                throw new NotSupportedException();
        }
    }

    /// <summary>
    /// No action can run before LoadData has created Data. Delete needs at least one selected item,
    /// and the other actions except add need a single SelectedItem.
    /// </summary>
    private bool ActionCommandCanExecute(string actionName) {

        if (Data == null)
            return false;

        return actionName switch {
            "ADD" => true,
            "EDIT" => Data.SelectedItem != null,
            "DUPLICATE" => Data.SelectedItem != null,
            "DELETE" => Data.SelectedItems.Any(),
            "COPY" => Data.SelectedItem != null,
            "COPYTOVE" => Data.SelectedItem != null,
            _ => false
        };
    }

	#endregion

	#region Base Implementations

	/// <summary>
	/// The active registration is read on every load. A second load reuses the existing data view
	/// model and its controller instead of replacing them.
	/// </summary>
	public override void LoadData(LoadEventMessage loadMessage) {

		SetBusy("Ansicht wird vorbereitet...");

		var teilnahmen = MainModule.TeilnehmerOperations.GetActiveRegistration();

		if (Data == null)

			Data = new TestergebnisseDataViewModel(new Controller.TestergebnisseDataController(teilnahmen,
				() => DialogService));

		else

			Data.Controller.ActivateTn(teilnahmen);

		SetBusy("Testergebnisse werden abgerufen...");

		// The callback must be set before Data.LoadData runs, because that method invokes it once
		// the items have been replaced.
		loadMessage.Callback = LoadDataCompleted;

		Data.LoadData(loadMessage);
    }

	private void LoadDataCompleted() {

		// AvailableTags reads through Data, so the change is raised once loading has finished and
		// bindings can pick up the new tags.
		Changed(nameof(AvailableTags));

		ClearBusy();
	}

	public override bool LoadDataRequested(LoadEventMessage data) => true;

	public override bool SaveDataRequested(SaveEventMessage data) => true;

	public override bool SaveData(SaveEventMessage data) => true;

	#endregion

	#region ISupportsActionMenu Implementations

	private ActionItemBase[]? actionMenuItems;

    public ActionItemBase[] ActionMenuItems => GetActionMenu();

    /// <summary>
    /// The array is built on the first call and reused afterwards. All items share ActionCommand
    /// and differ only by their action parameter.
    /// </summary>
    private ActionItemBase[] GetActionMenu() {

        actionMenuItems ??= [

            new ActionItem("Testergebnis hinzufügen...", "symbol-add-small", ActionCommand, "ADD"),
            new ActionItem("Testergebnis bearbeiten...", "tool-pencil-small", ActionCommand, "EDIT"),

            new ActionItem("Testergebnis duplizieren...", "clipboard-copy-small", ActionCommand, "DUPLICATE"),

            new ActionSeparatorItem(),

            new ActionItem("Testergebnis(se) löschen...", "trash-small", ActionCommand, "DELETE"),

			new ActionHeaderItem("Übernahme Aktionen"),

            new ActionItem("Auswahl in andere Tn übernehmen...", "clipboard-copy-add-filled-small", ActionCommand, "COPY"),
            new ActionItem("In Verlaufs- und Erfolgskontrolle übernehmen...", "clipboard-copy-add-filled-small", ActionCommand, "COPYTOVE"),
        ];

        return actionMenuItems;
    }

    public ActionItemBase[] ContextMenuItems => GetContextMenu();

    /// <summary>
    /// A new array is built on each call, with the default header placed in front of the cached
    /// action items, and the cached array itself is not changed.
    /// </summary>
    private ActionItemBase[] GetContextMenu() {

        return GetActionMenu().Prepend(ActionHeaderItem.CreateDefaultHeader()).ToArray();
    }

    public Action<ISupportsActionMenu>? UpdateActionMenuItems { get; set; }

    #endregion

    #region ISupportPrinting Implementations

    public int? PrintSubId { get; set; }

	public bool OneTimeDefinitionRequest { get; set; }

	public bool IsExport { get; set; }

	public EntityDataProvider.NavigationProperties GetPrintNavigationParameter() =>
					new("Testergebnisse", "", null);

	public Dictionary<string, object?> GetPrintVariables() => [];

	/// <summary>
	/// Intersect keeps the filtered order and skips selected rows that are filtered out. For
	/// example, with filtered rows A, B, C and selected rows C, A, the result is A, C. With nothing
	/// selected, all filtered rows are printed.
	/// </summary>
	public Task<object?> GetPrintDataAsync() {

		var items = (Data.SelectedItems.Any() ?
			FilteredItems.OfType<TestergebnisViewModel>().Intersect(Data.SelectedItems) :
			FilteredItems.OfType<TestergebnisViewModel>()).ToArray();

		return Task.FromResult<object?>(items.Select(i => new TestergebnisPrintModel(i)).ToArray());
	}

	public void BeforeDesignExecute(object? sender, BeforeDesignEventArgs e) { }

    public Task BeforePrintExecute(object? sender, BeforePrintEventArgs e) =>
		Task.CompletedTask;

    public void AfterPrintExecute(object? sender, AfterPrintEventArgs e) { }

	public void PrintFinished(object? sender, EventArgs e) { }
    #endregion

    #region ISupportsTagsList Implementation

    /// <summary>
    /// The getter returns null while Data has not been created yet.
    /// </summary>
    public Priletra.life.CategoryDisplayViewModel[]? AvailableTags {
        get => Data?.AvailableTags;
        set => Data.AvailableTags = value!;
    }

    #endregion
}
