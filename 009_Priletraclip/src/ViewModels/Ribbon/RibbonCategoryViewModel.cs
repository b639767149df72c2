/*
 * Named ribbon category whose pages live in the inherited concurrent collection. PagesSource
 * exposes that same collection read-only and is captured once, at construction.
 */
using System.Collections.ObjectModel;
using Priletra.clip.Common;

namespace Priletra.clip.ViewModels.Ribbon;

public class RibbonCategoryViewModel : ConcurrentObservableCollectionHolder<RibbonPageViewModel>
{
    public ReadOnlyObservableCollection<RibbonPageViewModel> PagesSource { get; }

    public string Caption { get; }

    public RibbonCategoryViewModel(string caption)
    {
        PagesSource = Collection;
        Caption = caption;
    }
}
