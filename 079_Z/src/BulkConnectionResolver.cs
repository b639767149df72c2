/*
 * Resolves a bulk operation's connection with the same precedence as BulkConnectionProvider, but
 * builds the fallback through CreateMicrosoftSqliteConnection instead.
 */
using System.Data;
using Z.BulkOperations;

internal class BulkConnectionResolver : ConnectionHolder
{
    public BulkConnectionResolver(BulkOperation bulkOperation)
    {
        if (bulkOperation.Connection != null)
        {
            Connection = bulkOperation.Connection;
            return;
        }

        if (bulkOperation.ConnectionFactory != null)
        {
            Connection = bulkOperation.ConnectionFactory();
            if (Connection.State == ConnectionState.Open)
            {
                return;
            }

            Connection.Open();
            IsOpened = true;
            return;
        }

        // Reached only when neither Connection nor ConnectionFactory is set; a null or empty
        // string leaves Connection unassigned by this constructor.
        if (!string.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
        {
            Connection = ConnectionFactory.CreateMicrosoftSqliteConnection();
            Connection.ConnectionString = bulkOperation.Context.ConnectionString;
            Connection.Open();
            IsOpened = true;
        }
    }
}
