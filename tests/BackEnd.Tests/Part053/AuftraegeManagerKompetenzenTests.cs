/*
 * Seeds an SQLite database with two orders: one without its own competence list, and one whose
 * configuration turns UseOwnKompetenzen on and links three competences. It then loads the
 * competences for each order through AufträgeManager and compares their display texts. The rows
 * are saved in one context before either load.
 */
using Priletra.life;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.connect.core.Identity;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Goals and competences (Ziele): the goal and planning pages build a participant's plan from the
/// competences AufträgeManager loads for the order: the order's own list where it keeps one, else
/// the client's list named for the order type.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class AuftraegeManagerKompetenzenTests
{
    /// <summary>
    /// Gives every string and owned value type of the order and its type a value, so that no column
    /// is left null on save. Typ serves as the name and every label.
    /// </summary>
    private static Auftraege Auftrag(string Typ) => new()
    {
        Anzeigename = Typ, Leistungstitel = Typ, Eigenschaften = "", GesetzlicheGrundlage = "", Leistungsbeschreibung = "", AuftragsNrIntern = "", AuftragsNrDebitor = "", Typ = new AuftraegeTypen { Bezeichnung = Typ, Kuerzel = Typ, Kurzname = Typ, KürzelAnzeige = Typ, Eigenschaften = "", KurznameStartLuV = "", KurznameVerlaufLuV = "", KurznameAbschlussLuV = "", Verfahrenszweig = "", GesetzlicheGrundlage = "" }, Zeitraum = new ZeitraumType(),
        Controlling = new ControllingType(), TechDaten = new TechDatenType()
    };

    /// <summary>
    /// Mandant defaults to 0, the same client as the competences the first order should find; 9
    /// stands for another client. Geloescht marks the row deleted through TechDaten.
    /// </summary>
    private static Kompetenzen Kompetenz(string Bezeichnung, int? Mandant = 0, int? EnumID = null, bool Geloescht = false) => new()
    {
        Bezeichnung = Bezeichnung, Beschreibung = "", Eigenschaften = "", MandantID = Mandant, EnumID = EnumID, TechDaten = new TechDatenType { Geloescht = Geloescht }
    };

    [Fact]
    public async Task A_plan_takes_the_orders_own_competences_or_the_clients_named_for_the_order_type()
    {
        using var database = new ConnectionManagerSqlite();
        // User is a static property, so the value set here holds for the whole process.
        typeof(IdentityManager).GetProperty(nameof(IdentityManager.User))!.SetValue(null, new QlUser { UserId = 5 });
        Auftraege irmov = Auftrag("irMoV_04"), eigene = Auftrag("BvB");
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            var team = Kompetenz("Teamarbeit");
            // Besides the linked competences, these seed the cases for the client list: a
            // competence with no client and an EnumID, a deleted one, and one of client 9.
            db.AddRange(irmov, eigene, team, Kompetenz("Personale Kompetenz", Mandant: null, EnumID: 1), Kompetenz("Alt", Geloescht: true), Kompetenz("Fremd", Mandant: 9));
            // This configuration makes the second order use its own linked list instead of the
            // client's.
            db.Add(new AuftraegeKonfig { Auftrag = eigene, UseOwnKompetenzen = true, DocPathTN = "", DocPathTemplates = "", DocPathOther = "" });
            db.AddRange(new AufträgeKompetenzen { Auftrag = eigene, Kompetenz = team, IndividuelleBezeichnung = "Im Team arbeiten", Reihenfolge = 2, Einträge = true, Eigenschaften = "", TechDaten = new TechDatenType() },
                new AufträgeKompetenzen { Auftrag = eigene, Kompetenz = Kompetenz("Pünktlichkeit"), IndividuelleBezeichnung = "Pünktlich sein", Reihenfolge = 1, Einträge = true, Eigenschaften = "", TechDaten = new TechDatenType() },
                new AufträgeKompetenzen { Auftrag = eigene, Kompetenz = Kompetenz("Nur LuV"), IndividuelleBezeichnung = "Nur LuV", Reihenfolge = 3, Einträge = false, Eigenschaften = "", TechDaten = new TechDatenType() });
            db.SaveChanges();
        }

        var client = await AufträgeManager.LoadKompetenzenAsync(irmov.ID);
        var own = await AufträgeManager.LoadKompetenzenAsync(eigene.ID);

        // The client's list is sorted by display text. The competence with EnumID 1 shows as
        // "Personale Kompetenzen" rather than its stored name. The deleted competence and the one
        // of client 9 are absent, while the competences created through the links count as the
        // client's.
        Assert.Equal(["Nur LuV", "Personale Kompetenzen", "Pünktlichkeit", "Teamarbeit"], client.Select(x => x.DisplayText));
        // The order's own list is ordered by Reihenfolge (1, 2) and shows IndividuelleBezeichnung.
        // The link with Einträge false is left out.
        Assert.Equal(["Pünktlich sein", "Im Team arbeiten"], own.Select(x => x.DisplayText));
    }
}
