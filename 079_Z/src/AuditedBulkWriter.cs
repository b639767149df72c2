/*
 * Writes batches of entities into a table through a reader opened directly on that table. For
 * delete, update and merge, each entity's primary key is sought on the table's key index, and the
 * matching record is deleted, updated or inserted in place; a plain insert appends new records.
 * Each BulkExecutor Finish hook hands the batch to its Process method, which walks entities from
 * StartIndex to EndIndex through EntityDataReaderSource. When RequiresRowsAffectedValidation is
 * set, that method adds to the operation's row counters and builds AuditEntry objects with old and
 * new column values. Store-generated values are copied back onto entities, either from the reader
 * after each write or, in ApplyGeneratedValues, from a DataTable of result rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using Z.BulkOperations;

internal class AuditedBulkWriter : BulkExecutor
{
    public void BeforeOperation(BulkOperation bulkOperation)
    {
    }

    /// <summary>
    /// Blocks the calling thread for BatchDelayIntervalValue milliseconds. Thread.Sleep treats 0 as
    /// giving up the rest of the time slice and -1 as waiting forever, and it throws for other
    /// negative values.
    /// </summary>
    public void ThrottleOperation(BulkContext info, BulkOperation bulkOperation)
    {
        // Delay in milliseconds
        Thread.Sleep(bulkOperation.BatchDelayIntervalValue);
    }

    /// <summary>
    /// Adds one audit entry per DataTable row to AuditBag, in row order. The "$action" column's
    /// text picks the kind of entry, and each column's values are read from result columns named
    /// after the property's DefaultValue plus a suffix. For example, an UPDATE row for a column
    /// Name reads Name_zzzdeleted as the old value and Name_zzzinserted as the new value.
    /// </summary>
    public void BuildAuditEntries(BulkOperation bulkOperation, DataTable dataTable)
    {
        foreach (DataRow dataRow in dataTable.Rows)
        {
            // AUDIT
            AuditEntry auditEntry = null;

            if (dataRow["$action"].ToString() == "INSERT")
            {
                auditEntry = new AuditEntry()
                {
                    TableName = bulkOperation.Context.Name,
                    Date = DateTime.Now,
                    Action = AuditActionType.Insert,
                    Values = new List<AuditEntryItem>()
                };

                // Inserts audit every non-identity column, and only the inserted-side value exists
                // for them.
                foreach (var item in bulkOperation.Context.NonIdentityPropertyInDatabaseList)
                {
                    var newValue = dataRow[$"{item.DefaultValue}_zzzinserted"];
                    auditEntry.Values.Add(new AuditEntryItem() { ColumnName = item.DefaultValue, NewValue = newValue });
                }
            }
            else if (dataRow["$action"].ToString() == "UPDATE")
            {
                auditEntry = new AuditEntry()
                {
                    TableName = bulkOperation.Context.Name,
                    Date = DateTime.Now,
                    Action = AuditActionType.Update,
                    Values = new List<AuditEntryItem>()
                };

                // Updates use the non-key columns, pairing each one's value before the change with
                // its value after.
                foreach (var item in bulkOperation.Context.NonPrimaryKeyPropertyInDatabaseList)
                {
                    var oldValue = dataRow[$"{item.DefaultValue}_zzzdeleted"];
                    var newValue = dataRow[$"{item.DefaultValue}_zzzinserted"];
                    auditEntry.Values.Add(new AuditEntryItem() { ColumnName = item.DefaultValue, OldValue = oldValue, NewValue = newValue });
                }
            }
            else if (dataRow["$action"].ToString() == "DELETE")
            {
                auditEntry = new AuditEntry()
                {
                    TableName = bulkOperation.Context.Name,
                    Date = DateTime.Now,
                    Action = AuditActionType.Delete,
                    Values = new List<AuditEntryItem>()
                };

                // Deletes record only the value that was removed, so NewValue stays unset.
                foreach (var item in bulkOperation.Context.NonPrimaryKeyPropertyInDatabaseList)
                {
                    var oldValue = dataRow[$"{item.DefaultValue}_zzzdeleted"];
                    auditEntry.Values.Add(new AuditEntryItem() { ColumnName = item.DefaultValue, OldValue = oldValue });
                }
            }

            bulkOperation.AuditBag.Add(auditEntry);
        }
    }

    /// <summary>
    /// The connection scope for this executor is an AlternateConnectionInit built from the current
    /// operation.
    /// </summary>
    public override ConnectionHolder CreateConnectionScope(BulkContext info)
    {
        return new AlternateConnectionInit(info.BulkOperation);
    }

    /// <summary>
    /// Deletes the table record whose primary key matches each entity in the batch. An entity whose
    /// key is not found is skipped without being counted. When validation is on, each delete adds 1
    /// to both the Total and Deleted counters, and its audit entry keeps the old values of the
    /// non-key columns.
    /// </summary>
    protected internal void ProcessDeleteRows(BulkContext info, DbCommand command)
    {
        AuditEntry auditEntry = null;

        // A command that already has text is reused as is; otherwise it is set to open the table
        // by name through its primary-key index so that SeekRecord can look up keys on that index.
        if (string.IsNullOrEmpty(command.CommandText))
        {
            command.CommandText = info.BulkOperation.Context.Name;
            command.CommandType = CommandType.TableDirect;
            SqlCeCommandAccessor.SetIndexName(command, info.BulkOperation.Context.PrimaryKeyConstraint.ConstraintName);
        }

        BulkOperation bulkOperation = info.BulkOperation;
        // One slot per key column, filled by each property's Ordinal, so the order of the values
        // matches the key order used for the seek. The array is reused for every entity.
        object[] values = new object[bulkOperation.Context.PrimaryKeyPropertyInEntityList.Count];

        using (DbDataReader reader = SqlCeCommandAccessor.ExecuteResultSet(command, 1))
        {
            // The bounds are inclusive: StartIndex 0 and EndIndex 9 give ten entities.
            for (int i = info.StartIndex; i <= info.EndIndex; i++)
            {
                info.EntityDataReaderSource.Reset();

                foreach (var item in bulkOperation.Context.PrimaryKeyPropertyInEntityList)
                    values[item.Ordinal] = info.EntityDataReaderSource.GetValue(item.Metadata);

                if (ReaderOperations.SeekRecord(reader, 1, values))
                {
                    // The seek positions the reader, and Read is needed before the current
                    // record's values can be read or the record deleted.
                    reader.Read();

                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Total, 1);
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Deleted, 1);

                        auditEntry = new AuditEntry()
                        {
                            TableName = bulkOperation.Context.Name,
                            Date = DateTime.Now,
                            Action = AuditActionType.Delete,
                            Values = new List<AuditEntryItem>()
                        };

                        if (bulkOperation.IsAuditDisabled)
                        {
                            bulkOperation.AuditBag.Add(auditEntry);
                        }

                        // The old values are read before DeleteRecord runs, because the record is
                        // gone once it has been deleted.
                        foreach (var prop in bulkOperation.Context.NonPrimaryKeyPropertyInDatabaseList)
                        {
                            object oldValue = reader.GetValue(prop.SchemaColumn.Ordinal);
                            auditEntry.Values.Add(new AuditEntryItem() { ColumnName = prop.DefaultValue, OldValue = oldValue });
                        }
                    }

                    ReaderOperations.DeleteRecord(reader);
                }
            }
        }
    }

    /// <summary>
    /// Appends one new record per entity in the batch. Identity columns are left out so the table
    /// assigns them. The record is built from the reader's shape, filled by schema ordinal, and
    /// inserted.
    /// </summary>
    protected internal void ProcessInsertRows(BulkContext info, DbCommand command)
    {
        AuditEntry auditEntry = null;

        // Unlike delete, update and merge, insert sets no index name, because no key seek is done.
        if (string.IsNullOrEmpty(command.CommandText))
        {
            command.CommandText = info.BulkOperation.Context.Name;
            command.CommandType = CommandType.TableDirect;
        }

        BulkOperation bulkOperation = info.BulkOperation;

        using (DbDataReader reader = SqlCeCommandAccessor.ExecuteResultSet(command, 1))
        {
            for (int i = info.StartIndex; i <= info.EndIndex; i++)
            {
                info.EntityDataReaderSource.Reset();

                IDataRecord values = ReaderOperations.CreateRecord(reader);

                // set values
                foreach (var property in bulkOperation.Context.NonIdentityPropertyInEntityList)
                {
                    int ordinal = property.SchemaColumn.Ordinal;
                    UpdatableRecordWriter.SetRecordValue(values, ordinal, info.EntityDataReaderSource.GetValue(property.Metadata));
                }

                // The code below reads the inserted row back from the reader only when validation
                // or store-generated columns are involved, and only in those cases is 2 passed
                // instead of 1.
                if (bulkOperation.RequiresRowsAffectedValidation || bulkOperation.Context.StoreGeneratedPropertyList.Count > 0)
                {
                    ReaderOperations.InsertRecord(reader, values, 2);
                }
                else
                {
                    ReaderOperations.InsertRecord(reader, values, 1);
                }

                // Each inserted row adds 1 to Total and 1 to Inserted. The audit values are read
                // after the insert, so they include whatever the table filled in.
                if (bulkOperation.RequiresRowsAffectedValidation)
                {
                    bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Total, 1);
                    bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Inserted, 1);

                    auditEntry = new AuditEntry()
                    {
                        TableName = bulkOperation.Context.Name,
                        Date = DateTime.Now,
                        Action = AuditActionType.Insert,
                        Values = new List<AuditEntryItem>()
                    };

                    if (bulkOperation.IsAuditDisabled)
                    {
                        bulkOperation.AuditBag.Add(auditEntry);
                    }

                    foreach (var prop in bulkOperation.Context.NonPrimaryKeyPropertyInDatabaseList)
                    {
                        object newValue = reader.GetValue(prop.SchemaColumn.Ordinal);
                        auditEntry.Values.Add(new AuditEntryItem() { ColumnName = prop.DefaultValue, NewValue = newValue });
                    }
                }

                // if reader return value, we need to refresh entity with those values
                if (bulkOperation.Context.StoreGeneratedPropertyList.Count > 0)
                {
                    foreach (var prop in bulkOperation.Context.StoreGeneratedPropertyList)
                    {
                        object newValue = reader.GetValue(prop.SchemaColumn.Ordinal);
                        info.EntityDataSourceList.SetValue(prop.Metadata, newValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Upserts each entity by primary key. A match is updated as in ProcessUpdateRows, but only
    /// with the columns the merge rules allow. A miss is inserted as in ProcessInsertRows, with the
    /// insert column filter applied. Counters and audit entries follow the branch taken: a match
    /// adds to Updated, a miss adds to Inserted, and both add to Total.
    /// </summary>
    protected internal void ProcessMergeRows(BulkContext info, DbCommand command)
    {
        if (string.IsNullOrEmpty(command.CommandText))
        {
            command.CommandText = info.BulkOperation.Context.Name;
            command.CommandType = CommandType.TableDirect;
            SqlCeCommandAccessor.SetIndexName(command, info.BulkOperation.Context.PrimaryKeyConstraint.ConstraintName);
        }

        BulkOperation bulkOperation = info.BulkOperation;
        object[] values = new object[bulkOperation.Context.PrimaryKeyPropertyInEntityList.Count];

        using (DbDataReader reader = SqlCeCommandAccessor.ExecuteResultSet(command, 1))
        {
            for (int i = info.StartIndex; i <= info.EndIndex; i++)
            {
                info.EntityDataReaderSource.Reset();

                foreach (var item in bulkOperation.Context.PrimaryKeyPropertyInEntityList)
                    values[item.Ordinal] = info.EntityDataReaderSource.GetValue(item.Metadata);

                // True when a record with these key values exists, which sends the entity down the
                // update branch; false falls through to the insert branch below.
                if (ReaderOperations.SeekRecord(reader, 1, values))
                {
                    reader.Read();

                    AuditEntry auditEntry = null;

                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Total, 1);
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Updated, 1);

                        auditEntry = new AuditEntry()
                        {
                            TableName = bulkOperation.Context.Name,
                            Date = DateTime.Now,
                            Action = AuditActionType.Update,
                            Values = new List<AuditEntryItem>()
                        };

                        if (bulkOperation.IsAuditDisabled)
                        {
                            bulkOperation.AuditBag.Add(auditEntry);
                        }

                        // Old values are collected before any SetValue call, so they show the
                        // stored row as it was before this update.
                        foreach (var prop in bulkOperation.Context.NonPrimaryKeyPropertyInDatabaseList)
                        {
                            object oldValue = reader.GetValue(prop.SchemaColumn.Ordinal);
                            auditEntry.Values.Add(new AuditEntryItem() { ColumnName = prop.DefaultValue, OldValue = oldValue });
                        }
                    }

                    // For action types other than Merge, every property in UpdatePropertyList is
                    // written. For Merge, a property is dropped when it is skipped or when its
                    // mapping has IgnoreOnMergeUpdate set. The list is rebuilt for each matched
                    // row.
                    var updateProperties = bulkOperation.Context.UpdatePropertyList
                        .Where(x => info.BulkOperation.ActionType != BulkOperationActionType.Merge
                                    || (!x.IsSkipped && (x.Mapping == null || !x.Mapping.IgnoreOnMergeUpdate)))
                        .ToList();

                    foreach (var property in updateProperties)
                    {
                        int ordinal = property.SchemaColumn.Ordinal;
                        ReaderOperations.SetValue(reader, ordinal, info.EntityDataReaderSource.GetValue(property.Metadata));
                    }

                    ReaderOperations.UpdateRecord(reader);

                    // New values are read after UpdateRecord, and Values[index] lines up with
                    // NonPrimaryKeyPropertyInDatabaseList[index] because the entries were added in
                    // that order. With three non-key columns, Values[0..2] each receive their
                    // after-image here.
                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        for (int index = 0; index < bulkOperation.Context.NonPrimaryKeyPropertyInDatabaseList.Count; index++)
                        {
                            var propMapping = bulkOperation.Context.NonPrimaryKeyPropertyInDatabaseList[index];
                            auditEntry.Values[index].NewValue = reader.GetValue(propMapping.SchemaColumn.Ordinal);
                        }
                    }

                    // if reader return value, we need to refresh entity with those values
                    if (bulkOperation.Context.StoreGeneratedPropertyList.Count > 0)
                    {
                        foreach (var prop in bulkOperation.Context.StoreGeneratedPropertyList)
                        {
                            info.EntityDataSourceList.SetValue(prop.Metadata, reader.GetValue(prop.SchemaColumn.Ordinal));
                        }
                    }
                }
                else
                {
                    // No record matches the key, so a fresh record is built and inserted for this
                    // entity.
                    IDataRecord record = ReaderOperations.CreateRecord(reader);

                    // For action types other than Merge, every non-identity property is written.
                    // For Merge, a property must also pass the IsIncluded test and must not have
                    // IgnoreOnMergeInsert set on its mapping.
                    var insertProperties = bulkOperation.Context.NonIdentityPropertyInEntityList
                        .Where(x => info.BulkOperation.ActionType != BulkOperationActionType.Merge
                                    || (!x.IsIncluded && (x.Mapping == null || !x.Mapping.IgnoreOnMergeInsert)))
                        .ToList();

                    foreach (var property in insertProperties)
                    {
                        int ordinal = property.SchemaColumn.Ordinal;
                        UpdatableRecordWriter.SetRecordValue(record, ordinal, info.EntityDataReaderSource.GetValue(property.Metadata));
                    }

                    if (bulkOperation.RequiresRowsAffectedValidation || bulkOperation.Context.StoreGeneratedPropertyList.Count > 0)
                    {
                        ReaderOperations.InsertRecord(reader, record, 2);
                    }
                    else
                    {
                        ReaderOperations.InsertRecord(reader, record, 1);
                    }

                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Total, 1);
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Inserted, 1);

                        // This entry is separate from the update branch's auditEntry and is marked
                        // as an Insert with only new values.
                        AuditEntry insertAuditEntry = new AuditEntry()
                        {
                            TableName = bulkOperation.Context.Name,
                            Date = DateTime.Now,
                            Action = AuditActionType.Insert,
                            Values = new List<AuditEntryItem>()
                        };

                        if (bulkOperation.IsAuditDisabled)
                        {
                            bulkOperation.AuditBag.Add(insertAuditEntry);
                        }

                        foreach (var prop in bulkOperation.Context.NonPrimaryKeyPropertyInDatabaseList)
                        {
                            object newValue = reader.GetValue(prop.SchemaColumn.Ordinal);
                            insertAuditEntry.Values.Add(new AuditEntryItem() { ColumnName = prop.DefaultValue, NewValue = newValue });
                        }
                    }

                    // if reader return value, we need to refresh entity with those values
                    if (bulkOperation.Context.StoreGeneratedPropertyList.Count > 0)
                    {
                        foreach (var prop in bulkOperation.Context.StoreGeneratedPropertyList)
                        {
                            info.EntityDataSourceList.SetValue(prop.Metadata, reader.GetValue(prop.SchemaColumn.Ordinal));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Updates each entity's matching record in place, found by primary key. Entities with no
    /// matching record are skipped and not counted. When validation is on, the audit entry pairs
    /// each non-key column's value before the change with its value read back after UpdateRecord.
    /// </summary>
    protected internal void ProcessUpdateRows(BulkContext info, DbCommand command)
    {
        if (string.IsNullOrEmpty(command.CommandText))
        {
            command.CommandText = info.BulkOperation.Context.Name;
            command.CommandType = CommandType.TableDirect;
            SqlCeCommandAccessor.SetIndexName(command, info.BulkOperation.Context.PrimaryKeyConstraint.ConstraintName);
        }

        BulkOperation bulkOperation = info.BulkOperation;
        object[] values = new object[bulkOperation.Context.PrimaryKeyPropertyInEntityList.Count];

        using (DbDataReader reader = SqlCeCommandAccessor.ExecuteResultSet(command, 1))
        {
            for (int i = info.StartIndex; i <= info.EndIndex; i++)
            {
                info.EntityDataReaderSource.Reset();

                foreach (var item in bulkOperation.Context.PrimaryKeyPropertyInEntityList)
                    values[item.Ordinal] = info.EntityDataReaderSource.GetValue(item.Metadata);

                if (ReaderOperations.SeekRecord(reader, 1, values))
                {
                    reader.Read();

                    AuditEntry auditEntry = null;

                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Total, 1);
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Updated, 1);

                        auditEntry = new AuditEntry()
                        {
                            TableName = bulkOperation.Context.Name,
                            Date = DateTime.Now,
                            Action = AuditActionType.Update,
                            Values = new List<AuditEntryItem>()
                        };

                        if (bulkOperation.IsAuditDisabled)
                        {
                            bulkOperation.AuditBag.Add(auditEntry);
                        }

                        foreach (var prop in bulkOperation.Context.NonPrimaryKeyPropertyInDatabaseList)
                        {
                            object oldValue = reader.GetValue(prop.SchemaColumn.Ordinal);
                            auditEntry.Values.Add(new AuditEntryItem() { ColumnName = prop.DefaultValue, OldValue = oldValue });
                        }
                    }

                    // Every property in UpdatePropertyList is written unless its mapping is
                    // UpdateIfNotNull.
                    foreach (var property in bulkOperation.Context.UpdatePropertyList)
                    {
                        int ordinal = property.SchemaColumn.Ordinal;

                        // With UpdateIfNotNull, an entity value of null or DBNull leaves the
                        // stored column unchanged. Any other value overwrites it, just as it does
                        // for other properties.
                        if (property.Mapping != null && property.Mapping.FormulaType == ColumnMappingFormulaType.UpdateIfNotNull)
                        {
                            object value = info.EntityDataReaderSource.GetValue(property.Metadata);

                            if (value != DBNull.Value && value != null)
                            {
                                ReaderOperations.SetValue(reader, ordinal, info.EntityDataReaderSource.GetValue(property.Metadata));
                            }
                        }
                        else
                        {
                            ReaderOperations.SetValue(reader, ordinal, info.EntityDataReaderSource.GetValue(property.Metadata));
                        }
                    }

                    // The column changes are committed only here; before this call, they exist
                    // only on the reader's current record.
                    ReaderOperations.UpdateRecord(reader);

                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        // The loop fills NewValue on the entries created above, index for index,
                        // so the column list must not change between the two loops.
                        for (int index = 0; index < bulkOperation.Context.NonPrimaryKeyPropertyInDatabaseList.Count; index++)
                        {
                            var propMapping = bulkOperation.Context.NonPrimaryKeyPropertyInDatabaseList[index];
                            auditEntry.Values[index].NewValue = reader.GetValue(propMapping.SchemaColumn.Ordinal);
                        }
                    }

                    // if reader return value, we need to refresh entity with those values
                    if (bulkOperation.Context.StoreGeneratedPropertyList.Count > 0)
                    {
                        foreach (var prop in bulkOperation.Context.StoreGeneratedPropertyList)
                        {
                            info.EntityDataSourceList.SetValue(prop.Metadata, reader.GetValue(prop.SchemaColumn.Ordinal));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first table constraint whose ColumnNames contain the DefaultValue of every
    /// primary-key property. A constraint may hold extra columns and still match. If there are no
    /// key properties, found stays true and the first constraint is taken. The method throws when
    /// no constraint covers all the keys.
    /// </summary>
    protected internal ConstraintInfo FindUniqueIndex(BulkContext info)
    {
        foreach (var index in info.BulkOperation.Context.TableSchema.Constraints)
        {
            bool found = true;

            foreach (var item in info.BulkOperation.Context.PrimaryKeyPropertyInEntityList)
            {
                found = index.ColumnNames.Contains(item.DefaultValue);
                if (!found)
                    break;
            }

            if (found)
            {
                if (!index.IsClustered)
                    throw new Exception("Only unique index are supported at this moment.");

                return index;
            }
        }

        throw new Exception("No index found for the primary keys.");
    }

    /// <summary>
    /// Copies store-generated values from result rows onto the source entities, looking each entity
    /// up by the position stored in the row rather than by the row's order. Each value comes from
    /// the column named DefaultValue plus "_zzzinserted".
    /// </summary>
    internal void ApplyGeneratedValues(BulkContext info, DataTable dataTable)
    {
        BulkOperation bulkOperation = info.BulkOperation;
        // The enumerator is walked by hand, and the finally block disposes it if it implements
        // IDisposable, which matches what a foreach loop does.
        IEnumerator enumerator = dataTable.Rows.GetEnumerator();

        try
        {
            while (enumerator.MoveNext())
            {
                DataRow row = (DataRow)enumerator.Current;
                // DRALAVEL_Index holds the entity's position in the source list. It is used so
                // that generated values land on the right entity, whatever the order of the rows.
                int index = Convert.ToInt32(row["DRALAVEL_Index"]);

                foreach (var property in bulkOperation.Context.StoreGeneratedPropertyList)
                {
                    object value = row[property.DefaultValue + "_zzzinserted"];
                    info.EntityDataSourceList.SetValue(index, property.Metadata, value);
                }
            }
        }
        finally
        {
            IDisposable disposable = enumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// BulkExecutor hook for deletes; the whole batch is handled by ProcessDeleteRows using the
    /// given command.
    /// </summary>
    public override void FinishDelete(BulkContext info, DbCommand command)
    {
        ProcessDeleteRows(info, command);
    }
    /// <summary>
    /// BulkExecutor hook for inserts; the batch goes to ProcessInsertRows.
    /// </summary>
    public override void FinishInsert(BulkContext info, DbCommand command)
    {
        ProcessInsertRows(info, command);
    }
    /// <summary>
    /// BulkExecutor hook for merges; ProcessMergeRows decides per entity whether to update or
    /// insert.
    /// </summary>
    public override void FinishMerge(BulkContext info, DbCommand command)
    {
        ProcessMergeRows(info, command);
    }
    /// <summary>
    /// BulkExecutor hook for updates; the batch goes to ProcessUpdateRows.
    /// </summary>
    public override void FinishUpdate(BulkContext info, DbCommand command)
    {
        ProcessUpdateRows(info, command);
    }
}
