/// <summary>
/// Configures SqlServerSchemaProvider with a GenericBulkExecutor as Writer and a
/// GenericExecutorOptions as Reader.
/// </summary>
internal class BulkProviderConfiguration : SqlServerSchemaProvider
{
    public BulkProviderConfiguration()
    {
        Writer = new GenericBulkExecutor();
        Reader = new GenericExecutorOptions();
    }
}
