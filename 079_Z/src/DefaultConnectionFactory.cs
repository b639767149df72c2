/*
 * Binds a DbContext and hands out ScopedConnection objects over its current connection and store
 * transaction.
 */
using System.Data.Entity;
using System.Data.SqlClient;

internal class DefaultConnectionFactory : BulkOperationExecutor2
{

    public DefaultConnectionFactory(System.Data.Entity.DbContext dbContext)
    {
        this.Context = dbContext;
    }

    public ScopedConnection CreateScope()
    {
        return new ScopedConnection(Context);
    }

}
