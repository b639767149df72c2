/*
 * Builds MySQL batch scripts for bulk delete, insert, update and merge by filling placeholder
 * templates with column lists, key joins and a staging table made of parameterized SELECT rows,
 * then binds each row's values to those parameters. The Append*Command methods choose a template,
 * replace its placeholders and append the result to the command text. ApplyStagingTable creates
 * one parameter per row and column, and BindRowValues later sets their values by the same names,
 * so a command must be appended before it is bound. The Build* helpers cache their text on the
 * instance, which ties one builder to one operation's settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Transactions;
using Z.BulkOperations;

/// <summary>
/// Turns a BulkContext's rows from StartIndex to EndIndex into one script appended to a DbCommand;
/// the builder keeps cached fragments between calls and no per-call state.
/// </summary>
internal class BulkOperationSqlBuilder
{
    /// <summary>
    /// XML mapping document with placeholders for the destination table, the entity type and the
    /// column mappings.
    /// </summary>
    internal const string MappingXmlTemplate = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<Database Name=\"MappingDatabase\" xmlns=\"http://schemas.microsoft.com/linqtosql/mapping/2007\">\r\n\t<Table Name=\"@(Model.DestinationTableName)\" Member=\"@(Model.EntityType)\">\r\n\t\t<Type Name=\"@(Model.EntityType)\">\r\n\t\t\t@(Model.ColumnMappings)\r\n\t\t</Type>\r\n\t</Table>\r\n</Database>";

    /// <summary>
    /// Deletes destination rows that join the staging rows on the key join, narrowed by the
    /// optional WHERE built from the match condition.
    /// </summary>
    internal const string DeleteMatchedSql =
@"DELETE  DestinationTable
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
@(Model.WhereMatched)
;";

    /// <summary>
    /// Reads the matching destination rows, tagged 'DELETE' with their staging ZZZ_Index, before
    /// the same join deletes them; after the DELETE those rows could no longer be selected.
    /// </summary>
    internal const string DeleteWithOutputSql =
@"SELECT StagingTable.ZZZ_Index, 'DELETE' AS $action, @(Model.OutputDeleted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
@(Model.WhereMatched);

DELETE  DestinationTable
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
@(Model.WhereMatched)
;";

    /// <summary>
    /// Inserts staging rows in ZZZ_Index order; @(Model.WhereNotExists) is either empty or a NOT
    /// EXISTS filter that still carries its own table placeholder.
    /// </summary>
    internal const string InsertSql =
@"INSERT  INTO @(Model.DestinationTableName)
(@(Model.InsertColumnNames))
SELECT  @(Model.InsertStagingNames)
FROM    (
@(Model.StagingTable)
) AS StagingTable@(Model.WhereNotExists)
ORDER BY ZZZ_Index;
";

    /// <summary>
    /// After the insert, LAST_INSERT_ID() gives the first generated id and row_count() the number
    /// of rows inserted, so the half-open range selects the new rows; for example, a first id of
    /// 100 and 3 rows selects ids 100, 101 and 102, reported under the ZZZ_Index name.
    /// </summary>
    internal const string InsertWithIdentitySql =
@"
INSERT  INTO @(Model.DestinationTableName)
(@(Model.InsertColumnNames))
SELECT  @(Model.InsertStagingNames)
FROM    (
@(Model.StagingTable)
) AS StagingTable@(Model.WhereNotExists)
ORDER BY ZZZ_Index;

SELECT  @(Model.IdentityColumnName) AS ZZZ_Index,
        'INSERT' AS $action,
        @(Model.OutputInserted)
FROM     @(Model.DestinationTableName) AS DestinationTable
WHERE   @(Model.IdentityColumnName) >= LAST_INSERT_ID()
        AND @(Model.IdentityColumnName)  < LAST_INSERT_ID() + row_count()
ORDER BY @(Model.IdentityColumnName);
";

    /// <summary>
    /// Output variant without an identity range: the new rows are found again by joining the
    /// staging rows on the key join.
    /// </summary>
    internal const string InsertWithOutputSql =
@"
INSERT  INTO @(Model.DestinationTableName)
(@(Model.InsertColumnNames))
SELECT  @(Model.InsertStagingNames)
FROM    (
@(Model.StagingTable)
) AS StagingTable@(Model.WhereNotExists)
ORDER BY ZZZ_Index;

SELECT StagingTable.ZZZ_Index, 'INSERT' AS $action, @(Model.OutputInserted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
";

    /// <summary>
    /// Same as the identity variant, but wrapped in LOCK TABLES for use outside a transaction;
    /// MySQL needs the table and its DestinationTable alias locked as separate entries, because the
    /// select reads through that alias.
    /// </summary>
    internal const string InsertWithLockSql =
@"LOCK TABLES @(Model.DestinationTableName) WRITE, @(Model.DestinationTableName) AS DestinationTable READ;

INSERT  INTO @(Model.DestinationTableName)
(@(Model.InsertColumnNames))
SELECT  @(Model.InsertStagingNames)
FROM    (
@(Model.StagingTable)
) AS StagingTable@(Model.WhereNotExists)
ORDER BY ZZZ_Index;

SELECT  @(Model.IdentityColumnName) AS ZZZ_Index,
        'INSERT' AS $action,
        @(Model.OutputInserted)
FROM     @(Model.DestinationTableName) AS DestinationTable
WHERE   @(Model.IdentityColumnName) >= LAST_INSERT_ID()
        AND @(Model.IdentityColumnName)  < LAST_INSERT_ID() + row_count()
ORDER BY @(Model.IdentityColumnName);

UNLOCK TABLES;
";

    /// <summary>
    /// Used when no insert columns remain: @(Model.EmptyValueList) becomes one "()" per row, so
    /// every column takes its default value.
    /// </summary>
    internal const string InsertValuesSql =
@"INSERT  INTO @(Model.DestinationTableName)
VALUES @(Model.EmptyValueList)
;";

    /// <summary>
    /// Default-values insert followed by the identity-range select of the new rows.
    /// </summary>
    internal const string InsertValuesWithIdentitySql =
@"
INSERT  INTO @(Model.DestinationTableName)
VALUES @(Model.EmptyValueList);

SELECT  @(Model.IdentityColumnName) AS ZZZ_Index,
        'INSERT' AS $action,
        @(Model.OutputInserted)
FROM     @(Model.DestinationTableName) AS DestinationTable
WHERE   @(Model.IdentityColumnName) >= LAST_INSERT_ID()
        AND @(Model.IdentityColumnName)  < LAST_INSERT_ID() + row_count()
ORDER BY @(Model.IdentityColumnName);
";

    /// <summary>
    /// Default-values insert with its identity-range select between LOCK TABLES and UNLOCK TABLES,
    /// for when no transaction is present.
    /// </summary>
    internal const string InsertValuesWithLockSql =
@"LOCK TABLES @(Model.DestinationTableName) WRITE, @(Model.DestinationTableName) AS DestinationTable READ;

INSERT  INTO @(Model.DestinationTableName)
VALUES @(Model.EmptyValueList);

SELECT  @(Model.IdentityColumnName) AS ZZZ_Index,
        'INSERT' AS $action,
        @(Model.OutputInserted)
FROM     @(Model.DestinationTableName) AS DestinationTable
WHERE   @(Model.IdentityColumnName) >= LAST_INSERT_ID()
        AND @(Model.IdentityColumnName)  < LAST_INSERT_ID() + row_count()
ORDER BY @(Model.IdentityColumnName);

UNLOCK TABLES;
";

    /// <summary>
    /// Updates destination rows joined to staging rows; the match condition is appended to the ON
    /// clause, so it must be empty or begin with AND.
    /// </summary>
    internal const string UpdateSql =
@"UPDATE  @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn)
SET     @(Model.UpdateSetStagingNames)
;";

    /// <summary>
    /// Updates first, then reads back the updated rows by the same join, tagged 'UPDATE', to return
    /// the values after the update.
    /// </summary>
    internal const string UpdateWithOutputSql =
@"UPDATE  @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn)
SET     @(Model.UpdateSetStagingNames);

SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputInserted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn)
;";

    /// <summary>
    /// Reads the before values, updates, then reads the after values; both selects use the same
    /// join, so they return the same rows.
    /// </summary>
    internal const string UpdateWithOutputBothSql =
@"SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputDeleted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn);

UPDATE  @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn)
SET     @(Model.UpdateSetStagingNames);

SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputInserted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn);
";

    /// <summary>
    /// Inserts only staging rows that have no destination row matching the key join; it fills
    /// @(Model.Insert) in merge scripts.
    /// </summary>
    internal const string InsertNotExistsSql =
@"INSERT  INTO @(Model.DestinationTableName)
(@(Model.InsertColumnNames))
SELECT  @(Model.InsertStagingNames)
FROM    (
@(Model.StagingTable)
) AS StagingTable
WHERE NOT EXISTS (SELECT 1 FROM @(Model.DestinationTableName) AS DestinationTable WHERE 
    @(Model.PrimaryKeyStagingJoin)
);";

    /// <summary>
    /// Ordered form of the not-exists insert, used where an identity range is read afterwards, so
    /// that generated ids follow ZZZ_Index order.
    /// </summary>
    internal const string InsertNotExistsOrderedSql =
@"INSERT  INTO @(Model.DestinationTableName)
(@(Model.InsertColumnNames))
SELECT  @(Model.InsertStagingNames)
FROM    (
@(Model.StagingTable)
) AS StagingTable
WHERE NOT EXISTS (SELECT 1 FROM @(Model.DestinationTableName) AS DestinationTable WHERE 
    @(Model.PrimaryKeyStagingJoin)
)
ORDER BY ZZZ_Index;";

    /// <summary>
    /// Update fragment that replaces @(Model.Update) in merge scripts whenever there are columns to
    /// set.
    /// </summary>
    internal const string UpdateOnlySql =
@"UPDATE  @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn) 
SET     @(Model.UpdateSetStagingNames);";

    /// <summary>
    /// Plain merge with no output: the update, then the insert; the update runs first, so rows the
    /// insert adds are not updated again.
    /// </summary>
    internal const string UpdateInsertTemplate =@"@(Model.Update)

@(Model.Insert)";

    /// <summary>
    /// Merge with before values and identity output inside a transaction: select the old values,
    /// update, insert, then UNION ALL the updated rows with the identity range of the inserted
    /// rows.
    /// </summary>
    internal const string MergeCombinedSql =
@"SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputDeleted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn);

@(Model.Update)

@(Model.Insert)

SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputInserted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn) 
UNION ALL
SELECT  @(Model.IdentityColumnName) AS ZZZ_Index,
        'INSERT' AS $action,
        @(Model.OutputInserted)
FROM     @(Model.DestinationTableName) AS DestinationTable
WHERE   @(Model.IdentityColumnName) >= LAST_INSERT_ID()
        AND @(Model.IdentityColumnName)  < LAST_INSERT_ID() + row_count()
ORDER BY ZZZ_Index;
";

    /// <summary>
    /// Merge output when there is no identity to read: after both steps the key join finds updated
    /// and newly inserted rows alike, so those rows are tagged 'TOCHECK' and not UPDATE or INSERT.
    /// </summary>
    internal const string MergeCheckSql =
@"SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputDeleted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn);

@(Model.Update)

@(Model.Insert)

SELECT StagingTable.ZZZ_Index, 'TOCHECK' AS $action, @(Model.OutputInserted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn) 
ORDER BY ZZZ_Index;
";

    /// <summary>
    /// Merge output with before values when nothing is inserted: every row the final join finds was
    /// updated.
    /// </summary>
    internal const string MergeOrderedSql =
@"SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputDeleted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn);

@(Model.Update)

@(Model.Insert)

SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputInserted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn)
ORDER BY ZZZ_Index;
";

    /// <summary>
    /// Lock variant of the combined merge: the update and its output select run before LOCK TABLES,
    /// and only the ordered insert and its identity-range select run under the lock, with the alias
    /// locked as WRITE.
    /// </summary>
    internal const string MergeLockSql =
@"SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputDeleted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn);

@(Model.Update)

SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputInserted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn);

LOCK TABLES @(Model.DestinationTableName) WRITE, @(Model.DestinationTableName) AS DestinationTable WRITE;

@(Model.InsertOrderBy)

SELECT  @(Model.IdentityColumnName) AS ZZZ_Index,
        'INSERT' AS $action,
        @(Model.OutputInserted)
FROM     @(Model.DestinationTableName) AS DestinationTable
WHERE   @(Model.IdentityColumnName) >= LAST_INSERT_ID()
        AND @(Model.IdentityColumnName)  < LAST_INSERT_ID() + row_count()
ORDER BY ZZZ_Index;

UNLOCK TABLES;
";

    /// <summary>
    /// Merge with only after values and identity output inside a transaction: update, insert, then
    /// the updated rows UNION ALL the inserted identity range.
    /// </summary>
    internal const string UnionTemplate =
@"
@(Model.Update)

@(Model.Insert)

SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputInserted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn) 
UNION ALL
SELECT  @(Model.IdentityColumnName) AS ZZZ_Index,
        'INSERT' AS $action,
        @(Model.OutputInserted)
FROM     @(Model.DestinationTableName) AS DestinationTable
WHERE   @(Model.IdentityColumnName) >= LAST_INSERT_ID()
        AND @(Model.IdentityColumnName)  < LAST_INSERT_ID() + row_count()
ORDER BY ZZZ_Index;
";

    /// <summary>
    /// After-values merge output read by key join alone, used when there is no identity column or
    /// the key join is chosen for output.
    /// </summary>
    internal const string UpdateOrderedTemplate =
@"
@(Model.Update)

@(Model.Insert)

SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputInserted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn)
ORDER BY ZZZ_Index;
";

    /// <summary>
    /// Lock variant of the after-values merge: the update and its output select, then the ordered
    /// insert and its identity-range select between LOCK TABLES and UNLOCK TABLES.
    /// </summary>
    internal const string UpdateLockTemplate =
@"
@(Model.Update)

SELECT StagingTable.ZZZ_Index, 'UPDATE' AS $action, @(Model.OutputInserted)
FROM @(Model.DestinationTableName) AS DestinationTable
INNER JOIN (
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin) @(Model.ResolveSqlMergeMatchedAndColumn);

LOCK TABLES @(Model.DestinationTableName) WRITE, @(Model.DestinationTableName) AS DestinationTable WRITE;

@(Model.InsertOrderBy)

SELECT  @(Model.IdentityColumnName) AS ZZZ_Index,
        'INSERT' AS $action,
        @(Model.OutputInserted)
FROM     @(Model.DestinationTableName) AS DestinationTable
WHERE   @(Model.IdentityColumnName) >= LAST_INSERT_ID()
        AND @(Model.IdentityColumnName)  < LAST_INSERT_ID() + row_count()
ORDER BY ZZZ_Index;

UNLOCK TABLES;
";

    /// <summary>
    /// MERGE statement that inserts only the staging rows not matched on the key join, taking a
    /// HOLDLOCK on the destination.
    /// </summary>
    internal const string MergeInsertSql =
@"MERGE INTO @(Model.DestinationTableName) WITH (HOLDLOCK) AS DestinationTable
USING
(
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
WHEN NOT MATCHED THEN
    INSERT ( @(Model.InsertColumnNames) )
    VALUES ( @(Model.InsertStagingNames) )
;";

    /// <summary>
    /// Same MERGE insert with an OUTPUT clause returning the action, the staging ZZZ_Index and the
    /// deleted and inserted columns.
    /// </summary>
    internal const string MergeOutputSql =
@"MERGE INTO @(Model.DestinationTableName) WITH (HOLDLOCK) AS DestinationTable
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
    StagingTable.ZZZ_Index,
    @(Model.OutputDeleted),
    @(Model.OutputInserted)
;";

    /// <summary>
    /// The *Cache fields hold generated SQL text; each Build* method fills its field on first use
    /// and returns it afterwards, and an empty result counts as not cached, so it is rebuilt on the
    /// next call.
    /// </summary>
    public string InsertColumnNamesCache;
    public string InsertStagingNamesCache;
    public string OutputDeletedNamesCache;
    public string OutputInsertedNamesCache;
    public string DeleteKeyJoinCache;
    public string MergeKeyJoinCache;
    public string UpdateKeyJoinCache;
    public string InsertKeyJoinCache;
    public string SynchronizeKeyJoinCache;
    public string ReservedCache;
    public string ReservedCacheAlt;
    public string UpdateSetNamesCache;
    public string WhereMatchedCache;

    /// <summary>
    /// Called for every new staging parameter with the schema column's DbType, so that the
    /// provider-specific type is set; it can be replaced to target another parameter type.
    /// </summary>
    public Action<DbParameter, object> ParameterValueSetter = new Action<DbParameter, object>(ProviderParameterSetters.SetMySqlDataDbType);

    /// <summary>
    /// Returns a condition that is either empty or begins with " AND", so callers can append it to
    /// an ON clause or after "WHERE 1 = 1"; the first non-empty result is cached and reused,
    /// whatever the context passed later.
    /// </summary>
    public string BuildMatchCondition(BulkContext context)
    {
        if (string.IsNullOrEmpty(WhereMatchedCache))
        {
            BulkOperation bulkOperation = context.Operation;

            // Each match column compares the destination side (DataType) with the staging side
            // (TableName) and also counts two NULLs as equal, so rows with NULL values can still
            // match.
            WhereMatchedCache = string.Join(" AND ", bulkOperation.Context.MatchColumns.Select(s =>
                "(DestinationTable." + s.DataType + " = StagingTable." + s.TableName + " OR (DestinationTable." + s.DataType + " IS NULL AND StagingTable." + s.TableName + " IS NULL))"));

            if (!string.IsNullOrEmpty(WhereMatchedCache))
            {
                WhereMatchedCache = " AND ( " + WhereMatchedCache + " ) ";
            }

            // Only the branch for the current action adds its filters: OneNot columns pass when at
            // least one column differs, NULL against non-NULL counting as a difference; And
            // columns pass only when all of them are equal or both NULL; a raw formula is appended
            // last.
            if (bulkOperation.ActionType == BulkOperationActionType.Update)
            {
                if (bulkOperation.Context.UpdateMatchedOneNotColumns.Count > 0)
                {
                    WhereMatchedCache = WhereMatchedCache + " AND (" + string.Join(" OR ", bulkOperation.Context.UpdateMatchedOneNotColumns.Select(s =>
                        string.Format("((DestinationTable.{0} IS NULL AND StagingTable.{1} IS NOT NULL) OR (DestinationTable.{0} IS NOT NULL AND StagingTable.{1} IS NULL) OR DestinationTable.{0} <> StagingTable.{1})", s.DataType, s.TableName))) + ")";
                }

                if (bulkOperation.Context.UpdateMatchedAndColumns.Count > 0)
                {
                    WhereMatchedCache = WhereMatchedCache + " AND (" + string.Join(" AND ", bulkOperation.Context.UpdateMatchedAndColumns.Select(s =>
                        string.Format("((DestinationTable.{0} IS NULL AND StagingTable.{1} IS NULL) OR DestinationTable.{0} = StagingTable.{1})", s.DataType, s.TableName))) + ")";
                }

                if (!string.IsNullOrEmpty(bulkOperation.UpdateMatchedAndFormulaValue))
                {
                    WhereMatchedCache = WhereMatchedCache + " AND ( " + bulkOperation.UpdateMatchedAndFormulaValue + " ) ";
                }
            }
            else if (bulkOperation.ActionType == BulkOperationActionType.Merge)
            {
                if (bulkOperation.Context.MergeMatchedOneNotColumns.Count > 0)
                {
                    WhereMatchedCache = WhereMatchedCache + " AND (" + string.Join(" OR ", bulkOperation.Context.MergeMatchedOneNotColumns.Select(s =>
                        string.Format("((DestinationTable.{0} IS NULL AND StagingTable.{1} IS NOT NULL) OR (DestinationTable.{0} IS NOT NULL AND StagingTable.{1} IS NULL) OR DestinationTable.{0} <> StagingTable.{1})", s.DataType, s.TableName))) + ")";
                }

                if (bulkOperation.Context.MergeMatchedAndColumns.Count > 0)
                {
                    WhereMatchedCache = WhereMatchedCache + " AND (" + string.Join(" AND ", bulkOperation.Context.MergeMatchedAndColumns.Select(s =>
                        string.Format("((DestinationTable.{0} IS NULL AND StagingTable.{1} IS NULL) OR DestinationTable.{0} = StagingTable.{1})", s.DataType, s.TableName))) + ")";
                }

                if (!string.IsNullOrEmpty(bulkOperation.MergeMatchedAndFormulaValue))
                {
                    WhereMatchedCache = WhereMatchedCache + " AND ( " + bulkOperation.MergeMatchedAndFormulaValue + " ) ";
                }
            }
            else if (bulkOperation.ActionType == BulkOperationActionType.Delete)
            {
                if (bulkOperation.Context.DeleteMatchedOneNotColumns.Count > 0)
                {
                    WhereMatchedCache = WhereMatchedCache + " AND (" + string.Join(" OR ", bulkOperation.Context.DeleteMatchedOneNotColumns.Select(s =>
                        string.Format("((DestinationTable.{0} IS NULL AND StagingTable.{1} IS NOT NULL) OR (DestinationTable.{0} IS NOT NULL AND StagingTable.{1} IS NULL) OR DestinationTable.{0} <> StagingTable.{1})", s.DataType, s.TableName))) + ")";
                }

                if (bulkOperation.Context.DeleteMatchedAndColumns.Count > 0)
                {
                    WhereMatchedCache = WhereMatchedCache + " AND (" + string.Join(" AND ", bulkOperation.Context.DeleteMatchedAndColumns.Select(s =>
                        string.Format("((DestinationTable.{0} IS NULL AND StagingTable.{1} IS NULL) OR DestinationTable.{0} = StagingTable.{1})", s.DataType, s.TableName))) + ")";
                }

                if (!string.IsNullOrEmpty(bulkOperation.DeleteMatchedAndFormulaValue))
                {
                    WhereMatchedCache = WhereMatchedCache + " AND ( " + bulkOperation.DeleteMatchedAndFormulaValue + " ) ";
                }
            }
        }

        return WhereMatchedCache;
    }

    /// <summary>
    /// Decides once per context whether output rows are found by the key join (true) or by the
    /// identity range (false); once UseKeyJoinOutput has a value, later calls leave it unchanged.
    /// </summary>
    public void ResolveIdentityOutput(BulkContext context, string primaryKeyJoin)
    {
        if (context.UseKeyJoinOutput.HasValue)
        {
            return;
        }

        BulkOperation bulkOperation = context.Operation;

        // When the caller keeps its own identity values, the identity range after the insert
        // cannot be used to find the new rows, so the key join is used only if the identity column
        // is the single primary key and a join exists; any other setup gets false.
        if ((bulkOperation.ActionType == BulkOperationActionType.Merge && bulkOperation.MergeKeepIdentityValue)
            || (bulkOperation.ActionType == BulkOperationActionType.Synchronize && bulkOperation.SynchronizeKeepidentityValue)
            || (bulkOperation.ActionType == BulkOperationActionType.Insert && bulkOperation.InsertKeepIdentityValue))
        {
            var identityColumn = bulkOperation.Context.IdentityMapping.Column;

            if (identityColumn != null
                && identityColumn.IsPrimaryKey
                && !string.IsNullOrEmpty(primaryKeyJoin)
                && bulkOperation.Context.PrimaryKeyColumns.Count == 1)
            {
                context.UseKeyJoinOutput = true;
                return;
            }

            context.UseKeyJoinOutput = false;
            return;
        }

        // Default is the identity range; it switches to the key join only when the identity column
        // is a primary key, a join and a primary key lambda are present, and the join text does
        // not contain the identity column's name, compared without case.
        context.UseKeyJoinOutput = false;

        var keyColumn = bulkOperation.Context.IdentityMapping.Column;
        if (keyColumn != null
            && keyColumn.IsPrimaryKey
            && !string.IsNullOrEmpty(primaryKeyJoin)
            && bulkOperation.ColumnPrimaryKeyLambda != null
            && primaryKeyJoin.IndexOf(keyColumn.Name, StringComparison.OrdinalIgnoreCase) == -1)
        {
            context.UseKeyJoinOutput = true;
        }
    }

    /// <summary>
    /// Appends a delete script; when the operation must validate affected rows or has delete
    /// output, the variant that selects the rows before deleting them is used.
    /// </summary>
    public void AppendDeleteCommand(BulkContext context, DbCommand command)
    {
        BulkOperation bulkOperation = context.Operation;
        bool hasOutput = bulkOperation.RequiresRowsAffectedValidation || bulkOperation.Context.HasDeleteOutput;

        string scriptTemplate = hasOutput ? DeleteWithOutputSql : DeleteMatchedSql;

        string sqlWhereMatched = BuildMatchCondition(context);
        // The match condition begins with " AND", so "WHERE 1 = 1 " gives it a valid base; with no
        // condition, no WHERE is added at all.
        sqlWhereMatched = string.IsNullOrEmpty(sqlWhereMatched) ? "" : "WHERE 1 = 1 " + sqlWhereMatched;
        scriptTemplate = scriptTemplate.Replace("@(Model.DestinationTableName)", bulkOperation.Context.DestinationTableName)
            .Replace("@(Model.PrimaryKeyStagingJoin)", BuildPrimaryKeyJoin(context))
            .Replace("@(Model.RowNumberCondition)", bulkOperation.AllowDuplicateKeysValue ? "AND ZZZ_Row_Number = 1 " : "")
            .Replace("@(Model.WhereMatched)", sqlWhereMatched);

        // The staging select is inserted only after the other placeholders, and it also creates
        // the command parameters that the bind step fills later.
        scriptTemplate = ApplyStagingTable(context, command, scriptTemplate);

        if (hasOutput)
        {
            scriptTemplate = scriptTemplate.Replace("@(Model.OutputDeleted)", BuildOutputDeletedNames(context));
        }

        command.CommandText += scriptTemplate;
    }

    /// <summary>
    /// Appends an insert script and chooses among column insert, default-values insert, key-join
    /// output, identity-range output and the locked identity-range output.
    /// </summary>
    public void AppendInsertCommand(BulkContext context, DbCommand command)
    {
        string primaryKeyJoin = "";
        BulkOperation bulkOperation = context.Operation;
        bool hasOutput = bulkOperation.RequiresRowsAffectedValidation || bulkOperation.Context.OutputColumns.Count > 0;
        string scriptTemplate = null;

        // The key join is built before ResolveIdentityOutput runs, because that decision depends
        // on the join text being present.
        primaryKeyJoin = BuildPrimaryKeyJoin(context);
        ResolveIdentityOutput(context, primaryKeyJoin);

        // A caller transaction, an ambient TransactionScope or an internal transaction counts as a
        // transaction; without one, output through the identity range uses the LOCK TABLES
        // templates.
        bool useTransaction = bulkOperation.Transaction != null || Transaction.Current != null || bulkOperation.UseInternalTransaction2;

        string insertStagingNames = BuildInsertStagingNames(context);
        var identityColumn = bulkOperation.Context.IdentityMapping.Column;

        if (insertStagingNames.Length != 0)
        {
            // Key-join output is used when output is needed and either there is no identity column
            // or the key join was chosen; without a key join the new rows cannot be found, so it
            // throws.
            if (hasOutput && !(identityColumn != null && context.UseKeyJoinOutput != true))
            {
                if (string.IsNullOrEmpty(primaryKeyJoin))
                {
                    throw new Exception("Oops! The current statement needs to the output value, but no identity or key has been specified.");
                }

                scriptTemplate = InsertWithOutputSql;
            }
            else
            {
                // UseTableLock records on the context that the locked template was chosen, which
                // happens only when output is needed and no transaction is present.
                scriptTemplate = hasOutput ? (useTransaction ? InsertWithIdentitySql : InsertWithLockSql) : InsertSql;
                context.UseTableLock = hasOutput && !useTransaction;
            }
        }
        else
        {
            // With no insertable columns the VALUES () form is used, and the same lock rule
            // applies.
            scriptTemplate = hasOutput ? (useTransaction ? InsertValuesWithIdentitySql : InsertValuesWithLockSql) : InsertValuesSql;
            context.UseTableLock = hasOutput && !useTransaction;
        }

        // WhereNotExists is replaced first, because the clause it inserts contains its own
        // @(Model.DestinationTableName) placeholder, which the next Replace then fills.
        scriptTemplate = scriptTemplate
            .Replace("@(Model.WhereNotExists)", BuildNotExistsClause(context))
            .Replace("@(Model.DestinationTableName)", bulkOperation.Context.DestinationTableName)
            .Replace("@(Model.InsertColumnNames)", BuildInsertColumnNames(context))
            .Replace("@(Model.InsertStagingNames)", insertStagingNames);

        scriptTemplate = ApplyStagingTable(context, command, scriptTemplate);

        if (insertStagingNames.Length == 0)
        {
            var listOfValuesStringBuilder = new StringBuilder();
            // One "()" per row in the batch; for example, StartIndex 5 and EndIndex 7 give 3 rows
            // and "(), (), ()".
            var range = context.EndIndex - context.StartIndex + 1;
            for (int i = 0; i < range; i++)
            {
                if (i > 0)
                {
                    listOfValuesStringBuilder.Append(", ");
                }
                listOfValuesStringBuilder.Append("()");
            }
            scriptTemplate = scriptTemplate.Replace("@(Model.EmptyValueList)", listOfValuesStringBuilder.ToString());
        }

        if (hasOutput)
        {
            // The output placeholders are filled to match the template chosen above: the identity
            // column name for the identity-range templates, the key join for the key-join
            // template.
            if (identityColumn != null && context.UseKeyJoinOutput != true)
            {
                scriptTemplate = scriptTemplate.Replace("@(Model.OutputInserted)", BuildOutputInsertedNames(context))
                    .Replace("@(Model.IdentityColumnName)", identityColumn.EscapedName);
            }
            else if (!string.IsNullOrEmpty(primaryKeyJoin))
            {
                scriptTemplate = scriptTemplate.Replace("@(Model.OutputInserted)", BuildOutputInsertedNames(context))
                    .Replace("@(Model.PrimaryKeyStagingJoin)", primaryKeyJoin);
            }
            else
            {
                throw new Exception("Oops! The current statement needs to the output value, but no identity or key has been specified.");
            }
        }

        command.CommandText += scriptTemplate;
    }

    /// <summary>
    /// Appends a merge script made of an optional update followed by an optional not-exists insert,
    /// plus output selects chosen by identity handling, transaction presence and the requested
    /// output.
    /// </summary>
    public void AppendUpdateInsertCommand(BulkContext context, DbCommand command)
    {
        string scriptTemplate = "";
        BulkOperation bulkOperation = context.Operation;

        bool addAllOutput = false;
        bool addInsertedOutput = false;
        bool addBothOutput = false;
        bool noUpdate = false;

        // Rows-affected validation is what triggers the templates that also select the before
        // values (OutputDeleted).
        bool hasOutputDeleted = bulkOperation.RequiresRowsAffectedValidation;
        bool hasOutput = bulkOperation.Context.OutputColumns.Count > 0;

        string primaryKeyJoin = BuildPrimaryKeyJoin(context);
        ResolveIdentityOutput(context, primaryKeyJoin);

        string insertStagingNames = BuildInsertStagingNames(context);
        bool noInsert = insertStagingNames.Length == 0;

        bool useTransaction = bulkOperation.Transaction != null || Transaction.Current != null || context.Operation.UseInternalTransaction2;

        var identityColumn = bulkOperation.Context.IdentityMapping.Column;

        // With an identity column and no key-join output, inserted rows are found through the
        // identity range, which outside a transaction needs the lock templates.
        if (identityColumn != null && context.UseKeyJoinOutput != true)
        {
            scriptTemplate = hasOutputDeleted
                ? (useTransaction ? MergeCombinedSql : MergeLockSql)
                : hasOutput
                    ? (useTransaction ? UnionTemplate : UpdateLockTemplate)
                    : UpdateInsertTemplate;

            context.UseTableLock = (hasOutputDeleted || hasOutput) && !useTransaction;
            // addAllOutput is only set on this branch, where the identity column is known to be
            // non-null, so the later read of its EscapedName is safe to do.
            addAllOutput = hasOutput | hasOutputDeleted;
        }
        else
        {
            // Without an identity range the output comes from the key join; when rows are also
            // inserted and before values are needed, MergeCheckSql is used because updated and
            // inserted rows cannot be told apart there.
            if (noInsert)
            {
                scriptTemplate = hasOutputDeleted ? MergeOrderedSql : hasOutput ? UpdateOrderedTemplate : UpdateInsertTemplate;
            }
            else
            {
                scriptTemplate = hasOutputDeleted ? MergeCheckSql : hasOutput ? UpdateOrderedTemplate : UpdateInsertTemplate;
            }

            if (!hasOutputDeleted && hasOutput)
            {
                addInsertedOutput = true;
            }
            else if (hasOutputDeleted)
            {
                addBothOutput = true;
            }
        }

        // The SET list is built only when UpdateColumns is not empty; an empty list, after
        // filtering, drops the update fragment and marks noUpdate.
        string sqlUpdateSetStagingNames = "";
        if (bulkOperation.Context.UpdateColumns.Count > 0)
        {
            sqlUpdateSetStagingNames = BuildUpdateSetNames(context);
        }

        if (sqlUpdateSetStagingNames.Length != 0)
        {
            scriptTemplate = scriptTemplate.Replace("@(Model.Update)", UpdateOnlySql);
        }
        else
        {
            scriptTemplate = scriptTemplate.Replace("@(Model.Update)", "");
            noUpdate = true;
        }

        // InsertOrderBy appears only in the lock templates and Insert in the others; both are
        // replaced so that neither placeholder is left in the script.
        if (noInsert)
        {
            scriptTemplate = scriptTemplate.Replace("@(Model.Insert)", "").Replace("@(Model.InsertOrderBy)", "");
        }
        else
        {
            scriptTemplate = scriptTemplate.Replace("@(Model.Insert)", InsertNotExistsSql).Replace("@(Model.InsertOrderBy)", InsertNotExistsOrderedSql);
        }

        // A merge with nothing to set and nothing to insert would produce no data statement, so it
        // is rejected.
        if (noInsert && noUpdate)
        {
            throw new Exception("A BulkMerge requires either columns to UPDATE or column to INSERT.");
        }

        // The update and insert fragments were inserted first, so this one chain also fills the
        // placeholders that those fragments brought in.
        scriptTemplate = scriptTemplate.Replace("@(Model.DestinationTableName)", bulkOperation.Context.DestinationTableName)
            .Replace("@(Model.PrimaryKeyStagingJoin)", primaryKeyJoin)
            .Replace("@(Model.UpdateSetStagingNames)", sqlUpdateSetStagingNames)
            .Replace("@(Model.InsertColumnNames)", BuildInsertColumnNames(context))
            .Replace("@(Model.InsertStagingNames)", insertStagingNames)
            .Replace("@(Model.RowNumberCondition)", bulkOperation.AllowDuplicateKeysValue ? "AND ZZZ_Row_Number = 1 " : "")
            .Replace("@(Model.ResolveSqlMergeMatchedAndColumn)", BuildMatchCondition(context));

        scriptTemplate = ApplyStagingTable(context, command, scriptTemplate);

        // The output placeholders are filled after the staging table, and only for the output mode
        // chosen above; the other templates contain no output placeholders.
        if (addAllOutput)
        {
            scriptTemplate = scriptTemplate.Replace("@(Model.OutputDeleted)", BuildOutputDeletedNames(context))
                .Replace("@(Model.OutputInserted)", BuildOutputInsertedNames(context))
                .Replace("@(Model.IdentityColumnName)", bulkOperation.Context.IdentityMapping.Column.EscapedName);
        }
        else if (addInsertedOutput)
        {
            scriptTemplate = scriptTemplate.Replace("@(Model.OutputInserted)", BuildOutputInsertedNames(context));
        }
        else if (addBothOutput)
        {
            scriptTemplate = scriptTemplate.Replace("@(Model.OutputDeleted)", BuildOutputDeletedNames(context))
                .Replace("@(Model.OutputInserted)", BuildOutputInsertedNames(context));
        }

        command.CommandText += scriptTemplate;
    }

    /// <summary>
    /// Thin wrapper that runs BuildStagingSelect; every Append*Command method reaches the staging
    /// text and its parameters through this call.
    /// </summary>
    public string ApplyStagingTable(BulkContext context, DbCommand command, string scriptTemplate)
    {
        scriptTemplate = BuildStagingSelect(context, command, scriptTemplate);
        return scriptTemplate;
    }

    /// <summary>
    /// Builds the staging table as one SELECT per row joined by UNION ALL and adds one parameter
    /// per row and column to the command; deletes use only the staging key columns.
    /// </summary>
    public string BuildStagingSelect(BulkContext context, DbCommand command, string scriptTemplate)
    {
        var bulkOperation = context.Operation;
        var columnMappings = context.Operation.ActionType == BulkOperationActionType.Delete ? bulkOperation.Context.StagingKeyColumns : bulkOperation.Context.StagingColumns;

        var unionAllValues = new List<string>();

        for (int i = context.StartIndex; i <= context.EndIndex; i++)
        {
            var unionValues = new List<string>();

            for (var j = 0; j < columnMappings.Count; j++)
            {
                ColumnMappingState columnMapping = columnMappings[j];
                // The parameter name is "@" + prefix + row part + "_" + column position + suffix;
                // with prefix "p", StartIndex 10, row 12 and column 3, the row part is 2 ("@p2_3")
                // unless CommandParameterAddRowIndexValue is set, in which case it is 12
                // ("@p12_3").
                string parameterName = "@" + context.Operation.CommandParameterPrefixValue + (!context.Operation.CommandParameterAddRowIndexValue ? (i - context.StartIndex) + "_" : i.ToString() + "_") + j + context.Operation.CommandParameterSuffix;

                // When the schema DbType compares equal to 0 and a precision is set, the parameter
                // is cast to DECIMAL(precision, scale); for example, precision 10 and scale 2 give
                // CAST(@p0_1 AS DECIMAL(10, 2)).
                if (object.Equals(columnMapping.SchemaColumn.DbType, 0) && columnMapping.SchemaColumn.Precision != 0)
                {
                    unionValues.Add(string.Format("CAST({0} AS DECIMAL({1}, {2}))", parameterName, columnMapping.SchemaColumn.Precision, columnMapping.SchemaColumn.Scale) + " AS " + columnMapping.TableName);
                }
                else
                {
                    unionValues.Add(parameterName + " AS " + columnMapping.TableName);
                }

                // Parameters are created here without values; the bind step looks them up by the
                // same name, so both places must build names the same way.
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = parameterName;

                ParameterValueSetter(parameter, columnMapping.SchemaColumn.DbType);
                parameter.Size = columnMapping.SchemaColumn.Size;

                command.Parameters.Add(parameter);
            }

            var unionSelects = "SELECT " + string.Join(", ", unionValues);

            unionAllValues.Add(unionSelects);
        }

        // For example, two rows with columns A and B give "SELECT @p0_0 AS A, @p0_1 AS B" then a
        // new line, "UNION ALL SELECT @p1_0 AS A, @p1_1 AS B".
        var sqlStagingTable = string.Join(Environment.NewLine + "UNION ALL ", unionAllValues);

        scriptTemplate = scriptTemplate.Replace("@(Model.StagingTable)", sqlStagingTable);
        return scriptTemplate;
    }

    /// <summary>
    /// Entry point for unsupported actions; any call throws.
    /// </summary>
    public void AppendUnsupportedCommand(BulkContext context, DbCommand command)
    {
        throw new Exception("Unsupported");
    }

    /// <summary>
    /// Appends an update script that returns nothing, only the after values, or both before and
    /// after values, depending on validation and output columns.
    /// </summary>
    public void AppendUpdateCommand(BulkContext context, DbCommand command)
    {
        BulkOperation bulkOperation = context.Operation;

        var hasOutput = bulkOperation.Context.OutputColumns.Count > 0;
        var hasOutputDeleted = bulkOperation.RequiresRowsAffectedValidation;

        var scriptTemplate = hasOutputDeleted ? UpdateWithOutputBothSql : hasOutput ? UpdateWithOutputSql : UpdateSql;

        scriptTemplate = scriptTemplate.Replace("@(Model.DestinationTableName)", bulkOperation.Context.DestinationTableName)
            .Replace("@(Model.PrimaryKeyStagingJoin)", BuildPrimaryKeyJoin(context))
            .Replace("@(Model.UpdateSetStagingNames)", BuildUpdateSetNames(context))
            .Replace("@(Model.ResolveSqlMergeMatchedAndColumn)", BuildMatchCondition(context))
            .Replace("@(Model.RowNumberCondition)", bulkOperation.AllowDuplicateKeysValue ? "AND ZZZ_Row_Number = 1 " : "");

        scriptTemplate = ApplyStagingTable(context, command, scriptTemplate);

        // Only the output templates contain the output placeholders, so they are filled only when
        // one of those templates was chosen.
        if (hasOutputDeleted | hasOutput)
        {
            scriptTemplate = scriptTemplate.Replace("@(Model.OutputDeleted)", BuildOutputDeletedNames(context))
                .Replace("@(Model.OutputInserted)", BuildOutputInsertedNames(context));
        }

        command.CommandText += scriptTemplate;
    }

    /// <summary>
    /// Delete, merge, update and insert binding all go through the same row binder.
    /// </summary>
    public void BindDeleteValues(BulkContext context, DbCommand command)
    {
        BindAllValues(context, command);
    }

    public void BindMergeValues(BulkContext context, DbCommand command)
    {
        BindAllValues(context, command);
    }

    public void BindUpdateValues(BulkContext context, DbCommand command)
    {
        BindAllValues(context, command);
    }

    public void BindAllValues(BulkContext context, DbCommand command)
    {
        BindRowValues(context, command);
    }

    /// <summary>
    /// Sets the value of each staging parameter created by BuildStagingSelect, reading the source
    /// one MoveNext per row from StartIndex to EndIndex; the source must be positioned just before
    /// StartIndex.
    /// </summary>
    public void BindRowValues(BulkContext context, DbCommand command)
    {
        BulkOperation bulkOperation = context.Operation;
        // The column list must match the one BuildStagingSelect used, so that the column positions
        // in the parameter names agree.
        var columnMappings = context.Operation.ActionType == BulkOperationActionType.Delete ? bulkOperation.Context.StagingKeyColumns : bulkOperation.Context.StagingColumns;

        bool hasSubset = context.Operation.Context.SubsetColumns.Count > 0;
        DataTable subsetTable = null;

        if (hasSubset)
        {
            subsetTable = (DataTable)context.SubsetTable;
        }

        // Synchronize also records each row's primary key values in SynchronizeTable, and its
        // subset values in SubsetTable when subset columns exist.
        if (bulkOperation.ActionType == BulkOperationActionType.Synchronize)
        {
            var synchronizeTable = (DataTable)context.SynchronizeTable;

            for (int index = context.StartIndex; index <= context.EndIndex; index++)
            {
                DataRow row = synchronizeTable.NewRow();
                synchronizeTable.Rows.Add(row);

                context.Source.MoveNext();

                for (var j = 0; j < columnMappings.Count; j++)
                {
                    ColumnMappingState columnMapping = columnMappings[j];

                    string parameterName = "@" + context.Operation.CommandParameterPrefixValue + (!context.Operation.CommandParameterAddRowIndexValue ? (index - context.StartIndex) + "_" : index.ToString() + "_") + j + context.Operation.CommandParameterSuffix;

                    var value = context.Source.GetValue(columnMapping.Metadata);

                    // A null source value is sent as DBNull.Value, since a parameter with a null
                    // Value is not sent as SQL NULL.
                    command.Parameters[parameterName].Value = value ?? DBNull.Value;

                    // Only primary key columns are copied into the synchronize row, under the
                    // column name held in DataType.
                    if (bulkOperation.Context.PrimaryKeyColumns.Contains(columnMapping))
                    {
                        row[columnMapping.DataType] = value;
                    }
                }

                if (hasSubset)
                {
                    DataRow subsetRow = subsetTable.NewRow();
                    subsetTable.Rows.Add(subsetRow);

                    foreach (ColumnMappingState subsetColumn in context.Operation.Context.SubsetColumns)
                    {
                        var subsetValue = context.Source.GetValue(subsetColumn.Metadata);
                        // Subset columns are stored under SubsetPrefix followed by the mapping's
                        // DefaultValue.
                        subsetRow[SubsetBulkOperationBase.SubsetPrefix + subsetColumn.DefaultValue] = subsetValue;
                    }
                }
            }

            return;
        }

        // The path for every action other than Synchronize only sets the parameter values.
        for (int index = context.StartIndex; index <= context.EndIndex; index++)
        {
            context.Source.MoveNext();

            for (var j = 0; j < columnMappings.Count; j++)
            {
                ColumnMappingState columnMapping = columnMappings[j];

                string parameterName = "@" + context.Operation.CommandParameterPrefixValue + (!context.Operation.CommandParameterAddRowIndexValue ? (index - context.StartIndex) + "_" : index.ToString() + "_") + j + context.Operation.CommandParameterSuffix;

                var value = context.Source.GetValue(columnMapping.Metadata);

                command.Parameters[parameterName].Value = value ?? DBNull.Value;
            }
        }
    }

    /// <summary>
    /// Sets the IndexStart and IndexEnd parameters to 0 and int.MaxValue, so a range filter on them
    /// keeps every row; both parameters must already exist on the command.
    /// </summary>
    public void BindIndexRange(BulkContext context, DbCommand command)
    {
        var startIndex = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? context.StartIndex.ToString() + "_" : "") + "IndexStart" + context.Operation.CommandParameterSuffix;
        var endIndex = "@" + context.Operation.CommandParameterPrefixValue + (context.Operation.CommandParameterAddRowIndexValue ? context.StartIndex.ToString() + "_" : "") + "IndexEnd" + context.Operation.CommandParameterSuffix;

        command.Parameters[startIndex].Value = 0;
        command.Parameters[endIndex].Value = int.MaxValue;
    }

    public void BindInsertValues(BulkContext context, DbCommand command)
    {
        BindAllValues(context, command);
    }

    /// <summary>
    /// Returns an empty string unless InsertIfNotExistsValue is set; the clause keeps a
    /// @(Model.DestinationTableName) placeholder, which the caller must replace after inserting it.
    /// </summary>
    public string BuildNotExistsClause(BulkContext context)
    {
        BulkOperation bulkOperation = context.Operation;

        if (bulkOperation.InsertIfNotExistsValue)
        {
            string whereExist = "";

            // Composite keys use BuildJoinCondition, which can count NULL as equal on nullable
            // columns; single keys, or a disabled null check, use plain equality.
            if (!bulkOperation.DisablePrimaryKeyNullCheck && bulkOperation.Context.PrimaryKeyColumns.Count > 1)
            {
                whereExist = string.Join(" AND ", bulkOperation.Context.PrimaryKeyColumns.Select(columnMapping => BuildJoinCondition(context, columnMapping)));
            }
            else
            {
                whereExist = string.Join(" AND ", bulkOperation.Context.PrimaryKeyColumns.Select(columnMapping =>
                    "DestinationTable." + columnMapping.DataType + " = StagingTable." + columnMapping.TableName));
            }

            if (!string.IsNullOrEmpty(bulkOperation.InsertPrimaryKeyAndFormula))
            {
                whereExist = whereExist + " AND ( " + bulkOperation.InsertPrimaryKeyAndFormula + " )";
            }

            return Environment.NewLine + "WHERE NOT EXISTS (SELECT 1 FROM @(Model.DestinationTableName) AS DestinationTable WHERE " + whereExist + ")";
        }

        return "";
    }

    /// <summary>
    /// Builds the destination column list for INSERT, in the same order and with the same filter as
    /// BuildInsertStagingNames, so that the two lists line up column by column.
    /// </summary>
    public string BuildInsertColumnNames(BulkContext context)
    {
        if (string.IsNullOrEmpty(InsertColumnNamesCache))
        {
            BulkOperation bulkOperation = context.Operation;
            List<ColumnMappingState> insertEntityColumns;

            // When identity values are kept, all entity columns are candidates, including the
            // identity; otherwise only the insertable columns are.
            if ((bulkOperation.ActionType == BulkOperationActionType.Merge && bulkOperation.MergeKeepIdentityValue)
                || (bulkOperation.ActionType == BulkOperationActionType.Synchronize && bulkOperation.SynchronizeKeepidentityValue)
                || (bulkOperation.ActionType == BulkOperationActionType.Insert && bulkOperation.InsertKeepIdentityValue))
            {
                insertEntityColumns = bulkOperation.Context.EntityColumns;
            }
            else
            {
                insertEntityColumns = bulkOperation.Context.InsertableColumns;
            }

            var insertColumnNames = insertEntityColumns
                .Where(columnMapping =>
                {
                    // Each action has its own exclusion rule; Synchronize also drops key columns,
                    // and actions with no rule of their own keep every candidate.
                    if (bulkOperation.ActionType == BulkOperationActionType.Insert
                        && (columnMapping.IsNotNull || (columnMapping.Mapping != null && columnMapping.Mapping.IgnoreOnInsert)))
                    {
                        return false;
                    }

                    if (bulkOperation.ActionType == BulkOperationActionType.Merge
                        && (columnMapping.IsIncluded || (columnMapping.Mapping != null && columnMapping.Mapping.IgnoreOnMergeInsert)))
                    {
                        return false;
                    }

                    if (bulkOperation.ActionType == BulkOperationActionType.Synchronize)
                    {
                        return !columnMapping.IsKey
                            && (columnMapping.Mapping == null || !columnMapping.Mapping.IgnoreOnSynchronizeInsert);
                    }

                    return true;
                })
                .Select(s => s.DataType);

            InsertColumnNamesCache = string.Join(", ", insertColumnNames);
        }

        return InsertColumnNamesCache;
    }

    /// <summary>
    /// Builds the SELECT list that feeds the INSERT; its filter must stay identical to
    /// BuildInsertColumnNames, or values would shift into the wrong columns.
    /// </summary>
    public string BuildInsertStagingNames(BulkContext context)
    {
        if (string.IsNullOrEmpty(InsertStagingNamesCache))
        {
            BulkOperation bulkOperation = context.Operation;
            List<ColumnMappingState> insertEntityColumns;

            if ((bulkOperation.ActionType == BulkOperationActionType.Merge && bulkOperation.MergeKeepIdentityValue)
                || (bulkOperation.ActionType == BulkOperationActionType.Synchronize && bulkOperation.SynchronizeKeepidentityValue)
                || (bulkOperation.ActionType == BulkOperationActionType.Insert && bulkOperation.InsertKeepIdentityValue))
            {
                insertEntityColumns = bulkOperation.Context.EntityColumns;
            }
            else
            {
                insertEntityColumns = bulkOperation.Context.InsertableColumns;
            }

            var insertStagingNames = insertEntityColumns
                .Where(columnMapping =>
                {
                    if (bulkOperation.ActionType == BulkOperationActionType.Insert
                        && (columnMapping.IsNotNull || (columnMapping.Mapping != null && columnMapping.Mapping.IgnoreOnInsert)))
                    {
                        return false;
                    }

                    if (bulkOperation.ActionType == BulkOperationActionType.Merge
                        && (columnMapping.IsIncluded || (columnMapping.Mapping != null && columnMapping.Mapping.IgnoreOnMergeInsert)))
                    {
                        return false;
                    }

                    if (bulkOperation.ActionType == BulkOperationActionType.Synchronize)
                    {
                        return !columnMapping.IsKey
                            && (columnMapping.Mapping == null || !columnMapping.Mapping.IgnoreOnSynchronizeInsert);
                    }

                    return true;
                })
                .Select(s =>
                {
                    // A resolved insert name from the mapping replaces the staging column name, so
                    // an expression can be inserted in its place.
                    if (s.Mapping != null && !string.IsNullOrEmpty(s.Mapping.InsertColumnNameResolved))
                    {
                        return s.Mapping.InsertColumnNameResolved;
                    }
                    return s.TableName;
                });

            InsertStagingNamesCache = string.Join(", ", insertStagingNames);
        }

        return InsertStagingNamesCache;
    }

    /// <summary>
    /// Lists the destination columns for the before values as "DestinationTable.&lt;DataType&gt; AS
    /// &lt;TableName&gt;"; with no columns it returns "1", so the SELECT column list stays valid.
    /// </summary>
    public string BuildOutputDeletedNames(BulkContext context)
    {
        if (string.IsNullOrEmpty(OutputDeletedNamesCache))
        {
            OutputDeletedNamesCache = string.Join(", ", context.Operation.Context.OutputDeletedColumns
                .Select(s => "DestinationTable." + s.DataType + " AS " + s.TableName));

            if (string.IsNullOrEmpty(OutputDeletedNamesCache))
            {
                OutputDeletedNamesCache = "1";
            }
        }

        return OutputDeletedNamesCache;
    }

    /// <summary>
    /// Same as the before values but for the after columns, also falling back to "1" when there are
    /// none.
    /// </summary>
    public string BuildOutputInsertedNames(BulkContext context)
    {
        if (string.IsNullOrEmpty(OutputInsertedNamesCache))
        {
            OutputInsertedNamesCache = string.Join(", ", context.Operation.Context.OutputInsertedColumns
                .Select(s => "DestinationTable." + s.DataType + " AS " + s.TableName));

            if (string.IsNullOrEmpty(OutputInsertedNamesCache))
            {
                OutputInsertedNamesCache = "1";
            }
        }

        return OutputInsertedNamesCache;
    }

    /// <summary>
    /// Returns the ON condition that links destination and staging rows for the current action,
    /// cached per action; any other action throws.
    /// </summary>
    public string BuildPrimaryKeyJoin(BulkContext context)
    {
        BulkOperation bulkOperation = context.Operation;

        if (bulkOperation.ActionType == BulkOperationActionType.Update)
        {
            if (string.IsNullOrEmpty(UpdateKeyJoinCache))
            {
                // Composite keys with the null check enabled go through BuildJoinCondition;
                // otherwise a per-column key formula, if set, replaces the staging column on the
                // right-hand side.
                if (!bulkOperation.DisablePrimaryKeyNullCheck && bulkOperation.Context.PrimaryKeyColumns.Count > 1)
                {
                    UpdateKeyJoinCache = string.Join(" AND ", bulkOperation.Context.PrimaryKeyColumns.Select(columnMapping => BuildJoinCondition(context, columnMapping)));
                }
                else
                {
                    UpdateKeyJoinCache = string.Join(" AND ", bulkOperation.Context.PrimaryKeyColumns.Select(columnMapping =>
                    {
                        if (columnMapping.Mapping != null && !string.IsNullOrEmpty(columnMapping.Mapping.UpdateKeyFormula))
                        {
                            return "DestinationTable." + columnMapping.DataType + " = " + columnMapping.Mapping.UpdateKeyFormula;
                        }
                        return "DestinationTable." + columnMapping.DataType + " = StagingTable." + columnMapping.TableName;
                    }));
                }

                // The operation-wide formula is ANDed after the key columns; for example, key Id
                // and formula "X > 0" give "DestinationTable.Id = StagingTable.Id AND ( X > 0 )".
                if (!string.IsNullOrEmpty(bulkOperation.UpdatePrimaryKeyAndFormula))
                {
                    UpdateKeyJoinCache = UpdateKeyJoinCache + " AND ( " + bulkOperation.UpdatePrimaryKeyAndFormula + " )";
                }
            }

            return UpdateKeyJoinCache;
        }

        if (bulkOperation.ActionType == BulkOperationActionType.Insert)
        {
            if (string.IsNullOrEmpty(InsertKeyJoinCache))
            {
                if (!bulkOperation.DisablePrimaryKeyNullCheck && bulkOperation.Context.PrimaryKeyColumns.Count > 1)
                {
                    InsertKeyJoinCache = string.Join(" AND ", bulkOperation.Context.PrimaryKeyColumns.Select(columnMapping => BuildJoinCondition(context, columnMapping)));
                }
                else
                {
                    InsertKeyJoinCache = string.Join(" AND ", bulkOperation.Context.PrimaryKeyColumns.Select(columnMapping =>
                        "DestinationTable." + columnMapping.DataType + " = StagingTable." + columnMapping.TableName));
                }

                if (!string.IsNullOrEmpty(bulkOperation.InsertPrimaryKeyAndFormula))
                {
                    InsertKeyJoinCache = InsertKeyJoinCache + " AND ( " + bulkOperation.InsertPrimaryKeyAndFormula + " )";
                }
            }

            return InsertKeyJoinCache;
        }

        // The delete join is rebuilt on every call; its field is assigned but never checked before
        // building.
        if (bulkOperation.ActionType == BulkOperationActionType.Delete)
        {
            if (!bulkOperation.DisablePrimaryKeyNullCheck && bulkOperation.Context.PrimaryKeyColumns.Count > 1)
            {
                DeleteKeyJoinCache = string.Join(" AND ", bulkOperation.Context.PrimaryKeyColumns.Select(columnMapping => BuildJoinCondition(context, columnMapping)));
            }
            else
            {
                DeleteKeyJoinCache = string.Join(" AND ", bulkOperation.Context.PrimaryKeyColumns.Select(columnMapping =>
                {
                    if (columnMapping.Mapping != null && !string.IsNullOrEmpty(columnMapping.Mapping.DeleteKeyFormula))
                    {
                        return "DestinationTable." + columnMapping.DataType + " = " + columnMapping.Mapping.DeleteKeyFormula;
                    }
                    return "DestinationTable." + columnMapping.DataType + " = StagingTable." + columnMapping.TableName;
                }));
            }

            if (!string.IsNullOrEmpty(bulkOperation.DeletePrimaryKeyAndFormula))
            {
                DeleteKeyJoinCache = DeleteKeyJoinCache + " AND ( " + bulkOperation.DeletePrimaryKeyAndFormula + " )";
            }

            return DeleteKeyJoinCache;
        }

        if (bulkOperation.ActionType == BulkOperationActionType.Merge)
        {
            if (string.IsNullOrEmpty(MergeKeyJoinCache))
            {
                if (!bulkOperation.DisablePrimaryKeyNullCheck && bulkOperation.Context.PrimaryKeyColumns.Count > 1)
                {
                    MergeKeyJoinCache = string.Join(" AND ", bulkOperation.Context.PrimaryKeyColumns.Select(columnMapping => BuildJoinCondition(context, columnMapping)));
                }
                else
                {
                    MergeKeyJoinCache = string.Join(" AND ", bulkOperation.Context.PrimaryKeyColumns.Select(columnMapping =>
                    {
                        if (columnMapping.Mapping != null && !string.IsNullOrEmpty(columnMapping.Mapping.MergeKeyFormula))
                        {
                            return "DestinationTable." + columnMapping.DataType + " = " + columnMapping.Mapping.MergeKeyFormula;
                        }
                        return "DestinationTable." + columnMapping.DataType + " = StagingTable." + columnMapping.TableName;
                    }));
                }

                if (!string.IsNullOrEmpty(bulkOperation.MergePrimaryKeyAndFormula))
                {
                    MergeKeyJoinCache = MergeKeyJoinCache + " AND ( " + bulkOperation.MergePrimaryKeyAndFormula + " )";
                }
            }

            return MergeKeyJoinCache;
        }

        // The synchronize join appends no operation-wide key formula.
        if (bulkOperation.ActionType == BulkOperationActionType.Synchronize)
        {
            if (string.IsNullOrEmpty(SynchronizeKeyJoinCache))
            {
                if (!bulkOperation.DisablePrimaryKeyNullCheck && bulkOperation.Context.PrimaryKeyColumns.Count > 1)
                {
                    SynchronizeKeyJoinCache = string.Join(" AND ", bulkOperation.Context.PrimaryKeyColumns.Select(columnMapping => BuildJoinCondition(context, columnMapping)));
                }
                else
                {
                    SynchronizeKeyJoinCache = string.Join(" AND ", bulkOperation.Context.PrimaryKeyColumns.Select(columnMapping =>
                    {
                        if (columnMapping.Mapping != null && !string.IsNullOrEmpty(columnMapping.Mapping.SynchronizeKeyFormula))
                        {
                            return "DestinationTable." + columnMapping.DataType + " = " + columnMapping.Mapping.SynchronizeKeyFormula;
                        }
                        return "DestinationTable." + columnMapping.DataType + " = StagingTable." + columnMapping.TableName;
                    }));
                }
            }

            return SynchronizeKeyJoinCache;
        }

        throw new Exception("Unsupport Action!!!");
    }

    /// <summary>
    /// Builds the join term for one key column: an action-specific formula wins, otherwise a
    /// nullable schema column gets a NULL-safe equality and any other column gets plain equality.
    /// </summary>
    public string BuildJoinCondition(BulkContext context, ColumnMappingState columnMapping)
    {
        string sqlResolveMergePrimaryKey;
        string formula = "";

        if (columnMapping.Mapping != null)
        {
            // Insert has no case, so its formula stays empty and the column-based comparison is
            // used.
            switch (context.Operation.ActionType)
            {
                case BulkOperationActionType.Delete:
                    formula = columnMapping.Mapping.FormulaPrimaryKeyDelete;
                    break;
                case BulkOperationActionType.Update:
                    formula = columnMapping.Mapping.FormulaPrimaryKeyUpdate;
                    break;
                case BulkOperationActionType.Merge:
                    formula = columnMapping.Mapping.FormulaPrimaryKeyMerge;
                    break;
                case BulkOperationActionType.Synchronize:
                    formula = columnMapping.Mapping.FormulaPrimaryKeySynchronize;
                    break;
            }
        }

        if (string.IsNullOrEmpty(formula))
        {
            // For a nullable key, two NULL values count as a match; a plain "=" would never match
            // them.
            if (columnMapping.SchemaColumn != null && columnMapping.SchemaColumn.IsNullable)
            {
                sqlResolveMergePrimaryKey = "(DestinationTable." + columnMapping.DataType + " = StagingTable." + columnMapping.TableName + " OR (DestinationTable." + columnMapping.DataType + " IS NULL AND StagingTable." + columnMapping.TableName + " IS NULL))";
            }
            else
            {
                sqlResolveMergePrimaryKey = "DestinationTable." + columnMapping.DataType + " = StagingTable." + columnMapping.TableName;
            }
        }
        else
        {
            sqlResolveMergePrimaryKey = "DestinationTable." + columnMapping.DataType + " = " + formula;
        }

        return sqlResolveMergePrimaryKey;
    }

    /// <summary>
    /// Builds the SET list for updates after filtering out the columns the action excludes; the
    /// first non-empty list is cached.
    /// </summary>
    public string BuildUpdateSetNames(BulkContext context)
    {
        if (string.IsNullOrEmpty(UpdateSetNamesCache))
        {
            var operation = context.Operation;

            UpdateSetNamesCache = string.Join(", ", operation.Context.UpdateColumns
                .Where(columnMapping =>
                {
                    if (operation.ActionType == BulkOperationActionType.Update
                        && (columnMapping.IsReadOnly || (columnMapping.Mapping != null && columnMapping.Mapping.IgnoreOnUpdate)))
                    {
                        return false;
                    }

                    if (operation.ActionType == BulkOperationActionType.Merge
                        && (columnMapping.IsSkipped || (columnMapping.Mapping != null && columnMapping.Mapping.IgnoreOnMergeUpdate)))
                    {
                        return false;
                    }

                    if (operation.ActionType == BulkOperationActionType.Synchronize)
                    {
                        return !columnMapping.IsGenerated
                            && (columnMapping.Mapping == null || !columnMapping.Mapping.IgnoreOnSynchronizeUpdate);
                    }

                    return true;
                })
                .Select(property =>
                {
                    // Precedence for each column: an update formula, then "keep the destination
                    // when the incoming value is NULL", then "only fill a NULL destination", then
                    // plain assignment.
                    if (property.Mapping != null && !string.IsNullOrEmpty(property.Mapping.FormulaUpdate))
                    {
                        return "DestinationTable." + property.DataType + " = " + property.Mapping.FormulaUpdate;
                    }

                    // IFNULL(staging, destination) keeps the old value when the new one is NULL;
                    // for example, destination 5 and staging NULL stay 5, while staging 7 gives 7.
                    if ((property.Mapping != null && property.Mapping.FormulaType == ColumnMappingFormulaType.UpdateIfNotNull)
                        || (operation.ActionType == BulkOperationActionType.Update && operation.OnUpdateUseCoalesce)
                        || (operation.ActionType == BulkOperationActionType.Merge && operation.OnMergeUpdateUseCoalesce)
                        || (operation.ActionType == BulkOperationActionType.Synchronize && operation.OnSynchronizeUpdateUseCoalesce)
                        || (operation.ActionType == BulkOperationActionType.Update && property.IsDirty)
                        || (operation.ActionType == BulkOperationActionType.Merge && property.IsFlagged)
                        || (operation.ActionType == BulkOperationActionType.Synchronize && property.IsHidden))
                    {
                        return "DestinationTable." + property.DataType + " = IFNULL(StagingTable." + property.TableName + ", DestinationTable." + property.DataType + ")";
                    }

                    // IFNULL(destination, staging) writes only into NULL destination values; for
                    // example, destination NULL and staging 7 give 7, while destination 5 stays 5.
                    if ((operation.ActionType == BulkOperationActionType.Update && operation.OnUpdateUseCoalesceDestination)
                        || (operation.ActionType == BulkOperationActionType.Merge && operation.OnMergeUpdateUseCoalesceDestination)
                        || (operation.ActionType == BulkOperationActionType.Synchronize && operation.OnSynchronizeUpdateUseCoalesceDestination)
                        || (operation.ActionType == BulkOperationActionType.Update && property.IsLocked)
                        || (operation.ActionType == BulkOperationActionType.Merge && property.MergeUpdateUseCoalesceDestination)
                        || (operation.ActionType == BulkOperationActionType.Synchronize && property.IsVisible))
                    {
                        return "DestinationTable." + property.DataType + " = IFNULL(DestinationTable." + property.DataType + ", StagingTable." + property.TableName + ")";
                    }

                    // With no formula or coalesce rule, the staging value is copied as is,
                    // including NULL.
                    return "DestinationTable." + property.DataType + " = StagingTable." + property.TableName;
                }));
        }

        return UpdateSetNamesCache;
    }
}
