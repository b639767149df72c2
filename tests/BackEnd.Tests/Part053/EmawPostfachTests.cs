using System.Data.Common;
using System.Globalization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Priletra.life;
using Priletra.life.emawUi;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The eM@w mailbox shows the replies under a message in the order of their kind: a registration first, then an
/// entry report, other messages, and the exit report last (ArtSort). The mailbox's view model itself needs WindowsBase.
/// </summary>
public class EmawPostfachTests
{
    [Theory]
    [InlineData("Anmeldung Kontakt", 5)]
    [InlineData("Anmeldung", 4)]
    [InlineData("Eintrittsmeldung", 3)]
    [InlineData("Rückmeldung", 2)]
    [InlineData("Austrittsmeldung", 1)]
    public void Message_kinds_sort_entry_before_exit(string Art, int Rank)
    {
        Assert.Equal(Rank, emawPostfachPageBaseViewModel.ArtSort(Art));
    }

    /// <summary>
    /// The selected message's attachments are buttons named by ReadableBezeichnung: a stored file name of the
    /// customer number, date, time and counter reads as its kind and customer number; one without a name as a
    /// document of its type.
    /// </summary>
    [Fact]
    public void An_attachment_button_names_the_kind_and_customer_of_its_file()
    {
        Assert.Equal("Eintritt-K123456789.pdf", new EmawAnlagen { Bezeichnung = "K123456789-20250303-101500-001-Eintritt.pdf" }.ReadableBezeichnung);
        Assert.Equal("Dokument.pdf", new EmawAnlagen { DokumentTyp = "PDF" }.ReadableBezeichnung);
    }

    /// <summary>
    /// A message's notes are stored as text with dd.MM.yyyy dates and processing stamps (EreignisBemerkung) and read
    /// back alike whatever the culture of the machine.
    /// </summary>
    [Fact]
    public void Stored_notes_read_their_dates_under_any_culture()
    {
        var id = Guid.NewGuid();
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        try
        {
            var note = Assert.Single(EreignisBemerkung.Parse($"<- 13.05.2025 - Eintritt[{id}] (Verarbeitet am 14.05.2025 09:30 von ABC, am 20.05.2025 10:00 von XYZ): \r\nBitte prüfen\u001d"));
            Assert.Equal((new DateTime(2025, 5, 13), id, "Bitte prüfen"), (note.EreignisDatum, note.EreignisID, note.Bemerkungen));
            Assert.Equal(new[] { (new DateTime(2025, 5, 14, 9, 30, 0), "ABC"), (new DateTime(2025, 5, 20, 10, 0, 0), "XYZ") }, note.Verarbeitet.Select(x => (x.Item1, x.Item2)));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    /// <summary>Stands for the SQL Server: records each query and answers it with no rows.</summary>
    private sealed class ServerStandIn : DbCommandInterceptor
    {
        public readonly List<(string Sql, Dictionary<string, object> Parameters)> Commands = new();

        public override ValueTask<InterceptionResult<DbDataReader>> ReaderExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result, CancellationToken cancellationToken = default)
        {
            Commands.Add((command.CommandText, command.Parameters.Cast<DbParameter>().ToDictionary(p => p.ParameterName.TrimStart('@'), p => p.Value)));
            var answer = new System.Data.DataTable();
            answer.Columns.Add("TeilnehmerCoSachId", typeof(Guid));
            answer.Columns.Add("MassnahmeCoSachId", typeof(Guid));
            return ValueTask.FromResult(InterceptionResult<DbDataReader>.SuppressWithResult(answer.CreateDataReader()));
        }
    }

    /// <summary>
    /// The programme and participant IDs of archived messages are read only for the months asked for: the query
    /// keeps the rows archived within that many months (the month count is its second parameter). The class's Load
    /// takes the client from MainModule, which needs WPF, so the loader is given client 1 and the months as Load does.
    /// </summary>
    [Fact]
    public void Archived_message_ids_are_read_only_for_the_months_asked_for()
    {
        var server = new ServerStandIn();
        using var db = new Priletra.life.data.QlDataContext(new DbContextOptionsBuilder<Priletra.life.data.QlDataContext>()
            .UseSqlServer("Server=127.0.0.1;Database=Priletra").AddInterceptors(server, new Part050.ZottelOrmTests.NoConnect()).Options);

        var load = typeof(Priletra.life.data.LoadClassBase).GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .Single(m => m.Name == "Load" && m.GetGenericArguments().Length == 1 && m.GetParameters().Select(p => p.ParameterType).SequenceEqual([typeof(Priletra.life.data.QlDataContext), typeof(IEnumerable<object>)]))
            .MakeGenericMethod(typeof(LoadEreignisCoSachIDsByMaxArchiviertforXMonth));

        Assert.Empty((IEnumerable<LoadEreignisCoSachIDs>)load.Invoke(null, [db, new object[] { 1, 6 }])!);

        var query = Assert.Single(server.Commands);
        Assert.Contains("DateADD(m,  @p1 , [Ereignisse].[TechDatenArchiviertDatum]) >= CURRENT_TIMESTAMP", query.Sql);
        Assert.Equal(6, query.Parameters["p1"]);
    }
}
