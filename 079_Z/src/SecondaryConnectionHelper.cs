/*
 * Static pass-through that returns ConnectionFactory.UnwrapInnerConnectionOrInner for a
 * connection, the same variant SqlServerBulkExecutor uses.
 */
using System.Data.Common;

/// <summary>A secondary connection helper.</summary>
internal static class SecondaryConnectionHelper
{
    #region Public

    public static DbConnection UnwrapSecondaryConnection(DbConnection connection)
    {
        return ConnectionFactory.UnwrapInnerConnectionOrInner(connection);
    }
    #endregion
}
