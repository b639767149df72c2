/*
 * Each database test here builds its own in-memory SQLite fixture, seeds rows through
 * ConnectionManager.NewDataContext, keeps the IDs the save generated, and then calls the process
 * code, which opens its own contexts. A fresh context reads the results back. The filter test and
 * the work-step test touch no database. The ConnectionManager collection runs these tests one at a
 * time, because the fixture repoints the shared ConnectionManager.
 */
using Priletra.life;
using Priletra.life.Content.Seltania.Vorgänge.Cache;
using Priletra.life.Content.Seltania.Vorgänge.Models;
using Priletra.life.Content.Seltania.Vorgänge.PrintModels;
using Priletra.life.Content.Seltania.Vorgänge.ViewModels;
using VorgangBearbeitenPageViewModel = Priletra.life.Content.Seltania.Vorgänge.ViewModels.VorgangBearbeitenPageViewModel;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Seltania processes (tickets): a ticket's printout carries the contact person's name and the
/// communication of the address that is both main and correspondence address; the contract
/// databases' names are cached; the process filter finds names whatever the umlaut spelling; the
/// older case page (VorgangBearbeitenPage, ApUpdateCommand) writes the contact person's name and
/// correspondence communication entered there back to the contact person; a ticket that does
/// not exist gives no print data; a work step chosen on the case page that is done locks the
/// step's editor.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class ContentSeltaniaVorgangTests
{
    [Fact]
    public async Task A_tickets_printout_carries_its_contact_persons_name_and_main_communication()
    {
        // The fixture must exist before any NewDataContext call. Disposing it at the end of the
        // test clears ConnectionManager.DataContextOptions and drops the in-memory database.
        using var database = new ConnectionManagerSqlite();
        int vorgangId;
        using (var db = ConnectionManager.NewDataContext())
        {
            // Every seeding context in this file is given the acronym TST before it saves.
            db.UserAcronym = "TST";
            var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
            var kunde = new Kontakte { Anzeigename = "Tischlerei Holm", Mandant = mandant };
            PersonenAdressen Adresse(string EMail, bool Haupt, bool Korrespondenz) => new()
            {
                Anzeigename = EMail, IstHauptanschrift = Haupt, IstKorrespondenzanschrift = Korrespondenz,
                Gueltigkeit = new ZeitraumType(new DateTime(2020, 1, 1), null), Kommunikation = new KommunikationType { EMail1 = EMail }
            };
            var person = new KontakteAnsprechpartner { Kontakt = kunde, Name = new NameType { Vorname = "Tom", Nachname = "Berg" } };
            person.Adressen = [Adresse("post@holm.de", false, true), Adresse("tom@holm.de", true, true)];
            var vorgang = new Vorgänge
            {
                Kunde = kunde, KundeAnsprechpartner = person, Titel = "Softwarefehler", Beschreibung = "", Ansprechpartner = "", Ergebnis = "",
                Kontaktart = new VorgängeKontaktarten { Bezeichnung = "Telefon", Mandant = mandant },
                Status = new VorgängeStatus { Bezeichnung = "Offen", Mandant = mandant },
                Statuswechselgrund = new VorgängeStatuswechselGründe { Grund = "Neu" },
                Zuständigkeit = new Mitarbeiter { Mandant = mandant, Name = new NameType { Vorname = "Ida", Nachname = "Adler" } },
            };
            // Two change reasons are stored alongside the ticket's own "Neu", which makes the
            // three reasons the printout is expected to list.
            db.AddRange(vorgang, new VorgängeStatuswechselGründe { Grund = "Erledigt" }, new VorgängeStatuswechselGründe { Grund = "Abgebrochen" });
            db.SaveChanges();
            // The ID is read only after SaveChanges, because the database assigns it.
            vorgangId = vorgang.ID;
        }

        // CreateAsync is given only the ticket's ID and loads everything else itself.
        var print = await VorgangPrintModel.CreateAsync(vorgangId);

        Assert.Equal("Softwarefehler", print.Vorgang.Titel);
        Assert.Equal("Tischlerei Holm", print.Vorgang.Kunde.Anzeigename);
        Assert.Equal("Berg", print.Name.Nachname);
        Assert.Equal("tom@holm.de", print.ApKommunikation.EMail1);
        Assert.Equal(3, print.Wechselgründe.Count);
    }

    [Fact]
    public async Task A_ticket_that_does_not_exist_gives_no_print_data()
    {
        using var database = new ConnectionManagerSqlite();

        // The database is empty, so ID 4711 matches no ticket.
        Assert.Null(await VorgangPrintModel.CreateAsync(4711));
    }

    /// <summary>
    /// The name is used both as the display name and as DbName. Every other text field is given an
    /// empty value.
    /// </summary>
    private static PriletraVerträgeDatenbanken Datenbank(string Name) => new() { Bezeichnung = Name, DbName = Name, Server = "", ConnectionString = "", Benutzername = "",
        Passwort = "", AdminBenutzername = "", AdminPasswort = "", SupportBenutzername = "", SupportPasswort = "", Bemerkungen = "", Eigenschaften = "" };

    [Fact]
    public void A_cached_database_name_is_served_from_the_cache_and_missing_ones_are_loaded()
    {
        using var database = new ConnectionManagerSqlite();
        // GetInstance hands out a shared cache, so the database names left by earlier tests are
        // dropped first.
        var cache = VorgangsCache.GetInstance();
        cache.Invalidate(VorgangsCacheType.DatabaseNames);
        var (holm, lind) = (Datenbank("Holm"), Datenbank("Lind"));
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            db.AddRange(holm, lind);
            db.SaveChanges();
        }

        // This first lookup reads Holm from the database and caches it.
        Assert.Equal("Holm", cache.GetDatabaseNames([holm.ID])[holm.ID]);
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            // The rename goes straight to the database and bypasses the cache.
            db.PriletraVerträgeDatenbanken.Single(x => x.ID == holm.ID).Bezeichnung = "Holm neu";
            db.SaveChanges();
        }
        // Only Holm is requested and it is cached, so the old name "Holm" is expected back.
        var cached = cache.GetDatabaseNames([holm.ID]);
        // Lind is not cached yet, and the assertion below expects "Holm neu" for Holm in this
        // result too: a request with a missing ID reads the requested names afresh.
        var both = cache.GetDatabaseNames([holm.ID, lind.ID]);
        // Invalidated again so that later tests start with an empty cache.
        cache.Invalidate(VorgangsCacheType.DatabaseNames);

        Assert.Equal("Holm", Assert.Single(cached).Value);
        Assert.Equal(["Holm neu", "Lind"], both.OrderBy(x => x.Key).Select(x => x.Value));
    }

    /// <summary>
    /// The cases cover ü against ue in both directions, ß against SS in any letter case, a name
    /// that does not match, and an empty search, which matches any name.
    /// </summary>
    [Theory]
    [InlineData("Müller GmbH", "mueller", true)]
    [InlineData("Mueller GmbH", "Müller", true)]
    [InlineData("Straßenbau Nord", "STRASSE", true)]
    [InlineData("Möbelhaus Lind", "Müller", false)]
    [InlineData("Möbelhaus Lind", "", true)]
    public void The_process_filter_matches_names_whatever_the_umlaut_spelling(string Source, string Search, bool Matches)
    {
        Assert.Equal(Matches, new UmlautContainsFunction().Evaluate(Source, Search));
    }

    [Fact]
    public void The_contact_persons_name_and_correspondence_communication_entered_on_the_case_are_saved()
    {
        using var database = new ConnectionManagerSqlite();
        int personId;
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            PersonenAdressen Adresse(string EMail, bool Korrespondenz) => new()
            {
                Anzeigename = EMail, IstKorrespondenzanschrift = Korrespondenz, Gueltigkeit = new ZeitraumType(), Kommunikation = new KommunikationType { EMail1 = EMail }
            };
            var person = new KontakteAnsprechpartner
            {
                Kontakt = new Kontakte { Anzeigename = "Tischlerei Holm", Mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" } },
                Name = new NameType { Vorname = "Tom", Nachname = "Berg" }
            };
            person.Adressen = [Adresse("post@holm.de", false), Adresse("tom@holm.de", true)];
            db.Add(person);
            db.SaveChanges();
            personId = person.ID;
        }

        // the view model's constructor only builds its WPF commands, which the update does not use
        var vorgang = (ExtendedVorgangType)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(ExtendedVorgangType));
        // Setting Vorgang with only the contact person's ID makes the type load that person's name
        // and communication. The assertion checks that the communication comes from the
        // correspondence address.
        vorgang.Vorgang = new Vorgänge { KundeAnsprechpartnerID = personId };
        Assert.Equal("tom@holm.de", vorgang.ApKommunikation.EMail1);
        vorgang.Name.Vorname = "Thomas";
        vorgang.ApKommunikation.Telefon1 = "0421 555";
        // UpdateApInfo writes the edited first name and phone number back to the stored contact
        // person.
        vorgang.UpdateApInfo();

        using (var db = ConnectionManager.NewDataContext())
        {
            Assert.Equal("Thomas", db.PersonenBase.Single(x => x.ID == personId).Name.Vorname);
            Assert.Equal([("post@holm.de", null), ("tom@holm.de", "0421 555")],
                db.PersonenAdressen.Where(x => x.PersonID == personId).OrderBy(x => x.Anzeigename).AsEnumerable().Select(x => (x.Kommunikation.EMail1, x.Kommunikation.Telefon1)));
        }
        // Saving leaves the entered phone number in place on the view model.
        Assert.Equal("0421 555", vorgang.ApKommunikation.Telefon1);
    }

    [Fact]
    public void Choosing_another_contact_person_on_the_case_saves_that_persons_own_name()
    {
        using var database = new ConnectionManagerSqlite();
        int bergId, lindId;
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            var kunde = new Kontakte { Anzeigename = "Tischlerei Holm", Mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" } };
            KontakteAnsprechpartner Person(string Vorname, string Nachname) => new()
            {
                Kontakt = kunde, Name = new NameType { Vorname = Vorname, Nachname = Nachname },
                Adressen = [new PersonenAdressen { Anzeigename = Nachname, IstKorrespondenzanschrift = true, Gueltigkeit = new ZeitraumType(), Kommunikation = new KommunikationType() }]
            };
            var berg = Person("Tom", "Berg");
            var lind = Person("Ida", "Lind");
            db.AddRange(berg, lind);
            db.SaveChanges();
            (bergId, lindId) = (berg.ID, lind.ID);
        }

        var vorgang = (ExtendedVorgangType)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(ExtendedVorgangType));
        // Berg is loaded first, so Name holds Berg's name when the contact person is switched.
        vorgang.Vorgang = new Vorgänge { KundeAnsprechpartnerID = bergId };
        Assert.Equal("Berg", vorgang.Name.Nachname);
        // Only ApID changes and Name is not edited. The saved name must therefore come from Lind,
        // not from Berg's loaded name.
        vorgang.ApID = lindId;
        vorgang.UpdateApInfo();

        using (var db = ConnectionManager.NewDataContext())
        {
            // Lind's row must still read Ida Lind, not be overwritten with Tom Berg.
            Assert.Equal(("Ida", "Lind"), db.PersonenBase.Where(x => x.ID == lindId).AsEnumerable().Select(x => (x.Name.Vorname, x.Name.Nachname)).Single());
        }
    }

    [Fact]
    public void A_chosen_work_step_that_is_done_locks_the_step_editor()
    {
        // No database fixture is needed: choosing a step only reads the step's status.
        var seite = FinanzenReisekostenTests.ViewModel<VorgangBearbeitenPageViewModel>();
        var schritt = FinanzenReisekostenTests.ViewModel<VorgangArbeitsschrittViewModel>();
        schritt.StatusId = (int)ExtendedVorgangType.VorgangArbeitschritteStatus.Erledigt;

        // Setting SelectedWorkStep is what updates IsSelectedItemReadOnly; the step's status was
        // set beforehand, so the assignment sees a finished step.
        seite.SelectedWorkStep = schritt;

        Assert.True(seite.IsSelectedItemReadOnly);
    }
}
