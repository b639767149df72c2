using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Booking a participant into an order (the participation wizard's EinbuchenPage): once the order is picked, its
/// sections are offered as the entry section (AuftragIDToStufenListe over WizardOperations.GetAuftragModel), which
/// the wizard requires for an order that uses sections and the booking step stores on the new stage. The window
/// needs WPF; the sections are read here from SQLite.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class TnMassnahmeWizardTests
{
    private static Auftraege Auftrag(string Name) => new()
    {
        Anzeigename = Name, Leistungstitel = Name, Eigenschaften = "", GesetzlicheGrundlage = "", Leistungsbeschreibung = "", AuftragsNrIntern = "", AuftragsNrDebitor = "",
        VerwendetStufen = true, Zeitraum = new ZeitraumType(), Controlling = new ControllingType(), TechDaten = new TechDatenType(),
        Typ = new AuftraegeTypen { Bezeichnung = Name, Kuerzel = Name, Kurzname = Name, KürzelAnzeige = Name, Eigenschaften = "", KurznameStartLuV = "", KurznameVerlaufLuV = "", KurznameAbschlussLuV = "", Verfahrenszweig = "", GesetzlicheGrundlage = "" }
    };

    private static AuftraegeStufen Stufe(Auftraege Auftrag, string Bezeichnung, bool Geloescht = false) => new()
    {
        Auftrag = Auftrag, Bezeichnung = Bezeichnung, Kuerzel = Bezeichnung[..2], Eigenschaften = "", Zeitraum = new ZeitraumType(), TechDaten = new TechDatenType { Geloescht = Geloescht }
    };

    [Fact]
    public void The_entry_sections_offered_for_the_picked_order_are_its_own_that_are_not_deleted()
    {
        using var database = new ConnectionManagerSqlite();
        Auftraege bvb = Auftrag("BvB"), andere = Auftrag("AVGS");
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            db.AddRange(Stufe(bvb, "Eignungsanalyse"), Stufe(bvb, "Grundstufe"), Stufe(bvb, "Alte Stufe", Geloescht: true), Stufe(andere, "Coaching"));
            db.SaveChanges();
        }

        var stufen = WizardOperations.GetAuftragModel(bvb.ID)!.Stufen;

        Assert.Equal(["Eignungsanalyse", "Grundstufe"], stufen.Select(s => s.Bezeichnung).Order());
        Assert.All(stufen, s => Assert.NotNull(s.ID));
    }
}
