/*
 * Seeds persons, participations, orders, responsibilities and access rights into an in-memory
 * SQLite database. It then calls CheckRightsViewModel.LoadPersonen and LoadAdressen for user
 * Betreuer in client Mandant on a fixed day. Recht builds a right that is either tied to a
 * responsibility kind, optionally for one order type, or given to a person directly. Zuständigkeit
 * assigns a responsibility to Betreuer, and Seed saves everything in one go with foreign key
 * checks off. Most tests also ask for user Andere and expect nothing, which shows the rows depend
 * on the user's own rights and responsibilities.
 */
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Permissions;
using BackEnd.Tests.Part050;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// SecurityPage's "Berechtigungen analysieren" opens CheckUserRightsWizard, whose pages list the
/// persons and the addresses a chosen user's rights reach. The view model's rows (ShowRight) hold
/// WPF margins, so the rows are read where CheckRightsViewModel.Load takes them from:
/// LoadPersonen and LoadAdressen, with RightsGuard's rules for that user.
/// </summary>
public class CheckRightsTests
{
    /// <summary>
    /// Betreuer is the user whose rights are analysed; Andere holds no rights and no
    /// responsibilities.
    /// </summary>
    private const int Mandant = 1, Betreuer = 7, Andere = 8;
    /// <summary>
    /// A fixed day is passed to the loaders, so the results do not depend on the clock.
    /// </summary>
    private static readonly DateTime Heute = new(2026, 6, 1);

    private static Objects Objekt(ObjectTypen Typ, string Name) => new() { Objecttype = (int)Typ, Objectname = Name, Displayname = Name, Description = "" };

    /// <summary>
    /// With a responsibility kind, the right is scoped to client Mandant and may be narrowed to one
    /// order type; without one, MandantID stays null and the right names a person.
    /// </summary>
    private static AccessRights Recht(Objects Objekt, int Level, int? Zuständigkeit = null, AuftraegeTypen? Typ = null, int? Person = null) => new()
    {
        Object = Objekt, Level = Level, ZuständigkeitID = Zuständigkeit, Auftragstyp = Typ, MandantID = Zuständigkeit == null ? null : Mandant, PersonID = Person, Zeitraum = new ZeitraumType(), TechDaten = new TechDatenType()
    };

    /// <summary>
    /// Every responsibility belongs to Betreuer and has an open period; the tuple fills all the
    /// fields the row needs in one step.
    /// </summary>
    private static T Zuständigkeit<T>(T z, Zustaendigkeiten Art) where T : ZustaendigkeitenBase
    {
        (z.Zustaendigkeit, z.MitarbeiterID, z.Bezeichnung, z.Eigenschaften, z.Zeitraum, z.TechDaten) = (Art, Betreuer, "", "", new ZeitraumType(), new TechDatenType());
        return z;
    }

    /// <summary>
    /// The fixed ID 3 lets rights name this kind before anything is saved.
    /// </summary>
    private static Zustaendigkeiten Art() => new() { ID = 3, MandantID = Mandant, Bezeichnung = "Bildungsbegleitung", TechDaten = new TechDatenType() };

    private static Auftraege Auftrag(string Typ) => new()
    {
        Anzeigename = Typ, Leistungstitel = Typ, Eigenschaften = "", GesetzlicheGrundlage = "", Leistungsbeschreibung = "", AuftragsNrIntern = "", AuftragsNrDebitor = "", Typ = new AuftraegeTypen { Bezeichnung = Typ, Kuerzel = Typ, Kurzname = Typ, KürzelAnzeige = Typ, Eigenschaften = "", KurznameStartLuV = "", KurznameVerlaufLuV = "", KurznameAbschlussLuV = "", Verfahrenszweig = "", GesetzlicheGrundlage = "" }, Zeitraum = new ZeitraumType(),
        Controlling = new ControllingType(), TechDaten = new TechDatenType()
    };

    /// <summary>
    /// A participation starting on 1 January 2026 with no end, so it covers the fixed day.
    /// </summary>
    private static Teilnahmeverlauf Teilnahme(PersonenBase Tn, Auftraege? Auftrag = null) => new()
    {
        Teilnehmer = Tn, Auftrag = Auftrag, Eigenschaften = "", Bemerkungen = "", Zeitraum = new(new DateTime(2026, 1, 1), null), FoerderZeitraum = new(null, null), TechDaten = new TechDatenType()
    };

    private static QlDataContext Seed(Microsoft.Data.Sqlite.SqliteConnection Connection, params object[] Entities)
    {
        var db = new QlDataContext(QlDataContextTests.SqliteOptions(Connection)) { UserAcronym = "TST" };
        // Users, clients and staff the rows name stay out, as in the other participation tests.
        db.Database.ExecuteSqlRaw("PRAGMA foreign_keys = OFF");
        db.AddRange(Entities);
        db.SaveChanges();
        return db;
    }

    [Fact]
    public void A_users_responsibility_for_a_participation_reaches_its_person_another_users_rights_reach_none()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        var anna = new Teilnehmer { Name = new NameType { Vorname = "Anna", Nachname = "Berg" } };
        var teilnahme = Teilnahme(anna);
        var art = Art();
        using var db = Seed(connection, anna, teilnahme, art, Recht(Objekt(ObjectTypen.Teilnehmer, "Teilnehmer"), 10, art.ID),
            Zuständigkeit(new TeilnehmerZustaendigkeiten { Teilnahmeverlauf = teilnahme }, art));

