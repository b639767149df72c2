/*
 * Carries out the SQL Server side of a bulk operation as a BulkExecutor: it copies source rows
 * either straight into the destination table or into a temporary table through a late-bound
 * bulk-copy object, then runs delete, insert, merge, update and synchronize commands whose SQL a
 * shared BulkSqlBuilder2 writes. Each of those actions has Prepare (builds SQL), Populate (binds
 * parameters) and Finish (runs it) methods, and Finish loads a result table only when audit
 * validation or output columns need one, otherwise it just counts affected rows. Result tables
 * feed row counters, audit entries and values written back into the source through ZZZ_Index. All
 * command execution goes through LoadDataTable or ExecuteCountedCommand, which log when SQL time
 * tracking is on and pass transient DbExceptions to a retry helper. Temporary tables created here
 * are recorded in the context's TemporaryTables map, which DropTemporaryTables later walks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using Z.BulkOperations;

/// <summary>
/// The retry callbacks in LoadDataTableCore and ExecuteCountedCommandCore call back through the
/// virtual LoadDataTable and ExecuteCountedCommand, so an override of those methods also sees every
/// retry attempt.
/// </summary>
internal class BulkCopyProvider : BulkExecutor
{
    /// <summary>
    /// One builder serves every Build, Prepare and Populate call in this class; each call writes
    /// SQL text or parameters into the command it is handed.
    /// </summary>
    private readonly BulkSqlBuilder2 sqlBuilder = new BulkSqlBuilder2();

    #region Connection

    /// <summary>
    /// The holder's Connection serves OnActionFinished and DropTemporaryTables, so those commands
    /// run through RetryingConnectionInit rather than the context.ConnectionInfo.Connection used by
    /// the other methods.
    /// </summary>
    public override ConnectionHolder CreateConnectionScope(BulkContext context)
    {
        return new RetryingConnectionInit(context.BulkOperation);
    }

    #endregion

    #region OnActionFinished

    /// <summary>
    /// Sends SET IDENTITY_INSERT ... OFF for the destination table. Any exception is caught and,
    /// when tracking is on, only logged, so a failure here never stops the operation.
    /// </summary>
    public override void OnActionFinished(BulkContext context)
    {
        using (var connectionScope = CreateConnectionScope(context))
        using (var command = connectionScope.Connection.CreateCommand())
        {
            command.CommandTimeout = context.BulkOperation.Context.BulkCopyTimeout;
            command.Transaction = context.Transaction;

            if (context.BulkOperation.ShouldTrackSqlTime())
            {
                context.BulkOperation.LogExecutingCommand(command);
            }

            try
            {
                // The placeholder is replaced by plain string substitution, so
                // DestinationTableName goes into the SQL exactly as stored; for example
                // [dbo].[Orders] yields SET IDENTITY_INSERT [dbo].[Orders] OFF;.
                command.CommandText = @"SET IDENTITY_INSERT @(Model.DestinationTableName) OFF;"
                    .Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.DestinationTableName);

                var rowAffected = command.ExecuteNonQuery();

                if (context.BulkOperation.ShouldTrackSqlTime())
                {
                    context.BulkOperation.LogExecutedCommand(command, rowAffected.ToString());
                }
            }
            catch (Exception ex)
            {
                if (context.BulkOperation.ShouldTrackSqlTime())
                {
                    context.BulkOperation.LogException(ex);
                }
            }
        }
    }

    #endregion

    #region BuildCommand

    /// <summary>
    /// Gives the caller's command the context transaction and the bulk-copy timeout, then has the
    /// builder write the count query into it.
    /// </summary>
    public override DbCommand BuildCommand(BulkContext context, DbCommand command)
    {
        command.Transaction = context.Transaction;
        command.CommandTimeout = context.BulkOperation.Context.BulkCopyTimeout;
        sqlBuilder.BuildCountCommand(context, command);

        return command;
    }

    /// <summary>
    /// Creates the command on the context connection; the transaction and timeout are set again by
    /// the overload it calls, so both paths end with the same settings.
    /// </summary>
    public override DbCommand BuildCommand(BulkContext context)
    {
        var command = context.ConnectionInfo.Connection.CreateCommand();
        command.Transaction = context.Transaction;
        command.CommandTimeout = context.BulkOperation.Context.BulkCopyTimeout;

        return BuildCommand(context, command);
    }

    #endregion

    #region OnCustomAction

    /// <summary>
    /// Reads only the first result row: if countGroupBy differs from count, for example count 10
    /// and countGroupBy 9, some key occurs more than once and the operation stops with an
    /// exception. An empty table throws from Rows[0] instead.
    /// </summary>
    public override void OnResultTable(DataTable table)
    {
        var row = table.Rows[0];
        if (Convert.ToInt32(row["countGroupBy"]) != Convert.ToInt32(row["count"]))
        {
            throw new Exception("Oops! The options `ValidateNoDuplicateKey` is enabled, and some duplicate rows with the same key were found.");
        }
    }

    /// <summary>
    /// Runs the count command through LoadDataTable, so transient errors get the same retry
    /// handling as other loads, then checks the first row for duplicate keys.
    /// </summary>
    public override void OnCustomAction(BulkContext context)
    {
        using (var command = BuildCommand(context))
        {
            var table = LoadDataTable(command, context.BulkOperation, 0);
            OnResultTable(table);
        }
    }

    #endregion

    #region Misc

    public void PrepareBulkOperation(BulkOperation bulkOperation)
    {
    }

    /// <summary>
    /// Blocks the calling thread for BatchDelayIntervalValue; the context argument is not read.
    /// </summary>
    public void DelayBetweenBatches2(BulkContext context, BulkOperation bulkOperation)
    {
        Thread.Sleep(bulkOperation.BatchDelayIntervalValue);
    }

    #endregion

    #region WriteAuditEntries

    /// <summary>
    /// Walks the output rows of a DML command, adding one to the Total counter for each row and one
    /// to the counter matching its $action value (INSERT, UPDATE, DELETE or SOFTDELETE). For those
    /// actions it also builds an AuditEntry whose values come from columns named after each audit
    /// column's DefaultValue plus a _zzzinserted (new value) or _zzzdeleted (old value) suffix.
    /// </summary>
    public void WriteAuditEntries(BulkOperation bulkOperation, DataTable table)
    {
        foreach (DataRow row in table.Rows)
        {
            AuditEntry auditEntry = null;

            // Counted before $action is tested, so rows with any other action value still raise
            // Total.
            bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Total, 1);

            if (row["$action"].ToString() == "INSERT")
            {
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Inserted, 1);
                auditEntry = new AuditEntry
                {
                    TableName = bulkOperation.Context.DestinationTableName,
                    Date = DateTime.Now,
                    Action = AuditActionType.Insert,
                    Values = new List<AuditEntryItem>()
                };

                // Inserts read InsertAuditColumns and record only new values; the other three
                // actions read AuditColumns.
                foreach (var column in bulkOperation.Context.InsertAuditColumns)
                {
                    // Lookup is by column name: a DefaultValue of Price reads column
                    // Price_zzzinserted, and a column missing from the result throws from the
                    // DataRow indexer.
                    var newValue = row[column.DefaultValue + "_zzzinserted"];
                    auditEntry.Values.Add(new AuditEntryItem { ColumnName = column.DefaultValue, NewValue = newValue });
                }
            }
            else if (row["$action"].ToString() == "UPDATE")
            {
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Updated, 1);
                auditEntry = new AuditEntry
                {
                    TableName = bulkOperation.Context.DestinationTableName,
                    Date = DateTime.Now,
                    Action = AuditActionType.Update,
                    Values = new List<AuditEntryItem>()
                };

                foreach (var column in bulkOperation.Context.AuditColumns)
                {
                    var newValue = row[column.DefaultValue + "_zzzinserted"];
                    // Updates record both images, the _zzzdeleted value from before the change as
                    // OldValue and the _zzzinserted value after it as NewValue.
                    var oldValue = row[column.DefaultValue + "_zzzdeleted"];
                    auditEntry.Values.Add(new AuditEntryItem { ColumnName = column.DefaultValue, OldValue = oldValue, NewValue = newValue });
                }
            }
            else if (row["$action"].ToString() == "DELETE")
            {
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Deleted, 1);
                auditEntry = new AuditEntry
                {
                    TableName = bulkOperation.Context.DestinationTableName,
                    Date = DateTime.Now,
                    Action = AuditActionType.Delete,
                    Values = new List<AuditEntryItem>()
                };

                // Deletes have no new image, so only OldValue is filled.
                foreach (var column in bulkOperation.Context.AuditColumns)
                {
                    var oldValue = row[column.DefaultValue + "_zzzdeleted"];
                    auditEntry.Values.Add(new AuditEntryItem { ColumnName = column.DefaultValue, OldValue = oldValue });
                }
            }
            else if (row["$action"].ToString() == "SOFTDELETE")
            {
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.SoftDeleted, 1);
                auditEntry = new AuditEntry
                {
                    TableName = bulkOperation.Context.DestinationTableName,
                    Date = DateTime.Now,
                    Action = AuditActionType.SoftDelete,
                    Values = new List<AuditEntryItem>()
                };

                // Like updates, soft deletes record both the _zzzdeleted old value and the
                // _zzzinserted new value for each audit column.
                foreach (var column in bulkOperation.Context.AuditColumns)
                {
                    var oldValue = row[column.DefaultValue + "_zzzdeleted"];
                    var newValue = row[column.DefaultValue + "_zzzinserted"];
                    auditEntry.Values.Add(new AuditEntryItem { ColumnName = column.DefaultValue, OldValue = oldValue, NewValue = newValue });
                }
            }

            if (bulkOperation.IsAuditDisabled)
            {
                bulkOperation.AuditBag.Add(auditEntry);
            }
        }
    }

    #endregion

    #region ExecuteBulkCopy

    /// <summary>
    /// Copies straight into the destination on the context connection and transaction;
    /// OnSimpleAction reaches the copy through this overridable entry.
    /// </summary>
    public virtual void ExecuteBulkCopy(BulkContext context)
    {
        BulkCopyToServer(context, context.ConnectionInfo.Connection, context.Transaction);
    }

    /// <summary>
    /// A null connection falls back to the context connection; the transaction is passed on as
    /// given, null included.
    /// </summary>
    public void BulkCopyToServer(BulkContext context, DbConnection connection, DbTransaction transaction)
    {
        var bulkOperation = context.BulkOperation;
        if (connection == null)
        {
            connection = context.ConnectionInfo.Connection;
        }

        var options = bulkOperation.CommandTimeout ??
                      (bulkOperation.IsCheckConstraintOnInsertDisabled
                          ? (bulkOperation.InsertKeepIdentityValue
                                ? (int)(SqlBulkCopyOptions.FireTriggers | SqlBulkCopyOptions.KeepIdentity)
                                : (int)SqlBulkCopyOptions.FireTriggers)
                          : (bulkOperation.InsertKeepIdentityValue
                                ? (int)(SqlBulkCopyOptions.FireTriggers | SqlBulkCopyOptions.CheckConstraints | SqlBulkCopyOptions.KeepIdentity)
                                : (int)(SqlBulkCopyOptions.FireTriggers | SqlBulkCopyOptions.CheckConstraints)));

        // When identity values are kept and the destination has transaction information, schema
        // creation is turned off on the context before the copy begins.
        if (bulkOperation.InsertKeepIdentityValue)
        {
            if (bulkOperation.Context.DestinationInfo.TransactionInformation != null)
            {
                context.DisableSchemaCreation = true;
            }
        }

        // The copier is dynamic, so every property and method used below is resolved at run time
        // and a misspelled member fails only when that line executes.
        dynamic sqlBulkCopy = BulkCopyDelegates.CreateSqlBulkCopy(bulkOperation, connection, options, transaction);

        using (sqlBulkCopy)
        {
            sqlBulkCopy.BatchSize = bulkOperation.Context.BatchSize;
            sqlBulkCopy.BulkCopyTimeout = bulkOperation.Context.BulkCopyTimeout;
            sqlBulkCopy.DestinationTableName = bulkOperation.Context.DestinationTableName;

            // Keeping identity values copies SeparatorColumns, otherwise InsertableColumns; the
            // mappings and the data reader below are both built from this one list.
            var columns = context.BulkOperation.InsertKeepIdentityValue
                ? bulkOperation.Context.SeparatorColumns
                : bulkOperation.Context.InsertableColumns;

            // Mapping is by ordinal: source column i goes to the schema column of the i-th entry,
            // which matches because the reader's columns are projected from the same list in the
            // same order.
            for (var i = 0; i < columns.Count; i++)
            {
                var t = columns[i];
                sqlBulkCopy.ColumnMappings.Add(i, t.SchemaColumn.Name);
            }

            // With a delay interval set, NotifyAfter equals the batch size; for example BatchSize
            // 5000 raises the copier's progress notification every 5000 rows.
            if (bulkOperation.BatchDelayIntervalValue > 0)
            {
                sqlBulkCopy.NotifyAfter = bulkOperation.Context.BatchSize;
            }

            if (bulkOperation.ShouldTrackSqlTime())
                bulkOperation.Log_AddLogExecutingBulkCopy(sqlBulkCopy);

            // The returned flag chooses between the two GetDataReader overloads below.
            var hasGeography = SqlServerSchemaProvider.ApplyGeographyFlags(bulkOperation, columns);

            IDataReader dr = null;

            if (hasGeography)
            {
                dr = context.SourceInformation.GetDataReader(columns.Select(column => column.Metadata), hasGeography);
            }
            else
            {
                dr = context.SourceInformation.GetDataReader(columns.Select(column => column.Metadata));
            }

            // Sends the whole reader to the server in chunks of BatchSize rows.
            sqlBulkCopy.WriteToServer(dr);

            if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.Log_AddLogExecutedBulkCopy(sqlBulkCopy);
        }
    }

    #endregion

    #region LoadDataTable

    /// <summary>
    /// Overridable entry; the retry path in LoadDataTableCore reenters here with the next retry
    /// count.
    /// </summary>
    public virtual DataTable LoadDataTable(DbCommand command, BulkOperation bulkOperation, int retryCount = 0)
    {
        return LoadDataTableCore(command, bulkOperation, retryCount);
    }

    /// <summary>
    /// Fills a DataSet with every result set of the command and reduces it to one table through
    /// MergeResultTables. A transient DbException with RetryCount above zero goes to
    /// RetryOnTransientError, which gets the current retryCount and a callback that reruns the
    /// load; any other DbException is logged when tracking is on and rethrown unchanged.
    /// </summary>
    public DataTable LoadDataTableCore(DbCommand command, BulkOperation bulkOperation, int retryCount = 0)
    {
        try
        {
            var ds = new DataSet();
            if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.LogExecutingCommand(command);

            using (var adapter = AdapterFactory.CreateSqlAdapterForCommand(bulkOperation, command))
            {
                adapter.Fill(ds);
            }

            var dt = MergeResultTables(ds, command, bulkOperation, retryCount);

            return dt;
        }
        catch (DbException ex)
        {
            if (DbExceptionExtensions.IsTransient(ex) && bulkOperation.RetryCount > 0)
            {
                return SqlServerSchemaProvider.RetryOnTransientError(bulkOperation, retryCount, ex, retry => LoadDataTable(command, bulkOperation, retry));
            }

            if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.LogFailedCommand(ex);
            throw;
        }
    }

    /// <summary>
    /// Reduces the DataSet to the single table callers process. With two result sets it either
    /// joins the second into the first by ZZZ_Index (update, merge or synchronize with no generated
    /// columns) or appends the second set's rows to the first (merge without skip columns, when
    /// validation or output columns need the rows).
    /// </summary>
    public DataTable MergeResultTables(DataSet ds, DbCommand command, BulkOperation bulkOperation, int retryCount = 0)
    {
        var dt = ds.Tables[0];

        // If this condition holds but the action is not Update, Merge or Synchronize, nothing is
        // merged and the merge branch below is not tried either.
        if (ds.Tables.Count == 2 && bulkOperation.Context.HasNoGeneratedColumns)
        {
            if (bulkOperation.ActionType == BulkOperationActionType.Update || bulkOperation.ActionType == BulkOperationActionType.Merge || bulkOperation.ActionType == BulkOperationActionType.Synchronize)
            {
                var table = ds.Tables[0];
                // Widens the first table with columns only the second one has, so the copy below
                // can assign every column of the second table by name.
                foreach (DataColumn column in ds.Tables[1].Columns)
                {
                    if (!table.Columns.Contains(column.ColumnName))
                    {
                        table.Columns.Add(column.ColumnName, column.DataType);
                    }
                }

                // Groups first-table rows by ZZZ_Index; several rows may share an index and each
                // of them receives the values.
                var dico = new Dictionary<int, List<DataRow>>();
                foreach (DataRow row in table.Rows)
                {
                    var index = Convert.ToInt32(row["ZZZ_Index"]);
                    if (!dico.ContainsKey(index))
                    {
                        dico.Add(index, new List<DataRow>());
                    }
                    dico[index].Add(row);
                }

                // For example a second-table row with ZZZ_Index 3 overwrites its columns in every
                // first-table row with index 3; when no first-table row has index 3 it is imported
                // as a new row.
                foreach (DataRow row in ds.Tables[1].Rows)
                {
                    var index = Convert.ToInt32(row["ZZZ_Index"]);
                    if (!dico.ContainsKey(index))
                    {
                        dt.ImportRow(row);
                    }
                    else
                    {
                        foreach (var origRow in dico[index])
                        {
                            foreach (DataColumn column in ds.Tables[1].Columns)
                            {
                                origRow[column.ColumnName] = row[column];
                            }
                        }
                    }
                }
                // Dropping the second table leaves one, so the ZZZ_Index search below is skipped
                // and the merged first table is returned.
                ds.Tables.RemoveAt(1);
            }
        }
        else if (ds.Tables.Count == 2 && bulkOperation.ActionType == BulkOperationActionType.Merge)
        {
            // Rows are appended only when MergeSkipColumns is empty and validation or output
            // columns need them; otherwise both tables stay and the search below picks the result.
            if (bulkOperation.Context.MergeSkipColumns.Count == 0)
            {
                if (bulkOperation.RequiresRowsAffectedValidation || bulkOperation.Context.OutputColumns.Count > 0)
                {
                    foreach (DataColumn column in ds.Tables[1].Columns)
                    {
                        if (!dt.Columns.Contains(column.ColumnName))
                        {
                            dt.Columns.Add(column.ColumnName, column.DataType);
                        }
                    }

                    foreach (DataRow row in ds.Tables[1].Rows)
                    {
                        dt.ImportRow(row);
                    }

                    ds.Tables.RemoveAt(1);
                }
            }
        }

        // With two or more tables left, the first in DataSet order that has a ZZZ_Index column
        // becomes the result; if none has one, the first table is kept.
        if (ds.Tables.Count > 1)
        {
            foreach (DataTable t in ds.Tables)
            {
                if (t.Columns.Contains("ZZZ_Index"))
                {
                    dt = t;
                    break;
                }
            }
        }

        if (bulkOperation.ShouldTrackSqlTime())
        {
            // The logged count is that of the chosen table only.
            bulkOperation.LogExecutedCommand(command, dt.Rows.Count + " rows");
        }

        return dt;
    }

    #endregion

    #region ExecuteCountedCommand

    /// <summary>
    /// Overridable entry; ExecuteCountedCommandCore's retry path reenters here with the next retry
    /// count.
    /// </summary>
    public virtual int ExecuteCountedCommand(DbCommand command, BulkOperation bulkOperation, int retryCount = 0)
    {
        return ExecuteCountedCommandCore(command, bulkOperation, retryCount);
    }

    /// <summary>
    /// Runs the command with ExecuteNonQuery and returns the affected-row count the provider
    /// reports. Transient DbExceptions go to RetryOnTransientError when RetryCount is above zero;
    /// other DbExceptions are logged when tracking is on and rethrown.
    /// </summary>
    public int ExecuteCountedCommandCore(DbCommand command, BulkOperation bulkOperation, int retryCount = 0)
    {
        try
        {
            if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.LogExecutingCommand(command);

            var rowAffected = command.ExecuteNonQuery();
            if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.LogExecutedCommand(command, rowAffected.ToString());
            return rowAffected;
        }
        catch (DbException ex)
        {
            if (DbExceptionExtensions.IsTransient(ex) && bulkOperation.RetryCount > 0)
            {
                return SqlServerSchemaProvider.RetryOnTransientError(bulkOperation, retryCount, ex, retry => ExecuteCountedCommand(command, bulkOperation, retry));
            }

            if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.LogFailedCommand(ex);
            throw;
        }
    }

    #endregion

    #region WriteToServer

    /// <summary>
    /// Fills the temporary table on the context connection and transaction, starting at retry count
    /// zero; the core's bool result is discarded.
    /// </summary>
    public virtual void WriteToServer(BulkContext context)
    {
        WriteToServerCore(context, context.ConnectionInfo.Connection, context.Transaction, 0);
    }

    /// <summary>
    /// Copies source rows into the temporary table context.FullTableName. Deletes send only key
    /// columns (DeleteKeyColumns when any exist, else PrimaryKeyColumns); every other action sends
    /// TemporaryTableColumns.
    /// </summary>
    public bool WriteToServerCore(BulkContext context, DbConnection connection, DbTransaction transaction, int retryCount = 0)
    {
        var bulkOperation = context.BulkOperation;

        var columns = bulkOperation.ActionType == BulkOperationActionType.Delete
            ? (bulkOperation.Context.DeleteKeyColumns.Count > 0 ? bulkOperation.Context.DeleteKeyColumns : bulkOperation.Context.PrimaryKeyColumns)
            : bulkOperation.Context.TemporaryTableColumns;

        if (connection == null)
        {
            connection = context.ConnectionInfo.Connection;
        }

        try
        {
            // A retry first empties the temporary table, so rows the failed attempt already wrote
            // are not copied a second time.
            if (retryCount > 0)
            {
                using (var command = connection.CreateCommand())
                {
                    command.Connection = connection;
                    command.Transaction = transaction;

                    command.CommandText = @"TRUNCATE TABLE " + context.FullTableName;
                    ExecuteCountedCommand(command, bulkOperation, retryCount);
                }
            }

            dynamic sqlBulkCopy;
            // TableLock is asked for only when UseTableLock is set and the temporary table is not
            // held in memory; otherwise default options apply.
            if (bulkOperation.UseTableLock && bulkOperation.TemporaryTableIsMemory == false)
            {
                sqlBulkCopy = BulkCopyDelegates.CreateSqlBulkCopy(bulkOperation, connection, (int)SqlBulkCopyOptions.TableLock, transaction);
            }
            else
            {
                sqlBulkCopy = BulkCopyDelegates.CreateSqlBulkCopy(bulkOperation, connection, (int)SqlBulkCopyOptions.Default, transaction);
            }

            using (sqlBulkCopy)
            {
                sqlBulkCopy.BatchSize = bulkOperation.Context.TemporaryTableBatchSize;
                sqlBulkCopy.BulkCopyTimeout = bulkOperation.Context.BulkCopyTimeout;
                sqlBulkCopy.DestinationTableName = context.FullTableName;

                // Maps by ordinal to each column's TableName; the reader below is projected from
                // the same list, so positions line up.
                for (var i = 0; i < columns.Count; i++)
                {
                    var t = columns[i];
                    sqlBulkCopy.ColumnMappings.Add(i, t.TableName);
                }

                if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.Log_AddLogExecutingBulkCopy(sqlBulkCopy);

                var hasGeography = SqlServerSchemaProvider.ApplyGeographyFlags(bulkOperation, columns);

                IDataReader dr = null;

                if (hasGeography)
                {
                    dr = context.SourceInformation.GetDataReader(columns.Select(column => column.Metadata), hasGeography);
                }
                else
                {
                    dr = context.SourceInformation.GetDataReader(columns.Select(column => column.Metadata));
                }

                sqlBulkCopy.WriteToServer(dr);
                if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.Log_AddLogExecutedBulkCopy(sqlBulkCopy);
            }
        }
        catch (DbException ex)
        {
            if (DbExceptionExtensions.IsTransient(ex) && bulkOperation.RetryCount > 0)
            {
                // The retry reruns this core method directly with the original connection and
                // transaction, and its result is returned in place of this attempt's.
                return SqlServerSchemaProvider.RetryOnTransientError(bulkOperation, retryCount, ex, retry => WriteToServerCore(context, connection, transaction, retry));
            }

            if (bulkOperation.ShouldTrackSqlTime()) bulkOperation.LogFailedCommand(ex);
            throw;
        }

        return true;
    }

    /// <summary>
    /// Writes output values back into the source: each result row's ZZZ_Index picks the source
    /// item, and each output column's value is read from its DefaultValue plus _zzzinserted. For
    /// example a row with ZZZ_Index 7 and Id_zzzinserted 42 sets the Id metadata of source item 7
    /// to 42.
    /// </summary>
    internal void SetInsertedValues(BulkContext context, DataTable dtOut)
    {
        var bulkOperation = context.BulkOperation;
        foreach (DataRow row in dtOut.Rows)
        {
            var myIndex = Convert.ToInt32(row["ZZZ_Index"]);

            foreach (var prop in bulkOperation.Context.OutputColumns)
            {
                var myValue = row[prop.DefaultValue + "_zzzinserted"];
                context.SourceInformation.SetValue(myIndex, prop.Metadata, myValue);
            }
        }
    }

    #endregion

    #region Simple

    /// <summary>
    /// The simple path copies directly into the destination table.
    /// </summary>
    public override void OnSimpleAction(BulkContext context)
    {
        ExecuteBulkCopy(context);
    }

    /// <summary>
    /// The prepared path fills the temporary table named by context.FullTableName.
    /// </summary>
    public override void OnPreparedAction(BulkContext context)
    {
        WriteToServer(context);
    }

    #endregion

    #region Delete

    /// <summary>
    /// The builder writes the delete SQL into the command; PopulateDelete then binds its
    /// parameters.
    /// </summary>
    public override void PrepareDelete(BulkContext context, DbCommand command)
    {
        sqlBuilder.BuildDeleteCommand(context, command);
    }

    public override void PopulateDelete(BulkContext context, DbCommand command)
    {
        sqlBuilder.BindBulkParameters(context, command);
    }

    /// <summary>
    /// Stores the table when StoreResultTable is set, writes audit entries when validation is
    /// required, and pushes output values back into the source unless the action type is Delete.
    /// </summary>
    public override void OnDeleteResult(BulkContext context, DataTable table)
    {
        if (context.BulkOperation.Context.StoreResultTable)
        {
            context.ResultTable = table;
        }

        if (context.BulkOperation.RequiresRowsAffectedValidation)
        {
            WriteAuditEntries(context.BulkOperation, table);
        }

        if (context.BulkOperation.Context.OutputColumns.Count > 0 && context.BulkOperation.ActionType != BulkOperationActionType.Delete)
        {
            SetInsertedValues(context, table);
        }
    }

    /// <summary>
    /// The result set is read only when validation or StoreResultTable needs it; otherwise the
    /// command runs for its affected-row count, which is not used here.
    /// </summary>
    public override void FinishDelete(BulkContext context, DbCommand command)
    {
        if (context.BulkOperation.RequiresRowsAffectedValidation || context.BulkOperation.Context.StoreResultTable)
        {
            var table = LoadDataTable(command, context.BulkOperation, 0);
            OnDeleteResult(context, table);
            return;
        }

        ExecuteCountedCommand(command, context.BulkOperation, 0);
    }

    #endregion

    #region DropTemporaryTables

    /// <summary>
    /// Drops every table recorded in TemporaryTables, using the holder's connection and the context
    /// transaction. The entries are copied to a list first and a failed DROP is ignored so the
    /// remaining tables are still tried; entries are not removed from the map here.
    /// </summary>
    public override void DropTemporaryTables(BulkContext context)
    {
        using (var connectionScope = CreateConnectionScope(context))
        using (var command = connectionScope.Connection.CreateCommand())
        {
            command.CommandTimeout = context.BulkOperation.Context.BulkCopyTimeout;
            command.Transaction = context.Transaction;

            var droppedTableList = context.BulkOperation.Context.TemporaryTables.ToList();
            foreach (var kvp in droppedTableList)
            {
                try
                {
                    command.CommandText = "DROP TABLE " + kvp.Key;
                    command.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    //do nothing
                }
            }
        }
    }

    #endregion

    #region Insert

    public override void PrepareInsert(BulkContext context, DbCommand command)
    {
        sqlBuilder.BuildInsertCommand(context, command);
    }

    public override void PopulateInsert(BulkContext context, DbCommand command)
    {
        sqlBuilder.BindBulkParametersForUpdate(context, command);
    }

    /// <summary>
    /// Audits and writes back output values; unlike the delete, merge and update handlers it never
    /// sets ResultTable.
    /// </summary>
    public override void OnInsertResult(BulkContext context, DataTable table)
    {
        if (context.BulkOperation.RequiresRowsAffectedValidation)
        {
            WriteAuditEntries(context.BulkOperation, table);
        }

        if (context.BulkOperation.Context.OutputColumns.Count > 0 && context.BulkOperation.ActionType != BulkOperationActionType.Delete)
        {
            SetInsertedValues(context, table);
        }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so a table is loaded when validation is required, or when
    /// output columns exist and the action is not Delete.
    /// </summary>
    public override void FinishInsert(BulkContext context, DbCommand command)
    {
        if (context.BulkOperation.RequiresRowsAffectedValidation
            || context.BulkOperation.Context.OutputColumns.Count > 0 && context.BulkOperation.ActionType != BulkOperationActionType.Delete)
        {
            var table = LoadDataTable(command, context.BulkOperation, 0);
            OnInsertResult(context, table);
            return;
        }

        ExecuteCountedCommand(command, context.BulkOperation, 0);
    }

    #endregion

    #region Merge

    /// <summary>
    /// The builder writes the merge SQL; PopulateMerge binds its parameters before FinishMerge runs
    /// it.
    /// </summary>
    public override void PrepareMerge(BulkContext context, DbCommand command)
    {
        sqlBuilder.BuildMergeCommand(context, command);
    }

    public override void PopulateMerge(BulkContext context, DbCommand command)
    {
        sqlBuilder.BindBulkParametersForMerge(context, command);
    }

    /// <summary>
    /// Same handling as the delete and update results: store, audit, then write output values back.
    /// </summary>
    public override void OnMergeResult(BulkContext context, DataTable table)
    {
        if (context.BulkOperation.Context.StoreResultTable)
        {
            context.ResultTable = table;
        }

        if (context.BulkOperation.RequiresRowsAffectedValidation)
        {
            WriteAuditEntries(context.BulkOperation, table);
        }

        if (context.BulkOperation.Context.OutputColumns.Count > 0 && context.BulkOperation.ActionType != BulkOperationActionType.Delete)
        {
            SetInsertedValues(context, table);
        }
    }

    /// <summary>
    /// Same load-or-count choice as FinishInsert; without a table only the affected-row count is
    /// taken.
    /// </summary>
    public override void FinishMerge(BulkContext context, DbCommand command)
    {
        if (context.BulkOperation.RequiresRowsAffectedValidation
            || context.BulkOperation.Context.OutputColumns.Count > 0 && context.BulkOperation.ActionType != BulkOperationActionType.Delete)
        {
            var table = LoadDataTable(command, context.BulkOperation, 0);
            OnMergeResult(context, table);
            return;
        }

        ExecuteCountedCommand(command, context.BulkOperation, 0);
    }

    #endregion

    #region Synchronize

    /// <summary>
    /// When validation is required and the context has no generated columns, runs the builder's
    /// synchronize delete once and audits its output. It then runs the soft-delete command,
    /// repeating it until it reports nothing more to do.
    /// </summary>
    public override void OnActionStarting(BulkContext context)
    {
        var bulkOperation = context.BulkOperation;

        if (bulkOperation.RequiresRowsAffectedValidation)
        {
            if (bulkOperation.Context.HasNoGeneratedColumns)
            {
                using (var command = context.ConnectionInfo.Connection.CreateCommand())
                {
                    // These commands use TransactionValue, not the context transaction used elsewhere
                    // in this class.
                    command.Transaction = bulkOperation.TransactionValue;
                    command.CommandTimeout = bulkOperation.Context.BulkCopyTimeout;
                    sqlBuilder.BuildSynchronizeDeleteCommand(context, command);
                    sqlBuilder.ResetIndexRangeParameters(context, command);

                    var table = LoadDataTable(command, bulkOperation, 0);

                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        WriteAuditEntries(bulkOperation, table);
                    }
                }
            }
        }

        using (var command = context.ConnectionInfo.Connection.CreateCommand())
        {
            command.Transaction = bulkOperation.TransactionValue;
            command.CommandTimeout = bulkOperation.Context.BulkCopyTimeout;
            sqlBuilder.BuildSoftDeleteCommand(context, command);
            sqlBuilder.ResetIndexRangeParameters(context, command);

            // A non-empty SynchronizeSoftDeleteFormula forces hasMore to false after the first
            // pass, so the loop runs exactly once.
            var isSoftDelete = !string.IsNullOrEmpty(bulkOperation.SynchronizeSoftDeleteFormula);
            var hasMore = true;

            // Each pass reruns the same command text and parameters; without a formula the counted
            // path repeats while rows are affected, for example counts 1000, 1000, 0 stop after
            // the third pass.
            while (hasMore)
            {
                // This audited path is taken only when generated columns exist, since the
                // no-generated-columns case was audited above.
                if (bulkOperation.RequiresRowsAffectedValidation && !bulkOperation.Context.HasNoGeneratedColumns)
                {
                    var table = LoadDataTable(command, bulkOperation, 0);

                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        WriteAuditEntries(bulkOperation, table);
                    }

                    hasMore = table.Rows.Count > 1 && !isSoftDelete;
                }
                else
                {
                    hasMore = ExecuteCountedCommand(command, bulkOperation, 0) > 0 && !isSoftDelete;
                }
            }
        }
    }

    #endregion

    #region TemporaryTable

    /// <summary>
    /// Gives the command the context transaction and the bulk-copy timeout, then has the builder
    /// write the statement that creates the temporary table.
    /// </summary>
    public override DbCommand CreateTemporaryTableCommand(BulkContext context, DbCommand command)
    {
        command.Transaction = context.Transaction;
        command.CommandTimeout = context.BulkOperation.Context.BulkCopyTimeout;
        sqlBuilder.BuildCreateTempTableCommand(context, command);

        return command;
    }

    /// <summary>
    /// Creates the command on the context connection before delegating, so the create runs on the
    /// same connection the copy into FullTableName uses.
    /// </summary>
    public override DbCommand CreateTemporaryTableCommand(BulkContext context)
    {
        var command = context.ConnectionInfo.Connection.CreateCommand();
        command.Transaction = context.Transaction;
        command.CommandTimeout = context.BulkOperation.Context.BulkCopyTimeout;

        return CreateTemporaryTableCommand(context, command);
    }

    /// <summary>
    /// Creates the temporary table, then records FullTableName in TemporaryTables so
    /// DropTemporaryTables will drop it later.
    /// </summary>
    public override void OnRetrieveAction(BulkContext context)
    {
        using (var command = CreateTemporaryTableCommand(context))
        {
            ExecuteCountedCommand(command, context.BulkOperation, 0);
            context.BulkOperation.Context.TemporaryTables.TryAdd(context.FullTableName, context.FullTableName);
        }
    }

    /// <summary>
    /// The builder writes the clear statement for the temporary table into the supplied command.
    /// </summary>
    public override DbCommand ClearTemporaryTableCommand(BulkContext context, DbCommand command)
    {
        command.Transaction = context.Transaction;
        command.CommandTimeout = context.BulkOperation.Context.BulkCopyTimeout;
        sqlBuilder.BuildClearTempTableCommand(context, command);

        return command;
    }

    public override DbCommand ClearTemporaryTableCommand(BulkContext context)
    {
        var command = context.ConnectionInfo.Connection.CreateCommand();
        command.Transaction = context.Transaction;
        command.CommandTimeout = context.BulkOperation.Context.BulkCopyTimeout;

        return ClearTemporaryTableCommand(context, command);
    }

    /// <summary>
    /// Runs the clear statement, then removes the name from TemporaryTables so DropTemporaryTables
    /// no longer issues a DROP for it.
    /// </summary>
    public override void OnSynchronizeAction(BulkContext context)
    {
        using (var command = ClearTemporaryTableCommand(context))
        {
            ExecuteCountedCommand(command, context.BulkOperation, 0);
            string removedTableName;
            context.BulkOperation.Context.TemporaryTables.TryRemove(context.FullTableName, out removedTableName);
        }
    }

    #endregion

    #region Update

    /// <summary>
    /// The builder writes the update SQL into the command; PopulateUpdate binds its parameters.
    /// </summary>
    public override void PrepareUpdate(BulkContext context, DbCommand command)
    {
        sqlBuilder.BuildUpdateCommand(context, command);
    }

    public override void PopulateUpdate(BulkContext context, DbCommand command)
    {
        sqlBuilder.BindBulkParametersForSynchronize(context, command);
    }

    /// <summary>
    /// Same handling as the delete and merge results: store, audit, then write output values back.
    /// </summary>
    public override void OnUpdateResult(BulkContext context, DataTable table)
    {
        if (context.BulkOperation.Context.StoreResultTable)
        {
            context.ResultTable = table;
        }

        if (context.BulkOperation.RequiresRowsAffectedValidation)
        {
            WriteAuditEntries(context.BulkOperation, table);
        }

        if (context.BulkOperation.Context.OutputColumns.Count > 0 && context.BulkOperation.ActionType != BulkOperationActionType.Delete)
        {
            SetInsertedValues(context, table);
        }
    }

    /// <summary>
    /// Same load-or-count choice as FinishInsert and FinishMerge.
    /// </summary>
    public override void FinishUpdate(BulkContext context, DbCommand command)
    {
        if (context.BulkOperation.RequiresRowsAffectedValidation
            || context.BulkOperation.Context.OutputColumns.Count > 0 && context.BulkOperation.ActionType != BulkOperationActionType.Delete)
        {
            var table = LoadDataTable(command, context.BulkOperation, 0);
            OnUpdateResult(context, table);
            return;
        }

        ExecuteCountedCommand(command, context.BulkOperation, 0);
    }

    #endregion
}
