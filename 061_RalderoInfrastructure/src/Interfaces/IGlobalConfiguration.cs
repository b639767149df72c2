/*
 * Global settings: a delegate that yields the connection string as a SecureString when called,
 * plus SQL Server execution strategy options.
 */
using System;
using System.Security;
using Raldero.Infrastructure.Services.GlobalConfiguration;

namespace Raldero.Infrastructure.Interfaces;

public interface IGlobalConfiguration
{
    Func<SecureString> ConnectionString { get; set; }
    SqlServerExecutionStrategyOptions SqlExecutionOptions { get; set; }
}
