/// <summary>
/// Holds a DbContext and creates ScopedConnection instances over its connection and current store
/// transaction.
/// </summary>
internal class SecondaryConnectionFactory : BulkOperationExecutor2
{

    public SecondaryConnectionFactory(System.Data.Entity.DbContext dbContext)
    {
        this.Context = dbContext;
    }

    public ScopedConnection CreateScope()
    {
        return new ScopedConnection(Context);
    }

}
