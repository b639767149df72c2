/*
 * Seeds rows through ConnectionManager.NewDataContext into the SQLite database that
 * ConnectionManagerSqlite provides for the length of a test, then calls the singleton
 * UnterrichteManager, which opens its own contexts. The seeding context is saved and disposed
 * before the manager runs, so the manager reads only what was committed. The xUnit collection
 * keeps these tests from running in parallel with others using the same connection setup. The last
 * test builds view models without their own constructors and calls the logbook entry's private
 * attendance evaluation by reflection.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Priletra.life;
using Priletra.life.Managers;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Courses (Kurs*, lessons): UnterrichteManager offers the open courses of a category with their
/// dates and teacher, and hands the lesson lists their teachers, loaded through the program's
/// ConnectionManager. A logbook entry prefills a participant whose deviating period is open on one
/// side and covers the lesson day as present (KurseKursbuchEntryViewModel, whose constructor needs
/// WPF, so it is made with its MVVM base's constructor).
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class UnterrichteManagerTests
{
    /// <summary>
    /// Every course gets the same period; the flags let the offer test seed archived and deleted
    /// courses that must be left out.
    /// </summary>
    private static Unterrichte Kurs(string Bezeichnung, UnterrichteKategorien Kategorie, bool Archiviert = false, bool Geloescht = false) => new()
    {
        Bezeichnung = Bezeichnung, Kategorie = Kategorie, Zeitraum = new ZeitraumType(new DateTime(2026, 3, 2), new DateTime(2026, 6, 26)),
        TechDaten = new TechDatenType { Archiviert = Archiviert, Geloescht = Geloescht }
    };

    [Fact]
    public async Task A_course_with_two_participants_is_offered_in_its_category_with_its_dates_and_teacher()
    {
        // Kept for the whole test, since the manager reads through ConnectionManager after the
        // seeding context is closed.
        using var database = new ConnectionManagerSqlite();
        int kategorieId;
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            var sprache = new UnterrichteKategorien { Bezeichnung = "Sprachkurse", TechDaten = new TechDatenType() };
            var kurs = Kurs("Deutsch B1", sprache);
            kurs.Lehrkraft = new Mitarbeiter { Name = new NameType { Vorname = "Eva", Nachname = "Meyer" } };
            kurs.TnReg = [new UnterrichteTnReg { TeilnahmeverlaufID = 11, TechDaten = new TechDatenType() }, new UnterrichteTnReg { TeilnahmeverlaufID = 12, TechDaten = new TechDatenType() }];
            // Four courses: only the first is in the category and neither archived nor deleted, so
            // the archived one, the deleted one and the one in the other category must all be
            // filtered out.
            db.AddRange(kurs, Kurs("Deutsch A2", sprache, Archiviert: true), Kurs("Deutsch C1", sprache, Geloescht: true),
                Kurs("Excel", new UnterrichteKategorien { Bezeichnung = "EDV", TechDaten = new TechDatenType() }));
            db.SaveChanges();
            kategorieId = sprache.ID;
        }

        var kurse = await UnterrichteManager.Instance.LoadAvailableKurseAsync(kategorieId);

        var angeboten = Assert.Single(kurse);
        // Title, period and the teacher's surname all come from the one result, so the loader
        // brings the teacher along with the course.
        Assert.Equal(("Deutsch B1", new DateTime(2026, 3, 2), (DateTime?)new DateTime(2026, 6, 26), "Meyer"),
            (angeboten.Bezeichnung, angeboten.Zeitraum.Von!.Value, angeboten.Zeitraum.Bis, angeboten.Lehrkraft.Name.Nachname));
    }

    [Fact]
    public async Task The_teachers_of_lessons_come_in_the_lessons_order_without_the_lessons_lacking_one()
    {
        using var database = new ConnectionManagerSqlite();
        int meyer, schulz;
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            var a = new Mitarbeiter { Name = new NameType { Nachname = "Meyer" } };
            var b = new Mitarbeiter { Name = new NameType { Nachname = "Schulz" } };
            db.AddRange(a, b);
            db.SaveChanges();
            (meyer, schulz) = (a.ID, b.ID);
        }
        // The manager caches teachers; clearing first keeps entries from an earlier test, whose
        // IDs may name other rows, from answering.
        UnterrichteManager.Instance.ClearCachedLehrkräfte();

        // The list holds a duplicate and a null; the null yields no teacher, so four IDs give
        // three teachers in input order.
        var lehrkräfte = await UnterrichteManager.Instance.GetLehrkräfteAsync([schulz, null, meyer, schulz]).ToArrayAsync();

        Assert.Equal(["Schulz", "Meyer", "Schulz"], lehrkräfte.Select(x => x.Name.Nachname));
        // Both entries for the repeated ID are one instance, and a later single lookup returns the
        // same object, so each ID is loaded once and then served from the cache.
        Assert.Same(lehrkräfte[0], lehrkräfte[2]);
        Assert.Same(lehrkräfte[1], await UnterrichteManager.Instance.GetLehrkraftAsync(meyer));
    }

    /// <summary>
    /// Allocates the view model without running its own constructor, then runs only the
    /// parameterless ViewModelBase constructor on it so the base class state exists.
    /// </summary>
    private static T ViewModel<T>() where T : class
    {
        var vm = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
        typeof(DevExpress.Mvvm.ViewModelBase).GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)!.Invoke(vm, null);
        return vm;
    }

    /// <summary>
    /// Each case leaves one end of the participant's period open, one starting on the first of the
    /// month, the other ending on the last day; both cover the lesson on the tenth.
    /// </summary>
    [Theory]
    [InlineData(1, null)]
    [InlineData(null, 31)]
    public void A_participant_whose_open_period_covers_the_lesson_day_is_prefilled_as_present(int? VonTag, int? BisTag)
    {
        var eintrag = ViewModel<KurseKursbuchEntryViewModel>();
        eintrag.DbEntry = new UnterrichteKlassenbuch { Zeitraum = new ZeitraumType(new DateTime(2026, 3, 10, 9, 0, 0), new DateTime(2026, 3, 10, 10, 30, 0)) };
        var tn = ViewModel<KurseTnRegViewModel>();
        tn.DbEntry = new UnterrichteTnReg { Status = (int)KursteilnehmerStatus.nimmtTeil, TechDaten = new TechDatenType() };
        var zeitraum = new ZeitraumType(VonTag is int v ? new DateTime(2026, 3, v) : null, BisTag is int b ? new DateTime(2026, 3, b) : null);

        // The method is private and is looked up by name, so renaming it makes GetMethod return
        // null and the test fail at the invocation.
        typeof(KurseKursbuchEntryViewModel).GetMethod("EvaluateTnAwState", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(eintrag, [tn, zeitraum]);

        Assert.Equal(UnterrichtAnwesenheitenStatus.Anwesend, tn.Anwesenheit);
    }
}
