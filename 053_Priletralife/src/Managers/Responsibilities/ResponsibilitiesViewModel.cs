/*
 * Hosts the list of responsibilities for whatever entity the view was navigated from. LoadData
 * reads a ResponsibilitiesViewParameter, stores the parent permission view model and the source
 * ids, and picks a concrete data view model by the source entity type. It keeps that data view
 * model when the type has not changed, refreshes it, and then asks the parent to rebuild its
 * action menu. Saving and action menu items are delegated to Data. Printing selects the report,
 * the data type and the rows by the concrete type of Data. Three checkbox properties are views
 * onto the single ViewMode value.
 */
using Priletra.life.Content.ViewModels.Components;
using Priletra.life.Printing;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
namespace Priletra.life.Managers.Responsibilities;

public class ResponsibilitiesViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu, ISupportPrinting
{
    /// <summary>
    /// Strict upper bound for card display: 10 items keep UseTableView false, and 11 items switch
    /// it to true.
    /// </summary>
    private const int GridViewSwitchThreshold = 10;

    /// <summary>
    /// Set on every LoadData by calling the parameter's delegates, so they hold the values as of
    /// the last load; SubSourceId is null when no sub-identifier delegate is supplied.
    /// </summary>
    internal int SourceId;
    internal int? SubSourceId;

    /// <summary>
    /// Permission view model from the navigation parameter; LoadData also asks it to refresh its
    /// action menu if it supports one.
    /// </summary>
    internal ISupportViewPermission Parent;

    /// <summary>
    /// Needs Data to be assigned, because it reads Data.ItemsCount without a null check.
    /// </summary>
    internal void EvaluateGridView()
    {
        UseTableView = Data.ItemsCount > GridViewSwitchThreshold;
    }

    #region UseTableView

    public bool UseTableView
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    #endregion

    #region Data

    public IResponsibilitiesData Data
    {
        get { return GetValue<IResponsibilitiesData>(); }
        private set { SetValue(value); }
    }

    #endregion

    #region ViewMode

    public DataGridViewMode ViewMode
    {
        get { return GetValue<DataGridViewMode>(); }
        // The change callback re-raises the three derived checkbox properties, which hold no value
        // of their own.
        set { SetValue(value, UpdateViewMode); }
    }

    public bool IsAutomaticModeChecked
    {
        get { return ViewMode == DataGridViewMode.Automatic; }
        // The incoming value is ignored: any assignment, even false, selects Automatic. The same
        // applies to the two setters below.
        set { ViewMode = DataGridViewMode.Automatic; }
    }

    public bool IsTableModeChecked
    {
        get { return ViewMode == DataGridViewMode.TableView; }
        set { ViewMode = DataGridViewMode.TableView; }
    }

    public bool IsCardModeChecked
    {
        get { return ViewMode == DataGridViewMode.CardView; }
        set { ViewMode = DataGridViewMode.CardView; }
    }

    private void UpdateViewMode()
    {
        Changed(nameof(IsAutomaticModeChecked));
        Changed(nameof(IsTableModeChecked));
        Changed(nameof(IsCardModeChecked));
    }

    #endregion

    /// <summary>
    /// Starting in Automatic also runs UpdateViewMode, so all three checkbox properties are
    /// notified once.
    /// </summary>
    public ResponsibilitiesViewModel()
    {
        ViewMode = DataGridViewMode.Automatic;
    }

    #region Constructor

    /// <summary>
    /// The cast throws InvalidCastException if NavigationParameter is another type. A null
    /// parameter fails on the next line. The fields are set before Data is created or loaded.
    /// </summary>
    public override void LoadData(LoadEventMessage data)
    {
        var navigationParameter = (ResponsibilitiesViewParameter)NavigationParameter;
        Parent = navigationParameter.PermissionViewModel;
        SourceId = navigationParameter.IdentifierFunction();
        SubSourceId = navigationParameter.SubIdentifierFunction?.Invoke();
        // An existing Data is reused only while its SourceEntityType equals the navigated type;
        // any other type replaces it.
        if (Data == null || Data.SourceEntityType != navigationParameter.SourceType)
        {
            Data = EvaluateDataViewModel(navigationParameter.SourceType);
        }

        // Runs on every load with LoadReasons.Refresh, whether Data is new or reused.
        Data.LoadData(new LoadEventMessage(this, LoadReasons.Refresh));

        // Comes after Data is loaded, so the parent's refresh reads ActionMenuItems from the
        // current Data.
        if (Parent is ISupportsActionMenu supportsActionMenu)
        {
            supportsActionMenu.UpdateActionMenuItems(this);
        }
    }

