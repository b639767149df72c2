/*
 * Runs bulk delete, insert, merge and update directly against an in-memory table object reached
 * through the connection, rather than through SQL text. Each Finish* override hands off to an
 * Execute* method. That method fetches the table by the schema table's Tag, finds its Insert,
 * Update or Delete method by reflection and unwraps the command's transaction. It then advances
 * the reader once for every index from StartIndex to EndIndex. Existing rows are found by
 * GetAllByPrimaryKeys, which chains one Queryable.Where per primary key column. Values go through
 * ConvertValue on the way into the table and ConvertValueReverse on the way back to the source,
 * and counters and audit entries are recorded only when RequiresRowsAffectedValidation is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Z.BulkOperations;
using Z.BulkOperations.Internal.InformationSchema;

/// <summary>
/// Executor whose Finish* hooks act on the in-memory table row by row; BuildAuditEntries and
/// ApplyIdentityValues instead consume a DataTable whose columns carry suffixed names.
/// </summary>
internal class InMemoryBulkExecutor : BulkExecutor
{
    /// <summary>
    /// Maps a value read from the in-memory table back to the CLR type the source expects. It
    /// reflects from the connection's "container" field to that object's "converter" field, then
    /// calls a public ConvertClrObjectReverse method if the converter has one. Otherwise the value
    /// comes back unchanged. If either field is absent, GetField returns null and the following
    /// GetValue throws NullReferenceException.
    /// </summary>
    public static object ConvertValueReverse(BulkContext action, object value, Type type)
    {
        var provider = action.BulkOperation.Connection;
        var serviceProviderField = provider.GetType().GetField("container", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        var serviceProvider = serviceProviderField.GetValue(provider);

        var converterField = serviceProvider.GetType().GetField("converter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        var converter = converterField.GetValue(serviceProvider);

        // Lookup is by name only, so a converter with more than one public overload of this name
        // makes GetMethod throw AmbiguousMatchException.
        var convertMethod = converter.GetType().GetMethod("ConvertClrObjectReverse");
        
        if (convertMethod != null)
            return convertMethod.Invoke(converter, new object[] { value, type });

        return value;
    }

    /// <summary>
    /// Same reflection path as ConvertValueReverse, but it calls ConvertClrObject to turn a reader
    /// value into the column's CLR type before it is stored. Unlike the reverse method there is no
    /// fallback: a converter without ConvertClrObject makes the Invoke call throw
    /// NullReferenceException.
    /// </summary>
    public static object ConvertValue(BulkContext action, object value, Type type)
    {
        var provider = action.BulkOperation.Connection;
        var serviceProviderField = provider.GetType().GetField("container", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        var serviceProvider = serviceProviderField.GetValue(provider);

        var converterField = serviceProvider.GetType().GetField("converter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        var converter = converterField.GetValue(serviceProvider);
            
        return converter.GetType().GetMethod("ConvertClrObject").Invoke(converter, new object[] { value, type });
    }

    /// <summary>
    /// Generic Queryable.Where definition with two parameters. GetAllByPrimaryKeys closes it over
    /// the entity type so that it can be applied once per key column.
    /// </summary>
    public static MethodInfo WhereMethod = typeof(Queryable).GetMethods().First(m => m.Name == "Where" && m.GetParameters().Length == 2);
    
    /// <summary>
    /// Returns every entity in effortTable whose primary key properties equal the key values of the
    /// reader's current row, so the caller must call Read first. It builds a lambda of type object
    /// to object that casts its argument to IQueryable&lt;T&gt; and wraps it in one Where per key
    /// column. For keys Id=5 and TenantId=2 this gives ((IQueryable&lt;T&gt;)t).Where(x =&gt; x.Id
    /// == 5).Where(x =&gt; x.TenantId == 2). It then passes the query and transaction to the
    /// table's Execute method and copies the results into a list. With no key columns there is no
    /// filter, so the whole table is returned.
    /// </summary>
    public static List<object> GetAllByPrimaryKeys(BulkContext action, object effortTable, Type genericType, object transaction)
    {
        // Execute is found by name only, including non-public members, and receives the query
        // together with the transaction.
        var method = effortTable.GetType().GetMethod("Execute", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        
        var genericMethod2 = WhereMethod.MakeGenericMethod(genericType);

        var parameter = Expression.Parameter(typeof(object));
        // The cast requires effortTable to implement IQueryable of the entity type; otherwise
        // invoking the compiled lambda throws InvalidCastException.
        Expression body = Expression.Convert(parameter, typeof(IQueryable<>).MakeGenericType(genericType));

        foreach (var item in action.BulkOperation.Context.PrimaryKeyColumns)
        {
            // Metadata locates the key value in the current reader row, while DefaultValue names
            // the matching property or field on the entity.
            var value2 = action.Reader.GetValue(item.Metadata);
            var parameter2 = Expression.Parameter(genericType, "x");
            var propertyOrField = Expression.PropertyOrField(parameter2, item.DefaultValue);
            // The constant is typed as the member's type, so the reader value must already be
            // assignable to it; for example, a boxed long for an int property makes
            // Expression.Constant throw ArgumentException.
            var expression = Expression.Constant(value2, propertyOrField.Type);
            var arg = Expression.Lambda(Expression.Equal(propertyOrField, expression), parameter2);
            // Each pass wraps the previous body, so the predicates combine as a logical AND in key
            // column order.
            body = Expression.Call(null, genericMethod2, new[] { body, arg });
        }

        // The lambda is built and compiled again on every call, which means once per reader row in
        // each Execute* method. The table itself is the argument the lambda casts.
        var query = (IQueryable)Expression.Lambda<Func<object, object>>(body, new[] { parameter }).Compile().Invoke(effortTable);

        return ((System.Collections.IEnumerable)method.Invoke(effortTable, new object[] { query, transaction })).Cast<object>().ToList();
    }

    public void OnOperationStarted(BulkOperation bulkOperation)
    {
    }

    /// <summary>
    /// Blocks the calling thread for BatchDelayIntervalValue between batches and does nothing else.
    /// </summary>
    public void SleepBetweenBatches(BulkContext action, BulkOperation bulkOperation)
    {
        System.Threading.Thread.Sleep(bulkOperation.BatchDelayIntervalValue);
    }
    
    /// <summary>
    /// Turns each DataTable row into one AuditEntry chosen by the "$action" column. INSERT reads
    /// AuditInsertColumns from column name plus "_zzzinserted". UPDATE reads AuditColumns from both
    /// the "_zzzdeleted" and "_zzzinserted" variants. DELETE reads only the "_zzzdeleted" variant.
    /// A missing suffixed column makes the row indexer throw ArgumentException.
    /// </summary>
    public void BuildAuditEntries(BulkOperation bulkOperation, System.Data.DataTable table)
    {
        foreach (DataRow row in table.Rows)
        {
            AuditEntry entry = null;
            
            // String equality here is ordinal and case-sensitive, so "insert" matches none of the
            // three branches.
            if (row["$action"].ToString() == "INSERT")
            {
                // DateTime.Now gives local time, taken separately for each row, so entries from
                // one table can carry different timestamps.
                entry = new AuditEntry
                            {
                                TableName = bulkOperation.Context.TableName, 
                                Date = DateTime.Now,
                                Action = AuditActionType.Insert,
                                Values = new List<AuditEntryItem>()
                            };

                foreach (var column in bulkOperation.Context.AuditInsertColumns)
                {
                    var newValue = row[column.DefaultValue + "_zzzinserted"];
                    
                    entry.Values.Add(new AuditEntryItem
                                         {
                                             ColumnName = column.DefaultValue,
                                             NewValue = newValue
                                         });
                }
            }
            else if (row["$action"].ToString() == "UPDATE")
            {
                entry = new AuditEntry
                            {
                                TableName = bulkOperation.Context.TableName, 
                                Date = DateTime.Now,
                                Action = AuditActionType.Update,
                                Values = new List<AuditEntryItem>()
                            };

                // Update entries use AuditColumns, not AuditInsertColumns, and carry both old and
                // new values for each column.
                foreach (var column in bulkOperation.Context.AuditColumns)
                {
                    var oldValue = row[column.DefaultValue + "_zzzdeleted"];
                    var newValue = row[column.DefaultValue + "_zzzinserted"];
                    
                    entry.Values.Add(new AuditEntryItem
                                         {
                                             ColumnName = column.DefaultValue,
                                             OldValue = oldValue,
                                             NewValue = newValue
                                         });
                }
            }
            else if (row["$action"].ToString() == "DELETE")
            {
                entry = new AuditEntry
                            {
                                TableName = bulkOperation.Context.TableName, 
                                Date = DateTime.Now,
                                Action = AuditActionType.Delete,
                                Values = new List<AuditEntryItem>()
                            };

                // Delete entries record only OldValue; NewValue stays unset.
                foreach (var column in bulkOperation.Context.AuditColumns)
                {
                    var oldValue = row[column.DefaultValue + "_zzzdeleted"];

                    entry.Values.Add(new AuditEntryItem
                                         {
                                             ColumnName = column.DefaultValue,
                                             OldValue = oldValue,
                                         });
                }
            }

            // Runs for every row, so a row whose action matches none of the three strings adds a
            // null entry to AuditBag.
            bulkOperation.AuditBag.Add(entry);
        }
    }
    
    /// <summary>
    /// Every action opens its connection scope through AlternateConnectionInit, built from the bulk
    /// operation.
    /// </summary>
    public override ConnectionHolder CreateConnectionScope(BulkContext action)
    {
        return new AlternateConnectionInit(action.BulkOperation);
    }

    /// <summary>
    /// Execute the delete using the in-memory table.
    /// </summary>
    /// <param name="action">Action to execute</param>
    /// <param name="command">DbCommand holding the transaction.</param>
    protected internal void ExecuteDelete(BulkContext action, System.Data.Common.DbCommand command)
    {
        // Deletes every table entity whose key matches a reader row in the action's range, using
        // the same lookup and transaction as the table's own Delete method.
        var bulkOperation = action.BulkOperation;
        // The connection and tag are dynamic, so GetTable is bound at run time from the tag's
        // runtime type.
        dynamic connection = bulkOperation.Connection;
        dynamic tag = action.BulkOperation.Context.Table.Tag;
        object table = connection.GetTable(tag);

        // The table's type must be a closed generic whose first type argument is the entity type;
        // a non-generic table makes the index throw IndexOutOfRangeException.
        var modelType = table.GetType().GetGenericArguments()[0];
        
        // Single throws unless exactly one two-parameter Delete overload takes the entity type
        // first, which keeps the call unambiguous.
        var deleteMethod = table.GetType().GetMethods().Single(
            m => m.Name == "Delete" && m.GetParameters().Length == 2 && m.GetParameters()[0].ParameterType == modelType);

        // In this method the DbTransaction itself is passed through when it has no public
        // InternalTransaction property. The insert and update methods pass null in that case.
        object transaction = null;
        if (command.Transaction != null)
        {
            transaction = command.Transaction;
            var property = command.Transaction.GetType().GetProperty("InternalTransaction", BindingFlags.Instance | BindingFlags.Public);
            if (property != null)
            {
                transaction = property.GetValue(command.Transaction, null);
            }
        }

        // The range is inclusive: StartIndex 0 and EndIndex 9 give ten Read calls. Read's result
        // is ignored, so the reader must already be positioned just before StartIndex.
        for (var i = action.StartIndex; i <= action.EndIndex; i++)
        {
            action.Reader.Read();

            // A key with no match deletes nothing and adds nothing to the counters; a key that
            // matches several entities deletes all of them.
            var itemOld = GetAllByPrimaryKeys(action, table, modelType, transaction);
            if (itemOld.Count > 0)
            {
                foreach (var item in itemOld)
                {
                    //store the old value within audit
                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        // Counters grow by one for each entity deleted, not for each reader row.
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.RowsAffected, 1);
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Deleted, 1);

                        // Delete entries carry only the values read from the entity before it is
                        // removed.
                        var entry = new AuditEntry
                                        {
                                            TableName = bulkOperation.Context.TableName,
                                            Date = DateTime.Now,
                                            Action = AuditActionType.Delete,
                                            Values = new List<AuditEntryItem>()
                                        };

                        // The entry is put in AuditBag before its values are filled in, so later
                        // additions to Values show through the same reference.
                        if (bulkOperation.IsAuditDisabled)
                            bulkOperation.AuditBag.Add(entry);

                        foreach (var column in bulkOperation.Context.AuditColumns)
                        {
                            // GetProperty looks only at public members by this name; a column with
                            // no matching property gives null, and GetValue then throws
                            // NullReferenceException.
                            var propertyInfo = item.GetType().GetProperty(column.DefaultValue);
                            var oldValue = propertyInfo.GetValue(item, null);

                            entry.Values.Add(new AuditEntryItem
                                                 {
                                                     ColumnName = column.DefaultValue,
                                                     OldValue = oldValue
                                                 });
                        }
                    }
                    
                    // delete
                    deleteMethod.Invoke(table, new object[] { item, transaction });
                }
            }
        }
    }

    /// <summary>
    /// Execute the insert (with or without output) using the in-memory table.
    /// </summary>
    /// <param name="action">Action to execute</param>
    /// <param name="command">DbCommand holding the transaction.</param>
    protected internal void ExecuteInsert(BulkContext action, System.Data.Common.DbCommand command)
    {
        // Builds one entity per reader row from the schema table's columns and inserts it, then
        // optionally counts, audits and writes output values back to the source.
        var bulkOperation = action.BulkOperation;
        dynamic connection = bulkOperation.Connection;
        dynamic tag = action.BulkOperation.Context.Table.Tag;
        object table = connection.GetTable(tag);

        // Single requires exactly one two-parameter Insert overload on the table type.
        var insertMethod = table.GetType().GetMethods().Single(m => m.Name == "Insert" && m.GetParameters().Length == 2);

        // The tag's EntityInitializer must be a Func<object[], object> that takes values in schema
        // column order; any other delegate type makes the cast throw InvalidCastException.
        var entityInitializerMethod = (Func<object[], object>)tag.EntityInitializer;

        var schemaTable = action.BulkOperation.Context.Table;

        // The transaction stays null unless the command's transaction exposes a public
        // InternalTransaction property.
        object transaction = null;
        if (command.Transaction != null)
        {
            var itemProperty = command.Transaction.GetType().GetProperty("InternalTransaction", BindingFlags.Instance | BindingFlags.Public);
            if (itemProperty != null)
            {
                transaction = itemProperty.GetValue(command.Transaction, null);
            }
        }

        for (var i = action.StartIndex; i <= action.EndIndex; i++)
        {
            action.Reader.Read();

            // One slot per schema column, indexed like schemaTable.Columns; slots for unmapped,
            // non-identity columns stay null.
            var values = new object[schemaTable.Columns.Count];
            for (var j = 0; j < schemaTable.Columns.Count; j++)
            {
                var column = schemaTable.Columns[j];
                // SingleOrDefault returns null for an unmapped column and throws
                // InvalidOperationException when two mappings target the same column name.
                var mapping = bulkOperation.Context.ColumnMappings.SingleOrDefault(m => m.DefaultValue == column.Name);
                if (mapping != null)
                {
                    var value = action.Reader.GetValue(mapping.Metadata);
                    value = ConvertValue(action, value, column.ClrType);

                    if (value != null)
                    {
                        // Enums become their underlying integral value; an enum backed by byte
                        // with value 3 becomes a boxed byte 3.
                        if (value.GetType().IsEnum)
                        {
                            value = Convert.ChangeType(value, value.GetType().GetEnumUnderlyingType());
                        }
                    }

                    values[j] = value;
                }
                else
                {
                    // An unmapped identity column gets a zero of its own CLR type, because
                    // unboxing a boxed int as long throws InvalidCastException. A long identity
                    // therefore gets 0L; unlisted or unknown types fall back to an int 0.
                    if (column.IsIdentity)
                    {
                        if (column.ClrType != null)
                        {
                            if (column.ClrType == typeof(int))
                            {
                                values[j] = 0;
                            }
                            else if (column.ClrType == typeof(uint))
                            {
                                values[j] = 0u;
                            }
                            else if (column.ClrType == typeof(long))
                            {
                                values[j] = 0L;
                            }
                            else if (column.ClrType == typeof(ulong))
                            {
                                values[j] = 0ul;
                            }
                            else if (column.ClrType == typeof(short))
                            {
                                values[j] = (short)0;
                            }
                            else if (column.ClrType == typeof(ushort))
                            {
                                values[j] = (ushort)0;
                            }
                            else
                            {
                                values[j] = 0; // int as default
                            }
                        }
                        else
                        {
                            values[j] = 0;
                        }
                    }
                }
            }

            // The entity is built only after every column slot is filled, because the initializer
            // reads the whole array.
            var entity = entityInitializerMethod(values);

            // insert
            insertMethod.Invoke(table, new object[] { entity, transaction });

            // Audit values are read from the entity after the Insert call, so any value the insert
            // wrote into the entity, such as an identity, is what gets recorded.
            if (bulkOperation.RequiresRowsAffectedValidation)
            {
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.RowsAffected, 1);
                bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Inserted, 1);

                var entry = new AuditEntry
                {
                    TableName = bulkOperation.Context.TableName,
                    Date = DateTime.Now,
                    Action = AuditActionType.Insert,
                    Values = new List<AuditEntryItem>()
                };

                if (bulkOperation.IsAuditDisabled)
                    bulkOperation.AuditBag.Add(entry);

                foreach (var column in bulkOperation.Context.AuditColumns)
                {
                    // The audit column name must match a public property of the entity, or
                    // GetValue is called on null.
                    var value = entity.GetType().GetProperty(column.DefaultValue).GetValue(entity, null);

                    entry.Values.Add(new AuditEntryItem
                    {
                        ColumnName = column.DefaultValue,
                        NewValue = value
                    });
                }
            }

            // Output values are copied from the inserted entity, converted back by
            // ConvertValueReverse, and written into the source at the reader's current position.
            if (bulkOperation.Context.OutputColumns.Count > 0)
            {
                foreach (var column in bulkOperation.Context.OutputColumns)
                {
                    var propertyInfo = entity.GetType().GetProperty(column.DefaultValue);
                    var value = ConvertValueReverse(action, propertyInfo.GetValue(entity, null), column.SchemaColumn.ClrType);
                    action.Source.SetValue(column.Metadata, value);
                }
            }
        }
    }

    /// <summary>
    /// Execute the merge using the in-memory table: existing rows are updated, others are inserted.
    /// </summary>
    /// <param name="action">Action to execute</param>
    /// <param name="command">DbCommand holding the transaction.</param>
    protected internal void ExecuteUpdate(BulkContext action, System.Data.Common.DbCommand command)
    {
        // Merge: for each reader row, every entity matched by key is updated in place from
        // UpdateColumns, and a row with no match is inserted exactly as in ExecuteInsert.
        var bulkOperation = action.BulkOperation;
        dynamic connection = bulkOperation.Connection;
        dynamic tag = action.BulkOperation.Context.Table.Tag;
        object table = connection.GetTable(tag);

        // The entity type taken here lets the Update lookup and the key query target the same
        // type.
        var modelType = table.GetType().GetGenericArguments()[0];

        var entityInitializerMethod = (Func<object[], object>)tag.EntityInitializer;

        var schemaTable = action.BulkOperation.Context.Table;

        // Single throws unless exactly one two-parameter Update overload takes the entity type as
        // its first parameter.
        var updateMethod = table.GetType().GetMethods().Single(
            m => m.Name == "Update" && 
                    m.GetParameters().Length == 2 &&
                    m.GetParameters()[0].ParameterType == modelType);

        var insertMethod = table.GetType().GetMethods().Single(m => m.Name == "Insert" && m.GetParameters().Length == 2);

        object transaction = null;
        if (command.Transaction != null)
        {
            var property = command.Transaction.GetType().GetProperty("InternalTransaction", BindingFlags.Instance | BindingFlags.Public);
            if (property != null)
            {
                transaction = property.GetValue(command.Transaction, null);
            }
        }
        
        for (var i = action.StartIndex; i <= action.EndIndex; i++)
        {
            action.Reader.Read();

            // One lookup per reader row decides the branch: at least one match updates the
            // matches, none inserts a new entity.
            var itemOld = GetAllByPrimaryKeys(action, table, modelType, transaction);
            if (itemOld.Count > 0)
            {
                foreach (var item in itemOld)
                {
                    // Declared per matched entity so that the loop after the Update call fills
                    // NewValue on the same entry it opened before.
                    AuditEntry entry = null;

                    //store the old value within audit
                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.RowsAffected, 1);
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Updated, 1);

                        entry = new AuditEntry
                                        {
                                            TableName = bulkOperation.Context.TableName,
                                            Date = DateTime.Now,
                                            Action = AuditActionType.Update,
                                            Values = new List<AuditEntryItem>()
                                        };

                        if (bulkOperation.IsAuditDisabled)
                            bulkOperation.AuditBag.Add(entry);

                        // Old values are captured here, before UpdateColumns overwrite the
                        // properties; moving this loop lower would record new values as old ones.
                        foreach (var column in bulkOperation.Context.AuditColumns)
                        {
                            var propertyInfo = item.GetType().GetProperty(column.DefaultValue);
                            var oldValue = propertyInfo.GetValue(item, null);

                            entry.Values.Add(new AuditEntryItem
                                                 {
                                                     ColumnName = column.DefaultValue,
                                                     OldValue = oldValue
                                                 });
                        }
                    }

                    // Each update column is read from the reader, converted and reduced to its
                    // enum underlying value. It is then set on the entity through a setter that
                    // may be non-public.
                    foreach (var column in bulkOperation.Context.UpdateColumns)
                    {
                        var value = action.Reader.GetValue(column.Metadata);
                        value = ConvertValue(action, value, column.SchemaColumn.ClrType);

                        if (value != null)
                        {
                            if (value.GetType().IsEnum)
                            {
                                value = Convert.ChangeType(value, value.GetType().GetEnumUnderlyingType());
                            }
                        }

                        var propertyInfo = item.GetType().GetProperty(column.DefaultValue, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                        propertyInfo.SetValue(item, value, null);
                    }
                    
                    // Update runs only after all properties are set, so the table receives the
                    // entity in its final state.
                    updateMethod.Invoke(table, new object[] { item, transaction });

                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        // Index j relies on entry.Values holding one item per AuditColumns entry
                        // in the same order, as the loop above built them. The same flag guard
                        // ensures entry is not null here.
                        for (var j = 0; j < bulkOperation.Context.AuditColumns.Count; j++)
                        {
                            var column = bulkOperation.Context.AuditColumns[j];
                            var value = item.GetType().GetProperty(column.DefaultValue).GetValue(item, null);

                            entry.Values[j].NewValue = value;
                        }
                    }

                    if (bulkOperation.Context.OutputColumns.Count > 0)
                    {
                        foreach (var column in bulkOperation.Context.OutputColumns)
                        {
                            // Output values come from the updated entity, which reflects any
                            // change Update made to it.
                            var value = item.GetType().GetProperty(column.DefaultValue).GetValue(item, null);
                            value = ConvertValueReverse(action, value, column.SchemaColumn.ClrType);
                            action.Source.SetValue(column.Metadata, value);
                        }
                    }
                }
            }
            else
            {
                // Insert branch: builds the column array exactly as ExecuteInsert does, including
                // zero-valued identities for unmapped identity columns.
                var values = new object[schemaTable.Columns.Count];
                for (var j = 0; j < schemaTable.Columns.Count; j++)
                {
                    var column = schemaTable.Columns[j];
                    var mapping = bulkOperation.Context.ColumnMappings.SingleOrDefault(m => m.DefaultValue == column.Name);
                    if (mapping != null)
                    {
                        var value = action.Reader.GetValue(mapping.Metadata);
                        value = ConvertValue(action, value, column.ClrType);

                        if (value != null)
                        {
                            if (value.GetType().IsEnum)
                            {
                                value = Convert.ChangeType(value, value.GetType().GetEnumUnderlyingType());
                            }
                        }

                        values[j] = value;
                    }
                    else
                    {
                        if (column.IsIdentity)
                        {
                            if (column.ClrType != null)
                            {
                                if (column.ClrType == typeof(int))
                                {
                                    values[j] = 0;
                                }
                                else if (column.ClrType == typeof(uint))
                                {
                                    values[j] = 0u;
                                }
                                else if (column.ClrType == typeof(long))
                                {
                                    values[j] = 0L;
                                }
                                else if (column.ClrType == typeof(ulong))
                                {
                                    values[j] = 0ul;
                                }
                                else if (column.ClrType == typeof(short))
                                {
                                    values[j] = (short)0;
                                }
                                else if (column.ClrType == typeof(ushort))
                                {
                                    values[j] = (ushort)0;
                                }
                                else
                                {
                                    values[j] = 0; // int as default
                                }
                            }
                            else
                            {
                                values[j] = 0;
                            }
                        }
                    }
                }

                // The new entity is built from the full array and then inserted with the same
                // transaction as the updates.
                var entity = entityInitializerMethod(values);

                // insert
                insertMethod.Invoke(table, new object[] { entity, transaction });

                // Counted as Inserted rather than Updated, with an insert audit entry holding only
                // new values.
                if (bulkOperation.RequiresRowsAffectedValidation)
                {
                    bulkOperation.AddRowsAffected(BulkOperation.OperationKind.RowsAffected, 1);
                    bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Inserted, 1);

                    var entry = new AuditEntry
                                    {
                                        TableName = bulkOperation.Context.TableName,
                                        Date = DateTime.Now,
                                        Action = AuditActionType.Insert,
                                        Values = new List<AuditEntryItem>()
                                    };

                    if (bulkOperation.IsAuditDisabled)
                        bulkOperation.AuditBag.Add(entry);

                    foreach (var column in bulkOperation.Context.AuditColumns)
                    {
                        var value = entity.GetType().GetProperty(column.DefaultValue).GetValue(entity, null);

                        entry.Values.Add(new AuditEntryItem
                                             {
                                                 ColumnName = column.DefaultValue,
                                                 NewValue = value
                                             });
                    }
                }

                // Output values for inserted rows come from the new entity, as in ExecuteInsert.
                if (bulkOperation.Context.OutputColumns.Count > 0)
                {
                    foreach (var column in bulkOperation.Context.OutputColumns)
                    {
                        var propertyInfo = entity.GetType().GetProperty(column.DefaultValue);
                        var value = ConvertValueReverse(action, propertyInfo.GetValue(entity, null), column.SchemaColumn.ClrType);
                        action.Source.SetValue(column.Metadata, value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Execute the update using the in-memory table.
    /// </summary>
    /// <param name="action">Action to execute</param>
    /// <param name="command">DbCommand holding the transaction.</param>
    protected internal void ExecuteUpdateRecords(BulkContext action, System.Data.Common.DbCommand command)
    {
        // Update-only counterpart of ExecuteUpdate: entities matched by key are updated, and
        // reader rows with no match are skipped without being counted.
        var bulkOperation = action.BulkOperation;
        dynamic connection = bulkOperation.Connection;
        dynamic tag = action.BulkOperation.Context.Table.Tag;
        object table = connection.GetTable(tag);

        // The entity type taken here lets the Update lookup and the key query target the same
        // type.
        var modelType = table.GetType().GetGenericArguments()[0];

        var updateMethod = table.GetType().GetMethods().Single(
            m => m.Name == "Update" && 
                    m.GetParameters().Length == 2 &&
                    m.GetParameters()[0].ParameterType == modelType);

        object transaction = null;
        if (command.Transaction != null)
        {
            var internalTransactionProperty = command.Transaction.GetType().GetProperty("InternalTransaction", BindingFlags.Instance | BindingFlags.Public);
            if (internalTransactionProperty != null)
            {
                transaction = internalTransactionProperty.GetValue(command.Transaction, null);
            }
        }

        for (var i = action.StartIndex; i <= action.EndIndex; i++)
        {
            action.Reader.Read();

            // A reader row whose keys match nothing adds nothing and inserts nothing.
            var itemOld = GetAllByPrimaryKeys(action, table, modelType, transaction);
            if (itemOld.Count > 0)
            {
                foreach (var item in itemOld)
                {
                    AuditEntry entry = null;

                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.RowsAffected, 1);
                        bulkOperation.AddRowsAffected(BulkOperation.OperationKind.Updated, 1);

                        entry = new AuditEntry
                        {
                            TableName = bulkOperation.Context.TableName,
                            Date = DateTime.Now,
                            Action = AuditActionType.Update,
                            Values = new List<AuditEntryItem>()
                        };

                        if (bulkOperation.IsAuditDisabled)
                            bulkOperation.AuditBag.Add(entry);

                        // Old values must be read before the UpdateColumns loop below changes the
                        // entity.
                        foreach (var column in bulkOperation.Context.AuditColumns)
                        {
                            var propertyInfo = item.GetType().GetProperty(column.DefaultValue);
                            var oldValue = propertyInfo.GetValue(item, null);

                            entry.Values.Add(new AuditEntryItem
                            {
                                ColumnName = column.DefaultValue,
                                OldValue = oldValue
                            });
                        }
                    }

                    // Values are converted and reduced to enum underlying values the same way as
                    // in ExecuteUpdate.
                    foreach (var column in bulkOperation.Context.UpdateColumns)
                    {
                        var value = action.Reader.GetValue(column.Metadata);
                        value = ConvertValue(action, value, column.SchemaColumn.ClrType);

                        if (value != null)
                        {
                            if (value.GetType().IsEnum)
                            {
                                value = Convert.ChangeType(value, value.GetType().GetEnumUnderlyingType());
                            }
                        }

                        var propertyInfo = item.GetType().GetProperty(column.DefaultValue, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                        propertyInfo.SetValue(item, value, null);
                    }

                    // Update runs only after all properties are set, so the table receives the
                    // entity in its final state.
                    updateMethod.Invoke(table, new object[] { item, transaction });

                    if (bulkOperation.RequiresRowsAffectedValidation)
                    {
                        // Fills NewValue by position, matching the entry.Values order built from
                        // AuditColumns above.
                        for (var j = 0; j < bulkOperation.Context.AuditColumns.Count; j++)
                        {
                            var column = bulkOperation.Context.AuditColumns[j];
                            var value = item.GetType().GetProperty(column.DefaultValue).GetValue(item, null);

                            entry.Values[j].NewValue = value;
                        }
                    }

                    // Output values are read from the entity after Update and written back to the
                    // source at the current reader position.
                    if (bulkOperation.Context.OutputColumns.Count > 0)
                    {
                        foreach (var column in bulkOperation.Context.OutputColumns)
                        {
                            var value = item.GetType().GetProperty(column.DefaultValue).GetValue(item, null);
                            value = ConvertValueReverse(action, value, column.SchemaColumn.ClrType);
                            action.Source.SetValue(column.Metadata, value);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Get the unique index that holds all the primary key columns.
    /// </summary>
    /// <param name="action">Action to execute</param>
    protected internal ConstraintInfo FindUniqueIndex(BulkContext action)
    {
        // Returns the first constraint whose ColumnNames contain every primary key column name.
        // With primary key {Id} and constraints [IX(Name), PK(Id)], the second one is returned.
        // With no key columns, found stays true, so the first constraint is returned.
        foreach (var index in action.BulkOperation.Context.Table.ConstraintList)
        {
            var found = true;
            foreach (var column in action.BulkOperation.Context.PrimaryKeyColumns)
            {
                // A single missing key column rules the constraint out and stops checking it.
                found = index.ColumnNames.Contains(column.DefaultValue);
                if (!found)
                    break;
            }

            if (found)
            {
                // A matching constraint that is not clustered ends the search with an exception
                // instead of moving on to later constraints.
                if (!index.IsClustered)
                {
                    throw new Exception("Only unique index are supported at this moment.");
                }

                return index;
            }
        }

        // Reached only when no constraint covers all key columns, including when ConstraintList is
        // empty.
        throw new Exception("No index found for the primary keys.");
    }

    /// <summary>
    /// Copy the output columns values back to the source rows.
    /// </summary>
    /// <param name="action">Action to execute</param>
    /// <param name="table">Table to work with.</param>
    internal void ApplyIdentityValues(BulkContext action, System.Data.DataTable table)
    {
        // For each DataTable row, writes every output column's value, read from column name plus
        // "_zzzinserted", into the source at the row position given by the "DRALAVEL_Index"
        // column.
        var bulkOperation = action.BulkOperation;
        foreach (DataRow row in table.Rows)
        {
            // Convert.ToInt32 throws InvalidCastException when this column holds DBNull.
            var index = Convert.ToInt32(row["DRALAVEL_Index"]);

            foreach (var column in bulkOperation.Context.OutputColumns)
            {
                var value = row[column.DefaultValue + "_zzzinserted"];

                action.Source.SetValue(index, column.Metadata, value);
            }
        }
    }

    /// <summary>
    /// Delete removes the matched entities one at a time rather than running a set-based statement.
    /// </summary>
    public override void FinishDelete(BulkContext action, System.Data.Common.DbCommand command)
    {
        ExecuteDelete(action, command);
    }

    public override void FinishInsert(BulkContext action, System.Data.Common.DbCommand command)
    {
        ExecuteInsert(action, command);
    }

    /// <summary>
    /// Merge goes to ExecuteUpdate, the path that updates matched entities and inserts unmatched
    /// ones.
    /// </summary>
    public override void FinishMerge(BulkContext action, System.Data.Common.DbCommand command)
    {
        ExecuteUpdate(action, command);
    }

    /// <summary>
    /// Update goes to ExecuteUpdateRecords, which never inserts.
    /// </summary>
    public override void FinishUpdate(BulkContext action, System.Data.Common.DbCommand command)
    {
        ExecuteUpdateRecords(action, command);
    }
}
