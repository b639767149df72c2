/*
 * A contingent view model that sets its State to New when it is built from an item and settings
 * and the base left State unset.
 */
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Leistungserfassung;
public class AsaFlexTnKontingentDeltaViewModel : AsaFlexTnKontingentViewModel
{
    public AsaFlexTnKontingentDeltaViewModel()
        : base()
    {
    }

    public AsaFlexTnKontingentDeltaViewModel(Leistungen OrignialItem, LeistungParameters Settings)
        : base(OrignialItem, Settings)
    {
        if (!State.HasValue)
        {
            State = ContingentState.New;
        }
    }
}
