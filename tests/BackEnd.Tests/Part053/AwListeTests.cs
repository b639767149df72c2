/*
 * Loads March 2025 into an SQLite fixture and runs AnwesenheitPageViewModel.LoadListe, which fills
 * a DataTable with one day column and one participant row each and returns the attendance with its
 * cells, the keys and the holidays. Database, Db and Auftrag come from
 * PageLoadsAdministrationTests. Every test builds its own fixture through March, then checks the
 * columns, rows, cells and read-only flags that the grid gets. The summary test builds its
 * SummaryCell by hand.
 */
using Priletra.life.Aw;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Xunit;
using static BackEnd.Tests.Part053.PageLoadsAdministrationTests;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The attendance list of an order (AnwesenheitListPage's load, AnwesenheitPageViewModel.LoadListe) on the SQLite
/// replacement of 050: its rows, day columns and cells as the grid shows them. The page, its grid and its cells
/// (AwCell) need WPF. No one is logged in, so the client is 0 (IdentityManager.ClientId).
/// </summary>
public class AwListeTests
{
    /// <summary>
    /// Client 0 is the client with no one logged in. ForeignOrder belongs to client 9. TvEnded ends
    /// before March.
    /// </summary>
    private const int Client = 0, Order = 3, OtherOrder = 4, ForeignOrder = 5, TvA = 11, TvB = 12, TvEnded = 13, TvOther = 14, TvForeign = 15;

    private static Microsoft.Data.Sqlite.SqliteConnection March() => Database(db =>
    {
        var order = Auftrag("BvB", Order);
        order.MandantenID = Client;
        var other = Auftrag("AGH", OtherOrder);
        other.MandantenID = Client;
        var foreignClient = Auftrag("BvB", ForeignOrder);
        foreignClient.MandantenID = 9;
        // A null Bis leaves the participation open-ended.
        Teilnahmeverlauf Tv(int ID, string Nachname, Auftraege Auftrag, DateTime Von, DateTime? Bis = null) => new()
        {
            ID = ID, Auftrag = Auftrag, Zeitraum = new(Von, Bis), FoerderZeitraum = new(null, null),
            Teilnehmer = new Teilnehmer { Name = new NameType { Vorname = "Tn", Nachname = Nachname } }
        };
        // TvB's attendance on 12 March uses the key of OtherOrder, so the list must bring that key
        // along with the order's own.
        var present = new AnwesenheitsschluesselMassnahmen { Auftrag = order, Bezeichnung = "Präsenz", Symbol = "P", Reihenfolge = 1 };
        var foreign = new AnwesenheitsschluesselMassnahmen { Auftrag = other, Bezeichnung = "Fremd", Symbol = "F", Reihenfolge = 1 };
        db.AddRange(present, foreign,
            Tv(TvA, "Berg", order, new(2025, 3, 1)), Tv(TvB, "Adler", order, new(2025, 3, 10)),
            Tv(TvEnded, "Alt", order, new(2025, 1, 1), new(2025, 2, 28)), Tv(TvOther, "Other", other, new(2025, 3, 1)), Tv(TvForeign, "Fremd", foreignClient, new(2025, 3, 1)),
            new AnwesenheitTn { TeilnahmeverlaufID = TvA, Datum = new(2025, 3, 3), Anwesenheitsschluessel = present, AwMinuten = 360 },
            new AnwesenheitTn { TeilnahmeverlaufID = TvB, Datum = new(2025, 3, 12), Anwesenheitsschluessel = foreign, AwMinuten = 240 },
            new AuftraegeUnterbrechungen { AuftragID = Order, Zeitraum = new(new DateTime(2025, 3, 17), new DateTime(2025, 3, 21)) },
            new AuftraegeInGeDatenUnterrichtszeiten { InGeDatenAuftragID = Order, Wochentag = 0, Stundenzahl = 4 },
            new AuftraegeInGeDatenUnterrichtszeiten { InGeDatenAuftragID = Order, Wochentag = 2, Stundenzahl = 0 },
            new Feiertage { MandantID = Client, Tag = new(2025, 3, 14), Bezeichnung = "Fest", AwAutomatik = true },
            new AghAbrechnungen { Auftrag = order, Jahr = 2025, Monat = 3, Teilnehmer = [new AghAbrechnungenTn { TeilnahmeverlaufID = TvA }] });
    });

    [Fact]
    public void An_orders_list_has_a_row_a_participation_in_the_period_a_column_a_day_and_the_attendance_in_its_cell()
    {
        using var connection = March();
        using var db = Db(connection);
        var order = db.Auftraege.Single(a => a.ID == Order);
        var data = new DataTable();
        var standardKeys = new List<int>();

        // The factory makes each cell. The last callback is called with the order, whose ID lands
        // in standardKeys.
        var (attendance, keys, holidays) = AnwesenheitPageViewModel.LoadListe(db, data, order, new(2025, 3, 1), new(2025, 3, 31), AnwesenheitPageViewModel.DayFilter.AlleTage, () => new EmptyCell(), a => standardKeys.Add(a.ID));

        Assert.Equal(Enumerable.Range(1, 31).Select(d => new DateTime(2025, 3, d)), data.Columns.Cast<DatumsColumn>().Select(c => c.ColumnDate));
        var rows = data.Rows.Cast<TeilnehmerRow>().ToArray();
        // TvEnded ended in February and has no row. The rows are sorted by surname: Adler (TvB)
        // comes before Berg (TvA).
        Assert.Equal([TvB, TvA], rows.Select(r => r.TvID));
        Assert.All(rows, r => Assert.Equal(31, r.Cells.Count));
        // March is billed for Berg: the row is read-only
        Assert.Equal([false, true], rows.Select(r => r.IsReadOnlyAGH));
        // each attendance goes to the cell of its participation and day; the key of another order that one uses comes along
        Assert.Equal([(TvA, 3, 360), (TvB, 12, 240)], attendance.Select(x => (((TeilnehmerRow)x.Cell.Row).TvID, ((DatumsColumn)x.Cell.Column).ColumnDate.Day, x.Aw.AwMinuten.Value)).OrderBy(x => x.Item1));
        Assert.All(attendance, x => Assert.Same(x.Cell, x.Cell.Row.Cells[x.Cell.Column]));
        Assert.Equal([Order], standardKeys);
        // The order's own key comes first, then the key of the other order that TvB uses.
        Assert.Equal(["P", "F"], keys.Select(k => k.Symbol));
        Assert.Equal("Fest", Assert.Single(holidays).Bezeichnung);

        // without an order: the participations of every order of the client, not another client's
        var all = new DataTable();
        // With a null order, every order of the current client counts. ForeignOrder's client 9 is
        // left out.
        AnwesenheitPageViewModel.LoadListe(db, all, null, new(2025, 3, 1), new(2025, 3, 31), AnwesenheitPageViewModel.DayFilter.AlleTage, () => new EmptyCell(), _ => { });
        // Adler, Berg, Other: sorted by surname across both orders.
        Assert.Equal([TvB, TvA, TvOther], all.Rows.Cast<TeilnehmerRow>().Select(r => r.TvID));
    }

    [Fact]
    public void The_day_filter_leaves_out_the_orders_interruptions_or_the_weekdays_without_lessons()
    {
        using var connection = March();
        using var db = Db(connection);
        var order = db.Auftraege.Single(a => a.ID == Order);

        var ohneUnterbrechung = new DataTable();
        AnwesenheitPageViewModel.LoadListe(db, ohneUnterbrechung, order, new(2025, 3, 1), new(2025, 3, 31), AnwesenheitPageViewModel.DayFilter.OhneUnterbrechung, () => new EmptyCell(), _ => { });
        var kurstage = new DataTable();
        AnwesenheitPageViewModel.LoadListe(db, kurstage, order, new(2025, 3, 1), new(2025, 3, 31), AnwesenheitPageViewModel.DayFilter.Kurstage, () => new EmptyCell(), _ => { });

        // 31 days minus the five interrupted ones.
        Assert.Equal(26, ohneUnterbrechung.Columns.Length);
        Assert.DoesNotContain(ohneUnterbrechung.Columns.Cast<DatumsColumn>(), c => c.ColumnDate.Day is >= 17 and <= 21);
        // Mondays only: Wednesday has no lessons
        Assert.Equal([3, 10, 17, 24, 31], kurstage.Columns.Cast<DatumsColumn>().Select(c => c.ColumnDate.Day));
    }

    [Fact]
    public void A_summary_counts_a_day_edited_twice_once_in_its_share()
    {
        // 3 March was edited twice with key 1, 4 March has key 2: key 1 holds one of two days
        AnwesenheitTn Aw(int Day, int Key, int Minute) => new() { Datum = new(2025, 3, Day), AnwesenheitsschluesselID = Key, LetzteAenderung = new(2025, 3, 5, 8, Minute, 0) };
        // Two entries on 3 March carry key 1 and differ only by one minute in LetzteAenderung. The
        // Row is set because the cell is given one in every use here.
        var cell = new SummaryCell(new SummaryColumn("P", "", [1]), [Aw(3, 1, 0), Aw(3, 1, 1), Aw(4, 2, 0)]) { Row = new DataRow() };

        cell.CalcStatistic(false);

        // 3 and 4 March make two distinct days, and key 1 holds one of them: "1 (50%)". Counting
        // every entry would give two of three.
        Assert.Equal("1 (50%)", cell.Days);
    }
}
