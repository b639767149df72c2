/*
 * Tests an attribute-driven row loader: row classes declare their tables, joins, filters and
 * columns as attributes, and the inherited Load, Count, Max, Delete, Reload and Insert calls turn
 * them into SQL Server text. Each test builds a context whose interceptors never open a
 * connection, record every command's text and parameters, and answer reads with a DataTable the
 * test sets beforehand. The tests then compare the recorded SQL and parameters with the expected
 * text, indexing the recorded commands in the order the calls ran.
 */
using System.Data;
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Priletra.life.data;

namespace BackEnd.Tests.Part050;

[FROM(QBASE.Teilnehmer)]
[JOIN(QBASE.Teilnehmer, QBASE.PersonenBase, "[QBASE].[PersonenBase].ID = [QBASE].[Teilnehmer].ID")]
[WHERE("Teilnehmer.MandantenID =" + WHERE.PARAM0)]
[WHERE("Teilnehmer.ID IN" + WHERE.IDLIST1)]
public class TnZeile : LoadClassBase
{
    /// <summary>
    /// Marking the key column with ORDER Desc gives "ORDER BY ID DESC", and the key column is also
    /// what Max and Delete use.
    /// </summary>
    [COLUMN("Teilnehmer.ID", ID = true), ORDER(Desc = true)]
    public int ID { get; set; }

    [COLUMN("PersonenBase.Geburtsort")]
    public string Geburtsort { get; set; }

    public static TnZeile[] Laden(QlDataContext db, int mandant, params int[] ids) =>
        Load<TnZeile>(db, [mandant], [ids]).ToArray();

    /// <summary>
    /// Count wraps the load's SELECT as "SELECT COUNT(*) FROM (...) As LCB_Counter" and reads its
    /// value from the single answer row.
    /// </summary>
    public static int Anzahl(QlDataContext db, int mandant, params int[] ids) =>
        Count<TnZeile>(db, [mandant], [ids.ToIDList()]);

    /// <summary>
    /// Max wraps the same SELECT as "SELECT MAX(ID) FROM (...)", taking the key column's alias.
    /// </summary>
    public static int? HoechsteID(QlDataContext db, int mandant, params int[] ids) =>
        Max<TnZeile>(db, [mandant], [ids.ToIDList()]);

    public bool Loeschen(QlDataContext db) => Delete<TnZeile>(db);
}

/// <summary>
/// The two ID columns form a composite key, which Delete combines with AND.
/// </summary>
[FROM("[QBASE].[Teilnahmeverlauf]", null)]
public class VerlaufZeile : LoadClassBase
{
    [COLUMN("Teilnahmeverlauf.TeilnehmerID", ID = true)]
    public int TeilnehmerID { get; set; }

    [COLUMN("Teilnahmeverlauf.AuftragID", ID = true)]
    public int AuftragID { get; set; }

    public bool Loeschen(QlDataContext db) => Delete<VerlaufZeile>(db);
}

/// <summary>
/// The first JOIN depends on both Teilnehmer and PersonenBase, so it is emitted after the
/// PersonenBase join even though it is declared first.
/// </summary>
[FROM(QBASE.Teilnehmer)]
[JOIN(new object[] { QBASE.Teilnehmer, QBASE.PersonenBase }, QBASE.Mandanten, "[QBASE].[Mandanten].ID = [QBASE].[Teilnehmer].MandantenID")]
[JOIN(QBASE.Teilnehmer, QBASE.PersonenBase, "[QBASE].[PersonenBase].ID = [QBASE].[Teilnehmer].ID")]
public class TnMandantZeile : LoadClassBase
{
    [COLUMN("Teilnehmer.ID", ID = true)]
    public int ID { get; set; }

    public static TnMandantZeile[] Laden(QlDataContext db) => Load<TnMandantZeile>(db, new object[0]).ToArray();
}

[FROM(QBASE.Teilnehmer)]
public class TnKundeZeile : LoadClassBase
{
    [COLUMN("Teilnehmer.Kunde_ID", ID = true)]
    public int KundeID { get; set; }

