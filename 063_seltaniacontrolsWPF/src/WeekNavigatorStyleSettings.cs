/*
 * Chooses the DateNavigator's navigation service from its IsMultiSelect setting, with the week
 * strategy for multi-select and the single-selection strategy otherwise.
 */
using DevExpress.Xpf.Editors.DateNavigator;

namespace seltania.controlsWPF
{
    public class WeekNavigatorStyleSettings : DateNavigatorStyleSettings
    {
        protected override INavigationService CreateNavigationService()
        {
            return Navigator.IsMultiSelect
                 ? new WeekMultipleSelectionNavigationStrategy(Navigator) as INavigationService
                 : new SingleSelectionNavigationStrategy(Navigator);
        }
    }
}
