using Microsoft.Data.Sqlite;
using Priletra.life;
using BackEnd.Tests.Part050;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Tests whose job opens its own contexts through the program's ConnectionManager run in this
/// collection, one at a time: the ConnectionManager points at one SQLite database per test.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class ConnectionManagerSqlite : IDisposable
{
    public const string Name = "ConnectionManager";

    public SqliteConnection Connection { get; }

    public ConnectionManagerSqlite()
    {
        Connection = new SqliteConnection("Data Source=:memory:;Foreign Keys=False");
        Connection.Open();
        ConnectionManager.DataContextOptions = () => QlDataContextTests.SqliteOptions(Connection);
        using var db = ConnectionManager.NewDataContext();
        db.Database.EnsureCreated();
    }

    public void Dispose()
    {
        ConnectionManager.DataContextOptions = null;
        Connection.Dispose();
    }
}
