/*
 * Drives the participant schedule screen: it builds the action and context menus, dispatches menu
 * commands to a TnAblaufplanungDataViewModel and supplies list data for printing. Parent must be
 * set before LoadData, which reads the active registration from it and derives the order type.
 * LoadData then either rebuilds Data for a new type or switches the existing controller to the new
 * participant. Menu, print and save calls all go through Data, so they depend on a completed
 * LoadData.
 */
using Raldero.Components.ActionMenu;
using Raldero.Components.Commands;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;

using Priletra.life.Content.Doku;
using Priletra.life.data.EntityClasses;
using Priletra.life.EntityHelpers;
using Priletra.life.Printing;

namespace Priletra.life.Content.Ziele;

public class TnAblaufplanungViewModel : Raldero.Infrastructure.BaseClasses.NavigationAwareDataViewModelBase, ISupportPrinting, ISupportsActionMenu, ISupportsTagsList
{
    internal const string ViewPermissionId = "53A22C38-7B05-41F4-8C56-012871AC2A95";

    internal const string EditPermissionId = "8DA8BF94-448D-4CB1-9F2B-9C5F5C30969A";

    internal const string DeletePermissionId = "3A29058C-8C7E-4487-BDA4-2B381B8CF770";

    internal const string CopyToTnPermissionId = "89831C5D-03DD-4100-A5E5-03C1360F795E";
    #region ISupportPrinting

    public Priletra.life.Printing.PrintDataTypes PrintDataType { get; set; } = Priletra.life.Printing.PrintDataTypes.Teilnahme;

    /// <summary>
    /// Page view model assigned by TnAblaufplanungView on navigation; it supplies the active
    /// registration and the menu update callback.
    /// </summary>
    internal EntryBasePageViewModelBase Parent;

    public TnAblaufplanungViewModel()
    {
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute)!;

