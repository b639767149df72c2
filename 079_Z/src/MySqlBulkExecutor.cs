/*
 * Runs commands for a BulkSqlProvider in one of three ways: it fills a DataSet or a DataTable from
 * a data reader through MySqlDataAdapter.Fill, or it calls ExecuteNonQuery. When
 * ShouldTrackSqlTime is true, each method logs before and after execution. No method here catches
 * exceptions, so a failing command propagates with no retry and no failure log.
 */
using System.Data;
using System.Data.Common;
using Z.BulkOperations;

internal class MySqlBulkExecutor : BulkSqlProvider
{
    public override DataSet ExecuteDataSet(DbCommand command, BulkOperation bulkOperation)
    {
        var result = new DataSet();

        if (bulkOperation.ShouldTrackSqlTime())
        {
            bulkOperation.LogExecutingCommand(command);
        }

        // The using block disposes the reader before the completion log is written.
        using (var dataReader = command.ExecuteReader())
        {
            MySqlDataAdapter.Fill(dataReader, result);
        }

        if (bulkOperation.ShouldTrackSqlTime())
        {
            // Logs the number of tables as the summary, for example "2 tables".
            bulkOperation.LogExecutedCommand(command, result.Tables.Count + " tables");
        }

        return result;
    }

    public override DataTable ExecuteDataTable(DbCommand command, BulkOperation bulkOperation)
    {
        var result = new DataTable();

        if (bulkOperation.ShouldTrackSqlTime())
        {
            bulkOperation.LogExecutingCommand(command);
        }

        using (var dataReader = command.ExecuteReader())
        {
            MySqlDataAdapter.Fill(dataReader, result);
        }

        if (bulkOperation.ShouldTrackSqlTime())
        {
            // For a single table the summary is the row count, for example "150 rows".
            bulkOperation.LogExecutedCommand(command, result.Rows.Count + " rows");
        }

        return result;
    }

    public override int ExecuteCommand(DbCommand command, BulkOperation bulkOperation)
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
}
