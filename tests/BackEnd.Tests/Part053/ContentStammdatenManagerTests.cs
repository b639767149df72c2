/*
 * Seeds two participants with addresses in the SQLite database and loads one person's addresses
 * through StammdatenManager on a second context. A separate test runs BeziehungenHelper on
 * entities that never touch a database. Each seeded address differs in just the flag or end date
 * that decides its place in the order.
 */
using Priletra.life.Content.Stammdaten;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using BackEnd.Tests.Part050;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Master data (Stammdaten): a person's addresses are loaded without the deleted ones, the main
/// address first, then the correspondence address, then open-ended ones before ended ones; a
/// person given a relationship with no parties yet becomes its first party.
/// </summary>
public class ContentStammdatenManagerTests
{
    [Fact]
    public async Task A_persons_addresses_are_loaded_main_first_and_without_deleted_ones()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        int personId;
        using (var seed = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "ABC" })
        {
            // Every address starts 1 Jan 2020, so only the Bis argument separates open-ended
            // addresses from ended ones.
            PersonenAdressen Adresse(string Name, bool Haupt = false, bool Korrespondenz = false, DateTime? Bis = null, bool Geloescht = false) => new()
            {
                Anzeigename = Name, IstHauptanschrift = Haupt, IstKorrespondenzanschrift = Korrespondenz,
                Gueltigkeit = new ZeitraumType(new DateTime(2020, 1, 1), Bis), TechDaten = new TechDatenType { Geloescht = Geloescht }
            };
            var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
            var person = new Teilnehmer { Mandant = mandant, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } };
            // The names start with A to D, so alphabetical order would differ from the expected D,
            // B, C, A. The deleted address is marked as main and would come first if it were kept.
            person.Adressen = [Adresse("A Alt", Bis: new DateTime(2021, 1, 1)), Adresse("B Post", Korrespondenz: true),
                Adresse("C Ferien"), Adresse("D Wohnung", Haupt: true), Adresse("A Gelöscht", Haupt: true, Geloescht: true)];
            var andere = new Teilnehmer { Mandant = mandant, Name = new NameType { Vorname = "Tom", Nachname = "Kurz" } };
            // Another person's main address, which must not show up.
            andere.Adressen = [Adresse("A Fremd", Haupt: true)];
            seed.AddRange(person, andere);
            seed.SaveChanges();
            personId = person.ID;
        }

        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection));
        var adressen = await StammdatenManager.Instance.LoadAdressen(db, personId);

        // Main (D), then correspondence (B), then open-ended (C), then the one that ended on 1 Jan
        // 2021 (A).
        Assert.Equal(["D Wohnung", "B Post", "C Ferien", "A Alt"], adressen.Select(x => x.Anzeigename));
    }

    [Fact]
    public void A_person_given_a_relationship_without_parties_becomes_its_first_party()
    {
        // Typed as CommonEntityBase to match the ref parameter; it is cast back below to read the
        // relationship list.
        CommonEntityBase person = new Teilnehmer { Name = new NameType { Vorname = "Anna", Nachname = "Berg" } };
        var beziehung = new Beziehungen();

        // A relationship with no parties makes the person its first party: the method returns true
        // and the relationship lands in PersonenBeziehungen1.
        Assert.True(BeziehungenHelper.EvaluateIsNumber1(ref person, beziehung));
        Assert.Same(beziehung, Assert.Single(((Teilnehmer)person).PersonenBeziehungen1));
    }
}
