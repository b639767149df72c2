/*
 * Builds the consumption list from the parent contingent page's evaluation years: each year
 * becomes a ConsumptionYearViewModel at top level, and its months become ConsumptionMonthViewModel
 * entries in that year's Months. The parent arrives as the navigation parameter on the first
 * NavigatedTo, and the list is built only then; later navigations keep both parent and items.
 */
using Raldero.Components.ActionMenu;
using Raldero.Components.BaseClasses;
using Raldero.Components.UI;
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;


public class ConsumptionViewModel : ViewModelBase, INavigationAware
{
    

    protected override bool ChangeTrackingEnabled { get { return false; } }

    

    public AsaContingentPageViewModel Parent
    {
        get { return GetValue<AsaContingentPageViewModel>(); }
        set { SetValue(value); }
    }

    public ObservableCollection<ConsumptionViewModelBase> Items
    {
        get { return GetValue<ObservableCollection<ConsumptionViewModelBase>>(); }
        set { SetValue(value); }
    }

    

    public ConsumptionViewModelBase SelectedItem
    {
        get { return GetValue<ConsumptionViewModelBase>(); }
        set { SetValue(value); }
    }

    

    private void EvaluateItems()
    {
        List<ConsumptionViewModelBase> items = new List<ConsumptionViewModelBase>();

        foreach (EvaluationYearModel year in Parent.EvaluationYears)
        {
            ConsumptionYearViewModel yearItem = new ConsumptionYearViewModel(year);

            items.Add(yearItem);

            foreach (EvaluationMonthModel month in year.Months)
            {
                yearItem.Months.Add(new ConsumptionMonthViewModel(month));
            }
        }

        // Items is replaced as a whole rather than filled entry by entry; months are never
        // top-level entries.
        Items = new ObservableCollection<ConsumptionViewModelBase>(items);
    }

    public void NavigatedTo(NavigationEventArgs e)
    {
        if (Parent == null)
        {
            // The parameter must be the AsaContingentPageViewModel, since EvaluateItems reads its
            // EvaluationYears right away.
            Parent = (AsaContingentPageViewModel)e.Parameter;

            EvaluateItems();
        }
    }

    public void NavigatingFrom(NavigatingEventArgs e)
    {
    }

    public void NavigatedFrom(NavigationEventArgs e)
    {
    }
}
