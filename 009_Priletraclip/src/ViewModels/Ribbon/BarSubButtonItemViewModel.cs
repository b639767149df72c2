/*
 * Button item that also holds child bar items. SubItemsHolder is the mutable store, and
 * SubItemsSource exposes its collection read-only for binding.
 */
using System.Collections.ObjectModel;
using Priletra.clip.Common;

namespace Priletra.clip.ViewModels.Ribbon;

public class BarSubButtonItemViewModel : BarButtonItemViewModel
{
    public ConcurrentObservableCollectionHolder<Interfaces.IBarItem> SubItemsHolder = new();

    public BarSubButtonItemViewModel(string barItemName = null) : base(barItemName)
    {
    }

    public ReadOnlyObservableCollection<Interfaces.IBarItem> SubItemsSource => SubItemsHolder.Collection;
}
