/*
 * Chooses the connection for a bulk operation by precedence: an existing connection, then a
 * factory's connection, then a new one built from the context's connection string. IsOpened is set
 * only when this constructor itself opened the connection.
 */
using System.Data;
using Z.BulkOperations;

internal class BulkConnectionProvider : ConnectionHolder
{
    public BulkConnectionProvider(BulkOperation bulkOperation)
    {
        if (bulkOperation.Connection != null)
        {
            Connection = bulkOperation.Connection;
            return;
        }

        if (bulkOperation.ConnectionFactory != null)
        {
            Connection = bulkOperation.ConnectionFactory();
            // A factory connection that is already open is used as is, so IsOpened stays unset.
            if (Connection.State == ConnectionState.Open)
            {
                return;
            }

            Connection.Open();
            IsOpened = true;
            return;
        }

        if (!string.IsNullOrEmpty(bulkOperation.Context.ConnectionString))
        {
            Connection = ConnectionFactory.CreateSQLiteConnection();
            Connection.ConnectionString = bulkOperation.Context.ConnectionString;
            Connection.Open();
            IsOpened = true;
        }
    }
}
