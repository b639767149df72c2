using Priletra.life.Content.Au.Models;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Sick notes (Content/Au): a recorded certificate of incapacity is printed with its period and
/// the kind the list shows: a child's sickness before first or follow-up certificate.
/// </summary>
public class ContentAuPrintModelTests
{
    [Theory]
    [InlineData(true, null, "Erstbescheinigung")]
    [InlineData(false, false, "Folgebescheinigung")]
    [InlineData(false, true, "Kind krank")]
    [InlineData(true, true, "Kind krank")]
    public void A_recorded_certificate_is_printed_with_its_kind_and_period(bool Erst, bool? KindKrank, string Art)
    {
        var au = new AnwesenheitAUB
        {
            TeilnahmeverlaufID = 7, Erstbescheinigung = Erst, KindKrank = KindKrank, Aussteller = "Dr. Weber",
            Zeitraum = new ZeitraumType(new DateTime(2026, 3, 2), new DateTime(2026, 3, 6)), TechDaten = new TechDatenType { ErstelltDatum = new DateTime(2026, 3, 3) }
        };

        var print = new AuPrintModel(au);

        Assert.Equal(Art, print.Art);
        Assert.Equal((new DateTime(2026, 3, 2), new DateTime(2026, 3, 6)), (print.Au.Zeitraum.Von!.Value, print.Au.Zeitraum.Bis!.Value));
        // without a stored submission date the creation date is printed
        Assert.Equal(new DateTime(2026, 3, 3), print.Au.Eingereicht);
    }
}
