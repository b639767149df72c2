/// <summary>
/// Configures BacktickDialect with a MySqlBulkExecutor as writer and a MySqlExecutorOptions as
/// runner.
/// </summary>
internal class MySqlProviderSet : BacktickDialect
{
    public MySqlProviderSet()
    {
        writer = new MySqlBulkExecutor();
        runner = new MySqlExecutorOptions();
    }
}
