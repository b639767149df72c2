/*
 * Edit model for a voucher-based entry. It stores the group list for the entry and offers the
 * voucher list that matches the participant's billing mode, and it can optionally show the
 * recipient selection.
 */
using System.Collections.ObjectModel;
using Priletra.life.data.EnhancedProperties;
using static Priletra.life.data.EnhancedProperties.TnEnhancedProperties;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class GsLeistungPersonEditViewModel : LeistungEditBaseViewModel<GsLeistungPersonViewModel, GsLeistungGroupViewModel>
{
   public GsLeistungPersonEditViewModel(GsLeistungPersonViewModel Item, ObservableCollection<GsLeistungGroupViewModel> Gruppen) : base(Item)
   {
      this.Gruppen = Gruppen;

      // AVGS picks the AVGS items and BGS picks the BGS items. Any other mode, or missing
      // participant properties, leaves Gutscheine null.
      Gutscheine = Item.TnEnhancedProperties?.Abrechnungsmodus switch
      {
         Raldero.Types.Enums.TnAbrechnungModus.AVGS => Item.TnEnhancedProperties.AvgsItems,
         Raldero.Types.Enums.TnAbrechnungModus.BGS => Item.TnEnhancedProperties.BgsItems,
         _ => null,
      };
   }
   public GsLeistungPersonEditViewModel(GsLeistungPersonViewModel Item, ObservableCollection<GsLeistungGroupViewModel> Gruppen, bool showTnSelection) : this(Item, Gruppen)
   {
      ShowLeistungsempfänger = showTnSelection;
   }

   public IEnumerable<AbrechnungItemBase> Gutscheine { get => GetValue<IEnumerable<AbrechnungItemBase>>(); private set => SetValue(value); }

   public sealed override ObservableCollection<GsLeistungGroupViewModel> Gruppen { get => GetValue<ObservableCollection<GsLeistungGroupViewModel>>(); set => SetValue(value); }
}
