/*
 * Tests the period helpers of a report book, which list the months or weeks between the book's
 * start and end that still have no entry. Book builds a book whose entries each cover one month
 * from the given start days. One test stores the book in an in-memory SQLite database and loads
 * the gaps by id through a fresh context. The others call the helpers directly on the object.
 */
using Microsoft.Data.Sqlite;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Common = Priletra.note.common.Common;
using BackEnd.Tests.Part050;

namespace BackEnd.Tests.Part035;

public class ReportBookPeriodTests
{
    /// <summary>
    /// Each entry runs from its start day to the day before the same day of the next month, so an
    /// entry starting on the 1st covers exactly one calendar month.
    /// </summary>
    private static Berichtshefte Book(DateTime von, DateTime bis, params DateTime[] entriesFrom) => new()
    {
        Bezeichnung = "Berichtsheft",
        Intervall = 5,
        TechDaten = new TechDatenType(),
        Zeitraum = new ZeitraumType(von, bis),
        Einträge = entriesFrom.Select(d => new BerichtshefteEinträge
        {
            TechDaten = new TechDatenType(),
            Zeitraum = new ZeitraumType(d, d.AddMonths(1).AddDays(-1))
        }).ToList()
    };

    [Fact]
    public void NeueMonateLoadListsTheMonthsOfTheStoredBookThatHaveNoEntry()
    {
        // foreign keys off: the book's trainee history and other parents are not needed here
        using var connection = new SqliteConnection("Data Source=:memory:;Foreign Keys=False");
        // An in-memory SQLite database lives only while this connection is open, so both contexts
        // below share it. Closing the connection would drop the schema and the stored book.
        connection.Open();
        int id;
        using (var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "ABC" })
        {
            db.Database.EnsureCreated();
            var book = Book(new DateTime(2024, 1, 15), new DateTime(2024, 3, 31), new DateTime(2024, 2, 1));
            db.Berichtshefte.Add(book);
            db.SaveChanges();
            // The ID is read after SaveChanges because the database assigns it on insert.
            id = book.ID;
        }

        // A second context loads the book from the database instead of from the first context's
        // tracked objects.
        using (var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)))
        {
            var months = Common.NeueMonateLoad(db, id);

            // The book starts in the middle of its first month and its only entry covers the
            // middle month. So the first and last months remain, and the first is clipped to start
            // on the book's own start day, not the 1st.
            Assert.Equal(new[] { (new DateTime(2024, 1, 15), new DateTime(2024, 1, 31)), (new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)) },
                months.Select(m => (m.Item1.Von.Value, m.Item1.Bis.Value)));
        }
    }

    [Fact]
    public void GetNeueMonateListsTheMonthsOfABookWithoutEndDate()
    {
        // The first day of the month two months back. With no end date the months run on past
        // today, so only the first three are compared.
        var von = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-2);
        var book = Book(von, von);
        book.Zeitraum = new ZeitraumType(von, null);

        var months = Common.GetNeueMonate(book, true);

        Assert.Equal(new[] { von, von.AddMonths(1), von.AddMonths(2) }, months.Take(3).Select(m => m.Item1.Von.Value));
    }

    [Theory]
    [InlineData(false, new[] { "2024-01-03/2024-01-07", "2024-01-15/2024-01-21" })]
    [InlineData(true, new[] { "2024-01-03/2024-01-07", "2024-01-08/2024-01-14", "2024-01-15/2024-01-21" })]
    public void GetNeueWochenRunsMondayToSundayClippedToTheBookAndSkipsCoveredWeeks(bool allWeeks, string[] expected)
    {
        // the book starts on a Wednesday; the second week has an entry
        var book = Book(new DateTime(2024, 1, 3), new DateTime(2024, 1, 21), new DateTime(2024, 1, 8));

        // The first week starts on the book's Wednesday start and every week ends on a Sunday.
        // With allWeeks false, only the week in which the entry starts is dropped; the third week
        // stays even though the entry's month-long period reaches past it.
        var weeks = Common.GetNeueWochen(book, allWeeks);

        Assert.Equal(expected, weeks.Select(w => $"{w.Item1.Von:yyyy-MM-dd}/{w.Item1.Bis:yyyy-MM-dd}"));
    }
}
