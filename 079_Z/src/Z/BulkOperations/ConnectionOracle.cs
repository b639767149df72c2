/*
 * Two connection holders pick a connection for a bulk operation in the same order: a supplied
 * Connection, else the result of ConnectionFactory, else a new connection built from the context's
 * connection string. They differ only in the ConnectionFactory method called in that last branch.
 * IsOpened is set to true only in the branches that call Open.
 */
using System.Data;

namespace Z.BulkOperations
{
    internal class FactoryConnectionInitializer : ConnectionHolder
    {
        public FactoryConnectionInitializer(BulkOperation context)
        {
            // A supplied connection is used in whatever state it is in, and IsOpened is not set.
            if (context.Connection != null)
            {
                Connection = context.Connection;
            }
            else if (context.ConnectionFactory != null)
            {
                Connection = context.ConnectionFactory.Invoke();

                // Open is called only when the factory returned a connection that is not open, so
                // IsOpened marks this holder's own call.
                if (Connection.State != ConnectionState.Open)
                {
                    Connection.Open();

                    IsOpened = true;
                }
            }
            else if (!string.IsNullOrEmpty(context.Context.ConnectionString))
            {
                Connection = ConnectionFactory.CreateMySqlConnectorConnection();

                Connection.ConnectionString = context.Context.ConnectionString;

                Connection.Open();

                IsOpened = true;
            }
        }
    }

    internal class AlternateConnectionInitializer : ConnectionHolder
    {
        public AlternateConnectionInitializer(BulkOperation context)
        {
            if (context.Connection != null)
            {
                Connection = context.Connection;
            }
            else if (context.ConnectionFactory != null)
            {
                Connection = context.ConnectionFactory.Invoke();

                if (Connection.State != ConnectionState.Open)
                {
                    Connection.Open();

                    IsOpened = true;
                }
            }
            else if (!string.IsNullOrEmpty(context.Context.ConnectionString))
            {
                Connection = ConnectionFactory.CreateDevartSQLiteConnection();

                Connection.ConnectionString = context.Context.ConnectionString;

                Connection.Open();

                IsOpened = true;
            }
        }
    }
}
