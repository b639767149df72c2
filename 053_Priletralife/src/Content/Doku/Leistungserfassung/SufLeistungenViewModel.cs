/*
 * Product list for SuF. ProductId is the order's AsaProductSuf, or 0 when unset. Every created
 * view model is flagged IsSuf and given this list's Unit.
 */
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class SufLeistungenViewModel : AsaFlexProductBaseViewModel
{
    public SufLeistungenViewModel(LeistungenPageViewModel parent) : base(parent)
    {
    }

    public override int? ProductId => SpecificParent.Order.Properties.AsaProductSuf ?? 0;

    public override string KontingentDisplayName => "SuF-Kontingent";

    internal override AsaFlexLeistungPersonViewModel CreateTnLeistungViewModel(Leistungen Item, LeistungParameters Parameters)
        => new(Item, Parameters)
        {
            IsSuf = true,
            Unit = Unit,
        };


    internal override AsaFlexTnKontingentViewModel CreateTnKontingentViewModel(Leistungen Item, LeistungParameters Parameters)
    {
        var result = new AsaFlexTnKontingentViewModel(Item, Parameters)
        {
            IsSuf = true,
            Unit = Unit,
        };

        // For an unsaved contingent, both the stored unit and the view model's DauerEinheit are
        // set to Platzstunden, so the two agree.
        if (result.Id == 0)
        {
            result.OriginalItem.Dauer.Einheit = (int)AufwandEinheiten.Platzstunden;
            result.DauerEinheit = AufwandEinheiten.Platzstunden;
        }
        return result;
    }
}
