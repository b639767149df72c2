/*
 * Registers, for the System.Data.SqlClient provider, a factory giving Entity Framework a
 * SeltaniaSqlServerExecutionStrategy built from the given retry limit, delay cap and connection
 * check.
 */
using QlDataContextModel;
using System.Data.Entity;
using System;

namespace Priletra.life.data
{
    public class SeltaniaDbConfiguration : DbConfiguration
    {
        public SeltaniaDbConfiguration(int maxRetryCount, TimeSpan maxDelay, Func<bool> IsConnected)
        {
            SetExecutionStrategy("System.Data.SqlClient", () => new SeltaniaSqlServerExecutionStrategy(maxRetryCount, maxDelay, IsConnected));
        }
    }
}
