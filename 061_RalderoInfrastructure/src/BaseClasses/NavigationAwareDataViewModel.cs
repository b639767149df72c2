using DevExpress.Xpf.WindowsUI.Navigation;
using Raldero.Infrastructure.UI;

namespace Raldero.Infrastructure.BaseClasses
{
    /// <summary>
    /// Adds a typed View field, which hides the object-typed View of the base. NavigatedTo only
    /// fills the base field.
    /// </summary>
    public abstract class NavigationAwareDataViewModel<TView>
        : NavigationAwareDataViewModelBase
    {
        public TView View;
                
        protected NavigationAwareDataViewModel()
        {
        }
    }
}
