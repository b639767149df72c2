/*
 * Configures SQL Server options to use SeltaniaSqlServerExecutionStrategy, with retry count,
 * maximum delay and connectivity check taken from the configuration service resolved through
 * ServiceHelper.Provider.
 */
using Raldero.Infrastructure.Services.GlobalConfiguration;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.SqlServer.Infrastructure.Internal; 
using Microsoft.Extensions.DependencyInjection;


namespace Priletra.life.data;

public static class QlDataContextOptionsHelper
{
    internal static void ConfigureSqlServerOptions(SqlServerDbContextOptionsBuilder builder)
    {
        // Nun den Service holen:
        var config = ServiceHelper.Provider?.GetService<Raldero.Infrastructure.Interfaces.IGlobalConfiguration>();

        // If the provider or the service is unavailable, the builder is left unchanged.
        if (config != null)
        {
            builder.ExecutionStrategy(x => new SeltaniaSqlServerExecutionStrategy(x, config.SqlExecutionOptions));
        }
    }
}
