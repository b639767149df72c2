/// <summary>
/// Stores a DbContext and returns a new ScopedConnection over it from each CreateScope call.
/// </summary>
internal class TertiaryConnectionFactory : BulkOperationExecutor2
{

    public TertiaryConnectionFactory(System.Data.Entity.DbContext dbContext)
    {
        this.Context = dbContext;
    }

    public ScopedConnection CreateScope()
    {
        return new ScopedConnection(Context);
    }

}