    [COLUMN("Teilnehmer.Geburtsort")]
    public string Geburtsort { get; set; }

    /// <summary>
    /// Without a COLUMN attribute this property is skipped by Reload; after a reload with KundeID 4
    /// and "Kiel" it reads "Kiel (4)".
    /// </summary>
    public string Anzeige => Geburtsort + " (" + KundeID + ")";

    public TnKundeZeile Neu(QlDataContext db) => Reload<TnKundeZeile>(db);
}

[FROM(QBASE.AdressenBase, "Adr", AllowInsert = true)]
public class AdrOrtZeile : LoadClassBase
{
    /// <summary>
    /// On insert, the regex splits the value into named groups, and each group name is a column of
    /// the aliased table: "24103 Kiel" gives AnschriftPlz "24103" and AnschriftOrt "Kiel", sent as
    /// Adr_AnschriftPlz and Adr_AnschriftOrt.
    /// </summary>
    [CHANGEABLE("Adr", @"^(?<AnschriftPlz>\d*) ?(?<AnschriftOrt>.*)$")]
    [COLUMN("ISNULL(Adr.AnschriftPlz, '') + ' ' + Adr.AnschriftOrt")]
    public string PlzOrt { get; set; }

    public void Anlegen(QlDataContext db) => Insert<AdrOrtZeile>(db);
}

[FROM(QBASE.AdressenBase, AllowInsert = true)]
public class AdresseOrtZeile : LoadClassBase
{
    /// <summary>
    /// With no alias, the attribute names the table itself, so the parameters are prefixed with
    /// AdressenBase_.
    /// </summary>
    [CHANGEABLE(QBASE.AdressenBase, @"^(?<AnschriftPlz>\d*) ?(?<AnschriftOrt>.*)$")]
    [COLUMN("ISNULL(AdressenBase.AnschriftPlz, '') + ' ' + AdressenBase.AnschriftOrt")]
    public string PlzOrt { get; set; }

    public void Anlegen(QlDataContext db) => Insert<AdresseOrtZeile>(db);
}

public class ZottelOrmTests
{
    /// <summary>Runs a load or insert; it ends by raising the changes on the WPF dispatcher, which this runtime lacks.</summary>
    static void RunUpToTheDispatcher(Action run)
    {
        // Only an AggregateException wrapping a missing WindowsBase file is swallowed; any other
        // failure still fails the test, and the recorded SQL is checked afterwards.
        try
        {
            run();
        }
        catch (AggregateException e) when (e.InnerException is FileNotFoundException { FileName: var name } && name.StartsWith("WindowsBase"))
        {
        }
    }

    /// <summary>
    /// Stands for the SQL Server: the connection is never opened, each command is recorded and
    /// answered with the rows the test gives.
    /// </summary>
    private sealed class ServerStandIn : DbCommandInterceptor
    {
        /// <summary>
        /// Commands are kept in execution order, which is why tests read them by position.
        /// </summary>
        public readonly List<(string Sql, Dictionary<string, object> Parameters)> Commands = new();
        /// <summary>
        /// Replace this before each reading call; the reader is created from the table current when
        /// the command runs.
        /// </summary>
        public DataTable Answer = new();

        /// <summary>
        /// The leading '@' is trimmed so that tests look parameters up as "p0". ToDictionary throws
        /// if a command carries the same parameter name twice.
        /// </summary>
        private void Record(DbCommand command) => Commands.Add((command.CommandText,
            command.Parameters.Cast<DbParameter>().ToDictionary(p => p.ParameterName.TrimStart('@'), p => p.Value)));

        public override ValueTask<InterceptionResult<DbDataReader>> ReaderExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result, CancellationToken cancellationToken = default)
        {
            Record(command);
            // Suppressing with a result keeps EF from sending the command and hands the loader a
            // reader over the prepared table.
            return ValueTask.FromResult(InterceptionResult<DbDataReader>.SuppressWithResult(Answer.CreateDataReader()));
        }

