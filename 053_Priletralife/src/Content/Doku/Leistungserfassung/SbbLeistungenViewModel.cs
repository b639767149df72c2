/*
 * Product list for SbB. ProductId is the order's AsaProductSbb, or 0 when unset. Every created
 * view model is flagged IsSbb and given this list's Unit.
 */
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class SbbLeistungenViewModel : AsaFlexProductBaseViewModel
{
    public SbbLeistungenViewModel(LeistungenPageViewModel parent) : base(parent)
    {
    }

    public override int? ProductId => SpecificParent.Order.Properties.AsaProductSbb ?? 0;

    public override string KontingentDisplayName => "SbB-Kontingent";

    internal override AsaFlexLeistungPersonViewModel CreateTnLeistungViewModel(Leistungen Item, LeistungParameters Parameters)
        => new(Item, Parameters)
        {
            IsSbb = true,
            Unit = Unit,
        };


    internal override AsaFlexTnKontingentViewModel CreateTnKontingentViewModel(Leistungen Item, LeistungParameters Parameters)
    {
        var result = new AsaFlexTnKontingentViewModel(Item, Parameters)
        {
            IsSbb = true,
            Unit = Unit,
        };

        // Only an unsaved contingent (Id 0) gets Minutes as its stored duration unit; saved
        // contingents keep their unit.
        if (result.Id == 0)
            result.OriginalItem.Dauer.Einheit = (int)AufwandEinheiten.Minutes;

        return result;
    }

}
