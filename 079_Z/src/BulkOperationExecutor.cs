/*
 * Runs SQLite bulk insert, update, merge and delete actions for the BulkExecutor pipeline. SQL
 * text and parameter binding are handed to a shared SqliteBulkCommandBuilder. Each command is then
 * run either as a non-query or through a data adapter when its result rows are needed. Returned
 * rows become row counts and audit entries, and their output column values are copied back into
 * the entity collection by row index. OnActionStarting and OnActionCompleted share state through
 * the BulkContext: the first snapshots destination rows and creates empty input and key tables,
 * and the second compares them and bulk-deletes destination rows that have no matching input row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using Z.BulkOperations;

internal class BulkOperationExecutor : BulkExecutor
{
    /// <summary>
    /// One builder serves every action: the Prepare methods have it write SQL text onto the
    /// DbCommand passed in, and the Populate methods have it bind that action's values onto that
    /// DbCommand.
    /// </summary>
    internal SqliteBulkCommandBuilder Statements = new SqliteBulkCommandBuilder();

    public override void OnActionStarting(BulkContext context)
    {
        DataTable inputTable;
        DbCommand dbCommand;
        DataTable outputTable;
        // hasKeys controls three things: whether key columns are added to the SELECT under
        // aliases, whether a key table is created, and whether OnActionCompleted narrows the
        // delete by key.
        var hasKeys = context.BulkOperation.Context.KeyColumns.Count > 0;

        // The input table has one column per select column, named by that column's DataType value,
        // and no rows. OnActionCompleted casts DataSource back to a DataTable, so it must still
        // hold a DataTable by then.
        context.DataSource = inputTable = new DataTable();

        foreach (var column in context.BulkOperation.Context.SelectColumns)
        {
            inputTable.Columns.Add(column.DataType);
        }

        if (hasKeys)
        {
            var keyTable = new DataTable();

            foreach (var column in context.BulkOperation.Context.KeyColumns)
            {
                // Key table columns use the same prefixed names as the SELECT aliases, in
                // KeyColumns order. OnActionCompleted depends on that order to compare joined key
                // strings.
                keyTable.Columns.Add(SubsetBulkOperationBase.SubsetPrefix + column.DefaultValue);
            }

            context.OutputIdentity = keyTable;
        }

        var sqlTemplate = "SELECT DISTINCT @(Model.PrimaryKeys) FROM @(Model.DestinationTable) DestinationTable @(Model.DestinationTableFilterFormula)";
        // For example, select columns with DataType "Name" and "Age" and one key column with
        // DataType "Id" and DefaultValue "Id" give "Name, Age, Id AS " plus the prefix plus "Id".
        var colString1 = string.Join(", ", context.BulkOperation.Context.SelectColumns.Select(x => x.DataType))
                         + (hasKeys ? ", " + string.Join(", ", context.BulkOperation.Context.KeyColumns.Select(x => x.DataType + " AS " + SubsetBulkOperationBase.SubsetPrefix + x.DefaultValue)) : "");
        // A null or empty filter formula leaves the placeholder replaced by nothing, so the query
        // reads the whole destination table.
        var filterFormula = string.IsNullOrEmpty(context.BulkOperation.SynchronizeDeleteDestinationTableFilterFormula) ? "" : "WHERE " + context.BulkOperation.SynchronizeDeleteDestinationTableFilterFormula;

        sqlTemplate = sqlTemplate.Replace("@(Model.PrimaryKeys)", colString1)
                                 .Replace("@(Model.DestinationTable)", context.BulkOperation.Context.DestinationTableName)
                                 .Replace("@(Model.DestinationTableFilterFormula)", filterFormula);

        // The query runs on the operation's connection, under its transaction and with its
        // timeout, so it sees uncommitted changes made earlier in that transaction.
        dbCommand = context.ConnectionHolder.Connection.CreateCommand();
        dbCommand.CommandTimeout = context.BulkOperation.Context.CommandTimeout;
        dbCommand.Transaction = context.BulkOperationTransaction;
        dbCommand.CommandText = sqlTemplate;
        // The destination snapshot is stored in DataDestination; OnActionCompleted reads both its
        // rows and its column order.
        outputTable = FillDataTable(dbCommand, context.BulkOperation, 0);
        context.DataDestination = outputTable;
    }

    public override void OnActionCompleted(BulkContext context)
    {
        var inputTable = (DataTable)context.DataSource;
        DataTable keyTable = null;
        var hasKeys = context.BulkOperation.Context.KeyColumns.Count > 0;
        var outputTable = (DataTable)context.DataDestination;

        if (hasKeys)
            keyTable = (DataTable)context.OutputIdentity;

        // Maps each destination row's joined non-key values to the row, so input rows can be
        // matched by the same string.
        var dataList = new Dictionary<string, DataRow>();
        if (outputTable.Rows.Count > 0)
        {
            foreach (DataRow drow in outputTable.Rows)
            {
                var keys = new List<string>();
                foreach (DataColumn col in outputTable.Columns)
                {
                    // Alias columns are matched by name, ignoring case, and skipped. The joined
                    // string then holds only non-key values, in the same column order as the input
                    // table. For example, Name "Ann" and Age 30 give "Ann;zzz;30", and DBNull
                    // becomes "".
                    if (hasKeys && context.BulkOperation.Context.KeyColumns.Select(x => SubsetBulkOperationBase.SubsetPrefix + x.DefaultValue).Contains(col.ColumnName, StringComparer.OrdinalIgnoreCase)) continue;
                    keys.Add(drow[col] != DBNull.Value ? drow[col].ToString() : "");
                }
                // Rows whose values are all null or empty are never considered for deletion.
                // Dictionary.Add throws if two destination rows produce the same joined string.
                if (!string.IsNullOrEmpty(string.Join("", keys))) dataList.Add(string.Join(";zzz;", keys), drow);
            }

            // Every input row with a matching string removes that destination row. Strings with no
            // match are ignored, because Dictionary.Remove just returns false.
            foreach (DataRow drow in inputTable.Rows)
            {
                var keys = new List<string>();
                foreach (DataColumn col in inputTable.Columns)
                {
                    keys.Add(drow[col] != DBNull.Value ? drow[col].ToString() : "");
                }
                if (!string.IsNullOrEmpty(string.Join("", keys)))
                {
                    dataList.Remove(string.Join(";zzz;", keys));
                }
            }
        }

        // What remains are destination rows with no equal input row. These are the deletion
        // candidates.
        var list = dataList.Select(i => i.Value).ToList();

        if (hasKeys)
        {
            // Groups destination rows by their joined key alias values, because several snapshot
            // rows can share one key.
            var dictionary = new Dictionary<string, List<DataRow>>();
            var dictionaryValues = new HashSet<string>();
            if (outputTable.Rows.Count > 0)
            {
                foreach (DataRow drow in outputTable.Rows)
                {
                    var keys = new List<string>();
                    foreach (DataColumn col in outputTable.Columns)
                    {
                        // Key values are taken in outputTable column order, which follows the
                        // KeyColumns order of the SELECT aliases. keyTable columns use the same
                        // order, so equal keys give equal strings.
                        if (context.BulkOperation.Context.KeyColumns.Select(x => SubsetBulkOperationBase.SubsetPrefix + x.DefaultValue).Contains(col.ColumnName, StringComparer.OrdinalIgnoreCase)) keys.Add(drow[col] != DBNull.Value ? drow[col].ToString() : "");
                    }
                    List<DataRow> dlists = null;
                    var joinedKey = string.Join(";zzz;", keys);
                    if (dictionary.TryGetValue(joinedKey, out dlists))
                    {
                        dlists.Add(drow);
                    }
                    else
                    {
                        dictionary.Add(joinedKey, new List<DataRow> {drow});
                    }
                }
            }

            // Collects the joined key strings of the rows held in the key table at completion
            // time.
            if (keyTable.Rows.Count > 0)
            {
                foreach (DataRow drow in keyTable.Rows)
                {
                    var keys = new List<string>();
                    foreach (DataColumn col in keyTable.Columns)
                    {
                        keys.Add(drow[col] != DBNull.Value ? drow[col].ToString() : "");
                    }

                    var joinedKey = string.Join(";zzz;", keys);
                    if (!dictionaryValues.Contains(joinedKey)) dictionaryValues.Add(joinedKey);
                }
            }

            // A key group whose string is not in the key table has all its rows removed from the
            // candidates. With keys, only rows whose key appears in OutputIdentity are deleted. An
            // empty key table means nothing is deleted.
            foreach (var item in dictionary)
            {
                if (!dictionaryValues.Contains(item.Key))
                {
                    foreach (var drow in item.Value)
                    {
                        list.Remove(drow);
                    }
                }
            }
        }

        // A nested BulkOperation performs the delete on the same connection and transaction, with
        // the caller's batch size.
        var bulkOperation = new BulkOperation();
        bulkOperation.DestinationTableName = context.BulkOperation.Context.DestinationTableName;
        bulkOperation.Connection = context.ConnectionHolder.Connection;
        bulkOperation.DataSource = list;
        bulkOperation.BatchSize = context.BulkOperation.BatchSize;
        bulkOperation.Transaction = context.BulkOperationTransaction;

        // Only non-key destination columns are mapped, each added with true.
        foreach (DataColumn col in outputTable.Columns)
        {
            if (hasKeys && context.BulkOperation.Context.KeyColumns.Select(x => SubsetBulkOperationBase.SubsetPrefix + x.DefaultValue).Contains(col.ColumnName, StringComparer.OrdinalIgnoreCase)) continue;
            bulkOperation.ColumnMappings.Add(col.ColumnName, true);
        }

        // This runs even when the candidate list is empty.
        bulkOperation.BulkDelete();
    }

    public void OnBeforeBulkOperation(BulkOperation bulkOperation)
    {
    }

    public void PauseBeforeOperation(BulkContext context, BulkOperation bulkOperation)
    {
        // Blocks the calling thread for the configured batch delay before the next operation.
        Thread.Sleep(bulkOperation.BatchDelayIntervalValue);
    }

    /// <summary>
    /// Reads the first row of each result table. INSERT and DELETE expect one table per entity.
    /// UPDATE and MERGE expect pairs, with the deleted-row table first and the inserted-row table
    /// second. Result columns carry each column's DefaultValue plus a suffix.
    /// </summary>
    public void AddAuditEntries(BulkOperation bulkOperation, DataSet ds, string action)
    {
        if (action == "INSERT")
        {
            for (var i = 0; i < ds.Tables.Count; i++)
            {
                // The affected-row counters rise once per table, even when that table came back
                // empty.
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Executing, 1);
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Inserting, 1);

                var rowInsert = ds.Tables[i].Rows.Count > 0 ? ds.Tables[i].Rows[0] : null;

                if (rowInsert != null)
                {
                    var auditEntry = new AuditEntry
                    {
                        TableName = bulkOperation.Context.DestinationTableName,
                        Date = DateTime.Now,
                        Action = AuditActionType.Insert,
                        Values = new List<AuditEntryItem>()
                    };

                    foreach (var column in bulkOperation.Context.Columns)
                    {
                        // Reads the column's DefaultValue with the inserted suffix; a missing
                        // column makes the DataRow indexer throw.
                        var valueNew = rowInsert[column.DefaultValue + "_zzzinserted"];

                        auditEntry.Values.Add(new AuditEntryItem { ColumnName = column.DefaultValue, NewValue = valueNew });
                    }

                    if (bulkOperation.IsAuditDisabled)
                        bulkOperation.AuditBag.Add(auditEntry);
                }
            }
        }
        else if (action == "UPDATE")
        {
            // Walks table pairs. For example, 6 tables give pairs (0,1), (2,3) and (4,5). With an
            // odd count, the last table is not read.
            for (var i = 0; i < ds.Tables.Count / 2; i++)
            {
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Executing, 1);
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Updating, 1);

                var rowDelete = ds.Tables[i * 2].Rows.Count > 0 ? ds.Tables[i * 2].Rows[0] : null;
                var rowInsert = ds.Tables[i * 2 + 1].Rows.Count > 0 ? ds.Tables[i * 2 + 1].Rows[0] : null;

                // An entry is built only when both the old and the new row exist, though the
                // counters above have already been raised.
                if (rowDelete != null)
                {
                    if (rowInsert != null)
                    {
                        var auditEntry = new AuditEntry
                        {
                            TableName = bulkOperation.Context.DestinationTableName,
                            Date = DateTime.Now,
                            Action = AuditActionType.Update,
                            Values = new List<AuditEntryItem>()
                        };

                        foreach (var column in bulkOperation.Context.Columns)
                        {
                            var valueOld = rowDelete[column.DefaultValue + "_zzzdeleted"];
                            var valueNew = rowInsert[column.DefaultValue + "_zzzinserted"];

                            auditEntry.Values.Add(new AuditEntryItem { ColumnName = column.DefaultValue, OldValue = valueOld, NewValue = valueNew });
                        }

                        if (bulkOperation.IsAuditDisabled)
                            bulkOperation.AuditBag.Add(auditEntry);
                    }
                }
            }
        }
        else if (action == "MERGE")
        {
            for (var i = 0; i < ds.Tables.Count / 2; i++)
            {
                var rowDelete = ds.Tables[i * 2].Rows.Count > 0 ? ds.Tables[i * 2].Rows[0] : null;
                var rowInsert = ds.Tables[i * 2 + 1].Rows.Count > 0 ? ds.Tables[i * 2 + 1].Rows[0] : null;

                if (rowInsert != null)
                {
                    AuditActionType action2;
                    // In a merge, an empty deleted-row table means the entity had no previous row,
                    // so the pair is recorded as an insert. Otherwise it is recorded as an update.
                    if (rowDelete == null) action2 = AuditActionType.Insert;
                    else action2 = AuditActionType.Update;

                    // Unlike the other actions, counters rise only when the inserted-row table has
                    // a row.
                    bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Executing, 1);

                    if (action2 == AuditActionType.Update) bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Updating, 1);
                    else bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Inserting, 1);

                    var auditEntry = new AuditEntry
                    {
                        TableName = bulkOperation.Context.DestinationTableName,
                        Date = DateTime.Now,
                        Action = action2,
                        Values = new List<AuditEntryItem>()
                    };

                    if (action2 == AuditActionType.Insert)
                    {
                        foreach (var column in bulkOperation.Context.Columns)
                        {
                            var valueNew = rowInsert[column.DefaultValue + "_zzzinserted"];

                            auditEntry.Values.Add(new AuditEntryItem { ColumnName = column.DefaultValue, NewValue = valueNew });
                        }
                    }
                    else
                    {
                        foreach (var column in bulkOperation.Context.Columns)
                        {
                            var valueOld = rowDelete[column.DefaultValue + "_zzzdeleted"];
                            var valueNew = rowInsert[column.DefaultValue + "_zzzinserted"];

                            auditEntry.Values.Add(new AuditEntryItem { ColumnName = column.DefaultValue, OldValue = valueOld, NewValue = valueNew });
                        }
                    }

                    if (bulkOperation.IsAuditDisabled)
                        bulkOperation.AuditBag.Add(auditEntry);
                }
            }
        }
        else if (action == "DELETE")
        {
            // DELETE reads only deleted-suffix columns and fills OldValue only.
            for (var i = 0; i < ds.Tables.Count; i++)
            {
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Executing, 1);
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Deleting, 1);

                var rowDelete = ds.Tables[i].Rows.Count > 0 ? ds.Tables[i].Rows[0] : null;

                if (rowDelete != null)
                {
                    var auditEntry = new AuditEntry
                    {
                        TableName = bulkOperation.Context.DestinationTableName,
                        Date = DateTime.Now,
                        Action = AuditActionType.Delete,
                        Values = new List<AuditEntryItem>()
                    };

                    foreach (var column in bulkOperation.Context.Columns)
                    {
                        var valueOld = rowDelete[column.DefaultValue + "_zzzdeleted"];

                        auditEntry.Values.Add(new AuditEntryItem { ColumnName = column.DefaultValue, OldValue = valueOld });
                    }

                    if (bulkOperation.IsAuditDisabled)
                        bulkOperation.AuditBag.Add(auditEntry);
                }
            }
        }
    }

    public override ConnectionHolder CreateConnectionScope(BulkContext context)
    {
        // Each bulk context gets its own connection holder, built from its operation.
        return new BulkConnectionProvider(context.BulkOperation);
    }

    /// <summary>
    /// The adapter runs the command, and each result set becomes one table in the DataSet. Logging
    /// around it is skipped unless SQL time tracking is on.
    /// </summary>
    public virtual DataSet FillDataSet(DbCommand cmd, BulkOperation bulkOperation)
    {
        var sda = new DataSet();

        if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.LogExecutingCommand(cmd);

        using (var adapter = AdapterFactory.CreateSQLiteAdapter(cmd))
        {
            adapter.Fill(sda);
        }

        if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.LogExecutedCommand(cmd, sda.Tables.Count + " tables");

        return sda;
    }

    /// <summary>
    /// Same as FillDataSet but loads a single DataTable and logs the row count.
    /// </summary>
    public virtual DataTable FillDataTable(DbCommand cmd, BulkOperation bulkOperation, int continueFetchCount = 0)
    {
        var sda = new DataTable();

        if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.LogExecutingCommand(cmd);

        using (var adapter = AdapterFactory.CreateSQLiteAdapter(cmd))
        {
            adapter.Fill(sda);
        }

        if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.LogExecutedCommand(cmd, sda.Rows.Count + " rows");

        return sda;
    }

    /// <summary>
    /// Used when no result rows are needed; it returns the provider's affected-row count.
    /// </summary>
    public virtual int ExecuteNonQueryCommand(DbCommand cmd, BulkOperation bulkOperation, int continueFetchCount = 0)
    {
        if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.LogExecutingCommand(cmd);

        var totalRowsAffected = cmd.ExecuteNonQuery();

        if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.LogExecutedCommand(cmd, totalRowsAffected.ToString());

        return totalRowsAffected;
    }

    /// <summary>
    /// Gathers the first row of each result table that carries the new values, then writes each
    /// output column back into the entity at the row's ZZZ_Index position.
    /// </summary>
    internal void ApplyOutputValues(BulkContext context, DataSet ds, string action, bool hasDeletedTables)
    {
        var rows = new List<DataRow>();

        if (action == "INSERT")
        {
            var i = 0;
            while (i < ds.Tables.Count)
            {
                DataRow drow;
                if (ds.Tables[i].Rows.Count > 0)
                {
                    drow = ds.Tables[i].Rows[0];
                }
                else
                {
                    drow = null;
                }
                if (drow != null) rows.Add(drow);

                i++;
            }
        }
        else if (action == "UPDATE" || action == "MERGE")
        {
            // When validation is on, results come in deleted/inserted pairs, so only the
            // odd-indexed tables are read. For example, with 4 tables, tables 1 and 3 are read.
            if (hasDeletedTables)
            {
                var i = 0;
                while (i < ds.Tables.Count / 2)
                {
                    DataRow drow;
                    if (ds.Tables[i * 2 + 1].Rows.Count > 0)
                    {
                        drow = ds.Tables[i * 2 + 1].Rows[0];
                    }
                    else
                    {
                        drow = null;
                    }
                    if (drow != null) rows.Add(drow);

                    i++;
                }
            }
            else
            {
                // Without pairing, every table is read as a new-values table.
                var i = 0;
                while (i < ds.Tables.Count)
                {
                    DataRow drow;
                    if (ds.Tables[i].Rows.Count > 0)
                    {
                        drow = ds.Tables[i].Rows[0];
                    }
                    else
                    {
                        drow = null;
                    }
                    if (drow != null) rows.Add(drow);

                    i++;
                }
            }
        }

        var o = context.BulkOperation;

        foreach (var drow in rows)
        {
            // ZZZ_Index identifies which entity in the collection the row belongs to, so results
            // can arrive in any order.
            var index = Convert.ToInt32(drow["ZZZ_Index"]);

            foreach (var column in o.Context.OutputColumns)
            {
                // Output values are read from the inserted-suffix column named by the column's
                // DefaultValue.
                var drowvalue = drow[column.DefaultValue + "_zzzinserted"];
                context.EntityCollection.SetValue(index, column.Metadata, drowvalue);
            }
        }
    }

    /// <summary>
    /// Chooses how to execute the prepared command. Because &amp;&amp; binds tighter than ||,
    /// result rows are read when validation is required, or when output columns exist and the
    /// action is not a delete.
    /// </summary>
    private void OutputMergeActionAndMapIdAndAudit(BulkContext context, DbCommand dbCommand, string action)
    {
        var bulkOperation = context.BulkOperation;

        if (bulkOperation.RequiresRowsAffectedValidation || bulkOperation.Context.OutputColumns.Count > 0 && bulkOperation.ActionType != BulkOperationActionType.Delete)
        {
            // FillDataSet both runs the command and collects its result sets. The command is not
            // run a second time.
            var dataSet = FillDataSet(dbCommand, bulkOperation);

            if (bulkOperation.RequiresRowsAffectedValidation)
            {
                AddAuditEntries(bulkOperation, dataSet, action);
            }

            if (bulkOperation.Context.OutputColumns.Count > 0 && bulkOperation.ActionType != BulkOperationActionType.Delete)
            {
                // RequiresRowsAffectedValidation is passed as hasDeletedTables, so the pairing
                // ApplyOutputValues expects matches the validation setting.
                ApplyOutputValues(context, dataSet, action, bulkOperation.RequiresRowsAffectedValidation);
            }
        }
        else
        {
            // With neither audit rows nor output values needed, the command is run as a non-query
            // and the affected count is discarded.
            ExecuteNonQueryCommand(dbCommand, bulkOperation, 0);
        }
    }

    #region DeleteBulk

    public override void PrepareDelete(BulkContext context, DbCommand dbCommand)
    {
        // Each action is split into three steps: Prepare builds the SQL, Populate binds values,
        // and Finish runs the command through the shared dispatch.
        Statements.BuildDeleteCommand(context, dbCommand);
    }

    public override void PopulateDelete(BulkContext context, DbCommand dbCommand)
    {
        Statements.BindDeleteValues(context, dbCommand);
    }

    public override void FinishDelete(BulkContext context, DbCommand dbCommand)
    {
        // Deletes never receive output values, so the result set is only read here when validation
        // is required.
        OutputMergeActionAndMapIdAndAudit(context, dbCommand, "DELETE");
    }

    #endregion

    #region InsertBulk

    public override void PrepareInsert(BulkContext context, DbCommand dbCommand)
    {
        Statements.BuildInsertCommand(context, dbCommand);
    }

    public override void PopulateInsert(BulkContext context, DbCommand dbCommand)
    {
        Statements.BindInsertValues(context, dbCommand);
    }

    public override void FinishInsert(BulkContext context, DbCommand dbCommand)
    {
        // Inserts read one result table per entity for audit entries and output values.
        OutputMergeActionAndMapIdAndAudit(context, dbCommand, "INSERT");
    }

    #endregion

    #region MergeBulk

    public override void PrepareMerge(BulkContext context, DbCommand dbCommand)
    {
        Statements.BuildMergeCommand(context, dbCommand);
    }

    public override void PopulateMerge(BulkContext context, DbCommand dbCommand)
    {
        Statements.BindMergeValues(context, dbCommand);
    }

    public override void FinishMerge(BulkContext context, DbCommand dbCommand)
    {
        // Merges use paired tables. An empty deleted-row table marks an insert in the audit.
        OutputMergeActionAndMapIdAndAudit(context, dbCommand, "MERGE");
    }

    #endregion

    #region UpdateBulk

    public override void PrepareUpdate(BulkContext context, DbCommand dbCommand)
    {
        Statements.BuildUpdateCommand(context, dbCommand);
    }

    public override void PopulateUpdate(BulkContext context, DbCommand dbCommand)
    {
        Statements.BindUpdateValues(context, dbCommand);
    }

    public override void FinishUpdate(BulkContext context, DbCommand dbCommand)
    {
        // Updates use paired tables when validation is on, and plain new-value tables otherwise.
        OutputMergeActionAndMapIdAndAudit(context, dbCommand, "UPDATE");
    }

    #endregion
}
