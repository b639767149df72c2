/// <summary>A secondary provider configuration.</summary>
internal class SecondaryProviderConfiguration : SqlServerSchemaProvider
{
    #region Constructors

    public SecondaryProviderConfiguration()
    {
        // BulkProviderConfiguration pairs GenericBulkExecutor with its Reader; this one uses
        // SqlServerBulkExecutor, which calls the OrInner unwrap variants.
        Writer = new SqlServerBulkExecutor();
        Reader = new SecondaryExecutorOptions();
    }
    #endregion
}
