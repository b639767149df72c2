/*
 * Named ribbon group whose bar items live in the inherited concurrent collection. ItemLinksSource
 * exposes that same collection read-only and is captured once, at construction.
 */
using System.Collections.ObjectModel;
using Priletra.clip.Common;
using Priletra.clip.Interfaces;

namespace Priletra.clip.ViewModels.Ribbon;

public class RibbonPageGroupViewModel : ConcurrentObservableCollectionHolder<IBarItem>
{
    public ReadOnlyObservableCollection<IBarItem> ItemLinksSource { get; }

    public string Caption { get; }

    public RibbonPageGroupViewModel(string caption)
    {
        ItemLinksSource = Collection;
        Caption = caption;
    }
}
