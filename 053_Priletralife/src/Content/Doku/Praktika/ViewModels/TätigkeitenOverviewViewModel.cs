/*
 * Drives the activity overview for a chosen period. Setting Period reloads the data. LoadData
 * creates a new controller in Personen mode, collects the filtered participant IDs for that
 * period, places both in the load message and passes it to Data; when Data finishes, the callback
 * clears the busy state and refreshes the tags. Menu entries send action names through one
 * RelayCommand to Data's Start methods. Printing uses the filtered items when there are any and
 * all loaded items otherwise.
 */
using Raldero.Components.Commands;
using Raldero.Types.Enums;
using System.Collections;
using Priletra.life.Content.Doku.Praktika.Controller;
using Priletra.life.Content.Doku.Praktika.Models;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Printing;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;

namespace Priletra.life.Content.Doku.Praktika.ViewModels;

public class TätigkeitenOverviewViewModel : NavigationAwareDataViewModelBase, ISupportPrinting, ISupportsActionMenu, ISupportsTagsList
{
    /// <summary>
    /// Supplies UpdateActionMenuItems, so it must be set before that property is read.
    /// </summary>
    internal TätigkeitenOverviewPageViewModel Parent;
    /// <summary>
    /// Built on first request and cached, so the action menu and the context menu share the same
    /// item instances.
    /// </summary>
    private ActionItemBase[] actionMenuItems;

    public TätigkeitenOverviewViewModel()
    {
        ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
        Data = new TätigkeitenOverviewDataViewModel();
    }

    public TätigkeitenOverviewDataViewModel Data
    {
        get => GetValue<TätigkeitenOverviewDataViewModel>();
        set => SetValue(value);
    }

    public IEnumerable FilteredItems
    {
        get => GetValue<IEnumerable>();
        set => SetValue(value);
    }

    /// <summary>
    /// Every assignment calls OnPeriodChanged, so each new period triggers a reload.
    /// </summary>
    public DevExpress.XtraScheduler.TimeInterval Period
    {
        get => GetValue<DevExpress.XtraScheduler.TimeInterval>();
        set
        {
            SetValue(value);
            OnPeriodChanged();
        }
    }

    private void OnPeriodChanged()
    {
        // Reloads with reason Manual and the current NavigationParameter.
        LoadData(new LoadEventMessage(this, LoadReasons.Manual, NavigationParameter));
    }
    public ActionItemBase[] ActionMenuItems => GetActionMenu();
    public ActionItemBase[] ContextMenuItems => ContextMenu();

    /// <summary>
    /// Builds a new array on each call: the default header followed by the cached action items.
    /// </summary>
    private ActionItemBase[] ContextMenu()
    {
        return [.. GetActionMenu().Prepend(ActionHeaderItem.CreateDefaultHeader())];
    }

    private ActionItemBase[] GetActionMenu()
    {
        if (actionMenuItems != null)
        {
            return actionMenuItems;
        }

        actionMenuItems = new ActionItemBase[]
        {
            new ActionItem("Praktische Tätigkeit hinzufügen...", "symbol-add-small", ActionCommand, "ADD"),
            new ActionItem("Praktische Tätigkeit bearbeiten...", "tool-pencil-small", ActionCommand, "EDIT"),
            new ActionItem("Praktische Tätigkeit duplizieren...", "clipboard-copy-small", ActionCommand, "DUPLICATE"),
            new ActionSeparatorItem(),
            new ActionItem("Praktische Tätigkeit(en) löschen...", "trash-small", ActionCommand, "DELETE"),
        };
        return actionMenuItems;
    }

    /// <summary>
    /// Forwarded to the parent page, and the setter always throws.
    /// </summary>
    public Action<ISupportsActionMenu> UpdateActionMenuItems { get => Parent.UpdateActionMenuItems; set => throw new NotSupportedException("Setter isn't supported!"); }
    public RelayCommand<string> ActionCommand { get; }
    /// <summary>
    /// DCEDIT is handled like EDIT. Any name without a case here throws ArgumentException.
    /// </summary>
    private void ActionCommandExecuted(string actionName)
    {
        switch (actionName)
        {
            case "ADD":
                Data.StartAdd();
                break;
            case "DCEDIT":
            case "EDIT":
                Data.StartEdit();
                break;
            case "DUPLICATE":
                Data.StartDuplicate();
                break;
            case "DELETE":
                Data.StartDelete();
                break;
            case "ADDTERMIN":
                Data.StartAddTermin();
                break;
            case "CREATEDOC":
                Data.StartCreateDocument();
                break;
            default:
                throw new ArgumentException("Parameter '" + actionName + "' not supported!");
        }
    }
    /// <summary>
    /// Returns false while Data is null. ADD needs only a controller, which exists after the first
    /// load. DELETE needs at least one selected item, each other known name needs a single
    /// selection, and unknown names return false.
    /// </summary>
    private bool ActionCommandCanExecute(string actionName)
    {
        if (Data == null)
        {
            return false;
        }
        return actionName switch
        {
            "ADD" => Data.Controller != null,
            "DCEDIT" => Data.SelectedItem != null,
            "EDIT" => Data.SelectedItem != null,
            "COPY" => Data.SelectedItem != null,
            "COPYTOVE" => Data.SelectedItem != null,
            "DUPLICATE" => Data.SelectedItem != null,

            "DELETE" => Data.SelectedItems.Any(),
            "ADDTERMIN" => Data.SelectedItem != null,
            "CREATEDOC" => Data.SelectedItem != null,

            "EMAWVERGÜTUNG" => Data.SelectedItem != null,
            "EMAWMESSAGE" => Data.SelectedItem != null,
            "EMAWKOOPERATIONSBETRIEB" => Data.SelectedItem != null,
            "SHARE" => Data.SelectedItem != null,

            _ => false,
        };
    }

