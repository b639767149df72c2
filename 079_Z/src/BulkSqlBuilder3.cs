using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Data.Common;
using Z.BulkOperations;
#region Usings
#pragma warning disable 219
#pragma warning disable 162
#endregion Usings

/// <summary>
/// Builds Firebird SQL for bulk insert, update, delete and merge by filling the @(Model.X)
/// placeholders in the statement templates below. Each row is sent as parameters and turned into a
/// one-row SELECT for the staging source. Every builder here must produce parameter names in the
/// same "@" + CommandParameterPrefixValue + rowPart + index + CommandParameterSuffix form so that text,
/// created parameters and bound values line up.
/// </summary>
internal class BulkSqlBuilder3
{
#region Methods

    /// <summary>
    /// Used by SetAuditSelectCommand. @(Model.AuditPK) becomes an AND of key equalities against
    /// first-row parameters, so the select reads back the destination row that matches one staged
    /// key.
    /// </summary>
    internal const string AuditSelectStatement = @"SELECT * FROM @(Model.DestinationTableName) AS DestinationTable WHERE @(Model.AuditPK)";

    /// <summary>
    /// Sets only the command text and creates no parameters itself. The names come from
    /// BuildAuditKeyCondition, and they equal BuildStagingSelect's first-row names over
    /// StagingColumns when CommandParameterAddRowIndexValue is off.
    /// </summary>
    public void SetAuditSelectCommand(BulkContext context, DbCommand command)
    {
        string commandText = default;
        var operation = context.Operation;

        commandText = AuditSelectStatement
            .Replace(@"@(Model.DestinationTableName)", operation.Context.DestinationTableName)
            .Replace(@"@(Model.AuditPK)", BuildAuditKeyCondition(context));
        command.CommandText = commandText;
    }

    /// <summary>
    /// Placeholders in these templates are filled by plain string Replace calls. A placeholder
    /// spelled differently from the builder's Replace argument therefore stays in the SQL
    /// unchanged. Each output template labels its rows with DRALAVEL_Index and an action literal.
    /// </summary>
    internal const string DeletedOutputSelect = @"SELECT @(Model.DRALAVEL_Index) AS DRALAVEL_Index, 'Deleted' AS ""$action"", @(Model.PreOutput) FROM @(Model.DestinationTableName) WHERE @(Model.PrimaryKeyStagingJoin);";

    internal const string InsertedOutputSelect = @"SELECT @(Model.DRALAVEL_Index) AS DRALAVEL_Index, 'Inserted' AS ""$action"", @(Model.PostOutput) FROM @(Model.DestinationTableName) WHERE @(Model.PrimaryKeyStagingJoin);";

    internal const string InsertedLastIdSelect = @"SELECT @(Model.DRALAVEL_Index) AS DRALAVEL_Index, 'Inserted' AS ""$action"", last_insert_rowid() AS @(Model.PostOutput);";

    internal const string InsertedRowIdSelect = @"SELECT @(Model.DRALAVEL_Index) AS DRALAVEL_Index, 'Inserted' AS ""$action"", @(Model.PostOutput) FROM @(Model.DestinationTableName) WHERE ROWID = last_insert_rowid();";

    internal const string InsertedOutputOrRowIdSelect = @"SELECT @(Model.DRALAVEL_Index) AS DRALAVEL_Index, 'Inserted' AS ""$action"", @(Model.PostOutput) FROM @(Model.DestinationTableName) WHERE (@(Model.PrimaryKeyStagingJoin)) OR ROWID = last_insert_rowid();";

    /// <summary>
    /// Used by BuildDeleteCommand. It has no @(Model.StagingTable) placeholder: the WHERE clause
    /// carries the batch's keys directly as parameters, one parenthesised group per row, joined
    /// with OR.
    /// </summary>
    internal const string DeleteStatement = @"DELETE  FROM @(Model.DestinationTableName)  AS DestinationTable
WHERE @(Model.PrimaryKeyWhere)
;";

    internal const string DeleteWithOutputStatement = @"SELECT StagingTable.DRALAVEL_Index, 'DELETE' AS $action, @(Model.OutputDeleted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin);

DELETE  DestinationTable
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
;";

    /// <summary>
    /// Used by BuildInsertCommand when neither audit nor output is requested. The UNION ALL of
    /// one-row SELECTs becomes the source of a single INSERT ... SELECT, so the whole batch goes in
    /// one statement. The column list must be in the same order as the staging SELECT's values.
    /// </summary>
    internal const string InsertFromStagingStatement = @"INSERT  INTO @(Model.DestinationTableName) (@(Model.InsertColumnNames))
@(Model.StagingTable)
";

    /// <summary>
    /// Single-row form used when audit or output columns are requested. VALUES holds only the
    /// batch's first row, and RETURNING lists the columns wanted back.
    /// </summary>
    internal const string InsertReturningStatement = @"INSERT  INTO @(Model.DestinationTableName) (@(Model.InsertColumnNames))
VALUES (@(Model.InsertValues)) RETURNING @(Model.Returning)
";

    internal const string InsertEmptyValuesStatement = @"INSERT  INTO @(Model.DestinationTableName)
VALUES @(Model.EmptyValueList)
;";

    internal const string InsertIdentityValuesStatement = @"
INSERT  INTO @(Model.DestinationTableName)
VALUES @(Model.EmptyValueList);

SELECT  @(Model.IdentityColumnName) AS DRALAVEL_Index,
        'INSERT' AS $action,
        @(Model.OutputInserted)
FROM     @(Model.DestinationTableName) AS DestinationTable
WHERE   @(Model.IdentityColumnName) >= LAST_INSERT_ID()
        AND @(Model.IdentityColumnName)  < LAST_INSERT_ID() + row_count()
ORDER BY @(Model.IdentityColumnName);
";

