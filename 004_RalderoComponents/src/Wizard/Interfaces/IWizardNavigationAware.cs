using System.Threading.Tasks;

namespace Raldero.Components.Wizard.Interfaces
{
    /// <summary>
    /// A wizard or wizard page view model that the NavigationController tells about page changes
    /// and asks on finish.
    /// </summary>
    public interface IWizardNavigationAware
    {
        void NavigatedTo(NavigationEventArgs e);
        void NavigatingFrom(NavigatingEventArgs e);
        void NavigatedFrom(NavigationEventArgs e);
        Task<bool> OnFinish();
    }
}
