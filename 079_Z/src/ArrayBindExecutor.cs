/*
 * Runs one Oracle batch as an array-bound command. With a nonzero batch size it sets
 * ArrayBindCount to that size, then calls ExecuteNonQuery, logging around it when SQL timing is
 * tracked, and returns the affected-row count. Connection scopes wrap the context's connection in
 * FallbackConnectionInit.
 */
using System.Data.Common;
using Z.BulkOperations;
using Z.BulkOperations.Internal;

internal class ArrayBindExecutor : OracleBulkProvider
{
    public ArrayBindExecutor()
    {
        Support = new ParameterValueBinder();
    }

    #region Public Methods

    /// <summary>
    /// ArrayBindCount is set by the custom provider's SetArrayBindCount hook if one is present.
    /// Otherwise it is set by reflection on the unwrapped command for the three listed provider
    /// types, or on the command itself for any other provider. For example, BatchSize 500 gives
    /// ArrayBindCount 500, and BatchSize 0 leaves the property untouched.
    /// </summary>
    public override int ExecuteBatch(DbCommand currentCommand, BulkOperation Current, int retryCount = 0)
    {
        DbCommand commandCore = null;

        //Support for Oracle batch insert
        if (Current.Context.BatchSize != 0)
            if (Current.CustomProvider != null && Current.CustomProvider.SetArrayBindCount != null)
            {
                Current.CustomProvider.SetArrayBindCount(currentCommand, Current.Context.BatchSize);
            }
            else if (Current.Provider == ProviderType.HibernatingRhinosAppenderOracle || Current.Provider == ProviderType.HibernatingRhinosAppenderOracleManaged || Current.Provider == ProviderType.HibernatingRhinosAppenderOracleDevArt)
            {
                // For these provider types the property is set on the inner command that
                // UnwrapCommand returns, not on the wrapper.
                commandCore = SqlCeCommandAccessor.UnwrapCommand(currentCommand);
                CoreExtensions.GetPropertyCore(commandCore.GetType(), "ArrayBindCount").SetValue(commandCore, Current.Context.BatchSize, null);
            }
            else
                //In case of ODP.NET, we just set the parameter ArrayBindCount (http://docs.oracle.com/cd/E16655_01/win.121/e17732/OracleParameterClass.htm#CIHJGEAF)
                CoreExtensions.GetPropertyCore(currentCommand.GetType(), "ArrayBindCount").SetValue(currentCommand, Current.Context.BatchSize, null);

        if (Current.ShouldTrackSqlTime())
        {
            Current.LogExecutingCommand(currentCommand);
        }
        int numberOfRecords = currentCommand.ExecuteNonQuery();
        if (Current.ShouldTrackSqlTime())
        {
            Current.LogExecutedCommand(currentCommand, numberOfRecords.ToString());
        }
        return numberOfRecords;
    }

    public override ConnectionHolder CreateConnectionScope(BulkContext context)
    {
        return new FallbackConnectionInit(context.Connection);
    }
    #endregion
}
