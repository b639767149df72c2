/*
 * Builds PostgreSQL bulk insert, update, upsert, delete and synchronize statements from string
 * templates, then binds each batch's values into the DbCommand that runs them. Most Build and
 * Append methods fill a template's @(Model.X) placeholders in two stages. Text that depends on the
 * action, such as key joins, SET lists and output lists, is computed once and cached in the public
 * string fields. The staging source, destination name and parameters are filled per batch through
 * ResolveStagingSource. The staging source is either a UNION ALL of per-row parameters or a
 * ZZZ_Index range over a temporary table, and the matching Bind method must run after the
 * statement is built because it looks up parameters by the names created there. Caches are reused
 * whenever they are non-empty, so one instance serves one operation's configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

/// <summary>
/// Placeholders are plain @(Model.Name) text filled with string.Replace, which replaces every
/// occurrence. A template that names the staging table twice therefore receives the same staging
/// SELECT in both places, and both copies refer to the same parameter names.
/// </summary>
internal class BulkSqlBuilder
{
    /// <summary>
    /// Soft-delete form used by AppendSynchronizeSoftDelete. It applies Formula to destination rows
    /// that have no key match in staging but whose subset keys do appear in staging. The trailing
    /// filter placeholder becomes either nothing or " AND ( ... )", so it extends the WHERE clause
    /// after the second EXISTS.
    /// </summary>
    internal const string UpdateWithSubsetTemplate = "UPDATE @(Model.DestinationTableName) AS DestinationTable \r\nSET @(Model.Formula) \r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\nAND EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoinSubset))\r\n@(Model.DestinationTableFilterFormula)\r\n;";
    internal const string UpdateNotExistsTemplate = "UPDATE @(Model.DestinationTableName) AS DestinationTable \r\nSET @(Model.Formula) \r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\n@(Model.DestinationTableFilterFormula)\r\n;";
    /// <summary>
    /// Returning variants label every output row with a literal action name in a column called
    /// $action. Readers of the result can then tell deleted, inserted, updated and NOACTION rows
    /// apart when several statements share one command.
    /// </summary>
    internal const string DeleteWithSubsetReturningTemplate = "DELETE FROM @(Model.DestinationTableName) AS DestinationTable\r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\nAND EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoinSubset))\r\n@(Model.DestinationTableFilterFormula)\r\nRETURNING 'DELETE' AS \"$action\", @(Model.OutputDeleted)\r\n;";
    internal const string DeleteWithSubsetTemplate = "DELETE FROM @(Model.DestinationTableName) AS DestinationTable\r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\nAND EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.PrimaryKeyStagingJoinSubset))\r\n@(Model.DestinationTableFilterFormula)\r\n;";
    internal const string DeleteNotExistsTemplate = "DELETE FROM @(Model.DestinationTableName) AS DestinationTable\r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\n@(Model.DestinationTableFilterFormula)\r\n;";
    internal const string DeleteNotExistsReturningTemplate = "DELETE FROM @(Model.DestinationTableName) AS DestinationTable\r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\n@(Model.DestinationTableFilterFormula)\r\nRETURNING 'DELETE' AS \"$action\", @(Model.OutputDeleted)\r\n;";
    /// <summary>
    /// ResolveSqlMergeMatchedAndColumn is either empty or starts with " AND", so it can sit
    /// directly after the key join. The returning variant below also selects
    /// StagingTable.ZZZ_Index, which ties each deleted row back to its source row.
    /// </summary>
    internal const string DeleteUsingTemplate = "DELETE \r\nFROM @(Model.DestinationTableName) AS DestinationTable\r\nUSING (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn)\r\n;";
    internal const string DeleteUsingReturningTemplate = "DELETE \r\nFROM @(Model.DestinationTableName) AS DestinationTable\r\nUSING (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn)\r\nRETURNING 'DELETE' AS \"$action\", StagingTable.ZZZ_Index, @(Model.OutputDeleted)\r\n;";
    /// <summary>
    /// WhereNotExists is filled by BuildInsertStatement with an empty string, a NOT EXISTS clause,
    /// an ON CONFLICT clause or a WHERE filter. Each non-empty form begins with
    /// Environment.NewLine, which is why the placeholder follows the alias with no line break.
    /// </summary>
    internal const string InsertSelectTemplate = "INSERT  INTO @(Model.DestinationTableName)\r\n(@(Model.InsertColumnNames))\r\nSELECT  @(Model.InsertStagingNames)\r\nFROM    (\r\n@(Model.StagingTable)\r\n) AS StagingTable@(Model.WhereNotExists);\r\n";
    internal const string InsertSelectReturningTemplate = "INSERT INTO @(Model.DestinationTableName) AS DestinationTable\r\n(@(Model.InsertColumnNames))\r\nSELECT  @(Model.InsertStagingNames)\r\nFROM    (\r\n@(Model.StagingTable)\r\n) AS StagingTable@(Model.WhereNotExists)\r\nORDER BY StagingTable.ZZZ_Index\r\nRETURNING 'INSERT' AS \"$action\", @(Model.OutputInserted)\r\n;";
    /// <summary>
    /// Used when no column survives the insert-column filter. BuildInsertStatement writes one
    /// "(DEFAULT)" per batch row into EmptyValueList, so every column takes its default.
    /// </summary>
    internal const string InsertValuesTemplate = "INSERT INTO @(Model.DestinationTableName) AS DestinationTable\r\nVALUES @(Model.EmptyValueList)\r\n;";
    internal const string InsertValuesReturningTemplate = "INSERT  INTO @(Model.DestinationTableName) AS DestinationTable\r\nVALUES @(Model.EmptyValueList)\r\nRETURNING 'INSERT' AS \"$action\", @(Model.OutputInserted)\r\n;";
    /// <summary>
    /// Prepended ahead of an UPDATE in the same command. Statements run in order, so this SELECT
    /// reads OutputDeleted columns from the destination before the UPDATE changes them.
    /// </summary>
    internal const string SelectUpdateMergeOutputTemplate = "\r\nSELECT StagingTable.ZZZ_Index, 'UPDATE' AS \"$action\", @(Model.OutputDeleted)\r\nFROM @(Model.DestinationTableName) AS DestinationTable\r\nINNER JOIN (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn);\r\n";
    internal const string UpdateFromTemplate = "UPDATE  @(Model.DestinationTableName) AS DestinationTable\r\nSET     @(Model.UpdateSetStagingNames)\r\nFROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn)\r\n;";
    internal const string UpdateFromReturningTemplate = "UPDATE  @(Model.DestinationTableName) AS DestinationTable\r\nSET     @(Model.UpdateSetStagingNames)\r\nFROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn)\r\nRETURNING 'UPDATE' AS \"$action\", StagingTable.ZZZ_Index, @(Model.OutputInserted), @(Model.OutputDeleted)\r\n;";
    /// <summary>
    /// UPDATE comes before INSERT on purpose. If the insert ran first, the rows it had just added
    /// would then match the update's key join. The insert's NOT EXISTS check reads the destination
    /// after the update.
    /// </summary>
    internal const string MergeUpdateInsertTemplate = "\r\nUPDATE  @(Model.DestinationTableName) AS DestinationTable\r\nSET     @(Model.UpdateSetStagingNames)\r\nFROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn);\r\n\r\nINSERT  INTO @(Model.DestinationTableName)\r\n(@(Model.InsertColumnNames))\r\nSELECT  @(Model.InsertStagingNames)\r\nFROM    (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE NOT EXISTS (SELECT 1 FROM @(Model.DestinationTableName) AS DestinationTable WHERE @(Model.PrimaryKeyStagingJoin))\r\n";
    internal const string UpdateFromLeadingSpaceTemplate = " \r\nUPDATE  @(Model.DestinationTableName) AS DestinationTable\r\nSET     @(Model.UpdateSetStagingNames)\r\nFROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn);\r\n";
    internal const string SelectUpdateOutputTemplate = "\r\nSELECT StagingTable.ZZZ_Index, 'UPDATE' AS \"$action\", @(Model.OutputDeleted)\r\nFROM @(Model.DestinationTableName) AS DestinationTable\r\nINNER JOIN (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn);\r\n";
    internal const string MergeUpdateInsertReturningTemplate = "\r\nUPDATE @(Model.DestinationTableName) AS DestinationTable\r\nSET     @(Model.UpdateSetStagingNames)\r\nFROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn)\r\nRETURNING 'UPDATE' as \"$action\", StagingTable.ZZZ_Index, @(Model.OutputInserted), @(Model.OutputDeleted)\r\n;\r\n\r\nINSERT  INTO @(Model.DestinationTableName) AS DestinationTable\r\n(@(Model.InsertColumnNames))\r\nSELECT  @(Model.InsertStagingNames)\r\nFROM    (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE NOT EXISTS (SELECT 1 FROM @(Model.DestinationTableName) AS DestinationTable WHERE @(Model.PrimaryKeyStagingJoin))\r\nORDER BY StagingTable.ZZZ_Index\r\nRETURNING 'INSERT' as \"$action\", @(Model.OutputInserted)\r\n;";
    internal const string UpdateReturningTemplate = "\r\nUPDATE @(Model.DestinationTableName) AS DestinationTable\r\nSET     @(Model.UpdateSetStagingNames)\r\nFROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn)\r\nRETURNING 'UPDATE' as \"$action\", StagingTable.ZZZ_Index, @(Model.OutputInserted), @(Model.OutputDeleted)\r\n;";
    internal const string InsertNotExistsOrderTemplate = "INSERT  INTO @(Model.DestinationTableName) AS DestinationTable\r\n(@(Model.InsertColumnNames))\r\nSELECT  @(Model.InsertStagingNames)\r\nFROM    (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE NOT EXISTS (SELECT 1 FROM @(Model.DestinationTableName) AS DestinationTable WHERE @(Model.PrimaryKeyStagingJoin))\r\nORDER BY StagingTable.ZZZ_Index\r\n;";
    internal const string InsertNotExistsReturningTemplate = "INSERT  INTO @(Model.DestinationTableName) AS DestinationTable\r\n(@(Model.InsertColumnNames))\r\nSELECT  @(Model.InsertStagingNames)\r\nFROM    (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE NOT EXISTS (SELECT 1 FROM @(Model.DestinationTableName) AS DestinationTable WHERE @(Model.PrimaryKeyStagingJoin))\r\nORDER BY StagingTable.ZZZ_Index\r\nRETURNING 'INSERT' as \"$action\", @(Model.OutputInserted)\r\n;";
    /// <summary>
    /// Reports staging rows that already have a key match in the destination as NOACTION, with
    /// their ZZZ_Index, so output can cover rows the following statement leaves alone.
    /// </summary>
    internal const string SelectNoActionTemplate = "\r\nSELECT StagingTable.ZZZ_Index, 'NOACTION' AS \"$action\",  @(Model.OutputInserted)\r\nFROM @(Model.DestinationTableName) AS DestinationTable\r\nINNER JOIN (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin);\r\n";
    /// <summary>
    /// Lists the ZZZ_Index of staging rows that satisfy FormulaWhereFilter, labelled NOACTION,
    /// ahead of the filtered insert it is prepended to.
    /// </summary>
    internal const string SelectNoActionFilterTemplate = "\r\nSELECT StagingTable.ZZZ_Index, 'NOACTION' AS \"$action\"\r\nFROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.FormulaWhereFilter)\r\nORDER BY StagingTable.ZZZ_Index;\r\n";
    /// <summary>
    /// CREATE TABLE ... AS SELECT ... LIMIT 0 makes an empty table. Its column types come from the
    /// select expressions evaluated against the destination table, so no rows are copied.
    /// </summary>
    internal const string CreateTempTableTemplate = "CREATE TEMP TABLE @(Model.TemporaryTableName) AS SELECT @(Model.TemporaryTableColumnCreate) FROM @(Model.DestinationTableName) LIMIT 0;";
    /// <summary>
    /// Chosen instead of the temp-table form when ProviderInfo.IsSqlAzure is set.
    /// </summary>
    internal const string CreateTableWithPkTemplate = "CREATE TABLE @(Model.TemporaryTableName) ( @(Model.TemporaryTableColumnCreate) CONSTRAINT PK_@(Model.TemporaryTableNamePK) PRIMARY KEY CLUSTERED ( ZZZ_Index ASC) );";
    /// <summary>
    /// CLUSTER ... USING needs an existing index, so this statement must be appended before
    /// ClusterIndexTemplate, and both must use the same IndexName.
    /// </summary>
    internal const string CreateUniqueIndexTemplate = "CREATE UNIQUE INDEX INDEX_@(Model.IndexName) ON @(Model.TemporaryTableName) (ZZZ_Index);";
    internal const string ClusterIndexTemplate = "CLUSTER @(Model.TemporaryTableName) USING INDEX_@(Model.IndexName);";
    internal const string SelectOutputTableTemplate = "SELECT * FROM @(Model.OutputTableName)";
    internal const string DropTableTemplate = "DROP TABLE @(Model.TemporaryTableName)";
    /// <summary>
    /// Both bounds are inclusive. Start 100 and end 199 select 100 rows.
    /// </summary>
    internal const string SelectIndexRangeTemplate = "SELECT * FROM @(Model.TemporaryTableName)\r\nWHERE ZZZ_Index >= @(Model.IndexStart) AND ZZZ_Index <= @(Model.IndexEnd)";
    /// <summary>
    /// Keeps one row per primary key: the one with the highest ZZZ_Index, because rows are numbered
    /// by ZZZ_Index descending and only number 1 survives. If rows with indexes 3 and 7 share a
    /// key, row 7 is kept. The result also carries an extra ZZZ_Row_Number column.
    /// </summary>
    internal const string SelectLatestRowTemplate = "SELECT * FROM (SELECT *, ROW_NUMBER() OVER ( PARTITION BY @(Model.PrimaryKeysName) ORDER BY ZZZ_Index DESC ) AS ZZZ_Row_Number FROM \r\n(@(Model.StagingTableTemplate))  AS StagingTable ) as ZZZ_SELECT\r\nWHERE ZZZ_SELECT.ZZZ_Row_Number = 1 \r\n";

    /// <summary>
    /// Statement caches. Each is built on first request and reused while non-empty. Per-batch
    /// placeholders such as @(Model.StagingTable) and @(Model.DestinationTableName) are still
    /// present in the cached text and are filled on every call.
    /// </summary>
    public string DeleteSql;
    public string InsertSql;
    public string UpdateSql;
    public string MergeUpdateSql;
    /// <summary>
    /// InsertColumnNames and InsertStagingNames come from the same column list and the same
    /// IsInsertColumn filter, so item n of one lines up with item n of the other in INSERT ...
    /// SELECT.
    /// </summary>
    public string InsertColumnNames;
    public string InsertStagingNames;
    public string OutputDeletedColumns;
    public string OutputInsertedColumns;
    public string TemporaryTableColumns;
    public string DropTableSql;
    public string OutputSelectSql;
    /// <summary>
    /// One key-join cache per action type, matching the branches of BuildPrimaryKeyJoin.
    /// </summary>
    public string PrimaryKeyInsertJoin;
    public string PrimaryKeyDeleteJoin;
    public string PrimaryKeyMergeJoin;
    public string PrimaryKeyUpdateJoin;
    public string PrimaryKeySynchronizeJoin;
    /// <summary>
    /// Cached subset condition for synchronize deletes. It is rebuilt on each call while it stays
    /// empty, which happens when there are no subset key columns.
    /// </summary>
    public string SoftDeleteSubsetFilter;
    /// <summary>
    /// TemporaryColumnNames caches the delete column list and OutputColumnNames the staging column
    /// list. Both are filled by BuildTemporaryColumnNames.
    /// </summary>
    public string TemporaryColumnNames;
    public string OutputColumnNames;
    public string UpdateSetStagingNames;
    public string MergeMatchedFilter;
    /// <summary>
    /// GUID-based index name used when a temporary schema is set. It is created lazily and then
    /// fixed for this instance.
    /// </summary>
    private string TemporaryIndexName;

    /// <summary>
    /// Receives a parameter and either a numeric type code or a schema DbType.
    /// BuildStagingUnionSelect and BindRowParameters make all their type assignments through this
    /// delegate, so replacing it changes every one of them.
    /// </summary>
    public Action<DbParameter, object> SetParameterValue = ProviderParameterSetters.SetNpgsqlDbType;

    /// <summary>
    /// Appends rather than assigns, so it must run after the unique index statement is already in
    /// CommandText.
    /// </summary>
    public void AppendClusterStatement(BulkContext context, DbCommand command)
    {
        var sql = ClusterIndexTemplate;
        var indexName = context.TemporaryTableNameFullQuoted.Replace(".", "");

        // If there is no temporary schema, the index name comes from the quoted table name with
        // its dots removed. If there is one, a GUID-based name is made once and shared with
        // AppendUniqueIndexStatement.
        sql = sql.Replace("@(Model.TemporaryTableName)", context.TemporaryTableNameFullQuoted)
            .Replace("@(Model.IndexName)", string.IsNullOrEmpty(context.Operation.TemporaryTableSchemaName) ? indexName : GetTemporaryIndexName());

        command.CommandText += sql;
    }

    public void AppendUniqueIndexStatement(BulkContext context, DbCommand command)
    {
        var sql = CreateUniqueIndexTemplate;
        var indexName = context.TemporaryTableNameFullQuoted.Replace(".", "");

        // The index name must match the one ClusterIndexTemplate uses. With a temporary schema,
        // both use the same GUID name made once per instance.
        sql = sql.Replace("@(Model.TemporaryTableName)", context.TemporaryTableNameFullQuoted)
            .Replace("@(Model.IndexName)", string.IsNullOrEmpty(context.Operation.TemporaryTableSchemaName) ? indexName : GetTemporaryIndexName());

        command.CommandText += sql;
    }

    /// <summary>
    /// Dashes in the GUID become underscores because a dash cannot appear in an unquoted
    /// identifier. The first call stores the name, so later calls from either index method return
    /// the same value.
    /// </summary>
    private string GetTemporaryIndexName()
    {
        if (string.IsNullOrEmpty(TemporaryIndexName))
        {
            TemporaryIndexName = "QuaroRix_" + Guid.NewGuid().ToString().Replace("-", "_");
        }

        return TemporaryIndexName;
    }

    /// <summary>
    /// Returns the text for the @(Model.WhereNotExists) slot of an insert. For keys Id and Code,
    /// the NOT EXISTS form gives "WHERE NOT EXISTS (SELECT 1 FROM ... WHERE DestinationTable.Id =
    /// StagingTable.Id AND ...)". The ON CONFLICT form gives "ON CONFLICT (Id, Code) DO NOTHING",
    /// because BuildPrimaryKeyJoin returns a comma list when that option is set. Without
    /// InsertIfNotExistsValue the result is empty. The destination placeholder in the NOT EXISTS
    /// form is filled later, per batch.
    /// </summary>
    public string BuildOnConflictClause(BulkContext context)
    {
        if (context.Operation.InsertIfNotExistsValue && !context.Operation.UsePostgreSqlInsertOnConflictDoNothing)
        {
            var sqlMatch = BuildPrimaryKeyJoin(context);
            return Environment.NewLine + "WHERE NOT EXISTS (SELECT 1 FROM @(Model.DestinationTableName) AS DestinationTable WHERE " + sqlMatch + ")";
        }

        if (context.Operation.InsertIfNotExistsValue && context.Operation.UsePostgreSqlInsertOnConflictDoNothing)
        {
            var sqlMatch = BuildPrimaryKeyJoin(context);
            return Environment.NewLine + "ON CONFLICT (" + sqlMatch + ") DO NOTHING";
        }

        return "";
    }

    /// <summary>
    /// Result is empty or a chain of " AND ..." fragments appended after the key join. Common
    /// matched columns come first, then the OR, AND and formula conditions chosen by action type.
    /// </summary>
    public string BuildMergeMatchedFilter(BulkContext context)
    {
        if (string.IsNullOrEmpty(MergeMatchedFilter))
        {
            var operation = context.Operation;
            var mapping = operation.Context;

            // Null-safe equality: a pair counts as matching when both sides are equal or both are
            // NULL, since NULL = NULL alone yields no match in SQL.
            MergeMatchedFilter = string.Join(" AND ", mapping.CommonMatchedAndColumns.Select(column => "(DestinationTable." + column.DataType + " = StagingTable." + column.TableName + " OR (DestinationTable." + column.DataType + " IS NULL AND StagingTable." + column.TableName + " IS NULL))"));

            if (!string.IsNullOrEmpty(MergeMatchedFilter))
            {
                MergeMatchedFilter = " AND ( " + MergeMatchedFilter + " ) ";
            }

            // True when the values differ, NULL included. Destination NULL and staging 5 satisfy
            // the first branch. Destination 5 and staging 5 satisfy none of the three branches.
            Func<ColumnMappingState, string> differenceClause = column => string.Format("((DestinationTable.{0} IS NULL AND StagingTable.{1} IS NOT NULL) OR (DestinationTable.{0} IS NOT NULL AND StagingTable.{1} IS NULL) OR DestinationTable.{0} <> StagingTable.{1})", column.DataType, column.TableName);
            Func<ColumnMappingState, string> equalClause = column => string.Format("((DestinationTable.{0} IS NULL AND StagingTable.{1} IS NULL) OR DestinationTable.{0} = StagingTable.{1})", column.DataType, column.TableName);

            List<ColumnMappingState> orColumns = null;
            List<ColumnMappingState> andColumns = null;
            string formula = null;

            if (operation.ActionType == BulkOperationActionType.Merge)
            {
                orColumns = mapping.MergeMatchedOrColumns;
                andColumns = mapping.MergeMatchedAndColumns;
                formula = operation.MergeMatchedAndFormulaValue;
            }
            else if (operation.ActionType == BulkOperationActionType.Update)
            {
                orColumns = mapping.UpdateMatchedOrColumns;
                andColumns = mapping.UpdateMatchedAndColumns;
                formula = operation.UpdateMatchedAndFormulaValue;
            }
            else if (operation.ActionType == BulkOperationActionType.Delete)
            {
                orColumns = mapping.DeleteMatchedOrColumns;
                andColumns = mapping.DeleteMatchedAndColumns;
                formula = operation.DeleteMatchedAndFormulaValue;
            }
            else if (operation.ActionType == BulkOperationActionType.Synchronize)
            {
                orColumns = mapping.SynchronizeMatchedOrColumns;
                andColumns = mapping.SynchronizeMatchedAndColumns;
                formula = operation.SynchronizeMatchedAndFormulaValue;
            }

            // orColumns stays null for Insert and any other action, so only the common-column part
            // can appear. The and-list is read without a null check whenever the or-list is set.
            if (orColumns != null)
            {
                if (orColumns.Count > 0)
                {
                    // The OR list lets a matched row through if at least one listed column
                    // changed. The AND list below requires all of its listed columns to be equal.
                    MergeMatchedFilter = MergeMatchedFilter + " AND (" + string.Join(" OR ", orColumns.Select(differenceClause)) + ")";
                }

                if (andColumns.Count > 0)
                {
                    MergeMatchedFilter = MergeMatchedFilter + " AND (" + string.Join(" AND ", andColumns.Select(equalClause)) + ")";
                }

                if (!string.IsNullOrEmpty(formula))
                {
                    MergeMatchedFilter = MergeMatchedFilter + " AND ( " + formula + " ) ";
                }
            }
        }

        return MergeMatchedFilter;
    }

    /// <summary>
    /// Condition for the EXISTS clause of the subset templates. It limits synchronize deletes to
    /// destination rows whose subset keys occur in staging. Any action other than Synchronize
    /// throws.
    /// </summary>
    public string BuildSoftDeleteSubsetFilter(BulkContext context)
    {
        if (context.Operation.ActionType != BulkOperationActionType.Synchronize)
        {
            throw new Exception("Unsupported Action!!!");
        }

        if (string.IsNullOrEmpty(SoftDeleteSubsetFilter))
        {
            var operation = context.Operation;

            // A custom ColumnSynchronizeDeleteKeySubsetFormulaValue replaces the generated subset condition completely.
            if (!string.IsNullOrEmpty(operation.ColumnSynchronizeDeleteKeySubsetFormulaValue))
            {
                SoftDeleteSubsetFilter = operation.ColumnSynchronizeDeleteKeySubsetFormulaValue;
            }
            else if (operation.Context.SynchronizeSoftDeleteKeyColumns.Count > 1)
            {
                // With several subset columns each term comes from BuildPrimaryKeyTerm, which uses
                // FormulaPrimaryKeySynchronize and null-safe matching for IsIncluded columns. A
                // single column uses FormulaSynchronizeKeyExists instead. Zero columns give an
                // empty string.
                SoftDeleteSubsetFilter = string.Join(" AND ", operation.Context.SynchronizeSoftDeleteKeyColumns.Select(column => BuildPrimaryKeyTerm(context, column)));
            }
            else
            {
                SoftDeleteSubsetFilter = string.Join(" AND ", operation.Context.SynchronizeSoftDeleteKeyColumns.Select(column =>
                    column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.FormulaSynchronizeKeyExists)
                        ? "DestinationTable." + column.DataType + " = " + column.Mapping.FormulaSynchronizeKeyExists
                        : "DestinationTable." + column.DataType + " = StagingTable." + column.TableName));
            }
        }

        return SoftDeleteSubsetFilter;
    }

    /// <summary>
    /// Builds a DELETE ... USING statement for the current batch. The cached part holds the key
    /// join, matched filter and output list. Each call re-resolves the staging source, which also
    /// adds that batch's parameters to the command.
    /// </summary>
    public void BuildDeleteStatement(BulkContext context, DbCommand command)
    {
        if (string.IsNullOrEmpty(DeleteSql))
        {
            var operation = context.Operation;
            // Output is needed when rows-affected validation is on or the mapping asks for delete
            // output; only then is the RETURNING template used.
            var shouldOutputDeleted = operation.RequiresRowsAffectedValidation || operation.Context.RequiresDeleteOutput;

            var sql = shouldOutputDeleted ? DeleteUsingReturningTemplate : DeleteUsingTemplate;

            sql = sql.Replace("@(Model.PrimaryKeyStagingJoin)", BuildPrimaryKeyJoin(context))
                .Replace("@(Model.ResolveSqlMergeMatchedAndColumn)", BuildMergeMatchedFilter(context));

            if (shouldOutputDeleted)
            {
                sql = sql.Replace("@(Model.OutputDeleted)", BuildOutputDeletedList(context));
            }

            DeleteSql = sql;
        }

        // Assigns CommandText, replacing any earlier text. Any OutputTableName placeholders become
        // the temporary table name plus "z", with dots removed for the PK form.
        command.CommandText = ResolveStagingSource(context, command, DeleteSql)
            .Replace("@(Model.DestinationTableName)", context.Operation.Context.DestinationTableNameFullEscaped)
            .Replace("@(Model.OutputTableName)", context.TemporaryTableNameFullQuoted + "z")
            .Replace("@(Model.OutputTableNamePK)", context.TemporaryTableNameFullQuoted.Replace(".", "") + "z");
    }

    /// <summary>
    /// Builds the insert for the current batch. Failing option combinations throw before any text
    /// is cached. When a NOACTION select is prepended, UseTemporaryTableIndexes is set on the
    /// operation as a side effect.
    /// </summary>
    public void BuildInsertStatement(BulkContext context, DbCommand command)
    {
        // The cache is skipped whenever there are no insert columns, so the (DEFAULT) list below
        // is regenerated for each batch size.
        if (string.IsNullOrEmpty(InsertSql) || BuildInsertStagingNames(context).Length == 0)
        {
            var operation = context.Operation;
            var shouldOutputInserted = operation.RequiresRowsAffectedValidation || operation.Context.OutputColumns.Count > 0;

            var insertStagingNames = BuildInsertStagingNames(context);
            var hasNoInsertColumn = insertStagingNames.Length == 0;

            // ON CONFLICT DO NOTHING cannot be combined with an empty column list or with output.
            // Both cases throw here.
            if (operation.UsePostgreSqlInsertOnConflictDoNothing && (hasNoInsertColumn || shouldOutputInserted))
            {
                throw new Exception("Oops! the `UsePostgreSqlInsertOnConflictDoNothing` option cannot be used when there is no column to insert or column values to output.");
            }

            string sql;

            if (!hasNoInsertColumn)
            {
                sql = shouldOutputInserted ? InsertSelectReturningTemplate : InsertSelectTemplate;
            }
            else
            {
                sql = shouldOutputInserted ? InsertValuesReturningTemplate : InsertValuesTemplate;

                // This check runs after the template is chosen, so InsertIfNotExists with no
                // insert columns throws whether or not output is needed.
                if (operation.InsertIfNotExistsValue)
                {
                    throw new Exception("Oops! The option `InsertIfNotExists` cannot be used if there is no columns to insert and our library need to output values.");
                }
            }

            // Existing matches get reported as NOACTION before the insert skips them. Only this
            // path needs PrimaryKeyStagingJoin filled here, because BuildOnConflictClause writes
            // its join text inline.
            if (operation.InsertIfNotExistsValue && shouldOutputInserted && !hasNoInsertColumn)
            {
                operation.UseTemporaryTableIndexes = true;
                sql = SelectNoActionTemplate + " " + sql;
                sql = sql.Replace("@(Model.PrimaryKeyStagingJoin)", BuildPrimaryKeyJoin(context));
            }
            else if (!string.IsNullOrEmpty(operation.InsertStagingTableFilterFormula) && shouldOutputInserted)
            {
                if (hasNoInsertColumn)
                {
                    throw new Exception("Oops! The option `InsertStagingTableFilterFormula` cannot be used if there is no columns to insert and our library need to output values.");
                }

                operation.UseTemporaryTableIndexes = true;

                // The filter formula goes both into this NOACTION select and, through
                // WhereNotExists below, into the insert's WHERE clause.
                sql = SelectNoActionFilterTemplate.Replace("@(Model.FormulaWhereFilter)", operation.InsertStagingTableFilterFormula) + " " + sql;
            }

            var insertColumnNames = BuildInsertColumnNames(context);
            sql = sql.Replace("@(Model.InsertColumnNames)", insertColumnNames);

            string whereNotExists = "@(Model.WhereNotExists)";

            // A filter formula takes precedence over InsertIfNotExists handling. With a formula,
            // BuildOnConflictClause is never consulted.
            sql = sql.Replace(whereNotExists, string.IsNullOrEmpty(operation.InsertStagingTableFilterFormula) ? BuildOnConflictClause(context) : Environment.NewLine + "WHERE " + operation.InsertStagingTableFilterFormula)
                .Replace("@(Model.InsertStagingNames)", insertStagingNames);

            if (hasNoInsertColumn)
            {
                // One "(DEFAULT)" is written per row in the batch, and the count is inclusive. For
                // example, rows 10 to 12 give "(DEFAULT), (DEFAULT), (DEFAULT)". The text is
                // rebuilt for each batch, so the count follows the batch.
                var totalRowToInsert = context.EndingRowIndex - context.StartingRowIndex + 1;
                var sqlEmptyValue = new StringBuilder();

                for (int countValueInserted = 0; countValueInserted < totalRowToInsert; countValueInserted++)
                {
                    if (countValueInserted > 0)
                    {
                        sqlEmptyValue.Append(", ");
                    }

                    sqlEmptyValue.Append("(DEFAULT)");
                }

                sql = sql.Replace("@(Model.EmptyValueList)", sqlEmptyValue.ToString());
            }

            // Output lists are filled only when the RETURNING or NOACTION columns are present.
            // Otherwise the templates contain no output placeholder.
            if (shouldOutputInserted)
            {
                sql = sql.Replace("@(Model.OutputInserted)", BuildOutputInsertedList(context));
            }

            InsertSql = sql;
        }

        command.CommandText = ResolveStagingSource(context, command, InsertSql)
            .Replace("@(Model.DestinationTableName)", context.Operation.Context.DestinationTableNameFullEscaped)
            .Replace("@(Model.OutputTableName)", context.TemporaryTableNameFullQuoted + "z")
            .Replace("@(Model.OutputTableNamePK)", context.TemporaryTableNameFullQuoted.Replace(".", "") + "z");
    }

    /// <summary>
    /// Chooses the upsert shape from whether rows can be updated, whether columns can be inserted,
    /// and whether output is needed. Combinations with neither update nor insert throw.
    /// </summary>
    public void BuildUpsertStatement(BulkContext context, DbCommand command)
    {
        if (string.IsNullOrEmpty(UpdateSql))
        {
            var operation = context.Operation;
            var shouldOutput = operation.RequiresRowsAffectedValidation || operation.Context.OutputColumns.Count > 0;

            string sql;
            // onlyOutputExisting holds when no update will apply but output is still needed.
            // Existing matches are then reported with the NOACTION select instead of an update
            // output.
            var hasUpdate = BulkOperationRowFilter.HasAnyRowToApply(context);
            var onlyOutputExisting = !hasUpdate & shouldOutput;
            var insertColumnNames = BuildInsertColumnNames(context);

            // Insert is dropped when no insert column survives, or when Synchronize has
            // SynchronizeIgnoreInsert, or Merge has IgnoreOnMergeInsert.
            var hasInsert = insertColumnNames.Length != 0
                && !(operation.ActionType == BulkOperationActionType.Synchronize && operation.SynchronizeIgnoreInsert)
                && !(operation.ActionType == BulkOperationActionType.Merge && operation.IgnoreOnMergeInsert);

            // Template choice, for example: update and insert with output give
            // MergeUpdateInsertReturningTemplate; insert only without output gives
            // InsertNotExistsOrderTemplate; update only with output gives UpdateReturningTemplate.
            if (hasUpdate && hasInsert)
            {
                sql = shouldOutput ? MergeUpdateInsertReturningTemplate : MergeUpdateInsertTemplate;
            }
            else if (!hasUpdate && hasInsert)
            {
                sql = shouldOutput ? InsertNotExistsReturningTemplate : InsertNotExistsOrderTemplate;
            }
            else if (hasUpdate)
            {
                sql = shouldOutput ? UpdateReturningTemplate : UpdateFromLeadingSpaceTemplate;
            }
            else
            {
                throw new Exception("A BulkMerge requires either columns to UPDATE or column to INSERT.");
            }

            // The pre-update SELECT is prepended for rows-affected validation, or when output is
            // needed and merge-matched conditions exist. It captures destination values before the
            // UPDATE changes them.
            if (!onlyOutputExisting
                && (operation.RequiresRowsAffectedValidation
                    || (shouldOutput && (!string.IsNullOrEmpty(operation.MergeMatchedAndFormulaValue) || operation.Context.MergeMatchedOrColumns.Count > 0 || operation.Context.MergeMatchedAndColumns.Count > 0))))
            {
                sql = SelectUpdateMergeOutputTemplate + Environment.NewLine + sql;
            }
            else if (onlyOutputExisting)
            {
                sql = SelectNoActionTemplate + " " + sql;
            }

            // All statement-level placeholders are filled at once, so prepended select templates
            // receive the same key join and matched filter as the main statement.
            sql = sql.Replace("@(Model.PrimaryKeyStagingJoin)", BuildPrimaryKeyJoin(context))
                .Replace("@(Model.UpdateSetStagingNames)", BuildUpdateSetStagingNames(context))
                .Replace("@(Model.InsertColumnNames)", insertColumnNames)
                .Replace("@(Model.InsertStagingNames)", BuildInsertStagingNames(context))
                .Replace("@(Model.ResolveSqlMergeMatchedAndColumn)", BuildMergeMatchedFilter(context));

            if (shouldOutput)
            {
                sql = sql.Replace("@(Model.OutputDeleted)", BuildOutputDeletedList(context)).Replace("@(Model.OutputInserted)", BuildOutputInsertedList(context));
            }

            UpdateSql = sql;
        }

        command.CommandText = ResolveStagingSource(context, command, UpdateSql)
            .Replace("@(Model.DestinationTableName)", context.Operation.Context.DestinationTableNameFullEscaped)
            .Replace("@(Model.OutputTableName)", context.TemporaryTableNameFullQuoted + "z")
            .Replace("@(Model.OutputTableNamePK)", context.TemporaryTableNameFullQuoted.Replace(".", "") + "z");
    }

    /// <summary>
    /// InlineParameters sends the batch as parameters inside the SQL. Every other kind reads a
    /// ZZZ_Index range from the temporary table.
    /// </summary>
    public string ResolveStagingSource(BulkContext context, DbCommand command, string query)
    {
        query = context.Kind == ActionKind.InlineParameters ? BuildStagingUnionSelect(context, command, query) : ApplyIndexRangeSelect(context, command, query);
        return query;
    }

    /// <summary>
    /// Turns the batch into one SELECT per row joined by UNION ALL and adds one parameter per row
    /// and column. Two rows of three columns give six parameters. Values are assigned later by
    /// BindRowParameters.
    /// </summary>
    public virtual string BuildStagingUnionSelect(BulkContext context, DbCommand command, string sql)
    {
        var operation = context.Operation;
        // The same column choice is made in BindRowParameters, so parameter numbering agrees:
        // delete uses DeleteKeyColumns when any exist, otherwise DeleteColumns.
        var columns = operation.ActionType == BulkOperationActionType.Delete
            ? (operation.Context.DeleteKeyColumns.Count > 0 ? operation.Context.DeleteKeyColumns : operation.Context.DeleteColumns)
            : operation.Context.StagingColumns;

        var insertDatatableAllAsString = new List<string>();

        var hasNpgsqlDbType = CoreExtensions.HasNpgsqlDbTypeA(command.Connection);

        for (int row = context.StartingRowIndex; row <= context.EndingRowIndex; row++)
        {
            var selectColumns = new List<string>();
            for (int copy = 0; copy < columns.Count; copy++)
            {
                var column = columns[copy];

                // Parameter names must match the names BindRowParameters looks up, so both places
                // build them the same way. With CommandParameterAddRowIndexValue the absolute row index is used;
                // otherwise the offset within the batch. For example, with StartingRowIndex 100
                // and no lock, row 102 column 3 is named "@" + CommandParameterPrefixValue + "2_3" +
                // CommandParameterSuffix.
                var paramName = "@" + operation.CommandParameterPrefixValue + (operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : (row - context.StartingRowIndex).ToString() + "_") + copy + operation.CommandParameterSuffix;

                string cast = "";
                string castEnd = "";

                if (column.SchemaColumn != null && column.SchemaColumn.DataTypeName != null)
                {
                    // A parameter reference alone gives the SELECT column the parameter's type.
                    // The CAST makes json and jsonb columns arrive with the destination's type.
                    if (column.SchemaColumn.DataTypeName.Equals("json", StringComparison.OrdinalIgnoreCase))
                    {
                        cast = "CAST(";
                        castEnd = " AS json)";
                    }
                    else if (column.SchemaColumn.DataTypeName.Equals("jsonb", StringComparison.OrdinalIgnoreCase))
                    {
                        cast = "CAST(";
                        castEnd = " AS jsonb)";
                    }
                }

                selectColumns.Add(cast + paramName + castEnd + " AS " + column.TableName);

                var parameterInsert = command.CreateParameter();
                parameterInsert.ParameterName = paramName;

                // When HasNpgsqlDbTypeA reports false and UsePostgreSqlTimeZone is off, a schema
                // DbType printing as "26" is replaced by code 21. Any other DbType is passed
                // through. With no DbType the type is set by UdtTypeName.
                if (!hasNpgsqlDbType && !operation.UsePostgreSqlTimeZone && column.SchemaColumn.DbType != null && column.SchemaColumn.DbType.ToString() == "26")
                {
                    SetParameterValue(parameterInsert, 21);
                }
                else if (column.SchemaColumn.DbType != null)
                {
                    SetParameterValue(parameterInsert, column.SchemaColumn.DbType);
                }
                else
                {
                    ProviderParameterSetters.SetNpgsqlDataTypeName(parameterInsert, column.SchemaColumn.UdtTypeName);
                }

                // Size comes from the schema column and is set on every parameter.
                parameterInsert.Size = column.SchemaColumn.Size;

                command.Parameters.Add(parameterInsert);
            }

            var querySelectFinal = "SELECT " + string.Join(", ", selectColumns);
            insertDatatableAllAsString.Add(querySelectFinal);
        }

        // For example, two rows become "SELECT @..0_0 AS A, @..0_1 AS B", then a new line, then
        // "UNION ALL SELECT @..1_0 AS A, @..1_1 AS B".
        var querySelect = string.Join(Environment.NewLine + "UNION ALL ", insertDatatableAllAsString);

        // Duplicates are kept only for a plain insert: no InsertIfNotExists and no InsertPrimaryKeyAndFormulaValue
        // or InsertStagingTableFilterFormulaValue. Every other action collapses rows that share a primary key.
        var keepDuplicates = operation.ActionType == BulkOperationActionType.Insert && !operation.InsertIfNotExists && string.IsNullOrEmpty(operation.InsertPrimaryKeyAndFormulaValue) && string.IsNullOrEmpty(operation.InsertStagingTableFilterFormulaValue);

        // Deduplication needs AllowDuplicateKeysValue and at least one primary key column. It
        // wraps the union in SelectLatestRowTemplate, partitioned by the staging names of those
        // keys.
        if (!keepDuplicates && operation.AllowDuplicateKeysValue && operation.Context.PrimaryKeyColumns.Count > 0)
        {
            // Remove duplicate PK
            querySelect = SelectLatestRowTemplate.Replace("@(Model.StagingTableTemplate)", querySelect);
            querySelect = querySelect.Replace("@(Model.PrimaryKeysName)", string.Join(",", operation.Context.PrimaryKeyColumns.Select(column => column.TableName)));
        }

        sql = sql.Replace("@(Model.StagingTable)", querySelect);

        return sql;
    }

    /// <summary>
    /// Uses the temporary table instead of inline values. The two range parameters are created here
    /// with DbType Int32 but no value. BindIndexRangeParameters or BindFullIndexRangeParameters
    /// must set them before execution.
    /// </summary>
    public string ApplyIndexRangeSelect(BulkContext context, DbCommand command, string sql)
    {
        var operation = context.Operation;
        // With CommandParameterAddRowIndexValue, the start row is embedded in both range parameter names so that
        // several batches can share one command. BindIndexRangeParameters and
        // BindFullIndexRangeParameters rebuild these names the same way.
        var startingIndexKey = "@" + operation.CommandParameterPrefixValue + (operation.CommandParameterAddRowIndexValue ? context.StartingRowIndex.ToString() + "_" : "") + "IndexStart" + operation.CommandParameterSuffix;
        var endingIndexKey = "@" + operation.CommandParameterPrefixValue + (operation.CommandParameterAddRowIndexValue ? context.StartingRowIndex.ToString() + "_" : "") + "IndexEnd" + operation.CommandParameterSuffix;

        var querySelect = SelectIndexRangeTemplate;

        // Same duplicate rule as in BuildStagingUnionSelect: only a plain insert keeps rows that
        // share a primary key.
        var keepDuplicates = operation.ActionType == BulkOperationActionType.Insert && !operation.InsertIfNotExists && string.IsNullOrEmpty(operation.InsertPrimaryKeyAndFormulaValue) && string.IsNullOrEmpty(operation.InsertStagingTableFilterFormulaValue);

        if (!keepDuplicates && operation.AllowDuplicateKeysValue && operation.Context.PrimaryKeyColumns.Count > 0)
        {
            // Remove duplicate PK
            querySelect = SelectLatestRowTemplate.Replace("@(Model.StagingTableTemplate)", querySelect);
            querySelect = querySelect.Replace("@(Model.PrimaryKeysName)", string.Join(",", operation.Context.PrimaryKeyColumns.Select(column => column.TableName)));
        }

        // TemporaryTableName and the range bounds are replaced after the staging SELECT is
        // inserted, because those placeholders only appear inside it.
        sql = sql
            .Replace("@(Model.StagingTable)", querySelect)
            .Replace("@(Model.TemporaryTableName)", context.TemporaryTableNameFullQuoted)
            .Replace("@(Model.IndexStart)", startingIndexKey)
            .Replace("@(Model.IndexEnd)", endingIndexKey);

        var sqlIndexStart = command.CreateParameter();
        sqlIndexStart.ParameterName = startingIndexKey;
        sqlIndexStart.DbType = DbType.Int32;
        command.Parameters.Add(sqlIndexStart);

        var sqlIndexEnd = command.CreateParameter();
        sqlIndexEnd.ParameterName = endingIndexKey;
        sqlIndexEnd.DbType = DbType.Int32;
        command.Parameters.Add(sqlIndexEnd);

        return sql;
    }

    /// <summary>
    /// Appends the synchronize step that removes, or soft-deletes through an UPDATE, destination
    /// rows that have no key match in staging. Unlike the statements above it is not cached, and it
    /// adds to CommandText instead of replacing it.
    /// </summary>
    public void AppendSynchronizeSoftDelete(BulkContext context, DbCommand command)
    {
        var operation = context.Operation;
        var isSoftDelete = !string.IsNullOrEmpty(operation.SynchronizeSoftDeleteFormula);
        var shouldOutputDeleted = operation.RequiresRowsAffectedValidation;
        // Subset mode is on when subset key columns exist or a custom subset formula is set. It
        // adds the EXISTS condition filled by BuildSoftDeleteSubsetFilter.
        var useSubset = operation.Context.SynchronizeSoftDeleteKeyColumns.Count > 0 || !string.IsNullOrEmpty(operation.ColumnSynchronizeDeleteKeySubsetFormulaValue);

        // Soft delete has no RETURNING variant, so the combination with rows-affected validation
        // is refused before any text is built.
        if (isSoftDelete && shouldOutputDeleted)
        {
            throw new Exception("Oops! some options such as `Audit`, `UseRowAffected` are not yet compatible with `SynchronizeSoftDeleteFormula`.");
        }

        string sql;

        if (isSoftDelete)
        {
            sql = useSubset ? UpdateWithSubsetTemplate : UpdateNotExistsTemplate;
        }
        else if (useSubset)
        {
            sql = shouldOutputDeleted ? DeleteWithSubsetReturningTemplate : DeleteWithSubsetTemplate;
        }
        else
        {
            sql = shouldOutputDeleted ? DeleteNotExistsReturningTemplate : DeleteNotExistsTemplate;
        }

        var columnsToJoin = BuildPrimaryKeyJoin(context);

        if (operation.ActionType == BulkOperationActionType.Synchronize)
        {
            if (!string.IsNullOrEmpty(operation.SynchronizePrimaryKeyAndFormulaDelete))
            {
                // SynchronizePrimaryKeyAndFormulaDelete extends only the NOT EXISTS join. The
                // subset EXISTS condition is not affected.
                columnsToJoin = columnsToJoin + " AND ( " + operation.SynchronizePrimaryKeyAndFormulaDelete + " )";
            }
        }

        if (isSoftDelete)
        {
            sql = sql.Replace("@(Model.Formula)", operation.SynchronizeSoftDeleteFormula);
        }

        // The destination filter follows the closing parenthesis of the last EXISTS, so " AND (
        // formula )" restricts which destination rows can be deleted or updated.
        sql = sql
            .Replace("@(Model.DestinationTableName)", operation.Context.DestinationTableNameFullEscaped)
            .Replace("@(Model.PrimaryKeyStagingJoin)", columnsToJoin)
            .Replace("@(Model.DestinationTableFilterFormula)", string.IsNullOrEmpty(operation.SynchronizeDeleteDestinationTableFilterFormula) ? "" : " AND ( " + operation.SynchronizeDeleteDestinationTableFilterFormula + " )");

        if (useSubset)
        {
            sql = sql.Replace("@(Model.PrimaryKeyStagingJoinSubset)", BuildSoftDeleteSubsetFilter(context));
        }

        // The staging source is resolved after the other placeholders. In inline mode this also
        // adds the batch's parameters, and both staging copies in subset templates share them.
        sql = ResolveStagingSource(context, command, sql);

        if (shouldOutputDeleted)
        {
            sql = sql.Replace("@(Model.OutputDeleted)", BuildOutputDeletedList(context));
        }

        command.CommandText += sql;
    }

    /// <summary>
    /// Creates the temporary staging table. BuildTemporaryColumnNames supplies the select
    /// expressions, which are evaluated against the destination so each column takes the
    /// destination column's type.
    /// </summary>
    public void AppendCreateTemporaryTable(BulkContext context, DbCommand command)
    {
        var sql = context.Operation.Context.ProviderInfo.IsSqlAzure ? CreateTableWithPkTemplate : CreateTempTableTemplate;

        sql = sql.Replace("@(Model.TemporaryTableName)", context.TemporaryTableNameFullQuoted)
            .Replace("@(Model.TemporaryTableNamePK)", context.TemporaryTableNameFullQuoted.Replace(".", ""))
            .Replace("@(Model.TemporaryTableColumnCreate)", BuildTemporaryColumnNames(context))
            .Replace("@(Model.DestinationTableName)", context.Operation.Context.DestinationTableNameFullEscaped);

        command.CommandText += sql;
    }

    public void AppendDropTemporaryTable(BulkContext context, DbCommand command)
    {
        var sql = DropTableTemplate.Replace("@(Model.TemporaryTableName)", context.TemporaryTableNameFullQuoted);
        command.CommandText += sql;
    }

    /// <summary>
    /// Builds a plain bulk update. It is cached in MergeUpdateSql and resolved per batch like the
    /// other statements. The pre-update SELECT is prepended only for rows-affected validation, not
    /// merely because output is requested.
    /// </summary>
    public void AppendUpdateStatement(BulkContext context, DbCommand command)
    {
        if (string.IsNullOrEmpty(MergeUpdateSql))
        {
            var operation = context.Operation;
            var shouldOutput = operation.RequiresRowsAffectedValidation || operation.Context.OutputColumns.Count > 0;

            var sql = shouldOutput ? UpdateFromReturningTemplate : UpdateFromTemplate;

            if (operation.RequiresRowsAffectedValidation)
            {
                sql = SelectUpdateOutputTemplate + Environment.NewLine + sql;
            }

            sql = sql.Replace("@(Model.PrimaryKeyStagingJoin)", BuildPrimaryKeyJoin(context))
                .Replace("@(Model.UpdateSetStagingNames)", BuildUpdateSetStagingNames(context))
                .Replace("@(Model.ResolveSqlMergeMatchedAndColumn)", BuildMergeMatchedFilter(context));

            if (shouldOutput)
            {
                sql = sql.Replace("@(Model.OutputDeleted)", BuildOutputDeletedList(context)).Replace("@(Model.OutputInserted)", BuildOutputInsertedList(context));
            }

            MergeUpdateSql = sql;
        }

        command.CommandText = ResolveStagingSource(context, command, MergeUpdateSql)
            .Replace("@(Model.DestinationTableName)", context.Operation.Context.DestinationTableNameFullEscaped)
            .Replace("@(Model.OutputTableName)", context.TemporaryTableNameFullQuoted + "z")
            .Replace("@(Model.OutputTableNamePK)", context.TemporaryTableNameFullQuoted.Replace(".", "") + "z");
    }

    /// <summary>
    /// Delete, merge, update and insert all bind the same way. These wrappers forward to
    /// BindBatchParameters.
    /// </summary>
    public void BindBatchParametersForDelete(BulkContext context, DbCommand command)
    {
        BindBatchParameters(context, command);
    }

    public void BindBatchParametersForMerge(BulkContext context, DbCommand command)
    {
        BindBatchParameters(context, command);
    }

    public void BindBatchParametersForUpdate(BulkContext context, DbCommand command)
    {
        BindBatchParameters(context, command);
    }

    /// <summary>
    /// Must follow the Build or Append call for the same batch. The inline path fills parameters
    /// created by BuildStagingUnionSelect, and the other path fills the two range parameters from
    /// ApplyIndexRangeSelect.
    /// </summary>
    public void BindBatchParameters(BulkContext context, DbCommand command)
    {
        if (context.Kind == ActionKind.InlineParameters)
        {
            BindRowParameters(context, command);
            return;
        }

        BindIndexRangeParameters(context, command);
    }

    /// <summary>
    /// Reads one source row per batch row from context.Fetcher and writes each column's value into
    /// the parameter of the same name. Some parameters have their type adjusted to match the value
    /// first.
    /// </summary>
    public void BindRowParameters(BulkContext context, DbCommand command)
    {
        var operation = context.Operation;
        var columns = operation.ActionType == BulkOperationActionType.Delete
            ? (operation.Context.DeleteKeyColumns.Count > 0 ? operation.Context.DeleteKeyColumns : operation.Context.DeleteColumns)
            : operation.Context.StagingColumns;

        var convertEnumValue = CoreExtensions.HasNpgsqlDbTypeB(command.Connection);
        var hasNpgsqlDbType = CoreExtensions.HasNpgsqlDbTypeA(command.Connection);

        for (int row = context.StartingRowIndex; row <= context.EndingRowIndex; row++)
        {
            // Advances the fetcher once per row, so it must be positioned just before the batch's
            // first row when this method starts.
            context.Fetcher.MoveNext();

            for (int copy = 0; copy < columns.Count; copy++)
            {
                var column = columns[copy];

                var paramName = "@" + operation.CommandParameterPrefixValue + (operation.CommandParameterAddRowIndexValue ? row.ToString() + "_" : (row - context.StartingRowIndex).ToString() + "_") + copy + operation.CommandParameterSuffix;

                var value = context.Fetcher.GetValue(column.Metadata);

                // When HasNpgsqlDbTypeB reports true, an enum becomes its underlying numeric type,
                // for example an enum based on short becomes a short. This is skipped when a
                // schema column exists but has no DbType.
                if (value != null && convertEnumValue && value.GetType().IsEnum && (column.SchemaColumn == null || column.SchemaColumn.DbType != null))
                {
                    var underlyingType = Enum.GetUnderlyingType(value.GetType());
                    value = Convert.ChangeType(value, underlyingType);
                }

                // A value still typed as an enum because the conversion above did not apply is
                // cast to int when the schema DbType prints as "9".
                if (value != null && column.SchemaColumn.DbType != null && column.SchemaColumn.DbType.ToString() == "9" && value.GetType().IsEnum)
                {
                    value = (int)value;
                }

                // The name is built exactly as in BuildStagingUnionSelect, so the lookup finds the
                // parameter created there.
                var parameter = command.Parameters[paramName];
                var valueType = value == null ? typeof(object) : value.GetType();

                // NodaTime values are matched by type name. Instant gets code 26, LocalDateTime
                // code 21 and LocalDate code 7, each set only when the parameter differs. Other
                // NodaTime types throw.
                if (valueType.FullName.StartsWith("NodaTime."))
                {
                    if (hasNpgsqlDbType)
                    {
                        int currentDbType = (int)((dynamic)parameter).NpgsqlDbType;

                        if (valueType.Name.Equals("Instant", StringComparison.OrdinalIgnoreCase))
                        {
                            if (currentDbType != 26)
                            {
                                SetParameterValue(parameter, 26);
                            }
                        }
                        else if (valueType.Name.Equals("LocalDateTime", StringComparison.OrdinalIgnoreCase))
                        {
                            if (currentDbType != 21)
                            {
                                SetParameterValue(parameter, 21);
                            }
                        }
                        else if (valueType.Name.Equals("LocalDate", StringComparison.OrdinalIgnoreCase))
                        {
                            if (currentDbType != 7)
                            {
                                SetParameterValue(parameter, 7);
                            }
                        }
                        else
                        {
                            throw new Exception("Oops! The current type `" + valueType.FullName + "` is not yet supported." + ExceptionMessage.PleaseReportTheIssue2());
                        }
                    }
                    else if (column.SchemaColumn.DbType != null)
                    {
                        int expectedDbType = (int)column.SchemaColumn.DbType;

                        if (expectedDbType != (int)((dynamic)parameter).NpgsqlDbType)
                        {
                            SetParameterValue(parameter, (int)column.SchemaColumn.DbType);
                        }
                    }
                }

                // A DateTimeOffset bound to a parameter with code 21 is switched to code 26 before
                // its value is set.
                if (value is DateTimeOffset && (int)((dynamic)parameter).NpgsqlDbType == 21)
                {
                    SetParameterValue(parameter, 26);
                }

                // A null value becomes DBNull.Value, since a null Value would not be sent as SQL
                // NULL.
                parameter.Value = value ?? DBNull.Value;
            }
        }
    }

    /// <summary>
    /// Sets the inclusive index range of the current batch. For rows 0 to 999 the parameters become
    /// 0 and 999. The names are rebuilt exactly as in ApplyIndexRangeSelect.
    /// </summary>
    public void BindIndexRangeParameters(BulkContext context, DbCommand command)
    {
        var operation = context.Operation;
        var startingIndexKey = "@" + operation.CommandParameterPrefixValue + (operation.CommandParameterAddRowIndexValue ? context.StartingRowIndex.ToString() + "_" : "") + "IndexStart" + operation.CommandParameterSuffix;
        var endingIndexKey = "@" + operation.CommandParameterPrefixValue + (operation.CommandParameterAddRowIndexValue ? context.StartingRowIndex.ToString() + "_" : "") + "IndexEnd" + operation.CommandParameterSuffix;

        command.Parameters[startingIndexKey].Value = context.StartingRowIndex;
        command.Parameters[endingIndexKey].Value = context.EndingRowIndex;
    }

    /// <summary>
    /// Binds the widest range, 0 to int.MaxValue, so the statement reads every row of the temporary
    /// table regardless of batch bounds.
    /// </summary>
    public void BindFullIndexRangeParameters(BulkContext context, DbCommand command)
    {
        var operation = context.Operation;
        var startingIndexKey = "@" + operation.CommandParameterPrefixValue + (operation.CommandParameterAddRowIndexValue ? context.StartingRowIndex.ToString() + "_" : "") + "IndexStart" + operation.CommandParameterSuffix;
        var endingIndexKey = "@" + operation.CommandParameterPrefixValue + (operation.CommandParameterAddRowIndexValue ? context.StartingRowIndex.ToString() + "_" : "") + "IndexEnd" + operation.CommandParameterSuffix;

        command.Parameters[startingIndexKey].Value = 0;
        command.Parameters[endingIndexKey].Value = int.MaxValue;
    }

    public void BindBatchParametersForInsert(BulkContext context, DbCommand command)
    {
        BindBatchParameters(context, command);
    }

    /// <summary>
    /// The destination-side text of each column is taken from DataType, and the list order matches
    /// BuildInsertStagingNames.
    /// </summary>
    public string BuildInsertColumnNames(BulkContext context)
    {
        if (string.IsNullOrEmpty(InsertColumnNames))
        {
            var columns = UseAllInsertColumns(context) ? context.Operation.Context.InsertAllColumns : context.Operation.Context.InsertColumns;

            InsertColumnNames = string.Join(", ", columns.Where(column => IsInsertColumn(context, column)).Select(column => column.DataType));
        }

        return InsertColumnNames;
    }

    public string BuildInsertStagingNames(BulkContext context)
    {
        if (string.IsNullOrEmpty(InsertStagingNames))
        {
            var columns = UseAllInsertColumns(context) ? context.Operation.Context.InsertAllColumns : context.Operation.Context.InsertColumns;

            // A mapping's FormulaInsert replaces the staging column at its position. For columns A
            // with formula NOW() and B, the staging list is "NOW(), B" while the column list is
            // "A, B".
            InsertStagingNames = string.Join(", ", columns.Where(column => IsInsertColumn(context, column)).Select(column =>
                column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.FormulaInsert) ? column.Mapping.FormulaInsert : column.TableName));
        }

        return InsertStagingNames;
    }

    /// <summary>
    /// Keep-identity options switch to InsertAllColumns, one flag per action. Update and Delete
    /// always use InsertColumns.
    /// </summary>
    private static bool UseAllInsertColumns(BulkContext context)
    {
        var operation = context.Operation;

        return (operation.ActionType == BulkOperationActionType.Merge && operation.MergeKeepIdentityValue)
            || (operation.ActionType == BulkOperationActionType.Synchronize && operation.SynchronizeKeepidentityValue)
            || (operation.ActionType == BulkOperationActionType.Insert && operation.InsertKeepIdentityValue);
    }

    /// <summary>
    /// Insert drops columns flagged IsNotNull or IgnoreOnInsert. Merge drops IsIncluded or
    /// IgnoreOnMergeInsert. Synchronize drops IsKey columns and those ignored on synchronize
    /// insert. Every other action keeps the column.
    /// </summary>
    private static bool IsInsertColumn(BulkContext context, ColumnMappingState column)
    {
        var actionType = context.Operation.ActionType;

        if (actionType == BulkOperationActionType.Insert)
        {
            if (column.IsNotNull || (column.Mapping != null && column.Mapping.IgnoreOnInsert))
            {
                return false;
            }
        }

        if (actionType == BulkOperationActionType.Merge)
        {
            if (column.IsIncluded || (column.Mapping != null && column.Mapping.IgnoreOnMergeInsert))
            {
                return false;
            }
        }

        if (actionType == BulkOperationActionType.Synchronize)
        {
            if (!column.IsKey)
            {
                return column.Mapping == null || !column.Mapping.IgnoreOnSynchronizeInsert;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Lists destination columns aliased to their staging names. An empty list becomes "1" so
    /// RETURNING and SELECT clauses still have an expression.
    /// </summary>
    public string BuildOutputDeletedList(BulkContext context)
    {
        if (string.IsNullOrEmpty(OutputDeletedColumns))
        {
            OutputDeletedColumns = string.Join(", ", context.Operation.Context.OutputDeletedColumns.Select(column => "DestinationTable." + column.DataType + " AS " + column.TableName));

            if (string.IsNullOrEmpty(OutputDeletedColumns))
            {
                OutputDeletedColumns = "1";
            }
        }

        return OutputDeletedColumns;
    }

    /// <summary>
    /// Same shape and "1" fallback as BuildOutputDeletedList, but over OutputInsertedColumns.
    /// </summary>
    public string BuildOutputInsertedList(BulkContext context)
    {
        if (string.IsNullOrEmpty(OutputInsertedColumns))
        {
            OutputInsertedColumns = string.Join(", ", context.Operation.Context.OutputInsertedColumns.Select(column => "DestinationTable." + column.DataType + " AS " + column.TableName));

            if (string.IsNullOrEmpty(OutputInsertedColumns))
            {
                OutputInsertedColumns = "1";
            }
        }

        return OutputInsertedColumns;
    }

    /// <summary>
    /// Assembles the column list of an output table: $action, ZZZ_Index, then deleted and inserted
    /// columns. An empty output list becomes a single INT placeholder column. The result is cached
    /// after the first call, so later flag values are ignored.
    /// </summary>
    public string BuildTemporaryTableColumns(BulkContext context, bool includeDeleted, bool includeInserted)
    {
        if (string.IsNullOrEmpty(TemporaryTableColumns))
        {
            var mapping = context.Operation.Context;
            var sql = mapping.ProviderInfo.IsSqlAzure ? CreateTableWithPkTemplate : CreateTempTableTemplate;

            var columns = new List<string>();
            columns.Add("[$action] VARCHAR(100) NULL");
            columns.Add("ZZZ_Index INT NULL");

            if (includeDeleted && mapping.OutputDeletedColumns != null)
            {
                if (mapping.OutputDeletedColumns.Count > 0)
                {
                    columns.AddRange(mapping.OutputDeletedColumns.Select(column => column.TableName + " " + column.SchemaColumn.SqlTypeName));
                }
                else
                {
                    columns.Add("ZZZ_Deleted INT NULL");
                }
            }

            if (includeInserted && mapping.OutputInsertedColumns != null)
            {
                if (mapping.OutputInsertedColumns.Count > 0)
                {
                    columns.AddRange(mapping.OutputInsertedColumns.Select(column => column.TableName + " " + column.SchemaColumn.SqlTypeName));
                }
                else
                {
                    columns.Add("ZZZ_Inserted INT NULL");
                }
            }

            sql = sql.Replace("@(Model.TemporaryTableColumnCreate)", string.Join(", ", columns));
            TemporaryTableColumns = sql;
        }

        return TemporaryTableColumns;
    }

    /// <summary>
    /// Returns the drop template unchanged; the caller must still replace TemporaryTableName.
    /// </summary>
    public string BuildDropTableSql(BulkContext context)
    {
        if (string.IsNullOrEmpty(DropTableSql))
        {
            DropTableSql = DropTableTemplate;
        }

        return DropTableSql;
    }

    /// <summary>
    /// Returns the template with OutputTableName still unfilled.
    /// </summary>
    public string BuildOutputSelectSql(BulkContext context)
    {
        if (string.IsNullOrEmpty(OutputSelectSql))
        {
            OutputSelectSql = SelectOutputTableTemplate;
        }

        return OutputSelectSql;
    }

    /// <summary>
    /// Builds the destination-to-staging key match for the current action and caches it per action.
    /// For keys Id and Code with the null check enabled, the result joins one BuildPrimaryKeyTerm
    /// per key with AND. A single key, or a disabled null check, uses direct equality or the
    /// mapping's KeyExists formula. Action-level PrimaryKeyAndFormula text is appended for every
    /// action except Synchronize.
    /// </summary>
    public string BuildPrimaryKeyJoin(BulkContext context)
    {
        var operation = context.Operation;
        var primaryKeys = operation.Context.PrimaryKeyColumns;

        if (operation.ActionType == BulkOperationActionType.Insert)
        {
            if (string.IsNullOrEmpty(PrimaryKeyInsertJoin))
            {
                if (operation.UsePostgreSqlInsertOnConflictDoNothing)
                {
                    if (!string.IsNullOrEmpty(operation.InsertPrimaryKeyAndFormula))
                    {
                        throw new Exception("Oops! the `UsePostgreSqlInsertOnConflictDoNothing` option cannot be used with the `InsertPrimaryKeyAndFormula` option.");
                    }

                    // ON CONFLICT lists destination column names, so a key whose staging name
                    // differs from its destination name, ignoring case, is refused.
                    if (primaryKeys.Any(column => !column.DataType.Equals(column.TableName, StringComparison.OrdinalIgnoreCase)))
                    {
                        throw new Exception("Oops! the `UsePostgreSqlInsertOnConflictDoNothing` option cannot be used with primary key columns that doesn't exists in the database.");
                    }

                    PrimaryKeyInsertJoin = string.Join(", ", primaryKeys.Select(column => column.DataType));
                }
                else if (!operation.DisablePrimaryKeyNullCheck && primaryKeys.Count > 1)
                {
                    PrimaryKeyInsertJoin = string.Join(" AND ", primaryKeys.Select(column => BuildPrimaryKeyTerm(context, column)));
                }
                else
                {
                    PrimaryKeyInsertJoin = string.Join(" AND ", primaryKeys.Select(column => "DestinationTable." + column.DataType + " = StagingTable." + column.TableName));
                }

                if (!string.IsNullOrEmpty(operation.InsertPrimaryKeyAndFormula))
                {
                    PrimaryKeyInsertJoin = PrimaryKeyInsertJoin + " AND ( " + operation.InsertPrimaryKeyAndFormula + " )";
                }
            }

            return PrimaryKeyInsertJoin;
        }
        else if (operation.ActionType == BulkOperationActionType.Update)
        {
            if (string.IsNullOrEmpty(PrimaryKeyUpdateJoin))
            {
                if (!operation.DisablePrimaryKeyNullCheck && primaryKeys.Count > 1)
                {
                    PrimaryKeyUpdateJoin = string.Join(" AND ", primaryKeys.Select(column => BuildPrimaryKeyTerm(context, column)));
                }
                else
                {
                    PrimaryKeyUpdateJoin = string.Join(" AND ", primaryKeys.Select(column =>
                        column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.FormulaUpdateKeyExists)
                            ? "DestinationTable." + column.DataType + " = " + column.Mapping.FormulaUpdateKeyExists
                            : "DestinationTable." + column.DataType + " = StagingTable." + column.TableName));
                }

                if (!string.IsNullOrEmpty(operation.UpdatePrimaryKeyAndFormula))
                {
                    PrimaryKeyUpdateJoin = PrimaryKeyUpdateJoin + " AND ( " + operation.UpdatePrimaryKeyAndFormula + " )";
                }
            }

            return PrimaryKeyUpdateJoin;
        }
        else if (operation.ActionType == BulkOperationActionType.Delete)
        {
            if (string.IsNullOrEmpty(PrimaryKeyDeleteJoin))
            {
                if (!operation.DisablePrimaryKeyNullCheck && primaryKeys.Count > 1)
                {
                    PrimaryKeyDeleteJoin = string.Join(" AND ", primaryKeys.Select(column => BuildPrimaryKeyTerm(context, column)));
                }
                else
                {
                    PrimaryKeyDeleteJoin = string.Join(" AND ", primaryKeys.Select(column =>
                        column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.FormulaDeleteKeyExists)
                            ? "DestinationTable." + column.DataType + " = " + column.Mapping.FormulaDeleteKeyExists
                            : "DestinationTable." + column.DataType + " = StagingTable." + column.TableName));
                }

                if (!string.IsNullOrEmpty(operation.DeletePrimaryKeyAndFormula))
                {
                    PrimaryKeyDeleteJoin = PrimaryKeyDeleteJoin + " AND ( " + operation.DeletePrimaryKeyAndFormula + " )";
                }
            }

            return PrimaryKeyDeleteJoin;
        }
        else if (operation.ActionType == BulkOperationActionType.Merge)
        {
            if (string.IsNullOrEmpty(PrimaryKeyMergeJoin))
            {
                if (!operation.DisablePrimaryKeyNullCheck && primaryKeys.Count > 1)
                {
                    PrimaryKeyMergeJoin = string.Join(" AND ", primaryKeys.Select(column => BuildPrimaryKeyTerm(context, column)));
                }
                else
                {
                    PrimaryKeyMergeJoin = string.Join(" AND ", primaryKeys.Select(column =>
                        column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.FormulaMergeKeyExists)
                            ? "DestinationTable." + column.DataType + " = " + column.Mapping.FormulaMergeKeyExists
                            : "DestinationTable." + column.DataType + " = StagingTable." + column.TableName));
                }

                if (!string.IsNullOrEmpty(operation.MergePrimaryKeyAndFormula))
                {
                    PrimaryKeyMergeJoin = PrimaryKeyMergeJoin + " AND ( " + operation.MergePrimaryKeyAndFormula + " )";
                }
            }

            return PrimaryKeyMergeJoin;
        }
        else if (operation.ActionType == BulkOperationActionType.Synchronize)
        {
            if (string.IsNullOrEmpty(PrimaryKeySynchronizeJoin))
            {
                if (!operation.DisablePrimaryKeyNullCheck && primaryKeys.Count > 1)
                {
                    PrimaryKeySynchronizeJoin = string.Join(" AND ", primaryKeys.Select(column => BuildPrimaryKeyTerm(context, column)));
                }
                else
                {
                    PrimaryKeySynchronizeJoin = string.Join(" AND ", primaryKeys.Select(column =>
                        column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.FormulaSynchronizeKeyExists)
                            ? "DestinationTable." + column.DataType + " = " + column.Mapping.FormulaSynchronizeKeyExists
                            : "DestinationTable." + column.DataType + " = StagingTable." + column.TableName));
                }
            }

            return PrimaryKeySynchronizeJoin;
        }
        else
        {
            throw new Exception("Unsupported Action!!!");
        }
    }

    /// <summary>
    /// Gives one key condition. A per-action mapping formula takes precedence. An IsIncluded schema
    /// column gets null-safe equality, and anything else gets plain equality. Insert has no case in
    /// the switch, so it never uses a formula here.
    /// </summary>
    public string BuildPrimaryKeyTerm(BulkContext context, ColumnMappingState column)
    {
        string formula = "";

        if (column.Mapping != null)
        {
            switch (context.Operation.ActionType)
            {
                case BulkOperationActionType.Delete:
                    formula = column.Mapping.FormulaPrimaryKeyDelete;
                    break;
                case BulkOperationActionType.Update:
                    formula = column.Mapping.FormulaPrimaryKeyUpdate;
                    break;
                case BulkOperationActionType.Merge:
                    formula = column.Mapping.FormulaPrimaryKeyMerge;
                    break;
                case BulkOperationActionType.Synchronize:
                    formula = column.Mapping.FormulaPrimaryKeySynchronize;
                    break;
            }
        }

        if (!string.IsNullOrEmpty(formula))
        {
            return "DestinationTable." + column.DataType + " = " + formula;
        }

        if (column.SchemaColumn != null && column.SchemaColumn.IsIncluded)
        {
            return "(DestinationTable." + column.DataType + " = StagingTable." + column.TableName + " OR (DestinationTable." + column.DataType + " IS NULL AND StagingTable." + column.TableName + " IS NULL))";
        }

        return "DestinationTable." + column.DataType + " = StagingTable." + column.TableName;
    }

    /// <summary>
    /// Delete and every other action keep separate caches because they draw on different column
    /// lists.
    /// </summary>
    public string BuildTemporaryColumnNames(BulkContext context)
    {
        var mapping = context.Operation.Context;

        if (context.Operation.ActionType == BulkOperationActionType.Delete)
        {
            if (string.IsNullOrEmpty(TemporaryColumnNames))
            {
                var columns = mapping.DeleteKeyColumns.Count > 0 ? mapping.DeleteKeyColumns : mapping.DeleteColumns;
                TemporaryColumnNames = string.Join(", ", columns.Select(BuildTemporaryColumnExpression));
            }

            return TemporaryColumnNames;
        }

        if (string.IsNullOrEmpty(OutputColumnNames))
        {
            OutputColumnNames = string.Join(", ", mapping.StagingColumns.Select(BuildTemporaryColumnExpression));
        }

        return OutputColumnNames;
    }

    /// <summary>
    /// ZZZ_Index starts as 0. Identity columns get a typed zero from DefaultColumnValue, and every
    /// other column reads the destination column named by DefaultValue, in double quotes, aliased
    /// to the staging name.
    /// </summary>
    private static string BuildTemporaryColumnExpression(ColumnMappingState column)
    {
        if (column.TableName == "ZZZ_Index")
        {
            return "0 AS ZZZ_Index";
        }

        if (column.SchemaColumn.IsIdentity)
        {
            return DefaultColumnValue(column.SchemaColumn, column.TableName);
        }

        return "\"" + column.DefaultValue + "\" AS " + column.TableName;
    }

    /// <summary>
    /// Chooses a zero literal by the numeric text of DbType: "1" gives CAST(0 as BIGINT), "18"
    /// gives CAST(0 as SMALLINT), and anything else, non-numeric or null gives plain 0. For a
    /// column Id with code 18 the result is "CAST(0 as SMALLINT) AS Id".
    /// </summary>
    internal static string DefaultColumnValue(Column matchingColumn, string columnName)
    {
        var sql = "";

        int typeCode = 0;
        if (matchingColumn.DbType != null && int.TryParse(matchingColumn.DbType.ToString(), out typeCode))
        {
            if (typeCode == 1)
            {
                sql = "CAST(0 as BIGINT)";
            }
            else if (typeCode == 18)
            {
                sql = "CAST(0 as SMALLINT)";
            }
            else
            {
                sql = "0";
            }
        }
        else
        {
            sql = "0";
        }

        sql = sql + " AS " + columnName;

        return sql;
    }

    /// <summary>
    /// Builds the SET list. Each action filters out its own ignored columns, then every column gets
    /// one expression by priority: custom formula, coalesce keeping staging values, coalesce
    /// keeping destination values, or plain assignment.
    /// </summary>
    public string BuildUpdateSetStagingNames(BulkContext context)
    {
        if (string.IsNullOrEmpty(UpdateSetStagingNames))
        {
            var operation = context.Operation;

            var setStagingNames = operation.Context.UpdateColumns.Where(column =>
            {
                if (operation.ActionType == BulkOperationActionType.Update)
                {
                    if (column.IsReadOnly || (column.Mapping != null && column.Mapping.IgnoreOnUpdate))
                    {
                        return false;
                    }
                }

                if (operation.ActionType == BulkOperationActionType.Merge)
                {
                    if (column.IsSkipped || (column.Mapping != null && column.Mapping.IgnoreOnMergeUpdate))
                    {
                        return false;
                    }
                }

                if (operation.ActionType == BulkOperationActionType.Synchronize)
                {
                    if (!column.IsGenerated)
                    {
                        return column.Mapping == null || !column.Mapping.IgnoreOnSynchronizeUpdate;
                    }

                    return false;
                }

                return true;
            }).Select(column =>
            {
                // FormulaPostgreSqlMergeUpdate applies whatever the action type, despite the Merge
                // in its name.
                if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.FormulaPostgreSqlMergeUpdate))
                {
                    return column.DataType + " = " + column.Mapping.FormulaPostgreSqlMergeUpdate;
                }

                // COALESCE(staging, destination) keeps the current value when the incoming one is
                // NULL. For Name, staging NULL and destination "A", the column stays "A".
                if ((column.Mapping != null && column.Mapping.FormulaType == ColumnMappingFormulaType.UpdateIfNotNull)
                    || (operation.ActionType == BulkOperationActionType.Update && operation.OnUpdateUseCoalesce)
                    || (operation.ActionType == BulkOperationActionType.Merge && operation.OnMergeUpdateUseCoalesce)
                    || (operation.ActionType == BulkOperationActionType.Synchronize && operation.OnSynchronizeUpdateUseCoalesce)
                    || (operation.ActionType == BulkOperationActionType.Update && column.IsDirty)
                    || (operation.ActionType == BulkOperationActionType.Merge && column.IsFlagged)
                    || (operation.ActionType == BulkOperationActionType.Synchronize && column.IsHidden))
                {
                    return column.DataType + " = COALESCE(StagingTable." + column.TableName + ", DestinationTable." + column.DataType + ")";
                }

                // COALESCE(destination, staging) writes the incoming value only where the
                // destination is NULL. Destination "A" with staging "B" stays "A".
                if ((operation.ActionType == BulkOperationActionType.Update && operation.OnUpdateUseCoalesceDestination)
                    || (operation.ActionType == BulkOperationActionType.Merge && operation.OnMergeUpdateUseCoalesceDestination)
                    || (operation.ActionType == BulkOperationActionType.Synchronize && operation.OnSynchronizeUpdateUseCoalesceDestination)
                    || (operation.ActionType == BulkOperationActionType.Update && column.IsLocked)
                    || (operation.ActionType == BulkOperationActionType.Merge && column.UseMergeCoalesceDestination)
                    || (operation.ActionType == BulkOperationActionType.Synchronize && column.IsVisible))
                {
                    return column.DataType + " = COALESCE(DestinationTable." + column.DataType + ", StagingTable." + column.TableName + ")";
                }

                return column.DataType + " = StagingTable." + column.TableName;
            });

            UpdateSetStagingNames = string.Join(", ", setStagingNames);
        }

        return UpdateSetStagingNames;
    }
}
