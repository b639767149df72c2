/// <summary>
/// Empty subclass of DefaultBulkExecutor2, used as the MappingReader by SqlProviderBundle.
/// </summary>
internal class SqlProviderOptions : DefaultBulkExecutor2
{
}
