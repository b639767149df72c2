/*
 * Runs bulk delete, insert, merge and update against Oracle by passing whole column arrays as
 * parameters to one statement per batch. Each action has three steps: a Prepare step that builds
 * the SQL through the shared Support builder, a Populate step that binds the arrays, and a Finish
 * step that runs the batch and adds the affected row count to the operation totals. All execution
 * goes through ExecuteBatch, which sets the provider's array bind count by reflection and logs SQL
 * timing. After insert, merge and update, values returned in array output parameters are copied
 * back to the source rows through ApplyOutputParameterValues. Insert-if-not-exists stages rows in
 * a private temporary table, and merge runs its statement a second time for the rows the first run
 * marked as not updated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
// ReSharper disable RedundantNameQualifier
// ReSharper disable SuggestVarOrType_SimpleTypes
// ReSharper disable SuggestVarOrType_BuiltInTypes
// ReSharper disable SuggestVarOrType_Elsewhere

internal class OracleBulkProvider : BulkExecutor
{
    public override ConnectionHolder CreateConnectionScope(BulkContext context)
    {
        return new StringConnectionInit(context.Operation);
    }

    /// <summary>
    /// Gives a new command on the same connection with the same transaction and timeout, so
    /// follow-up statements run in the caller's transaction; text and parameters start empty.
    /// </summary>
    public DbCommand CloneCommandContext(DbCommand command)
    {
        var newCommand = command.Connection.CreateCommand();
        newCommand.Transaction = command.Transaction;
        newCommand.CommandTimeout = command.CommandTimeout;

        return newCommand;
    }

    /// <summary>
    /// A zero ArrayBindCount leaves the command's bind count untouched. Otherwise the count is
    /// applied in order of preference: a custom provider delegate, then the inner command of the
    /// listed wrapper provider types, then a reflected ArrayBindCount property on the command
    /// itself. Returns the ExecuteNonQuery count.
    /// </summary>
    public virtual int ExecuteBatch(DbCommand command, BulkOperation op, int output = 0)
    {
        DbCommand commandTemp = default;

        if (op.Context.ArrayBindCount != 0)
        {
            if (op.CustomProvider != null && op.CustomProvider.SetArrayBindCount != null)
            {
                op.CustomProvider.SetArrayBindCount(command, op.Context.ArrayBindCount);
            }
            else if (op.Provider == ProviderType.HibernatingRhinosAppenderOracle || op.Provider == ProviderType.HibernatingRhinosAppenderOracleManaged || op.Provider == ProviderType.HibernatingRhinosAppenderOracleDevArt)
            {
                // For these wrapper providers the ArrayBindCount property is looked up on the
                // unwrapped inner command rather than on the command that was passed in.
                commandTemp = SqlCeCommandAccessor.UnwrapCommand(command);
                commandTemp.GetType().GetPropertyCore("ArrayBindCount").SetValue(commandTemp, op.Context.ArrayBindCount, null);
            }
            else
            {
                command.GetType().GetPropertyCore("ArrayBindCount").SetValue(command, op.Context.ArrayBindCount, null);
            }
        }

        // Logging is done before and after execution only when SQL time tracking is on, so the two
        // log calls bracket the ExecuteNonQuery call.
        if (op.ShouldTrackSqlTime())
        {
            op.LogExecutingCommand(command);
        }

        int recordsAffected = command.ExecuteNonQuery();

        if (op.ShouldTrackSqlTime())
        {
            op.LogExecutedCommand(command, recordsAffected.ToString());
        }

        return recordsAffected;
    }

    /// <summary>
    /// Each result row carries ZZZ_INDEX, the position of its source row, plus one column per
    /// output mapping named with the mapping's DefaultValue and the suffix "_zzzinserted". For
    /// example, a row with ZZZ_INDEX 3 and a mapping whose DefaultValue is "ID" reads column
    /// "ID_zzzinserted" and stores it on source row 3.
    /// </summary>
    internal void CopyInsertedValues(BulkContext context, DataTable resultTable)
    {
        var bulkOperation = context.Operation;

        foreach (DataRow dataRow in resultTable.Rows)
        {
            int index = Convert.ToInt32(dataRow["ZZZ_INDEX"]);
            foreach (var columnMapping in bulkOperation.Context.OutputColumnMappings)
            {
                object value = dataRow[columnMapping.DefaultValue + "_zzzinserted"];
                context.OutputDefinition.SetValue(index, columnMapping.Metadata, value);
            }
        }
    }

    /// <summary>
    /// Walks rows StartIndex to EndIndex inclusive and, for each output mapping, reads that row's
    /// element from the mapping's array output parameter. For example, with StartIndex 100, row 120
    /// reads element 20 of every output array.
    /// </summary>
    internal void ApplyOutputParameterValues(BulkContext context, DbCommand command)
    {
        for (int i = context.StartIndex; i <= context.EndIndex; i++)
        {
            for (int index = 0; index < context.Operation.Context.OutputColumnMappings.Count; index++)
            {
                var column = context.Operation.Context.OutputColumnMappings[index];
                string parameterName;
                object outputValutTemp;
                PropertyInfo propertyValue;
                PropertyInfo propertyIndex;
                MemberAccessor memberAccess;
                MemberInfo outputValueInProperty;
                long longValue;

                // The name uses the mapping's position in OutputColumnMappings, so the second
                // mapping reads parameter prefix + "ZZZOUTPUT_1".
                parameterName = Support.ParameterPrefix + "ZZZOUTPUT_" + index;
                object outputValue = command.Parameters[parameterName].Value;

                // The dynamic indexer accepts whatever indexable value the provider returned,
                // whether an array or a provider collection.
                outputValutTemp = ((dynamic)outputValue)[i - context.StartIndex];

                if (outputValutTemp == null)
                {
                    context.OutputDefinition.SetValue(i, column.Metadata, DBNull.Value);
                    continue;
                }

                // Provider-specific values expose Value and IsNull properties; when Value is
                // absent, the element is taken to be a plain CLR value and is handled in the
                // branch below.
                propertyValue = outputValutTemp.GetType().GetPropertyCore("Value");
                propertyIndex = outputValutTemp.GetType().GetPropertyCore("IsNull");

                if (propertyValue == null)
                {
                    if (column.SchemaColumn != null)
                    {
                        // A decimal is narrowed only when the schema DbType equals 19, the
                        // metadata is exactly a MemberAccessor with at least one member, and the
                        // target member is int or long; in every other case the decimal is stored
                        // as it is.
                        if (object.Equals(column.SchemaColumn.DbType, 19))
                        {
                            if (outputValutTemp != null)
                            {
                                if (outputValutTemp.GetType() == typeof(decimal))
                                {
                                    if (column.Metadata != null)
                                    {
                                        if (column.Metadata.GetType() == typeof(MemberAccessor))
                                        {
                                            if (((MemberAccessor)column.Metadata).Members != null)
                                            {
                                                if (((MemberAccessor)column.Metadata).Members.Length != 0)
                                                {
                                                    memberAccess = column.Metadata as MemberAccessor;
                                                    // The last member in the accessor chain is the one
                                                    // that receives the value, so its declared property
                                                    // or field type decides the conversion.
                                                    outputValueInProperty = memberAccess.Members[memberAccess.Members.Length - 1];
                                                    Type sourceType = outputValueInProperty is PropertyInfo ? ((PropertyInfo)outputValueInProperty).PropertyType : outputValueInProperty is FieldInfo ? ((FieldInfo)outputValueInProperty).FieldType : typeof(object);

                                                    string outputValueString = outputValutTemp.ToString();

                                                    if (sourceType == typeof(int))
                                                    {
                                                        if (int.TryParse(outputValueString, out var val))
                                                        {
                                                            // This round-trip check keeps the decimal unless its
                                                            // text equals the text of the parsed integer. For
                                                            // example, 42m gives "42" and becomes int 42, while
                                                            // 42.0m gives "42.0", which does not parse as an
                                                            // integer, so it stays a decimal.
                                                            if (outputValueString == val.ToString())
                                                            {
                                                                outputValutTemp = val;
                                                            }
                                                        }
                                                    }

                                                    if (sourceType == typeof(long))
                                                    {
                                                        if (long.TryParse(outputValueString, out longValue))
                                                        {
                                                            if (outputValueString == longValue.ToString())
                                                            {
                                                                outputValutTemp = longValue;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    context.OutputDefinition.SetValue(i, column.Metadata, outputValutTemp);
                }
                else
                {
                    // A provider value that reports IsNull becomes DBNull; otherwise its Value
                    // property is stored.
                    if (Convert.ToBoolean(propertyIndex.GetValue(outputValutTemp, null)))
                    {
                        context.OutputDefinition.SetValue(i, column.Metadata, DBNull.Value);
                    }
                    else
                    {
                        var propertyValueValue = propertyValue.GetValue(outputValutTemp, null);
                        context.OutputDefinition.SetValue(i, column.Metadata, propertyValueValue);
                    }
                }
            }
        }
    }

    public override void PrepareDelete(BulkContext context, DbCommand command)
    {
        Support.BuildDeleteCommand(context, command);
    }

    public override void PopulateDelete(BulkContext context, DbCommand command)
    {
        // The delete batch binds its key arrays through AddInsertArrayParameters.
        Support.AddInsertArrayParameters(context, command);
    }

    public override void FinishDelete(BulkContext context, DbCommand command)
    {
        // One execution covers the whole batch, so its count is added to both the Total and the
        // Delete tallies.
        int output = ExecuteBatch(command, context.Operation);

        context.Operation.AddRowsAffected(BulkOperation.OperationKind.Total, output);
        context.Operation.AddRowsAffected(BulkOperation.OperationKind.Delete, output);
    }

    public override void PrepareInsert(BulkContext context, DbCommand command)
    {
        Support.BuildInsertCommand(context, command);
    }

    public override void PopulateInsert(BulkContext context, DbCommand command)
    {
        Support.AddInsertArrays(context, command);
    }

    /// <summary>
    /// Reads output values only when there are output mappings and the action is not a delete.
    /// </summary>
    public void ReadBackOutputs(BulkContext context, DbCommand command)
    {
        if (context.Operation.Context.OutputColumnMappings.Count > 0 && context.Operation.ActionType != BulkOperationActionType.Delete)
        {
            ApplyOutputParameterValues(context, command);
        }
    }

    public override void FinishInsert(BulkContext context, DbCommand command)
    {
        // The insert-if-not-exists path does its own row counting and returns before the output
        // read-back below.
        if (context.Operation.InsertIfNotExists)
        {
            InsertIfNotExistsViaTempTable(context, command);
            return;
        }

        // The flag is true when audit is disabled or any output mapping exists. ReadBackOutputs
        // checks the mappings again, so with audit disabled and no mappings nothing is read.
        bool isRefCursorOutNeeded = context.Operation.IsAuditDisabled || context.Operation.Context.OutputColumnMappings.Count > 0;
        int recordsAffected = ExecuteBatch(command, context.Operation);

        context.Operation.AddRowsAffected(BulkOperation.OperationKind.Total, recordsAffected);
        context.Operation.AddRowsAffected(BulkOperation.OperationKind.Insert, recordsAffected);

        if (isRefCursorOutNeeded)
        {
            ReadBackOutputs(context, command);
        }
    }

    /// <summary>
    /// https://oracle-base.com/articles/misc/insert-without-duplicates
    /// </summary>
    public void InsertIfNotExistsViaTempTable(BulkContext context, DbCommand command)
    {
        // The name uses Oracle's default prefix for private temporary tables followed by an
        // uppercase GUID without dashes, so each call creates a distinct table.
        string tableNameTemp = "ORA$PTT_Z" + Guid.NewGuid().ToString().Replace("-", "").ToUpper();

        var commandDefine = command.Connection.CreateCommand();
        commandDefine.Transaction = command.Transaction;

        // The ZZZ_INDEX mapping is left out, so the temporary table holds only real data columns.
        var columnTemp = context.Operation.Context.ColumnMappingList.Where(x => x.DefaultValue != "ZZZ_INDEX");

        // Not supported.
        if (columnTemp.Any(x => x.SchemaColumn == null || x.SchemaColumn.SqlType == null))
        {
            // Each temporary column is declared from its schema name and SQL type, so a mapping
            // without either cannot be staged.
            throw new Exception("Oops! One or more columns type is still not supported for the `InsertIfNotExists` options. " + ExceptionMessage.PleaseReportTheIssue39());
        }

        string columnTempLine = string.Join("," + Environment.NewLine, columnTemp.Select(x => "\"" + x.SchemaColumn.Name + "\" " + x.SchemaColumn.SqlType));
        string columnInsertedLine;
        string queryWhereInsertIfNotExists;
        // ON COMMIT PRESERVE DEFINITION keeps the table after a commit until the session ends,
        // which is why it is dropped explicitly at the end.
        commandDefine.CommandText = "\r\n"
          + "create private temporary table " + tableNameTemp + " (\r\n"
          + columnTempLine + "\r\n"
          + ")\r\n"
          + "ON COMMIT PRESERVE DEFINITION";

        ExecuteBatch(commandDefine, context.Operation);

        // feed the ptt
        string commantText = command.CommandText;
        // The prepared insert batch is reused to fill the temporary table by replacing every
        // occurrence of the target table name in its text. The original text is put back right
        // after execution.
        command.CommandText = command.CommandText.Replace(context.Operation.Context.TableName, tableNameTemp);
        ExecuteBatch(command, context.Operation);
        command.CommandText = commantText;

        //insert the ptt without duplicates
        var command2 = command.Connection.CreateCommand();
        command2.Transaction = command.Transaction;

        // The column list comes from key mappings that are not IsNotNull and not ignored on
        // insert, each written with its DataType.
        columnInsertedLine = string.Join(",", context.Operation.Context.KeyColumnMappings.Where(x => !x.IsNotNull && (x.Mapping == null || !x.Mapping.IgnoreOnInsert)).Select(x => x.DataType));
        // The condition matches key columns of the target table against the temporary table, so
        // NOT EXISTS skips rows that are already present.
        queryWhereInsertIfNotExists = Support.BuildPrimaryKeyJoinCondition(context, tableNameTemp);
        command2.CommandText = "\r\n                INSERT INTO " + context.Operation.Context.TableName + " (" + columnInsertedLine + ")"
            + "\r\n                SELECT " + columnInsertedLine + " FROM " + tableNameTemp
            + "\r\n                WHERE NOT EXISTS (SELECT 1 FROM " + context.Operation.Context.TableName + " WHERE " + queryWhereInsertIfNotExists + ")";

        // Only this INSERT ... SELECT is counted; the rows that were staged in the temporary table
        // are not added to the totals.
        int recordsAffected = ExecuteBatch(command2, context.Operation);
        context.Operation.AddRowsAffected(BulkOperation.OperationKind.Total, recordsAffected);
        context.Operation.AddRowsAffected(BulkOperation.OperationKind.Insert, recordsAffected);

        // cleanup
        var command3 = command.Connection.CreateCommand();
        command3.Transaction = command.Transaction;
        command3.CommandText = "DROP TABLE " + tableNameTemp;

        ExecuteBatch(command3, context.Operation);
    }

    public override void PrepareMerge(BulkContext context, DbCommand command)
    {
        Support.BuildUpdateInsertCommand(context, command);
    }

    public override void PopulateMerge(BulkContext context, DbCommand command)
    {
        // The merge batch binds its arrays through AddUpdateArrayParameters.
        Support.AddUpdateArrayParameters(context, command);
    }

    public void ReadBackOutputsAfterSync(BulkContext context, DbCommand command)
    {
        if (context.Operation.Context.OutputColumnMappings.Count > 0 && context.Operation.ActionType != BulkOperationActionType.Delete)
        {
            ApplyOutputParameterValues(context, command);
        }
    }

    public override void FinishMerge(BulkContext context, DbCommand command)
    {
        bool isRefCursorOutNeeded = context.Operation.IsAuditDisabled || context.Operation.Context.OutputColumnMappings.Count > 0;

        // The first run is counted as an update, and any rows that it did not update are inserted
        // by the second run further below.
        int recordsAffected = ExecuteBatch(command, context.Operation);

        context.Operation.AddRowsAffected(BulkOperation.OperationKind.Total, recordsAffected);
        context.Operation.AddRowsAffected(BulkOperation.OperationKind.Update, recordsAffected);

        // Takes a snapshot of every parameter's array in parameter order, which lets the values be
        // restored at the end. Every parameter must hold an Array here or the cast throws.
        List<Array> parameterValuesAtDatabase = new List<Array>();

        foreach (DbParameter dbParameter in command.Parameters)
        {
            parameterValuesAtDatabase.Add((Array)dbParameter.Value);
        }

        var indexUpdated = new List<int>();
        // An element of ZZZ_IS_UPDATED that is null, DBNull, decimal 0, or a provider value with
        // IsNull or IsZero records its row position. For example, [1, 0, null, 1] gives positions
        // [1, 2].
        IEnumerator ztemp_I = ((IEnumerable)command.Parameters[Support.ParameterPrefix + "ZZZ_IS_UPDATED"].Value).GetEnumerator();
        int i = 0;

        while (ztemp_I.MoveNext())
        {
            if (ztemp_I.Current == null || ztemp_I.Current == DBNull.Value)
            {
                indexUpdated.Add(i);
            }
            else if (ztemp_I.Current is decimal)
            {
                if ((decimal)ztemp_I.Current == 0m)
                {
                    indexUpdated.Add(i);
                }
            }
            else if (((dynamic)ztemp_I.Current).IsNull || ((dynamic)ztemp_I.Current).IsZero)
            {
                indexUpdated.Add(i);
            }

            i++;
        }

        if (indexUpdated.Count > 0)
        {
            // Backup the SQL and the Parameter to make them local to the SQL
            string sqlTemp = command.CommandText;
            int valuesOriginalCount = context.Operation.Context.ArrayBindCount;
            var parameterValues = new List<List<object>>();

            // Backup the PARAMETER so we do not add duplicate when we need to execute multiple batches
            foreach (var parameterArray in parameterValuesAtDatabase)
            {
                // Keeps only the recorded positions of each array; with positions [1, 2] each
                // parameter keeps its elements 1 and 2.
                var valuesToUpdate = new List<Object>();

                for (int j = 0; j < indexUpdated.Count; j++)
                {
                    valuesToUpdate.Add(parameterArray.GetValue(indexUpdated[j]));
                }

                parameterValues.Add(valuesToUpdate);
            }

            // Update the PARAMETER to contains only the lines to be UPDATED
            for (int k = 0; k < command.Parameters.Count; k++)
            {
                // The list at index k lines up with parameter k because both were built by walking
                // the same parameter collection.
                command.Parameters[k].Value = parameterValues[k].ToArray();
            }

            // Lowering the bind count to the number of recorded rows makes ExecuteBatch run the
            // statement once per selected row only.
            context.Operation.Context.ArrayBindCount = indexUpdated.Count;

            // Prepare the SQL to to make him compliant with the new batch of parameter
            {
                // Every existing "--" is removed and one is put in front, so the text up to the
                // first line break becomes a SQL line comment. The text must contain
                // Environment.NewLine, because the next line reads the second line of the split.
                command.CommandText = "--" + command.CommandText.Replace("--", "");

                string commandFirstLine = command.CommandText.Split(new string[] { Environment.NewLine }, StringSplitOptions.None)[1];
                var parameterToRemove = new List<Tuple<int, DbParameter>>();

                // Keeps a ZZZ-prefixed parameter only if its name appears in that line. Keeps
                // other parameters only if the name is followed by "," or ")" there, or if it
                // appears in a where-key mapping's FormulaInsert; every other parameter is
                // detached for the rerun.
                for (int l = 0; l < command.Parameters.Count; l++)
                {
                    DbParameter currentParameter = null;

                    currentParameter = command.Parameters[l];

                    // Filter out that are not in the SQL
                    if (!currentParameter.ParameterName.StartsWith_InvariantCulture_Core(Support.ParameterPrefix + "ZZZ") || commandFirstLine.IndexOf_InvariantCulture_Core(currentParameter.ParameterName) != -1)
                    {
                        if (currentParameter.ParameterName.StartsWith_InvariantCulture_Core(Support.ParameterPrefix + "ZZZ") || commandFirstLine.IndexOf_InvariantCulture_Core(currentParameter.ParameterName + ",") != -1 || commandFirstLine.IndexOf_InvariantCulture_Core(currentParameter.ParameterName + ")") != -1)
                        {
                            continue;
                        }
                    }

                    // Filter out if not belong to the SQL
                    if (context.Operation.Context.ColumnMappingWhereKeysAndValues != null)
                    {
                        if (context.Operation.Context.ColumnMappingWhereKeysAndValues.Any(x => !string.IsNullOrEmpty(x.FormulaInsert) && x.FormulaInsert.Contains(currentParameter.ParameterName)))
                        {
                            continue;
                        }
                    }

                    parameterToRemove.Add(new Tuple<int, DbParameter>(l, currentParameter));
                }

                // Remove the unnecessary parameter
                foreach (var item in parameterToRemove)
                {
                    command.Parameters.Remove(item.Item2);
                }

                // Execute the SQL with the correct parameter
                recordsAffected = ExecuteBatch(command, context.Operation);

                // The rerun's count goes to the Insert tally, while the first run went to Update.
                context.Operation.AddRowsAffected(BulkOperation.OperationKind.Total, recordsAffected);
                context.Operation.AddRowsAffected(BulkOperation.OperationKind.Insert, recordsAffected);

                // Restore the removed parameters
                foreach (var item in parameterToRemove)
                {
                    // The parameters go back in ascending original index, so each returns to its
                    // former slot.
                    command.Parameters.Insert(item.Item1, item.Item2);
                }

                // For ZZZ-prefixed parameters, the rerun's values are written into the snapshot at
                // the recorded positions; with positions [1, 2], element 0 goes to 1 and element 1
                // goes to 2. Every parameter then gets its full snapshot array back, so the
                // read-back sees all rows.
                for (int m = 0; m < command.Parameters.Count; m++)
                {
                    var parameter = command.Parameters[m];
                    Array parameterValue = parameterValuesAtDatabase[m];

                    if (parameter.ParameterName.StartsWith_InvariantCulture_Core(Support.ParameterPrefix + "ZZZ"))
                    {
                        var valuesToInsert = (Array)parameter.Value;

                        for (int n = 0; n < indexUpdated.Count; n++)
                        {
                            int index = indexUpdated[n];
                            object item = valuesToInsert.GetValue(n);

                            parameterValue.SetValue(item, index);
                        }
                    }

                    parameter.Value = parameterValue;
                }

                // Now restore the command text and parameter base to the statement
                command.CommandText = sqlTemp;
                // The original bind count is restored so later batches and the read-back use the
                // full batch size.
                context.Operation.Context.ArrayBindCount = valuesOriginalCount;
            }
        }

        if (isRefCursorOutNeeded)
        {
            ReadBackOutputsAfterSync(context, command);
        }
    }

    public override void OnActionStarting(BulkContext context)
    {
        // Any call throws, so an action that reaches this step cannot run on this provider.
        throw new Exception("BulkSynchronize is not yet supported for Oracle.");
    }

    public override void PrepareUpdate(BulkContext context, DbCommand command)
    {
        Support.BuildUpdateCommand(context, command);
    }

    public override void PopulateUpdate(BulkContext context, DbCommand command)
    {
        // The update batch binds its arrays through AddSynchronizeArrayParameters.
        Support.AddSynchronizeArrayParameters(context, command);
    }

    public void ReadBackOutputsAfterUpsert(BulkContext context, DbCommand command)
    {
        if (context.Operation.Context.OutputColumnMappings.Count > 0 && context.Operation.ActionType != BulkOperationActionType.Delete)
        {
            ApplyOutputParameterValues(context, command);
        }
    }

    public override void FinishUpdate(BulkContext context, DbCommand command)
    {
        bool isRefCursorOutNeeded = context.Operation.IsAuditDisabled || context.Operation.Context.OutputColumnMappings.Count > 0;
        // One execution covers the whole batch, and its count goes to the Total and Update
        // tallies.
        int recordsAffected = ExecuteBatch(command, context.Operation);

        context.Operation.AddRowsAffected(BulkOperation.OperationKind.Total, recordsAffected);
        context.Operation.AddRowsAffected(BulkOperation.OperationKind.Update, recordsAffected);

        if (isRefCursorOutNeeded)
        {
            ReadBackOutputsAfterUpsert(context, command);
        }
    }

    /// <summary>
    /// Shared builder for the SQL and parameter arrays; its ParameterPrefix forms every ZZZ
    /// parameter name looked up in this class.
    /// </summary>
    internal BulkCommandBuilder Support = new BulkCommandBuilder();
}
