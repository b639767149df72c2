/*
 * Runs the database copy wizard's steps without its WPF window, copying data from one client
 * (Mandant) to another in the same database. Each test seeds a fresh SQLite database with clients
 * and a user, writes the static IdentityManager user by reflection, and then follows one order of
 * steps: view model created without a constructor, DbSelf, acting user, CopyBase.sourcedb,
 * RenewContext, ShowData, the choice, Copy and SaveChanges on vm.db. The static source context and
 * login flag outlive a single test, so each test resets them in finally. A separate context then
 * reads back what was saved.
 */
using System.Runtime.CompilerServices;
using System.Security;
using Priletra.life;
using Priletra.life.Identity;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.connect.core.Identity;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The copy wizard (CopyToDBWizardWindow) copying social analysis profiles to another client of the same database: the data
/// page's steps (InitializeCopyData: source context, RenewContext, ShowData), the chosen profile, then the finish's
/// Copy and the target context's SaveChanges. The window itself needs WPF.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class CopyToDbTests
{
    /// <summary>
    /// The copy must carry the nested areas and indicators; the original stays with nord and an
    /// equal profile appears under sued.
    /// </summary>
    [Fact]
    public void A_checked_profile_is_copied_with_its_areas_and_indicators_to_the_other_client()
    {
        using var database = new ConnectionManagerSqlite();
        Mandanten nord = new() { Anzeigename = "Nord" }, sued = new() { Anzeigename = "Süd" };
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            // The user is a global admin employed by nord; the last test covers a user without
            // that flag, whose targets come from MandantAccess.
            db.AddRange(nord, sued, new User { Username = "anna", Kürzel = "AB", IsGlobalAdmin = true, ActiveTimespan = new ZeitraumType(), Person = new Mitarbeiter { Mandant = nord, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } } });
            db.Add(new Sozialanalyseprofile
            {
                Mandant = nord, Bezeichnung = "Erstgespräch", Beschreibung = "", Eigenschaften = "", TechDaten = new TechDatenType(),
                Bereiche = [new SozialanalyseprofileBereiche { Bezeichnung = "Wohnen", Eigenschaften = "", TechDaten = new TechDatenType(),
                    Indikatoren = [new SozialanalyseprofileIndikatoren { Bezeichnung = "Wohnung", Beschreibung = "", Eigenschaften = "", Reihenfolge = 1, TechDaten = new TechDatenType() }] }],
            });
            db.SaveChanges();
        }
        // The static User property is written through reflection with a null target; ClientId =
        // nord.ID makes nord the logged-in client, whose profiles are listed and which the target
        // list leaves out.
        typeof(IdentityManager).GetProperty(nameof(IdentityManager.User))!.SetValue(null, new QlUser { UserName = "anna@db.example", ClientId = nord.ID, CN = new SecureString() });
        // Set only after User is in place, and reset in finally so later tests in the collection
        // start logged out.
        IdentityManager.IsLoggedIn = true;
        try
        {
            // the view model's constructor needs WPF's dispatcher (004's busy indicator)
            var vm = (DatabaseCopyViewModel)RuntimeHelpers.GetUninitializedObject(typeof(DatabaseCopyViewModel));
            var copy = new CopySozialanalyseProfile();
            // Source and target are the same database here, so the copies differ from the
            // originals only in their client.
            vm.DbSelf = true;
            vm.ApplyActUserAsCopyUser();
            // Assigned before RenewContext and ShowData, in the order the data page uses.
            CopyBase.sourcedb = ConnectionManager.NewDataContext("InitializeCopyData");
            copy.RenewContext(vm);
            copy.ShowData();

            // Each tuple's Item1 is a client ID; with nord and sued seeded and nord logged in,
            // only sued is left as a target.
            Assert.Equal([sued.ID], copy.Mandanten.Select(m => m.Item1));
            Assert.True(copy.NextEnabled);
            // Assert.Single checks that exactly one profile is listed and returns it, so ticking
            // IsChecked chooses the profile Copy handles.
            Assert.Single(copy.Profile).IsChecked = true;
            copy.Copy();
            // Saving the target context vm.db persists the copy; the check below reads it through
            // a new context.
            vm.db.SaveChanges();
        }
        finally
        {
            IdentityManager.IsLoggedIn = false;
            // Called in finally so it runs even when an assertion fails.
            CopyBase.UnloadContexts();
        }

        using var check = ConnectionManager.NewDataContext();
        // Ordering by ID puts the seeded original ahead of the copy, which the expected order nord
        // then sued relies on.
        var profiles = check.Sozialanalyseprofile.Where(p => p.Bezeichnung == "Erstgespräch").OrderBy(p => p.ID)
            .Select(p => new { p.MandantID, Bereiche = p.Bereiche.Select(b => new { b.Bezeichnung, Indikatoren = b.Indikatoren.Select(i => i.Bezeichnung).ToList() }).ToList() }).ToList();
        Assert.Equal([nord.ID, sued.ID], profiles.Select(p => p.MandantID!.Value));
        // Single throws on zero or several items, so each profile must hold exactly one area
        // "Wohnen" with exactly one indicator "Wohnung".
        Assert.All(profiles, p => Assert.Equal(("Wohnen", "Wohnung"), (p.Bereiche.Single().Bezeichnung, p.Bereiche.Single().Indikatoren.Single())));
        // One original plus one copy: areas are duplicated for the copy, not shared between the
        // two profiles.
        Assert.Equal(2, check.SozialanalyseprofileBereiche.Count());
    }

    /// <summary>
    /// The indicator "Alt" is flagged Geloescht but still listed on the form; the copy under sued
    /// must keep only "Pünktlich", in both the competency and the form.
    /// </summary>
    [Fact]
    public void A_strengths_profile_whose_form_still_lists_a_deleted_indicator_is_copied_without_it()
    {
        using var database = new ConnectionManagerSqlite();
        Mandanten nord = new() { Anzeigename = "Nord" }, sued = new() { Anzeigename = "Süd" };
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            db.AddRange(nord, sued, new User { Username = "anna", Kürzel = "AB", IsGlobalAdmin = true, ActiveTimespan = new ZeitraumType(), Person = new Mitarbeiter { Mandant = nord, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } } });
            // Both indicators sit in the competency's list and on the form, so the assertions show
            // the deleted one is dropped from both places.
            ProfilingVorlagenIndikatoren puenktlich = new() { Bezeichnung = "Pünktlich", Beschreibung = "", Eigenschaften = "", Reihenfolge = 1, TechDaten = new TechDatenType() },
                alt = new() { Bezeichnung = "Alt", Beschreibung = "", Eigenschaften = "", Reihenfolge = 2, TechDaten = new TechDatenType { Geloescht = true } };
            db.Add(new ProfilingVorlagen
            {
                Mandant = nord, Bezeichnung = "Eingangsprofil", Eigenschaften = "", TechDaten = new TechDatenType(),
                Kompetenzen = [new ProfilingVorlagenKompetenzen { Bezeichnung = "Zuverlässigkeit", Beschreibung = "", Eigenschaften = "", Reihenfolge = 1, TechDaten = new TechDatenType(),
                    Basiskompetenz = new Kompetenzen { Bezeichnung = "Zuverlässigkeit", Beschreibung = "", Eigenschaften = "", TechDaten = new TechDatenType() },
                    Indikatoren = [puenktlich, alt] }],
                Formulare = [new ProfilingVorlagenFormulare { Bezeichnung = "Bogen", Eigenschaften = "", TechDaten = new TechDatenType(),
                    Indikatoren = [new ProfilingVorlagenFormulareIndikatoren { Indikator = puenktlich }, new ProfilingVorlagenFormulareIndikatoren { Indikator = alt }] }],
            });
            db.SaveChanges();
        }
        typeof(IdentityManager).GetProperty(nameof(IdentityManager.User))!.SetValue(null, new QlUser { UserName = "anna@db.example", ClientId = nord.ID, CN = new SecureString() });
        IdentityManager.IsLoggedIn = true;
        try
        {
            var vm = (DatabaseCopyViewModel)RuntimeHelpers.GetUninitializedObject(typeof(DatabaseCopyViewModel));
            var copy = new CopySsaProfile();
            vm.DbSelf = true;
            vm.ApplyActUserAsCopyUser();
            CopyBase.sourcedb = ConnectionManager.NewDataContext("InitializeCopyData");
            copy.RenewContext(vm);
            copy.ShowData();

            // Only the seeded Eingangsprofil is offered.
            Assert.Single(copy.Profile).IsChecked = true;
            copy.Copy();
            vm.db.SaveChanges();
        }
        finally
        {
            IdentityManager.IsLoggedIn = false;
            CopyBase.UnloadContexts();
        }

        using var check = ConnectionManager.NewDataContext();
        // Selecting sued's rows reads only the copy; Single fails if the copy produced none or
        // several.
        var copied = check.ProfilingVorlagen.Where(p => p.MandantID == sued.ID)
            .Select(p => new { Indikatoren = p.Kompetenzen.SelectMany(k => k.Indikatoren).Select(i => i.Bezeichnung).ToList(), Formular = p.Formulare.SelectMany(f => f.Indikatoren).Select(i => i.Indikator.Bezeichnung).ToList() })
            .Single();
        Assert.Equal(["Pünktlich"], copied.Indikatoren);
        Assert.Equal(["Pünktlich"], copied.Formular);
    }

    /// <summary>
    /// With no target address book chosen, the copy becomes a new address book under sued that
    /// holds the same contact.
    /// </summary>
    [Fact]
    public void An_address_book_copied_without_a_chosen_target_becomes_a_new_address_book_of_the_other_client()
    {
        using var database = new ConnectionManagerSqlite();
        Mandanten nord = new() { Anzeigename = "Nord" }, sued = new() { Anzeigename = "Süd" };
        // Contact and book are created outside the context so that their IDs, assigned on
        // SaveChanges, can be compared afterwards.
        var kunde = new Kontakte { Anzeigename = "Tischlerei Holm", Mandant = nord };
        var buch = new Kontaktefilter { Bezeichnung = "Handwerk", Mandant = nord, Reihenfolge = 1, TechDaten = new TechDatenType() };
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            db.AddRange(nord, sued, new User { Username = "anna", Kürzel = "AB", IsGlobalAdmin = true, ActiveTimespan = new ZeitraumType(), Person = new Mitarbeiter { Mandant = nord, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } } });
            // The contact is linked through a KontaktefilterReg row and is saved together with
            // buch.
            buch.Kontakte.Add(new KontaktefilterReg { Kontakt = kunde });
            db.Add(buch);
            db.SaveChanges();
        }
        typeof(IdentityManager).GetProperty(nameof(IdentityManager.User))!.SetValue(null, new QlUser { UserName = "anna@db.example", ClientId = nord.ID, CN = new SecureString() });
        IdentityManager.IsLoggedIn = true;
        try
        {
            var vm = (DatabaseCopyViewModel)RuntimeHelpers.GetUninitializedObject(typeof(DatabaseCopyViewModel));
            var copy = new CopyAdressbuch();
            vm.DbSelf = true;
            vm.ApplyActUserAsCopyUser();
            CopyBase.sourcedb = ConnectionManager.NewDataContext("InitializeCopyData");
            copy.RenewContext(vm);
            copy.ShowData();

            // Item1 is the book's ID; the one seeded book is listed.
            Assert.Equal([buch.ID], copy.Adressbücher.Select(a => a.Item1));
            // Null means no existing target book was chosen.
            Assert.Null(copy.TAdressbuchID);
            // The target context gets the same acronym as the seeding context before Copy writes
            // into it.
            vm.db.UserAcronym = "TST";
            copy.Copy();
            vm.db.SaveChanges();
        }
        finally
        {
            IdentityManager.IsLoggedIn = false;
            CopyBase.UnloadContexts();
        }

        using var check = ConnectionManager.NewDataContext();
        var buecher = check.Kontaktefilter.OrderBy(f => f.ID).Select(f => new { f.ID, f.MandantID, f.Bezeichnung, Kontakte = f.Kontakte.Select(k => k.Kontakt.Anzeigename).ToList() }).ToList();
        Assert.Equal([nord.ID, sued.ID], buecher.Select(b => b.MandantID!.Value));
        // The original keeps its ID as the first row, so the copy is a new row rather than the
        // original moved.
        Assert.Equal(buch.ID, buecher[0].ID);
        // Both books hold one contact with the same display name and keep the name "Handwerk".
        Assert.All(buecher, b => Assert.Equal(("Handwerk", "Tischlerei Holm"), (b.Bezeichnung, b.Kontakte.Single())));
    }

    /// <summary>
    /// Without IsGlobalAdmin, the offered targets come from the user's MandantAccess entries that
    /// are valid today, minus the logged-in client.
    /// </summary>
    [Fact]
    public void A_user_who_is_no_global_admin_is_offered_only_the_clients_he_may_access_today()
    {
        using var database = new ConnectionManagerSqlite();
        Mandanten nord = new() { Anzeigename = "Nord" }, sued = new() { Anzeigename = "Süd" }, west = new() { Anzeigename = "West" }, ost = new() { Anzeigename = "Ost" };
        // Only the date part is kept, so Süd's access below ends yesterday, at today.AddDays(-1).
        var today = DateTime.Now.Date;
        // Builds an access with no start date and the end Bis; with Bis left null no end date is
        // given.
        MandantAccess Access(Mandanten Mandant, DateTime? Bis = null) => new() { Mandant = Mandant, Gültigkeit = new ZeitraumType(null, Bis), TechDaten = new TechDatenType(), Eigenschaften = "", Bemerkungen = "" };
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            var anna = new User { Username = "anna", Kürzel = "AB", ActiveTimespan = new ZeitraumType(), Person = new Mitarbeiter { Mandant = nord, Name = new NameType { Vorname = "Anna", Nachname = "Berg" } },
                MandantAccess = [Access(nord), Access(west), Access(sued, today.AddDays(-1))] };
            var bob = new User { Username = "bob", Kürzel = "BC", ActiveTimespan = new ZeitraumType(), Person = new Mitarbeiter { Mandant = ost, Name = new NameType { Vorname = "Bob", Nachname = "Carl" } },
                MandantAccess = [Access(ost)] };
            db.AddRange(nord, sued, west, ost, anna, bob);
            db.SaveChanges();
        }
        typeof(IdentityManager).GetProperty(nameof(IdentityManager.User))!.SetValue(null, new QlUser { UserName = "anna@db.example", ClientId = nord.ID, CN = new SecureString() });
        IdentityManager.IsLoggedIn = true;
        try
        {
            var vm = (DatabaseCopyViewModel)RuntimeHelpers.GetUninitializedObject(typeof(DatabaseCopyViewModel));
            var copy = new CopySozialanalyseProfile();
            vm.DbSelf = true;
            vm.ApplyActUserAsCopyUser();
            CopyBase.sourcedb = ConnectionManager.NewDataContext("InitializeCopyData");
            copy.RenewContext(vm);
            copy.ShowData();

            // Süd's access has run out and Ost is Bob's: only West is Anna's today.
            Assert.Equal([west.ID], copy.Mandanten.Select(m => m.Item1));
        }
        finally
        {
            IdentityManager.IsLoggedIn = false;
            CopyBase.UnloadContexts();
        }
    }
}
