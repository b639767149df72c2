/*
 * Holds the contract wizard's view model: a list of tariff names that the window fills and binds
 * to, with change tracking switched off.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using System.Collections.ObjectModel;
using DevExpress.Mvvm.Native;
using System.Data.SqlTypes;

namespace Priletra.life
{
    public class ContractWizardWindowViewModel : Raldero.Components.UI.ViewModelBase
    {
        private readonly ObservableCollection<string> _Tarife = new ObservableCollection<string>();
        /// <summary>
        /// Read-only, so callers add to this one collection and bindings keep seeing it.
        /// </summary>
        public ObservableCollection<string> Tarife => _Tarife;

        protected override bool ChangeTrackingEnabled => false;

        public ContractWizardWindowViewModel()
        {
        }
    }
}
