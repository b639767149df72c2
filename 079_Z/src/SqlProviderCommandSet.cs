/// <summary>
/// Subclasses NonQueryExecutor and assigns a new ParameterBinder to Support.
/// </summary>
internal class SqlProviderCommandSet : NonQueryExecutor
{
    public SqlProviderCommandSet()
    {
        Support = new ParameterBinder();
    }
}