    /// <summary>
    /// Matches on the simple type name only, not the namespace. Two cases come from entity class
    /// names via nameof and two are literal strings. Any other name throws NotImplementedException.
    /// </summary>
    private IResponsibilitiesData EvaluateDataViewModel(Type sourceEntityType)
    {
        return sourceEntityType.Name switch
        {
            nameof(data.EntityClasses.Auftraege) => new OrderResponsibilitiesDataViewModel(this),
            nameof(data.EntityClasses.Teilnahmeverlauf) => new Content.Teilnahme.ViewModels.TnResponsibilitiesDataViewModel(this),
            "Verträge" => new Content.Seltania.Verträge.ViewModels.VertragResponsibilitiesViewModel(this),
            "MedDat" => new Content.MedDat.MedDatResponsibilitiesDataViewModel(this),
            _ => throw new NotImplementedException()
        };
    }

    /// <summary>
    /// Always allows loading; the same holds for SaveDataRequested below.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return true;
    }

    /// <summary>
    /// With no Data there is nothing to save, so it reports success; otherwise Data's result is
    /// returned.
    /// </summary>
    public override bool SaveData(SaveEventMessage data)
    {
        if (Data == null)
        {
            return true;
        }

        return Data.SaveData(data);
    }

    #endregion

    #region ISupportsActionMenu Members

    /// <summary>
    /// Null until LoadData has assigned Data; the context menu is always null.
    /// </summary>
    public ActionItemBase[] ActionMenuItems => Data?.ActionMenuItems;
    public ActionItemBase[] ContextMenuItems => null;
    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

    #endregion

    #region ISupportPrinting Members

    /// <summary>
    /// Only the Tn and order data view models have a report. Any other Data, including the contract
    /// and MedDat ones or null, throws ArgumentOutOfRangeException.
    /// </summary>
    public PrintDocument PrintDocument
    {
        get
        {
            return Data switch
            {
                Content.Teilnahme.ViewModels.TnResponsibilitiesDataViewModel =>
                    PrintDocument.TnZuständigkeiten,
                OrderResponsibilitiesDataViewModel =>
                    PrintDocument.AuftragZuständigkeiten,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
        // Assignments are discarded because the value is always derived from Data.
        set { }
    }

    /// <summary>
    /// Uses the same type mapping and throwing rule as PrintDocument.
    /// </summary>
    public PrintDataTypes PrintDataType
    {
        get
        {
            return Data switch
            {
                Content.Teilnahme.ViewModels.TnResponsibilitiesDataViewModel => PrintDataTypes.Teilnahme,
                OrderResponsibilitiesDataViewModel => PrintDataTypes.Auftrag,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
        set { }
    }

    public int? PrintSubId { get; set; }

    public bool OneTimeDefinitionRequest { get; set; }

    public bool IsExport { get; set; }

    /// <summary>
    /// Builds the navigation tree the report provider loads, rooted at "Zuständigkeiten" with
    /// "Zeitraum". The node returned for "Person" is kept so that the address, reference number and
    /// citizenship paths are added under it.
    /// </summary>
    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
    {
        var entityParameter = new EntityDataProvider.NavigationProperties("Zuständigkeiten", "")
        {
            "Zeitraum"
        };
        entityParameter.Add("HA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
        entityParameter.Add("KA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
        var personParameter = entityParameter.Add("Person", "Sd");
        personParameter.Add("Adressen").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
        personParameter.Add("HA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
        personParameter.Add("KA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
        personParameter.Add("Referenznummer", "RefNr");
        personParameter.Add("Referenznummern");
        personParameter.Add("Staatsangehörigkeiten").AddSibling("Land");
        return entityParameter;
    }

    /// <summary>
    /// The reports get no extra variables.
    /// </summary>
    public Dictionary<string, object> GetPrintVariables()
    {
        return new Dictionary<string, object>();
    }

    /// <summary>
    /// Projects each item of the Tn or order data into a ResponsibilityPrintModel array; the
    /// awaited Task.FromResult completes at once. Other Data types throw NotImplementedException.
    /// </summary>
    public async Task<object> GetPrintDataAsync()
    {
        if (Data is Content.Teilnahme.ViewModels.TnResponsibilitiesDataViewModel tnViewModel)
            return await Task.FromResult(tnViewModel.Items.Select(x => new Printing.PrintModels.ResponsibilityPrintModel(x))
                .ToArray());

        if (Data is OrderResponsibilitiesDataViewModel orderViewModel)
            return await Task.FromResult(orderViewModel.Items.Select(x => new Printing.PrintModels.ResponsibilityPrintModel(x))
                .ToArray());
        throw new NotImplementedException();
    }

    /// <summary>
    /// Applied in both the design and print callbacks, so the designer and the printed output use
    /// the same master mode.
    /// </summary>
    private void PreparePrinting(evrilix.Reporting.ListLabel LL)
    {
        LL.AutoMasterMode = evrilix.Reporting.LlAutoMasterMode.AsVariables;
    }

    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
    {
        PreparePrinting(e.ListLabel);
    }

    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
    {
        PreparePrinting(e.ListLabel);
        return Task.CompletedTask;
    }

    /// <summary>
    /// No work is needed after printing; PrintFinished below is likewise empty.
    /// </summary>
    public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
    {
    }

    public void PrintFinished(object sender, EventArgs e)
    {
    }

    #endregion
}
