/*
 * Builds batched, parameterized SQLite command text for bulk delete, insert, merge and update.
 * Each Build method fills its SQL template once into a per-instance cache field. It then appends
 * one filled copy per row from StartRange to EndRange and creates that row's DbParameter objects,
 * named by row offset and column position. The matching Bind method must walk the same row range,
 * reading one reader row per index, and set the values by rebuilding the exact same names.
 * Optional output SELECTs tag each returned row with a ZZZ_Index parameter and an "$action" label.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Z.BulkOperations;

#pragma warning disable 1591

/// <summary>Builds the SQLite commands of a bulk operation, one statement block per row.</summary>
internal class SqliteBulkCommandBuilder
{

#region SQL Output

    /// <summary>
    /// Placeholders of the form "@(Model.Name)" are filled by plain string Replace, not by a
    /// template engine. This SELECT returns the row's values before the change, so it is always
    /// placed before the statement it describes. Its WHERE reuses the same key condition as that
    /// statement.
    /// </summary>
    internal const string DeleteOutputTemplate = @"SELECT @(Model.ZZZ_Index) AS ZZZ_Index, 'Deleted' AS ""$action"", @(Model.PreOutput) FROM @(Model.DestinationTableName) WHERE @(Model.PrimaryKeyStagingJoin);";

    /// <summary>
    /// Used after an UPDATE. It re-reads the same rows by the key condition, so the selected values
    /// are the ones the update just wrote.
    /// </summary>
    internal const string InsertOutputTemplate = @"SELECT @(Model.ZZZ_Index) AS ZZZ_Index, 'Inserted' AS ""$action"", @(Model.PostOutput) FROM @(Model.DestinationTableName) WHERE @(Model.PrimaryKeyStagingJoin);";
    /// <summary>
    /// Used for a plain insert whose only post-output column is an identity column. It returns
    /// last_insert_rowid() under that column's name, taken from GetPostOutputColumns, without
    /// reading the table again.
    /// </summary>
    internal const string InsertOutputRowIdTemplate = @"SELECT @(Model.ZZZ_Index) AS ZZZ_Index, 'Inserted' AS ""$action"", last_insert_rowid() AS @(Model.PostOutput);";

    /// <summary>
    /// Used for a plain insert with any other output columns. The inserted row is found by ROWID =
    /// last_insert_rowid() and the requested columns are read from it.
    /// </summary>
    internal const string InsertOutputRowIdSelectTemplate = @"SELECT @(Model.ZZZ_Index) AS ZZZ_Index, 'Inserted' AS ""$action"", @(Model.PostOutput) FROM @(Model.DestinationTableName) WHERE ROWID = last_insert_rowid();";
    /// <summary>
    /// Used with insert-if-not-exists. The key condition still matches an existing row when the
    /// INSERT was skipped, so the SELECT also returns that row, and the ROWID test covers the newly
    /// inserted row.
    /// </summary>
    internal const string InsertOutputMergeOrRowIdTemplate = @"SELECT @(Model.ZZZ_Index) AS ZZZ_Index, 'Inserted' AS ""$action"", @(Model.PostOutput) FROM @(Model.DestinationTableName) WHERE (@(Model.PrimaryKeyStagingJoinMerge)) OR ROWID = last_insert_rowid();";
    /// <summary>
    /// Used by merge. The row is found either by its key, which covers rows that were updated, or
    /// by the last inserted rowid.
    /// </summary>
    internal const string InsertOutputJoinOrRowIdTemplate = @"SELECT @(Model.ZZZ_Index) AS ZZZ_Index, 'Inserted' AS ""$action"", @(Model.PostOutput) FROM @(Model.DestinationTableName) WHERE (@(Model.PrimaryKeyStagingJoin)) OR ROWID = last_insert_rowid();";

#endregion

#region SQL Command

    /// <summary>
    /// The staging names placeholder is filled per row with that row's value parameter names. Their
    /// order matches InsertColumnNames because both come from the same filtered column list.
    /// </summary>
    internal const string InsertValuesTemplate = @"INSERT INTO @(Model.DestinationTableName) ( @(Model.InsertColumnNames) ) VALUES ( @(Model.InsertStagingNames) );";
    /// <summary>
    /// A SELECT without FROM yields one row of parameter values. The WHERE NOT EXISTS reduces it to
    /// zero rows when a row with the same key is already in the table, so nothing is inserted for
    /// that row.
    /// </summary>
    internal const string InsertSelectIfNotExistsTemplate = "INSERT INTO @(Model.DestinationTableName) ( @(Model.InsertColumnNames) ) SELECT @(Model.InsertStagingNames)\r\nWHERE NOT EXISTS (SELECT 1 FROM @(Model.DestinationTableName) WHERE @(Model.PrimaryKeyStagingJoinMerge));";

    /// <summary>
    /// Chosen when no insert column is left after filtering. In that case the row loop creates no
    /// value parameters, and only the ZZZ_Index parameter is added for each row.
    /// </summary>
    internal const string InsertDefaultValuesTemplate = @"INSERT INTO @(Model.DestinationTableName) DEFAULT VALUES;";

    /// <summary>
    /// The SET list and the key condition are both filled per row, because both contain that row's
    /// parameter names.
    /// </summary>
    internal const string UpdateTemplate = @"UPDATE @(Model.DestinationTableName) SET @(Model.UpdateSetStagingNames) WHERE @(Model.PrimaryKeyStagingJoin);";

    internal const string DeleteTemplate = @"DELETE FROM @(Model.DestinationTableName) WHERE @(Model.PrimaryKeyStagingJoin);";

    /// <summary>
    /// The UPDATE runs first. If it matched a row, that row exists and the NOT EXISTS test skips
    /// the INSERT. If it matched nothing, the INSERT adds the row. Each source row therefore ends
    /// up either updated or inserted, but not both.
    /// </summary>
    internal const string UpdateThenInsertTemplate = "\r\nUPDATE @(Model.DestinationTableName) SET @(Model.UpdateSetStagingNames) WHERE @(Model.PrimaryKeyStagingJoin);\r\nINSERT INTO @(Model.DestinationTableName) ( @(Model.InsertColumnNames) ) SELECT @(Model.InsertStagingNames)\r\nWHERE NOT EXISTS (SELECT 1 FROM @(Model.DestinationTableName) WHERE @(Model.PrimaryKeyStagingJoin));\r\n";

    /// <summary>
    /// Merge template used when there are insert columns but no updatable columns. A row that
    /// already exists is left as it is.
    /// </summary>
    internal const string InsertIfNotExistsTemplate = "\r\nINSERT INTO @(Model.DestinationTableName) ( @(Model.InsertColumnNames) ) SELECT @(Model.InsertStagingNames)\r\nWHERE NOT EXISTS (SELECT 1 FROM @(Model.DestinationTableName) WHERE @(Model.PrimaryKeyStagingJoin));\r\n";

    /// <summary>
    /// Merge template used when there are no insert columns. Source rows with no matching key are
    /// then neither updated nor inserted.
    /// </summary>
    internal const string UpdateWithNewlineTemplate = "\r\nUPDATE @(Model.DestinationTableName) SET @(Model.UpdateSetStagingNames) WHERE @(Model.PrimaryKeyStagingJoin);\r\n";

#endregion

#region Member

    /// <summary>
    /// The cache fields are filled on first use and reused for every later batch built by this
    /// instance. Options changed after the first build therefore do not change the cached SQL.
    /// </summary>
    public string DeleteSqlCache;
    public string InsertSqlCache;
    public string MergeSqlCache;
    public string UpdateSqlCache;
    public string InsertColumnNamesCache;
    public string InsertStagingNamesCache;
    public string PreOutputCache;
    public string PostOutputCache;
    public string MergeColumnNamesCache;
    public string MergeStagingNamesCache;
    public string MergeUpdateSetCache;
    /// <summary>
    /// Holds the Insert join condition from GetPrimaryKeyJoinCondition. The other actions use their
    /// own *PrimaryKeyJoinCache field.
    /// </summary>
    public string PrimaryKeyStagingJoin;
    public string DeletePrimaryKeyJoinCache;
    public string MergePrimaryKeyJoinCache;
    public string UpdatePrimaryKeyJoinCache;
    public string SynchronizePrimaryKeyJoinCache;
    public string SynchronizeUpdateSetCache;
    public string SynchronizeInsertNamesCache;
    public string UpdateSetStagingNamesCache;

#endregion

#region Columns

    /// <summary>Gets the columns used within the INSERT command.</summary>
    public List<ColumnMappingState> GetInsertColumns(BulkContext arg)
    {
        List<ColumnMappingState> columns;

        // Each action has its own keep-identity flag. When the flag for the current action is set,
        // the identity column is included in the insert column list.
        if ((arg.BulkOperation.ActionType == BulkOperationActionType.Merge && arg.BulkOperation.MergeKeepIdentityValue) ||
            (arg.BulkOperation.ActionType == BulkOperationActionType.Synchronize && arg.BulkOperation.SynchronizeKeepidentityValue) ||
            (arg.BulkOperation.ActionType == BulkOperationActionType.Insert && arg.BulkOperation.InsertKeepIdentityValue))
        {
            columns = arg.BulkOperation.Context.ColumnsWithIdentity;
        }
        else
        {
            columns = arg.BulkOperation.Context.Columns;
        }

        // The result is rebuilt on every call, so Build and Bind each get a new list. As long as
        // the options have not changed, both lists hold the same columns in the same order, and
        // that order fixes the parameter positions.
        return columns.Where(i => ShouldIncludeInsertColumn(arg, i)).ToList();
    }

    /// <summary>Gets the columns used within the UPDATE command.</summary>
    public List<ColumnMappingState> GetUpdateColumns(BulkContext arg)
    {
        return arg.BulkOperation.Context.UpdatableColumns.Where(i => ShouldIncludeUpdateColumn(arg, i)).ToList();
    }

    private static bool ShouldIncludeInsertColumn(BulkContext arg, ColumnMappingState i)
    {
        // For Insert, a column flagged IsNotNull, or one whose mapping sets IgnoreOnInsert, is
        // left out of the INSERT.
        if (arg.BulkOperation.ActionType == BulkOperationActionType.Insert &&
            (i.IsNotNull || (i.Mapping != null && i.Mapping.IgnoreOnInsert)))
            return false;
        // For Merge, a column flagged IsIncluded, or one whose mapping sets IgnoreOnMergeInsert,
        // is left out of the INSERT part of the merge.
        if (arg.BulkOperation.ActionType == BulkOperationActionType.Merge && (i.IsIncluded || (i.Mapping != null && i.Mapping.IgnoreOnMergeInsert)))
            return false;
        if (arg.BulkOperation.ActionType == BulkOperationActionType.Synchronize)
        {
            // IsKey holds the synchronize-insert ignore flag set by name or expression. Otherwise a
            // column is inserted unless its mapping has IgnoreOnSynchronizeInsert.
            if (i.IsKey)
                return false;
            return i.Mapping == null || !i.Mapping.IgnoreOnSynchronizeInsert;
        }

        // For Update and Delete no filter applies here, and every candidate column is kept.
        return true;
    }

    private static bool ShouldIncludeUpdateColumn(BulkContext arg, ColumnMappingState i)
    {
        // For Update, a read-only column, or one whose mapping sets IgnoreOnUpdate, is left out of
        // the SET list.
        if (arg.BulkOperation.ActionType == BulkOperationActionType.Update &&
            (i.IsReadOnly || (i.Mapping != null && i.Mapping.IgnoreOnUpdate)))
            return false;
        // For Merge, a column flagged IsSkipped, or one whose mapping sets IgnoreOnMergeUpdate, is
        // left out of the UPDATE part of the merge.
        if (arg.BulkOperation.ActionType == BulkOperationActionType.Merge && (i.IsSkipped || (i.Mapping != null && i.Mapping.IgnoreOnMergeUpdate)))
            return false;
        if (arg.BulkOperation.ActionType == BulkOperationActionType.Synchronize)
        {
            // For Synchronize, generated columns are never updated. Other columns are updated
            // unless their mapping sets IgnoreOnSynchronizeUpdate.
            if (i.IsGenerated)
                return false;
            return i.Mapping == null || !i.Mapping.IgnoreOnSynchronizeUpdate;
        }

        return true;
    }

#endregion

#region Build Command

    /// <summary>Builds the DELETE command text and parameters for the current range of rows.</summary>
    public void BuildDeleteCommand(BulkContext arg, DbCommand command)
    {
        // The template text is built only while the cache is empty. The per-row key conditions are
        // filled later, inside the row loop.
        if (string.IsNullOrEmpty(DeleteSqlCache))
        {
            var bulkOperation = arg.BulkOperation;
            bool hasPreOutput = bulkOperation.RequiresRowsAffectedValidation;
            bool hasPostOutput = bulkOperation.Context.OutputColumns.Count > 0;
            // When rows-affected validation is required, a pre-change SELECT is placed before each
            // DELETE. It returns the rows that the DELETE then removes.
            string commandDelete = hasPreOutput ? DeleteOutputTemplate + DeleteTemplate : DeleteTemplate;
            commandDelete = commandDelete.Replace("@(Model.DestinationTableName)", arg.BulkOperation.Context.DestinationTableName);

            if (hasPreOutput)
            {
                commandDelete = commandDelete.Replace("@(Model.PreOutput)", GetPreOutputColumns(arg));
            }
            else if (hasPostOutput)
            {
                commandDelete = commandDelete.Replace("@(Model.PostOutput)", GetPostOutputColumns(arg));
            }

            DeleteSqlCache = commandDelete;
        }

        var queryBuilder = new StringBuilder();

        // The range is inclusive on both ends. For example, StartRange 0 and EndRange 2 produce
        // three DELETE blocks and three sets of parameters.
        for (int i = arg.StartRange; i <= arg.EndRange; i++)
        {
            var primaryKeyColumns = arg.BulkOperation.Context.PrimaryKeyColumns;
            List<string> and = new List<string>();
            int index = 0;

            while (index < primaryKeyColumns.Count)
            {
                var primaryKeyColumn = primaryKeyColumns[index];

                // Parameter names must be unique across the whole command text. Each name combines
                // the CommandParameterPrefixValue value, a row number, the key position and the suffix. With
                // CommandParameterAddRowIndexValue the row number is the absolute row i, otherwise it is the offset
                // from StartRange. For example, StartRange 100, row 102, key 1 gives "@pk_X_2_1" +
                // suffix, or "@pk_X_102_1" + suffix with CommandParameterAddRowIndexValue. BindDeleteValues must
                // rebuild exactly the same name, or the lookup by name fails.
                var paramName = "@pk_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                DbParameter param = command.CreateParameter();
                param.ParameterName = paramName;
                param.DbType = (DbType)primaryKeyColumn.SchemaColumn.DbType;
                if (primaryKeyColumn.SchemaColumn.Size != 0)
                    param.Size = primaryKeyColumn.SchemaColumn.Size;

                command.Parameters.Add(param);

                // The null-safe comparison is used only for a nullable column within a composite
                // key, and only when the null check is not disabled. For example, keys A
                // (nullable) and B with prefix X at row offset 0 give "(A = @pk_X_0_0 OR (A IS
                // NULL AND @pk_X_0_0 IS NULL)) AND B = @pk_X_0_1".
                if (!arg.BulkOperation.DisablePrimaryKeyNullCheck && arg.BulkOperation.Context.PrimaryKeyColumns.Count > 1 && primaryKeyColumn.SchemaColumn.IsNullable)
                {
                    and.Add("(" + primaryKeyColumn.DataType + " = " + paramName + " OR (" + primaryKeyColumn.DataType + " IS NULL AND " + paramName + " IS NULL))");
                }
                else
                {
                    // A single-column key, or a key column that is not nullable, uses plain
                    // equality. A NULL key value then matches no row.
                    and.Add(primaryKeyColumn.DataType + " = " + paramName);
                }
                index++;
            }

            var paramAnd = string.Join(" AND ", and);

            // The operation's extra delete formula is ANDed to every row's key condition, so it
            // narrows the set of rows each DELETE can reach.
            if (!string.IsNullOrEmpty(arg.BulkOperation.DeletePrimaryKeyAndFormula))
                paramAnd += " AND ( " + arg.BulkOperation.DeletePrimaryKeyAndFormula + " )";

            var param2 = command.CreateParameter();
            // The row index parameter is always named by offset from StartRange, even when
            // CommandParameterAddRowIndexValue is set. It feeds ZZZ_Index in the output SELECT so each returned row can
            // be mapped back to its source row.
            param2.ParameterName = "@ZZZ_Index_" + (i - arg.StartRange);
            param2.DbType = DbType.Int32;
            command.Parameters.Add(param2);
            // Both the pre-change SELECT and the DELETE in this block get the same key condition,
            // so the SELECT returns exactly the rows that this DELETE affects.
            queryBuilder.AppendLine(DeleteSqlCache.Replace("@(Model.PrimaryKeyStagingJoin)", paramAnd).Replace("@(Model.ZZZ_Index)", param2.ParameterName));
        }

        // All rows go into one CommandText, so the whole range runs as one command. Each call adds
        // a new set of parameters to command.Parameters.
        command.CommandText = queryBuilder.ToString();
    }

    /// <summary>Builds the INSERT command text and parameters for the current range of rows.</summary>
    public void BuildInsertCommand(BulkContext arg, DbCommand command)
    {
        // The column list is taken outside the cache check because the row loop needs it on every
        // call, even when the template is already cached.
        var insertColumns = GetInsertColumns(arg);

        if (string.IsNullOrEmpty(InsertSqlCache))
        {
            var bulkOperation = arg.BulkOperation;
            bool hasPreOutput = bulkOperation.RequiresRowsAffectedValidation;
            bool hasPostOutput = bulkOperation.Context.OutputColumns.Count > 0;
            bool hasColumns = insertColumns != null && insertColumns.Count > 0;
            // InsertIfNotExistsValue takes precedence over the column count. Otherwise an empty
            // column list selects DEFAULT VALUES, and a non-empty one selects INSERT ... VALUES.
            string insertCommand = bulkOperation.InsertIfNotExistsValue ? InsertSelectIfNotExistsTemplate : hasColumns ? InsertValuesTemplate : InsertDefaultValuesTemplate;
            // True only when there is exactly one post-output column and that column is an
            // identity column. That case selects the shorter last_insert_rowid() output.
            var isIdentity = bulkOperation.Context.PostOutputColumns.Count == 1 && bulkOperation.Context.PostOutputColumns[0].SchemaColumn.IsIdentity;

            string command2;

            // Inserts have no pre-change state. Rows-affected validation and post-output therefore
            // both add the same post-insert SELECT.
            if (hasPreOutput || hasPostOutput)
            {
                if (bulkOperation.InsertIfNotExistsValue)
                    command2 = insertCommand + InsertOutputMergeOrRowIdTemplate;
                else
                    command2 = insertCommand + (isIdentity ? InsertOutputRowIdTemplate : InsertOutputRowIdSelectTemplate);
            }
            else
            {
                command2 = insertCommand;
            }

            // The destination table name is replaced after the output template has been appended,
            // so the table name placeholder inside the output SELECT is also filled.
            command2 = command2.Replace("@(Model.InsertColumnNames)", GetInsertColumnNames(arg)).Replace("@(Model.DestinationTableName)", arg.BulkOperation.Context.DestinationTableName);

            if (hasPreOutput)
            {
                command2 = command2.Replace("@(Model.PostOutput)", GetPostOutputColumns(arg));
            }
            else if (hasPostOutput)
                command2 = command2.Replace("@(Model.PostOutput)", GetPostOutputColumns(arg));

            InsertSqlCache = command2;
        }

        var queryBuilder = new StringBuilder();

        for (int i = arg.StartRange; i <= arg.EndRange; i++)
        {
            var parameters = new List<string>();
            var insertPrimaryKeyParamAnd = "";
            var index = 0;

            while (index < insertColumns.Count)
            {
                var valueColumn = insertColumns[index];
                // Value parameters take the form "@X_r_c" and key parameters "@pk_X_r_c", so the
                // two kinds never share a name within a row. The numbering rules are the same as
                // in BuildDeleteCommand.
                var paramName = "@" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                DbParameter param = command.CreateParameter();
                param.ParameterName = paramName;
                param.DbType = (DbType)valueColumn.SchemaColumn.DbType;
                if (valueColumn.SchemaColumn.Size != 0)
                    param.Size = valueColumn.SchemaColumn.Size;

                command.Parameters.Add(param);
                parameters.Add(paramName);
                index++;
            }

            // For insert-if-not-exists, each key column gets its own @pk_ parameter for the NOT
            // EXISTS test. This happens even when the same column is also one of the insert
            // values, so its value is bound twice.
            if (arg.BulkOperation.InsertIfNotExistsValue)
            {
                var insertPrimaryKeyParamAndList = new List<string>();
                var primaryKeyColumns = arg.BulkOperation.Context.PrimaryKeyColumns;
                var keyIndex = 0;

                while (keyIndex < primaryKeyColumns.Count)
                {
                    var primaryKeyColumn = primaryKeyColumns[keyIndex];
                    var paramName = "@pk_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + keyIndex + arg.BulkOperation.CommandParameterSuffix;
                    DbParameter param = command.CreateParameter();
                    param.ParameterName = paramName;
                    param.DbType = (DbType)primaryKeyColumn.SchemaColumn.DbType;
                    if (primaryKeyColumn.SchemaColumn.Size != 0)
                        param.Size = primaryKeyColumn.SchemaColumn.Size;

                    command.Parameters.Add(param);

                    if (!arg.BulkOperation.DisablePrimaryKeyNullCheck && arg.BulkOperation.Context.PrimaryKeyColumns.Count > 1 && primaryKeyColumn.SchemaColumn.IsNullable)
                    {
                        insertPrimaryKeyParamAndList.Add("(" + primaryKeyColumn.DataType + " = " + paramName + " OR (" + primaryKeyColumn.DataType + " IS NULL AND " + paramName + " IS NULL))");
                    }
                    else
                    {
                        insertPrimaryKeyParamAndList.Add(primaryKeyColumn.DataType + " = " + paramName);
                    }
                    keyIndex++;
                }

                insertPrimaryKeyParamAnd = string.Join(" AND ", insertPrimaryKeyParamAndList);

                // The extra insert formula is ANDed to the NOT EXISTS key condition. Only a row
                // matching both the key and the formula then blocks the insert.
                if (!string.IsNullOrEmpty(arg.BulkOperation.InsertPrimaryKeyAndFormula))
                    insertPrimaryKeyParamAnd += " AND ( " + arg.BulkOperation.InsertPrimaryKeyAndFormula + " )";
            }

            var paramNames = string.Join(", ", parameters);

            var paramName2 = command.CreateParameter();
            // The name uses the offset from StartRange, but BindInsertValues sets the value to the
            // absolute row number i.
            paramName2.ParameterName = "@ZZZ_Index_" + (i - arg.StartRange);
            paramName2.DbType = DbType.Int32;
            command.Parameters.Add(paramName2);
            // The PrimaryKeyStagingJoinMerge placeholder appears only in the if-not-exists
            // templates. In the other templates, replacing it with an empty string changes
            // nothing.
            queryBuilder.AppendLine(InsertSqlCache.Replace("@(Model.InsertStagingNames)", paramNames).Replace("@(Model.PrimaryKeyStagingJoinMerge)", insertPrimaryKeyParamAnd).Replace("@(Model.ZZZ_Index)", paramName2.ParameterName));
        }

        command.CommandText = queryBuilder.ToString();
    }

    /// <summary>Builds the MERGE (UPDATE then INSERT) command text and parameters for the current range of rows.</summary>
    public void BuildMergeCommand(BulkContext arg, DbCommand command)
    {
        // Both lists are computed on every call. The row loop needs them, and they must match the
        // lists that BindMergeValues computes later.
        var insertColumns = GetInsertColumns(arg);
        var updateColumns = GetUpdateColumns(arg);

        if (string.IsNullOrEmpty(MergeSqlCache))
        {
            var bulkOperation = arg.BulkOperation;
            bool hasPreOutput = bulkOperation.RequiresRowsAffectedValidation;
            bool hasPostOutput = bulkOperation.Context.OutputColumns.Count > 0;
            string sqlCommand;

            // A merge with nothing to insert and nothing to update is rejected before any SQL is
            // cached.
            if (insertColumns.Count == 0 && updateColumns.Count == 0)
                throw new Exception("A BulkMerge requires either columns to UPDATE or column to INSERT.");

            if (insertColumns.Count != 0)
            {
                // With both kinds of column present, a row is updated if it exists and inserted if
                // it does not. With insert columns only, existing rows are left unchanged.
                sqlCommand = updateColumns.Count != 0 ? UpdateThenInsertTemplate : InsertIfNotExistsTemplate;
            }
            else
                sqlCommand = UpdateWithNewlineTemplate;

            if (hasPreOutput)
            {
                // With validation on, each row block becomes: the pre-change SELECT, then the
                // merge statements, then the post-change SELECT. All of them use the same per-row
                // key condition.
                sqlCommand = DeleteOutputTemplate + sqlCommand + InsertOutputJoinOrRowIdTemplate;
            }
            else if (hasPostOutput)
            {
                sqlCommand += InsertOutputJoinOrRowIdTemplate;
            }

            if (hasPreOutput)
            {
                sqlCommand = sqlCommand.Replace("@(Model.PreOutput)", GetPreOutputColumns(arg)).Replace("@(Model.PostOutput)", GetPostOutputColumns(arg));
            }
            else if (hasPostOutput)
                sqlCommand = sqlCommand.Replace("@(Model.PostOutput)", GetPostOutputColumns(arg));

            sqlCommand = sqlCommand.Replace("@(Model.InsertColumnNames)", GetInsertColumnNames(arg));
            sqlCommand = sqlCommand.Replace("@(Model.DestinationTableName)", arg.BulkOperation.Context.DestinationTableName);

            MergeSqlCache = sqlCommand;
        }

        var queryBuilder = new StringBuilder();

        for (int i = arg.StartRange; i <= arg.EndRange; i++)
        {
            var paramNames = new List<string>();
            var index = 0;

            while (index < insertColumns.Count)
            {
                var valueColumn = insertColumns[index];
                // The three parameter families use the prefixes @i_ (insert value), @u_ (update
                // value) and @pk_ (key). For example, with prefix X, row offset 1 and column 2,
                // the names are "@i_X_1_2", "@u_X_1_2" and "@pk_X_1_2".
                var paramName = "@i_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                DbParameter param = command.CreateParameter();
                param.ParameterName = paramName;
                param.DbType = (DbType)valueColumn.SchemaColumn.DbType;

                if (valueColumn.SchemaColumn.Size != 0)
                    param.Size = valueColumn.SchemaColumn.Size;

                command.Parameters.Add(param);
                paramNames.Add(paramName);
                index++;
            }

            var paramNames2 = string.Join(", ", paramNames);
            var updateSetNames = new List<string>();
            index = 0;

            while (index < updateColumns.Count)
            {
                var updateColumn = updateColumns[index];
                var paramName = "@u_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                DbParameter param = command.CreateParameter();
                param.ParameterName = paramName;
                param.DbType = (DbType)updateColumn.SchemaColumn.DbType;

                if (updateColumn.SchemaColumn.Size != 0)
                    param.Size = updateColumn.SchemaColumn.Size;
                command.Parameters.Add(param);

                // A mapping's UpdateFormula is passed to StagingFormulaResolver.ResolveFormula
                // together with the column's DataType and this row's parameter name. The result
                // becomes the right-hand side of the SET assignment.
                if (updateColumns[index].Mapping != null && !string.IsNullOrEmpty(updateColumns[index].Mapping.UpdateFormula))
                {
                    var formula = StagingFormulaResolver.ResolveFormula(updateColumns[index].Mapping.UpdateFormula, updateColumn.DataType, paramName);
                    updateSetNames.Add(updateColumn.DataType + " = " + formula);
                }
                else
                {
                    updateSetNames.Add(updateColumn.DataType + " = " + paramName);
                }
                index++;
            }

            var updateSet = string.Join(", ", updateSetNames);
            var primaryKeyColumns = arg.BulkOperation.Context.PrimaryKeyColumns;
            var paramNames3 = new List<string>();
            index = 0;

            while (index < primaryKeyColumns.Count)
            {
                var primaryKeyColumn = primaryKeyColumns[index];
                var paramName = "@pk_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                DbParameter param2 = command.CreateParameter();
                param2.ParameterName = paramName;
                param2.DbType = (DbType)primaryKeyColumn.SchemaColumn.DbType;
                if (primaryKeyColumn.SchemaColumn.Size != 0)
                    param2.Size = primaryKeyColumn.SchemaColumn.Size;

                command.Parameters.Add(param2);

                // The null-safe key rule is the same as in BuildDeleteCommand: composite key,
                // nullable column, and null check not disabled.
                if (!arg.BulkOperation.DisablePrimaryKeyNullCheck && arg.BulkOperation.Context.PrimaryKeyColumns.Count > 1 && primaryKeyColumn.SchemaColumn.IsNullable)
                {
                    paramNames3.Add("(" + primaryKeyColumn.DataType + " = " + paramName + " OR (" + primaryKeyColumn.DataType + " IS NULL AND " + paramName + " IS NULL))");
                }
                else
                {
                    paramNames3.Add(primaryKeyColumn.DataType + " = " + paramName);
                }
                index++;
            }

            var paramAnd1 = string.Join(" AND ", paramNames3);

            // The extra merge formula is ANDed to the key condition. That condition is shared by
            // the UPDATE, the NOT EXISTS test and the output SELECTs.
            if (!string.IsNullOrEmpty(arg.BulkOperation.MergePrimaryKeyAndFormula))
                paramAnd1 += " AND ( " + arg.BulkOperation.MergePrimaryKeyAndFormula + " )";

            var paramName2 = command.CreateParameter();
            paramName2.ParameterName = "@ZZZ_Index_" + (i - arg.StartRange);
            paramName2.DbType = DbType.Int32;
            command.Parameters.Add(paramName2);
            // Any placeholder that a merge template lacks is simply not found by Replace, so all
            // three templates can be filled by the same chain.
            queryBuilder.AppendLine(MergeSqlCache
                .Replace("@(Model.InsertStagingNames)", paramNames2)
                .Replace("@(Model.UpdateSetStagingNames)", updateSet)
                .Replace("@(Model.PrimaryKeyStagingJoin)", paramAnd1)
                .Replace("@(Model.ZZZ_Index)", paramName2.ParameterName));
        }

        command.CommandText = queryBuilder.ToString();
    }

    /// <summary>Builds the UPDATE command text and parameters for the current range of rows.</summary>
    public void BuildUpdateCommand(BulkContext arg, DbCommand command)
    {
        if (string.IsNullOrEmpty(UpdateSqlCache))
        {
            var bulkOperation = arg.BulkOperation;
            bool hasPreOutput = bulkOperation.RequiresRowsAffectedValidation;
            bool hasPostOutput = bulkOperation.Context.OutputColumns.Count > 0;
            // The template choice has three cases. Validation gives SELECT before, UPDATE, SELECT
            // after. Post-output alone gives UPDATE followed by SELECT after. Otherwise the UPDATE
            // is used alone.
            string sqlCommand = hasPreOutput ? DeleteOutputTemplate + UpdateTemplate + InsertOutputTemplate : hasPostOutput ? UpdateTemplate + InsertOutputTemplate : UpdateTemplate;
            sqlCommand = sqlCommand.Replace("@(Model.DestinationTableName)", arg.BulkOperation.Context.DestinationTableName);

            if (hasPreOutput)
            {
                sqlCommand = sqlCommand.Replace("@(Model.PreOutput)", GetPreOutputColumns(arg)).Replace("@(Model.PostOutput)", GetPostOutputColumns(arg));
            }
            else if (hasPostOutput)
                sqlCommand = sqlCommand.Replace("@(Model.PostOutput)", GetPostOutputColumns(arg));

            UpdateSqlCache = sqlCommand;
        }

        var queryBuilder = new StringBuilder();

        for (int i = arg.StartRange; i <= arg.EndRange; i++)
        {
            // The update column list is recomputed for every row. With unchanged options it is the
            // same each time, so the column positions in the parameter names stay the same across
            // rows.
            var updateColumns = GetUpdateColumns(arg);
            var updateSetNames = new List<string>();
            var index = 0;

            while (index < updateColumns.Count)
            {
                var updateColumn = updateColumns[index];
                var paramName = "@" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                var param = command.CreateParameter();
                param.ParameterName = paramName;
                param.DbType = (DbType)updateColumn.SchemaColumn.DbType;

                if (updateColumn.SchemaColumn.Size != 0)
                    param.Size = updateColumn.SchemaColumn.Size;
                command.Parameters.Add(param);

                // UpdateIfNotNull is checked before UpdateFormula. For example, if the parameter
                // @X_0_1 is NULL, "Col = CASE WHEN @X_0_1 IS NULL THEN Col ELSE @X_0_1 END" keeps
                // the current value of Col.
                if (updateColumn.Mapping != null && updateColumn.Mapping.FormulaType == ColumnMappingFormulaType.UpdateIfNotNull)
                {
                    updateSetNames.Add(updateColumn.DataType + " = CASE WHEN " + paramName + " IS NULL THEN " + updateColumn.DataType + " ELSE " + paramName + " END");
                }
                else if (updateColumns[index].Mapping != null && !string.IsNullOrEmpty(updateColumns[index].Mapping.UpdateFormula))
                {
                    var formula = StagingFormulaResolver.ResolveFormula(updateColumns[index].Mapping.UpdateFormula, updateColumn.DataType, paramName);
                    updateSetNames.Add(updateColumn.DataType + " = " + formula);
                }
                else
                {
                    updateSetNames.Add(updateColumn.DataType + " = " + paramName);
                }
                index++;
            }

            var updateSet = string.Join(", ", updateSetNames);
            var primaryKeyColumns = arg.BulkOperation.Context.PrimaryKeyColumns;
            var paramNames3 = new List<string>();
            index = 0;

            while (index < primaryKeyColumns.Count)
            {
                var primaryKeyColumn = primaryKeyColumns[index];
                var paramName = "@pk_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                DbParameter param2 = command.CreateParameter();
                param2.ParameterName = paramName;
                param2.DbType = (DbType)primaryKeyColumn.SchemaColumn.DbType;
                if (primaryKeyColumn.SchemaColumn.Size != 0)
                    param2.Size = primaryKeyColumn.SchemaColumn.Size;

                command.Parameters.Add(param2);

                // Key conditions follow the same null-safe rule as the other Build methods.
                // UpdatePrimaryKeyAndFormula is appended afterwards.
                if (!arg.BulkOperation.DisablePrimaryKeyNullCheck && arg.BulkOperation.Context.PrimaryKeyColumns.Count > 1 && primaryKeyColumn.SchemaColumn.IsNullable)
                {
                    paramNames3.Add("(" + primaryKeyColumn.DataType + " = " + paramName + " OR (" + primaryKeyColumn.DataType + " IS NULL AND " + paramName + " IS NULL))");
                }
                else
                {
                    paramNames3.Add(primaryKeyColumn.DataType + " = " + paramName);
                }
                index++;
            }

            var paramAnd = string.Join(" AND ", paramNames3);

            if (!string.IsNullOrEmpty(arg.BulkOperation.UpdatePrimaryKeyAndFormula))
                paramAnd += " AND ( " + arg.BulkOperation.UpdatePrimaryKeyAndFormula + " )";

            var paramName2 = command.CreateParameter();
            paramName2.ParameterName = "@ZZZ_Index_" + (i - arg.StartRange);
            paramName2.DbType = DbType.Int32;
            command.Parameters.Add(paramName2);
            queryBuilder.AppendLine(UpdateSqlCache
                .Replace("@(Model.UpdateSetStagingNames)", updateSet)
                .Replace("@(Model.PrimaryKeyStagingJoin)", paramAnd)
                .Replace("@(Model.ZZZ_Index)", paramName2.ParameterName));
        }

        command.CommandText = queryBuilder.ToString();
    }

#endregion

#region Bind Values

    /// <summary>Sets the parameter values of the DELETE command for the current range of rows.</summary>
    public void BindDeleteValues(BulkContext arg, DbCommand command)
    {
        var primaryKeyColumns = arg.BulkOperation.Context.PrimaryKeyColumns;

        // Each row index consumes exactly one Read, so the reader must be positioned just before
        // row StartRange. The range must be the one that BuildDeleteCommand used for this command.
        for (int i = arg.StartRange; i <= arg.EndRange; i++)
        {
            arg.Reader.Read();
            var index = 0;

            while (index < primaryKeyColumns.Count)
            {
                var primaryKeyColumn = primaryKeyColumns[index];
                var paramName = "@pk_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                // A null from the reader is stored as DBNull.Value. In ADO.NET that is how a
                // parameter carries SQL NULL.
                var param = arg.Reader.GetValue(primaryKeyColumn.Metadata);
                var param2 = command.Parameters[paramName];
                param2.Value = param ?? DBNull.Value;
                index++;
            }

            // The parameter name uses the offset, but the value is the absolute row number. For
            // example, StartRange 100 and row 102 set "@ZZZ_Index_2" to 102, which maps each
            // output row back to its source row.
            var param3 = command.Parameters["@ZZZ_Index_" + (i - arg.StartRange)];
            param3.Value = i;
        }
    }

    /// <summary>Sets the parameter values of the INSERT command for the current range of rows.</summary>
    public void BindInsertValues(BulkContext arg, DbCommand command)
    {
        var bulkOperation = arg.BulkOperation;
        // This filtered list must match the one used by BuildInsertCommand. Otherwise the rebuilt
        // names and positions no longer line up with the parameters that were created.
        var insertColumns = GetInsertColumns(arg);
        var insertPrimaryKeyColumns = bulkOperation.Context.PrimaryKeyColumns;

        for (int i = arg.StartRange; i <= arg.EndRange; i++)
        {
            arg.Reader.Read();
            var index = 0;

            while (index < insertColumns.Count)
            {
                var valueColumn = insertColumns[index];
                var paramName = "@" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                var param = arg.Reader.GetValue(valueColumn.Metadata);
                var param2 = command.Parameters[paramName];
                param2.Value = param ?? DBNull.Value;
                index++;
            }

            var param3 = command.Parameters["@ZZZ_Index_" + (i - arg.StartRange)];
            param3.Value = i;

            // The @pk_ parameters exist only when BuildInsertCommand used the if-not-exists
            // template. Both methods check the same flag, so the created parameters and the bound
            // values stay in step.
            if (arg.BulkOperation.InsertIfNotExistsValue)
            {
                index = 0;

                while (index < insertPrimaryKeyColumns.Count)
                {
                    var primaryKeyColumn = insertPrimaryKeyColumns[index];
                    var paramName = "@pk_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                    var param = arg.Reader.GetValue(primaryKeyColumn.Metadata);
                    var param2 = command.Parameters[paramName];
                    param2.Value = param ?? DBNull.Value;
                    index++;
                }
            }
        }
    }

    /// <summary>Sets the parameter values of the MERGE command for the current range of rows.</summary>
    public void BindMergeValues(BulkContext arg, DbCommand command)
    {
        var bulkOperation = arg.BulkOperation;
        var insertColumns = GetInsertColumns(arg);
        var updateColumns = GetUpdateColumns(arg);
        var primaryKeyColumns = bulkOperation.Context.PrimaryKeyColumns;
        // Subset columns are copied into arg.DataTable for each row, but only on the Synchronize
        // path below.
        var hasSubsetColumns = arg.BulkOperation.Context.SubsetColumns.Count > 0;
        DataTable subsetTable = null;

        if (hasSubsetColumns)
            subsetTable = (DataTable)arg.DataTable;

        // Synchronize binds the same three parameter families as a merge. It also records each
        // row's key values in arg.SourceAsDataTable, one new DataRow per source row.
        if (bulkOperation.ActionType == BulkOperationActionType.Synchronize)
        {
            var synchronizeTable = (DataTable)arg.SourceAsDataTable;

            for (int i = arg.StartRange; i <= arg.EndRange; i++)
            {
                // The DataRow is created and added before the reader advances, so every index in
                // the range adds one row even if no key value is stored.
                var row = synchronizeTable.NewRow();
                synchronizeTable.Rows.Add(row);
                arg.Reader.Read();
                var index = 0;

                while (index < insertColumns.Count)
                {
                    var valueColumn = insertColumns[index];
                    var paramName = "@i_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                    var param = arg.Reader.GetValue(valueColumn.Metadata);
                    var param2 = command.Parameters[paramName];
                    param2.Value = param ?? DBNull.Value;
                    index++;
                }

                index = 0;

                while (index < updateColumns.Count)
                {
                    var valueColumn = updateColumns[index];
                    var paramName = "@u_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                    var param = arg.Reader.GetValue(valueColumn.Metadata);
                    var param2 = command.Parameters[paramName];
                    param2.Value = param ?? DBNull.Value;
                    index++;
                }

                index = 0;

                while (index < primaryKeyColumns.Count)
                {
                    var primaryKeyColumn = primaryKeyColumns[index];
                    var paramName = "@pk_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                    var param = arg.Reader.GetValue(primaryKeyColumn.Metadata);
                    var param2 = command.Parameters[paramName];
                    param2.Value = param ?? DBNull.Value;

                    if (bulkOperation.Context.PrimaryKeyColumns.Contains(primaryKeyColumn))
                    {
                        // A null key value is stored as DBNull.Value, as for the parameter value.
                        row[primaryKeyColumn.DataType] = param ?? DBNull.Value;
                    }

                    index++;
                }

                // Each subset value is written to the column named SubsetPrefix plus the mapping's
                // DefaultValue. The value is stored as the reader returned it.
                if (hasSubsetColumns)
                {
                    var subsetRow = subsetTable.NewRow();
                    subsetTable.Rows.Add(subsetRow);

                    foreach (var subsetColumn in arg.BulkOperation.Context.SubsetColumns)
                    {
                        var value = arg.Reader.GetValue(subsetColumn.Metadata);
                        subsetRow[SubsetBulkOperationBase.SubsetPrefix + subsetColumn.DefaultValue] = value;
                    }
                }

                var param3 = command.Parameters["@ZZZ_Index_" + (i - arg.StartRange)];
                param3.Value = i;
            }

            return;
        }

        // The non-synchronize merge path binds the same @i_, @u_ and @pk_ families in the same
        // order as BuildMergeCommand created them.
        for (int i = arg.StartRange; i <= arg.EndRange; i++)
        {
            arg.Reader.Read();
            var index = 0;

            while (index < insertColumns.Count)
            {
                var valueColumn = insertColumns[index];
                var paramName = "@i_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                var param = arg.Reader.GetValue(valueColumn.Metadata);
                var param2 = command.Parameters[paramName];
                param2.Value = param ?? DBNull.Value;
                index++;
            }

            index = 0;

            while (index < updateColumns.Count)
            {
                var valueColumn = updateColumns[index];
                var paramName = "@u_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                var param = arg.Reader.GetValue(valueColumn.Metadata);
                var param2 = command.Parameters[paramName];
                param2.Value = param ?? DBNull.Value;
                index++;
            }

            index = 0;

            while (index < primaryKeyColumns.Count)
            {
                var primaryKeyColumn = primaryKeyColumns[index];
                var paramName = "@pk_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                var param = arg.Reader.GetValue(primaryKeyColumn.Metadata);
                var param2 = command.Parameters[paramName];
                param2.Value = param ?? DBNull.Value;
                index++;
            }

            var param3 = command.Parameters["@ZZZ_Index_" + (i - arg.StartRange)];
            param3.Value = i;
        }
    }

    /// <summary>Sets the parameter values of the UPDATE command for the current range of rows.</summary>
    public void BindUpdateValues(BulkContext arg, DbCommand command)
    {
        var bulkOperation = arg.BulkOperation;
        // This must yield the same columns, in the same order, as the per-row list in
        // BuildUpdateCommand, so that "@X_r_c" finds the same parameter.
        var updateColumns = GetUpdateColumns(arg);
        var primaryKeyColumns = bulkOperation.Context.PrimaryKeyColumns;

        for (int i = arg.StartRange; i <= arg.EndRange; i++)
        {
            arg.Reader.Read();
            var index = 0;

            while (index < updateColumns.Count)
            {
                var valueColumn = updateColumns[index];
                // Update value parameters use the "@X_r_c" form without a family prefix, which is
                // the same form BuildUpdateCommand gave them.
                var paramName = "@" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                var param = arg.Reader.GetValue(valueColumn.Metadata);
                var param2 = command.Parameters[paramName];
                param2.Value = param ?? DBNull.Value;
                index++;
            }

            index = 0;

            while (index < primaryKeyColumns.Count)
            {
                var primaryKeyColumn = primaryKeyColumns[index];
                var paramName = "@pk_" + arg.BulkOperation.CommandParameterPrefixValue + "_" + (arg.BulkOperation.CommandParameterAddRowIndexValue ? i + "_" : (i - arg.StartRange) + "_") + index + arg.BulkOperation.CommandParameterSuffix;
                var param = arg.Reader.GetValue(primaryKeyColumn.Metadata);
                var param2 = command.Parameters[paramName];
                param2.Value = param ?? DBNull.Value;
                index++;
            }

            var param3 = command.Parameters["@ZZZ_Index_" + (i - arg.StartRange)];
            param3.Value = i;
        }
    }

#endregion

#region Extensions

    /// <summary>Gets the columns used within the INSERT command as the database structure.</summary>
    public string GetInsertColumnNames(BulkContext arg)
    {
        // Cached after the first call. It applies the same column set and filter as
        // GetInsertColumns, so the column order matches the per-row value parameters.
        if (string.IsNullOrEmpty(InsertColumnNamesCache))
        {
            if ((arg.BulkOperation.ActionType == BulkOperationActionType.Merge && arg.BulkOperation.MergeKeepIdentityValue) ||
                (arg.BulkOperation.ActionType == BulkOperationActionType.Synchronize && arg.BulkOperation.SynchronizeKeepidentityValue) ||
                (arg.BulkOperation.ActionType == BulkOperationActionType.Insert && arg.BulkOperation.InsertKeepIdentityValue))
            {
                InsertColumnNamesCache = string.Join(", ", arg.BulkOperation.Context.ColumnsWithIdentity.Where(i => ShouldIncludeInsertColumn(arg, i)).Select(i => i.DataType));
            }
            else
            {
                InsertColumnNamesCache = string.Join(", ", arg.BulkOperation.Context.Columns.Where(i => ShouldIncludeInsertColumn(arg, i)).Select(i => i.DataType));
            }
        }

        return InsertColumnNamesCache;
    }

    /// <summary>Gets the columns used within the INSERT command as the staging structure.</summary>
    public string GetInsertStagingNames(BulkContext arg)
    {
        // This list is built from the column set without the insert filter. A mapping's
        // StagingColumnFormula replaces the column's TableName.
        if (string.IsNullOrEmpty(InsertStagingNamesCache))
        {
            List<ColumnMappingState> columns;

            if ((arg.BulkOperation.ActionType == BulkOperationActionType.Merge && arg.BulkOperation.MergeKeepIdentityValue) ||
                (arg.BulkOperation.ActionType == BulkOperationActionType.Synchronize && arg.BulkOperation.SynchronizeKeepidentityValue) ||
                (arg.BulkOperation.ActionType == BulkOperationActionType.Insert && arg.BulkOperation.InsertKeepIdentityValue))
            {
                columns = arg.BulkOperation.Context.ColumnsWithIdentity;
            }
            else
            {
                columns = arg.BulkOperation.Context.Columns;
            }

            InsertStagingNamesCache = string.Join(", ", columns.Select(i => i.Mapping != null && !string.IsNullOrEmpty(i.Mapping.StagingColumnFormula) ? i.Mapping.StagingColumnFormula : i.TableName));
        }

        return InsertStagingNamesCache;
    }

    /// <summary>Gets the columns returned before the change.</summary>
    public string GetPreOutputColumns(BulkContext arg)
    {
        if (string.IsNullOrEmpty(PreOutputCache))
        {
            // Each pre-output column becomes "DataType AS TableName". For example, columns (Id,
            // Id) and (Name, Name) give "Id AS Id, Name AS Name".
            PreOutputCache = string.Join(", ", arg.BulkOperation.Context.PreOutputColumns.Select(i => i.DataType + " AS " + i.TableName));

            // "1" keeps the SELECT list valid when no pre-output columns are configured.
            if (string.IsNullOrEmpty(PreOutputCache))
                PreOutputCache = "1";
        }

        return PreOutputCache;
    }

    /// <summary>Gets the columns returned after the change.</summary>
    public string GetPostOutputColumns(BulkContext arg)
    {
        var isIdentity = arg.BulkOperation.Context.PostOutputColumns.Count == 1 && arg.BulkOperation.Context.PostOutputColumns[0].SchemaColumn.IsIdentity;

        // A plain insert with a single identity output column gets only that column's TableName.
        // It becomes the alias in "last_insert_rowid() AS name".
        if (arg.BulkOperation.ActionType == BulkOperationActionType.Insert && isIdentity)
        {
            if (!arg.BulkOperation.InsertIfNotExistsValue)
                return arg.BulkOperation.Context.PostOutputColumns[0].TableName;
        }

        // The list is rebuilt on every call, unlike the other helpers, and the field holds only
        // the latest result.
        PostOutputCache = string.Join(", ", arg.BulkOperation.Context.PostOutputColumns.Select(i => i.DataType + " AS " + i.TableName));

        if (string.IsNullOrEmpty(PostOutputCache))
            PostOutputCache = "1";

        return PostOutputCache;
    }

    /// <summary>Gets the formula to match with JOIN condition.</summary>
    public string GetPrimaryKeyJoinCondition(BulkContext arg)
    {
        // Each action keeps its own cached condition. These conditions use the aliases
        // DestinationTable and StagingTable, unlike the per-row parameter conditions built by the
        // Build methods.
        if (arg.BulkOperation.ActionType == BulkOperationActionType.Insert)
        {
            if (string.IsNullOrEmpty(PrimaryKeyStagingJoin))
            {
                // For Insert, GetColumnJoinCondition reads no Insert formula, so composite keys
                // get only the null-safe comparison and single keys get plain equality.
                if (arg.BulkOperation.DisablePrimaryKeyNullCheck == false && arg.BulkOperation.Context.PrimaryKeyColumns.Count > 1)
                {
                    PrimaryKeyStagingJoin = string.Join(" AND ", arg.BulkOperation.Context.PrimaryKeyColumns.Select(i => GetColumnJoinCondition(arg, i)));
                }
                else
                {
                    PrimaryKeyStagingJoin = string.Join(" AND ", arg.BulkOperation.Context.PrimaryKeyColumns.Select(i => "DestinationTable." + i.DataType + " = StagingTable." + i.TableName));
                }

                if (string.IsNullOrEmpty(arg.BulkOperation.InsertPrimaryKeyAndFormula) == false)
                    PrimaryKeyStagingJoin += " AND ( " + arg.BulkOperation.InsertPrimaryKeyAndFormula + " )";
            }

            return PrimaryKeyStagingJoin;
        }

        // Update always uses GetColumnJoinCondition, whatever the key count and the null-check
        // flag are.
        if (arg.BulkOperation.ActionType == BulkOperationActionType.Update)
        {
            if (string.IsNullOrEmpty(UpdatePrimaryKeyJoinCache))
            {
                UpdatePrimaryKeyJoinCache = string.Join(" AND ", arg.BulkOperation.Context.PrimaryKeyColumns.Select(i => GetColumnJoinCondition(arg, i)));

                if (string.IsNullOrEmpty(arg.BulkOperation.UpdatePrimaryKeyAndFormula) == false)
                    UpdatePrimaryKeyJoinCache += " AND ( " + arg.BulkOperation.UpdatePrimaryKeyAndFormula + " )";
            }

            return UpdatePrimaryKeyJoinCache;
        }

        if (arg.BulkOperation.ActionType == BulkOperationActionType.Delete)
        {
            if (string.IsNullOrEmpty(DeletePrimaryKeyJoinCache))
            {
                if (arg.BulkOperation.DisablePrimaryKeyNullCheck == false && arg.BulkOperation.Context.PrimaryKeyColumns.Count > 1)
                {
                    DeletePrimaryKeyJoinCache = string.Join(" AND ", arg.BulkOperation.Context.PrimaryKeyColumns.Select(i => GetColumnJoinCondition(arg, i)));
                }
                else
                {
                    // For a single key, or when the null check is disabled, the mapping's
                    // DeleteJoinFormula replaces the staging side when it is set.
                    DeletePrimaryKeyJoinCache = string.Join(" AND ", arg.BulkOperation.Context.PrimaryKeyColumns.Select(i => GetFormulaJoinCondition(i, i.Mapping != null ? i.Mapping.DeleteJoinFormula : null)));
                }

                if (string.IsNullOrEmpty(arg.BulkOperation.DeletePrimaryKeyAndFormula) == false)
                    DeletePrimaryKeyJoinCache += " AND ( " + arg.BulkOperation.DeletePrimaryKeyAndFormula + " )";
            }

            return DeletePrimaryKeyJoinCache;
        }

        if (arg.BulkOperation.ActionType == BulkOperationActionType.Merge)
        {
            if (string.IsNullOrEmpty(MergePrimaryKeyJoinCache))
            {
                if (arg.BulkOperation.DisablePrimaryKeyNullCheck == false && arg.BulkOperation.Context.PrimaryKeyColumns.Count > 1)
                {
                    MergePrimaryKeyJoinCache = string.Join(" AND ", arg.BulkOperation.Context.PrimaryKeyColumns.Select(i => GetColumnJoinCondition(arg, i)));
                }
                else
                {
                    MergePrimaryKeyJoinCache = string.Join(" AND ", arg.BulkOperation.Context.PrimaryKeyColumns.Select(i => GetFormulaJoinCondition(i, i.Mapping != null ? i.Mapping.MergeJoinFormula : null)));
                }

                if (string.IsNullOrEmpty(arg.BulkOperation.MergePrimaryKeyAndFormula) == false)
                    MergePrimaryKeyJoinCache += " AND ( " + arg.BulkOperation.MergePrimaryKeyAndFormula + " )";
            }

            return MergePrimaryKeyJoinCache;
        }

        // Synchronize appends no extra AND formula to its join condition.
        if (arg.BulkOperation.ActionType == BulkOperationActionType.Synchronize)
        {
            if (string.IsNullOrEmpty(SynchronizePrimaryKeyJoinCache))
            {
                if (arg.BulkOperation.DisablePrimaryKeyNullCheck == false && arg.BulkOperation.Context.PrimaryKeyColumns.Count > 1)
                {
                    SynchronizePrimaryKeyJoinCache = string.Join(" AND ", arg.BulkOperation.Context.PrimaryKeyColumns.Select(i => GetColumnJoinCondition(arg, i)));
                }
                else
                {
                    SynchronizePrimaryKeyJoinCache = string.Join(" AND ", arg.BulkOperation.Context.PrimaryKeyColumns.Select(i => GetFormulaJoinCondition(i, i.Mapping != null ? i.Mapping.SynchronizeJoinFormula : null)));
                }
            }

            return SynchronizePrimaryKeyJoinCache;
        }

        // Any action type other than the five handled above throws here.
        throw new Exception("Unsupported Action!!!");
    }

    private static string GetFormulaJoinCondition(ColumnMappingState column, string formula)
    {
        // A non-empty formula replaces the "StagingTable.TableName" side of the equality as it is
        // written. The destination side always stays "DestinationTable.DataType".
        if (string.IsNullOrEmpty(formula) == false)
        {
            return "DestinationTable." + column.DataType + " = " + formula;
        }

        return "DestinationTable." + column.DataType + " = StagingTable." + column.TableName;
    }

    /// <summary>Gets the formula to match with JOIN condition.</summary>
    public string GetColumnJoinCondition(BulkContext arg, ColumnMappingState column)
    {
        var formula = "";

        // The formula is chosen per action. Insert has no branch, so it always falls through to
        // the default comparison.
        if (column.Mapping != null)
        {
            if (arg.BulkOperation.ActionType == BulkOperationActionType.Delete)
            {
                formula = column.Mapping.FormulaPrimaryKeyDelete;
            }
            else if (arg.BulkOperation.ActionType == BulkOperationActionType.Merge)
            {
                formula = column.Mapping.FormulaPrimaryKeyMerge;
            }
            else if (arg.BulkOperation.ActionType == BulkOperationActionType.Update)
            {
                formula = column.Mapping.FormulaPrimaryKeyUpdate;
            }
            else if (arg.BulkOperation.ActionType == BulkOperationActionType.Synchronize)
            {
                formula = column.Mapping.FormulaPrimaryKeySynchronize;
            }
        }

        if (string.IsNullOrEmpty(formula) == false)
        {
            return "DestinationTable." + column.DataType + " = " + formula;
        }

        // For a nullable column, a NULL on both sides also counts as a match. For example, column
        // (Code, Code) gives "(DestinationTable.Code = StagingTable.Code OR (DestinationTable.Code
        // IS NULL AND StagingTable.Code IS NULL))".
        if (column.SchemaColumn != null && column.SchemaColumn.IsNullable)
        {
            return "(DestinationTable." + column.DataType + " = StagingTable." + column.TableName + " OR (DestinationTable." + column.DataType + " IS NULL AND StagingTable." + column.TableName + " IS NULL))";
        }

        return "DestinationTable." + column.DataType + " = StagingTable." + column.TableName;
    }

    /// <summary>Gets the SET clause used within the UPDATE command.</summary>
    public string GetUpdateSetClause(BulkContext arg)
    {
        // Cached after the first call. The clause uses the staging aliases, unlike the per-row SET
        // lists in BuildUpdateCommand and BuildMergeCommand.
        if (string.IsNullOrEmpty(UpdateSetStagingNamesCache))
        {
            UpdateSetStagingNamesCache = string.Join(", ", GetUpdateColumns(arg).Select(i =>
            {
                // Here UpdateFormula is checked before UpdateIfNotNull, which is the opposite
                // order to BuildUpdateCommand. The formula is inserted as written, without
                // StagingFormulaResolver.
                if (i.Mapping != null && !string.IsNullOrEmpty(i.Mapping.UpdateFormula))
                    return i.DataType + " = " + i.Mapping.UpdateFormula;

                // UpdateIfNotNull wraps the staging value and the current destination value in
                // ISNULL(StagingTable.TableName, DestinationTable.DataType).
                if (i.Mapping != null && i.Mapping.FormulaType == ColumnMappingFormulaType.UpdateIfNotNull)
                    return i.DataType + " = ISNULL(StagingTable." + i.TableName + ", DestinationTable." + i.DataType + ")";

                return i.DataType + " = StagingTable." + i.TableName;
            }));
        }

        return UpdateSetStagingNamesCache;
    }

#endregion
}
