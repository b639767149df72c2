namespace Priletra.life
{
    /// <summary>
    /// Written from its callers (KursmeldungenPageViewModel's pieces; no part holds it): the base of
    /// a page's view model with the property store, busy state and dialog service of the
    /// infrastructure's ViewModelBase.
    /// </summary>
    public abstract class NavigationViewModelBase : Raldero.Infrastructure.UI.ViewModelBase
    {
    }
}
