using BackEnd.Tests.Part050;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Raldero.Types.Enums;
using Xunit;
using KundeTyp = Priletra.emaw.Core.emaw218.KundeTyp;

namespace BackEnd.Tests.Part053;

/// <summary>
/// "Verarbeiten" of an eM@w message in the mailbox: the steps that EmawData.Process returns add the message's text as
/// an entry of each kind chosen in the message dialog (EmawProcessEntities) and write the participation data the
/// message carries (EmawProcessEntity). Those step classes (and GetTn, which marks one) and the dialog's choices need
/// WPF, so the test takes what Process hands the steps for the customer's participation (Einträge, Teilnahmedaten),
/// adds and writes it as the steps do, and saves on SQLite.
/// </summary>
public class EmawVerarbeitenTests
{
    private const int Tv = 11;
    private static readonly Guid Kunde = Guid.NewGuid();

    private static QlDataContext Db(SqliteConnection Connection) => new(QlDataContextTests.SqliteOptions(Connection)) { UserAcronym = "TST" };

    private static SqliteConnection Open()
    {
        var connection = new SqliteConnection("Data Source=:memory:;Foreign Keys=False");
        connection.Open();
        using var db = Db(connection);
        db.Database.EnsureCreated();
        var daten = new TeilnehmerEmawDaten { RegistrierungID = Tv, VerfahrenszweigNummer = "10", Kundendaten = new() { CoSachID = Kunde }, Massnahme = new() { Massnahmenummer = new() }, Traeger = new() { Traegernummer = new(), Bezeichnung = new() } };
        foreach (var ereignis in typeof(TeilnehmerEmawDaten).GetProperties().Where(p => p.PropertyType == typeof(Ereignis)))
            ereignis.SetValue(daten, new Ereignis());
        db.Add(new Teilnehmer { ID = 5, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } });
        db.Add(new Teilnahmeverlauf { ID = Tv, TeilnehmerID = 5, Status = (int)Teilnahmestatus.Aktiv, StatusSeit = new DateTime(2025, 1, 6), Eigenschaften = "", Bemerkungen = "",
            Zeitraum = new(new DateTime(2025, 1, 6), new DateTime(2025, 6, 30)), FoerderZeitraum = new(null, null), EmawDaten = { daten } });
        db.SaveChanges();
        return connection;
    }

    private static EmawData218 Message(EreignisTyp Ereignis)
    {
        Ereignis.ereignisid = Guid.NewGuid().ToString();
        Ereignis.datum = new DatumTyp(new DateTime(2025, 3, 14));
        return new EmawData218(new EmawTyp { version = "2.18", daten = new DatenaustauschTyp { kunde = new KundeTyp { cosachid = Kunde.ToString(), name = "Berg", vorname = "Anna" } }, ereignis = Ereignis });
    }

    /// <summary>Adds the entries and writes the values as the steps of Process do when they run, then saves.</summary>
    private static void Run(SqliteConnection Connection, EmawData218 Emaw, bool VerlaufErfolg, bool SozpädBet, bool Notizen, bool Status)
    {
        using var db = Db(Connection);
        var tn = db.Teilnahmeverlauf.Single(t => t.ID == Tv);
        db.EintraegeBase.AddRange(Emaw.Einträge(tn, VerlaufErfolg, SozpädBet, Notizen));
        foreach (var (_, objekt, property, neu) in Emaw.Teilnahmedaten(db, tn, Status).ToArray())
            property.SetValue(objekt, neu);
        db.SaveChanges();
    }

    [Fact]
    public void A_notice_is_saved_as_an_entry_of_each_chosen_kind_and_changes_nothing_else()
    {
        using var connection = Open();

        Run(connection, Message(new MitteilungTyp { anlass = "Termin beim JC am 20.03.", bemerkung = "Bitte Unterlagen mitbringen" }), true, false, true, true);

        using var db = Db(connection);
        var einträge = db.EintraegeBase.ToArray();
        Assert.Equal(new[] { typeof(EintraegeNotizen), typeof(EintraegeVerlaufsErfolgskontrolle) }, einträge.Select(e => e.GetType()).OrderBy(t => t.Name));
        Assert.All(einträge, e => Assert.Equal((Tv, new DateTime(2025, 3, 14), $"Termin beim JC am 20.03.{Environment.NewLine}Bitte Unterlagen mitbringen"), (e.TeilnahmeverlaufID, e.Datum, e.Eintrag)));
        Assert.Equal((int)Teilnahmestatus.Aktiv, db.Teilnahmeverlauf.Single().Status);
    }

    [Theory]
    [InlineData(true, Teilnahmestatus.Abgebrochen)]
    [InlineData(false, Teilnahmestatus.Aktiv)]
    public void A_confirmed_exit_ends_the_participation_unless_the_wizard_does_and_records_the_confirmation(bool Status, Teilnahmestatus Expected)
    {
        using var connection = Open();
        var emaw = Message(new AGHBestaetigungAustrittTyp());

        Run(connection, emaw, false, true, false, Status);

        using var db = Db(connection);
        Assert.IsType<EintraegeSozpaedBetreuung>(db.EintraegeBase.Single());
        var tv = db.Teilnahmeverlauf.Single();
        Assert.Equal((int)Expected, tv.Status);
        Assert.Equal(Status ? new DateTime(2025, 3, 14) : new DateTime(2025, 1, 6), tv.StatusSeit);
        var bestätigung = db.TeilnehmerEmawDaten.Single().AustrittBestätigung;
        Assert.Equal((emaw.EreignisID, true, new DateTime(2025, 3, 14)), (bestätigung.ID, bestätigung.Erledigt, bestätigung.Datum));
    }

    /// <summary>
    /// The import of eM@w files puts an event without participants (ImportRestClass) into the order of its branch,
    /// measure and provider numbers that the import holds, or into a new order of that branch.
    /// </summary>
    [Fact]
    public void An_imported_event_without_participants_joins_the_order_of_its_branch()
    {
        var massnahme = new Priletra.life.data.ValueTypeClasses.MassnahmeTyp { Bezeichnung = "Coaching", Massnahmenummer = new() };
        var traeger = new Priletra.life.data.ValueTypeClasses.TraegerTyp { Traegernummer = new(), Bezeichnung = new() };
        var auftrag = new Auftraege { EmawNummern = { new AuftraegeEmawNummern { VerfahrenszweigNummer = "10", Massnahme = massnahme, Traeger = traeger } } };
        var aufträge = new List<Auftraege> { auftrag };

        Assert.Same(auftrag, new Priletra.life.ImportRestClass(massnahme, traeger, "10", ref aufträge).Auftrag);
        var neu = new Priletra.life.ImportRestClass(massnahme, traeger, "20", ref aufträge).Auftrag;
        Assert.Equal(("20", "20"), (neu.EmawDaten.Verfahrenszweig, neu.EmawNummern.Single().VerfahrenszweigNummer));
    }
}
