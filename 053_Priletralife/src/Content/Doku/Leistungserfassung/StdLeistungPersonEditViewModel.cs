/*
 * Edit model for a single entry, carrying the groups it can be assigned to. The constructors
 * chain, and the one without an explicit list builds it from the entry's own Gruppen.
 */
using System.Collections.ObjectModel;
using Priletra.life.Infrastructure;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class StdLeistungPersonEditViewModel : LeistungEditBaseViewModel<StdLeistungPersonViewModel, StdLeistungGroupViewModel>
{
    public StdLeistungPersonEditViewModel(StdLeistungPersonViewModel Item, ObservableCollection<StdLeistungGroupViewModel> Gruppen) : base(Item)
    {
        this.Gruppen = Gruppen;
    }
    public StdLeistungPersonEditViewModel(StdLeistungPersonViewModel Item, ObservableCollection<StdLeistungGroupViewModel> Gruppen, bool showTnSelection) : this(Item, Gruppen)
    {
        // Set after the chained constructor has already stored the item and the group list.
        ShowLeistungsempfänger = showTnSelection;
    }
    /// <summary>
    /// OfType keeps only StdLeistungGroupViewModel instances from the entry's Gruppen and drops
    /// other group types.
    /// </summary>
    public StdLeistungPersonEditViewModel(StdLeistungPersonViewModel Item, bool showTnSelection) : this(Item, new ObservableCollection<StdLeistungGroupViewModel>(Item.Gruppen.OfType<StdLeistungGroupViewModel>()), showTnSelection)
    {      
    }
    public sealed override ObservableCollection<StdLeistungGroupViewModel> Gruppen
    {
        get => GetValue<ObservableCollection<StdLeistungGroupViewModel>>();
        set => SetValue(value);
    }
}
