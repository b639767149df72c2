/*
 * Runs the precompiled queries of SuperQueries against a SQLite database and checks which rows
 * each query lets through. Each test runs inside a ConnectionManagerSqlite scope. Seed stores the
 * entities with one context under a user acronym and returns that context, which callers dispose
 * at once; every query then runs on a new context from ConnectionManager.NewDataContext, so
 * results come from the database. The tests cover loading a person, entries by type and marking,
 * markings and insurers by usage and validity, and the participations that a user's
 * responsibilities open. The collection attribute keeps these tests from running in parallel with
 * others of the same collection.
 */
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Opening a person and the entries page run the precompiled queries of SuperQueries
/// (MainModule.Queries). AutoLoadPerson and the page need WPF, so AutoLoadPerson's queries run in
/// its order on one context, and the page's load takes the query EinträgePageViewModel.EntryQuery
/// picks for the type the page is opened with.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class SuperQueriesTests
{
    /// <summary>
    /// This is the client that all seeded markings and responsibilities belong to, unless a test
    /// sets another.
    /// </summary>
    private const int Mandant = 1;
    private static readonly SuperQueries Queries = new();

    /// <summary>
    /// Fills every string of the order and of its type with the given text or an empty string, and
    /// gives the value types new instances, so the rows can be saved. The person test reads the
    /// type's Kuerzel back.
    /// </summary>
    private static Auftraege Auftrag(string Typ) => new()
    {
        Anzeigename = Typ, Leistungstitel = Typ, Eigenschaften = "", GesetzlicheGrundlage = "", Leistungsbeschreibung = "", AuftragsNrIntern = "", AuftragsNrDebitor = "", Typ = new AuftraegeTypen { Bezeichnung = Typ, Kuerzel = Typ, Kurzname = Typ, KürzelAnzeige = Typ, Eigenschaften = "", KurznameStartLuV = "", KurznameVerlaufLuV = "", KurznameAbschlussLuV = "", Verfahrenszweig = "", GesetzlicheGrundlage = "" }, Zeitraum = new ZeitraumType(),
        Controlling = new ControllingType(), TechDaten = new TechDatenType()
    };

    /// <summary>
    /// Every participation starts on 2026-01-01 with no end. Geloescht marks it as deleted, and the
    /// queries must then skip it.
    /// </summary>
    private static Teilnahmeverlauf Teilnahme(Teilnehmer Tn, Auftraege? Auftrag = null, bool Geloescht = false) => new()
    {
        Teilnehmer = Tn, Auftrag = Auftrag, Eigenschaften = "", Bemerkungen = "", Zeitraum = new(new DateTime(2026, 1, 1), null), FoerderZeitraum = new(null, null), TechDaten = new TechDatenType { Geloescht = Geloescht }
    };

    private static Teilnehmer Person(string Nachname) => new() { Name = new NameType { Vorname = "Anna", Nachname = Nachname } };

    /// <summary>
    /// SaveChanges fills the IDs of the seeded entities, which the tests read afterwards. The
    /// returned context still tracks those entities, so callers dispose it and read through a new
    /// one.
    /// </summary>
    private static QlDataContext Seed(string User, params object[] Entities)
    {
        var db = ConnectionManager.NewDataContext();
        db.UserAcronym = User;
        db.AddRange(Entities);
        db.SaveChanges();
        return db;
    }

    [Fact]
    public async Task Opening_a_participant_loads_person_participations_addresses_and_photo()
    {
        using var database = new ConnectionManagerSqlite();
        var anna = Person("Berg");
        var teilnahme = Teilnahme(anna, Auftrag("BvB"));
        // Besides the live participation with its stage, Anna gets a deleted participation and a
        // deleted old address, which the queries must leave out. She also gets a photo and a
        // reference number.
        Seed("TST", anna, teilnahme, Teilnahme(anna, Geloescht: true),
            new TeilnahmeverlaufsStufen { Registrierung = teilnahme, Bemerkungen = "", Eigenschaften = "", GrundKeineStufe = "", GeplanterZeitraum = new(), RealerZeitraum = new(), TechDaten = new TechDatenType() },
            new PersonenAdressen { Person = anna, IstHauptanschrift = true, Anzeigename = "Hafenstraße 1", Eigenschaften = "", Name = new NameType(), Anschrift = new AdressenType(), Kommunikation = new KommunikationType(), Gueltigkeit = new ZeitraumType(), TechDaten = new TechDatenType() },
            new PersonenAdressen { Person = anna, Anzeigename = "alt", Eigenschaften = "", Name = new NameType(), Anschrift = new AdressenType(), Kommunikation = new KommunikationType(), Gueltigkeit = new ZeitraumType(), TechDaten = new TechDatenType { Geloescht = true } },
            new TeilnehmerFotos { Person = anna, PictureData = [1, 2, 3], Eigenschaften = "", TechDaten = new TechDatenType() },
            new Referenznummern { Person = anna, ArtID = 4, Wert = "123K456", Bemerkungen = "", TechDaten = new TechDatenType() }).Dispose();

        // AutoLoadPerson's stages in their order; the later ones fill the person's lists.
        using var db = ConnectionManager.NewDataContext();
        // Only the person is kept from these queries; the later queries' results are discarded.
        // The asserts rely on the context attaching those results to the tracked person's lists.
        var data = Assert.IsType<Teilnehmer>(await Queries.QueryPerson(db, anna.ID).SingleOrDefaultAsync());
        await Queries.QueryTeilnahmeverlauf(db, anna.ID).ToArrayAsync();
        // The stage query needs the registration IDs, and these exist on data only after the
        // participation query has filled Registrierungen, so this order is required.
        await Queries.QueryTeilnahmeverlaufAbschnitte(db, data.Registrierungen.Select(x => x.ID).ToArray()).ToArrayAsync();
        await Queries.QueryReferenznummern(db, anna.ID).ToArrayAsync();
        await Queries.QueryAufträge(db, anna.ID).ToArrayAsync();
        await Queries.QueryAdressen(db, anna.ID).ToArrayAsync();
        await Queries.QueryFoto(db, anna.ID).ToArrayAsync();

        Assert.Equal("Berg", data.Name.Nachname);
        // A single registration shows that the deleted participation was left out.
        var registrierung = Assert.Single(data.Registrierungen);
        Assert.Equal("BvB", registrierung.Auftrag.Typ.Kuerzel);
        Assert.Single(registrierung.Qualifizierungsstufen);
        // A single address shows that the deleted address was left out.
        Assert.Equal("Hafenstraße 1", Assert.Single(data.Adressen).Anzeigename);
        Assert.Equal([1, 2, 3], data.Foto.PictureData);
        Assert.Equal("123K456", Assert.Single(data.Referenznummern).Wert);
        // No person, which AutoLoadPerson reports as EntityNotFoundException.
        Assert.Null(await Queries.QueryPerson(db, anna.ID + 100).SingleOrDefaultAsync());
    }

    [Fact]
    public void The_entries_page_loads_the_participations_entries_of_its_kind_with_their_markings()
    {
        using var database = new ConnectionManagerSqlite();
        var anna = Person("Berg");
        // Two participations of Anna, both passed to the page below, and one of another person,
        // whose entries must not appear.
        Teilnahmeverlauf vorher = Teilnahme(anna), jetzt = Teilnahme(anna), andere = Teilnahme(Person("Kurz"));
        var markierung = new EntryCategories { MandantID = Mandant, Bezeichnung = "Wichtig", Beschreibung = "", Eigenschaften = "", Farbe = "", TechDaten = new TechDatenType() };
        var gespraech = new EintraegeSozpaedBetreuung { Teilnahmeverlauf = jetzt, Datum = new DateTime(2026, 3, 2), Thema = "Wohnung", Eintrag = "Gespräch mit dem Vermieter", TechDaten = new TechDatenType { ErstelltUser = "ABC" } };
        gespraech.Categories.Add(new EntryBaseCategoryLinks { Category = markierung });
        // The seeded entries are the marked talk by ABC, one of the other person, a deleted one, a
        // note of another type and one from the earlier participation created by XYZ.
        Seed("ABC", anna, vorher, jetzt, andere, markierung, gespraech,
            new EintraegeSozpaedBetreuung { Teilnahmeverlauf = andere, Datum = new DateTime(2026, 3, 5), Thema = "", Eintrag = "anderer Teilnehmer" },
            new EintraegeSozpaedBetreuung { Teilnahmeverlauf = jetzt, Datum = new DateTime(2026, 3, 6), Thema = "", Eintrag = "gelöscht", TechDaten = new TechDatenType { Geloescht = true } },
            new EintraegeNotizen { Teilnahmeverlauf = jetzt, Datum = new DateTime(2026, 3, 4), Thema = "", Eintrag = "Notiz" },
            new EintraegeSozpaedBetreuung { Teilnahmeverlauf = vorher, Datum = new DateTime(2026, 1, 10), Thema = "", Eintrag = "aus der vorigen Teilnahme", TechDaten = new TechDatenType { ErstelltUser = "XYZ" } }).Dispose();
        int[] registrierungen = [vorher.ID, jetzt.ID];

        // The page's order: markings, then the entries, whose marking links meet them.
        using var db = ConnectionManager.NewDataContext();
        Assert.Equal(["Wichtig"], Queries.QueryMarkierungenForEintraegePage(db, Mandant).Select(x => x.Bezeichnung));
        // EntryQuery returns a query delegate for the type. The third argument true loads
        // everyone's entries, while false loads only those created by the user passed last.
        var alle = EinträgePageViewModel.EntryQuery(Queries, Eintragstypen.Sozpädagogisch)(db, registrierungen, true, "ABC").ToArray();
        var eigene = EinträgePageViewModel.EntryQuery(Queries, Eintragstypen.Sozpädagogisch)(db, registrierungen, false, "ABC").ToArray();
        var übersicht = EinträgePageViewModel.EntryQuery(Queries, Eintragstypen.Übersicht)(db, registrierungen, true, "ABC").ToArray();

        // For all users, the deleted entry, the note and the other person's entry drop out, and
        // the rest come newest first: 03-02 before 01-10.
        Assert.Equal(["Gespräch mit dem Vermieter", "aus der vorigen Teilnahme"], alle.Select(x => x.Eintrag));
        Assert.Equal("Wichtig", Assert.Single(alle[0].Categories).Category.Bezeichnung);
        // For ABC's own entries only, the XYZ entry of the earlier participation drops out.
        Assert.Equal(["Gespräch mit dem Vermieter"], eigene.Select(x => x.Eintrag));
        // The overview mixes all entry types and still orders newest first, so the note of 03-04
        // leads.
        Assert.Equal(["Notiz", "Gespräch mit dem Vermieter", "aus der vorigen Teilnahme"], übersicht.Select(x => x.Eintrag));
    }

    [Theory]
    [InlineData(Eintragstypen.Verlauf, typeof(EintraegeVerlaufsErfolgskontrolle))]
    [InlineData(Eintragstypen.Ausbildung, typeof(EintraegeAusbildungsdoku))]
    [InlineData(Eintragstypen.Gespräche, typeof(EintraegeGespraechsnotizen))]
    [InlineData(Eintragstypen.Notizen, typeof(EintraegeNotizen))]
    [InlineData(Eintragstypen.Soziales, typeof(MedDatPBetreuung))]
    [InlineData(Eintragstypen.None, typeof(EintraegeBase))]
    public void Each_menu_type_opens_the_page_on_its_kind_of_entries(Eintragstypen Typ, Type Kind)
    {
        using var database = new ConnectionManagerSqlite();
        var tv = Teilnahme(Person("Berg"));
        // One entry of each type. Of these, EintraegeSozpaedBetreuung and MedDatTBetreuung match
        // no listed menu type except None.
        EintraegeBase[] entries = [new EintraegeVerlaufsErfolgskontrolle(), new EintraegeAusbildungsdoku { Bemerkungen = "" }, new EintraegeGespraechsnotizen { Dauer = "", PartnerEigen = "", PartnerFremd = "" },
            new EintraegeNotizen(), new EintraegeSozpaedBetreuung(), new MedDatPBetreuung { Auswertung = "", Zeitraum = "" }, new MedDatTBetreuung()];
        foreach (var entry in entries)
        {
            entry.Teilnahmeverlauf = tv;
            // Both texts carry the type name, so loaded entries can be compared with the expected
            // ones by name.
            entry.Thema = entry.Eintrag = entry.GetType().Name;
        }
        Seed("ABC", [tv, .. entries]).Dispose();

        using var db = ConnectionManager.NewDataContext();
        var loaded = EinträgePageViewModel.EntryQuery(Queries, Typ)(db, [tv.ID], true, "ABC").ToArray();

        // The expected set is every seeded entry of the Kind or of a subclass; for None that is
        // all seven, since all derive from EintraegeBase. Both sides are sorted, so the query's
        // order does not matter.
        Assert.Equal(entries.Where(Kind.IsInstanceOfType).Select(x => x.Eintrag).Order(), loaded.Select(x => x.Eintrag).Order());
    }

    [Fact]
    public async Task Markings_serve_their_area_of_the_client_and_insurers_their_validity()
    {
        using var database = new ConnectionManagerSqlite();
        // Nutzung is a set of page flags stored as a long, and null leaves the marking
        // unrestricted.
        static EntryCategories Markierung(string Name, CategoryNutzung? Nutzung, int MandantID = Mandant, bool Qualifizierung = false, bool Geloescht = false) =>
            new() { MandantID = MandantID, Bezeichnung = Name, Nutzung = (long?)Nutzung, ProgrammQualifizierung = Qualifizierung, Beschreibung = "", Eigenschaften = "", Farbe = "", TechDaten = new TechDatenType { Geloescht = Geloescht } };
        static Krankenkassen Kasse(string Name, DateTime? Von, DateTime? Bis)
        {
            var kasse = new Krankenkassen { GültigkeitVon = Von, GültigkeitBis = Bis };
            // Every string property gets the name, so whichever text the query returns (Kurznahme
            // here) carries it.
            foreach (var text in typeof(Krankenkassen).GetProperties().Where(x => x.PropertyType == typeof(string)))
                text.SetValue(kasse, Name);
            return kasse;
        }
        Seed("TST", Markierung("Doku", CategoryNutzung.EintraegePage | CategoryNutzung.TestergebnissePage, Qualifizierung: true),
            Markierung("Medikation", CategoryNutzung.MedikationPage), Markierung("Überall", null), Markierung("Fremd", CategoryNutzung.MedikationPage, MandantID: 2),
            Markierung("Gelöscht", CategoryNutzung.MedikationPage, Geloescht: true),
            Kasse("AOK", new DateTime(2020, 1, 1), null), Kasse("BKK alt", null, new DateTime(2025, 12, 31)), Kasse("IKK neu", new DateTime(2027, 1, 1), null),
            Kasse("DAK bis heute", null, new DateTime(2026, 6, 1))).Dispose();

        using var db = ConnectionManager.NewDataContext();
        // A marking serves a page when its flags include that page or when it has no flags. Fremd
        // belongs to client 2, and Gelöscht is deleted.
        Assert.Equal(["Medikation", "Überall"], await Queries.GetMarkierungenForMedikationPage(db, Mandant).Select(x => x.Bezeichnung).ToArrayAsync());
        Assert.Equal(["Doku", "Überall"], Queries.QueryMarkierungenForTestergebnissePage(db, Mandant).Select(x => x.Bezeichnung));
        // No seeded flag names the Feinziele page, so only the unrestricted marking qualifies.
        Assert.Equal(["Überall"], await Queries.GetMarkierungenForFeinziele(db, Mandant).Select(x => x.Bezeichnung).ToArrayAsync());
        // Qualification goes by ProgrammQualifizierung, not by Nutzung, and only Doku has that
        // flag.
        Assert.Equal(["Doku"], Queries.QueryKategorienForQualifizierung(db, Mandant).Select(x => x.Bezeichnung));
        // At 10:30 on 2026-06-01, the insurer valid until that day still counts, so its end date
        // covers the whole day. BKK alt ended in 2025, and IKK neu starts in 2027.
        Assert.Equal(["AOK", "DAK bis heute"], Queries.QueryKrankenkassen(db, new DateTime(2026, 6, 1, 10, 30, 0)).Select(x => x.Kurznahme));
    }

    [Fact]
    public async Task Without_full_rights_only_the_participations_of_the_users_responsibilities_open()
    {
        using var database = new ConnectionManagerSqlite();
        var anna = Person("Berg");
        var auftrag = Auftrag("BvB");
        // Five participations of Anna: one with its own responsibility, one covered through its
        // order, one through a group, one without any, and one whose responsibility ended.
        Teilnahmeverlauf eigene = Teilnahme(anna), überAuftrag = Teilnahme(anna, auftrag), inGruppe = Teilnahme(anna), fremd = Teilnahme(anna), abgelaufen = Teilnahme(anna);
        var art = new Zustaendigkeiten { MandantID = Mandant, Bezeichnung = "Bildungsbegleitung", TechDaten = new TechDatenType() };
        var gruppe = new Teilnehmerfilter { Bezeichnung = "Gruppe A", Eigenschaften = "", TechDaten = new TechDatenType() };
        ZustaendigkeitenBase[] zuständigkeiten =
        [
            new TeilnehmerZustaendigkeiten { Teilnahmeverlauf = eigene, Zeitraum = new(new DateTime(2026, 1, 1), null) },
            new AuftraegeZustaendigkeiten { Auftrag = auftrag, Zeitraum = new(null, new DateTime(2026, 12, 31)) },
            new TeilnehmerfilterZuständigkeiten { Teilnehmerfilter = gruppe, Zeitraum = new(null, null) },
            new TeilnehmerZustaendigkeiten { Teilnahmeverlauf = abgelaufen, Zeitraum = new(null, new DateTime(2026, 2, 28)) },
        ];
        // All four responsibility kinds get the same Zustaendigkeit art, empty texts and new
        // technical data here.
        foreach (var z in zuständigkeiten)
        {
            z.Zustaendigkeit = art;
            z.Bezeichnung = z.Eigenschaften = "";
            z.TechDaten = new TechDatenType();
        }
        // The group registration puts inGruppe into group A, which a responsibility covers without
        // any time limit.
        Seed("TST", [anna, eigene, überAuftrag, inGruppe, fremd, abgelaufen, gruppe, .. zuständigkeiten,
            new TeilnehmerfilterReg { Kategorie = gruppe, Person = anna, Teilnahmeverlauf = inGruppe, Bemerkungen = "", Zeitraum = new(null, null) }]).Dispose();
        DateTime heute = new(2026, 6, 1), morgen = heute.AddDays(1);
        var ids = zuständigkeiten.Select(x => x.ID).ToArray();

        using var db = ConnectionManager.NewDataContext();
        // Between 2026-06-01 and the next day, the own responsibility and the order's
        // responsibility are in force. The one ending 2026-02-28 has lapsed, and the group counts
        // only in the group query.
        Assert.Equal(new[] { eigene.ID, überAuftrag.ID }.Order(), (await Queries.QueryTnvZuständigkeit(db, anna.ID, heute, morgen, ids).ToArrayAsync()).Select(x => x.ID).Order());
        Assert.Equal(new[] { eigene.ID, überAuftrag.ID, inGruppe.ID }.Order(), (await Queries.QueryTnvZuständigkeitGroup(db, anna.ID, heute, morgen, ids).ToArrayAsync()).Select(x => x.ID).Order());
        // An ID list holding only -1 returns all five of Anna's participations.
        Assert.Equal(5, await Queries.QueryTnvZuständigkeit(db, anna.ID, heute, morgen, [-1]).CountAsync());
        var art2 = Assert.Single(Queries.QueryZuständigkeitenSmall(db, Mandant));
        // The small query's rows are read by reflection for ID and Bezeichnung, since the test
        // does not name their type.
        Assert.Equal((art.ID, "Bildungsbegleitung"), ((int)art2.GetType().GetProperty("ID")!.GetValue(art2)!, (string)art2.GetType().GetProperty("Bezeichnung")!.GetValue(art2)!));
    }
}