    /// <summary>
    /// Loads nothing until Period is set. Each load builds a new controller, and DialogService is
    /// passed as a delegate so it is read when the controller needs it.
    /// </summary>
    public override void LoadData(LoadEventMessage data)
    {
        if (Period == null)
        {
            return;
        }
        SetBusy("Praktische Tätigkeiten werden abgerufen...");

        Data.Controller = new TätigkeitenOverviewDataController(TätigkeitenOverviewMode.Personen, () => DialogService);

        // The participant filter is evaluated for the period's start and end dates.
        var filteredTnvIds = TeilnehmerFilter.GetFilteredTvIDsOrderedByNameOtherZeitraum(new ZeitraumType(Period.Start, Period.End), Raldero.Types.Enums.TnFilterStatusMode.FilterStatus);

        data.Parameters = new OverviewLoadParameter { TnvIds = filteredTnvIds, Period = Period };

        // Overwrites any callback already on the message, so LoadDataCompleted runs when Data
        // finishes.
        data.Callback = LoadDataCompleted;

        Data.LoadData(data);
    }

    /// <summary>
    /// AvailableTags is raised again because the new controller now holds the tags, and the busy
    /// state set in LoadData is cleared.
    /// </summary>
    private void LoadDataCompleted()
    {
        Changed("AvailableTags");
        ClearBusy();
    }

    public override bool LoadDataRequested(LoadEventMessage data) => true;
    public override bool SaveDataRequested(SaveEventMessage data) => true;

    public override bool SaveData(SaveEventMessage data)
    {
        return Data.SaveData(data);
    }

    public PrintDataTypes PrintDataType { get; set; }
    public int? PrintSubId { get; set; }
    public bool OneTimeDefinitionRequest { get; set; }
    public bool IsExport { get; set; }
    /// <summary>
    /// The overview print document is the default.
    /// </summary>
    public PrintDocument PrintDocument { get; set; } = PrintDocument.PraktikaÜbersicht;

    /// <summary>
    /// Builds the tree as follows: the root has a Tätigkeiten node with a sibling Zeitraum. Under
    /// Zeitraum sit Betriebadresse, its siblings Anschrift and Kommunikation, and also
    /// Ansprechpartneradresse.
    /// </summary>
    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
    {
        var navigationProperties = new EntityDataProvider.NavigationProperties("Tätigkeiten");

        var tätigkeiten = navigationProperties.Add("Tätigkeiten");

        var zeitraum = tätigkeiten.AddSibling("Zeitraum");

        var betrieb = zeitraum.Add("Betriebadresse");
        var ansprechpartner = betrieb.AddSibling("Anschrift");
        var kommunikation = ansprechpartner.AddSibling("Kommunikation");
        zeitraum.Add("Ansprechpartneradresse");

        return navigationProperties;
    }

    public Dictionary<string, object> GetPrintVariables()
    {
        return [];
    }

    /// <summary>
    /// Example: if the view's filter leaves 3 entries, only those 3 are printed; if it leaves none,
    /// every item in Data.Items is printed.
    /// </summary>
    public async Task<object> GetPrintDataAsync()
    {
        var dataSource = FilteredItems.OfType<TätigkeitViewModel>().Any() ? FilteredItems.OfType<TätigkeitViewModel>() : Data.Items;
        return new TätigkeitenPrintModel([.. dataSource]);
    }

    /// <summary>
    /// The design and print hooks below do nothing, and BeforePrintExecute returns a completed
    /// task.
    /// </summary>
    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e) { }

    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e) => Task.CompletedTask;

    public void AfterPrintExecute(object sender, AfterPrintEventArgs e) { }

    public void PrintFinished(object sender, EventArgs e) { }

    /// <summary>
    /// Forwarded to Data; the getter returns null while Data is null.
    /// </summary>
    public CategoryDisplayViewModel[] AvailableTags
    {
        get => Data?.AvailableTags;
        set => Data.AvailableTags = value;
    }
}
