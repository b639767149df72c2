/*
 * Stores a participant with one address and two reference numbers, then edits them in a second
 * context and checks the result from a third, each context over the one open connection so all
 * three see the same database. The edit loads the reference numbers tracked, changes one value,
 * flags the other deleted and renames the participant, all saved by a single SaveChanges. The
 * final read goes through StammdatenManager and the participant set, so it reflects only what
 * reached the database.
 */
using BackEnd.Tests.Part050;
using Priletra.life.Content.Stammdaten;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Participants (Teilnehmer*, master data): a participant stored with an address and reference
/// numbers is edited through the tracked reference numbers StammdatenManager hands the master data
/// page, and read back without the deleted one.
/// </summary>
public class TnStammdatenTests
{
    [Fact]
    public async Task A_participant_is_created_edited_and_read_back()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        // Every context is built on the same open connection, which is what lets the later blocks
        // read the rows the first one wrote.
        QlDataContext Db() => new(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "TST" };
        int id;
        using (var db = Db())
        {
            // The short name is the first two characters of the label, so a label shorter than two
            // characters would make the range throw.
            Referenznummerarten Art(string Bezeichnung) => new() { Bezeichnung = Bezeichnung, Kurzname = Bezeichnung[..2], Beschreibung = "", Eigenschaften = "", IstPerson = true, TechDaten = new TechDatenType() };
            var kunde = Art("Kundennummer");
            var bg = Art("BG-Nummer");
            var tn = new Teilnehmer { Mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" }, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } };
            tn.Adressen = [new PersonenAdressen { Anzeigename = "Wohnung", IstHauptanschrift = true, Gueltigkeit = new ZeitraumType(new DateTime(2020, 1, 1), null), TechDaten = new TechDatenType() }];
            // The reference numbers point at the participant object rather than an ID, so one
            // SaveChanges inserts the participant first and fills in their foreign keys.
            db.AddRange(tn, new Referenznummern { Person = tn, Art = kunde, Wert = "K-100", TechDaten = new TechDatenType() },
                new Referenznummern { Person = tn, Art = bg, Wert = "BG-7", TechDaten = new TechDatenType() });
            db.SaveChanges();
            id = tn.ID;
        }

        using (var db = Db())
        {
            // asNoTracking false is what lets the edits below reach the database: the change
            // tracker sees the new value and the deleted flag at SaveChanges.
            var nummern = await StammdatenManager.Instance.LoadReferenznummern(db, id, 0, asNoTracking: false);
            nummern.Single(x => x.Art.Bezeichnung == "Kundennummer").Wert = "K-200";
            // Deleting is only a flag in TechDaten; the later load leaving this number out shows
            // that LoadReferenznummern filters on it.
            nummern.Single(x => x.Art.Bezeichnung == "BG-Nummer").TechDaten.Geloescht = true;
            db.Teilnehmer.Single(x => x.ID == id).Name.Nachname = "Berg-Ost";
            db.SaveChanges();
        }

        using var check = Db();
        var gelesen = await StammdatenManager.Instance.LoadReferenznummern(check, id, 0);
        // Exactly one pair is expected, the kept number with its changed value, so the flagged
        // number must be gone.
        Assert.Equal([("Kundennummer", "K-200")], gelesen.Select(x => (x.Art.Bezeichnung, x.Wert)));
        Assert.Equal("Berg-Ost", check.Teilnehmer.Single(x => x.ID == id).Name.Nachname);
        Assert.Equal("Wohnung", Assert.Single(await StammdatenManager.Instance.LoadAdressen(check, id)).Anzeigename);
    }
}
