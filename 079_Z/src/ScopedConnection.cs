/*
 * Wraps a DbContext's connection together with the store transaction current at construction. It
 * opens the connection only if it was closed, and on Dispose closes it only in that case.
 */
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Threading;
using System.Threading.Tasks;

internal class ScopedConnection : System.IDisposable
{

    #region constructor

    internal bool Opened;
    DbContext context;

    /// <summary>
    /// The transaction is captured once here, so CreateCommand does not see a transaction begun on
    /// the context later.
    /// </summary>
    public ScopedConnection(System.Data.Entity.DbContext dbContext)
    {
        this.Context = dbContext;
        this.Connection = dbContext.Database.Connection;
        this.Transaction = DatabaseExtensions2.GetStoreTransaction(dbContext.Database);
    }

    #endregion

    #region property

    public System.Data.Entity.DbContext Context
    {
        get { return context; }
        internal set { context = value; }
    }

    DbConnection connection;

    public System.Data.Common.DbConnection Connection
    {
        get { return connection; }
        internal set { connection = value; }
    }

    DbTransaction transaction;

    public System.Data.Common.DbTransaction Transaction
    {
        get { return transaction; }
        internal set { transaction = value; }
    }

    public System.Data.ConnectionState ConnectionState
    {
        get { return this.Connection.State; }
    }

    #endregion

    #region method

    public void Dispose()
    {
        if (this.Opened)
        {
            DbContextExtensions.CloseIfContextConnection(Connection, this.Context);
        }
    }

    public void Open()
    {
        // Each call overwrites Opened, so a second Open on a connection this scope already opened
        // clears the flag, and Dispose then leaves the connection open. States other than Closed,
        // such as Broken, are not reopened.
        this.Opened = this.Connection.State == System.Data.ConnectionState.Closed;

        if (this.Opened)
        {
            DbContextExtensions.OpenIfContextConnection(Connection, this.Context);
        }
    }

    public Task OpenAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
        this.Opened = this.Connection.State == System.Data.ConnectionState.Closed;

        if (this.Opened)
        {
            return DbContextExtensions.OpenIfContextConnectionAsync(Connection, this.Context, cancellationToken);
        }
        else
        {
            // With nothing to open, an already completed task is returned and Opened stays false.
            return Task.FromResult(true);
        }
    }

    public DbCommand CreateCommand()
    {
        var command = this.Connection.CreateCommand();
        // Binding the captured transaction keeps commands inside the context's transaction; a null
        // transaction leaves the command without one.
        command.Transaction = Transaction;

        return command;
    }

    #endregion

}
