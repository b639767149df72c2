/*
 * Runs the SQL commands of a bulk operation and, when the operation reports that SQL time should
 * be tracked, logs each command before and after it runs. The three run methods follow one
 * pattern: log the command as executing, run it, then log it as executed with a short summary of
 * the result. The constructor sets DefaultBulkExecutor as the statement builder, and
 * CreateConnectionScope gives each context an AlternateConnectionInitializer built from its
 * operation.
 */
using System.Data;
using System.Data.Common;

using Z.BulkOperations;

internal class SqlBulkExecutor : BulkOperationExecutor
{
    public SqlBulkExecutor()
    {
        this.Statements = new DefaultBulkExecutor();
    }

    /// <inheritdoc/>
    public override ConnectionHolder CreateConnectionScope(BulkContext context)
    {
        return new AlternateConnectionInitializer(context.Operation);
    }

    /// <inheritdoc/>
    public override DataSet FillDataSet(DbCommand command, BulkOperation bulkOperation)
    {
        var result = new DataSet();
        // ShouldTrackSqlTime is called again after execution, so each log call depends on its own
        // check.
        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(command);

        // If running the command or reading it throws, the exception escapes before the executed
        // log, so only the executing entry is written.
        using (var dr = command.ExecuteReader())
        {
            DataSetLoader.ReadAllResults(dr, result);
        }

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(command, result.Tables.Count + " tables");

        return result;
    }

    /// <inheritdoc/>
    public override DataTable FillDataTable(DbCommand command, BulkOperation bulkOperation, int rowAffected = 0)
    {
        var result = new DataTable();
        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(command);

        using (var dr = command.ExecuteReader())
        {
            DataSetLoader.ReadResultSet(dr, result);
        }

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(command, result.Rows.Count + " rows");

        return result;
    }

    /// <inheritdoc/>
    public override int ExecuteNonQueryCommand(DbCommand command, BulkOperation bulkOperation, int rowAffected = 0)
    {
        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(command);

        // The executed log shows the affected-row count as text, e.g. "5".
        int result = command.ExecuteNonQuery();

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(command, result.ToString());

        return result;
    }
}
