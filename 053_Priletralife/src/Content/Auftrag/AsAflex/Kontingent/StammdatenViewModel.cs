/*
 * Gives a view the contingent page view model, taken from the navigation parameter on the first
 * NavigatedTo and kept afterwards; the other navigation events do nothing.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using Raldero.Components.UI;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;


public class StammdatenViewModel : ViewModelBase, INavigationAware
{
    

    protected override bool ChangeTrackingEnabled { get { return false; } }

    public AsaContingentPageViewModel Parent
    {
        get { return GetValue<AsaContingentPageViewModel>(); }
        set { SetValue(value); }
    }

    public void NavigatedTo(NavigationEventArgs e)
    {
        if (Parent == null)
        {
            // The cast throws if the parameter is another type.
            Parent = (AsaContingentPageViewModel)e.Parameter;
        }
    }

    public void NavigatingFrom(NavigatingEventArgs e)
    {

    }

    public void NavigatedFrom(NavigationEventArgs e)
    {

    }
}
