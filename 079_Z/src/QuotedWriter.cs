/*
 * Runs the per-batch steps of a bulk executor. For each delete, insert, merge and update, a shared
 * SQL builder writes the statement and binds its parameters, and the command then executes with
 * optional timing logs. When the operation's IsAuditDisabled flag is true, the Finish steps may
 * first swap in an audit SELECT to read the current rows, restore the original text, execute, and
 * append AuditEntry records; output columns are copied back from "@out_" parameters.
 * OnActionStarting snapshots the destination's distinct primary keys, and OnActionCompleted
 * bulk-deletes snapshot rows whose key is absent from the cached destination table.
 * PairRowsWithChanges and ApplyMergeResults read result tables tagged with $action and ZZZ_Index
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.Linq;
using Z.BulkOperations;

internal class QuotedWriter : BulkExecutor
{
    /// <summary>
    /// One builder instance serves every Prepare, Populate and SetAuditSelectCommand call made on
    /// this executor.
    /// </summary>
    private BulkSqlBuilder3 sqlBuilder = new BulkSqlBuilder3();

    public void AddParameterAudit(BulkOperation bulkOperation, DbCommand cmd)
    {
        if (bulkOperation.ActionType != default(BulkOperationActionType))
        {
            return;
        }

        var auditEntry = new AuditEntry();
        auditEntry.Values = new List<AuditEntryItem>();
        foreach (var item in bulkOperation.Context.AllColumns)
        {
            var pName = "@out_" + item.DataType;
            // The command must carry an "@out_" parameter for every column in AllColumns.
            var val = cmd.Parameters[pName].Value;
            auditEntry.Values.Add(new AuditEntryItem() { ColumnName = item.DefaultValue, NewValue = val });
        }

        bulkOperation.AuditBag.Add(auditEntry);
    }

    /// <summary>
    /// Pairs the old values captured before execution with the new values from the output
    /// parameters. Only the first row of dt is used. For an Update with an empty dt nothing is
    /// recorded; other action types with an empty dt still get an entry whose OldValue fields are
    /// null. dt itself must not be null, because Rows is read unconditionally.
    /// </summary>
    public void AddUpdateAudit(BulkOperation bulkOperation, DbCommand cmd, DataTable dt)
    {
        DataRow row = (dt.Rows.Count > 0) ? dt.Rows[0] : null;

        if (bulkOperation.ActionType == BulkOperationActionType.Update && row == null)
        {
            return;
        }

        var auditEntry = new AuditEntry();
        auditEntry.Values = new List<AuditEntryItem>();
        foreach (var item in bulkOperation.Context.AllColumns)
        {
            var pName = "@out_" + item.DataType;
            var newValue = cmd.Parameters[pName].Value;
            object oldValue = null;
            if (row != null)
            {
                // The captured row is addressed by DefaultValue while the parameter uses DataType,
                // so dt must expose a column named by each DefaultValue.
                oldValue = row[item.DefaultValue];
            }
            auditEntry.Values.Add(new AuditEntryItem() { ColumnName = item.DefaultValue, NewValue = newValue, OldValue = oldValue });
        }

        bulkOperation.AuditBag.Add(auditEntry);
    }

    /// <summary>
    /// Records the pre-delete values from the first row of dt as OldValue for each column. With no
    /// rows nothing is added, and only one entry is produced however many rows dt holds.
    /// </summary>
    public void AddDeleteAudit(BulkOperation config, DataTable dt)
    {
        DataRow row = (dt.Rows.Count > 0) ? dt.Rows[0] : null;

        if (row == null)
        {
            return;
        }

        var auditEntry = new AuditEntry();
        auditEntry.Values = new List<AuditEntryItem>();
        foreach (var item in config.Context.AllColumns)
        {
            var oldValue = row[item.DefaultValue];
            auditEntry.Values.Add(new AuditEntryItem() { ColumnName = item.DefaultValue, OldValue = oldValue });
        }

        config.AuditBag.Add(auditEntry);
    }

    /// <summary>
    /// Turns a change-tracking DataSet into audit entries. Table 0 holds one row per affected
    /// source row, with an $action column and suffixed old/new value columns. The optional table 1
    /// holds rows matched back to those source rows by ZZZ_Index.
    /// </summary>
    public void PairRowsWithChanges(BulkOperation bulkOperation, DataSet ds)
    {
        DataTable dt = ds.Tables[0];
        DataTable readDataTable = ds.Tables.Count > 1 ? ds.Tables[1] : null;

        var resultSets = new List<SourceDestinationDataRow<DataRow, DataRow>>();
        // Groups source rows by ZZZ_Index so that one destination row can be attached to every
        // source row sharing its index, while resultSets keeps table 0's order for output.
        // Example: source indexes 0, 0, 1 form two groups, and a destination row with index 0
        // becomes the Counterpart of the first two.
        var dictRowResultSet = new Dictionary<int, List<SourceDestinationDataRow<DataRow, DataRow>>>();
        foreach (DataRow readSource in dt.Rows)
        {
            // ZZZ_Index must be a non-null number; Convert.ToInt32 throws on DBNull.
            var index = Convert.ToInt32(readSource["ZZZ_Index"]);
            if (!dictRowResultSet.ContainsKey(index))
            {
                var resultSet = new SourceDestinationDataRow<DataRow, DataRow>(readSource);
                dictRowResultSet.Add(index, new List<SourceDestinationDataRow<DataRow, DataRow>> { resultSet });
                resultSets.Add(resultSet);
            }
            else
            {
                var rowResultSet = dictRowResultSet[index];
                var resultSet = new SourceDestinationDataRow<DataRow, DataRow>(readSource);
                resultSets.Add(resultSet);
                rowResultSet.Add(resultSet);
            }
        }

        if (readDataTable != null)
        {
            foreach (DataRow readDestination in readDataTable.Rows)
            {
                var index = Convert.ToInt32(readDestination["ZZZ_Index"]);
                // Destination rows whose index matches no source row are ignored; if two
                // destination rows share an index, the later one overwrites Counterpart.
                if (dictRowResultSet.ContainsKey(index))
                {
                    foreach (var resultSet in dictRowResultSet[index])
                    {
                        resultSet.Counterpart = readDestination;
                    }
                }
            }
        }

        foreach (var resultSet in resultSets)
        {
            var sourceDataRow = resultSet.Original;
            var destinationDataRow = resultSet.Counterpart;

            AuditEntry auditEntry = null;

            // INSERT reads new values from the source row's "_zzzinserted" columns over
            // AllColumns, whereas UPDATE and DELETE below iterate only Context.Columns.
            if (sourceDataRow["$action"].ToString() == "INSERT")
            {
                auditEntry = new AuditEntry()
                {
                    TableName = bulkOperation.Context.DestinationTableName,
                    Date = DateTime.Now,
                    Action = AuditActionType.Insert,
                    Values = new List<AuditEntryItem>()
                };

                foreach (var column in bulkOperation.Context.AllColumns)
                {
                    var newValue = sourceDataRow[column.DefaultValue + "_zzzinserted"];

                    auditEntry.Values.Add(new AuditEntryItem() { ColumnName = column.DefaultValue, NewValue = newValue });
                }
            }
            else if (sourceDataRow["$action"].ToString() == "UPDATE")
            {
                auditEntry = new AuditEntry()
                {
                    TableName = bulkOperation.Context.DestinationTableName,
                    Date = DateTime.Now,
                    Action = AuditActionType.Update,
                    Values = new List<AuditEntryItem>()
                };

                foreach (var column in bulkOperation.Context.Columns)
                {
                    var oldValue = sourceDataRow[column.DefaultValue + "_zzzdeleted"];
                    // For UPDATE the new value comes from the matched destination row, so each
                    // UPDATE source row needs a Counterpart from table 1.
                    var newValue = destinationDataRow[column.DefaultValue + "_zzzinserted"];

                    auditEntry.Values.Add(new AuditEntryItem() { ColumnName = column.DefaultValue, OldValue = oldValue, NewValue = newValue });
                }
            }
            else if (sourceDataRow["$action"].ToString() == "DELETE")
            {
                auditEntry = new AuditEntry()
                {
                    TableName = bulkOperation.Context.DestinationTableName,
                    Date = DateTime.Now,
                    Action = AuditActionType.Delete,
                    Values = new List<AuditEntryItem>()
                };

                foreach (var column in bulkOperation.Context.Columns)
                {
                    var oldValue = sourceDataRow[column.DefaultValue + "_zzzdeleted"];

                    auditEntry.Values.Add(new AuditEntryItem() { ColumnName = column.DefaultValue, OldValue = oldValue });
                }
            }

            bulkOperation.AuditBag.Add(auditEntry);
        }
    }

    /// <summary>
    /// Returns an ExistingConnectionInit built from the context's BulkOperation as the connection
    /// holder for this run.
    /// </summary>
    public override ConnectionHolder CreateConnectionScope(BulkContext config)
    {
        return new ExistingConnectionInit(config.BulkOperation);
    }

    /// <summary>
    /// Fills a DataSet from cmd, then appends to table 0 one extra row built from the command's
    /// output parameters. Table 0 must therefore exist after Fill.
    /// </summary>
    public DataSet ExecuteQueryToDataSet(DbCommand cmd, BulkOperation bulkOperation)
    {
        DataRow r = null;

        DataSet ds = new DataSet();
        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(cmd);

        using (DbDataAdapter da = AdapterFactory.CreateFirebirdAdapter())
        {
            da.SelectCommand = cmd;
            da.Fill(ds);
        }

        // ExecuteNonQuery runs the command again after Fill, and the parameter values copied below
        // are read after this call.
        cmd.ExecuteNonQuery();
        //create the row that receives the output params
        r = ds.Tables[0].NewRow();
        ds.Tables[0].Rows.Add(r);
        //get output parameters
        foreach (DbParameter p in cmd.Parameters)
        {
            // Only names starting with "out_" and no leading "@" match. The prefix and any double
            // quotes are stripped to get the column name, so out_"Id" fills column Id, which must
            // already exist in table 0 or the DataRow indexer throws.
            if (p.ParameterName.StartsWith("out_"))
            {
                //remove out_ and remove " if needed
                var columnFix = p.ParameterName.Substring(4).Replace("\"", "");
                //add to result set
                r[columnFix] = p.Value;
            }
        }

        // The completion log reports the number of tables filled, not rows.
        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(cmd, ds.Tables.Count + " tables");
        return ds;
    }

    /// <summary>
    /// Loads cmd's result into a new DataTable through an adapter from AdapterFactory. The call is
    /// wrapped in before and after log entries only when ShouldTrackSqlTime is true, and the
    /// completion entry reports the row count.
    /// </summary>
    public DataTable ExecuteQueryToDataTable(DbCommand cmd, BulkOperation bulkOperation)
    {
        DataTable dt = new DataTable();

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(cmd);

        using (DbDataAdapter da = AdapterFactory.CreateFirebirdAdapter())
        {
            da.SelectCommand = cmd;
            da.Fill(dt);
        }

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(cmd, dt.Rows.Count + " rows");
        return dt;
    }

    /// <summary>
    /// Executes cmd once and returns the provider's affected-row count, which is also the text
    /// passed to the completion log.
    /// </summary>
    public int ExecuteNonQueryWithLog(DbCommand cmd, BulkOperation bulkOperation)
    {
        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(cmd);

        int effectedRows = cmd.ExecuteNonQuery();

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(cmd, effectedRows.ToString());

        return effectedRows;
    }

    internal void ApplyOutputValues(BulkContext config, DbCommand cmd)
    {
        var columns = config.BulkOperation.Context.OutputColumns;
        for (int i = 0; i < columns.Count; i++)
        {
            var item = columns[i];
            var pName = "@out_" + item.DataType;
            var val = cmd.Parameters[pName].Value;
            config.PropertyValues.SetValue(config.StartIndex, item.Metadata, val);
        }
    }

    /// <summary>
    /// Writes returned output values back to entities from a result table whose rows carry $action,
    /// ZZZ_Index and "_zzzinserted" columns.
    /// </summary>
    internal void ApplyMergeResults(BulkContext config, DataSet ds)
    {
        // With exactly two tables the second is used; with one, or three or more, the first.
        DataTable dt = ds.Tables.Count == 2 ? ds.Tables[1] : ds.Tables[0];

        // A table named after the Merge action type switches to index matching. UPDATE rows name
        // their entity through ZZZ_Index, and INSERT rows fill the indexes left over, in ascending
        // order.
        if (dt.TableName == BulkOperationActionType.Merge.ToString())
        {
            var remainingIndexes = new HashSet<int>();
            for (int index = config.StartIndex; index <= config.EndIndex; index++)
            {
                remainingIndexes.Add(index);
            }

            var insertedRows = new List<DataRow>();
            foreach (DataRow row in dt.Rows)
            {
                if (row["$action"].ToString() == "INSERT")
                {
                    insertedRows.Add(row);
                }
                else if (row["$action"].ToString() == "UPDATE")
                {
                    var bulkOperation = config.BulkOperation;
                    var index = Convert.ToInt32(row["ZZZ_Index"]);
                    remainingIndexes.Remove(index);
                    foreach (var column in bulkOperation.Context.OutputColumns)
                    {
                        var value = row[column.DefaultValue + "_zzzinserted"];
                        config.PropertyValues.SetValue(index, column.Metadata, value);
                    }
                }
            }

            // Example: StartIndex 0 and EndIndex 3 with an UPDATE for index 1 leave 0, 2 and 3, so
            // two INSERT rows go to 0 and 2. There must be no more INSERT rows than remaining
            // indexes, or orderedIndexes[i] throws.
            var orderedIndexes = remainingIndexes.ToList().OrderBy(x => x).ToList();
            for (int i = 0; i < insertedRows.Count; i++)
            {
                var row = insertedRows[i];
                var index = orderedIndexes[i];
                foreach (var column in config.BulkOperation.Context.OutputColumns)
                {
                    var value = row[column.DefaultValue + "_zzzinserted"];
                    config.PropertyValues.SetValue(index, column.Metadata, value);
                }
            }

            return;
        }

        // Otherwise INSERT rows map by position, with index = StartIndex + row position counting
        // every row, UPDATE rows included. For example, StartIndex 10 with rows UPDATE, INSERT
        // sends the INSERT to 11. UPDATE rows still use ZZZ_Index.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            var row = dt.Rows[i];
            if (row["$action"].ToString() == "INSERT")
            {
                var bulkOperation = config.BulkOperation;
                var index = config.StartIndex + i;
                foreach (var column in bulkOperation.Context.OutputColumns)
                {
                    var value = row[column.DefaultValue + "_zzzinserted"];
                    config.PropertyValues.SetValue(index, column.Metadata, value);
                }
            }
            else if (row["$action"].ToString() == "UPDATE")
            {
                var bulkOperation = config.BulkOperation;
                var index = Convert.ToInt32(row["ZZZ_Index"]);
                foreach (var column in bulkOperation.Context.OutputColumns)
                {
                    var value = row[column.DefaultValue + "_zzzinserted"];
                    config.PropertyValues.SetValue(index, column.Metadata, value);
                }
            }
        }
    }

    /// <summary>
    /// Delete pipeline: the builder writes the statement here, PopulateDelete binds values through
    /// BindInsertParameters, and FinishDelete executes.
    /// </summary>
    public override void PrepareDelete(BulkContext config, DbCommand cmd)
    {
        sqlBuilder.BuildDeleteCommand(config, cmd);
    }

    public override void PopulateDelete(BulkContext config, DbCommand cmd)
    {
        sqlBuilder.BindInsertParameters(config, cmd);
    }

    /// <summary>
    /// When IsAuditDisabled is true, the rows about to be deleted are read first through the
    /// builder's audit SELECT, since they no longer exist after the delete runs. When only the
    /// output-column condition holds, the command simply executes.
    /// </summary>
    public override void FinishDelete(BulkContext config, DbCommand cmd)
    {
        if (config.BulkOperation.IsAuditDisabled || (config.BulkOperation.Context.OutputColumns.Count > 0 && config.BulkOperation.ActionType != BulkOperationActionType.Delete))
        {
            DataTable readDataTable = null;
            if (config.BulkOperation.IsAuditDisabled)
            {
                string sqlMergeQuery = cmd.CommandText;
                sqlBuilder.SetAuditSelectCommand(config, cmd);
                readDataTable = ExecuteQueryToDataTable(cmd, config.BulkOperation);
                // Restoring the saved text makes the next call run the delete rather than the
                // audit SELECT.
                cmd.CommandText = sqlMergeQuery;
            }

            ExecuteNonQueryWithLog(cmd, config.BulkOperation);

            if (config.BulkOperation.IsAuditDisabled)
                AddDeleteAudit(config.BulkOperation, readDataTable);
        }
        else
            ExecuteNonQueryWithLog(cmd, config.BulkOperation);
    }

    /// <summary>
    /// Insert pipeline: BuildInsertCommand writes the statement, PopulateInsert binds through
    /// BindUpdateParameters, and FinishInsert runs it.
    /// </summary>
    public override void PrepareInsert(BulkContext config, DbCommand cmd)
    {
        sqlBuilder.BuildInsertCommand(config, cmd);
    }

    public override void PopulateInsert(BulkContext config, DbCommand cmd)
    {
        sqlBuilder.BindUpdateParameters(config, cmd);
    }

    /// <summary>
    /// Inserts need no prior SELECT. After execution, the output parameters hold the stored values,
    /// which feed both the audit entry (when IsAuditDisabled is true) and ApplyOutputValues. Both
    /// readers depend on ExecuteNonQueryWithLog having run first.
    /// </summary>
    public override void FinishInsert(BulkContext config, DbCommand cmd)
    {
        if (config.BulkOperation.IsAuditDisabled || (config.BulkOperation.Context.OutputColumns.Count > 0 && config.BulkOperation.ActionType != BulkOperationActionType.Delete))
        {
            ExecuteNonQueryWithLog(cmd, config.BulkOperation);

            if (config.BulkOperation.IsAuditDisabled)
                AddParameterAudit(config.BulkOperation, cmd);
            if (config.BulkOperation.Context.OutputColumns.Count > 0 && config.BulkOperation.ActionType != BulkOperationActionType.Delete)
                ApplyOutputValues(config, cmd);
        }
        else
            ExecuteNonQueryWithLog(cmd, config.BulkOperation);
    }

    /// <summary>
    /// Merge pipeline: BuildMergeCommand writes the statement and PopulateMerge binds through
    /// BindDeleteParameters.
    /// </summary>
    public override void PrepareMerge(BulkContext config, DbCommand cmd)
    {
        sqlBuilder.BuildMergeCommand(config, cmd);
    }

    public override void PopulateMerge(BulkContext config, DbCommand cmd)
    {
        sqlBuilder.BindDeleteParameters(config, cmd);
    }

    public override void FinishMerge(BulkContext config, DbCommand cmd)
    {
        // For Synchronize, an EndIndex of -1 or below means the batch range ends before index 0,
        // so nothing is executed.
        if (config.BulkOperation.ActionType == BulkOperationActionType.Synchronize && config.EndIndex <= -1)
        {
            return;
        }

        // Same order as FinishUpdate: read the current rows with the audit SELECT, restore the
        // merge text, execute, then record old/new pairs and copy the output values.
        if (config.BulkOperation.IsAuditDisabled || (config.BulkOperation.Context.OutputColumns.Count > 0 && config.BulkOperation.ActionType != BulkOperationActionType.Delete))
        {
            DataTable readDataTable = null;
            if (config.BulkOperation.IsAuditDisabled)
            {
                string sqlMergeQuery = cmd.CommandText;
                sqlBuilder.SetAuditSelectCommand(config, cmd);
                readDataTable = ExecuteQueryToDataTable(cmd, config.BulkOperation);
                cmd.CommandText = sqlMergeQuery;
            }

            ExecuteNonQueryWithLog(cmd, config.BulkOperation);

            if (config.BulkOperation.IsAuditDisabled)
                AddUpdateAudit(config.BulkOperation, cmd, readDataTable);
            if (config.BulkOperation.Context.OutputColumns.Count > 0 && config.BulkOperation.ActionType != BulkOperationActionType.Delete)
                ApplyOutputValues(config, cmd);
        }
        else
            ExecuteNonQueryWithLog(cmd, config.BulkOperation);
    }

    /// <summary>
    /// Before the action runs, snapshots the distinct primary-key values already in the destination
    /// table into DataTableExecuteResult. It also sets DataTableCacheDestination to an empty table
    /// with one column per primary key, named by DataType, which OnActionCompleted later reads
    /// back.
    /// </summary>
    public override void OnActionStarting(BulkContext config)
    {
        DbCommand _getSourceCmd = null;
        DataTable dtReader = null;
        var dt = new DataTable();
        config.DataTableCacheDestination = dt;

        foreach (var column in config.BulkOperation.Context.PrimaryKeyColumns)
        {
            dt.Columns.Add(column.DataType);
        }

        // Placeholders are filled by plain text replacement; keys Id and Code on table T give
        // SELECT DISTINCT Id, Code FROM T. Names are inserted exactly as given, with no quoting
        // added here.
        string sql = "SELECT DISTINCT @(Model.PrimaryKeys) FROM @(Model.DestinationTable)";
        var primaryKeys = string.Join(", ", config.BulkOperation.Context.PrimaryKeyColumns.Select(x => x.DataType));

        sql = sql.Replace("@(Model.PrimaryKeys)", primaryKeys).Replace("@(Model.DestinationTable)", config.BulkOperation.Context.DestinationTableName);

        _getSourceCmd = config.Connection.Connection.CreateCommand();
        // The snapshot query joins the current transaction and uses the operation's configured
        // timeout.
        _getSourceCmd.Transaction = config.Transaction;
        _getSourceCmd.CommandText = sql;
        _getSourceCmd.CommandTimeout = config.BulkOperation.Context.Timeout;

        dtReader = ExecuteQueryToDataTable(_getSourceCmd, config.BulkOperation);

        config.DataTableExecuteResult = dtReader;
    }

    /// <summary>
    /// Deletes from the destination every row found by the starting snapshot whose key is not
    /// present in DataTableCacheDestination, using a second BulkOperation on the same connection.
    /// </summary>
    public override void OnActionCompleted(BulkContext config)
    {
        DataTable fullDt = (DataTable)config.DataTableCacheDestination;
        DataTable dtReader = (DataTable)config.DataTableExecuteResult;
        Dictionary<string, DataRow> newEntryRows = new Dictionary<string, DataRow>();

        foreach (DataRow row in dtReader.Rows)
        {
            // Keys join each column's text with "|" and treat DBNull as empty, so Id 5 with Code
            // null gives "5|". A single-column null key gives "" and is skipped, and
            // Dictionary.Add throws if two snapshot rows build the same key.
            var readKey = "";
            foreach (DataColumn col in dtReader.Columns)
            {
                var value = row[col] != DBNull.Value ? row[col].ToString() : "";
                readKey = readKey.Length == 0 ? value : readKey + "|" + value;
            }
            if (!string.IsNullOrEmpty(readKey))
            {
                newEntryRows.Add(readKey, row);
            }
        }

        foreach (DataRow row in fullDt.Rows)
        {
            var fullKey = "";
            foreach (DataColumn col in fullDt.Columns)
            {
                var value = row[col] != DBNull.Value ? row[col].ToString() : "";
                fullKey = fullKey.Length == 0 ? value : fullKey + "|" + value;
            }
            // Removing the keys that fullDt also holds leaves only snapshot rows absent from it;
            // keys missing from the dictionary are ignored by Remove.
            if (!string.IsNullOrEmpty(fullKey))
            {
                newEntryRows.Remove(fullKey);
            }
        }

        // The delete operation reuses the table name, batch size, connection and the operation's
        // transaction, with one mapping per snapshot column.
        var auditBulkOperation = new BulkOperation();
        auditBulkOperation.DataSource = newEntryRows
            .Select(x => x.Value)
            .ToList();

        auditBulkOperation.DestinationTableName = config.BulkOperation.Context.DestinationTableName;
        auditBulkOperation.BatchSize = config.BulkOperation.BatchSize;
        auditBulkOperation.Connection = config.Connection.Connection;
        auditBulkOperation.Transaction = config.BulkOperation.Transaction;

        foreach (DataColumn column in dtReader.Columns)
        {
            auditBulkOperation.ColumnMappings.Add(column.ColumnName, true);
        }

        // Runs the delete of the remaining snapshot rows now, after the main action has completed.
        auditBulkOperation.BulkDelete();
    }

    /// <summary>
    /// Update pipeline: BuildUpdateCommand writes the statement and PopulateUpdate binds through
    /// BindMergeParameters.
    /// </summary>
    public override void PrepareUpdate(BulkContext config, DbCommand cmd)
    {
        sqlBuilder.BuildUpdateCommand(config, cmd);
    }

    public override void PopulateUpdate(BulkContext config, DbCommand cmd)
    {
        sqlBuilder.BindMergeParameters(config, cmd);
    }

    /// <summary>
    /// When IsAuditDisabled is true, the current rows are read before the update so that
    /// AddUpdateAudit can pair them with the output-parameter values afterwards. CommandText must
    /// be swapped back first, or ExecuteNonQueryWithLog would rerun the SELECT.
    /// </summary>
    public override void FinishUpdate(BulkContext config, DbCommand cmd)
    {
        if (config.BulkOperation.IsAuditDisabled || (config.BulkOperation.Context.OutputColumns.Count > 0 && config.BulkOperation.ActionType != BulkOperationActionType.Delete))
        {
            DataTable readDataTable = null;
            if (config.BulkOperation.IsAuditDisabled)
            {
                string sqlMergeQuery = cmd.CommandText;
                sqlBuilder.SetAuditSelectCommand(config, cmd);
                readDataTable = ExecuteQueryToDataTable(cmd, config.BulkOperation);
                cmd.CommandText = sqlMergeQuery;
            }

            ExecuteNonQueryWithLog(cmd, config.BulkOperation);

            if (config.BulkOperation.IsAuditDisabled)
                AddUpdateAudit(config.BulkOperation, cmd, readDataTable);
            if (config.BulkOperation.Context.OutputColumns.Count > 0 && config.BulkOperation.ActionType != BulkOperationActionType.Delete)
                ApplyOutputValues(config, cmd);
        }
        else
            ExecuteNonQueryWithLog(cmd, config.BulkOperation);
    }

    /// <summary>
    /// Pairs one source row with the destination row matched to it. Counterpart keeps its default
    /// (null for DataRow) until PairRowsWithChanges finds a match.
    /// </summary>
    public class SourceDestinationDataRow<TOriginal, TCounterpart>
    {
        public TOriginal Original;
        public TCounterpart Counterpart;

        public SourceDestinationDataRow()
        {
        }

        public SourceDestinationDataRow(TOriginal original)
        {
            Original = original;
        }

        public SourceDestinationDataRow(TOriginal original, TCounterpart counterpart)
        {
            Original = original;
            Counterpart = counterpart;
        }
    }
}