        public override ValueTask<InterceptionResult<int>> NonQueryExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<int> result, CancellationToken cancellationToken = default)
        {
            Record(command);
            // Non-queries report one affected row.
            return ValueTask.FromResult(InterceptionResult<int>.SuppressWithResult(1));
        }
    }

    /// <summary>
    /// Suppressing both opening and closing lets the context run without the server in the
    /// connection string ever being reached.
    /// </summary>
    internal sealed class NoConnect : DbConnectionInterceptor
    {
        public override ValueTask<InterceptionResult> ConnectionOpeningAsync(DbConnection connection, ConnectionEventData eventData, InterceptionResult result, CancellationToken cancellationToken = default) =>
            ValueTask.FromResult(InterceptionResult.Suppress());

        public override ValueTask<InterceptionResult> ConnectionClosingAsync(DbConnection connection, ConnectionEventData eventData, InterceptionResult result) =>
            ValueTask.FromResult(InterceptionResult.Suppress());
    }

    private static QlDataContext SqlServer(ServerStandIn server) =>
        new(new DbContextOptionsBuilder<QlDataContext>()
            .UseSqlServer("Server=127.0.0.1;Database=Priletra")
            .AddInterceptors(server, new NoConnect())
            .Options);

    /// <summary>
    /// The loader maps answer columns by name, so the column names must match the aliases in the
    /// SELECT, such as "ID" and "Geburtsort". Scalar answers use "Column1".
    /// </summary>
    private static DataTable Table(params (string Name, Type Type)[] columns)
    {
        var table = new DataTable();
        foreach (var (name, type) in columns)
        {
            table.Columns.Add(name, type);
        }
        return table;
    }

    [Fact]
    public void LoadCountMaxAndDeleteSendTheSqlTheAttributesDescribe()
    {
        var server = new ServerStandIn();
        using var db = SqlServer(server);
        server.Answer = Table(("ID", typeof(int)), ("Geburtsort", typeof(string)));
        server.Answer.Rows.Add(7, "Kiel");

        // The mandant is 3 and the ids are 7 and 8; the answer holds only row 7, so a single row
        // comes back.
        var rows = TnZeile.Laden(db, 3, 7, 8);

        var row = Assert.Single(rows);
        Assert.Equal((7, "Kiel"), (row.ID, row.Geburtsort));
        var load = server.Commands[0];
        Assert.Equal(string.Join(Environment.NewLine,
            "DECLARE @IDList1 As Table (ID int) ",
            "INSERT INTO @IDList1 VALUES (7), (8); ",
            "SELECT Teilnehmer.ID AS ID",
            "      ,PersonenBase.Geburtsort AS Geburtsort",
            "FROM [QBASE].[Teilnehmer]",
            "JOIN [QBASE].[PersonenBase]",
            "ON [QBASE].[PersonenBase].ID = [QBASE].[Teilnehmer].ID",
            "WHERE (Teilnehmer.MandantenID = @p0 ) AND",
            "      (Teilnehmer.ID IN (SELECT ID FROM @IDList1) )",
            "ORDER BY ID DESC",
            ""), load.Sql);
        Assert.Equal(3, load.Parameters["p0"]);

        server.Answer = Table(("Column1", typeof(int)));
        server.Answer.Rows.Add(2);
        Assert.Equal(2, TnZeile.Anzahl(db, 3, 7, 8));
        Assert.Contains("SELECT COUNT(*) FROM (SELECT Teilnehmer.ID AS ID", server.Commands[1].Sql);
        Assert.EndsWith(") As LCB_Counter" + Environment.NewLine, server.Commands[1].Sql);

        server.Answer = Table(("Column1", typeof(int)));
        server.Answer.Rows.Add(8);
        Assert.Equal(8, TnZeile.HoechsteID(db, 3, 7, 8));
        Assert.Contains("SELECT MAX(ID) FROM (SELECT Teilnehmer.ID AS ID", server.Commands[2].Sql);

        // Delete reuses ID 7 from the row loaded above, as the fourth recorded command.
        Assert.True(row.Loeschen(db));
        Assert.Equal("DELETE FROM [QBASE].[Teilnehmer]" + Environment.NewLine + "WHERE (Teilnehmer.ID = @ID_Teilnehmer_ID)", server.Commands[3].Sql);
        Assert.Equal(7, server.Commands[3].Parameters["ID_Teilnehmer_ID"]);
    }

    [Fact]
    public void JoinOnTheFromTableAndAnEarlierJoinComesAfterThatJoin()
    {
        var server = new ServerStandIn();
        using var db = SqlServer(server);
        server.Answer = Table(("ID", typeof(int)));

        TnMandantZeile.Laden(db);

        // [\s\S]* spans line breaks, so this checks only that the PersonenBase join comes before
        // the Mandanten join.
        Assert.Matches(@"JOIN \[QBASE\]\.\[PersonenBase\][\s\S]*JOIN \[QBASE\]\.\[Mandanten\]", server.Commands.Single().Sql);
    }

    [Fact]
    public void ReloadFindsTheRowByAKeyColumnWithAnUnderscoreAndSkipsComputedProperties()
    {
        var server = new ServerStandIn();
        using var db = SqlServer(server);
        server.Answer = Table(("KundeID", typeof(int)), ("Geburtsort", typeof(string)));
        server.Answer.Rows.Add(4, "Kiel");
        // Only the key is set; Reload fills Geburtsort from the answer row.
        var zeile = new TnKundeZeile { KundeID = 4 };

        RunUpToTheDispatcher(() => zeile.Neu(db));

        Assert.Equal("Kiel (4)", zeile.Anzeige);
        Assert.EndsWith("WHERE (Teilnehmer.Kunde_ID = @ID_Teilnehmer_Kunde_ID)" + Environment.NewLine, server.Commands.Single().Sql);
    }

    [Fact]
    public void InsertSplitsAChangeableComputedColumnIntoItsTableColumns()
    {
        var server = new ServerStandIn();
        using var db = SqlServer(server);
        // The insert reads an answer, so one row with a decimal Value column is supplied.
        server.Answer = Table(("Value", typeof(decimal)));
        server.Answer.Rows.Add(1m);

        RunUpToTheDispatcher(() => new AdrOrtZeile { PlzOrt = "24103 Kiel" }.Anlegen(db));

        var insert = server.Commands.Single();
        Assert.Contains("(AnschriftPlz" + Environment.NewLine + "       ,AnschriftOrt)", insert.Sql);
        Assert.Equal(("24103", "Kiel"), (insert.Parameters["Adr_AnschriftPlz"], insert.Parameters["Adr_AnschriftOrt"]));
    }

    [Fact]
    public void InsertFindsTheTableOfAChangeableColumnWithoutAlias()
    {
        var server = new ServerStandIn();
        using var db = SqlServer(server);
        server.Answer = Table(("Value", typeof(decimal)));
        server.Answer.Rows.Add(1m);

        RunUpToTheDispatcher(() => new AdresseOrtZeile { PlzOrt = "24103 Kiel" }.Anlegen(db));

        var insert = Assert.Single(server.Commands);
        Assert.StartsWith("INSERT INTO [QBASE].[AdressenBase]", insert.Sql);
        Assert.Equal(("24103", "Kiel"), (insert.Parameters["AdressenBase_AnschriftPlz"], insert.Parameters["AdressenBase_AnschriftOrt"]));
    }

    [Fact]
    public void DeleteByCompositeKeyJoinsTheKeysWithAnd()
    {
        var server = new ServerStandIn();
        using var db = SqlServer(server);

        new VerlaufZeile { TeilnehmerID = 5, AuftragID = 9 }.Loeschen(db);

        Assert.Equal("DELETE FROM [QBASE].[Teilnahmeverlauf]" + Environment.NewLine
            + "WHERE (Teilnahmeverlauf.TeilnehmerID = @ID_Teilnahmeverlauf_TeilnehmerID AND Teilnahmeverlauf.AuftragID = @ID_Teilnahmeverlauf_AuftragID)",
            server.Commands.Single().Sql);
    }
}
