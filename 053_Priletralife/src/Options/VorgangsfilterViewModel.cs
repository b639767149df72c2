/*
 * Filter view model over a database entity that adds a read-only archived flag.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Options;

public class VorgangsfilterViewModel(Vorgangsfilter dbItem) : FilterCategoriesViewModelBase<Vorgangsfilter>(dbItem)
{
    public bool IsArchived => Techdaten.Archiviert;
}