    internal const string LockedInsertStatement = @"LOCK TABLES @(Model.DestinationTableName) WRITE, @(Model.DestinationTableName) AS DestinationTable READ;

INSERT  INTO @(Model.DestinationTableName)
VALUES @(Model.EmptyValueList);

SELECT  @(Model.IdentityColumnName) AS DRALAVEL_Index,
        'INSERT' AS $action,
        @(Model.OutputInserted)
FROM     @(Model.DestinationTableName) AS DestinationTable
WHERE   @(Model.IdentityColumnName) >= LAST_INSERT_ID()
        AND @(Model.IdentityColumnName)  < LAST_INSERT_ID() + row_count()
ORDER BY @(Model.IdentityColumnName);

UNLOCK TABLES;
";

    /// <summary>
    /// Used by BuildUpdateCommand without output. There is only a WHEN MATCHED branch, so staged
    /// rows with no destination match change nothing. @(Model.ConcurrencyCondition) is either empty
    /// or starts with " AND ", which lets it sit directly after WHEN MATCHED.
    /// </summary>
    internal const string MergeUpdateStatement = @"MERGE INTO @(Model.DestinationTableName) AS DestinationTable
USING
(
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
WHEN MATCHED @(Model.ConcurrencyCondition) THEN
    UPDATE
    SET     @(Model.UpdateSetStagingNames)
";

    /// <summary>
    /// Output form of update: the key condition and the SET list use first-row parameters instead
    /// of StagingTable names, and RETURNING is filled later by ApplyReturningParameters.
    /// </summary>
    internal const string UpdateReturningStatement = @"UPDATE  @(Model.DestinationTableName) AS DestinationTable
SET @(Model.UpdateSetStagingNames)
WHERE @(Model.PrimaryKeyStagingJoin) RETURNING @(Model.Returning)
";

    internal const string UpdateWithOutputStatement = @"SELECT StagingTable.DRALAVEL_Index, 'UPDATE' AS $action, @(Model.OutputDeleted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin);

UPDATE  @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
SET     @(Model.UpdateSetStagingNames);

SELECT StagingTable.DRALAVEL_Index, 'UPDATE' AS $action, @(Model.OutputInserted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin);
";

    /// <summary>
    /// Chosen by BuildMergeCommand when update columns exist: matched rows are updated and
    /// unmatched rows inserted. With no update columns, MergeInsertStatement is used instead, since
    /// WHEN MATCHED with an empty SET list would not be valid SQL.
    /// </summary>
    internal const string MergeUpsertStatement = @"MERGE INTO @(Model.DestinationTableName) AS DestinationTable
USING
(
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
WHEN MATCHED @(Model.ConcurrencyCondition) THEN
    UPDATE
    SET     @(Model.UpdateSetStagingNames)
WHEN NOT MATCHED THEN
    INSERT ( @(Model.InsertColumnNames) )
    VALUES ( @(Model.InsertStagingNames) )";

    /// <summary>
    /// Firebird's UPDATE OR INSERT looks for an existing row on the MATCHING columns, updating it
    /// on a hit and inserting otherwise. BuildMergeCommand uses it for a single row when output is
    /// needed.
    /// </summary>
    internal const string UpdateOrInsertStatement = @"UPDATE or INSERT INTO @(Model.DestinationTableName) 
(@(Model.MergeColumnNames))
VALUES (@(Model.MergeValues))
MATCHING (@(Model.MergeMatching)) RETURNING @(Model.Returning)";

    internal const string MergeInsertStatement = @"MERGE INTO @(Model.DestinationTableName) AS DestinationTable
USING
(
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
WHEN NOT MATCHED THEN
    INSERT ( @(Model.InsertColumnNames) )
    VALUES ( @(Model.InsertStagingNames) )";

    internal const string MergeWithOutputStatement = @"MERGE INTO @(Model.DestinationTableName) WITH (HOLDLOCK) AS DestinationTable
USING
(
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
WHEN NOT MATCHED THEN
    INSERT ( @(Model.InsertColumnNames) )
    VALUES ( @(Model.InsertStagingNames) )
OUTPUT
    $action,
    StagingTable.DRALAVEL_Index,
    @(Model.OutputDeleted),
    @(Model.OutputInserted)
;";

    public string ApplyReturningParameters(BulkContext context, DbCommand command, string commandText)
    {
        // With no returning columns the placeholder becomes "1" and no output parameter is
        // created.
        if (context.Operation.Context.ReturningColumns.Count == 0)
        {
            return commandText.Replace(@"@(Model.Returning)", "1");
        }

        var columns = context.Operation.Context.ReturningColumns;
        var returningNames = new List<string>();
        for (var index = 0; index < columns.Count; index++)
        {
            var column = columns[index];
            var parameterName = "@out_" + column.DataType;
            var parameter = command.CreateParameter();
            parameter.ParameterName = parameterName;
            ProviderParameterSetters.SetFirebirdDbType(parameter, column.SchemaColumn.DbType);
            parameter.Direction = ParameterDirection.Output;
            command.Parameters.Add(parameter);
            returningNames.Add(column.DataType);
        }

        var returning = string.Join(", ", returningNames);
        return commandText.Replace(@"@(Model.Returning)", returning);
    }

    public string BuildAuditKeyCondition(BulkContext context)
    {
        var columns = context.Operation.Context.PrimaryKeyColumns;
        var conditions = new List<string>();
        for (var index = 0; index < columns.Count; index++)
        {
            var column = columns[index];
            if (column.DefaultValue == "DRALAVEL_Index")
            {
                continue;
            }

            // A key column not found in StagingColumns yields position -1, and that -1 goes into
            // the name.
            var position = context.Operation.Context.StagingColumns.IndexOf(column);
            var parameterName = "@" + context.Operation.CommandParameterPrefixValue + "0_" + position + context.Operation.CommandParameterSuffix;
            conditions.Add("DestinationTable." + column.DataType + " = " + parameterName);
        }

        return string.Join(" AND ", conditions);
    }

    /// <summary>
    /// Lists every primary key column's DataType for the MATCHING clause. Unlike the value
    /// builders, it does not skip the row-index column.
    /// </summary>
    public string BuildMergeMatchingNames(BulkContext context)
    {
        var columns = context.Operation.Context.PrimaryKeyColumns;
        return string.Join(", ", columns.Select(column => column.DataType));
    }

    /// <summary>
    /// Lists the first row's parameters for UPDATE OR INSERT VALUES. The row-index column is
    /// skipped but keeps its index, so index is the column's raw position in StagingColumns.
    /// BindParameterValues numbers Merge columns the same way.
    /// </summary>
    public string BuildMergeValues(BulkContext context)
    {
        var columns = context.Operation.Context.StagingColumns;
        var values = new List<string>();
        for (var index = 0; index < columns.Count; index++)
        {
            // row is the batch's first row, so only the first row of the batch is addressed, and
            // BindParameterValues's Merge branch must produce the same name.
            var row = context.StartIndex;
            if (columns[index].DefaultValue == "DRALAVEL_Index")
            {
                continue;
            }

            // With CommandParameterAddRowIndexValue off, row - StartIndex is 0 here, so names look
            // like "@<prefix>0_<index>". With it on, the names carry StartIndex itself: StartIndex
            // 40 gives "@<prefix>40_<index>".
            var parameterName = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : (row - context.StartIndex).ToString() + "_") + index + context.Operation.CommandParameterSuffix;
            values.Add(parameterName);
        }

        // The order matches BuildMergeColumnNames, which filters the same column out of the same
        // list, so names and values pair up position by position.
        return string.Join(", ", values);
    }

    /// <summary>
    /// Produces the extra guard for WHEN MATCHED. It is empty when nothing applies and otherwise
    /// starts with " AND ". Concurrency columns require the destination and staging values to be
    /// equal.
    /// </summary>
    public string BuildConcurrencyCondition(BulkContext context)
    {
        // The staging side uses the column's TableName, which is the alias BuildStagingSelect
        // gives that column's value.
        var condition = string.Join(" AND ", context.Operation.Context.ConcurrencyColumns.Select(column => "DestinationTable." + column.DataType + " = StagingTable." + column.TableName));
        if (!string.IsNullOrEmpty(condition))
        {
            condition = " AND " + condition;
        }

        // For merge, MergeMatchedAndColumns add null-aware equality, where NULL on both sides
        // counts as equal. MergeMatchedOrColumns add one parenthesised OR of null-aware
        // inequalities, so the matched update runs only when at least one of those columns
        // differs. Example: Or columns A and B; if A is NULL on both sides and B is 5 on both
        // sides, the row is not updated.
        if (context.Operation.ActionType == BulkOperationActionType.Merge)
        {
            if (context.Operation.Context.MergeMatchedAndColumns.Count > 0)
            {
                condition = condition + " AND " + string.Join(" AND ", context.Operation.Context.MergeMatchedAndColumns.Select(column => string.Format("((DestinationTable.{0} IS NULL AND StagingTable.{1} IS NULL) OR DestinationTable.{0} = StagingTable.{1})", column.DataType, column.TableName)));
            }

            if (context.Operation.Context.MergeMatchedOrColumns.Count > 0)
            {
                condition = condition + " AND (" + string.Join(" OR ", context.Operation.Context.MergeMatchedOrColumns.Select(column => string.Format("((DestinationTable.{0} IS NULL AND StagingTable.{1} IS NOT NULL) OR (DestinationTable.{0} IS NOT NULL AND StagingTable.{1} IS NULL) OR DestinationTable.{0} <> StagingTable.{1})", column.DataType, column.TableName))) + ")";
            }
        }

        return condition;
    }

    public string BuildPrimaryKeyWhere(BulkContext context)
    {
        if (context.Operation.ActionType == BulkOperationActionType.Delete)
        {
            var columns = context.Operation.Context.PrimaryKeyColumns;
            var rowConditions = new List<string>();
            for (var row = context.StartIndex; row <= context.EndIndex; row++)
            {
                var conditions = new List<string>();
                for (var index = 0; index < columns.Count; index++)
                {
                    var column = columns[index];
                    if (column.DefaultValue == "DRALAVEL_Index")
                    {
                        continue;
                    }

                    var parameterName = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : (row - context.StartIndex).ToString() + "_") + index + context.Operation.CommandParameterSuffix;
                    conditions.Add("DestinationTable." + column.DataType + " = " + parameterName);
                }

                rowConditions.Add("(" + string.Join(" AND ", conditions) + ")");
            }

            return string.Join(" OR ", rowConditions);
        }

        // Other action types get a single AND of key equalities. Their parameter names start with
        // "@PK_" and use a row variable fixed at 0.
        var keyColumns = context.Operation.Context.PrimaryKeyColumns;
        var keyConditions = new List<string>();
        for (var index = 0; index < keyColumns.Count; index++)
        {
            var row = 0;
            var column = keyColumns[index];
            if (column.DefaultValue == "DRALAVEL_Index")
            {
                continue;
            }

            var parameterName = "@PK_" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : (row - context.StartIndex).ToString() + "_") + index + context.Operation.CommandParameterSuffix;
            keyConditions.Add("DestinationTable." + column.DataType + " = " + parameterName);
        }

        return string.Join(" AND ", keyConditions);
    }

    /// <summary>
    /// Lists the first batch row's parameter names for VALUES, one per insert column and in
    /// GetInsertColumnNames's order. With InsertKeepIdentity the identity-bearing list is used, as
    /// in every insert path here, so the column and value counts agree. No column is skipped.
    /// </summary>
    public string BuildInsertValues(BulkContext context)
    {
        var values = new List<string>();
        var columns = context.Operation.Context.InsertColumns;
        if (context.Operation.InsertKeepIdentity)
        {
            columns = context.Operation.Context.InsertColumnsWithIdentity;
        }

        var row = context.StartIndex;
        for (var index = 0; index < columns.Count; index++)
        {
            var parameterName = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : (row - context.StartIndex).ToString() + "_") + index + context.Operation.CommandParameterSuffix;
            values.Add(parameterName);
        }

        return string.Join(", ", values);
    }

