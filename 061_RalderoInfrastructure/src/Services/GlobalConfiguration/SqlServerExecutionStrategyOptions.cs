/*
 * Immutable retry settings: a retry count, the longest delay and a callback that reports whether a
 * connection is up, all fixed by the constructor.
 */
using System;

namespace Raldero.Infrastructure.Services.GlobalConfiguration;

public class SqlServerExecutionStrategyOptions
{
    public SqlServerExecutionStrategyOptions(int maxRetryCount, 
        TimeSpan maxDelay,
        Func<bool> isConnected)
    {
        MaxRetryCount = maxRetryCount;
        MaxDelay = maxDelay;
        IsConnected = isConnected;
    }
    public int MaxRetryCount { get; }
    public TimeSpan MaxDelay { get; }
    public Func<bool> IsConnected { get; }
}
