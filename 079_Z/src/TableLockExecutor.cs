/*
 * Executes commands for a bulk operation in the same way as CommandExecutor, but with
 * ParameterBinding handlers and FactoryConnectionInit connection scopes. UnlockTables runs UNLOCK
 * TABLES on a fresh connection scope that carries the operation's timeout and transaction. Each
 * execute method wraps its database call in logging, which happens only when ShouldTrackSqlTime
 * returns true.
 */
using System;
using System.Data;
using System.Data.Common;
using Z.BulkOperations.Internal.InformationSchema;

internal class TableLockExecutor : BulkSqlProvider
{
    public override void UnlockTables(BulkContext bulkOperation)
    {
        using (var connection = this.CreateConnectionScope(bulkOperation))
        {
            using (var command = connection.Connection.CreateCommand())
            {
                command.CommandTimeout = bulkOperation.BulkOperation.Context.CommandTimeout;
                command.Transaction = bulkOperation.Transaction;

                // The catch block discards any exception, so the method completes even if the
                // unlock statement fails.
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

    public TableLockExecutor() => this.Handlers = new ParameterBinding();

    public override ConnectionHolder CreateConnectionScope(BulkContext bulkOperation) => new FactoryConnectionInit(bulkOperation.BulkOperation);

    public override DataSet ExecuteDataSet(DbCommand dbCommand, Z.BulkOperations.BulkOperation bulkOperation)
    {
        DataSet ds = new DataSet();

        // ShouldTrackSqlTime is checked separately before and after execution, so each log call
        // depends on its own check.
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

        // The summary string is the row count plus a suffix, so 42 rows filled is logged as "42
        // rows".
        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(dbCommand, dt.Rows.Count + " rows");

        return dt;
    }

    public override int ExecuteCommand(DbCommand dbCommand, Z.BulkOperations.BulkOperation bulkOperation)
    {
        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(dbCommand);

        int result = dbCommand.ExecuteNonQuery();

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(dbCommand, result.ToString());

        return result;
    }
}
