/*
 * Provides the shared seeding helpers for the page-load tests and checks the loads of four
 * administration pages. Database builds an in-memory SQLite store, lets the test seed it, fills
 * required texts and saves. It can then run a second step that marks seeded records deleted, and
 * it returns the open connection, which keeps the data alive until the caller disposes it. Db
 * opens a fresh context on that connection for the load under test, so results come from the store
 * and not from the seeding context's tracked objects. Worker collects the progress reports a load
 * makes, in the order made, so a test can check both the returned data and the partial data
 * reported along the way.
 */
using System.ComponentModel;
using BackEnd.Tests.Part050;
using Microsoft.Data.Sqlite;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Pages.Qualifizierung;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The loads of the administration pages (social analysis profiles, products, memberships, contracts) on the SQLite
/// replacement of 050, as the pages' LoadDataAsync call them: what they report through the worker, in the order the
/// pages' LoadDataAsyncPartial reads it, and what they return for LoadDataAsyncComplete. The pages and their row view
/// models need WPF, so the loads run alone.
/// </summary>
public class PageLoadsAdministrationTests
{
    private const int Client = 1, OtherClient = 2;

    /// <summary>
    /// Delete is optional. When given, it works on entities the seed captured and is saved
    /// separately, so those rows are first stored live and then changed, for example by setting
    /// TechDaten.Geloescht.
    /// </summary>
    internal static SqliteConnection Database(Action<QlDataContext> Seed, Action<QlDataContext> Delete = null)
    {
        // The in-memory database exists only while this connection is open, so it is opened here
        // and returned open. Foreign keys are off so that seeds can refer to IDs, such as a client
        // or a participation, that are never stored.
        var connection = new SqliteConnection("Data Source=:memory:;Foreign Keys=False");
        connection.Open();
        using var db = Db(connection);
        // The memory database starts empty, so EnsureCreated builds the schema from the model
        // first.
        db.Database.EnsureCreated();
        Seed(db);
        // Runs after seeding and before the first save, so NOT NULL text columns a test left unset
        // are filled. Entities that are only changed in the Delete step are not visited again.
        FillRequiredTexts(db);
        db.SaveChanges();
        if (Delete != null)
        {
            Delete(db);
            db.SaveChanges();
        }
        return connection;
    }

    /// <summary>
    /// Texts the model requires and a test leaves out are stored empty.
    /// </summary>
    private static void FillRequiredTexts(QlDataContext db)
    {
        // Recursive because a complex property can hold complex properties of its own. A null
        // complex value is skipped, since there is nothing in it to fill.
        static void Fill(IEnumerable<Microsoft.EntityFrameworkCore.ChangeTracking.PropertyEntry> Properties, IEnumerable<Microsoft.EntityFrameworkCore.ChangeTracking.ComplexPropertyEntry> Complex)
        {
            // Only non-nullable string properties that are still null are changed. A value a test
            // set, even an empty one, is kept.
            foreach (var property in Properties.Where(x => x.Metadata.ClrType == typeof(string) && !x.Metadata.IsNullable && x.CurrentValue == null))
                property.CurrentValue = "";
            foreach (var complex in Complex.Where(x => x.CurrentValue != null))
                Fill(complex.Properties, complex.ComplexProperties);
        }
        // Visits every tracked entry, including related entities that were added through
        // navigations rather than through AddRange.
        foreach (var entry in db.ChangeTracker.Entries())
            Fill(entry.Properties, entry.ComplexProperties);
    }

    /// <summary>
    /// Returns an unsaved order together with its type, with every required text set to Name. With
    /// ID left at 0, the store assigns the key.
    /// </summary>
    internal static Auftraege Auftrag(string Name, int ID = 0) => new()
    {
        ID = ID, Anzeigename = Name, Leistungstitel = Name, Eigenschaften = "", GesetzlicheGrundlage = "", Leistungsbeschreibung = "", AuftragsNrIntern = "", AuftragsNrDebitor = "",
        Typ = new AuftraegeTypen { Bezeichnung = Name, Kuerzel = Name, Kurzname = Name, KürzelAnzeige = Name, Eigenschaften = "", KurznameStartLuV = "", KurznameVerlaufLuV = "", KurznameAbschlussLuV = "", Verfahrenszweig = "", GesetzlicheGrundlage = "" }
    };