    /// <summary>
    /// Gives the DataType names of the staging columns other than the row-index one, comma-joined;
    /// this list pairs with BuildMergeValues.
    /// </summary>
    public string BuildMergeColumnNames(BulkContext context)
    {
        var columns = context.Operation.Context.StagingColumns.Where(column => column.DefaultValue != "DRALAVEL_Index");
        return string.Join(", ", columns.Select(column => column.DataType));
    }

    /// <summary>
    /// Every Build*Command calls this after its other replacements. Besides expanding the staging
    /// placeholder, this step creates the command's input parameters, even when the template has no
    /// @(Model.StagingTable) placeholder.
    /// </summary>
    public string ExpandStagingTable(BulkContext context, DbCommand command, string commandText)
    {

        commandText = ResolveStagingSource(context, command, commandText);
        return commandText;

    }

    /// <summary>
    /// Chooses the column list per action so that parameters are created for the same columns
    /// BindParameterValues later fills: insert columns (with identity when kept) for insert,
    /// primary keys for delete, and StagingColumns for update and merge. Any other action returns
    /// the text unchanged and creates no parameters.
    /// </summary>
    public string ResolveStagingSource(BulkContext context, DbCommand command, string commandText)
    {
        var operation = context.Operation;
        if (context.Operation.ActionType == BulkOperationActionType.Insert)
        {
            var columns = context.Operation.Context.InsertColumns;
            if (context.Operation.InsertKeepIdentity)
            {
                columns = context.Operation.Context.InsertColumnsWithIdentity;
            }

            return BuildStagingSelect(context, command, columns, commandText);
        }
        if (context.Operation.ActionType == BulkOperationActionType.Delete)
        {
            return BuildStagingSelect(context, command, context.Operation.Context.PrimaryKeyColumns, commandText);
        }
        if (context.Operation.ActionType == BulkOperationActionType.Update)
        {
            return BuildStagingSelect(context, command, context.Operation.Context.StagingColumns, commandText);
        }
        else if (context.Operation.ActionType == BulkOperationActionType.Merge)
        {
            var columns = operation.Context.StagingColumns;
            return BuildStagingSelect(context, command, columns, commandText);
        }

        return commandText;

    }

