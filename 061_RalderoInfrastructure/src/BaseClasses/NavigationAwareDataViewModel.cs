using DevExpress.Xpf.WindowsUI.Navigation;
using Raldero.Infrastructure.UI;

namespace Raldero.Infrastructure.BaseClasses
{
    /// <summary>
    /// Adds a typed View, which reads and writes the object-typed View of the base that
    /// NavigatedTo fills.
    /// </summary>
    public abstract class NavigationAwareDataViewModel<TView>
        : NavigationAwareDataViewModelBase
    {
        public new TView View
        {
            get { return base.View is TView view ? view : default(TView); }
            set { base.View = value; }
        }
                
        protected NavigationAwareDataViewModel()
        {
        }
    }
}
