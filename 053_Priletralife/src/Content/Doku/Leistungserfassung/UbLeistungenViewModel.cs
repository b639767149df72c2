/*
 * Product list for UB. ProductId has no setter or initializer and so stays null. Created items get
 * only this list's Unit, with no product flag, which makes IsUb true for them.
 */
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class UbLeistungenViewModel : AsaFlexProductBaseViewModel
{
    public UbLeistungenViewModel(LeistungenPageViewModel parent) : base(parent)
    {
    }

    public override int? ProductId { get; } // does not exist

    public override string KontingentDisplayName => "Kontingent";

    internal override AsaFlexLeistungPersonViewModel CreateTnLeistungViewModel(Leistungen Item, LeistungParameters Parameters)
        => new(Item, Parameters) { Unit = Unit };

    internal override AsaFlexTnKontingentViewModel CreateTnKontingentViewModel(Leistungen Item, LeistungParameters Parameters)
    {
        AsaFlexTnKontingentViewModel result = new(Item, Parameters) { Unit = Unit };

        // An unsaved contingent gets Minutes as its stored duration unit.
        if (result.Id == 0)
            result.OriginalItem.Dauer.Einheit = (int)AufwandEinheiten.Minutes;

        return result;
    }
}
