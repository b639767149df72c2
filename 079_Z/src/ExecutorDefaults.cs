/// <summary>
/// Pairs CommandExecutor2 as the Writer with DefaultExecutionContext as the Reader.
/// </summary>
internal class ExecutorDefaults : SqlServerSchemaProvider
{
    public ExecutorDefaults()
    {
        this.Writer = new CommandExecutor2();
        this.Reader = new DefaultExecutionContext();
    }
}
