/*
 * Shows the services of every order in the parent contingent page's project, with one
 * LeistungenDataViewModel per order. LoadData takes the evaluation month from the parent, rebuilds
 * and loads the children, selects the first one and refreshes the action menu. SaveData forwards
 * to each child. Changing SelectedMonth reloads every child. The action menu puts the selected
 * child's items ahead of a monthly export action that runs through the parent's ActionCommand.
 * GetExportData yields one export model per order for the selected month.
 */
using DevExpress.Xpf.Grid;
using seltania.controls.UIElements;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using Priletra.life.data.EntityClasses;


namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class AuftragLeistungenViewModel : NavigationAwareDataViewModelBase, ISupportsActionMenu
{
    internal const string ViewPermissionId = "23789023-F8D2-4CD7-805B-238374F047AB";
    internal const string EditPermissionId = "E4D3A3AA-A5DA-4BDF-A5EE-BFD2F09E91A5";
    internal const string DeletePermissionId = "FE812EB7-85E2-4D98-B61A-C62C4B3123A1";


    /// <summary>
    /// The cast throws if the navigation parent is not an AsaContingentPageViewModel.
    /// </summary>
    public AsaContingentPageViewModel Parent => (AsaContingentPageViewModel)NavigationViewModel;

    public LeistungenDataViewModel[] Data
    {
        get => GetValue<LeistungenDataViewModel[]>();
        set => SetValue(value);
    }

    public LeistungenDataViewModel SelectedData
    {
        get => GetValue<LeistungenDataViewModel>();
        set => SetValue(value);
    }

    public EvaluationMonthModel SelectedMonth
    {
        get => GetValue<EvaluationMonthModel>();
        set => SetValue(value, OnSelectedMonthChanged);
    }

    private void OnSelectedMonthChanged()
    {
        // Each child reloads with a new, empty LoadEventMessage. Data must already be built, or
        // this loop fails.
        foreach (var d in Data)
        {
            d.LoadData(new LoadEventMessage());
        }
    }

    public override void LoadData(LoadEventMessage data)
    {
        // Lets bindings re-read Parent, because the navigation parent may have changed since the
        // last load.
        RaisePropertyChanged(nameof(Parent));

        // SetValue is called with the property name rather than through the setter, so
        // OnSelectedMonthChanged does not fire before Data has been rebuilt below.
        SetValue(Parent.SelectedEvaluationMonth, nameof(SelectedMonth));

        // A new child array replaces the previous one on every load.
        Data = Parent.Project.Orders.Select(x => new LeistungenDataViewModel(this, x)).ToArray();

        foreach (var d in Data)
        {
            d.LoadData(data);
        }


        // FirstOrDefault leaves no selection when the project has no orders.
        SelectedData = Data.FirstOrDefault();

        // The selection may have changed, so the menu is rebuilt.
        UpdateActionMenuItems(this);
    }


    /// <summary>
    /// Always accepts a load request.
    /// </summary>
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
        // Each child saves in order; the result is true whatever the children do.
        foreach (var d in Data)
        {
            d.SaveData(data);
        }

        return true;
    }

    public ActionItemBase[] ActionMenuItems => GetActionMenuItems().ToArray();


    /// <summary>
    /// With a selection, the child's items come first, followed by a separator. The export item is
    /// always last, and with no selection it is the only item.
    /// </summary>
    private IEnumerable<ActionItemBase> GetActionMenuItems()
    {
        if (SelectedData != null)
        {
            foreach (var item in SelectedData.ActionMenuItems)
            {
                yield return item;
            }
            yield return ActionSeparatorItem.Create();
        }
        yield return new ActionItem("Vordruck 'Maßnahmebezogene Leistungen' ausfüllen...", "FileTyp_Excel", Parent.ActionCommand, "EXPORTLEISTUNGENMONTH");
    }


    public ActionItemBase[] ContextMenuItems => default;

    /// <summary>
    /// Get and set both delegate to the parent, so the callback is stored there.
    /// </summary>
    public Action<ISupportsActionMenu> UpdateActionMenuItems
    {
        get => Parent.UpdateActionMenuItems;
        set => Parent.UpdateActionMenuItems = value;
    }

    public IEnumerable<MonthlyLeistungenExportModel> GetExportData()
    {
        // Read when enumeration starts; a null SelectedMonth throws at this point.
        int month = SelectedMonth.StartDate.Month;
        int year = SelectedMonth.StartDate.Year;

        foreach (var d in Data)
        {
            yield return new MonthlyLeistungenExportModel(month, year, d);
        }
    }
}