    /// <summary>
    /// Returns at once without using its arguments.
    /// </summary>
    public void PrepareStagingColumns(BulkContext context, DbCommand command, List<ColumnMappingState> columns)
    {
        return;
    }

    /// <summary>
    /// Builds the staging source for rows StartIndex through EndIndex. It also adds one input
    /// parameter per row and kept column to the command, typed and sized from the schema but with
    /// no value yet; BindParameterValues assigns the values later under the same names. If EndIndex
    /// is below StartIndex, no SELECT is produced, no parameter is added, and the placeholder is
    /// replaced with an empty string.
    /// </summary>
    public string BuildStagingSelect(BulkContext context, DbCommand command, List<ColumnMappingState> columns, string commandText)
    {
        var selects = new List<string>();
        for (var row = context.StartIndex; row <= context.EndIndex; row++)
        {
            var values = new List<string>();
            for (var index = 0; index < columns.Count; index++)
            {
                var column = columns[index];
                if (column.DefaultValue == "DRALAVEL_Index")
                {
                    continue;
                }

                // The row part is the row relative to StartIndex, or the absolute row when
                // CommandParameterAddRowIndexValue is set. With StartIndex 100, row 102 and column index 3 the name is
                // "@" + CommandParameterPrefixValue + "2_3" + suffix; under CommandParameterAddRowIndexValue it is "...102_3...".
                // index counts skipped columns too, so names keep the column's raw position in the
                // list.
                var parameterName = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : ((row - context.StartIndex).ToString()) + "_") + index + context.Operation.CommandParameterSuffix;
                var value = parameterName;

                // Each integer code of the schema DbType picks a Firebird CAST, which gives the
                // parameter a declared type inside the SELECT list; codes not listed leave the
                // bare parameter. Size, Precision and Scale come from the schema column. Example:
                // code 6 with Precision 18 and Scale 2 gives CAST(@p0_3 AS DECIMAL(18, 2)).
                int dbType = (int)column.SchemaColumn.DbType;
                if (dbType == 1)
                {
                    value = "CAST(" + value + " AS BIGINT)";
                }
                else if (dbType == 2)
                {
                    // A Size of int.MaxValue sends code 2 to BLOB instead of a fixed-length CHAR.
                    if (column.SchemaColumn.Size == int.MaxValue)
                    {
                        value = "CAST(" + value + " AS BLOB)";
                    }
                    else
                    {
                        value = "CAST(" + value + " AS CHAR(" + column.SchemaColumn.Size.ToString() + "))";
                    }
                }
                else if (dbType == 3)
                {
                    value = "CAST(" + value + " AS BOOLEAN)";
                }
                else if (dbType == 4)
                {
                    value = "CAST(" + value + " AS CHAR(" + column.SchemaColumn.Size.ToString() + "))";
                }
                else if (dbType == 5)
                {
                    value = "CAST(" + value + " AS DATE)";
                }
                else if (dbType == 6)
                {
                    value = "CAST(" + value + " AS DECIMAL(" + column.SchemaColumn.Precision.ToString() + ", " + column.SchemaColumn.Scale.ToString() + "))";
                }
                else if (dbType == 7)
                {
                    value = "CAST(" + value + " AS DOUBLE PRECISION)";
                }
                else if (dbType == 8)
                {
                    value = "CAST(" + value + " AS FLOAT)";
                }
                else if (dbType == 9)
                {
                    value = "CAST(" + value + " AS CHAR(16) CHARACTER SET OCTETS)";
                }
                else if (dbType == 10)
                {
                    value = "CAST(" + value + " AS INT)";
                }
                else if (dbType == 11)
                {
                    value = "CAST(" + value + " AS NUMERIC(" + column.SchemaColumn.Precision.ToString() + ", " + column.SchemaColumn.Scale.ToString() + "))";
                }
                else if (dbType == 12)
                {
                    value = "CAST(" + value + " AS SMALLINT)";
                }
                else if (dbType == 13)
                {
                    value = "CAST(" + value + " AS BLOB SUB_TYPE TEXT)";
                }
                else if (dbType == 14)
                {
                    value = "CAST(" + value + " AS TIME)";
                }
                else if (dbType == 15)
                {
                    value = "CAST(" + value + " AS TIMESTAMP)";
                }
                else if (dbType == 16)
                {
                    value = "CAST(" + value + " AS VARCHAR(" + column.SchemaColumn.Size.ToString() + "))";
                }

                // Aliasing the value with the column's TableName names the staging column, so
                // StagingTable.<TableName> in joins, SET lists and GetInsertStagingNames resolves
                // against it.
                values.Add(value + " AS " + column.TableName);

                // The parameter is created even when the template has no staging placeholder; that
                // is how delete and RETURNING commands get their input parameters.
                var parameter = command.CreateParameter();
                parameter.ParameterName = parameterName;
                ProviderParameterSetters.SetFirebirdDbType(parameter, column.SchemaColumn.DbType);
                parameter.Size = column.SchemaColumn.Size;
                command.Parameters.Add(parameter);
            }

            // RDB$DATABASE is Firebird's one-row system table, so each SELECT yields exactly one
            // row.
            var select = "SELECT " + string.Join(", ", values) + " FROM RDB$DATABASE";
            selects.Add(select);
        }

