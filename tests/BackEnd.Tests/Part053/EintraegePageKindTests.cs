using Priletra.life;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Documentation page (EintraegePage): the menus open it with their own types (Verlauf, Gespräche,
/// Soziales, ...); "new entry" and print go by the entry kind each type stands for, the overview
/// by all kinds (Doku), where the user picks the kind.
/// </summary>
public class EintraegePageKindTests
{
    [Theory]
    [InlineData(Eintragstypen.Verlauf, Eintragstypen.ErfolgskontrollOderVerlaufsdokumentation)]
    [InlineData(Eintragstypen.Sozpädagogisch, Eintragstypen.SozPaedBetreuung)]
    [InlineData(Eintragstypen.Ausbildung, Eintragstypen.AusbildungOderLerndokumentation)]
    [InlineData(Eintragstypen.Gespräche, Eintragstypen.Gespraechsnotiz)]
    [InlineData(Eintragstypen.Notizen, Eintragstypen.Notiz)]
    [InlineData(Eintragstypen.Soziales, Eintragstypen.MedDatPBetreuung)]
    [InlineData(Eintragstypen.Therapeutisches, Eintragstypen.MedDatTBetreuung)]
    [InlineData(Eintragstypen.Übersicht, Eintragstypen.Doku)]
    [InlineData(Eintragstypen.VerlaufsErfolgskontrolle, Eintragstypen.ErfolgskontrollOderVerlaufsdokumentation)]
    public void A_menu_type_opens_the_entry_kind_it_stands_for(Eintragstypen menuType, Eintragstypen kind)
    {
        Assert.Equal(kind, EinträgePageViewModel.Kind(menuType));
        // A kind stays itself, as the page maps both its own type and the remembered kind.
        Assert.Equal(kind, EinträgePageViewModel.Kind(kind));
    }
}
