/*
 * Seeds one service kind, three booking lists and three entries through the shared SQLite
 * connection manager. It then checks that BuchungslistenFactory.Laden for order 1 returns only
 * that order's live list, paired with its service kinds and its live saved entries. Liste and
 * Buchung build the rows, and their deletion flag defaults to false.
 */
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Booking lists page (BuchungslistenCommand): the active order's lists come with their saved
/// entries (BuchungslistenFactory.Laden) in the form Run compares them with the calculated ones.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class BuchungslistenPageTests
{
    /// <summary>
    /// All entries share one due date.
    /// </summary>
    static readonly DateTime Fällig = new(2026, 1, 31);

    /// <summary>
    /// LfdNr equals the ID, and every entry names service kind 2 and factor 5 with a quantity of 2.
    /// </summary>
    static BuchungslistenBuchungen Buchung(int ID, int Liste, bool Geloescht = false) => new()
    {
        ID = ID, BuchungslisteID = Liste, LfdNr = ID, LeistungsfaktorID = 5, LeistungsartID = 2, Gegenkonto = 10001, SH = "S",
        Datum = Fällig, Anzahl = 2, Betrag = 250, Buchungstext = "Lehrgang Januar", Status = (int)Buchungsstatus.A,
        TechDaten = new TechDatenType { Geloescht = Geloescht }
    };

    static Buchungslisten Liste(int ID, int Auftrag, bool Geloescht = false) => new()
    {
        ID = ID, AuftragID = Auftrag, Bezeichnung = "Liste " + ID, Bemerkungen = "", Eigenschaften = "", Controlling = new ControllingType(),
        TechDaten = new TechDatenType { Geloescht = Geloescht }
    };

    [Fact]
    public void An_orders_live_lists_come_with_their_live_saved_entries()
    {
        using var database = new ConnectionManagerSqlite();
        // UserAcronym is static on the base type and is set before saving; tests in one xUnit
        // collection do not run in parallel, so no other test changes it meanwhile.
        CommonValueTypeBase.UserAcronym = "BH";
        using var db = ConnectionManager.NewDataContext();
        // List 8 is deleted and list 9 belongs to order 2. Entry 2 is deleted and entry 3 belongs
        // to list 9. So only list 7 with entry 1 should come back.
        db.AddRange(
            new Leistungsarten { ID = 2, MandantID = 1, Bezeichnung = "Lehrgang", SH = "S", TechDaten = new TechDatenType() },
            Liste(7, 1), Liste(8, 1, Geloescht: true), Liste(9, 2),
            new BuchungslistenLeistungsarten { BuchungslisteID = 7, LeistungsartID = 2 },
            Buchung(1, 7), Buchung(2, 7, Geloescht: true), Buchung(3, 9));
        db.SaveChanges();

        // Laden yields pairs of a list and its saved entries; exactly one pair is expected.
        var (liste, gespeichert) = Assert.Single(BuchungslistenFactory.Laden(db, 1));
        Assert.Equal(7, liste.ID);
        Assert.Equal([2], liste.Leistungsarten.Select(y => y.LeistungsartID));
        var posten = Assert.Single(gespeichert);
        // The entry carries the name of service kind 2, its factor 5 as kfID, and its quantity 2
        // as a decimal.
        Assert.Equal(("Lehrgang", 1, (int?)5, 2m), (posten.Leistungsart, posten.ID, posten.kfID, posten.Anzahl));
    }
}
