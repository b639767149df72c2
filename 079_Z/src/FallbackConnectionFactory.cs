/*
 * Stores a DbContext and creates a new ScopedConnection over that context on each CreateScope
 * call.
 */
using System.Data.Entity;

internal class FallbackConnectionFactory : BulkOperationExecutor2
{

    public FallbackConnectionFactory(System.Data.Entity.DbContext dbContext)
    {
        this.Context = dbContext;
    }

    public ScopedConnection CreateScope()
    {
        return new ScopedConnection(this.Context);
    }

}
