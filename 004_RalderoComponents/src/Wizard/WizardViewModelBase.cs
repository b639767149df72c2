using Priletra.life.Infrastructure;
using Raldero.Components.Wizard.Interfaces;
using System.Threading.Tasks;

namespace Raldero.Components.Wizard;

/// <summary>
/// El viewmodel del wizard
/// se implementa el INavigationaware para que el viewmodel externo (páginas, vm externos, etc)
/// reciban los mismo eventos de navegación que las páginas del wizard
/// </summary>
public class WizardViewModelBase : UI.ViewModelBase , IWizardNavigationAware
{

    protected override bool ChangeTrackingEnabled => false;
    public NavigationController NavigationController { get; set; }

    /// <summary>
    /// Null until a NavigationController is assigned.
    /// </summary>
    public IWizardNavigationAware SelectedPageViewModel => this.NavigationController?.SelectedPageViewModel;

    /// <summary>
    /// When false outside legacy mode, no page is shown automatically at start.
    /// </summary>
    public bool NavigateToFirstPage { get; set; } = true;
    /// <summary>
    /// Null selects the first page in the wizard's Pages.
    /// </summary>
    public string FirstPageName { get; set; }

    public virtual void NavigatedTo(NavigationEventArgs e)
    {
    }
    /// <summary>
    /// Called before the page view model's NavigatingFrom. Setting Cancel here skips the page's
    /// call.
    /// </summary>
    public virtual void NavigatingFrom(NavigatingEventArgs e)
    {
    }
    public virtual void NavigatedFrom(NavigationEventArgs e)
    {
    }

    /// <summary>
    /// Runs before the selected page's OnFinish. Returning false ends the finish with false.
    /// </summary>
    public virtual Task<bool> OnFinish()
    {
        return Task.FromResult(true);
    }
}
