/*
 * Runs two print context creators of the data manager against a seeded SQLite database and checks
 * the shape of the protocol data they build. Create points ConnectionManager at the test's
 * connection and sets the identity's current user for one creator call, then restores both. Both
 * settings are static and shared, which is why the class joins the ConnectionManagerSqlite
 * collection, whose tests xUnit runs one after another.
 */
using BackEnd.Tests.Part050;
using Raldero.connect.core.Identity;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Data.Application.PrintContextCreators;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Models;
using Priletra.life.Managers.Data.Models.PrintModels;
using Priletra.life.Managers.Data.Models.PrintModels.Teilnahmen;
using Xunit;
using static BackEnd.Tests.Part053.PageLoadsAdministrationTests;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The data manager's protocols (Bestandsmanager): the print context creators read the selected records through the
/// program's ConnectionManager, here on the SQLite replacement of 050, and build the data the protocol prints.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class ManagersDataPrintProtocolTests
{
    private const int Tv = 7, Abschnitt = 9;

    /// <summary>
    /// ID 5 is also the person ID named by the release protocol's payload below. Each call builds a
    /// new unsaved participant.
    /// </summary>
    private static Teilnehmer Anna() => new() { ID = 5, Name = new NameType { Vorname = "Anna", Nachname = "Berg" }, Infos = new PersonenInfos { TechDaten = new TechDatenType() } };

    /// <summary>
    /// Both statics are restored in finally, so a creator that throws leaves neither its user nor
    /// its data context options behind for the next test.
    /// </summary>
    private static async Task<PrintContext> Create(Microsoft.Data.Sqlite.SqliteConnection Connection, Func<Task<PrintContext>> Creator)
    {
        // the protocol names the user who prints it
        var user = typeof(IdentityManager).GetProperty(nameof(IdentityManager.User))!;
        // The user present before the call is kept and put back, rather than the property simply
        // being cleared.
        var before = user.GetValue(null);
        ConnectionManager.DataContextOptions = () => QlDataContextTests.SqliteOptions(Connection);
        user.SetValue(null, new QlUser { UserId = 5, Acronym = "TST" });
        try
        {
            return await Creator();
        }
        finally
        {
            user.SetValue(null, before);
            ConnectionManager.DataContextOptions = null;
        }
    }

    // A deleted section is listed under its participation with the name of its order stage.
    [Fact]
    public async Task The_deletion_protocol_names_each_section_by_its_order_stage()
    {
        using var connection = Database(db =>
        {
            var bvb = Auftrag("BvB");
            db.AddRange(bvb, new Teilnahmeverlauf { ID = Tv, Teilnehmer = Anna(), Auftrag = bvb, Zeitraum = new ZeitraumType(), FoerderZeitraum = new ZeitraumType(),
                Qualifizierungsstufen = [new TeilnahmeverlaufsStufen { ID = Abschnitt, Auftragsstufe = new AuftraegeStufen { Auftrag = bvb, Bezeichnung = "Grundstufe", Kuerzel = "GS", Zeitraum = new ZeitraumType() },
                    GeplanterZeitraum = new ZeitraumType(), RealerZeitraum = new ZeitraumType() }] });
        });

        // The payload names section 9 as the one deleted, together with a reason text.
        var context = await Create(connection, () => new AbschnittDeleteContextCreator().CreatePrintContextAsync(new IdsPayload([Abschnitt], "Doppelt erfasst")));

        // The data holds one entry per person; each person holds its participations, and each
        // participation holds its deleted sections.
        var person = Assert.Single(((ProtocolModel<PersonModel, PrintModelEntryWith<PersonenTeilnahme, AbschnittEintrag>>)context.Data).Entries);
        // Grundstufe is stored only on the order stage, so the section's Bezeichnung must be taken
        // from there.
        Assert.Equal("Grundstufe", Assert.Single(Assert.Single(person.Entries).Entries).Bezeichnung);
    }

    // A person's eM@w data whose customer has no CoSachID yet is listed with no events.
    [Fact]
    public async Task The_release_protocol_lists_emaw_data_whose_customer_has_no_CoSachID()
    {
        using var connection = Database(db =>
        {
            var daten = new TeilnehmerEmawDaten { VerfahrenszweigNummer = "10", Kundendaten = new() { CoSachID = null }, Massnahme = new() { Massnahmenummer = new() }, Traeger = new() { Traegernummer = new(), Bezeichnung = new() } };
            // Every property of type Ereignis gets an empty Ereignis, so none of them is null when
            // the data is saved.
            foreach (var ereignis in typeof(TeilnehmerEmawDaten).GetProperties().Where(p => p.PropertyType == typeof(Ereignis)))
                ereignis.SetValue(daten, new Ereignis());
            db.AddRange(new Teilnahmeverlauf { ID = Tv, Teilnehmer = Anna(), Zeitraum = new ZeitraumType(), FoerderZeitraum = new ZeitraumType(), EmawDaten = { daten } });
        });

        // The payload names person 5, the participant seeded above.
        var context = await Create(connection, () => new PersonFreeEmawPrintContextCreator().CreatePrintContextAsync(new FreeEmawPersonsPayload([5], "Freigabe", false, false)));

        var person = Assert.Single(((DeletionProtocol<PrintModelEntryWith<PersonModel, PrintModelEntryWith<EmawDataModel, PrintModelEntry<EreignisDataModel>>>>)context.Data).Entries);
        // The one eM@w data entry is listed, but with no events under it.
        Assert.Empty(Assert.Single(person.Entries).Entries);
    }
}
