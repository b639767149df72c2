using Priletra.life;
using Priletra.life.Managers;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Courses (Kurs*, lessons): UnterrichteManager offers the open courses of a category with their
/// dates and teacher, and hands the lesson lists their teachers, loaded through the program's
/// ConnectionManager.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class UnterrichteManagerTests
{
    private static Unterrichte Kurs(string Bezeichnung, UnterrichteKategorien Kategorie, bool Archiviert = false, bool Geloescht = false) => new()
    {
        Bezeichnung = Bezeichnung, Kategorie = Kategorie, Zeitraum = new ZeitraumType(new DateTime(2026, 3, 2), new DateTime(2026, 6, 26)),
        TechDaten = new TechDatenType { Archiviert = Archiviert, Geloescht = Geloescht }
    };

    [Fact]
    public async Task A_course_with_two_participants_is_offered_in_its_category_with_its_dates_and_teacher()
    {
        using var database = new ConnectionManagerSqlite();
        int kategorieId;
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            var sprache = new UnterrichteKategorien { Bezeichnung = "Sprachkurse", TechDaten = new TechDatenType() };
            var kurs = Kurs("Deutsch B1", sprache);
            kurs.Lehrkraft = new Mitarbeiter { Name = new NameType { Vorname = "Eva", Nachname = "Meyer" } };
            kurs.TnReg = [new UnterrichteTnReg { TeilnahmeverlaufID = 11, TechDaten = new TechDatenType() }, new UnterrichteTnReg { TeilnahmeverlaufID = 12, TechDaten = new TechDatenType() }];
            db.AddRange(kurs, Kurs("Deutsch A2", sprache, Archiviert: true), Kurs("Deutsch C1", sprache, Geloescht: true),
                Kurs("Excel", new UnterrichteKategorien { Bezeichnung = "EDV", TechDaten = new TechDatenType() }));
            db.SaveChanges();
            kategorieId = sprache.ID;
        }

        var kurse = await UnterrichteManager.Instance.LoadAvailableKurseAsync(kategorieId);

        var angeboten = Assert.Single(kurse);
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
        UnterrichteManager.Instance.ClearCachedLehrkräfte();

        var lehrkräfte = await UnterrichteManager.Instance.GetLehrkräfteAsync([schulz, null, meyer, schulz]).ToArrayAsync();

        Assert.Equal(["Schulz", "Meyer", "Schulz"], lehrkräfte.Select(x => x.Name.Nachname));
        Assert.Same(lehrkräfte[0], lehrkräfte[2]);
        Assert.Same(lehrkräfte[1], await UnterrichteManager.Instance.GetLehrkraftAsync(meyer));
    }
}
