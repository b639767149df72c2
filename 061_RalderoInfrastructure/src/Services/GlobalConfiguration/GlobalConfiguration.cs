/*
 * Holds the connection string as a function that returns a SecureString, together with the SQL
 * retry options.
 */
using System;
using System.Security;
using Raldero.Infrastructure.Interfaces;

namespace Raldero.Infrastructure.Services.GlobalConfiguration;

public class GlobalConfiguration : IGlobalConfiguration
{
    public Func<SecureString> ConnectionString { get; set; }
    public SqlServerExecutionStrategyOptions SqlExecutionOptions { get; set; }
}
