/*
 * Concrete entry type that adds nothing to LeistungBaseViewModel, and the base that
 * StdLeistungGroupViewModel builds on.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class StdLeistungPersonViewModel : LeistungBaseViewModel
{
    public StdLeistungPersonViewModel()
    {
    }

    public StdLeistungPersonViewModel(Leistungen OriginalItem, LeistungParameters Parameters) : base(OriginalItem, Parameters)
    {
    }

    
    
}
