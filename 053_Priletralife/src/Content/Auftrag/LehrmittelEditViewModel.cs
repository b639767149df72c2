/*
 * Wraps a single teaching-material entry view model of a concrete subtype so that an edit view can
 * bind to it, and turns off change tracking for the wrapper itself.
 */
using Raldero.Components.UI;

using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Auftrag
{
    public class LehrmittelEditViewModel<SpecificLehrmittelViewModel>
        : ViewModelBase
        where SpecificLehrmittelViewModel : LehrmittelEntryViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        public LehrmittelEditViewModel(SpecificLehrmittelViewModel Lehrmittel)
        {
            this.Lehrmittel = Lehrmittel;
        }

        public SpecificLehrmittelViewModel Lehrmittel
        {
            get => GetValue<SpecificLehrmittelViewModel>(nameof(Lehrmittel));
            set => SetValue(value, nameof(Lehrmittel));
        }
    }
}
