/*
 * Collects connection and retry settings into one configuration object that Build hands back.
 */
using System;
using System.Security;

namespace Raldero.Infrastructure.Services.GlobalConfiguration;

public class GlobalConfigurationOptionsBuilder
{
    private readonly GlobalConfiguration config = new GlobalConfiguration();

    public void SetConnectionsString (Func<SecureString> func)
    {
        config.ConnectionString = func;
    }
    public void SetSqlExecutionOptions (int maxRetryCount, TimeSpan maxDelay, Func<bool> isConnected)
    {
        config.SqlExecutionOptions = new SqlServerExecutionStrategyOptions(maxRetryCount, maxDelay, isConnected);
    }

    /// <summary>
    /// Returns the same instance on every call, so setters called after Build still change the
    /// object already returned.
    /// </summary>
    public GlobalConfiguration Build()
    {
        return config;
    }
    
}
