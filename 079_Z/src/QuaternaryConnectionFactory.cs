/// <summary>
/// Keeps a DbContext and wraps it in a fresh ScopedConnection, which captures its connection and
/// store transaction, on each CreateScope call.
/// </summary>
internal class QuaternaryConnectionFactory : BulkOperationExecutor2
{

    public QuaternaryConnectionFactory(System.Data.Entity.DbContext dbContext)
    {
        this.Context = dbContext;
    }

    public ScopedConnection CreateScope()
    {
        return new ScopedConnection(Context);
    }

}
