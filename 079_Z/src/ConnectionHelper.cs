/*
 * Static pass-through that returns ConnectionFactory.UnwrapInnerConnection for the given
 * connection.
 */
using System.Data.Common;

internal static class ConnectionHelper
{
    public static DbConnection UnwrapConnection(DbConnection connection)
    {
        return ConnectionFactory.UnwrapInnerConnection(connection);
    }
}
