/// <summary>
/// Empty subclass of DialectBulkRunner, used as the runner by MySqlProviderSet.
/// </summary>
internal class MySqlExecutorOptions : DialectBulkRunner
{
}