    /// <summary>
    /// Person may be null, so the address can instead be attached through a person's Adressen
    /// collection, as the contract test does.
    /// </summary>
    internal static PersonenAdressen Adresse(string Anzeigename, bool Haupt = false, string EMail = null, PersonenBase Person = null) => new()
    {
        Person = Person, Anzeigename = Anzeigename, IstHauptanschrift = Haupt, Eigenschaften = "", Name = new NameType(), Anschrift = new AdressenType(), Kommunikation = new KommunikationType { EMail1 = EMail }, Gueltigkeit = new ZeitraumType()
    };

    /// <summary>
    /// Used both for seeding and for the load under test. Each call makes a new context on the same
    /// connection.
    /// </summary>
    internal static QlDataContext Db(SqliteConnection Connection) => new(QlDataContextTests.SqliteOptions(Connection)) { UserAcronym = "TST" };

    /// <summary>
    /// A worker as the page's loader gets it; without RunWorkerAsync its reports arrive at once and in order.
    /// </summary>
    internal static (BackgroundWorker Worker, List<(int Percentage, object Data)> Reports) Worker()
    {
        var reports = new List<(int, object)>();
        var worker = new BackgroundWorker { WorkerReportsProgress = true };
        // Each report is kept as its percentage and UserState, the pair the tests compare.
        worker.ProgressChanged += (_, e) => reports.Add((e.ProgressPercentage, e.UserState));
        return (worker, reports);
    }

    [Fact]
    public void Profiles_of_the_client_and_shared_ones_come_with_their_areas_and_indicators()
    {
        Sozialanalyseprofile deleted = null;
        SozialanalyseprofileBereiche oldArea = null;
        // The client's own profile holds two areas. The Delete step below marks one of them, as
        // well as the profile named Gelöscht, deleted, so neither may appear.
        using var connection = Database(db =>
        {
            var area = new SozialanalyseprofileBereiche { Bezeichnung = "Wohnen", Indikatoren = [new SozialanalyseprofileIndikatoren { Bezeichnung = "Mietschulden" }] };
            oldArea = new SozialanalyseprofileBereiche { Bezeichnung = "Alt" };
            deleted = new Sozialanalyseprofile { Bezeichnung = "Gelöscht", MandantID = Client };
            db.AddRange(
                new Sozialanalyseprofile { Bezeichnung = "Eigenes", MandantID = Client, Bereiche = [area, oldArea] },
                new Sozialanalyseprofile { Bezeichnung = "Standard" },
                new Sozialanalyseprofile { Bezeichnung = "Fremd", MandantID = OtherClient },
                deleted);
        }, db => { deleted.TechDaten.Geloescht = true; oldArea.TechDaten.Geloescht = true; });
        using var db = Db(connection);

        // Of one profile of the client, one shared profile with no client, one profile of another
        // client and one deleted profile, only the first two are expected, in this order.
        var profile = SozialanalyseProfilBearbeitenPageViewModel.LoadProfile(db, Client);

        Assert.Equal(["Eigenes", "Standard"], profile.Select(x => x.Bezeichnung));
        // Only the live area remains, with its indicator loaded.
        var bereich = Assert.Single(profile[0].Bereiche);
        Assert.Equal("Mietschulden", Assert.Single(bereich.Indikatoren).Bezeichnung);
    }