        CustomColumnSortCommand = new RelayCommand<DevExpress.Mvvm.Xpf.RowSortArgs>(CustomColumnSortCommandExecuted, CustomColumnSortCommandCanExecute)!;
    }

    public TnAblaufplanungDataViewModel Data
    {
        get => GetValue<TnAblaufplanungDataViewModel>();
        set => SetValue(value);
    }

    public Raldero.Types.Enums.Auftragstyp Auftragstyp { get; set; }

    /// <summary>
    /// Rebuilt on each read from the cached items plus a separator and the SYNCFZB entry, which
    /// appears only in this menu and not in the context menu.
    /// </summary>
    public ActionItemBase[]? ActionMenuItems => GetActionMenu();

    private ActionItemBase[] GetActionMenu()
    {
        return [.. GetMenuItems(), new ActionSeparatorItem(), new ActionItem("Förderzielbereiche aktualisieren", "symbol-refresh-small", ActionCommand, "SYNCFZB")];
    }

    private ActionItemBase[]? menuItems;

    private ActionItemBase[] GetMenuItems()
    {
        // Built once and cached, so the action and context menus share the same item instances;
        // each item's string parameter is the name that ActionCommandExecuted switches on.
        return menuItems ??= [

                new ActionItem("Planungsschritt hinzufügen...", "symbol-add-small", ActionCommand, "ADD"),
                new ActionItem("Ablaufplaninhalte hinzufügen...", "symbol-add-small", ActionCommand, "ADDABLAUFPLAN"),
                new ActionItem("Planungsschritt bearbeiten...", "tool-pencil-small", ActionCommand, "EDIT"),
                new ActionItem("Planungsschritt duplizieren...", "clipboard-copy-small", ActionCommand, "DUPLICATE"),

                new ActionSeparatorItem(),

                new ActionItem("Planungsschritte löschen...", "trash-small", ActionCommand, "DELETE"),

                new ActionHeaderItem("Übernahme Aktionen"),
                new ActionItem("Auswahl in andere Tn übernehmen...", "clipboard-copy-add-filled-small", ActionCommand, "COPY")
        ];
    }

    private ActionItemBase[] GetContextMenu()
    {
        // The context menu is the default header followed by the cached items, without the
        // trailing separator and SYNCFZB entry.
        return [.. GetMenuItems().Prepend(ActionHeaderItem.CreateDefaultHeader())];
    }

    public ActionItemBase[]? ContextMenuItems => GetContextMenu();

    public Action<ISupportsActionMenu>? UpdateActionMenuItems
    {
        // The menu update callback always comes from Parent, so it cannot be replaced here.
        get => Parent.UpdateActionMenuItems;
        set => throw new NotSupportedException("Setter isn't supported!");
    }

    public RelayCommand<DevExpress.Mvvm.Xpf.RowSortArgs> CustomColumnSortCommand { get; }

    private void CustomColumnSortCommandExecuted(DevExpress.Mvvm.Xpf.RowSortArgs e)
    {
        // Only the Thema column gets a custom comparison; for other columns Result stays unset.
        if (e.FieldName != nameof(PlanungsschrittViewModel.Thema))
            return;

        // Every pair of Thema values compares as equal, so the topic text never decides the row
        // order.
        e.Result = 0;

        return;
    }

    private bool CustomColumnSortCommandCanExecute(DevExpress.Mvvm.Xpf.RowSortArgs e)
    {
        return true;
    }

    public RelayCommand<string>? ActionCommand { get; }

    private void ActionCommandExecuted(string actionName)
    {
        // The names match the parameters set on the menu items; each case starts a Data operation
        // that may continue asynchronously after this method returns.
        switch (actionName)
        {
            case "ADD":
                {
                    Data.StartAdd();

                    break;
                }

            case "ADDABLAUFPLAN":
                {
                    Data.StartAddByAblaufplan();

                    break;
                }

            case "EDIT":
                {
                    Data.StartEdit();

                    break;
                }

            case "DUPLICATE":
                {
                    Data.StartDuplicate();

                    break;
                }

            case "COPY":
                {
                    Data.StartCopyToTn();

                    break;
                }

            case "DELETE":
                {
                    Data.StartDelete();

                    break;
                }

            case "SYNCFZB":
                {
                    Data.StartUpdateTemplates();

                    break;
                }


            default:
                throw new ArgumentException($"Parameter '{actionName}' not supported!");
        }
    }

    private bool ActionCommandCanExecute(string actionName)
    {
        // Before the first LoadData there is no Data, so every action is disabled.
        if (Data is null)
            return false;

        switch (actionName)
        {
            case "ADD":
                return true;

            case "ADDABLAUFPLAN":
                return true;

            case "EDIT":
                // EDIT, COPY and DUPLICATE need a current item, while DELETE needs at least one
                // item in the multi-selection.
                return Data.SelectedItem is not null;

            case "COPY":
                return Data.SelectedItem is not null;

            case "DUPLICATE":
                return Data.SelectedItem is not null;

            case "DELETE":
                return Data.SelectedItems.Any();

            case "SYNCFZB":
                return true;

            default:
                return false;
        }
    }

    public override void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage? data)
    {
        this.SetBusy("Ansicht wird vorbereitet...");

        var registration = Parent.ActiveRegistration;

        // Assumes the active registration has an order with a type; a null anywhere in that chain
        // throws.
        var auftragstyp = Managers.AufträgeManager.GetOrderTypeEnum(registration!.Auftrag!.Typ!.Kuerzel);

        // Wenn der Auftragstyp unterschiedlich ist oder noch nicht initialisiert wurde, dann.... sonst aktivieren
        if (auftragstyp != Auftragstyp || Data is null)
        {
            // The type is stored before Data is built because the data view model's constructor
            // reads it for its grid settings.
            this.Auftragstyp = auftragstyp;

            EvaluatePrintSubId();

            // A new controller is created for the registration; the dialog service is passed as a
            // lambda, so it is read when the controller invokes it rather than now.
            Data = new TnAblaufplanungDataViewModel(this, new(registration, () => this.DialogService));
        }
        else
        {
            // Same order type: the existing Data, grid settings and controller are kept, and only
            // the participant changes.
            Data.Controller.ActivateTn(registration);
        }

        // Runs in both branches; Data.LoadData replaces the busy message with its own and clears
        // the busy state when it finishes.
        Data.LoadData(data);
    }

    private void EvaluatePrintSubId()
    {
        switch (Auftragstyp)
        {
            case Raldero.Types.Enums.Auftragstyp.AsaFlexNeu:
            case Raldero.Types.Enums.Auftragstyp.AsaFlexVorphaseNeu:
            case Raldero.Types.Enums.Auftragstyp.StartklarNeu:
                // The three types that get Thema grouping in the grid print with sub-id 33; all
                // others print without a sub-id.
                PrintSubId = 33;
                break;

            default:
                PrintSubId = null;
                break;
        }
    }

    public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage? data)
    {
        return true;
    }

    public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage? data)
    {
        return true;
    }

    public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage? data)
    {
        // Requires Data from a prior LoadData; the result is whatever Data's save returns.
        return Data.SaveData(data);
    }

    public Raldero.Types.Enums.PrintDocument PrintDocument { get; set; } = PrintDocument.TnMaßnahmeplanung;

    public int? PrintSubId { get; set; }

    public bool OneTimeDefinitionRequest { get; set; }

    public bool IsExport { get; set; }

    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
    {
        return new EntityDataProvider.NavigationProperties("Daten", "");
    }

    public Dictionary<string, object> GetPrintVariables()
    {
        return new()
        {
            { "Themenliste", string.Join("|", Data.Items.Select(x => x.Thema).Distinct().ToArray()) }
        };
    }

    public Task<object?> GetPrintDataAsync()
    {
        // The print models are built at call time from the current Items, and the returned task is
        // already completed.
        var data = Data.Items.Select(x => new PlanungsschrittPrintModel(x)).ToArray();

        return Task.FromResult<object?>(data);
    }

    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
    {
    }

    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
    {
        return Task.CompletedTask;
    }

    public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
    {
    }

    public void PrintFinished(object sender, EventArgs e)
    {
    }

    #endregion

    public CategoryDisplayViewModel[]? AvailableTags { get => Data?.AvailableTags; set => Data.AvailableTags = value; }
}
