/*
 * Runs a bulk operation's PostgreSQL work. The binary-import entry points stream rows from the
 * context's reader source into a table. Inserts load straight into the target table using the
 * insert columns, while the other path loads key or merge columns into the lowercased temporary
 * table. The three Execute overrides share one sequence: an optional "executing" log, a call on
 * the command, the execution, and an optional "executed" log with a count. Both load paths fall
 * back to the context database's connection when given null.
 */
using System.Data;
using System.Data.Common;
using System.Linq;
using Z.BulkOperations;

internal class BulkOperationHandler : PostgreSqlBulkProvider
{
    public BulkOperationHandler()
    {
        // Assigned in the constructor so the binder is in place before any operation method runs.
        CommandBuilder = new DbParameterBinder();
    }

    public override ConnectionHolder CreateConnectionScope(BulkContext context)
    {
        return new ScopedConnectionInit(context.BulkOperation);
    }

    public override void ExecuteBinaryImport(BulkContext context)
    {
        BulkInsertCore(context, context.Database.Connection, context.Transaction);
    }

    public override void ImportBinary(BulkContext context)
    {
        BulkUpsertCore(context, context.Database.Connection, context.Transaction);
    }

    public void BulkInsertCore(BulkContext context, DbConnection connection, DbTransaction transaction)
    {
        BulkOperation bulkOperation = context.BulkOperation;

        if (connection == null)
        {
            connection = context.Database.Connection;
        }

        BulkCopyDelegates.LoadPostgresData(connection, bulkOperation.Context.TableName, bulkOperation.Context.InsertColumns.ToArray(), context.ReaderSource.CreateReader(bulkOperation.Context.InsertColumns.Select(i => i.Metadata)), true);
    }

    public bool BulkUpsertCore(BulkContext context, DbConnection connection, DbTransaction transaction, int attempt = 0)
    {
        BulkOperation bulkOperation = context.BulkOperation;

        // A delete stages only the key columns; any other action type stages the merge columns.
        var columns = bulkOperation.ActionType == Z.BulkOperations.BulkOperationActionType.Delete ? bulkOperation.Context.KeyColumns : bulkOperation.Context.MergeColumns;

        if (connection == null)
        {
            connection = context.Database.Connection;
        }

        var reader = context.ReaderSource.CreateReader(columns.Select(i => i.Metadata));
        // The temporary table name is lowercased before loading, and the final argument is false
        // here but true on the insert path.
        BulkCopyDelegates.LoadPostgresData(connection, context.TemporaryTableName.ToLowerInvariant(), columns.ToArray(), reader, false);

        // The only return path reports true, and failures surface as exceptions from the calls
        // above.
        return true;
    }

    public override DataSet ExecuteDataSet(DbCommand command, BulkOperation operation, int attempt = 0)
    {
        var dataSet = new DataSet();

        if (operation.ShouldTrackSqlTime())
        {
            operation.LogExecutingCommand(command);
        }

        // Applied after the executing log and before execution, the same as in the other two
        // Execute overrides.
        OracleQuotingWorkarounds.EnableUnpreparedExecute(command);

        // The adapter is disposed after Fill, but the command is not disposed here and stays with
        // the caller.
        using (var ds = AdapterFactory.CreateDevartPgSqlAdapter())
        {
            ds.SelectCommand = command;
            ds.Fill(dataSet);
        }

        if (operation.ShouldTrackSqlTime())
        {
            // This log reports a table count, while ExecuteDataTable logs rows and ExecuteNonQuery
            // logs the affected count.
            operation.LogExecutedCommand(command, dataSet.Tables.Count + " tables");
        }

        return dataSet;
    }

    public override DataTable ExecuteDataTable(DbCommand command, BulkOperation operation, int attempt = 0)
    {
        var dataTable = new DataTable();

        if (operation.ShouldTrackSqlTime())
        {
            operation.LogExecutingCommand(command);
        }

        OracleQuotingWorkarounds.EnableUnpreparedExecute(command);

        using (var ds = AdapterFactory.CreateDevartPgSqlAdapter())
        {
            ds.SelectCommand = command;
            ds.Fill(dataTable);
        }

        if (operation.ShouldTrackSqlTime())
        {
            operation.LogExecutedCommand(command, dataTable.Rows.Count + " rows");
        }

        return dataTable;
    }

    public override int ExecuteNonQuery(DbCommand command, BulkOperation operation, int attempt = 0)
    {
        if (operation.ShouldTrackSqlTime())
        {
            operation.LogExecutingCommand(command);
        }

        OracleQuotingWorkarounds.EnableUnpreparedExecute(command);

        // The affected-row count is both logged and returned to the caller.
        var rowAffected = command.ExecuteNonQuery();

        if (operation.ShouldTrackSqlTime())
        {
            operation.LogExecutedCommand(command, rowAffected.ToString());
        }

        return rowAffected;
    }
}
