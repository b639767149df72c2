/*
 * Implements the bulk-copy, write, table-loading and non-query steps of a BulkCopyProvider, using
 * the OrInner variants of the connection and transaction unwrap helpers. LoadDataTable chooses an
 * adapter based on the command's runtime type, fills a DataSet and passes it to MergeResultTables.
 * ExecuteCountedCommand returns the ExecuteNonQuery count. Both methods catch DbException: a
 * transient error, when RetryCount is above zero, is retried through RetryOnTransientError with a
 * callback into the same method, and any other error is logged if tracking is on and then
 * rethrown.
 */
using System.Data;
using System.Data.Common;
using Z.BulkOperations;
using Z.BulkOperations.Internal;

/// <summary>A bulk executor for SQL Server.</summary>
internal class SqlServerBulkExecutor : BulkCopyProvider
{
    #region Override Methods

    /// <inheritdoc />
    public override void ExecuteBulkCopy(BulkContext context)
    {
        var connection = ConnectionFactory.UnwrapInnerConnectionOrInner(context.BulkOperation.Connection);
        // The transaction is unwrapped only when the context has one; otherwise null goes to
        // BulkCopyToServer.
        var transaction = context.Transaction != null ? ControlFlowHelper.UnwrapInnerTransactionOrInner(context.Transaction) : null;

        BulkCopyToServer(context, connection, transaction);
    }

    /// <inheritdoc />
    public override DataTable LoadDataTable(DbCommand command, BulkOperation bulkOperation, int retryCount = 0)
    {
        try
        {
            var result = new DataSet();

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutingCommand(command);
            }

            // The command's runtime type is matched by name against "SqlCommand", so the choice
            // depends on the concrete command object and not on its declared type.
            var isSqlCommand = command.GetType().IsOfTypeName("SqlCommand");
            if (isSqlCommand)
            {
                // A matching command gets the adapter from CreateSqlAdapter unwrapped. The using
                // declaration disposes it at the end of this block, before MergeResultTables runs.
                using var dataAdapter = AdapterFactory.CreateSqlAdapter(bulkOperation);
                dataAdapter.SelectCommand = command;
                dataAdapter.Fill(result);
            }
            else
            {
                // Any other command type gets the same adapter wrapped by
                // WrapWithHibernatingProfiler; both branches then fill the same DataSet.
                using var dataAdapter = AdapterFactory.WrapWithHibernatingProfiler(AdapterFactory.CreateSqlAdapter(bulkOperation));
                dataAdapter.SelectCommand = command;
                dataAdapter.Fill(result);
            }

            // retryCount is passed on, so merging happens with the same attempt count as the fill.
            var resultTable = MergeResultTables(result, command, bulkOperation, retryCount);

            return resultTable;
        }
        catch (DbException ex)
        {
            if (DbExceptionExtensions.IsTransient(ex) && bulkOperation.RetryCount > 0)
            {
                // RetryOnTransientError supplies the next count, and the lambda re-enters
                // LoadDataTable with it, reusing the same command.
                return SqlServerSchemaProvider.RetryOnTransientError<DataTable>(bulkOperation, retryCount, ex, nextRetryCount => LoadDataTable(command, bulkOperation, nextRetryCount));
            }

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogFailedCommand(ex);
            }

            throw;
        }
    }

    /// <inheritdoc />
    public override int ExecuteCountedCommand(DbCommand command, BulkOperation bulkOperation, int retryCount = 0)
    {
        try
        {
            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutingCommand(command);
            }

            // The affected-row count is both returned and logged as text.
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
                // Same retry scheme as LoadDataTable, re-entering ExecuteCountedCommand with the
                // supplied count.
                return SqlServerSchemaProvider.RetryOnTransientError<int>(bulkOperation, retryCount, ex, nextRetryCount => ExecuteCountedCommand(command, bulkOperation, nextRetryCount));
            }

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogFailedCommand(ex);
            }

            throw;
        }
    }

    /// <inheritdoc />
    public override void WriteToServer(BulkContext context)
    {
        var connection = ConnectionFactory.UnwrapInnerConnectionOrInner(context.BulkOperation.Connection);
        var transaction = context.Transaction != null ? ControlFlowHelper.UnwrapInnerTransactionOrInner(context.Transaction) : null;

        // WriteToServerCore gets the unwrapped connection and transaction along with a literal 0
        // as its last argument.
        WriteToServerCore(context, connection, transaction, 0);
    }
    #endregion
}
