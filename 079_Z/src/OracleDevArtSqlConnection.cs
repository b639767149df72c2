/// <summary>
/// Two small pieces of provider setup: an executor that inherits the base bulk execution unchanged,
/// and a command builder that binds values through the Devart Oracle setter, uses no parameter
/// prefix and sets a fixed cursor type code.
/// </summary>
internal class DefaultBulkExecutor2 : BulkExecutorBase
{
}

internal class ParameterBinder : BulkCommandBuilder
{
    public ParameterBinder()
    {
        BindParameterValue = ProviderParameterSetters.SetDevartOracleDbType;
        ParameterPrefix = "";
        CursorDbTypeCode = 19;
    }
}
