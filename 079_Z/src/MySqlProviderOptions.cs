/// <summary>
/// Empty subclass of BulkExecutorBase, used as the MappingReader by MySqlProviderRegistry.
/// </summary>
internal class MySqlProviderOptions : BulkExecutorBase
{
}
