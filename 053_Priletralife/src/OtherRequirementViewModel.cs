/*
 * Holds one product-and-version choice belonging to an update view model, drawing its version list
 * from the update list of Parent's own Parent page model. Setting Produkt keeps the current
 * Version only if it already belongs to that product; otherwise it picks the first entry of
 * Versionen. It then signals that Produkt and Versionen changed, and that the page's OtherProdukte
 * changed. Parent and its Parent must be set before Produkt is assigned.
 */
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public class OtherRequirementViewModel : ViewModelBase
    {
        public UpdateViewModel Parent;
        string _Produkt;
        public string Produkt
        {
            get { return _Produkt; }
            set { 
                _Produkt= value;
                if ((value == null)||(Version == null) || (Version.Produkt != value)){
                    Version = Versionen.FirstOrDefault();
                }
                Changed(nameof(Produkt));
                Changed(nameof(Versionen));
                Parent.Parent.Changed(nameof(UpdatesPageViewModel.OtherProdukte));
            }
        }

        public IEnumerable<UpdateViewModel> Versionen
        {
            get {
                if (string.IsNullOrWhiteSpace(Produkt)) return Array.Empty<UpdateViewModel>();
                // Sorted newest first, so the Produkt setter picks the highest version; a blank
                // product gives an empty array, which makes that setter set Version to null.
                return Parent.Parent.Updates.Where(x=>x.Produkt==Produkt).OrderByDescending(x=>x.Version).ToArray();
            }
        }

        UpdateViewModel _Version;
        public UpdateViewModel Version
        {
            get { return _Version; }
            set
            {
                _Version= value;
                Changed(nameof(Version));
            }
        }
        protected override bool ChangeTrackingEnabled { get { return false; } }
    }
}
