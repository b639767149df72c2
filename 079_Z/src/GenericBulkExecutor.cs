/*
 * Implements the bulk-copy, write, table-loading and non-query steps of a BulkCopyProvider. The
 * bulk-copy and write paths run the operation's connection and transaction through the unwrap
 * helpers before handing them to the base's BulkCopyToServer or WriteToServerCore. LoadDataTable
 * fills a DataSet through a Glimpse-wrapped adapter and passes it to MergeResultTables, while
 * ExecuteCountedCommand runs ExecuteNonQuery. Both catch DbException: a transient error, when the
 * operation's RetryCount is above zero, goes to RetryOnTransientError, and any other error is
 * logged if SQL time tracking is on and then rethrown.
 */
using System.Data;
using System.Data.Common;
using Z.BulkOperations;

internal class GenericBulkExecutor : BulkCopyProvider
{
    public override void ExecuteBulkCopy(BulkContext context)
    {
        var connection = ConnectionFactory.UnwrapInnerConnection(context.BulkOperation.Connection);
        // A null context transaction stays null, so the unwrap helper only sees a transaction that
        // exists.
        var transaction = context.Transaction != null ? ControlFlowHelper.UnwrapInnerTransaction(context.Transaction) : null;

        BulkCopyToServer(context, connection, transaction);
    }

    public override DataTable LoadDataTable(DbCommand command, BulkOperation bulkOperation, int retryCount = 0)
    {
        try
        {
            var result = new DataSet();

            // Every log call is gated by ShouldTrackSqlTime, so with tracking off no logging
            // happens.
            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutingCommand(command);
            }

            using (var dataAdapter = AdapterFactory.WrapWithGlimpse(AdapterFactory.CreateSqlAdapter(bulkOperation)))
            {
                dataAdapter.SelectCommand = command;

                // Fill adds one table per result set, so a multi-statement command can yield
                // several tables for MergeResultTables to combine.
                dataAdapter.Fill(result);
            }

            var resultTable = MergeResultTables(result, command, bulkOperation, retryCount);

            return resultTable;
        }
        catch (DbException ex)
        {
            // The callback re-enters this same method with the count RetryOnTransientError
            // supplies; callers that use the default start at 0.
            if (DbExceptionExtensions.IsTransient(ex) && bulkOperation.RetryCount > 0)
            {
                return SqlServerSchemaProvider.RetryOnTransientError<DataTable>(bulkOperation, retryCount, ex, nextRetryCount => LoadDataTable(command, bulkOperation, nextRetryCount));
            }

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogFailedCommand(ex);
            }

            // A bare throw keeps the original stack trace once the failure has been logged.
            throw;
        }
    }

    public override int ExecuteCountedCommand(DbCommand command, BulkOperation bulkOperation, int retryCount = 0)
    {
        try
        {
            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutingCommand(command);
            }

            // The affected-row count is returned and also logged as text, for example "3".
            var result = command.ExecuteNonQuery();

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutedCommand(command, result.ToString());
            }

            return result;
        }
        catch (DbException ex)
        {
            if (DbExceptionExtensions.IsTransient(ex) && bulkOperation.RetryCount > 0)
            {
                return SqlServerSchemaProvider.RetryOnTransientError<int>(bulkOperation, retryCount, ex, nextRetryCount => ExecuteCountedCommand(command, bulkOperation, nextRetryCount));
            }

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogFailedCommand(ex);
            }

            throw;
        }
    }

    public override void WriteToServer(BulkContext context)
    {
        var connection = ConnectionFactory.UnwrapInnerConnection(context.BulkOperation.Connection);
        var transaction = context.Transaction != null ? ControlFlowHelper.UnwrapInnerTransaction(context.Transaction) : null;

        WriteToServerCore(context, connection, transaction, 0);
    }
}
