using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Invoicing: an invoice is numbered per document type from the highest number in use, or from the
/// client's configured start of the numbering (logged out, the client id is 0).
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class InvoiceNumberingTests
{
    static Rechnungen Invoice(RechnungArten Art, int? ReNr, bool Geloescht = false) => new()
    {
        Art = (int)Art, ReNr = ReNr, Titel = "", Rechnungstext = "", Fußtext = "", Eigenschaften = "",
        Leistungszeitraum = new ZeitraumType(), Anschrift = new AdressenType(), LsKonto = new BankkontoType(), Firmenname = new FirmennameType(), Personname = new NameType(),
        TechDaten = new TechDatenType { Geloescht = Geloescht, ErstelltUser = "BH" }
    };

    static Rechnungskonfig Start(RechnungArten Art, string Wert, int MandantID = 0) => new()
    {
        MandantID = MandantID, Rechnungsart = (int)Art, KonfigArt = 0, Wert = Wert, TechDaten = new TechDatenType { ErstelltUser = "BH" }
    };

    static int Next(RechnungArten Art, params object[] Seed)
    {
        using (var db = ConnectionManager.NewDataContext())
        {
            db.AddRange(Seed);
            db.SaveChanges();
        }
        return InvoiceManager.Instance.GetNextReceiptNo(Art).GetAwaiter().GetResult();
    }

    // The first invoice of a fresh numbering gets the start itself; later ones follow the highest
    // number of their own type, deleted and unnumbered invoices and other clients' starts aside.
    [Theory]
    [InlineData(null, null, 1)]
    [InlineData("1000", null, 1000)]
    [InlineData("1000", 41, 1000)]
    [InlineData(null, 41, 42)]
    [InlineData("10", 41, 42)]
    public void The_next_number_follows_the_start_or_the_highest_number(string? Wert, int? Highest, int Expected)
    {
        using var database = new ConnectionManagerSqlite();
        var seed = new List<object>
        {
            Invoice(RechnungArten.Rechnung, null), Invoice(RechnungArten.Rechnung, 500, Geloescht: true), Invoice(RechnungArten.Gutschrift, 700),
            Start(RechnungArten.Rechnung, "5000", MandantID: 3), Start(RechnungArten.Gutschrift, "9000")
        };
        if (Wert != null) seed.Add(Start(RechnungArten.Rechnung, Wert));
        if (Highest != null) seed.Add(Invoice(RechnungArten.Rechnung, Highest));

        Assert.Equal(Expected, Next(RechnungArten.Rechnung, [.. seed]));
    }

    [Fact]
    public void A_start_that_is_no_number_stops_the_numbering()
    {
        using var database = new ConnectionManagerSqlite();

        Assert.Throws<ArgumentException>(() => Next(RechnungArten.Rechnung, Start(RechnungArten.Rechnung, "R-1000")));
    }
}