        // The level 10 right names kind 3, and Betreuer holds that kind for the participation. The
        // person therefore appears as a participant with responsibility 3 and no order name, since
        // the responsibility is on the participation rather than an order.
        var row = Assert.Single(CheckRightsViewModel.LoadPersonen(db, Betreuer, Mandant, [], Heute));
        Assert.Equal((anna.ID, "Berg", true, false, (int?)art.ID, (string?)null), (row.TnID, row.Tn.Nachname, row.isTn, row.isMa, row.Zuständigkeit, row.ZuständigkeitBei));
        Assert.Empty(CheckRightsViewModel.LoadPersonen(db, Andere, Mandant, [], Heute));
    }

    [Fact]
    public void A_right_for_one_order_type_reaches_the_persons_of_the_users_orders_of_that_type_only()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        Auftraege bvb = Auftrag("BvB"), agh = Auftrag("AGH");
        Teilnehmer ben = new() { Name = new NameType { Nachname = "Kurz" } }, cara = new() { Name = new NameType { Nachname = "Lang" } };
        var art = Art();
        // The right is narrowed to the BvB order type, while Betreuer is responsible for both
        // orders.
        using var db = Seed(connection, Teilnahme(ben, bvb), Teilnahme(cara, agh), art, Recht(Objekt(ObjectTypen.Teilnehmer, "Teilnehmer"), 10, art.ID, bvb.Typ),
            Zuständigkeit(new AuftraegeZustaendigkeiten { Auftrag = bvb }, art), Zuständigkeit(new AuftraegeZustaendigkeiten { Auftrag = agh }, art));

        var row = Assert.Single(CheckRightsViewModel.LoadPersonen(db, Betreuer, Mandant, [], Heute));
        // Only the BvB participant comes back; ZuständigkeitBei shows the order's display name and
        // Auftragsart its type ID.
        Assert.Equal((ben.ID, "BvB", bvb.TypID), (row.TnID, row.ZuständigkeitBei, row.Auftragsart));
    }

    [Fact]
    public void A_client_wide_right_reaches_every_person_of_the_four_kinds_without_a_responsibility()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        PersonenBase anna = new Teilnehmer { Name = new NameType { Nachname = "Berg" } }, olaf = new Mitarbeiter { Name = new NameType { Nachname = "Alt" }, MandantID = Mandant },
            weg = new Teilnehmer { Name = new NameType { Nachname = "Weg" }, TechDaten = new TechDatenType { Geloescht = true } };
        // A right given to Betreuer directly, with no responsibility kind; the deleted participant
        // is seeded to show that deleted persons stay out.
        using var db = Seed(connection, anna, olaf, weg, Recht(Objekt(ObjectTypen.Teilnehmer, "Teilnehmer"), 10, Person: Betreuer));

        // Rows are sorted by ID so the comparison does not depend on the order they were loaded
        // in.
        var rows = CheckRightsViewModel.LoadPersonen(db, Betreuer, Mandant, [], Heute).OrderBy(x => x.TnID).ToArray();
        // The participant and the staff member both come back with no responsibility, each flagged
        // by kind, while the deleted participant is left out.
        Assert.Equal(new[] { (anna.ID, true, false, (int?)null), (olaf.ID, false, true, null) }.OrderBy(x => x.Item1), rows.Select(x => (x.TnID, x.isTn, x.isMa, x.Zuständigkeit)));
        Assert.Empty(CheckRightsViewModel.LoadPersonen(db, Andere, Mandant, [], Heute));
    }

    [Fact]
    public void The_addresses_are_the_entries_of_the_address_books_the_user_may_read_or_edit()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        // Two address books with IDs 1 and 2; the rights' object names "1" and "2" match these
        // IDs.
        Kontaktefilter kunden = new() { ID = 1, Bezeichnung = "Kunden", Eigenschaften = "", TechDaten = new TechDatenType() }, intern = new() { ID = 2, Bezeichnung = "Intern", Eigenschaften = "", TechDaten = new TechDatenType() };
        Kontakte holm = new() { Anzeigename = "Tischlerei Holm", MandantenId = Mandant }, korn = new() { Anzeigename = "Bäckerei Korn", MandantenId = Mandant };
        // Betreuer may read book 1 and has no access to book 2.
        using var db = Seed(connection, new KontaktefilterReg { Kategorie = kunden, Kontakt = holm }, new KontaktefilterReg { Kategorie = intern, Kontakt = korn },
            Recht(Objekt(ObjectTypen.Kontakt, "1"), (int)AccessLevelKontakt.ReadAccess, Person: Betreuer), Recht(Objekt(ObjectTypen.Kontakt, "2"), (int)AccessLevelKontakt.NoAccess, Person: Betreuer));

        // Only the entry of the readable book is listed, labelled with the book's name and the
        // access level.
        Assert.Equal([("Tischlerei Holm", "Adressbuch „Kunden“: Nur lesen")], CheckRightsViewModel.LoadAdressen(db, Betreuer, Mandant, []));
    }
}
