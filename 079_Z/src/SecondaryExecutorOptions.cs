/// <summary>
/// Empty subclass of TempTableStrategyExecutor, used as the Reader by
/// SecondaryProviderConfiguration.
/// </summary>
internal class SecondaryExecutorOptions : TempTableStrategyExecutor
{
}
