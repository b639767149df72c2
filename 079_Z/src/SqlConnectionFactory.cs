/*
 * Exposes a DbContext's connection and store transaction as SqlClient types, and creates
 * ScopedConnection objects over the same context.
 */
using System.Data.Entity;
using System.Data.SqlClient;

internal class SqlConnectionFactory : BulkOperationExecutor2
{

    #region constructor

    public SqlConnectionFactory(System.Data.Entity.DbContext dbContext)
    {
        this.Context = dbContext;
    }

    #endregion

    #region property

    public SqlConnection Connection
    {
        // This is a direct cast, so a context connection that is not a SqlConnection, such as a
        // wrapped one, throws InvalidCastException.
        get { return (SqlConnection)this.Context.Database.Connection; }
    }

    public SqlTransaction SqlTransaction
    {
        get { return DatabaseExtensions2.GetStoreTransactionAs<SqlTransaction>(this.Context.Database); }
    }

    #endregion

    #region method

    public ScopedConnection CreateScope()
    {
        return new ScopedConnection(Context);
    }

    #endregion

}