    [Fact]
    public void Products_page_reports_the_groups_and_the_current_fiscal_year_and_returns_the_groups_products()
    {
        Produkte deleted = null;
        using var connection = Database(db =>
        {
            var own = new Produktgruppen { Bezeichnung = "Kurse", MandantenID = Client };
            var shared = new Produktgruppen { Bezeichnung = "Allgemein" };
            var foreign = new Produktgruppen { Bezeichnung = "Fremd", MandantenID = OtherClient };
            var original = new Produkte { Bezeichnung = "Deutschkurs", ProduktNr = "D1", Produktgruppe = own, Gültigkeit = new ZeitraumType(new DateTime(2025, 1, 1), new DateTime(2025, 12, 31)) };
            deleted = new Produkte { Bezeichnung = "Alt", ProduktNr = "A1", Produktgruppe = own };
            // The 2026 change product points at its 2025 original. The deleted product, the
            // foreign group and the foreign group's product must stay out.
            db.AddRange(own, shared, foreign, original, deleted,
                new Produkte { Bezeichnung = "Deutschkurs 2026", ProduktNr = "D1", Produktgruppe = own, IstÄnderung = true, OriginalProdukt = original, Gültigkeit = new ZeitraumType(new DateTime(2026, 1, 1), null) },
                new Produkte { Bezeichnung = "Beratung", ProduktNr = "B1", Produktgruppe = shared },
                new Produkte { Bezeichnung = "Fremdprodukt", ProduktNr = "F1", Produktgruppe = foreign },
                new Wirtschaftsjahre { Bezeichnung = "2025", MandantID = Client, Zeitraum = new ZeitraumType(new DateTime(2025, 1, 1), new DateTime(2025, 12, 31)) },
                new Wirtschaftsjahre { Bezeichnung = "2026", MandantID = Client, Zeitraum = new ZeitraumType(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31)) },
                new Wirtschaftsjahre { Bezeichnung = "2026", MandantID = OtherClient, Zeitraum = new ZeitraumType(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31)) });
        }, db => deleted.TechDaten.Geloescht = true);
        using var db = Db(connection);
        var (worker, reports) = Worker();

        // The date 1 March 2026 selects the client's fiscal year that contains it.
        var produkte = ProduktePageViewModel.LoadProdukte(db, worker, Client, new DateTime(2026, 3, 1));

        // Groups are reported first: the shared one and the client's own, in this order. The other
        // client's group is not reported.
        Assert.Equal(["Allgemein", "Kurse"], reports.Select(x => x.Data).OfType<Produktgruppen>().Select(x => x.Bezeichnung));
        // The last report is the client's 2026 year, not the 2025 one and not the other client's
        // 2026 year.
        Assert.Equal(new DateTime(2026, 1, 1), Assert.IsType<Wirtschaftsjahre>(reports.Last().Data).Zeitraum.Von);
        // The returned products include the change alongside its original.
        Assert.Equal(["Beratung", "Deutschkurs", "Deutschkurs 2026"], produkte.Select(x => x.Bezeichnung));
        // The change is also attached to its original through ProduktÄnderungen.
        Assert.Equal("Deutschkurs 2026", Assert.Single(produkte.Single(x => x.Bezeichnung == "Deutschkurs").ProduktÄnderungen).Bezeichnung);
    }

    [Fact]
    public void A_client_without_fiscal_years_gets_groups_and_products_but_no_year()
    {
        using var connection = Database(db => db.Add(new Produktgruppen { Bezeichnung = "Kurse", MandantenID = Client }));
        using var db = Db(connection);
        var (worker, reports) = Worker();

        ProduktePageViewModel.LoadProdukte(db, worker, Client, new DateTime(2026, 3, 1));

        // With no fiscal year stored, the only report is the group; no year report follows, not
        // even a null one.
        Assert.IsType<Produktgruppen>(Assert.Single(reports).Data);
    }

    /// <summary>
    /// Bestandsliste set to true drops the membership that ended in 2024, before the date of 1
    /// March 2026. PersonIDs [11] keeps only member 11's memberships and drops the company's.
    /// </summary>
    [Theory]
    [InlineData(false, null, new[] { "Alt", "Neu", "Verein B" })]
    [InlineData(true, null, new[] { "Neu", "Verein B" })]
    [InlineData(false, new[] { 11 }, new[] { "Alt", "Neu" })]
    public void Memberships_of_the_list_shown_come_with_the_members_earlier_memberships(bool Bestandsliste, int[] PersonIDs, string[] Expected)
    {
        using var connection = Database(db =>
        {
            var anna = new Mitglieder { ID = 11, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } };
            var firma = new Kontakte { ID = 21, Anzeigename = "Verein B" };
            // Member 11 has an ended and a current membership with the client, and company 21 has
            // a current one. Member 11 also has a membership with another client, which no case
            // may list.
            db.AddRange(anna, firma,
                new Mitgliedschaften { MitgliedPerson = anna, MandantKontaktID = Client, Bemerkungen = "Alt", Beitragsmerkmal = "Jugend", Zeitraum = new ZeitraumType(new DateTime(2020, 1, 1), new DateTime(2024, 12, 31)) },
                new Mitgliedschaften { MitgliedPerson = anna, MandantKontaktID = Client, Bemerkungen = "Neu", Beitragsmerkmal = "Erwachsen", Zeitraum = new ZeitraumType(new DateTime(2025, 1, 1), null) },
                new Mitgliedschaften { MitgliedFirma = firma, MandantKontaktID = Client, Bemerkungen = "Verein B", Zeitraum = new ZeitraumType(new DateTime(2023, 1, 1), null) },
                new Mitgliedschaften { MitgliedPerson = anna, MandantKontaktID = OtherClient, Bemerkungen = "Fremd", Beitragsmerkmal = "Fremd", Zeitraum = new ZeitraumType(new DateTime(2025, 1, 1), null) },
                new RechnungenZahlungsbedingungen { Bezeichnung = "Lastschrift" });
        });
        using var db = Db(connection);
        var (worker, reports) = Worker();

        var einträge = MitgliedschaftenManager.LoadMitgliedschaften(db, worker, Client, Bestandsliste, new DateTime(2026, 3, 1), PersonIDs);

        // Step 1 reports the client's Beitragsmerkmal values in this order, without the other
        // client's value. Step 2 reports the payment conditions as entities, and their names are
        // compared.
        Assert.Equal([(1, ["Erwachsen", "Jugend"]), (2, ["Lastschrift"])], reports.Select(x => (x.Percentage,
            x.Data is string[] merkmale ? merkmale : ((IEnumerable<RechnungenZahlungsbedingungen>)x.Data).Select(z => z.Bezeichnung).ToArray())));
        // The memberships come back in the order Expected gives.
        Assert.Equal(Expected, einträge.Select(x => x.Mitgliedschaft.Bemerkungen));
        var neu = einträge.Single(x => x.Mitgliedschaft.Bemerkungen == "Neu");
        Assert.Equal("Berg", neu.Mitgliedschaft.MitgliedPerson.Name.Nachname);
        // The earlier membership is attached in every case, even when Bestandsliste keeps it out
        // of the list itself.
        Assert.Equal(["Alt"], neu.Frühere.Select(x => x.Bemerkungen));
    }

    [Fact]
    public void Contracts_come_newest_first_with_customer_product_kind_and_info_mail_contacts_but_not_the_excepted_ones()
    {
        Verträge deleted = null;
        using var connection = Database(db =>
        {
            var kunde = new Kontakte { ID = 31, Anzeigename = "Bildungswerk", Firmenname = new FirmennameType { Name1 = "Bildungswerk e.V." } };
            var art = new Vertragsarten { Bezeichnung = "Wartung" };
            var produkt = new Produkte { Bezeichnung = "Lizenz", Kurzbezeichnung = "Lizenz", ProduktNr = "lz", Produktgruppe = new Produktgruppen { Bezeichnung = "Software" } };
            // The responsibility is of the info-mail kind and belongs to the client. The contact
            // behind it has one main address with an e-mail.
            var infomail = new Zustaendigkeiten { Bezeichnung = "Infomail", MandantID = Client, InternArt = (int)Raldero.Types.Enums.Zuständigkeitsarten.Seltania_Verträge_Infomail };
            var kontakt = new Teilnehmer { Name = new NameType { Vorname = "Eva", Nachname = "Kurz" }, Adressen = [Adresse("Büro", true, "eva@example.org")] };
            deleted = new Verträge { VertragsNr = 3, Version = 1, Kunde = kunde, Produkt = produkt, Vertragsart = art };
            db.AddRange(kunde, art, produkt, infomail, kontakt, deleted,
                new Verträge { VertragsNr = 1, Version = 1, Kunde = kunde, Produkt = produkt, Vertragsart = art },
                new Verträge { VertragsNr = 1, Version = 2, Kunde = kunde, Produkt = produkt, Vertragsart = art, Tarifbezeichnung = "Basis",
                    Zuständigkeiten = [new VerträgeZuständigkeiten { Person = kontakt, Zustaendigkeit = infomail }] },
                new Verträge { VertragsNr = 2, Version = 1, Kunde = kunde, Produkt = produkt, Vertragsart = art });
        }, db => deleted.TechDaten.Geloescht = true);
        using var db = Db(connection);

        // The argument [2] lists the excepted contracts. Contract number 2 is expected to be
        // missing, as is the deleted number 3.
        var verträge = VerträgePageViewModel.LoadVerträge(db, [2]);

        // Newest first puts version 2 of contract 1 before version 1.
        Assert.Equal([(1, 2), (1, 1)], verträge.Select(x => (x.VertragsNr, x.Version)));
        Assert.Equal(("Bildungswerk e.V.", "Lizenz", "Wartung"), (verträge[0].Kunde.Firmenname.Name1, verträge[0].Produkt.Kurzbezeichnung, verträge[0].Vertragsart.Bezeichnung));
        // The person and their address are loaded through the responsibility, down to the e-mail.
        Assert.Equal("eva@example.org", Assert.Single(Assert.Single(verträge[0].Zuständigkeiten).Person.Adressen).Kommunikation.EMail1);
        // Version 1 has no responsibility of its own and does not take over version 2's.
        Assert.Empty(verträge[1].Zuständigkeiten);
    }
}
