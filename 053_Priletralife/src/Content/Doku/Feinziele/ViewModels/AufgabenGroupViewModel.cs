/*
 * Holds one group of tasks sharing a single AufgabenArten value, with a display text, a link back
 * to the owning AufgabenViewModel and an observable list of AufgabeViewModel items. The owner
 * builds these groups and inserts or removes items in them.
 */
using System.Collections.ObjectModel;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Feinziele.ViewModels
{
    public class AufgabenGroupViewModel : ViewModelBase
    {
        public AufgabenGroupViewModel(AufgabenViewModel parent, AufgabenArten art, string displayText)
        {
            this.Parent = parent;
            this.Art = art;
            this.DisplayText = displayText;
            this.Items = new ObservableCollection<AufgabeViewModel>();
        }

        public AufgabenViewModel Parent
        {
            get { return base.GetValue<AufgabenViewModel>(); }
            set { base.SetValue(value); }
        }

        public string DisplayText 
        {
            get => base.GetValue<string>();
            set => base.SetValue(value);
        }

        public AufgabenArten Art
        {
            get => base.GetValue<AufgabenArten>();
            set => base.SetValue(value);
        }

        public ObservableCollection<AufgabeViewModel> Items
        {
            get => base.GetValue<ObservableCollection<AufgabeViewModel>>();
            set { base.SetValue(value); }
        }

        /// <summary>
        /// Opts this group out of the base class's change tracking. The items inside are saved one
        /// by one by the owner's UpdateItemsAsync.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }
}
