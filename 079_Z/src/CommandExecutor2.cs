/*
 * Runs the database work of a bulk operation. Bulk copies and writes go to the base class on the
 * unwrapped connection and transaction, while LoadDataTable and ExecuteCountedCommand run commands
 * themselves. Both of those log the command when the operation tracks SQL time. On a transient
 * DbException with RetryCount above zero, they pass RetryOnTransientError a lambda that calls the
 * same method again with the next attempt number. Any other failure is logged and rethrown
 * unchanged.
 */
using System.Data;
using System.Data.Common;
using Z.BulkOperations;

internal class CommandExecutor2 : BulkCopyProvider
{
    public override void ExecuteBulkCopy(BulkContext bulkContext)
    {
        // The context's connection may be wrapped, so the inner DbConnection is taken before the
        // copy runs.
        DbConnection connection = ConnectionFactory.UnwrapWrappedConnection(bulkContext.DataContext.Connection);
        // A null current transaction stays null; otherwise its underlying DbTransaction is passed
        // so the copy runs inside it.
        DbTransaction transaction = bulkContext.CurrentTransaction == null ? null : ControlFlowHelper.GetUnderlyingTransaction(bulkContext.CurrentTransaction);
        this.BulkCopyToServer(bulkContext, connection, transaction);
    }

    public override DataTable LoadDataTable(DbCommand command, BulkOperation operation, int attempt = 0)
    {
        try
        {
            DataSet dataSet = new DataSet();

            if (operation.ShouldTrackSqlTime())
            {
                operation.LogExecutingCommand(command);
            }
            object profiler = null;
            if (command.Connection != null)
            {
                // Looks for a non-public instance field named _profiler on the connection's
                // runtime type; when there is none, profiler stays null and is still handed to
                // WrapWithProfiler.
                var fieldInfo = command.Connection.GetType().GetField("_profiler", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy);
                if (fieldInfo != null)
                {
                    profiler = fieldInfo.GetValue(command.Connection);
                }
            }

            using (var adapter = AdapterFactory.WrapWithProfiler(AdapterFactory.CreateSqlAdapter(operation), profiler))
            {
                adapter.SelectCommand = command;
                // Fill can add several tables to the DataSet; MergeResultTables turns them into
                // the one DataTable returned, and it also receives the attempt number.
                adapter.Fill(dataSet);
            }

            return this.MergeResultTables(dataSet, command, operation, attempt);
        }
        catch (DbException exception)
        {
            // The lambda gets the next attempt number, so nested retries keep counting; on this
            // path the failure is not logged here.
            if (DbExceptionExtensions.IsTransient(exception) && operation.RetryCount > 0)
                return SqlServerSchemaProvider.RetryOnTransientError<DataTable>(operation, attempt, exception, nextAttempt => LoadDataTable(command, operation, nextAttempt));
            if (operation.ShouldTrackSqlTime())
            {
                operation.LogFailedCommand(exception);
            }
            // A bare throw keeps the original stack trace.
            throw;
        }
    }

    public override int ExecuteCountedCommand(DbCommand command, BulkOperation operation, int attempt = 0)
    {
        try
        {
            if (operation.ShouldTrackSqlTime())
            {
                operation.LogExecutingCommand(command);
            }
            // The affected-row count from ExecuteNonQuery is both logged as text and returned.
            int result = command.ExecuteNonQuery();

            if (operation.ShouldTrackSqlTime())
            {
                operation.LogExecutedCommand(command, result.ToString());
            }
            return result;
        }
        catch (DbException exception)
        {
            if (DbExceptionExtensions.IsTransient(exception) && operation.RetryCount > 0)
                return SqlServerSchemaProvider.RetryOnTransientError<int>(operation, attempt, exception, nextAttempt => ExecuteCountedCommand(command, operation, nextAttempt));
            if (operation.ShouldTrackSqlTime())
            {
                operation.LogFailedCommand(exception);
            }
            throw;
        }
    }

    public override void WriteToServer(BulkContext bulkContext)
    {
        DbConnection connection = ConnectionFactory.UnwrapWrappedConnection(bulkContext.DataContext.Connection);
        DbTransaction transaction = bulkContext.CurrentTransaction == null ? null : ControlFlowHelper.GetUnderlyingTransaction(bulkContext.CurrentTransaction);
        // Unwraps the connection and transaction the same way as ExecuteBulkCopy, then passes 0 as
        // the final argument to WriteToServerCore.
        this.WriteToServerCore(bulkContext, connection, transaction, 0);
    }
}
