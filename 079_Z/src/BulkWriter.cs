/*
 * Moves bulk-operation rows into Oracle by streaming them through a data reader into
 * BulkCopyDelegates.LoadOracleData, and runs the logged query and non-query commands the bulk
 * pipeline needs. InsertRows copies the operation's mapped columns into the destination table.
 * SaveRows copies a history column set into the history table, picking the delete or insert set by
 * action type. Both use the context's connection scope when no connection is passed in.
 * QueryWithRetry fills a DataTable through an adapter and, on a transient DbException with retries
 * left, re-enters itself through the shared retry helper with the next index.
 */
using System.Data;
using System.Data.Common;
using System.Linq;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

internal class BulkWriter : OracleBulkProvider2
{
    public BulkWriter()
    {
        // Swaps the base SQL builder for ParameterDefaults, so commands generated later by this
        // provider use it.
        SqlBuilder = new ParameterDefaults();
    }
    public override void InsertRows(BulkContext context)
    {
        // Forwards to the overload with the context's own connection and transaction.
        InsertRows(context, context.ConnectionScope.Connection, context.Transaction);
    }
    public override void InsertRows(BulkContext context, DbConnection dbConnection, DbTransaction transaction)
    {
        var bulkOperation = context.BulkOperation;

        if (dbConnection is null)
        {
            dbConnection = context.ConnectionScope.Connection;
        }

        var tableName = bulkOperation.Context.TableName;
        var columns = bulkOperation.Context.Columns.ToArray();
        // The reader's column order matches the columns array, since both come from
        // Context.Columns.
        var sourceData = context.Source.GetDataReader(bulkOperation.Context.Columns.Select(c => c.Metadata));

        BulkCopyDelegates.LoadOracleData(dbConnection, tableName, columns, sourceData);
    }
    public override DataTable QueryWithRetry(DbCommand command, BulkOperation bulkOperation, int bulkOperationIndex = 0)
    {
        try
        {
            var table = new DataTable();

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutingCommand(command);
            }

            using (var dataAdapter = AdapterFactory.CreateDevartOracleAdapter())
            {
                dataAdapter.SelectCommand = command;
                dataAdapter.Fill(table);
            }

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutedCommand(command, table.Rows.Count.ToString() + " rows");
            }

            return table;
        }
        catch (DbException e)
        {
            // Only transient errors are retried, and only while RetryCount is positive. The helper
            // calls back into this method with a new index, so logging and the adapter fill repeat
            // on each attempt. Any other DbException is logged and rethrown unchanged.
            if (DbExceptionExtensions.IsTransient(e) && bulkOperation.RetryCount > 0)
            {
                return SqlServerSchemaProvider.RetryOnTransientError<DataTable>(bulkOperation, bulkOperationIndex, e, index => QueryWithRetry(command, bulkOperation, index));
            }

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogFailedCommand(e);
            }

            throw;
        }
    }
    public override int ExecuteNonQueryLogged(DbCommand command, BulkOperation bulkOperation, int bulkOperationIndex = 0)
    {
        if (bulkOperation.ShouldTrackSqlTime())
        {
            bulkOperation.LogExecutingCommand(command);
        }

        var result = command.ExecuteNonQuery();

        if (bulkOperation.ShouldTrackSqlTime())
        {
            bulkOperation.LogExecutedCommand(command, result.ToString());
        }

        return result;
    }
    public override void SaveRows(BulkContext context)
    {
        SaveRows(context, context.ConnectionScope.Connection, context.Transaction, 0);
    }
    public override bool SaveRows(BulkContext context, DbConnection dbConnection, DbTransaction transaction, int bulkOperationIndex = 0)
    {
        var bulkOperation = context.BulkOperation;

        // Delete operations write the delete history columns, and every other action type writes
        // the insert history columns.
        var columns = bulkOperation.ActionType == BulkOperationActionType.Delete ? bulkOperation.Context.HistoryDeleteColumnsNoIdentity : bulkOperation.Context.HistoryInsertColumnsNoIdentity;

        if (dbConnection is null)
        {
            dbConnection = context.ConnectionScope.Connection;
        }

        var dataReader = context.Source.GetDataReader(columns.Select(c => c.Metadata));

        BulkCopyDelegates.LoadOracleData(dbConnection, context.HistoryTableName, columns.ToArray(), dataReader);

        // Always returns true; a failed load surfaces as an exception from LoadOracleData instead.
        return true;
    }
    public override ConnectionHolder CreateConnectionScope(BulkContext context)
    {
        return new ReusedConnectionInit(context.BulkOperation);
    }
}
