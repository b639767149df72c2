/*
 * Runs database commands for a bulk operation and returns their results as a DataSet, a DataTable
 * or an affected-row count. Each execute method follows the same order: optional logging before
 * the call, then the call itself, then optional logging with a short summary of the result. The
 * constructor sets a DefaultParameterBinder as the parameter handlers. Connection scopes are built
 * as FactoryConnectionInitializer instances, and UnlockTables uses one to issue its statement.
 */
using System;
using System.Data;
using System.Data.Common;
using Z.BulkOperations.Internal.InformationSchema;

#pragma warning disable CS0618 // The type is noted with Obsolete/Error attribute

internal class CommandExecutor : BulkSqlProvider
{
    public CommandExecutor() => this.Handlers = new DefaultParameterBinder();

    public override ConnectionHolder CreateConnectionScope(BulkContext bulkOperation) => new FactoryConnectionInitializer(bulkOperation.BulkOperation);

    /// <summary>
    /// The reader is disposed before the second log call, and the logged summary is the table count
    /// plus a suffix, so a count of 2 is logged as "2 tables".
    /// </summary>
    public override DataSet ExecuteDataSet(DbCommand dbCommand, Z.BulkOperations.BulkOperation bulkOperation)
    {
        DataSet ds = new DataSet();

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(dbCommand);

        using (DbDataReader dr = dbCommand.ExecuteReader())
        {
            Z.BulkOperations.MySqlDataAdapter.Fill(dr, ds);
        }

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(dbCommand, ds.Tables.Count + " tables");

        return ds;
    }

    public override DataTable ExecuteDataTable(DbCommand dbCommand, Z.BulkOperations.BulkOperation bulkOperation)
    {
        DataTable dt = new DataTable();

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(dbCommand);

        using (DbDataReader dr = dbCommand.ExecuteReader())
        {
            Z.BulkOperations.MySqlDataAdapter.Fill(dr, dt);
        }

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(dbCommand, dt.Rows.Count + " rows");

        return dt;
    }

    public override int ExecuteCommand(DbCommand dbCommand, Z.BulkOperations.BulkOperation bulkOperation)
    {
        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(dbCommand);

        // The count from ExecuteNonQuery is logged as text and returned unchanged.
        int result = dbCommand.ExecuteNonQuery();

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(dbCommand, result.ToString());

        return result;
    }

    /// <summary>
    /// Opens its own connection scope and disposes it when done; the command takes the operation's
    /// timeout and transaction.
    /// </summary>
    public override void UnlockTables(BulkContext bulkOperation)
    {
        using (var connection = this.CreateConnectionScope(bulkOperation))
        {
            using (var command = connection.Connection.CreateCommand())
            {
                command.CommandTimeout = bulkOperation.BulkOperation.Context.CommandTimeout;
                command.Transaction = bulkOperation.Transaction;

                // Any exception from the statement is caught and discarded, so callers never see a
                // failure from this method.
                try
                {
                    command.CommandText = @"UNLOCK TABLES;";
                    command.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
