/*
 * Runs the MySQL side of bulk delete, insert, update, merge and synchronize actions, and maps the
 * server's results back onto the caller's rows and audit log. The Prepare and Populate overrides
 * pass the context and command to the shared Handlers builder. The Finish overrides then either
 * run the command as a plain non-query or, when audit validation or key output is needed, read the
 * results into a DataSet. That DataSet feeds BuildAuditEntries, which counts affected rows and
 * builds audit entries, and ApplyResultsToEntities, which writes returned key values into
 * context.Source by row index. For synchronize, OnActionStarting stores tables in context.Command,
 * context.InternalCommand and context.SourceReferenceDataTable, and ExecuteSynchronizeDelete reads
 * them back, so it needs that earlier call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Z.BulkOperations;

internal class BulkSqlProvider : BulkExecutor
{
    /// <summary>
    /// Single builder instance shared by every Prepare and Populate override, each of which hands
    /// it the context and the command.
    /// </summary>
    internal BulkOperationSqlBuilder Handlers = new BulkOperationSqlBuilder();

    /// <summary>
    /// Releases table locks on a connection from CreateConnectionScope, using the context's timeout
    /// and transaction. Any exception from the statement is caught and ignored, so a failed unlock
    /// never reaches the caller.
    /// </summary>
    public override void UnlockTables(BulkContext context)
    {
        // The scope is disposed when this block ends, after the finally below has disposed the
        // command.
        using (var refManager = CreateConnectionScope(context))
        {
            var command = refManager.Connection.CreateCommand();

            try
            {
                command.CommandTimeout = context.BulkOperation.Context.BulkOperationTimeout;
                command.Transaction = context.Transaction;

                try
                {
                    command.CommandText =
                        $"UNLOCK TABLES;";
                    command.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                command?.Dispose();
            }
        }
    }

    /// <summary>
    /// Pairs each row of the first result table with the row of the optional second table that has
    /// the same ZZZ_Index. Then, in first-seen order, it counts every pair as one Total row plus
    /// one Inserted, Updated or Deleted row by its $action, and builds an AuditEntry of per-column
    /// values. New values come from columns named DefaultValue plus _zzzinserted, and old values
    /// from DefaultValue plus _zzzdeleted.
    /// </summary>
    public void BuildAuditEntries(BulkOperation bulkOperation, DataSet source)
    {
        var medDataTable = source.Tables[0];
        var auditDataTable = source.Tables.Count > 1 ? source.Tables[1] : null;

        // The list keeps pairs in the order their rows first appear, which is the order entries
        // are produced. The dictionary only groups pairs by index so audit rows can find them.
        var allItemsInSequence = new List<RowPair<DataRow, DataRow>>();
        var items = new Dictionary<int, List<RowPair<DataRow, DataRow>>>();

        foreach (DataRow medRow in medDataTable.Rows)
        {
            var zzz_Index = Convert.ToInt32(medRow["ZZZ_Index"]);

            // Rows sharing a ZZZ_Index each get their own pair, but those pairs sit in one list so
            // a single audit row can fill all of them. Example: first-table rows with indexes 5,
            // 5, 7 give three pairs, two of them under key 5.
            if (items.ContainsKey(zzz_Index) == false)
            {
                var item1 = new RowPair<DataRow, DataRow>(medRow);
                allItemsInSequence.Add(item1);
                items.Add(zzz_Index, new List<RowPair<DataRow, DataRow>> {item1});
            }
            else
            {
                var lstItem = items[zzz_Index];

                var item2 = new RowPair<DataRow, DataRow>(medRow);
                allItemsInSequence.Add(item2);
                lstItem.Add(item2);
            }
        }

        if (auditDataTable != null)
        {
            foreach (DataRow auditRow in auditDataTable.Rows)
            {
                var zzz_Index = Convert.ToInt32(auditRow["ZZZ_Index"]);

                // A matching audit row becomes the Secondary of every pair with that index. If
                // several audit rows share an index, the last one read wins.
                if (items.ContainsKey(zzz_Index))
                {
                    foreach (var tuple in items[zzz_Index])
                        tuple.Secondary = auditRow;
                }
                else if (auditRow["$action"].ToString() != "UPDATE")
                {
                    // An audit row with no first-table match gets its own pair, with the audit row
                    // as Primary, but only when its $action is not UPDATE. Unmatched UPDATE audit
                    // rows therefore produce no entry and no count.
                    var item = new RowPair<DataRow, DataRow>(auditRow);
                    allItemsInSequence.Add(item);
                    items.Add(zzz_Index, new List<RowPair<DataRow, DataRow>> {item});
                }
            }
        }

        foreach (var tuple in allItemsInSequence)
        {
            var medRow = tuple.Primary;
            var auditRow = tuple.Secondary;

            AuditEntry entry = null;

            // Total counts every pair, including one whose $action matches none of the three
            // branches below.
            bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Total, 1);

            if (medRow["$action"].ToString() == "INSERT")
            {
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Inserted, 1);

                entry = new AuditEntry
                {
                    TableName = bulkOperation.Context.DestinationTableName,
                    Date = DateTime.Now,
                    Action = AuditActionType.Insert,
                    Values = new List<AuditEntryItem>()
                };

                // Inserts record only new values, and they take their columns from
                // OutputInsertedColumns rather than OutputColumns.
                foreach (var columnMapping in bulkOperation.Context.OutputInsertedColumns)
                {
                    var newValues = medRow[columnMapping.DefaultValue + "_zzzinserted"];

                    entry.Values.Add(new AuditEntryItem
                    {
                        ColumnName = columnMapping.DefaultValue,
                        NewValue = newValues
                    });
                }
            }
            else if (medRow["$action"].ToString() == "UPDATE")
            {
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Updated, 1);

                entry = new AuditEntry
                {
                    TableName = bulkOperation.Context.DestinationTableName,
                    Date = DateTime.Now,
                    Action = AuditActionType.Update,
                    Values = new List<AuditEntryItem>()
                };

                // An update needs both sides: old values from the first-table row and new values
                // from its audit row. A pair with no Secondary therefore throws here, but only
                // when OutputColumns has at least one column.
                foreach (var columnMapping in bulkOperation.Context.OutputColumns)
                {
                    var oldValues = medRow[columnMapping.DefaultValue + "_zzzdeleted"];

                    if (auditRow == null)
                        throw new Exception("Oops! a null DataRow has been found in the method 'CreateAuditEntry.CreateAuditEntry'.");

                    var newValues = auditRow[columnMapping.DefaultValue + "_zzzinserted"];

                    entry.Values.Add(new AuditEntryItem
                    {
                        ColumnName = columnMapping.DefaultValue,
                        OldValue = oldValues,
                        NewValue = newValues
                    });
                }
            }
            else if (medRow["$action"].ToString() == "DELETE")
            {
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Deleted, 1);

                entry = new AuditEntry
                {
                    TableName = bulkOperation.Context.DestinationTableName,
                    Date = DateTime.Now,
                    Action = AuditActionType.Delete,
                    Values = new List<AuditEntryItem>()
                };

                // Deletes record only old values, read from the first-table row.
                foreach (var columnMapping in bulkOperation.Context.OutputColumns)
                {
                    var oldValues = medRow[columnMapping.DefaultValue + "_zzzdeleted"];

                    entry.Values.Add(new AuditEntryItem
                    {
                        ColumnName = columnMapping.DefaultValue,
                        OldValue = oldValues
                    });
                }
            }

            if (bulkOperation.IsAuditDisabled)
                bulkOperation.AuditBag.Add(entry);
        }
    }

    /// <summary>
    /// Wraps the bulk operation in a PooledConnectionInit. UnlockTables uses the result in a using
    /// block.
    /// </summary>
    public override ConnectionHolder CreateConnectionScope(BulkContext context)
    {
        return new PooledConnectionInit(context.BulkOperation);
    }

    /// <summary>
    /// Reads the command's results into one DataSet. When SQL time tracking is on, the command is
    /// logged before and after, the second time with the table count, such as "2 tables". The
    /// reader is disposed before that second log call.
    /// </summary>
    public virtual DataSet ExecuteDataSet(DbCommand command, BulkOperation bulkOperation)
    {
        var dataSet = new DataSet();

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(command);

        using (var reader = command.ExecuteReader())
            MySqlDataAdapter.Fill(reader, dataSet);

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(command, dataSet.Tables.Count + " tables");

        return dataSet;
    }

    /// <summary>
    /// Same flow as ExecuteDataSet, but it fills a single DataTable and logs the row count.
    /// </summary>
    public virtual DataTable ExecuteDataTable(DbCommand command, BulkOperation bulkOperation)
    {
        var dataTable = new DataTable();

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(command);

        using (var reader = command.ExecuteReader())
            MySqlDataAdapter.Fill(reader, dataTable);

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(command, dataTable.Rows.Count + " rows");

        return dataTable;
    }

    /// <summary>
    /// Runs the command without reading rows and returns the count from ExecuteNonQuery. When
    /// tracking is on, that count is also logged as text.
    /// </summary>
    public virtual int ExecuteCommand(DbCommand command, BulkOperation bulkOperation)
    {
        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutingCommand(command);

        var result = command.ExecuteNonQuery();

        if (bulkOperation.ShouldTrackSqlTime())
            bulkOperation.LogExecutedCommand(command, result.ToString());
        return result;
    }

    /// <summary>
    /// Writes key values returned by the server into context.Source, whose rows are addressed by
    /// absolute index. It reads the second table when there are exactly two and the first
    /// otherwise. The Finish methods name the last table after the action type, so the Merge branch
    /// runs only for a Merge action whose renamed table is the one picked.
    /// </summary>
    internal void ApplyResultsToEntities(BulkContext context, DataSet ds1)
    {
        DataTable r;


        if (ds1.Tables.Count == 2)
            r = ds1.Tables[1];
        else
            r = ds1.Tables[0];

        // In a merge, INSERT rows are placed without reading their ZZZ_Index. Every index in the
        // batch range that no UPDATE row claims is free, and the free indexes go to the INSERT
        // rows in ascending order.
        if (r.TableName == BulkOperationActionType.Merge.ToString())
        {
            var mat = new DataTable();

            // With KeepIdentity, mat collects the indexes this batch touched and is published as
            // context.Mat. Its column has no type, so values are stored as strings, which is why
            // the loop below parses them back.
            if (context.BulkOperation.Context.KeepIdentity)
            {
                mat.Columns.Add(new DataColumn("ZZZ_Index"));

                context.Mat = mat;
            }

            var indexInUseHashset = new HashSet<int>();

            // The range includes both ends. Example: StartRowIndex 10 and EndRowIndex 13 give {10,
            // 11, 12, 13}.
            for (var i = context.StartRowIndex; i <= context.EndRowIndex; i++)
                indexInUseHashset.Add(i);

            var syncDirectCollection = new List<DataRow>();

            // INSERT&UPDATE Part

            foreach (DataRow row in r.Rows)
                if (row["$action"].ToString() == "INSERT")
                {
                    syncDirectCollection.Add(row);
                }
                else if (row["$action"].ToString() == "UPDATE")
                {
                    var bulkOperation = context.BulkOperation;

                    var index = Convert.ToInt32(row["ZZZ_Index"]);

                    // Claims this index so that no INSERT row is given it later.
                    indexInUseHashset.Remove(index);

                    if (context.BulkOperation.Context.KeepIdentity)
                    {
                        var medRow = mat.NewRow();
                        medRow["ZZZ_Index"] = index;
                        mat.Rows.Add(medRow);
                    }

                    // Each source primary key member gets the value from its _zzzinserted column,
                    // written at the row's own index.
                    foreach (var mapItem1 in bulkOperation.Context.SourcePrimaryKey)
                    {
                        var o1 = row[mapItem1.DefaultValue + "_zzzinserted"];

                        context.Source.SetValue(index, mapItem1.Metadata, o1);
                    }
                }

            // Example: the range {10..13} with UPDATE rows at 11 and 13 leaves [10, 12]. The first
            // INSERT row is written to source row 10 and the second to row 12.
            var indexNotInUse = indexInUseHashset.ToList().OrderBy(i => i).ToList();

            if (indexNotInUse.Count > 0)
            {
                var index = 0;

                foreach (var row in syncDirectCollection)
                {
                    var value = indexNotInUse[index];

                    var bulkOperation = context.BulkOperation;

                    if (context.BulkOperation.Context.KeepIdentity)
                    {
                        // An index is added to mat only if no existing row already holds it, so
                        // mat lists each index once.
                        if (mat.Rows.Count == 0)
                        {
                            var medRow = mat.NewRow();
                            medRow["ZZZ_Index"] = value;
                            mat.Rows.Add(medRow);
                        }
                        else
                        {
                            var r1 = true;

                            foreach (DataRow mr in mat.Rows)
                                if (int.Parse((string) mr["ZZZ_Index"]) == value)
                                {
                                    r1 = false;
                                    break;
                                }

                            if (r1)
                            {
                                var medRow = mat.NewRow();
                                medRow["ZZZ_Index"] = value;
                                mat.Rows.Add(medRow);
                            }
                        }
                    }

                    foreach (var mapItem1 in bulkOperation.Context.SourcePrimaryKey)
                    {
                        var o1 = row[mapItem1.DefaultValue + "_zzzinserted"];

                        context.Source.SetValue(value, mapItem1.Metadata, o1);
                    }

                    index++;
                }

                return;
            }
        }
        else
        {
            // Outside a merge, the whole result table becomes context.Mat when KeepIdentity is
            // set.
            if (context.BulkOperation.Context.KeepIdentity)
                context.Mat = r;

            // Here INSERT rows are mapped by position: the i-th result row goes to StartRowIndex +
            // i. Example: StartRowIndex 100 and an INSERT at position 2 write to source row 102.
            // UPDATE rows use their own ZZZ_Index instead, and rows with any other $action are
            // skipped.
            for (var i = 0; i < r.Rows.Count; i++)
            {
                var row = r.Rows[i];

                if (row["$action"].ToString() == "INSERT")
                {
                    var bulkOperation = context.BulkOperation;
                    var index = context.StartRowIndex + i;

                    foreach (var mapItem1 in bulkOperation.Context.SourcePrimaryKey)
                    {
                        var o1 = row[mapItem1.DefaultValue + "_zzzinserted"];

                        context.Source.SetValue(index, mapItem1.Metadata, o1);
                    }
                }
                else if (row["$action"].ToString() == "UPDATE")
                {
                    var bulkOperation = context.BulkOperation;
                    var index = Convert.ToInt32(row["ZZZ_Index"]);

                    foreach (var mapItem1 in bulkOperation.Context.SourcePrimaryKey)
                    {
                        var o1 = row[mapItem1.DefaultValue + "_zzzinserted"];

                        context.Source.SetValue(index, mapItem1.Metadata, o1);
                    }
                }
            }
        }
    }

    public override void PrepareDelete(BulkContext context, DbCommand command)
    {
        Handlers.AppendDeleteCommand(context, command);
    }

    public override void PopulateDelete(BulkContext context, DbCommand command)
    {
        Handlers.BindDeleteValues(context, command);
    }

    /// <summary>
    /// Reads results only when audit validation is on or key values must flow back; otherwise the
    /// command runs as a plain non-query. Key values need at least one source primary key column.
    /// For a Delete action, they also need KeepIdentity.
    /// </summary>
    public override void FinishDelete(BulkContext context, DbCommand command)
    {
        var isKeepIdentity = context.BulkOperation.Context.SourcePrimaryKey.Count > 0 &&
                             (context.BulkOperation.ActionType != BulkOperationActionType.Delete ||
                              context.BulkOperation.Context.KeepIdentity);

        // The non-short-circuit | gives the same result as || here, because both operands are
        // plain booleans.
        if (context.BulkOperation.RequiresRowsAffectedValidation | isKeepIdentity)
        {
            var ds1 = ExecuteDataSet(command, context.BulkOperation);

            if (context.BulkOperation.RequiresRowsAffectedValidation)
                BuildAuditEntries(context.BulkOperation, ds1);

            if (isKeepIdentity)
            {
                // Naming the last table after the action lets ApplyResultsToEntities tell a Merge
                // result from the others.
                ds1.Tables[ds1.Tables.Count - 1].TableName = context.BulkOperation.ActionType.ToString();
                ApplyResultsToEntities(context, ds1);
            }
        }
        else
        {
            ExecuteCommand(command, context.BulkOperation);
        }
    }

    public override void PrepareInsert(BulkContext context, DbCommand command)
    {
        Handlers.AppendInsertCommand(context, command);
    }

    public override void PopulateInsert(BulkContext context, DbCommand command)
    {
        Handlers.BindMergeValues(context, command);
    }

    /// <summary>
    /// Same flow as FinishDelete, except that keys are read back whenever there is a source primary
    /// key and the action is not Delete, whatever KeepIdentity is set to.
    /// </summary>
    public override void FinishInsert(BulkContext context, DbCommand command)
    {
        var bulkOperation = context.BulkOperation;

        var hasOutput = bulkOperation.Context.SourcePrimaryKey.Count > 0 &&
                        bulkOperation.ActionType != BulkOperationActionType.Delete;

        if (bulkOperation.RequiresRowsAffectedValidation || hasOutput)
        {
            var ds1 = ExecuteDataSet(command, bulkOperation);

            if (bulkOperation.RequiresRowsAffectedValidation)
                BuildAuditEntries(bulkOperation, ds1);

            if (hasOutput)
            {
                ds1.Tables[ds1.Tables.Count - 1].TableName = bulkOperation.ActionType.ToString();
                ApplyResultsToEntities(context, ds1);
            }
        }
        else
        {
            ExecuteCommand(command, bulkOperation);
        }
    }

    public override void PrepareMerge(BulkContext context, DbCommand command)
    {
        Handlers.AppendUpdateInsertCommand(context, command);
    }

    public override void PopulateMerge(BulkContext context, DbCommand command)
    {
        Handlers.BindUpdateValues(context, command);
    }

    /// <summary>
    /// Extends the Finish flow for merges. Before building audits or applying keys, it may resolve
    /// TOCHECK actions or fold the last two result tables into one.
    /// </summary>
    public override void FinishMerge(BulkContext context, DbCommand command)
    {
        var bulkOperation = context.BulkOperation;

        // A Synchronize batch with an EndRowIndex of -1 or lower returns before the command is
        // executed.
        if (bulkOperation.ActionType == BulkOperationActionType.Synchronize && context.EndRowIndex <= -1)
            return;

        var hasOutput = bulkOperation.Context.SourcePrimaryKey.Count > 0 &&
                        bulkOperation.ActionType != BulkOperationActionType.Delete;

        if (bulkOperation.RequiresRowsAffectedValidation || hasOutput)
        {
            var ds1 = ExecuteDataSet(command, bulkOperation);

            var hasPrimaryKey = bulkOperation.Context.SourcePrimaryKey.Count > 0;
            var isAuditRequired = bulkOperation.RequiresRowsAffectedValidation;
            // The operation counts as transactional if it has an explicit transaction, an ambient
            // System.Transactions transaction, or UseInternalTransaction2.
            var isTransactional = bulkOperation.Transaction != null ||
                                  System.Transactions.Transaction.Current != null ||
                                  bulkOperation.UseInternalTransaction2;

            // With no MergeCondition, the condition counts as satisfied. Otherwise only a true
            // flag on the context satisfies it.
            var conditionSatisfied = bulkOperation.Context.Options.MergeCondition == null ||
                                     context.IsMergeConditionSatisfied == true;

            var mergeLastTables = false;

            // With auditing on and the condition satisfied, the second-to-last table supplies a
            // set of ZZZ_Index values. Each TOCHECK row in the last table is resolved against that
            // set. Example: set {2, 4}; a TOCHECK row with index 4 becomes UPDATE and one with
            // index 5 becomes INSERT.
            if (isAuditRequired && conditionSatisfied)
            {
                var outputTable = ds1.Tables[ds1.Tables.Count - 2];
                var actionTable = ds1.Tables[ds1.Tables.Count - 1];

                var existingIndexes = new HashSet<int>();

                foreach (DataRow row in outputTable.Rows)
                    existingIndexes.Add(Convert.ToInt32(row["ZZZ_Index"]));

                foreach (DataRow row in actionTable.Rows)
                    if (row["$action"].ToString().Equals("TOCHECK", StringComparison.OrdinalIgnoreCase))
                    {
                        var index = Convert.ToInt32(row["ZZZ_Index"]);

                        if (existingIndexes.Contains(index))
                            row["$action"] = "UPDATE";
                        else
                            row["$action"] = "INSERT";
                    }
            }
            else
            {
                // Otherwise the last two tables are folded together only outside a transaction.
                // With auditing, that is the only test; without it, a source primary key is also
                // needed. Example: no audit, a primary key and no transaction give true. That
                // flips back to false when the condition is satisfied and only one table came
                // back.
                mergeLastTables = isAuditRequired ? !isTransactional : hasPrimaryKey && !isTransactional;

                if (mergeLastTables && conditionSatisfied && ds1.Tables.Count == 1)
                    mergeLastTables = false;
            }

            if (mergeLastTables)
            {
                var targetTable = ds1.Tables[ds1.Tables.Count - 2];
                var lastTable = ds1.Tables[ds1.Tables.Count - 1];

                // The last table is removed before its rows are copied, so the second-to-last
                // table becomes the last one and is given the action name below. ImportRow copies
                // each row into it.
                ds1.Tables.Remove(lastTable);

                foreach (DataRow row in lastTable.Rows)
                    targetTable.ImportRow(row);
            }

            if (bulkOperation.RequiresRowsAffectedValidation)
                BuildAuditEntries(bulkOperation, ds1);

            if (hasOutput)
            {
                ds1.Tables[ds1.Tables.Count - 1].TableName = bulkOperation.ActionType.ToString();
                ApplyResultsToEntities(context, ds1);
            }
        }
        else
        {
            ExecuteCommand(command, bulkOperation);
        }
    }

    /// <summary>
    /// Prepares state for ExecuteSynchronizeDelete. An empty table with one column per destination
    /// primary key entry, named by that entry's DataType, goes to context.InternalCommand. The
    /// distinct key values now in the destination go to context.Command. When subset key columns
    /// exist, an empty table with SubsetPrefix-named columns goes to
    /// context.SourceReferenceDataTable.
    /// </summary>
    public override void OnActionStarting(BulkContext context)
    {
        DataTable r = null;
        DbCommand cmd = null;

        var isAuditMirroring = context.BulkOperation.Context.SubsetKeyColumns.Count > 0;

        var destination = new DataTable();
        context.InternalCommand = destination;

        foreach (var column in context.BulkOperation.Context.DestinationPrimaryKey)
            destination.Columns.Add(column.DataType);

        if (isAuditMirroring)
        {
            var subsetTable = new DataTable();

            foreach (var column in context.BulkOperation.Context.SubsetKeyColumns)
                subsetTable.Columns.Add(SubsetBulkOperationBase.SubsetPrefix + column.DefaultValue);

            context.SourceReferenceDataTable = subsetTable;
        }

        // The template placeholders are filled by plain text replacement. Example: key entries Id
        // and Code, table Items and no filter formula give "SELECT DISTINCT Id, Code FROM Items AS
        // DestinationTable ".
        var query1 =
            "SELECT DISTINCT @(Model.PrimaryKeys) FROM @(Model.DestinationTable) AS DestinationTable @(Model.DestinationTableFilterFormula)";

        // Subset columns are selected under an alias of SubsetPrefix plus their DefaultValue, so
        // ExecuteSynchronizeDelete can tell them apart from key columns by name.
        var columns = string.Join(", ", context.BulkOperation.Context.DestinationPrimaryKey.Select(i => i.DataType)) +
                      (false == isAuditMirroring
                          ? ""
                          : ", " +
                            string.Join(", ", context.BulkOperation.Context.SubsetKeyColumns.Select(i => i.DataType + " AS " + SubsetBulkOperationBase.SubsetPrefix + i.DefaultValue)));

        // A null or empty filter formula adds nothing. Otherwise the formula is appended after
        // WHERE exactly as given.
        var q4 = string.IsNullOrEmpty(context.BulkOperation.SynchronizeDeleteDestinationTableFilterFormula)
            ? ""
            : "WHERE " + context.BulkOperation.SynchronizeDeleteDestinationTableFilterFormula;

        query1 = query1.Replace("@(Model.PrimaryKeys)", columns)
            .Replace("@(Model.DestinationTable)", context.BulkOperation.Context.DestinationTableName)
            .Replace("@(Model.DestinationTableFilterFormula)", q4);

        // The query runs on the context's existing connection and transaction rather than on a new
        // scope.
        cmd = context.RefManager.Connection.CreateCommand();
        cmd.CommandTimeout = context.BulkOperation.Context.BulkOperationTimeout;
        cmd.Transaction = context.Transaction;
        cmd.CommandText = query1;

        r = ExecuteDataTable(cmd, context.BulkOperation);

        context.Command = r;
    }

    /// <summary>
    /// Deletes destination rows whose key values are not in the context.InternalCommand table. When
    /// subset key columns exist, it only deletes rows whose subset values appear in
    /// context.SourceReferenceDataTable. Both tables come from OnActionStarting, so that method
    /// must have run first on the same context.
    /// </summary>
    public override void ExecuteSynchronizeDelete(BulkContext context)
    {
        var destination = (DataTable) context.InternalCommand;

        var destinationDataTable = (DataTable) context.Command;

        DataTable subsetTable = null;

        var isAuditMirroring = context.BulkOperation.Context.SubsetKeyColumns.Count > 0;

        if (isAuditMirroring)
            subsetTable = (DataTable) context.SourceReferenceDataTable;

        // Each row is keyed by its non-subset column values as text, with DBNull as an empty
        // string, joined by ";zzz;". Example: Id 7 and Code "A" give "7;zzz;A". Rows whose values
        // are all empty are left out, and a repeated key makes Dictionary.Add throw. Keys match
        // across the two tables because both list key columns in DestinationPrimaryKey order.
        var d1 = new Dictionary<string, DataRow>();

        if (destinationDataTable.Rows.Count > 0)
            foreach (DataRow row in destinationDataTable.Rows)
            {
                var flag = new List<string>();

                foreach (DataColumn column in destinationDataTable.Columns)
                    if (false == isAuditMirroring ||
                        false == context.BulkOperation.Context.SubsetKeyColumns.Select(i => SubsetBulkOperationBase.SubsetPrefix + i.DefaultValue)
                            .Contains(column.ColumnName, StringComparer.OrdinalIgnoreCase))
                        flag.Add(row[column] != DBNull.Value ? row[column].ToString() : "");

                if (false == string.IsNullOrEmpty(string.Join("", flag)))
                {
                    var str = string.Join(";zzz;", flag);

                    d1.Add(str, row);
                }
            }

        // Every key held by the InternalCommand table is removed, leaving only destination rows
        // with no counterpart; removing a missing key does nothing. Example: destination keys 1,
        // 2, 3 and held keys 1, 3 leave row 2 to delete.
        if (destination.Rows.Count > 0)
            foreach (DataRow row in destination.Rows)
            {
                var flag = new List<string>();

                foreach (DataColumn column in destination.Columns)
                    flag.Add(row[column] != DBNull.Value ? row[column].ToString() : "");

                if (false == string.IsNullOrEmpty(string.Join("", flag)))
                {
                    var str = string.Join(";zzz;", flag);
                    d1.Remove(str);
                }
            }

        var resultTable = d1.Select(i => i.Value).ToList();

        // Groups every destination row by its subset values and takes each group whose subset key
        // is missing from the subset table off the delete list. As a result, only rows whose
        // subset values appear in that table can be deleted. Rows already dropped above are simply
        // not found by List.Remove.
        if (isAuditMirroring)
        {
            var keyRowsWithDupes = new Dictionary<string, List<DataRow>>();
            var keyRowsWithDupes1 = new HashSet<string>();

            if (destinationDataTable.Rows.Count > 0)
                foreach (DataRow row in destinationDataTable.Rows)
                {
                    var list = new List<string>();

                    foreach (DataColumn column in destinationDataTable.Columns)
                        if (true == context.BulkOperation.Context.SubsetKeyColumns
                            .Select(i => SubsetBulkOperationBase.SubsetPrefix + i.DefaultValue).Contains(column.ColumnName,
                                StringComparer.OrdinalIgnoreCase))
                            list.Add(row[column] != DBNull.Value ? row[column].ToString() : "");

                    List<DataRow> rows = null;
                    var str_keyHashRecord = string.Join(";zzz;", list);

                    if (keyRowsWithDupes.TryGetValue(str_keyHashRecord, out rows))
                        rows.Add(row);
                    else
                        keyRowsWithDupes.Add(str_keyHashRecord, new List<DataRow> {row});
                }

            if (subsetTable.Rows.Count > 0)
                foreach (DataRow row in subsetTable.Rows)
                {
                    var list = new List<string>();

                    foreach (DataColumn column in subsetTable.Columns)
                        list.Add(row[column] != DBNull.Value ? row[column].ToString() : "");

                    var item = string.Join(";zzz;", list);

                    if (false == keyRowsWithDupes1.Contains(item))
                        keyRowsWithDupes1.Add(item);
                }

            foreach (var kvp in keyRowsWithDupes)
                if (false == keyRowsWithDupes1.Contains(kvp.Key))
                    foreach (var removeFromDR in kvp.Value)
                        resultTable.Remove(removeFromDR);
        }

        // The delete runs as a separate BulkOperation with the same connection, transaction and
        // batch size. The remaining rows are its source, and each non-subset column is mapped with
        // the flag argument set to true.
        var tempBulk = new BulkOperation();

        tempBulk.DataSource = resultTable;
        tempBulk.Connection = context.RefManager.Connection;
        tempBulk.BatchSize = context.BulkOperation.BatchSize;
        tempBulk.Transaction = context.Transaction;
        tempBulk.DestinationTableName = context.BulkOperation.Context.DestinationTableName;

        foreach (DataColumn column in destinationDataTable.Columns)
            if (false == isAuditMirroring ||
                false == context.BulkOperation.Context.SubsetKeyColumns.Select(i => SubsetBulkOperationBase.SubsetPrefix + i.DefaultValue).Contains(column.ColumnName,
                    StringComparer.OrdinalIgnoreCase))
                tempBulk.ColumnMappings.Add(column.ColumnName, true);

        tempBulk.BulkDelete();
    }

    public override void PrepareUpdate(BulkContext context, DbCommand command)
    {
        Handlers.AppendUpdateCommand(context, command);
    }

    public override void PopulateUpdate(BulkContext context, DbCommand command)
    {
        Handlers.BindInsertValues(context, command);
    }

    /// <summary>
    /// Same flow as FinishInsert: results are read only for audit validation or key output, and
    /// otherwise the command runs as a non-query.
    /// </summary>
    public override void FinishUpdate(BulkContext context, DbCommand command)
    {
        var bulkOperation = context.BulkOperation;

        var hasOutput = bulkOperation.Context.SourcePrimaryKey.Count > 0 &&
                        bulkOperation.ActionType != BulkOperationActionType.Delete;

        if (bulkOperation.RequiresRowsAffectedValidation || hasOutput)
        {
            var ds1 = ExecuteDataSet(command, bulkOperation);

            if (bulkOperation.RequiresRowsAffectedValidation)
                BuildAuditEntries(bulkOperation, ds1);

            if (hasOutput)
            {
                ds1.Tables[ds1.Tables.Count - 1].TableName = bulkOperation.ActionType.ToString();
                ApplyResultsToEntities(context, ds1);
            }
        }
        else
        {
            ExecuteCommand(command, bulkOperation);
        }
    }

    /// <summary>
    /// Generic pair of a primary value and an optional secondary one. BuildAuditEntries puts a
    /// first-table row, or an unmatched audit row, in Primary and the matching audit row in
    /// Secondary.
    /// </summary>
    public class RowPair<T0, T1>
    {
        public T0 Primary;
        public T1 Secondary;

        public RowPair()
        {
        }

        public RowPair(T0 primary)
        {
            Primary = primary;
        }

        public RowPair(T0 primary, T1 secondary)
        {
            Primary = primary;
            Secondary = secondary;
        }
    }
}