        // Example for two rows and one column of code 10 aliased Name: "SELECT CAST(@p0_1 AS INT)
        // AS Name FROM RDB$DATABASE", then a newline, then "UNION ALL SELECT CAST(@p1_1 AS INT) AS
        // Name FROM RDB$DATABASE".
        var staging = string.Join(Environment.NewLine + "UNION ALL ", selects);
        commandText = commandText.Replace(@"@(Model.StagingTable)", staging);
        return commandText;
    }

    /// <summary>
    /// Throws on every call, whatever the arguments.
    /// </summary>
    public void ThrowUnsupported(BulkContext context, DbCommand command)
    {
        throw new Exception("Unsupported");
    }

    /// <summary>
    /// The WHERE text is built first, and ExpandStagingTable then creates the key parameters it
    /// names. DeleteStatement has no staging placeholder, so that call changes only the parameter
    /// collection.
    /// </summary>
    public void BuildDeleteCommand(BulkContext context, DbCommand command)
    {
        string commandText = default;
        var operation = context.Operation;

        commandText = DeleteStatement.Replace(@"@(Model.DestinationTableName)", operation.Context.DestinationTableName).Replace(@"@(Model.PrimaryKeyWhere)", BuildPrimaryKeyWhere(context));
        commandText = ExpandStagingTable(context, command, commandText);
        command.CommandText = commandText;
    }

    /// <summary>
    /// Without audit or output, the whole batch is inserted from the staging SELECTs. Otherwise the
    /// single-row RETURNING form is used. ExpandStagingTable still creates parameters for every row
    /// of the range there, but the text names only the first row's.
    /// </summary>
    public void BuildInsertCommand(BulkContext context, DbCommand command)
    {
        var operation = context.Operation;
        string commandText = default;

        if (!(operation.UseAudit || operation.Context.OutputColumns.Count > 0))
        {
            commandText = InsertFromStagingStatement.Replace(@"@(Model.DestinationTableName)", operation.Context.DestinationTableName).Replace(@"@(Model.InsertColumnNames)", GetInsertColumnNames(context));
            commandText = ExpandStagingTable(context, command, commandText);
            command.CommandText = commandText;
            return;
        }

        commandText = InsertReturningStatement.Replace(@"@(Model.DestinationTableName)", operation.Context.DestinationTableName).Replace(@"@(Model.InsertColumnNames)", GetInsertColumnNames(context)).Replace(@"@(Model.InsertValues)", BuildInsertValues(context)).Replace(@"@(Model.Returning)", BuildReturningColumns(context));
        commandText = ExpandStagingTable(context, command, commandText);
        // The Returning placeholder was already replaced above, so this call now only adds the
        // output parameters.
        commandText = ApplyReturningParameters(context, command, commandText);
        command.CommandText = commandText;
    }

    /// <summary>
    /// Without audit or output, builds a MERGE over the staging source: an upsert when update
    /// columns exist, insert-only otherwise. With output, builds UPDATE OR INSERT for the first
    /// batch row, matching on the primary key columns. Its RETURNING list and output parameters
    /// come from ApplyReturningParameters.
    /// </summary>
    public void BuildMergeCommand(BulkContext context, DbCommand command)
    {
        var operation = context.Operation;
        string commandText = default;

        if (!(operation.UseAudit || operation.Context.OutputColumns.Count > 0))
        {
            commandText = operation.Context.UpdateColumns.Count > 0 ? MergeUpsertStatement : MergeInsertStatement;
            commandText = commandText.Replace(@"@(Model.DestinationTableName)", operation.Context.DestinationTableName).Replace(@"@(Model.PrimaryKeyStagingJoin)", BuildPrimaryKeyStagingJoin(context)).Replace(@"@(Model.UpdateSetStagingNames)", BuildUpdateSetList(context)).Replace(@"@(Model.ConcurrencyCondition)", BuildConcurrencyCondition(context)).Replace(@"@(Model.InsertColumnNames)", GetInsertColumnNames(context)).Replace(@"@(Model.InsertStagingNames)", GetInsertStagingNames(context));
            commandText = ExpandStagingTable(context, command, commandText);
            command.CommandText = commandText;
            return;
        }

        commandText = UpdateOrInsertStatement.Replace(@"@(Model.DestinationTableName)", operation.Context.DestinationTableName).Replace(@"@(Model.MergeColumnNames)", BuildMergeColumnNames(context)).Replace(@"@(Model.MergeValues)", BuildMergeValues(context)).Replace(@"@(Model.MergeMatching)", BuildMergeMatchingNames(context));
        commandText = ExpandStagingTable(context, command, commandText);
        commandText = ApplyReturningParameters(context, command, commandText);
        command.CommandText = commandText;
    }

    /// <summary>
    /// Without audit or output, a MERGE with only a matched branch updates the batch from the
    /// staging source. With output, it builds an UPDATE ... WHERE over first-row parameters with
    /// RETURNING. BuildPrimaryKeyStagingJoin and BuildUpdateSetList switch to parameter form on the
    /// same UseAudit/OutputColumns test, so their text fits whichever template is chosen here.
    /// </summary>
    public void BuildUpdateCommand(BulkContext context, DbCommand command)
    {
        var operation = context.Operation;
        string commandText = default;

        if (!(operation.UseAudit || operation.Context.OutputColumns.Count > 0))
        {
            commandText = MergeUpdateStatement.Replace(@"@(Model.DestinationTableName)", operation.Context.DestinationTableName).Replace(@"@(Model.PrimaryKeyStagingJoin)", BuildPrimaryKeyStagingJoin(context)).Replace(@"@(Model.UpdateSetStagingNames)", BuildUpdateSetList(context)).Replace(@"@(Model.ConcurrencyCondition)", BuildConcurrencyCondition(context));
            commandText = ExpandStagingTable(context, command, commandText);
            command.CommandText = commandText;
            return;
        }

        commandText = UpdateReturningStatement.Replace(@"@(Model.DestinationTableName)", operation.Context.DestinationTableName).Replace(@"@(Model.PrimaryKeyStagingJoin)", BuildPrimaryKeyStagingJoin(context)).Replace(@"@(Model.UpdateSetStagingNames)", BuildUpdateSetList(context));
        commandText = ExpandStagingTable(context, command, commandText);
        commandText = ApplyReturningParameters(context, command, commandText);
        command.CommandText = commandText;
    }

    /// <summary>
    /// The insert, update, delete and merge bind entry points all forward to BindParameterValues.
    /// That method branches on ActionType itself, so which wrapper is called does not change the
    /// result.
    /// </summary>
    public void BindInsertParameters(BulkContext context, DbCommand command)
    {
        BindParameters(context, command);
    }

    public void BindUpdateParameters(BulkContext context, DbCommand command)
    {
        BindParameters(context, command);
    }

    public void BindDeleteParameters(BulkContext context, DbCommand command)
    {
        BindParameters(context, command);
    }

    public void BindParameters(BulkContext context, DbCommand command)
    {
        BindParameterValues(context, command);
    }

    /// <summary>
    /// Advances DataReader once per batch row and fills each parameter from that record, using the
    /// same name formula and column list the build step used; null becomes DBNull.Value. The reader
    /// must be positioned just before the batch's first row, and the build step must already have
    /// run on this command, because the name indexer needs each parameter to exist. Action types
    /// other than the four listed set nothing.
    /// </summary>
    public void BindParameterValues(BulkContext context, DbCommand command)
    {
        var operation = context.Operation;
        if (context.Operation.ActionType == BulkOperationActionType.Insert)
        {
            var columns = context.Operation.Context.InsertColumns;
            if (context.Operation.InsertKeepIdentity)
            {
                columns = context.Operation.Context.InsertColumnsWithIdentity;
            }

            for (var row = context.StartIndex; row <= context.EndIndex; row++)
            {
                // Read is called before the inner loop, so every column of this row comes from the
                // same record.
                context.DataReader.Read();
                for (var index = 0; index < columns.Count; index++)
                {
                    var column = columns[index];
                    var parameterName = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : (row - context.StartIndex).ToString() + "_") + index + context.Operation.CommandParameterSuffix;
                    // column.Metadata is the argument passed to GetValue to locate this column's
                    // value in the current record.
                    var value = context.DataReader.GetValue(column.Metadata);
                    command.Parameters[parameterName].Value = value ?? DBNull.Value;
                }
            }

            return;
        }

        if (context.Operation.ActionType == BulkOperationActionType.Delete)
        {
            for (var row = context.StartIndex; row <= context.EndIndex; row++)
            {
                context.DataReader.Read();
                var columns = operation.Context.PrimaryKeyColumns;
                for (var index = 0; index < columns.Count; index++)
                {
                    var column = columns[index];
                    var parameterName = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : (row - context.StartIndex).ToString() + "_") + index + context.Operation.CommandParameterSuffix;
                    var value = context.DataReader.GetValue(column.Metadata);
                    command.Parameters[parameterName].Value = value ?? DBNull.Value;
                }
            }

            return;
        }

        if (context.Operation.ActionType == BulkOperationActionType.Update)
        {
            var columns = context.Operation.Context.StagingColumns;
            for (var row = context.StartIndex; row <= context.EndIndex; row++)
            {
                context.DataReader.Read();
                for (var index = 0; index < columns.Count; index++)
                {
                    var column = columns[index];
                    if (column.DefaultValue == "DRALAVEL_Index")
                    {
                        continue;
                    }

                    var parameterName = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : (row - context.StartIndex).ToString() + "_") + index + context.Operation.CommandParameterSuffix;
                    var value = context.DataReader.GetValue(column.Metadata);
                    command.Parameters[parameterName].Value = value ?? DBNull.Value;
                }
            }

            return;
        }

        if (context.Operation.ActionType == BulkOperationActionType.Merge)
        {
            // Skipped with its index still counted, as in BuildMergeValues and BuildStagingSelect
            // over the same StagingColumns.
            var columns = operation.Context.StagingColumns;
            for (var row = context.StartIndex; row <= context.EndIndex; row++)
            {
                context.DataReader.Read();
                for (var index = 0; index < columns.Count; index++)
                {
                    var column = columns[index];
                    if (column.DefaultValue == "DRALAVEL_Index")
                    {
                        continue;
                    }

                    var parameterName = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : (row - context.StartIndex).ToString() + "_") + index + context.Operation.CommandParameterSuffix;
                    var value = context.DataReader.GetValue(column.Metadata);
                    command.Parameters[parameterName].Value = value ?? DBNull.Value;
                }
            }
        }
    }

    /// <summary>
    /// 0 and int.MaxValue select the whole index range. Under CommandParameterAddRowIndexValue the names carry
    /// StartIndex, so the parameters must have been created with that same start.
    /// </summary>
    public void SetIndexRangeParameters(BulkContext context, DbCommand command)
    {
        // Example: prefix p, StartIndex 200, row index on gives "@p200_IndexStart" and
        // "@p200_IndexEnd"; with it off, the row part is dropped and the name is "@pIndexStart".
        var startName = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? context.StartIndex.ToString() + "_" : "") + "IndexStart" + context.Operation.CommandParameterSuffix;
        var endName = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? context.StartIndex.ToString() + "_" : "") + "IndexEnd" + context.Operation.CommandParameterSuffix;

        command.Parameters[startName].Value = 0;
        command.Parameters[endName].Value = int.MaxValue;
    }

    public void BindMergeParameters(BulkContext context, DbCommand command)
    {
        BindParameters(context, command);
    }

    /// <summary>
    /// The insert column list by DataType. Its order equals the order of values in the staging
    /// SELECTs and in BuildInsertValues, because all of them use the same list.
    /// </summary>
    public string GetInsertColumnNames(BulkContext context)
    {
        var columns = context.Operation.Context.InsertColumns;
        if (context.Operation.InsertKeepIdentity)
        {
            columns = context.Operation.Context.InsertColumnsWithIdentity;
        }

        return string.Join(", ", columns.Select(column => column.DataType));
    }

    /// <summary>
    /// Source expressions for MERGE's INSERT VALUES: an InsertFormula is written verbatim,
    /// otherwise the staging alias TableName is used. The list choice is the same as in
    /// GetInsertColumnNames, which keeps the column and value counts equal.
    /// </summary>
    public string GetInsertStagingNames(BulkContext context)
    {
        var columns = context.Operation.Context.InsertColumns;
        if (context.Operation.InsertKeepIdentity)
        {
            columns = context.Operation.Context.InsertColumnsWithIdentity;
        }

        var names = string.Join(", ", columns.Select(column =>
        {
            if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.InsertFormula))
            {
                return column.Mapping.InsertFormula;
            }

            return column.TableName;
        }));
        return names;
    }

    /// <summary>
    /// Returns "1" when no output columns are selected, so a SELECT list built from it is never
    /// empty.
    /// </summary>
    public string BuildOutputColumns(BulkContext context)
    {
        var columns = string.Join(", ", context.Operation.Context.SelectOutputColumns.Select(column => "DestinationTable." + column.DataType + " AS " + column.TableName));

        if (string.IsNullOrEmpty(columns))
        {
            columns = "1";
        }

        return columns;
    }

    /// <summary>
    /// For insert, bare DataType names are returned because InsertReturningStatement gives the
    /// table no DestinationTable alias. Other actions qualify each column with that alias and
    /// rename it to TableName. No returning columns gives "1".
    /// </summary>
    public string BuildReturningColumns(BulkContext context)
    {
        if (context.Operation.Context.ReturningColumns.Count == 0)
        {
            return "1";
        }

        if (context.Operation.ActionType == BulkOperationActionType.Insert)
        {
            return string.Join(", ", context.Operation.Context.ReturningColumns.Select(column => column.DataType));
        }

        return string.Join(", ", context.Operation.Context.ReturningColumns.Select(column => "DestinationTable." + column.DataType + " AS " + column.TableName));
    }

    /// <summary>
    /// Builds the key match between destination and staging. For a composite key, each part uses
    /// null-aware equality, so a NULL part matches a NULL part; a single key uses plain equality.
    /// When a mapping has a key formula for the current action, it replaces the StagingTable side.
    /// Any action other than update, delete, merge or synchronize throws.
    /// </summary>
    public string BuildPrimaryKeyStagingJoin(BulkContext context)
    {
        var useOutput = context.Operation.UseAudit || context.Operation.Context.OutputColumns.Count > 0;
        if (context.Operation.ActionType == BulkOperationActionType.Update)
        {
            if (!useOutput)
            {
                if (context.Operation.Context.PrimaryKeyColumns.Count > 1)
                {
                    return string.Join(" AND ", context.Operation.Context.PrimaryKeyColumns.Select(column =>
                    {
                        if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.UpdateKeyFormula))
                        {
                            return "DestinationTable." + column.DataType + " = " + column.Mapping.UpdateKeyFormula;
                        }

                        return "(DestinationTable." + column.DataType + " = StagingTable." + column.TableName + " OR (DestinationTable." + column.DataType + " IS NULL AND StagingTable." + column.TableName + " IS NULL))";
                    }));
                }

                return string.Join(" AND ", context.Operation.Context.PrimaryKeyColumns.Select(column =>
                {
                    if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.UpdateKeyFormula))
                    {
                        return "DestinationTable." + column.DataType + " = " + column.Mapping.UpdateKeyFormula;
                    }

                    return "DestinationTable." + column.DataType + " = StagingTable." + column.TableName;
                }));
            }

            // Update with output has no staging source in its text. Each key is therefore compared
            // with the first row's parameter at the key's position in StagingColumns, the name
            // BuildStagingSelect creates for update. Example: key Id at staging position 0, row
            // index off: "DestinationTable.Id = @<prefix>0_0<suffix>".
            var conditions = new List<string>();
            var columns = context.Operation.Context.PrimaryKeyColumns;
            for (var index = 0; index < columns.Count; index++)
            {
                var row = context.StartIndex;
                var column = columns[index];
                var position = context.Operation.Context.StagingColumns.IndexOf(column);
                if (column.DefaultValue == "DRALAVEL_Index")
                {
                    continue;
                }

                var parameterName = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : (row - context.StartIndex).ToString() + "_") + position + context.Operation.CommandParameterSuffix;
                conditions.Add("DestinationTable." + column.DataType + " = " + parameterName);
            }

            return string.Join(" AND ", conditions);
        }
        else if (context.Operation.ActionType == BulkOperationActionType.Delete)
        {
            // Delete, merge and synchronize repeat the update-without-output rules, each reading
            // its own key formula property from the mapping.
            if (context.Operation.Context.PrimaryKeyColumns.Count > 1)
            {
                return string.Join(" AND ", context.Operation.Context.PrimaryKeyColumns.Select(column =>
                {
                    if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.DeleteKeyFormula))
                    {
                        return "DestinationTable." + column.DataType + " = " + column.Mapping.DeleteKeyFormula;
                    }

                    return "(DestinationTable." + column.DataType + " = StagingTable." + column.TableName + " OR (DestinationTable." + column.DataType + " IS NULL AND StagingTable." + column.TableName + " IS NULL))";
                }));
            }

            return string.Join(" AND ", context.Operation.Context.PrimaryKeyColumns.Select(column =>
            {
                if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.DeleteKeyFormula))
                {
                    return "DestinationTable." + column.DataType + " = " + column.Mapping.DeleteKeyFormula;
                }

                return "DestinationTable." + column.DataType + " = StagingTable." + column.TableName;
            }));
        }
        else if (context.Operation.ActionType == BulkOperationActionType.Merge)
        {
            if (context.Operation.Context.PrimaryKeyColumns.Count > 1)
            {
                return string.Join(" AND ", context.Operation.Context.PrimaryKeyColumns.Select(column =>
                {
                    if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.MergeKeyFormula))
                    {
                        return "DestinationTable." + column.DataType + " = " + column.Mapping.MergeKeyFormula;
                    }

                    return "(DestinationTable." + column.DataType + " = StagingTable." + column.TableName + " OR (DestinationTable." + column.DataType + " IS NULL AND StagingTable." + column.TableName + " IS NULL))";
                }));
            }

            return string.Join(" AND ", context.Operation.Context.PrimaryKeyColumns.Select(column =>
            {
                if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.MergeKeyFormula))
                {
                    return "DestinationTable." + column.DataType + " = " + column.Mapping.MergeKeyFormula;
                }

                return "DestinationTable." + column.DataType + " = StagingTable." + column.TableName;
            }));
        }

        else if (context.Operation.ActionType == BulkOperationActionType.Synchronize)
        {
            if (context.Operation.Context.PrimaryKeyColumns.Count > 1)
            {
                return string.Join(" AND ", context.Operation.Context.PrimaryKeyColumns.Select(column =>
                {
                    if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.SynchronizeKeyFormula))
                    {
                        return "DestinationTable." + column.DataType + " = " + column.Mapping.SynchronizeKeyFormula;
                    }

                    return "(DestinationTable." + column.DataType + " = StagingTable." + column.TableName + " OR (DestinationTable." + column.DataType + " IS NULL AND StagingTable." + column.TableName + " IS NULL))";
                }));
            }

            return string.Join(" AND ", context.Operation.Context.PrimaryKeyColumns.Select(column =>
            {
                if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.SynchronizeKeyFormula))
                {
                    return "DestinationTable." + column.DataType + " = " + column.Mapping.SynchronizeKeyFormula;
                }

                return "DestinationTable." + column.DataType + " = StagingTable." + column.TableName;
            }));
        }
        else
        {
            throw new Exception("Unsupport Action!!!");
        }

    }

    /// <summary>
    /// Builds the SET list. UpdateIfNotNull keeps the current value when the staging value is NULL,
    /// through COALESCE, and an UpdateFormula is inserted verbatim.
    /// </summary>
    public string BuildUpdateSetList(BulkContext context)
    {
        if (context.Operation.ActionType == BulkOperationActionType.Update)
        {
            if (!(context.Operation.UseAudit || context.Operation.Context.OutputColumns.Count > 0))
            {
                // Example for UpdateIfNotNull: a staging NULL with destination 7 leaves 7, while a
                // staging 9 writes 9.
                return string.Join(", ", context.Operation.Context.UpdateColumns.Select(column =>
                {
                    if (column.Mapping != null && column.Mapping.FormulaType == ColumnMappingFormulaType.UpdateIfNotNull)
                    {
                        return "DestinationTable." + column.DataType + " = COALESCE(StagingTable." + column.TableName + ", DestinationTable." + column.DataType + ")";
                    }

                    if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.UpdateFormula))
                    {
                        return "DestinationTable." + column.DataType + " = " + column.Mapping.UpdateFormula;
                    }

                    return "DestinationTable." + column.DataType + " = StagingTable." + column.TableName;
                }));
            }

            // Update with output writes first-row parameters instead of staging names. The
            // row-index column is filtered out, and each remaining column is named by its
            // StagingColumns position, matching BuildStagingSelect. UpdateIfNotNull and
            // UpdateFormula mappings are not applied on this path.
            var assignments = new List<string>();
            var columns = context.Operation.Context.UpdateColumns.Where(column => column.DefaultValue != "DRALAVEL_Index").ToList();
            for (var index = 0; index < columns.Count; index++)
            {
                var row = context.StartIndex;
                var column = columns[index];
                if (column.DefaultValue == "DRALAVEL_Index")
                {
                    continue;
                }

                var position = context.Operation.Context.StagingColumns.IndexOf(column);
                var parameterName = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : (row - context.StartIndex).ToString() + "_") + position + context.Operation.CommandParameterSuffix;
                assignments.Add("DestinationTable." + column.DataType + " = " + parameterName);
            }

            return string.Join(", ", assignments);
        }

        // Non-update actions use the staging-name form. In this class, merge calls it only from
        // MERGE templates, where StagingTable exists.
        return string.Join(", ", context.Operation.Context.UpdateColumns.Select(column =>
        {
            if (column.Mapping != null && column.Mapping.FormulaType == ColumnMappingFormulaType.UpdateIfNotNull)
            {
                return "DestinationTable." + column.DataType + " = COALESCE(StagingTable." + column.TableName + ", DestinationTable." + column.DataType + ")";
            }

            if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.UpdateFormula))
            {
                return "DestinationTable." + column.DataType + " = " + column.Mapping.UpdateFormula;
            }

            return "DestinationTable." + column.DataType + " = StagingTable." + column.TableName;
        }));
    }

#endregion Methods
}

#pragma warning restore 219
#pragma warning restore 162
#pragma warning restore 414
