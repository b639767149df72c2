/*
 * Base classes for wizard page view models: empty, overridable navigation callbacks and an
 * OnFinish that succeeds by default. A generic variant exposes the wizard view model typed as T,
 * reading and writing the same stored value.
 */
using Raldero.Components.Wizard.Interfaces;
using System.Threading.Tasks;

namespace Raldero.Components.Wizard;

public abstract class WizardPageViewModelBase<T> : WizardPageViewModelBase where T : WizardViewModelBase
{
    public new T WizardViewModel
    {
        // Throws InvalidCastException if the stored view model is not a T.
        get { return (T)base.WizardViewModel; }
        set { base.WizardViewModel = value; }
    }
}
/// <summary>
/// el viewmodel de la pagina del wizard
/// Extiende del ViewModelBase de componentes
/// Implementa la interfaz IWizardNavigationAware
/// </summary>
public abstract class WizardPageViewModelBase : UI.ViewModelBase, IWizardNavigationAware
{
    /// <summary>
    /// Assigned by NavigationController when this page is navigated to, together with PreviousData.
    /// </summary>
    public WizardViewModelBase WizardViewModel { get => GetValue<WizardViewModelBase>(); set => SetValue(value); }
    public WizardPageViewModelBase PreviousData { get => GetValue<WizardPageViewModelBase>(); set => SetValue(value); }

    public virtual void NavigatedTo(NavigationEventArgs e)
    { }
    public virtual void NavigatingFrom(NavigatingEventArgs e)
    { }
    public virtual void NavigatedFrom(NavigationEventArgs e)
    { }

    public virtual Task<bool> OnFinish()
    {
        // By default a page never blocks finishing the wizard.
        return Task.FromResult(true);
    }
    protected override bool ChangeTrackingEnabled => false;
}
