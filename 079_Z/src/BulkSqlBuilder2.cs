using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Z.BulkOperations;
using Z.BulkOperations.Internal;

/// <summary>
/// Holds the SQL templates plus the per-instance caches of generated statements and fragments; no
/// constructor sets anything, so every cache field starts null and is filled on first use.
/// </summary>
internal class BulkSqlBuilder2
{
    /// <summary>
    /// Placeholders of the form @(Model.Name), @(IsLock) and @(IsTablock) are filled by plain
    /// string.Replace, which replaces every occurrence, and a placeholder that no code path
    /// replaces stays in the text as is.
    /// </summary>
    internal const string ForceOutputDeclaration = "DECLARE @isForceOutputFromUnmodifiedRow INT;";
    /// <summary>
    /// Wrapped around insert and merge statements when identity values are kept; the table
    /// placeholder inside is filled by the same per-batch replacement as the rest of the statement.
    /// </summary>
    internal const string IdentityInsertOnScript = "SET IDENTITY_INSERT @(Model.DestinationTableName) ON;";
    internal const string IdentityInsertOffScript = "SET IDENTITY_INSERT @(Model.DestinationTableName) OFF;";
    internal const string LinqToSqlMappingTemplate = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<Database Name=\"DRALAVEL_Projects\" xmlns=\"http://schemas.microsoft.com/linqtosql/mapping/2007\">\r\n\t<Table Name=\"@(Model.DestinationTableName)\" Member=\"@(Model.EntityType)\">\r\n\t\t<Type Name=\"@(Model.EntityType)\">\r\n\t\t\t@(Model.ColumnMappings)\r\n\t\t</Type>\r\n\t</Table>\r\n</Database>";
    /// <summary>
    /// HOLDLOCK fills @(IsLock), which the MERGE targets and the join-back selects use; a non-empty
    /// TableHintSql replaces it.
    /// </summary>
    internal const string HoldLockHint = "WITH (HOLDLOCK)";
    /// <summary>
    /// TABLOCK fills @(IsTablock), which the INSERT targets and the plain UPDATE and DELETE joins
    /// use; a non-empty TableHintSql replaces it too.
    /// </summary>
    internal const string TabLockHint = "WITH (TABLOCK)";
    /// <summary>
    /// Read-only preview: selects destination rows that join to staging rows, tagging each with the
    /// given action and its DRALAVEL_Index, and changes nothing. Callers rewrite INSERTED. to
    /// DestinationTable. so the usual output column list reads the current destination values.
    /// </summary>
    internal const string OutputSelectJoinTemplate = "\r\nSELECT  @(Model.Action) AS [$action],\r\n\t\tStagingTable.DRALAVEL_Index,\r\n\t\t@(Model.Output)\r\nFROM @(Model.DestinationTableName) AS DestinationTable @(IsLock) \r\nINNER JOIN (@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\n;";
    /// <summary>
    /// Wraps the staging source in a user WHERE filter. The inner @(Model.StagingTable) survives
    /// this substitution, so GetStagingSql still fills the staging source later.
    /// </summary>
    internal const string StagingFilterTemplate = "SELECT * FROM  (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.FormulaWhereFilter)";

    #region SaveChanges/Delete/Merge/Synchronize

    /// <summary>
    /// Soft delete for Synchronize: updates destination rows that have no matching staging row,
    /// with the soft-delete formula as the SET list; the destination filter follows as an extra AND
    /// condition.
    /// </summary>
    internal const string UpdateNotMatchedTemplate = "UPDATE DestinationTable @(IsLock) \r\nSET @(Model.Formula)\r\nFROM @(Model.DestinationTableName) AS DestinationTable\r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\n@(Model.DestinationTableFilterFormula)\r\n;";
    /// <summary>
    /// Like the previous template, but a destination row qualifies only if it also matches some
    /// staging row on the subset join. For example, with subset column TenantId and staging rows
    /// only for TenantId 7, only the unmatched rows of tenant 7 are updated.
    /// </summary>
    internal const string UpdateSubsetTemplate = "UPDATE DestinationTable @(IsLock) \r\nSET @(Model.Formula)\r\nFROM @(Model.DestinationTableName) AS DestinationTable\r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\nAND EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoinSubset))\r\n@(Model.DestinationTableFilterFormula)\r\n;";
    /// <summary>
    /// MERGE form of the soft delete, used when affected rows must be returned: WHEN NOT MATCHED BY
    /// SOURCE picks destination rows absent from staging, and OUTPUT tags each one 'SOFTDELETE'
    /// with DRALAVEL_Index -1.
    /// </summary>
    internal const string MergeSoftDeleteTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\nWHEN NOT MATCHED BY SOURCE @(Model.DestinationTableFilterFormula) THEN\r\n    UPDATE\r\n    SET     @(Model.Formula)\r\nOUTPUT\r\n    'SOFTDELETE' AS [$action], \r\n    -1 AS DRALAVEL_Index,\r\n    @(Model.OutputDeleted),\r\n    @(Model.OutputInserted)\r\n@(Model.OutputTable)\r\n@(Model.QueryHint)\r\n;";
    /// <summary>
    /// Subset MERGE variant; the EXISTS test reads the staging source a second time, so the staging
    /// text appears twice after substitution.
    /// </summary>
    internal const string MergeSoftDeleteSubsetTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\nWHEN NOT MATCHED BY SOURCE \r\nAND EXISTS (SELECT 1 FROM (@(Model.StagingTable)) AS StagingTable WHERE @(Model.PrimaryKeyStagingJoinSubset)) @(Model.DestinationTableFilterFormula)\r\nTHEN\r\n    UPDATE\r\n    SET     @(Model.Formula)\r\nOUTPUT\r\n    'SOFTDELETE' AS [$action],\r\n    -1 AS DRALAVEL_Index,\r\n    @(Model.OutputDeleted),\r\n    @(Model.OutputInserted)\r\n@(Model.OutputTable)\r\n@(Model.QueryHint)\r\n;";
    /// <summary>
    /// Hard delete for Synchronize, limited by TOP to BatchSize rows per execution; the first FROM
    /// names the target alias and the second defines it.
    /// </summary>
    internal const string DeleteBatchTemplate = "DELETE TOP (@(Model.BatchSize)) FROM DestinationTable @(IsLock) \r\nFROM @(Model.DestinationTableName) AS DestinationTable\r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\n@(Model.DestinationTableFilterFormula)\r\n;";
    /// <summary>
    /// Output variant of the batched delete: each removed row is emitted with action 'DELETE',
    /// index -1 and its deleted values, into a table when @(Model.OutputTable) becomes an INTO
    /// clause.
    /// </summary>
    internal const string DeleteBatchOutputTemplate = "DELETE TOP (@(Model.BatchSize)) FROM DestinationTable @(IsLock)\r\nOUTPUT\r\n    'DELETE' AS [$action],\r\n    -1 AS DRALAVEL_Index,\r\n    @(Model.OutputDeleted)\r\n@(Model.OutputTable)\r\nFROM @(Model.DestinationTableName) AS DestinationTable\r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\n@(Model.DestinationTableFilterFormula)\r\n;";
    /// <summary>
    /// Subset form of the batched delete: unmatched rows are removed only where the subset join
    /// finds a staging row.
    /// </summary>
    internal const string DeleteBatchSubsetTemplate = "DELETE TOP (@(Model.BatchSize)) FROM DestinationTable @(IsLock) \r\nFROM @(Model.DestinationTableName) AS DestinationTable\r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\nAND EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nWHERE @(Model.PrimaryKeyStagingJoinSubset))\r\n@(Model.DestinationTableFilterFormula)\r\n;";
    internal const string DeleteBatchOutputSubsetTemplate = "DELETE TOP (@(Model.BatchSize)) FROM DestinationTable @(IsLock) \r\nOUTPUT\r\n    'DELETE' AS [$action],\r\n    -1 AS DRALAVEL_Index,\r\n    @(Model.OutputDeleted)\r\n@(Model.OutputTable)\r\nFROM @(Model.DestinationTableName) AS DestinationTable\r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\nAND EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoinSubset))\r\n@(Model.DestinationTableFilterFormula)\r\n;";
    /// <summary>
    /// Select-only counterpart of the synchronize delete: it lists the destination rows a delete
    /// would remove, with the same 'DELETE' and -1 markers, without removing them.
    /// </summary>
    internal const string SelectDeletedRowsTemplate = "SELECT\r\n    'DELETE' AS [$action],\r\n    -1 AS DRALAVEL_Index,\r\n    @(Model.OutputDeleted)\r\nFROM @(Model.DestinationTableName) AS DestinationTable @(IsLock)\r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\n@(Model.DestinationTableFilterFormula)\r\n;";
    internal const string SelectDeletedRowsSubsetTemplate = "SELECT\r\n    'DELETE' AS [$action],\r\n    -1 AS DRALAVEL_Index,\r\n    @(Model.OutputDeleted)\r\nFROM @(Model.DestinationTableName) AS DestinationTable @(IsLock) \r\nWHERE NOT EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoin))\r\nAND EXISTS (SELECT 1 FROM (\r\n@(Model.StagingTable)\r\n) AS StagingTable \r\nWHERE @(Model.PrimaryKeyStagingJoinSubset))\r\n@(Model.DestinationTableFilterFormula)\r\n;";
    /// <summary>
    /// Plain DELETE with an inner join, chosen when no output is needed and the schema does not
    /// prefer MERGE; the row-number and concurrency conditions narrow the join.
    /// </summary>
    internal const string DeleteJoinTemplate = "DELETE DestinationTable\r\nFROM @(Model.DestinationTableName) AS DestinationTable @(IsTablock)\r\nINNER JOIN (@(Model.StagingTable)) AS StagingTable ON @(Model.PrimaryKeyStagingJoin) @(Model.RowNumberCondition) @(Model.ConcurrencyCondition)\r\n@(Model.QueryHint)\r\n;";

    #endregion

    #region SaveChanges/Delete

    /// <summary>
    /// MERGE delete of matched rows; the row-number condition keeps one staging row per key, and
    /// the concurrency condition skips rows whose checked columns no longer match.
    /// </summary>
    internal const string MergeDeleteMatchedTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\nWHEN MATCHED @(Model.RowNumberCondition) @(Model.ConcurrencyCondition) THEN\r\n    DELETE\r\n@(Model.QueryHint)\r\n;";
    /// <summary>
    /// Output variant: $action and StagingTable.DRALAVEL_Index let each deleted row be traced back
    /// to the staged row that caused it.
    /// </summary>
    internal const string MergeDeleteMatchedOutputTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\nWHEN MATCHED @(Model.RowNumberCondition) @(Model.ConcurrencyCondition) THEN\r\n    DELETE\r\nOUTPUT\r\n    $action,\r\n    StagingTable.DRALAVEL_Index,\r\n    @(Model.OutputDeleted)\r\n@(Model.OutputTable)\r\n@(Model.QueryHint)\r\n;";

    #endregion

    #region SaveChanges/Insert

    /// <summary>
    /// INSERT ... SELECT of every staged row, with no filter.
    /// </summary>
    internal const string InsertSelectTemplate = "INSERT INTO @(Model.DestinationTableName) @(IsTablock)\r\n( @(Model.InsertColumnNames) )\r\nSELECT @(Model.InsertStagingNames)  \r\nFROM (@(Model.StagingTable)) AS StagingTable   \r\n;";
    /// <summary>
    /// WHERE 1 = 1 lets the not-matched clause, which starts with AND, be appended with no special
    /// case; when the clause is empty the filter stays valid and always true.
    /// </summary>
    internal const string InsertSelectWhereTemplate = "INSERT INTO @(Model.DestinationTableName) @(IsTablock)\r\n( @(Model.InsertColumnNames) )\r\nSELECT @(Model.InsertStagingNames)  \r\nFROM (@(Model.StagingTable)) AS StagingTable  \r\nWHERE 1 = 1@(Model.NotMatchedAnd)  \r\n;";
    /// <summary>
    /// Insert-if-not-exists: a staged row is inserted only when no destination row matches it on
    /// the key join.
    /// </summary>
    internal const string InsertNotExistsTemplate = "INSERT INTO @(Model.DestinationTableName) @(IsTablock)\r\n( @(Model.InsertColumnNames) )\r\nSELECT @(Model.InsertStagingNames)  \r\nFROM (@(Model.StagingTable)) AS StagingTable \r\nWHERE NOT EXISTS\r\n( SELECT 1\r\nFROM @(Model.DestinationTableName) AS DestinationTable @(IsTablock)\r\nWHERE @(Model.PrimaryKeyStagingJoin) )@(Model.NotMatchedAnd)\r\n;";

    #endregion

    #region BulkMerge

    /// <summary>
    /// MERGE with a WHEN NOT MATCHED branch only; when the join is 1 = 2 no staged row matches, so
    /// every row that passes @(Model.NotMatchedAnd) is inserted.
    /// </summary>
    internal const string MergeInsertNotMatchedTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\nWHEN NOT MATCHED@(Model.NotMatchedAnd) THEN\r\n    INSERT ( @(Model.InsertColumnNames) )\r\n    VALUES ( @(Model.InsertStagingNames) )\r\n@(Model.QueryHint)\r\n;";
    /// <summary>
    /// Output variant; $action and DRALAVEL_Index come first, matching the first two columns of the
    /// output table definition.
    /// </summary>
    internal const string MergeInsertOutputTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\nWHEN NOT MATCHED@(Model.NotMatchedAnd) THEN\r\n    INSERT ( @(Model.InsertColumnNames) )\r\n    VALUES ( @(Model.InsertStagingNames) )\r\nOUTPUT\r\n    $action,\r\n    StagingTable.DRALAVEL_Index,\r\n    @(Model.OutputInserted)\r\n@(Model.OutputTable)\r\n@(Model.QueryHint)\r\n;";
    /// <summary>
    /// WHEN MATCHED only assigns a local variable and changes no column, yet MERGE still reports
    /// each matched row in OUTPUT with action UPDATE and its current values, so existing rows come
    /// back together with the inserted ones.
    /// </summary>
    internal const string MergeForceOutputTemplate = "DECLARE @isForceOutputFromUnmodifiedRow INT;\r\nMERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\nWHEN MATCHED THEN\r\nUPDATE SET @isForceOutputFromUnmodifiedRow = NULL\r\nWHEN NOT MATCHED@(Model.NotMatchedAnd) THEN\r\n    INSERT ( @(Model.InsertColumnNames) )\r\n    VALUES ( @(Model.InsertStagingNames) )\r\nOUTPUT\r\n    $action,\r\n    StagingTable.DRALAVEL_Index,\r\n    @(Model.OutputInserted)\r\n@(Model.OutputTable)\r\n@(Model.QueryHint)\r\n;";
    /// <summary>
    /// For tables with no insertable column: ON 1 = 2 never matches, so each staged row inserts one
    /// row of defaults.
    /// </summary>
    internal const string MergeInsertDefaultValuesTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON 1 = 2\r\nWHEN NOT MATCHED THEN\r\n    INSERT DEFAULT VALUES\r\n;";
    /// <summary>
    /// Output variant of the defaults-only insert; it takes no query hint.
    /// </summary>
    internal const string MergeInsertDefaultValuesOutputTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON 1 = 2\r\nWHEN NOT MATCHED THEN\r\n    INSERT DEFAULT VALUES\r\nOUTPUT\r\n    $action,\r\n    StagingTable.DRALAVEL_Index,\r\n    @(Model.OutputInserted)\r\n@(Model.OutputTable)\r\n;";

    #endregion

    #region SaveChanges/Update

    /// <summary>
    /// UPDATE with an inner join, chosen when no output is needed and MERGE is not preferred.
    /// </summary>
    internal const string UpdateJoinTemplate = "UPDATE DestinationTable\r\nSET     @(Model.UpdateSetStagingNames)\r\nFROM @(Model.DestinationTableName) AS DestinationTable @(IsTablock)\r\nINNER JOIN (@(Model.StagingTable)) AS StagingTable ON @(Model.PrimaryKeyStagingJoin) @(Model.RowNumberCondition) @(Model.ConcurrencyCondition) \r\n@(Model.QueryHint)\r\n;";
    /// <summary>
    /// MERGE update of matched rows without output, chosen when the schema prefers MERGE.
    /// </summary>
    internal const string MergeUpdateMatchedTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\nWHEN MATCHED @(Model.RowNumberCondition) @(Model.ConcurrencyCondition) THEN\r\n    UPDATE\r\n    SET     @(Model.UpdateSetStagingNames)\r\n@(Model.QueryHint)\r\n;";
    /// <summary>
    /// Output variant returning both DELETED and INSERTED values, so each row has its values from
    /// before and after the update.
    /// </summary>
    internal const string MergeUpdateOutputTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\nWHEN MATCHED @(Model.RowNumberCondition) @(Model.ConcurrencyCondition) THEN\r\n    UPDATE\r\n    SET     @(Model.UpdateSetStagingNames)\r\nOUTPUT\r\n    $action,\r\n    StagingTable.DRALAVEL_Index,\r\n    @(Model.OutputDeleted),\r\n    @(Model.OutputInserted)\r\n@(Model.OutputTable)\r\n@(Model.QueryHint)\r\n;";

    #endregion

    #region Upsert

    internal const string MergeWhenTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\n@Model.WhenMatched\r\n@Model.WhenNotMatched\r\n@(Model.QueryHint)\r\n;";
    /// <summary>
    /// Update branch; its own placeholders are filled only after the fragment has been inserted
    /// into the shell.
    /// </summary>
    internal const string WhenMatchedUpdateFragment = "WHEN MATCHED @(Model.RowNumberCondition) @(Model.ConcurrencyCondition) THEN\r\nUPDATE\r\nSET     @(Model.UpdateSetStagingNames)";
    /// <summary>
    /// Insert branch; @(Model.NotMatchedAnd) follows NOT MATCHED directly, so its text must begin
    /// with a space and AND, or be empty.
    /// </summary>
    internal const string WhenNotMatchedInsertFragment = "WHEN NOT MATCHED@(Model.NotMatchedAnd) THEN\r\nINSERT ( @(Model.InsertColumnNames) )\r\nVALUES ( @(Model.InsertStagingNames) )";
    internal const string MergeWhenOutputTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\n@Model.WhenMatched\r\n@Model.WhenNotMatched\r\nOUTPUT\r\n    $action,\r\n    StagingTable.DRALAVEL_Index,\r\n    @(Model.OutputDeleted),\r\n    @(Model.OutputInserted)\r\n@(Model.OutputTable)\r\n@(Model.QueryHint)\r\n;";
    /// <summary>
    /// Insert-only upsert without output; used when HasAnyRowToApply reports no update work.
    /// </summary>
    internal const string MergeWhenNotMatchedTemplate = "MERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\n@Model.WhenNotMatched\r\n@(Model.QueryHint)\r\n;";
    /// <summary>
    /// Insert-only upsert with output; the leading blank line does not change the SQL.
    /// </summary>
    internal const string MergeWhenNotMatchedOutputTemplate = " \r\nMERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\n@Model.WhenNotMatched\r\nOUTPUT\r\n    $action,\r\n    StagingTable.DRALAVEL_Index,\r\n    @(Model.OutputDeleted),\r\n    @(Model.OutputInserted)\r\n@(Model.OutputTable)\r\n@(Model.QueryHint)\r\n;";
    /// <summary>
    /// Used when output is forced and no row needs an update: matched rows pass through a variable
    /// assignment that changes nothing, so they still appear in OUTPUT.
    /// </summary>
    internal const string MergeForceOutputUpdateTemplate = "DECLARE @isForceOutputFromUnmodifiedRow INT; \r\n\r\nMERGE INTO @(Model.DestinationTableName) @(IsLock) AS DestinationTable\r\nUSING\r\n(\r\n@(Model.StagingTable)\r\n) AS StagingTable\r\nON @(Model.PrimaryKeyStagingJoin)\r\nWHEN MATCHED @(Model.RowNumberCondition) @(Model.ConcurrencyCondition) THEN\r\nUPDATE SET @isForceOutputFromUnmodifiedRow = 1\r\n@Model.WhenNotMatched\r\nOUTPUT\r\n    $action,\r\n    StagingTable.DRALAVEL_Index,\r\n    @(Model.OutputDeleted),\r\n    @(Model.OutputInserted)\r\n@(Model.OutputTable)\r\n@(Model.QueryHint)\r\n;";

    #endregion

    #region Temporary Table

    /// <summary>
    /// After substitution the first name is prefixed with @ and declares a table variable; SELECT *
    /// INTO then creates the named table with the same columns and no rows.
    /// </summary>
    internal const string TempTableVariableSelectTemplate = "DECLARE @@(Model.TemporaryTableName) TABLE ( @(Model.TemporaryTableColumnCreate) ); SELECT * INTO @(Model.TemporaryTableName) FROM @@(Model.TemporaryTableName);";
    /// <summary>
    /// Creates an empty table whose column types come from the destination: the one-row derived
    /// table A supplies DRALAVEL_Index, the LEFT JOIN on 1 = 2 brings the destination columns as
    /// NULLs, and TOP 0 copies no rows.
    /// </summary>
    internal const string TempTableCreateFromSelectTemplate = "SELECT TOP 0 @(Model.TemporaryColumnNames) INTO @(Model.TemporaryTableName) FROM (SELECT 1 AS DRALAVEL_Index) AS A LEFT JOIN @(Model.DestinationTableName) AS B ON 1 = 2;";
    /// <summary>
    /// Plain table with the listed columns and no index.
    /// </summary>
    internal const string CreateTempTableTemplate = "CREATE TABLE @(Model.TemporaryTableName) ( @(Model.TemporaryTableColumnCreate) );";
    /// <summary>
    /// Table-variable form of the output table; later references write @@(Model...) so they resolve
    /// to the same variable name.
    /// </summary>
    internal const string DeclareTempTableVariableTemplate = "DECLARE @@(Model.TemporaryTableName) TABLE ( @(Model.TemporaryTableColumnCreate) );";
    /// <summary>
    /// Primary-key form, chosen for SQL Azure by both BuildCreateTempTableCommand and
    /// GetTemporaryTableDefinition.
    /// </summary>
    internal const string CreateTempTablePrimaryKeyTemplate = "CREATE TABLE @(Model.TemporaryTableName) ( @(Model.TemporaryTableColumnCreate) CONSTRAINT [PK_@(Model.TemporaryTableNamePK)] PRIMARY KEY CLUSTERED ( DRALAVEL_Index ASC) );";
    /// <summary>
    /// Heap plus a clustered index on DRALAVEL_Index, the column that SelectIndexRangeTemplate
    /// filters and sorts on.
    /// </summary>
    internal const string CreateTempTableClusteredIndexTemplate = "CREATE TABLE @(Model.TemporaryTableName) ( @(Model.TemporaryTableColumnCreate) )\r\n\r\nCREATE CLUSTERED INDEX [INDEX_@(Model.IndexName)] ON @(Model.TemporaryTableName) (DRALAVEL_Index ASC);";
    /// <summary>
    /// Returns two numbers: the count of key groups and the count of rows in the temp table. They
    /// differ only when a key repeats; for keys 1, 2, 2, 3 countGroupBy is 3 and count is 4.
    /// </summary>
    internal const string CountGroupByTemplate = "DECLARE @countGroupBy INT\r\nDECLARE @count INT\r\n\r\nSELECT @countGroupBy = COUNT(1)\r\nFROM\r\n  (SELECT 1 AS DistinctValues\r\n   FROM @(Model.TemporaryTableName)\r\n   GROUP BY @(Model.PrimaryKeysName)) AS GroupByTable\r\n\r\nSELECT @count = COUNT(*)\r\nFROM @(Model.TemporaryTableName)\r\n\r\nSELECT @countGroupBy AS [countGroupBy], @count AS [count]";
    /// <summary>
    /// Removes the table itself; GetClearTemporaryTableSql uses it for real tables.
    /// </summary>
    internal const string DropTempTableTemplate = "DROP TABLE @(Model.TemporaryTableName);";
    internal const string DeleteTempTableRowsTemplate = "DELETE FROM @(Model.TemporaryTableName);";
    internal const string DeleteTempTableVariableRowsTemplate = "DELETE FROM @@(Model.TemporaryTableName);";
    /// <summary>
    /// Reads one batch from the temp table; both bounds are inclusive, so IndexStart 0 and IndexEnd
    /// 999 read up to 1000 rows, sorted by DRALAVEL_Index.
    /// </summary>
    internal const string SelectIndexRangeTemplate = "SELECT TOP 100 PERCENT * FROM @(Model.TemporaryTableName)\r\nWHERE DRALAVEL_Index >= @(Model.IndexStart) AND DRALAVEL_Index <= @(Model.IndexEnd) ORDER BY DRALAVEL_Index";
    /// <summary>
    /// Adds DRALAVEL_Row_Number per key with the highest DRALAVEL_Index first; conditions elsewhere
    /// keep row 1 so only the last staged occurrence of a key acts.
    /// </summary>
    internal const string SelectRowNumberTemplate = "SELECT TOP 100 PERCENT *, ROW_NUMBER() OVER ( PARTITION BY @(Model.PrimaryKeysName) ORDER BY DRALAVEL_Index DESC ) AS DRALAVEL_Row_Number FROM \r\n(@(Model.StagingTableTemplate))  AS StagingTable  ORDER BY DRALAVEL_Index\r\n";

    #endregion

    #region Output

    /// <summary>
    /// Joins the output table A back to the destination B after the statement has run, so the
    /// values read are those stored in the table, not those staged.
    /// </summary>
    internal const string SelectOutputInsertedJoinTemplate = "SELECT   A.* ,@(Model.OutputInserted) FROM @(Model.OutputTableName) AS A\r\nINNER JOIN @(Model.DestinationTableName) AS B @(IsLock) ON  @(Model.PrimaryKeyStagingJoin)\r\n;";
    /// <summary>
    /// Same join for an output table held in a table variable.
    /// </summary>
    internal const string SelectOutputInsertedVariableJoinTemplate = "SELECT  A.* ,@(Model.OutputInserted) FROM @@(Model.OutputTableName) AS A\r\nINNER JOIN @(Model.DestinationTableName) AS B @(IsLock) ON  @(Model.PrimaryKeyStagingJoin)\r\n;";
    /// <summary>
    /// Runs before the main statement to capture destination values before they change; the
    /// concurrency condition is applied with its aliases renamed to A and B.
    /// </summary>
    internal const string SelectOutputDeletedJoinTemplate = "SELECT 'DELETE' AS [$action], A.* , @(Model.OutputDeleted) FROM (\r\n@(Model.StagingTable)\r\n) AS A\r\nINNER JOIN @(Model.DestinationTableName) AS B @(IsLock) ON  @(Model.PrimaryKeyStagingJoin)\r\nWHERE 1 = 1 @(Model.ConcurrencyCondition)\r\n;";

    #endregion

    /// <summary>
    /// Cached statements, one per action, built once per instance with the staging source left as a
    /// placeholder; later Build*Command calls reuse them and only fill the parts that change per
    /// batch.
    /// </summary>
    public string DeleteSql;
    public string InsertSql;
    public string MergeSql;
    public string UpdateSql;
    /// <summary>
    /// Cached fragments shared by the builders. Most are refilled whenever they are null or empty,
    /// so an empty result is recomputed on each call.
    /// </summary>
    public string InsertColumnNames;
    public string InsertStagingNames;
    public string OutputDeletedColumns;
    public string OutputInsertedColumns;
    public string TemporaryTableDefinition;
    public string ClearTemporaryTableSql;
    public string OutputInsertedSelect;
    public string OutputDeletedSelect;
    /// <summary>
    /// These three are tested against null rather than emptiness, so an empty clause, once
    /// computed, is kept.
    /// </summary>
    public string InsertNotMatchedAnd;
    public string MergeNotMatchedAnd;
    public string SynchronizeNotMatchedAnd;
    /// <summary>
    /// Key join conditions cached per action, because each action has its own key formulas and AND
    /// formula.
    /// </summary>
    public string InsertPrimaryKeyJoin;
    public string DeletePrimaryKeyJoin;
    public string MergePrimaryKeyJoin;
    public string UpdatePrimaryKeyJoin;
    public string SynchronizePrimaryKeyJoin;
    public string SubsetPrimaryKeyJoin;
    public string DeleteTemporaryColumnNames;
    public string TemporaryColumnNames;
    public string UpdateSetStagingNames;
    public string ConcurrencyCondition;

    /// <summary>
    /// Appends a duplicate-key check for the temporary table, grouping by the primary key columns
    /// under their staging names (TableName); the rest of cmd.CommandText is left as it was.
    /// </summary>
    public void BuildCountCommand(BulkContext context, DbCommand cmd)
    {
        var sqlCommand_ScriptTemporaryTableNumber = CountGroupByTemplate.Replace("@(Model.TemporaryTableName)", context.TemporaryTableName);
        sqlCommand_ScriptTemporaryTableNumber = sqlCommand_ScriptTemporaryTableNumber.Replace("@(Model.PrimaryKeysName)", string.Join(",", context.BulkOperation.Context.PrimaryKeys.Select(x => x.TableName)));
        cmd.CommandText += sqlCommand_ScriptTemporaryTableNumber;
    }

    /// <summary>
    /// Builds the delete statement for one batch into cmd.CommandText, replacing any earlier text.
    /// The first call on an instance chooses the template and fills the batch-independent parts;
    /// later calls reuse DeleteSql, so flags changed after that first call have no effect here.
    /// </summary>
    public void BuildDeleteCommand(BulkContext context, DbCommand cmd)
    {
        if (string.IsNullOrEmpty(DeleteSql))
        {
            var bulkOperation = context.BulkOperation;
            // Output is needed either to verify the rows affected or because deleted values were
            // requested; in both cases the statement must return one row per deleted row.
            var hasOutput = bulkOperation.RequiresRowsAffectedValidation || bulkOperation.Context.HasDeleteOutput;

            // With IsReadOnlyValue no change is made at all; the statement only selects the matching
            // destination rows with their output columns. It requires output, and throws when none
            // is requested.
            if (bulkOperation.IsReadOnlyValue)
            {
                if (hasOutput == false)
                {
                    throw new Exception(ExceptionMessage.GeneralException);
                }

                // The action label is 'INSERT' even for a delete, and the inserted output list is
                // reused with INSERTED. rewritten so it reads DestinationTable values.
                DeleteSql = OutputSelectJoinTemplate.Replace("@(Model.Action)", "'INSERT'")
                    .Replace("@(Model.Output)", GetOutputInsertedColumns(context))
                    .Replace("@(Model.PrimaryKeyStagingJoin)", GetPrimaryKeyStagingJoin(context))
                    .Replace("INSERTED.", "DestinationTable.");
            }
            else
            {
                // Output always forces the MERGE form, because it can OUTPUT
                // StagingTable.DRALAVEL_Index to map each result back to its source row. Without
                // output, PreferMerge chooses between MERGE and a DELETE with a join.
                var sqlCommand = hasOutput
                    ? MergeDeleteMatchedOutputTemplate
                    : bulkOperation.Context.SchemaInfo.PreferMerge
                        ? MergeDeleteMatchedTemplate
                        : DeleteJoinTemplate;

                // The row-number condition is added only with AllowDuplicateKeysValue, because
                // only then does the staging source carry DRALAVEL_Row_Number.
                sqlCommand = sqlCommand
                    .Replace("@(Model.PrimaryKeyStagingJoin)", GetPrimaryKeyStagingJoin(context))
                    .Replace("@(Model.ConcurrencyCondition)", GetConcurrencyCondition(context))
                    .Replace("@(Model.RowNumberCondition)", bulkOperation.AllowDuplicateKeysValue ? "AND DRALAVEL_Row_Number = 1 " : "")
                    .Replace("@(Model.QueryHint)", bulkOperation.QueryHintValue ?? "");

                if (hasOutput)
                {
                    // Deleted values are filled before ApplyOutputClause; with an output table the
                    // '1' from GetOutputDeletedAliasedColumns lands in the DRALAVEL_Deleted column
                    // of that table.
                    sqlCommand = sqlCommand.Replace("@(Model.OutputDeleted)", GetOutputDeletedAliasedColumns(context));
                    // includeDeleted true and includeInserted false, so the output table has no
                    // inserted columns.
                    sqlCommand = ApplyOutputClause(context, sqlCommand, true, false, false);
                }

                DeleteSql = sqlCommand;
            }

            // The filter wraps the staging placeholder inside the cached text, so it is applied
            // once when DeleteSql is built and kept for every batch.
            if (string.IsNullOrEmpty(context.BulkOperation.DeleteStagingTableFilterFormula) == false)
            {
                var sqlCommandStaging = StagingFilterTemplate.Replace("@(Model.FormulaWhereFilter)", context.BulkOperation.DeleteStagingTableFilterFormula);
                DeleteSql = DeleteSql.Replace("@(Model.StagingTable)", sqlCommandStaging);
            }
        }

        // Per-batch substitution. GetStagingSql runs first, so the staging text it inserts also
        // receives the names and hints below. The output table name is the temporary table name
        // plus z, so #T1 gives #T1z. TableHintSql, when set, fills both hints; otherwise
        // UseTableLock chooses HOLDLOCK or TABLOCK, and without it both hints become empty.
        cmd.CommandText = GetStagingSql(context, cmd, DeleteSql)
            .Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.DestinationTableName)
            .Replace("@(Model.OutputTableName)", context.TemporaryTableName + "z")
            .Replace("@(Model.OutputTableNamePK)", context.TemporaryTableName.Replace(".", "") + "z")
            .Replace("@(IsLock)", string.IsNullOrEmpty(context.BulkOperation.TableHintSql) == false ? context.BulkOperation.TableHintSql : context.BulkOperation.UseTableLock ? HoldLockHint : "")
            .Replace("@(IsTablock)", string.IsNullOrEmpty(context.BulkOperation.TableHintSql) == false ? context.BulkOperation.TableHintSql : context.BulkOperation.UseTableLock ? TabLockHint : "");
    }

    /// <summary>
    /// Builds the insert statement for one batch, with the same caching and per-batch substitution
    /// as BuildDeleteCommand.
    /// </summary>
    public void BuildInsertCommand(BulkContext context, DbCommand cmd)
    {
        if (string.IsNullOrEmpty(InsertSql))
        {
            var bulkOperation = context.BulkOperation;
            // Unlike delete, output here is driven by OutputMappings, so any mapped output column
            // forces a MERGE with OUTPUT.
            var hasOutput = bulkOperation.RequiresRowsAffectedValidation || bulkOperation.Context.OutputMappings.Count > 0;

            if (bulkOperation.IsReadOnlyValue)
            {
                // With IsReadOnlyValue the insert is not run; the matching destination rows are
                // selected instead, and "1" stands in for the column list when no output is
                // requested.
                InsertSql = OutputSelectJoinTemplate.Replace("@(Model.Action)", "'INSERT'")
                    .Replace("@(Model.Output)", hasOutput ? GetOutputInsertedColumns(context) : "1")
                    .Replace("@(Model.PrimaryKeyStagingJoin)", GetPrimaryKeyStagingJoin(context))
                    .Replace("INSERTED.", "DestinationTable.");
            }
            else
            {
                // Force-output applies only with InsertIfNotExistsValue, since only then does the
                // join use real keys and can match existing rows that could be reported.
                var forceOutput = bulkOperation.ForceOutputFromUnmodifiedRowValue && bulkOperation.InsertIfNotExistsValue;
                // An empty insert list means no column can be inserted, which selects the DEFAULT
                // VALUES templates below.
                var insertStagingNames = GetInsertStagingNames(context);
                var notMatchedAnd = GetInsertNotMatchedAndClause(context);

                string sqlCommand;
                // Template choice, for example: output with insertable columns and no force-output
                // gives MergeInsertOutputTemplate; no output, MERGE not preferred, no not-matched
                // formula, InsertIfNotExistsValue false and an empty not-matched clause give the
                // plain INSERT ... SELECT.
                if (hasOutput)
                {
                    if (string.IsNullOrEmpty(insertStagingNames))
                    {
                        sqlCommand = MergeInsertDefaultValuesOutputTemplate;
                    }
                    else if (forceOutput)
                    {
                        sqlCommand = MergeForceOutputTemplate;
                    }
                    else
                    {
                        sqlCommand = MergeInsertOutputTemplate;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(insertStagingNames))
                    {
                        sqlCommand = MergeInsertDefaultValuesTemplate;
                    }
                    else if (bulkOperation.Context.SchemaInfo.PreferMerge || string.IsNullOrEmpty(context.BulkOperation.InsertNotMatchedAndFormula) == false)
                    {
                        // Setting InsertNotMatchedAndFormula selects MERGE even when PreferMerge
                        // is false.
                        sqlCommand = MergeInsertNotMatchedTemplate;
                    }
                    else if (bulkOperation.InsertIfNotExistsValue)
                    {
                        // INSERT ... WHERE NOT EXISTS checks the destination with the real key
                        // join, filled below because InsertIfNotExistsValue is set.
                        sqlCommand = InsertNotExistsTemplate;
                    }
                    else if (string.IsNullOrEmpty(notMatchedAnd) == false)
                    {
                        // Reached when the not-matched clause has text, for example the
                        // DRALAVEL_Row_Number filter built when duplicate keys are allowed.
                        sqlCommand = InsertSelectWhereTemplate;
                    }
                    else
                    {
                        sqlCommand = InsertSelectTemplate;
                    }
                }

                // Without InsertIfNotExistsValue the join defaults to 1 = 2, so in the MERGE forms
                // no staged row matches and every row is inserted; InsertPrimaryKeyAndFormula,
                // when set, becomes the whole join in place of that default.
                var primaryKeyJoin = "1 = 2";
                if (string.IsNullOrEmpty(context.BulkOperation.InsertPrimaryKeyAndFormula) == false)
                {
                    primaryKeyJoin = context.BulkOperation.InsertPrimaryKeyAndFormula;
                }

                sqlCommand = sqlCommand
                    .Replace("@(Model.InsertColumnNames)", GetInsertColumnNames(context))
                    .Replace("@(Model.PrimaryKeyStagingJoin)", bulkOperation.InsertIfNotExistsValue ? GetPrimaryKeyStagingJoin(context) : primaryKeyJoin)
                    .Replace("@(Model.InsertStagingNames)", insertStagingNames)
                    .Replace("@(Model.NotMatchedAnd)", notMatchedAnd)
                    .Replace("@(Model.QueryHint)", bulkOperation.QueryHintValue ?? "");

                if (hasOutput)
                {
                    sqlCommand = sqlCommand.Replace("@(Model.OutputInserted)", GetOutputInsertedColumns(context));
                    // Only inserted columns are included, since an insert has no values from
                    // before.
                    sqlCommand = ApplyOutputClause(context, sqlCommand, false, true, false);
                }

                // With InsertKeepIdentityValue and an identity column, staged identity values are
                // written as given. IDENTITY_INSERT is switched on only around this one statement,
                // and IdentityInsertSet records that this was done.
                if (context.BulkOperation.InsertKeepIdentityValue)
                {
                    if (context.BulkOperation.Context.SchemaInfo.IdentityColumn != null)
                    {
                        var sqlCommandDeclareVariableIdentityInsert = IdentityInsertOnScript;
                        var sqlCommandDeclareVariableIdentityInsertEnd = IdentityInsertOffScript;

                        // The SET lines still carry the destination placeholder, which the
                        // per-batch substitution fills; Environment.NewLine separates the three
                        // statements.
                        sqlCommand = sqlCommandDeclareVariableIdentityInsert + System.Environment.NewLine + sqlCommand + System.Environment.NewLine + sqlCommandDeclareVariableIdentityInsertEnd;

                        context.IdentityInsertSet = true;
                    }
                }

                InsertSql = sqlCommand;
            }

            // Applied once to the cached text, as in BuildDeleteCommand.
            if (string.IsNullOrEmpty(context.BulkOperation.InsertStagingTableFilterFormula) == false)
            {
                var sqlCommandStaging = StagingFilterTemplate.Replace("@(Model.FormulaWhereFilter)", context.BulkOperation.InsertStagingTableFilterFormula);
                InsertSql = InsertSql.Replace("@(Model.StagingTable)", sqlCommandStaging);
            }
        }

        // Same per-batch substitution and hint precedence as BuildDeleteCommand.
        cmd.CommandText = GetStagingSql(context, cmd, InsertSql)
            .Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.DestinationTableName)
            .Replace("@(Model.OutputTableName)", context.TemporaryTableName + "z")
            .Replace("@(Model.OutputTableNamePK)", context.TemporaryTableName.Replace(".", "") + "z")
            .Replace("@(IsLock)", string.IsNullOrEmpty(context.BulkOperation.TableHintSql) == false ? context.BulkOperation.TableHintSql : context.BulkOperation.UseTableLock ? HoldLockHint : "")
            .Replace("@(IsTablock)", string.IsNullOrEmpty(context.BulkOperation.TableHintSql) == false ? context.BulkOperation.TableHintSql : context.BulkOperation.UseTableLock ? TabLockHint : "");
    }

    /// <summary>
    /// Builds the Merge or Synchronize upsert for one batch. Unlike the other builders it decides
    /// for each MERGE branch whether it exists, and it throws when neither branch would remain.
    /// </summary>
    public void BuildMergeCommand(BulkContext context, DbCommand cmd)
    {
        if (string.IsNullOrEmpty(MergeSql))
        {
            var bulkOperation = context.BulkOperation;
            var hasOutput = bulkOperation.RequiresRowsAffectedValidation || bulkOperation.Context.OutputMappings.Count > 0;

            // For Synchronize the extra AND formula is added here, because
            // GetPrimaryKeyStagingJoin appends none for that action.
            var primaryKeyJoin = GetPrimaryKeyStagingJoin(context);
            if (bulkOperation.ActionType == BulkOperationActionType.Synchronize)
            {
                if (string.IsNullOrEmpty(context.BulkOperation.SynchronizePrimaryKeyAndFormulaMerge) == false)
                {
                    primaryKeyJoin = primaryKeyJoin + " AND ( " + context.BulkOperation.SynchronizePrimaryKeyAndFormulaMerge + " )";
                }
            }

            if (bulkOperation.IsReadOnlyValue)
            {
                // The read-only preview uses the same extended join as a real run, so it selects
                // the rows that join would match.
                MergeSql = OutputSelectJoinTemplate.Replace("@(Model.Action)", "'INSERT'")
                    .Replace("@(Model.Output)", hasOutput ? GetOutputInsertedColumns(context) : "1")
                    .Replace("@(Model.PrimaryKeyStagingJoin)", primaryKeyJoin)
                    .Replace("INSERTED.", "DestinationTable.");
            }
            else
            {
                // These flags record which MERGE branches end up empty; they drive the error check
                // further down.
                var isInsertEmpty = false;
                var isUpdateEmpty = false;
                var isInsertOnly = false;
                var forceOutputSelect = false;

                string sqlCommand;
                // HasAnyRowToApply decides whether a WHEN MATCHED branch is wanted at all; when it
                // returns false the statement only inserts.
                if (BulkOperationRowFilter.HasAnyRowToApply(context))
                {
                    sqlCommand = hasOutput ? MergeWhenOutputTemplate : MergeWhenTemplate;
                }
                else
                {
                    // Without update work but with output, the force-output template keeps matched
                    // rows in OUTPUT through an assignment that changes nothing; otherwise an
                    // insert-only MERGE is used.
                    forceOutputSelect = hasOutput;
                    sqlCommand = hasOutput
                        ? bulkOperation.ForceOutputFromUnmodifiedRow
                            ? MergeForceOutputUpdateTemplate
                            : MergeWhenNotMatchedOutputTemplate
                        : MergeWhenNotMatchedTemplate;
                    isInsertOnly = true;
                }

                // The force-output template has its own WHEN MATCHED line with row-number and
                // concurrency placeholders; the update path below is skipped in insert-only mode,
                // so they are filled here.
                if (bulkOperation.ForceOutputFromUnmodifiedRow & isInsertOnly)
                {
                    sqlCommand = sqlCommand
                        .Replace("@(Model.ConcurrencyCondition)", GetConcurrencyCondition(context))
                        .Replace("@(Model.RowNumberCondition)", bulkOperation.AllowDuplicateKeysValue ? "AND DRALAVEL_Row_Number = 1 " : "");
                }

                if (isInsertOnly == false)
                {
                    // An empty SET list removes the WHEN MATCHED branch, because an UPDATE needs
                    // at least one column.
                    var updateSetStagingNames = GetUpdateSetStagingNames(context);
                    if (updateSetStagingNames.Length == 0)
                    {
                        sqlCommand = sqlCommand.Replace("@Model.WhenMatched", "");
                        isUpdateEmpty = true;
                    }
                    else
                    {
                        // The fragment is inserted first and its placeholders are filled
                        // afterwards, so this order must be kept.
                        sqlCommand = sqlCommand.Replace("@Model.WhenMatched", WhenMatchedUpdateFragment)
                            .Replace("@(Model.ConcurrencyCondition)", GetConcurrencyCondition(context))
                            .Replace("@(Model.UpdateSetStagingNames)", updateSetStagingNames)
                            .Replace("@(Model.RowNumberCondition)", bulkOperation.AllowDuplicateKeysValue ? "AND DRALAVEL_Row_Number = 1 " : "");
                    }
                }

                var insertStagingNames = GetInsertStagingNames(context);
                // The insert branch is removed when nothing can be inserted, or when Synchronize
                // has SynchronizeIgnoreInsert or Merge has IgnoreOnMergeInsert set.
                if (insertStagingNames.Length == 0 ||
                    bulkOperation.ActionType == BulkOperationActionType.Synchronize && bulkOperation.SynchronizeIgnoreInsert ||
                    bulkOperation.ActionType == BulkOperationActionType.Merge && bulkOperation.IgnoreOnMergeInsert)
                {
                    sqlCommand = sqlCommand.Replace("@Model.WhenNotMatched", "");
                    isInsertEmpty = true;
                }
                else
                {
                    // Same order as the update branch: insert the fragment, then fill its
                    // placeholders.
                    sqlCommand = sqlCommand.Replace("@Model.WhenNotMatched", WhenNotMatchedInsertFragment)
                        .Replace("@(Model.InsertStagingNames)", insertStagingNames)
                        .Replace("@(Model.InsertColumnNames)", GetInsertColumnNames(context))
                        .Replace("@(Model.NotMatchedAnd)", GetInsertNotMatchedAndClause(context));
                }

                if (isInsertEmpty)
                {
                    // Throws when no insert branch remains and either the update branch is empty
                    // or the statement was insert-only. Example: a Merge whose insertable columns
                    // are all ignored and whose update columns are all skipped ends here.
                    if (isUpdateEmpty | isInsertOnly)
                    {
                        throw new Exception("A BulkMerge requires either columns to UPDATE or column to INSERT.");
                    }
                }

                // The shell's join and query hint are filled after both branches are settled.
                sqlCommand = sqlCommand
                    .Replace("@(Model.PrimaryKeyStagingJoin)", primaryKeyJoin)
                    .Replace("@(Model.QueryHint)", bulkOperation.QueryHintValue ?? "");

                if (hasOutput)
                {
                    sqlCommand = sqlCommand
                        .Replace("@(Model.OutputDeleted)", GetOutputDeletedAliasedColumns(context))
                        .Replace("@(Model.OutputInserted)", GetOutputInsertedColumns(context));

                    if (forceOutputSelect)
                    {
                        sqlCommand = sqlCommand.Replace("@(Model.OutputInsertedSelect)", GetOutputInsertedColumns(context).Replace("INSERTED.", "DestinationTable."));
                    }

                    // Both flags are true, so the output table holds values from before and after
                    // the merge.
                    sqlCommand = ApplyOutputClause(context, sqlCommand, true, true, false);
                }

                // This is the same IDENTITY_INSERT wrapping as for insert. The flag differs by
                // action: MergeKeepIdentityValue for Merge and SynchronizeKeepidentityValue for Synchronize.
                if (context.BulkOperation.ActionType == BulkOperationActionType.Merge && context.BulkOperation.MergeKeepIdentityValue ||
                    context.BulkOperation.ActionType == BulkOperationActionType.Synchronize && context.BulkOperation.SynchronizeKeepidentityValue)
                {
                    if (context.BulkOperation.Context.SchemaInfo.IdentityColumn != null)
                    {
                        var sqlCommandDeclareVariableIdentityInsert = IdentityInsertOnScript;
                        var sqlCommandDeclareVariableIdentityInsertEnd = IdentityInsertOffScript;

                        sqlCommand = sqlCommandDeclareVariableIdentityInsert + System.Environment.NewLine + sqlCommand + System.Environment.NewLine + sqlCommandDeclareVariableIdentityInsertEnd;

                        context.IdentityInsertSet = true;
                    }
                }

                MergeSql = sqlCommand;
            }

            // The staging filter applies to Merge only; Synchronize never uses
            // MergeStagingTableFilterFormula.
            if (string.IsNullOrEmpty(context.BulkOperation.MergeStagingTableFilterFormula) == false &&
                context.BulkOperation.ActionType == BulkOperationActionType.Merge)
            {
                var sqlCommandStaging = StagingFilterTemplate.Replace("@(Model.FormulaWhereFilter)", context.BulkOperation.MergeStagingTableFilterFormula);
                MergeSql = MergeSql.Replace("@(Model.StagingTable)", sqlCommandStaging);
            }
        }

        // Only @(IsLock) is filled, because the merge templates and the read-only select reference
        // no @(IsTablock).
        cmd.CommandText = GetStagingSql(context, cmd, MergeSql)
            .Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.DestinationTableName)
            .Replace("@(Model.OutputTableName)", context.TemporaryTableName + "z")
            .Replace("@(Model.OutputTableNamePK)", context.TemporaryTableName.Replace(".", "") + "z")
            .Replace("@(IsLock)", string.IsNullOrEmpty(context.BulkOperation.TableHintSql) == false ? context.BulkOperation.TableHintSql : context.BulkOperation.UseTableLock ? HoldLockHint : "");
    }

    /// <summary>
    /// Completes the OUTPUT part of a statement. With an output table, and not for soft delete, it
    /// surrounds the statement with: the output table creation, an optional select of destination
    /// values before the change, the statement with OUTPUT ... INTO, a select joining the output
    /// table back to the destination, and a clear of the output table. Without an output table, the
    /// OUTPUT rows stay in the statement's result set.
    /// </summary>
    public string ApplyOutputClause(BulkContext context, string sqlCommand, bool includeDeleted, bool includeInserted, bool isSoftDelete = false)
    {
        var bulkOperation = context.BulkOperation;

        // Soft delete passes isSoftDelete true and so always takes the result-set path below.
        if (bulkOperation.Context.UseOutputTable && isSoftDelete == false)
        {
            // The temp table definition is reused with its name placeholders swapped for output
            // table placeholders, which the caller later fills with TemporaryTableName plus z.
            var createOutputTable = GetTemporaryTableDefinition(context, includeDeleted, includeInserted)
                .Replace("@(Model.TemporaryTableName)", "@(Model.OutputTableName)")
                .Replace("@(Model.TemporaryTableNamePK)", "@(Model.OutputTableNamePK)");

            var actionType = bulkOperation.ActionType;
            var outputDeletedSelect = "";

            // This select is placed before the statement so it reads destination values before
            // they are changed or removed.
            if (actionType == BulkOperationActionType.Update || actionType == BulkOperationActionType.Delete)
            {
                outputDeletedSelect = GetOutputDeletedSelect(context) + System.Environment.NewLine;
            }
            else if (actionType == BulkOperationActionType.Merge || actionType == BulkOperationActionType.Synchronize)
            {
                // For Merge the select is added only when some update column is not IsSkipped; for
                // Synchronize, only when some update column is not IsGenerated.
                if (bulkOperation.Context.UpdateColumns.Any(x => actionType == BulkOperationActionType.Merge && x.IsSkipped == false ||
                                                                 actionType == BulkOperationActionType.Synchronize && x.IsGenerated == false))
                {
                    outputDeletedSelect = GetOutputDeletedSelect(context) + System.Environment.NewLine;
                }
            }

            var outputInsertedSelect = "";
            // A delete leaves no inserted rows to read back, so the inserted select is skipped.
            if (actionType != BulkOperationActionType.Delete)
            {
                outputInsertedSelect = GetOutputInsertedSelect(context) + System.Environment.NewLine;
            }

            var clearOutputTable = GetClearTemporaryTableSql(context).Replace("@(Model.TemporaryTableName)", "@(Model.OutputTableName)");

            sqlCommand = createOutputTable + System.Environment.NewLine + outputDeletedSelect + sqlCommand + System.Environment.NewLine + outputInsertedSelect + clearOutputTable;
            // With a table variable, INTO @@(Model.OutputTableName) becomes @ plus the name after
            // substitution, the same name the DECLARE in the definition produces.
            sqlCommand = context.BulkOperation.Context.SchemaInfo.UseTableVariable
                ? sqlCommand.Replace("@(Model.OutputTable)", "INTO @@(Model.OutputTableName)")
                : sqlCommand.Replace("@(Model.OutputTable)", "INTO @(Model.OutputTableName)");

            return sqlCommand;
        }

        // When output does not go to a table, NeedsTriggerResolution must be false, otherwise this
        // throws.
        if (bulkOperation.NeedsTriggerResolution())
        {
            throw new Exception(ExceptionMessage.ResolveCommandOutputToTemporaryTable_ObsoleteTriggerResolution);
        }

        // Removing the placeholder leaves OUTPUT with no INTO, so the rows come back as the
        // command's result set.
        sqlCommand = sqlCommand.Replace("@(Model.OutputTable)", "");
        return sqlCommand;
    }

    /// <summary>
    /// Chooses the staging source: inline parameter rows for ActionKind.Parameters, otherwise an
    /// index-range read from the temporary table.
    /// </summary>
    public string GetStagingSql(BulkContext context, DbCommand cmd, string sqlCommand)
    {
        sqlCommand = context.Kind == ActionKind.Parameters ? BuildStagingDataSql(context, cmd, sqlCommand) : BuildStagingIndexSql(context, cmd, sqlCommand);
        return sqlCommand;
    }

    /// <summary>
    /// Builds the staging source as one SELECT of parameters per row, joined by UNION ALL, and adds
    /// a parameter with no value for each row and column to cmd; BindTableParameters fills the
    /// values later. Example: rows 0 to 9 with 3 columns add 30 parameters and 10 SELECTs.
    /// </summary>
    public string BuildStagingDataSql(BulkContext context, DbCommand cmd, string sqlCommand)
    {
        var bulkOperation = context.BulkOperation;
        // Delete stages only its own column list, preferring CustomDeleteColumns when any are set;
        // the other actions use StagingColumns. BindTableParameters picks the same list, so
        // position j refers to the same column in both.
        var columns = context.BulkOperation.ActionType == BulkOperationActionType.Delete
            ? bulkOperation.Context.CustomDeleteColumns.Count > 0 ? bulkOperation.Context.CustomDeleteColumns : bulkOperation.Context.DeleteColumns
            : bulkOperation.Context.StagingColumns;

        var selectRows = new List<string>();

        // IndexStart and IndexEnd are both inclusive; equal values stage exactly one row.
        for (int index = context.IndexStart; index <= context.IndexEnd; index++)
        {
            var columnAliases = new List<string>();

            for (int j = 0; j < columns.Count; j++)
            {
                var column = columns[j];

                // Parameter names must match, character for character, the names built in
                // BindTableParameters, because binding looks parameters up by name. When
                // CommandParameterAddRowIndexValue is set the absolute row index is used, otherwise the offset from
                // IndexStart. For example, IndexStart 100 and row 102, column 1, give "...2_1"
                // without CommandParameterAddRowIndexValue and "...102_1" with it.
                var sqlCommandParameterName = "@" + context.BulkOperation.CommandParameterPrefixValue
                                                  + (context.BulkOperation.CommandParameterAddRowIndexValue ? index.ToString() + "_" : (index - context.IndexStart).ToString() + "_")
                                                  + j
                                                  + context.BulkOperation.CommandParameterSuffix;

                var parameter = cmd.CreateParameter();
                parameter.ParameterName = sqlCommandParameterName;
                // Each parameter is aliased to its staging column name, which the templates
                // reference as StagingTable.<name>.
                columnAliases.Add(sqlCommandParameterName + " AS " + column.TableName);

                var autoTruncate = bulkOperation.AutoTruncate;
                // With AutoTruncate set to false, string types get no size here, and
                // BindTableParameters sizes them for each value; every other type, and every type
                // when AutoTruncate is unset or true, takes the schema size.
                if (autoTruncate.HasValue && autoTruncate.Value == false)
                {
                    var sqlDbType = (SqlDbType)column.SchemaColumn.DbType;
                    if (sqlDbType != SqlDbType.Char && sqlDbType != SqlDbType.VarChar &&
                        sqlDbType != SqlDbType.NChar && sqlDbType != SqlDbType.NVarChar)
                    {
                        parameter.Size = column.SchemaColumn.Size;
                    }
                }
                else
                {
                    parameter.Size = column.SchemaColumn.Size;
                }

                ProviderParameterSetters.SetSqlDbType(bulkOperation, parameter, column.SchemaColumn.DbType);
                // Precision and scale go through Convert.ToByte, which throws for values above
                // 255.
                ProviderParameterSetters.SetMicrosoftPrecisionAndScale(bulkOperation, parameter, Convert.ToByte(column.SchemaColumn.Precision), Convert.ToByte(column.SchemaColumn.Scale));

                // UDT columns get a provider type name; the match is a case-insensitive substring
                // test, so any UDT name containing sqlgeometry maps to Geometry, and a name
                // matching none of the three passes through unchanged.
                if ((SqlDbType)column.SchemaColumn.DbType == SqlDbType.Udt)
                {
                    if (CoreExtensions.ToLower_InvariantCulture_Core(column.SchemaColumn.UdtTypeName).Contains("sqlgeometry"))
                    {
                        ProviderParameterSetters.SetUdtTypeName(bulkOperation, parameter, "Geometry");
                    }
                    else if (CoreExtensions.ToLower_InvariantCulture_Core(column.SchemaColumn.UdtTypeName).Contains("sqlgeography"))
                    {
                        ProviderParameterSetters.SetUdtTypeName(bulkOperation, parameter, "Geography");
                    }
                    else if (CoreExtensions.ToLower_InvariantCulture_Core(column.SchemaColumn.UdtTypeName).Contains("hierarchyid"))
                    {
                        ProviderParameterSetters.SetUdtTypeName(bulkOperation, parameter, "HierarchyId");
                    }
                    else
                    {
                        ProviderParameterSetters.SetUdtTypeName(bulkOperation, parameter, column.SchemaColumn.UdtTypeName);
                    }
                }

                cmd.Parameters.Add(parameter);
            }

            selectRows.Add("SELECT " + string.Join(", ", columnAliases));
        }

        // UNION ALL keeps duplicate rows, so two identical staged rows both reach the statement.
        var stagingTable = string.Join(System.Environment.NewLine + "UNION ALL ", selectRows);

        // The row-number wrapper needs at least one key to partition by, so it is skipped when the
        // operation has no primary key.
        if (context.BulkOperation.AllowDuplicateKeysValue && context.BulkOperation.Context.PrimaryKeys.Count > 0)
        {
            // When duplicates by key are possible, each row gets DRALAVEL_Row_Number. Row 1 in
            // each key partition is the row with the highest DRALAVEL_Index, so the last
            // occurrence of a key wins. For example, indexes 3 and 7 with the same key give row 7
            // the number 1.
            stagingTable = SelectRowNumberTemplate.Replace("@(Model.StagingTableTemplate)", stagingTable)
                .Replace("@(Model.PrimaryKeysName)", string.Join(",", context.BulkOperation.Context.PrimaryKeys.Select(x => x.TableName)));
        }

        // This is a plain text search. It is true whenever any column alias or the row-number
        // wrapper mentions DRALAVEL_Index, so the ordering wrapper depends on that column being
        // among the staged columns.
        if (stagingTable.Contains("DRALAVEL_Index"))
        {
            // The outer SELECT re-sorts the staged rows by DRALAVEL_Index. TOP 100 PERCENT is
            // there because SQL Server does not accept ORDER BY inside a derived table without
            // TOP, and this text is later nested inside other statements.
            stagingTable = "SELECT TOP 100 PERCENT * FROM (" + stagingTable + ") AS StagingTable ORDER BY DRALAVEL_Index";
        }

        // Only the staging placeholder is replaced here; table names and hints are filled by the
        // caller.
        sqlCommand = sqlCommand.Replace("@(Model.StagingTable)", stagingTable);
        return sqlCommand;
    }

    public string BuildStagingIndexSql(BulkContext context, DbCommand cmd, string sqlCommand)
    {
        // The IndexStart value is part of the name only when CommandParameterAddRowIndexValue is set. The IndexEnd name
        // also uses IndexStart, so the start and end of one batch share a single numeric prefix.
        var commandIndexStart = "@" + context.BulkOperation.CommandParameterPrefixValue + (context.BulkOperation.CommandParameterAddRowIndexValue ? context.IndexStart.ToString() + "_" : "") + "IndexStart" + context.BulkOperation.CommandParameterSuffix;
        var commandIndexEnd = "@" + context.BulkOperation.CommandParameterPrefixValue + (context.BulkOperation.CommandParameterAddRowIndexValue ? context.IndexStart.ToString() + "_" : "") + "IndexEnd" + context.BulkOperation.CommandParameterSuffix;

        var sqlCommandToRead = SelectIndexRangeTemplate;
        if (context.BulkOperation.AllowDuplicateKeysValue && context.BulkOperation.Context.PrimaryKeys.Count > 0)
        {
            // The range query is wrapped so that DRALAVEL_Row_Number is available to the
            // row-number and not-matched conditions in the outer statement.
            sqlCommandToRead = SelectRowNumberTemplate.Replace("@(Model.StagingTableTemplate)", sqlCommandToRead);
            sqlCommandToRead = sqlCommandToRead.Replace("@(Model.PrimaryKeysName)", string.Join(",", context.BulkOperation.Context.PrimaryKeys.Select(x => x.TableName)));
        }

        // The range template names the temporary table, so that name is filled here together with
        // the two parameter names.
        sqlCommand = sqlCommand.Replace("@(Model.StagingTable)", sqlCommandToRead)
            .Replace("@(Model.TemporaryTableName)", context.TemporaryTableName)
            .Replace("@(Model.IndexStart)", commandIndexStart)
            .Replace("@(Model.IndexEnd)", commandIndexEnd);

        // Values are left unset; BindIndexRangeParameters or ResetIndexRangeParameters supplies
        // them under the same names.
        var parameterIndexStart = cmd.CreateParameter();
        parameterIndexStart.ParameterName = commandIndexStart;
        parameterIndexStart.DbType = DbType.Int32;

        var parameterIndexEnd = cmd.CreateParameter();
        parameterIndexEnd.ParameterName = commandIndexEnd;
        parameterIndexEnd.DbType = DbType.Int32;

        cmd.Parameters.Add(parameterIndexStart);
        cmd.Parameters.Add(parameterIndexEnd);

        return sqlCommand;
    }

    /// <summary>
    /// Appends a select of the destination rows that a synchronize delete would remove, without
    /// removing them; the staging source is filled before the deleted column list.
    /// </summary>
    public void BuildSynchronizeDeleteCommand(BulkContext context, DbCommand cmd)
    {
        var bulkOperation = context.BulkOperation;
        // A subset is used either when subset columns exist or when ColumnSynchronizeDeleteKeySubsetFormulaValue is set;
        // ColumnSynchronizeDeleteKeySubsetFormulaValue then replaces the subset join entirely.
        var useSubset = bulkOperation.Context.SubsetColumns.Count > 0 || string.IsNullOrEmpty(bulkOperation.ColumnSynchronizeDeleteKeySubsetFormulaValue) == false;

        var sqlCommand = useSubset ? SelectDeletedRowsSubsetTemplate : SelectDeletedRowsTemplate;

        // The destination filter becomes ' AND ( formula )' after the NOT EXISTS test; an empty
        // formula adds nothing.
        sqlCommand = sqlCommand.Replace("@(Model.DestinationTableName)", bulkOperation.Context.DestinationTableName)
            .Replace("@(Model.PrimaryKeyStagingJoin)", GetPrimaryKeyStagingJoin(context))
            .Replace("@(Model.BatchSize)", bulkOperation.Context.BatchSize.ToString())
            .Replace("@(IsLock)", string.IsNullOrEmpty(context.BulkOperation.TableHintSql) == false ? context.BulkOperation.TableHintSql : context.BulkOperation.UseTableLock ? HoldLockHint : "")
            .Replace("@(Model.DestinationTableFilterFormula)", string.IsNullOrEmpty(bulkOperation.SynchronizeDeleteDestinationTableFilterFormula) ? "" : " AND ( " + bulkOperation.SynchronizeDeleteDestinationTableFilterFormula + " )");

        if (useSubset)
        {
            sqlCommand = sqlCommand.Replace("@(Model.PrimaryKeyStagingJoinSubset)", GetSubsetJoinCondition(context));
        }

        sqlCommand = GetStagingSql(context, cmd, sqlCommand);
        // Deleted columns read DestinationTable directly, because a plain SELECT has no DELETED
        // pseudo-table.
        cmd.CommandText += sqlCommand.Replace("@(Model.OutputDeleted)", GetOutputDeletedColumns(context));
    }

    /// <summary>
    /// Appends the synchronize removal of destination rows absent from staging: an UPDATE with
    /// SynchronizeSoftDeleteFormula when that formula is set, otherwise a batched DELETE. Output is
    /// added only for rows-affected validation without an output table, and then the MERGE or
    /// DELETE ... OUTPUT forms are used.
    /// </summary>
    public void BuildSoftDeleteCommand(BulkContext context, DbCommand cmd)
    {
        var bulkOperation = context.BulkOperation;
        var needUpdate = string.IsNullOrEmpty(context.BulkOperation.SynchronizeSoftDeleteFormula) == false;
        // needOutput is false whenever UseOutputTable is true, so this method never builds an
        // output table.
        var needOutput = bulkOperation.RequiresRowsAffectedValidation && bulkOperation.Context.UseOutputTable == false;
        var useSubset = bulkOperation.Context.SubsetColumns.Count > 0 || string.IsNullOrEmpty(bulkOperation.ColumnSynchronizeDeleteKeySubsetFormulaValue) == false;

        string sqlCommand;
        if (needUpdate)
        {
            // Four choices in each branch: subset or not, times output or not.
            sqlCommand = useSubset
                ? needOutput ? MergeSoftDeleteSubsetTemplate : UpdateSubsetTemplate
                : needOutput ? MergeSoftDeleteTemplate : UpdateNotMatchedTemplate;
        }
        else
        {
            sqlCommand = useSubset
                ? needOutput ? DeleteBatchOutputSubsetTemplate : DeleteBatchSubsetTemplate
                : needOutput ? DeleteBatchOutputTemplate : DeleteBatchTemplate;
        }

        // Synchronize adds SynchronizePrimaryKeyAndFormulaDelete here; for other actions the join
        // is used as GetPrimaryKeyStagingJoin built it.
        var PrimaryKeysSynchronizeJoinCurrent = GetPrimaryKeyStagingJoin(context);
        if (bulkOperation.ActionType == BulkOperationActionType.Synchronize)
        {
            if (string.IsNullOrEmpty(context.BulkOperation.SynchronizePrimaryKeyAndFormulaDelete) == false)
            {
                PrimaryKeysSynchronizeJoinCurrent = PrimaryKeysSynchronizeJoinCurrent + " AND ( " + context.BulkOperation.SynchronizePrimaryKeyAndFormulaDelete + " )";
            }
        }

        if (needUpdate)
        {
            // The formula becomes the whole SET list; a formula IsDeleted = 1 gives SET IsDeleted
            // = 1.
            sqlCommand = sqlCommand.Replace("@(Model.Formula)", context.BulkOperation.SynchronizeSoftDeleteFormula);
        }

        sqlCommand = sqlCommand.Replace("@(Model.DestinationTableName)", bulkOperation.Context.DestinationTableName)
            .Replace("@(Model.PrimaryKeyStagingJoin)", PrimaryKeysSynchronizeJoinCurrent)
            .Replace("@(Model.BatchSize)", bulkOperation.Context.BatchSize.ToString())
            .Replace("@(IsLock)", string.IsNullOrEmpty(context.BulkOperation.TableHintSql) == false ? context.BulkOperation.TableHintSql : context.BulkOperation.UseTableLock ? HoldLockHint : "")
            .Replace("@(Model.DestinationTableFilterFormula)", string.IsNullOrEmpty(bulkOperation.SynchronizeDeleteDestinationTableFilterFormula) ? "" : " AND ( " + bulkOperation.SynchronizeDeleteDestinationTableFilterFormula + " )")
            .Replace("@(Model.QueryHint)", bulkOperation.QueryHintValue ?? "");

        if (useSubset)
        {
            sqlCommand = sqlCommand.Replace("@(Model.PrimaryKeyStagingJoinSubset)", GetSubsetJoinCondition(context));
        }

        // string.Replace fills every @(Model.StagingTable), so subset templates get two copies of
        // the same staging text, while the parameters are added to cmd once.
        sqlCommand = GetStagingSql(context, cmd, sqlCommand);

        if (needOutput)
        {
            // -1 is written as DRALAVEL_Index in these templates, because deleted rows have no
            // source row.
            sqlCommand = sqlCommand.Replace("@(Model.OutputDeleted)", GetOutputDeletedAliasedColumns(context));

            if (needUpdate)
            {
                // Only the MERGE soft-delete templates have an inserted list; the DELETE forms
                // have none.
                sqlCommand = sqlCommand.Replace("@(Model.OutputInserted)", GetOutputInsertedColumns(context));
            }

            // isSoftDelete true keeps the output in the result set and removes the
            // @(Model.OutputTable) placeholder.
            sqlCommand = ApplyOutputClause(context, sqlCommand, true, false, true);
        }

        cmd.CommandText += sqlCommand;
    }

    /// <summary>
    /// Appends the statement that creates the temporary staging table, choosing its form from the
    /// encryption, Azure, table-variable and transaction settings.
    /// </summary>
    public void BuildCreateTempTableCommand(BulkContext context, DbCommand cmd)
    {
        // With encrypted columns the table is cloned from the destination column types through
        // SELECT TOP 0 INTO, and the method returns before any of the forms below.
        if (context.BulkOperation.HasColumnEncrypted)
        {
            var sqlCommand_ScriptTemporaryTableAzure = TempTableCreateFromSelectTemplate
                .Replace("@(Model.TemporaryTableName)", context.TemporaryTableName)
                .Replace("@(Model.TemporaryColumnNames)", GetTemporaryColumnNames(context))
                .Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.DestinationTableName);

            cmd.CommandText += sqlCommand_ScriptTemporaryTableAzure;
            return;
        }

        string sqlCommand_ScriptTemporaryTableCreate;
        // SQL Azure gets a primary key on DRALAVEL_Index; otherwise a table variable is declared
        // and copied, or a table is created with or without a clustered index.
        if (context.BulkOperation.Context.SchemaInfo.IsSqlAzure == false)
        {
            if (context.BulkOperation.Context.SchemaInfo.UseTableVariable == false)
            {
                // The clustered index on DRALAVEL_Index is skipped under snapshot isolation,
                // checked on both the ADO.NET transaction and the ambient System.Transactions
                // transaction, and also when batch logging is enabled or the index is disabled.
                if (context.BulkOperation.DisableTemporaryTableClusteredIndex == false &&
                    (cmd.Transaction == null || cmd.Transaction.IsolationLevel != System.Data.IsolationLevel.Snapshot) &&
                    (System.Transactions.Transaction.Current == null || System.Transactions.Transaction.Current.IsolationLevel != System.Transactions.IsolationLevel.Snapshot) &&
                    context.BulkOperation.EnableBatchLogging == false)
                {
                    sqlCommand_ScriptTemporaryTableCreate = CreateTempTableClusteredIndexTemplate;
                }
                else
                {
                    sqlCommand_ScriptTemporaryTableCreate = CreateTempTableTemplate;
                }
            }
            else
            {
                sqlCommand_ScriptTemporaryTableCreate = TempTableVariableSelectTemplate;
            }
        }
        else
        {
            sqlCommand_ScriptTemporaryTableCreate = CreateTempTablePrimaryKeyTemplate;
        }

        // Strips dots and brackets so the text can serve in a constraint or index name; [a].[b]
        // becomes ab.
        var indexName = context.TemporaryTableName.Replace(".", "").Replace("[", "").Replace("]", "");

        // The same stripped name fills both the primary-key constraint and the clustered index
        // name, whichever the chosen template contains.
        var sqlCommand = sqlCommand_ScriptTemporaryTableCreate.Replace("@(Model.TemporaryTableName)", context.TemporaryTableName)
            .Replace("@(Model.TemporaryTableNamePK)", indexName)
            .Replace("@(Model.TemporaryTableColumnCreate)", GetTemporaryColumnDefinitions(context))
            .Replace("@(Model.IndexName)", indexName);

        cmd.CommandText += sqlCommand;
    }

    /// <summary>
    /// Appends cleanup of the temporary table: a DROP when the operation sets no TemporaryTableName
    /// of its own, otherwise a DELETE of its rows so the named table remains.
    /// </summary>
    public void BuildClearTempTableCommand(BulkContext context, DbCommand cmd)
    {
        var sqlCommand_ScriptTemporaryTableQueryClean = string.IsNullOrEmpty(context.BulkOperation.TemporaryTableName) ? DropTempTableTemplate : DeleteTempTableRowsTemplate;

        var sqlCommand = sqlCommand_ScriptTemporaryTableQueryClean.Replace("@(Model.TemporaryTableName)", context.TemporaryTableName);

        cmd.CommandText += sqlCommand;
    }

    /// <summary>
    /// Builds the update statement for one batch, with the same caching and per-batch substitution
    /// as BuildDeleteCommand.
    /// </summary>
    public void BuildUpdateCommand(BulkContext context, DbCommand cmd)
    {
        if (string.IsNullOrEmpty(UpdateSql))
        {
            var bulkOperation = context.BulkOperation;
            var hasOutput = bulkOperation.RequiresRowsAffectedValidation || bulkOperation.Context.OutputMappings.Count > 0;

            // With IsReadOnlyValue the update is not run; only a select of the matching destination
            // rows is produced.
            if (bulkOperation.IsReadOnlyValue)
            {
                UpdateSql = OutputSelectJoinTemplate.Replace("@(Model.Action)", "'INSERT'")
                    .Replace("@(Model.Output)", hasOutput ? GetOutputInsertedColumns(context) : "1")
                    .Replace("@(Model.PrimaryKeyStagingJoin)", GetPrimaryKeyStagingJoin(context))
                    .Replace("INSERTED.", "DestinationTable.");
            }
            else
            {
                // As with delete, output forces MERGE so each output row carries
                // StagingTable.DRALAVEL_Index.
                var sqlCommand = hasOutput
                    ? MergeUpdateOutputTemplate
                    : bulkOperation.Context.SchemaInfo.PreferMerge
                        ? MergeUpdateMatchedTemplate
                        : UpdateJoinTemplate;

                // Every placeholder is filled even when the chosen template lacks some; Replace on
                // absent text changes nothing.
                sqlCommand = sqlCommand.Replace("@(Model.PrimaryKeyStagingJoin)", GetPrimaryKeyStagingJoin(context))
                    .Replace("@(Model.ConcurrencyCondition)", GetConcurrencyCondition(context))
                    .Replace("@(Model.UpdateSetStagingNames)", GetUpdateSetStagingNames(context))
                    .Replace("@(Model.RowNumberCondition)", bulkOperation.AllowDuplicateKeysValue ? "AND DRALAVEL_Row_Number = 1 " : "")
                    .Replace("@(Model.QueryHint)", bulkOperation.QueryHintValue ?? "");

                if (hasOutput)
                {
                    sqlCommand = sqlCommand.Replace("@(Model.OutputDeleted)", GetOutputDeletedAliasedColumns(context))
                        .Replace("@(Model.OutputInserted)", GetOutputInsertedColumns(context));
                    // Both flags are true, so the output table definition holds values from before
                    // and after the update.
                    sqlCommand = ApplyOutputClause(context, sqlCommand, true, true, false);
                }

                UpdateSql = sqlCommand;
            }

            if (string.IsNullOrEmpty(context.BulkOperation.UpdateStagingTableFilterFormula) == false)
            {
                var sqlCommandStaging = StagingFilterTemplate.Replace("@(Model.FormulaWhereFilter)", context.BulkOperation.UpdateStagingTableFilterFormula);
                UpdateSql = UpdateSql.Replace("@(Model.StagingTable)", sqlCommandStaging);
            }
        }

        cmd.CommandText = GetStagingSql(context, cmd, UpdateSql)
            .Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.DestinationTableName)
            .Replace("@(Model.OutputTableName)", context.TemporaryTableName + "z")
            .Replace("@(Model.OutputTableNamePK)", context.TemporaryTableName.Replace(".", "") + "z")
            .Replace("@(IsLock)", string.IsNullOrEmpty(context.BulkOperation.TableHintSql) == false ? context.BulkOperation.TableHintSql : context.BulkOperation.UseTableLock ? HoldLockHint : "")
            .Replace("@(IsTablock)", string.IsNullOrEmpty(context.BulkOperation.TableHintSql) == false ? context.BulkOperation.TableHintSql : context.BulkOperation.UseTableLock ? TabLockHint : "");
    }

    /// <summary>
    /// The Bind* entry points all delegate to BindParameters and differ only by name.
    /// </summary>
    public void BindBulkParameters(BulkContext context, DbCommand cmd)
    {
        BindParameters(context, cmd);
    }

    public void BindBulkParametersForUpdate(BulkContext context, DbCommand cmd)
    {
        BindParameters(context, cmd);
    }

    public void BindBulkParametersForMerge(BulkContext context, DbCommand cmd)
    {
        BindParameters(context, cmd);
    }

    /// <summary>
    /// Binds values for one batch; cmd must already hold the parameters that GetStagingSql added
    /// for the same context and index range.
    /// </summary>
    public void BindParameters(BulkContext context, DbCommand cmd)
    {
        if (context.Kind == ActionKind.Parameters)
        {
            BindTableParameters(context, cmd);
            return;
        }

        BindIndexRangeParameters(context, cmd);
    }

    /// <summary>
    /// Reads one row from context.DataReader per index and writes each column value into the
    /// parameter created under the same name in BuildStagingDataSql. The reader must be placed just
    /// before the row for IndexStart and must hold a row for every index up to IndexEnd.
    /// </summary>
    public void BindTableParameters(BulkContext context, DbCommand cmd)
    {
        var bulkOperation = context.BulkOperation;
        var columns = context.BulkOperation.ActionType == BulkOperationActionType.Delete
            ? bulkOperation.Context.CustomDeleteColumns.Count > 0 ? bulkOperation.Context.CustomDeleteColumns : bulkOperation.Context.DeleteColumns
            : bulkOperation.Context.StagingColumns;

        SqlServerSchemaProvider.ApplyGeographyFlags(bulkOperation, columns);

        for (int index = context.IndexStart; index <= context.IndexEnd; index++)
        {
            context.DataReader.Read();

            for (int j = 0; j < columns.Count; j++)
            {
                var column = columns[j];

                // Must be built exactly as in BuildStagingDataSql; any difference makes the
                // indexer lookup below fail.
                var sqlCommandParameterName = "@" + context.BulkOperation.CommandParameterPrefixValue
                                                  + (context.BulkOperation.CommandParameterAddRowIndexValue ? index.ToString() + "_" : (index - context.IndexStart).ToString() + "_")
                                                  + j
                                                  + context.BulkOperation.CommandParameterSuffix;

                var value = context.DataReader.GetValue(column.Metadata);

                if (value != null)
                {
                    // Geometry values from NetTopologySuite are converted to SQL Server byte form:
                    // the parameter type is switched to the code passed here and its UDT name is
                    // cleared, and IsGeography chooses the geography or geometry encoding.
                    if (value.GetType().FullName.StartsWith("NetTopologySuite.Geometries."))
                    {
                        var parameter = cmd.Parameters[sqlCommandParameterName];

                        ProviderParameterSetters.SetSqlDbType(bulkOperation, parameter, 21);
                        ProviderParameterSetters.SetUdtTypeName(bulkOperation, parameter, null);

                        value = SqlServerBytesConverter.ToSqlServerBytes(value, column.Metadata.IsGeography);
                    }
                }

                var autoTruncate = bulkOperation.AutoTruncate;
                // Only with AutoTruncate explicitly false are string parameters resized to fit
                // each value.
                if (autoTruncate.HasValue && autoTruncate.Value == false)
                {
                    var sqlDbType = (SqlDbType)column.SchemaColumn.DbType;
                    switch (sqlDbType)
                    {
                        case SqlDbType.Char:
                        case SqlDbType.VarChar:
                        case SqlDbType.NChar:
                        case SqlDbType.NVarChar:
                            {
                                var dataLengthCustomSize = column.SchemaColumn.Size;
                                // -1, the max-length size, is kept as it is.
                                if (dataLengthCustomSize == -1)
                                {
                                    cmd.Parameters[sqlCommandParameterName].Size = dataLengthCustomSize;
                                }
                                else
                                {
                                    if (value == null || value == DBNull.Value)
                                    {
                                        cmd.Parameters[sqlCommandParameterName].Size = dataLengthCustomSize;
                                    }
                                    else
                                    {
                                        var arrayValue = value as Array;
                                        if (arrayValue != null)
                                        {
                                            // The size grows to the value length when that is
                                            // larger, and arrays use their Length. For a column of
                                            // size 10, a 12-character string gets size 12 and a
                                            // 4-character string keeps 10.
                                            dataLengthCustomSize = Math.Max(arrayValue.Length, dataLengthCustomSize);
                                        }
                                        else
                                        {
                                            dataLengthCustomSize = Math.Max(value.ToString().Length, dataLengthCustomSize);
                                        }
                                        cmd.Parameters[sqlCommandParameterName].Size = dataLengthCustomSize;
                                    }
                                }
                            }
                            break;
                    }
                }

                // null becomes DBNull.Value, which ADO.NET needs in order to send SQL NULL.
                cmd.Parameters[sqlCommandParameterName].Value = value == null ? (object)DBNull.Value : value;
            }
        }
    }

    /// <summary>
    /// Sets the current batch bounds. The names include IndexStart when
    /// CommandParameterAddRowIndexValue is set, so context.IndexStart must equal the value used in
    /// BuildStagingIndexSql.
    /// </summary>
    public void BindIndexRangeParameters(BulkContext context, DbCommand cmd)
    {
        var commandIndexStart = "@" + context.BulkOperation.CommandParameterPrefixValue + (context.BulkOperation.CommandParameterAddRowIndexValue ? context.IndexStart.ToString() + "_" : "") + "IndexStart" + context.BulkOperation.CommandParameterSuffix;
        var commandIndexEnd = "@" + context.BulkOperation.CommandParameterPrefixValue + (context.BulkOperation.CommandParameterAddRowIndexValue ? context.IndexStart.ToString() + "_" : "") + "IndexEnd" + context.BulkOperation.CommandParameterSuffix;

        cmd.Parameters[commandIndexStart].Value = context.IndexStart;
        cmd.Parameters[commandIndexEnd].Value = context.IndexEnd;
    }

    /// <summary>
    /// Sets the range to 0 .. int.MaxValue, so the read covers every non-negative index in the temp
    /// table.
    /// </summary>
    public void ResetIndexRangeParameters(BulkContext context, DbCommand cmd)
    {
        var commandIndexStart = "@" + context.BulkOperation.CommandParameterPrefixValue + (context.BulkOperation.CommandParameterAddRowIndexValue ? context.IndexStart.ToString() + "_" : "") + "IndexStart" + context.BulkOperation.CommandParameterSuffix;
        var commandIndexEnd = "@" + context.BulkOperation.CommandParameterPrefixValue + (context.BulkOperation.CommandParameterAddRowIndexValue ? context.IndexStart.ToString() + "_" : "") + "IndexEnd" + context.BulkOperation.CommandParameterSuffix;

        cmd.Parameters[commandIndexStart].Value = 0;
        cmd.Parameters[commandIndexEnd].Value = int.MaxValue;
    }

    public void BindBulkParametersForSynchronize(BulkContext context, DbCommand cmd)
    {
        BindParameters(context, cmd);
    }

    /// <summary>
    /// Builds the extra matched condition: concurrency columns must be equal or both NULL, the
    /// action's match columns must all be equal, at least one diff column must differ, and the
    /// action's AND formula must hold. It is cached on the first non-empty result; for an action
    /// with none of these it is rebuilt, as an empty string, on each call.
    /// </summary>
    public string GetConcurrencyCondition(BulkContext context)
    {
        if (string.IsNullOrEmpty(ConcurrencyCondition))
        {
            // {0} is the destination column (DataType) and {1} the staging column (TableName).
            // Under these formats NULL against NULL counts as equal, and NULL against 5 counts as
            // different.
            const string nullSafeEquals = "((DestinationTable.{0} IS NULL AND StagingTable.{1} IS NULL) OR DestinationTable.{0} = StagingTable.{1})";
            const string nullSafeNotEquals = "((DestinationTable.{0} IS NULL AND StagingTable.{1} IS NOT NULL) OR (DestinationTable.{0} IS NOT NULL AND StagingTable.{1} IS NULL) OR DestinationTable.{0} <> StagingTable.{1})";

            var bulkOperation = context.BulkOperation;

            ConcurrencyCondition = string.Join(" AND ", bulkOperation.Context.ConcurrencyColumns.Select(x => "(DestinationTable." + x.DataType + " = StagingTable." + x.TableName + " OR (DestinationTable." + x.DataType + " IS NULL AND StagingTable." + x.TableName + " IS NULL))"));

            if (string.IsNullOrEmpty(ConcurrencyCondition) == false)
            {
                // The wrapper begins with AND so the result can follow a join or WHEN MATCHED text
                // directly; an empty result stays empty.
                ConcurrencyCondition = " AND ( " + ConcurrencyCondition + " ) ";
            }

            if (bulkOperation.ActionType == BulkOperationActionType.Update)
            {
                if (bulkOperation.Context.UpdateMatchColumns.Count > 0)
                {
                    // Match columns are joined with AND, so every listed column must be equal for
                    // the row to qualify.
                    ConcurrencyCondition = ConcurrencyCondition + " AND (" + string.Join(" AND ", bulkOperation.Context.UpdateMatchColumns.Select(x => string.Format(nullSafeEquals, x.DataType, x.TableName))) + ")";
                }

                if (bulkOperation.Context.UpdateDiffColumns.Count > 0)
                {
                    // Diff columns are joined with OR: with diff columns A and B a row qualifies
                    // when A or B changed, and is skipped when neither did.
                    ConcurrencyCondition = ConcurrencyCondition + " AND (" + string.Join(" OR ", bulkOperation.Context.UpdateDiffColumns.Select(x => string.Format(nullSafeNotEquals, x.DataType, x.TableName))) + ")";
                }

                if (string.IsNullOrEmpty(bulkOperation.UpdateMatchedAndFormulaValue) == false)
                {
                    ConcurrencyCondition = ConcurrencyCondition + " AND ( " + bulkOperation.UpdateMatchedAndFormulaValue + " ) ";
                }
            }
            else if (bulkOperation.ActionType == BulkOperationActionType.Merge)
            {
                if (bulkOperation.Context.MergeMatchColumns.Count > 0)
                {
                    ConcurrencyCondition = ConcurrencyCondition + " AND (" + string.Join(" AND ", bulkOperation.Context.MergeMatchColumns.Select(x => string.Format(nullSafeEquals, x.DataType, x.TableName))) + ")";
                }

                if (bulkOperation.Context.MergeDiffColumns.Count > 0)
                {
                    ConcurrencyCondition = ConcurrencyCondition + " AND (" + string.Join(" OR ", bulkOperation.Context.MergeDiffColumns.Select(x => string.Format(nullSafeNotEquals, x.DataType, x.TableName))) + ")";
                }

                if (string.IsNullOrEmpty(bulkOperation.MergeMatchedAndFormulaValue) == false)
                {
                    ConcurrencyCondition = ConcurrencyCondition + " AND ( " + bulkOperation.MergeMatchedAndFormulaValue + " ) ";
                }
            }
            else if (bulkOperation.ActionType == BulkOperationActionType.Synchronize)
            {
                if (bulkOperation.Context.SynchronizeMatchColumns.Count > 0)
                {
                    ConcurrencyCondition = ConcurrencyCondition + " AND (" + string.Join(" AND ", bulkOperation.Context.SynchronizeMatchColumns.Select(x => string.Format(nullSafeEquals, x.DataType, x.TableName))) + ")";
                }

                if (bulkOperation.Context.SynchronizeDiffColumns.Count > 0)
                {
                    ConcurrencyCondition = ConcurrencyCondition + " AND (" + string.Join(" OR ", bulkOperation.Context.SynchronizeDiffColumns.Select(x => string.Format(nullSafeNotEquals, x.DataType, x.TableName))) + ")";
                }

                if (string.IsNullOrEmpty(bulkOperation.SynchronizeMatchedAndFormulaValue) == false)
                {
                    ConcurrencyCondition = ConcurrencyCondition + " AND ( " + bulkOperation.SynchronizeMatchedAndFormulaValue + " ) ";
                }
            }
            else if (bulkOperation.ActionType == BulkOperationActionType.Delete)
            {
                if (bulkOperation.Context.DeleteMatchColumns.Count > 0)
                {
                    ConcurrencyCondition = ConcurrencyCondition + " AND (" + string.Join(" AND ", bulkOperation.Context.DeleteMatchColumns.Select(x => string.Format(nullSafeEquals, x.DataType, x.TableName))) + ")";
                }

                if (bulkOperation.Context.DeleteDiffColumns.Count > 0)
                {
                    ConcurrencyCondition = ConcurrencyCondition + " AND (" + string.Join(" OR ", bulkOperation.Context.DeleteDiffColumns.Select(x => string.Format(nullSafeNotEquals, x.DataType, x.TableName))) + ")";
                }

                if (string.IsNullOrEmpty(bulkOperation.DeleteMatchedAndFormulaValue) == false)
                {
                    ConcurrencyCondition = ConcurrencyCondition + " AND ( " + bulkOperation.DeleteMatchedAndFormulaValue + " ) ";
                }
            }
        }

        return ConcurrencyCondition;
    }

    /// <summary>
    /// Returns the destination column list for INSERT, built with the same filter and order as
    /// GetInsertStagingNames; the two lists are paired by position, so a filter change must be made
    /// in both.
    /// </summary>
    public string GetInsertColumnNames(BulkContext context)
    {
        if (string.IsNullOrEmpty(InsertColumnNames))
        {
            var bulkOperation = context.BulkOperation;

            // Insert drops IsNotNull columns and IgnoreOnInsert mappings; Merge drops IsIncluded
            // columns and IgnoreOnMergeInsert; Synchronize keeps only non-key columns without
            // IgnoreOnSynchronizeInsert; Update and Delete keep all.
            Func<ColumnMappingState, bool> isInsertColumn = x =>
            {
                if (bulkOperation.ActionType == BulkOperationActionType.Insert &&
                    (x.IsNotNull || x.Mapping != null && x.Mapping.IgnoreOnInsert))
                {
                    return false;
                }

                if (bulkOperation.ActionType == BulkOperationActionType.Merge &&
                    (x.IsIncluded || x.Mapping != null && x.Mapping.IgnoreOnMergeInsert))
                {
                    return false;
                }

                if (bulkOperation.ActionType == BulkOperationActionType.Synchronize)
                {
                    return x.IsKey == false && (x.Mapping == null || x.Mapping.IgnoreOnSynchronizeInsert == false);
                }

                return true;
            };

            // When identity values are kept, the list that includes the identity column is used,
            // so staged identity values are inserted.
            if (bulkOperation.ActionType == BulkOperationActionType.Merge && bulkOperation.MergeKeepIdentityValue ||
                bulkOperation.ActionType == BulkOperationActionType.Synchronize && bulkOperation.SynchronizeKeepidentityValue ||
                bulkOperation.ActionType == BulkOperationActionType.Insert && bulkOperation.InsertKeepIdentityValue)
            {
                // DataType is what this code places on the destination side of every join, so it
                // serves as the destination column name here.
                InsertColumnNames = string.Join(", ", bulkOperation.Context.InsertColumnsWithIdentity.Where(isInsertColumn).Select(x => x.DataType));
            }
            else
            {
                InsertColumnNames = string.Join(", ", bulkOperation.Context.InsertColumns.Where(isInsertColumn).Select(x => x.DataType));
            }
        }

        return InsertColumnNames;
    }

    /// <summary>
    /// Returns the SELECT or VALUES expressions for the inserted columns, one per entry of
    /// GetInsertColumnNames and in the same order.
    /// </summary>
    public string GetInsertStagingNames(BulkContext context)
    {
        if (string.IsNullOrEmpty(InsertStagingNames))
        {
            var bulkOperation = context.BulkOperation;

            List<ColumnMappingState> columns;
            if (bulkOperation.ActionType == BulkOperationActionType.Merge && bulkOperation.MergeKeepIdentityValue ||
                bulkOperation.ActionType == BulkOperationActionType.Synchronize && bulkOperation.SynchronizeKeepidentityValue ||
                bulkOperation.ActionType == BulkOperationActionType.Insert && bulkOperation.InsertKeepIdentityValue)
            {
                columns = bulkOperation.Context.InsertColumnsWithIdentity;
            }
            else
            {
                columns = bulkOperation.Context.InsertColumns;
            }

            InsertStagingNames = string.Join(", ", columns.Where(x =>
            {
                if (bulkOperation.ActionType == BulkOperationActionType.Insert &&
                    (x.IsNotNull || x.Mapping != null && x.Mapping.IgnoreOnInsert))
                {
                    return false;
                }

                if (bulkOperation.ActionType == BulkOperationActionType.Merge &&
                    (x.IsIncluded || x.Mapping != null && x.Mapping.IgnoreOnMergeInsert))
                {
                    return false;
                }

                if (bulkOperation.ActionType == BulkOperationActionType.Synchronize)
                {
                    return x.IsKey == false && (x.Mapping == null || x.Mapping.IgnoreOnSynchronizeInsert == false);
                }

                return true;
            }).Select(x =>
            {
                // An InsertFormula replaces the staged value entirely.
                if (x.Mapping != null && string.IsNullOrEmpty(x.Mapping.InsertFormula) == false)
                {
                    return x.Mapping.InsertFormula;
                }

                // Default handling applies when the operation resolves to Null and the mapping
                // does not override it, or when the mapping itself says Null.
                var useDefaultValue = bulkOperation.DefaultValueResolution == DefaultValueResolutionType.Null && (x.Mapping == null || x.Mapping.DefaultValueResolution == default(DefaultValueResolutionType))
                                      || x.Mapping != null && x.Mapping.DefaultValueResolution == DefaultValueResolutionType.Null;

                if (useDefaultValue == false)
                {
                    return x.TableName;
                }

                // A schema default of DRALAVEL_NO_DEFAULT with no mapping default means the column
                // has no default, so the staged value is used as is.
                if ((x.Mapping == null || string.IsNullOrEmpty(x.Mapping.DefaultValueSql)) && x.SchemaColumn.DefaultValueSql == "DRALAVEL_NO_DEFAULT")
                {
                    return x.TableName;
                }

                var defaultValueResolution = x.Mapping == null || x.Mapping.DefaultValueResolution == default(DefaultValueResolutionType)
                    ? bulkOperation.DefaultValueResolution
                    : x.Mapping.DefaultValueResolution;

                if (defaultValueResolution == DefaultValueResolutionType.Null)
                {
                    // The mapping's default SQL wins over the schema's. Example: staging column
                    // Status with default ('new') gives CASE WHEN Status IS NULL THEN ('new') ELSE
                    // Status END, so a NULL staged value takes the default.
                    var defaultValueSql = x.Mapping != null && string.IsNullOrEmpty(x.Mapping.DefaultValueSql) == false
                        ? x.Mapping.DefaultValueSql
                        : x.SchemaColumn.DefaultValueSql;

                    return string.Format("CASE WHEN {0} IS NULL THEN {1} ELSE {0} END", x.TableName, defaultValueSql);
                }

                throw new Exception("Oops! There is a logic error in the default value resolution: " + defaultValueResolution.ToString());
            }));
        }

        return InsertStagingNames;
    }

    /// <summary>
    /// Destination-side deleted list for plain SELECTs; it is recomputed and stored in
    /// OutputDeletedColumns on every call, and becomes '1' when no column is requested so the
    /// select list stays valid.
    /// </summary>
    public string GetOutputDeletedColumns(BulkContext context)
    {
        OutputDeletedColumns = string.Join(", ", context.BulkOperation.Context.DeletedOutputColumns.Select(x => "DestinationTable." + x.DataType + " AS " + x.TableName));

        if (string.IsNullOrEmpty(OutputDeletedColumns))
        {
            OutputDeletedColumns = "1";
        }

        return OutputDeletedColumns;
    }

    /// <summary>
    /// Deleted list for OUTPUT clauses, recomputed on each call. With an output table it is just
    /// '1', which fills the DRALAVEL_Deleted column, and the real deleted values come from
    /// GetOutputDeletedSelect.
    /// </summary>
    public string GetOutputDeletedAliasedColumns(BulkContext context)
    {
        if (context.BulkOperation.Context.UseOutputTable)
        {
            OutputDeletedColumns = "1";
        }
        else
        {
            OutputDeletedColumns = string.Join(", ", context.BulkOperation.Context.DeletedOutputColumns.Select(x => "DELETED." + x.DataType + " AS " + x.TableName));
        }

        if (string.IsNullOrEmpty(OutputDeletedColumns))
        {
            OutputDeletedColumns = "1";
        }

        return OutputDeletedColumns;
    }

    /// <summary>
    /// Builds the select that captures destination values before the statement runs, joining the
    /// staging source A to the destination B on the primary keys.
    /// </summary>
    public string GetOutputDeletedSelect(BulkContext context)
    {
        if (string.IsNullOrEmpty(OutputDeletedSelect))
        {
            var outputDeleted = string.Join(", ", context.BulkOperation.Context.DeletedOutputColumns.Select(x => "B." + x.DataType + " AS " + x.TableName));

            string primaryKeyJoin;
            // With more than one key, each equality also accepts both sides NULL; with one key it
            // is a plain equality. MergeKeyFormula replaces the staging side here whatever the
            // action.
            if (context.BulkOperation.Context.PrimaryKeys.Count > 1)
            {
                primaryKeyJoin = string.Join(" AND ", context.BulkOperation.Context.PrimaryKeys.Select(x =>
                {
                    if (x.Mapping != null && string.IsNullOrEmpty(x.Mapping.MergeKeyFormula) == false)
                    {
                        return "B." + x.DataType + " = " + x.Mapping.MergeKeyFormula;
                    }

                    return "(B." + x.DataType + " = A." + x.TableName + " OR (B." + x.DataType + " IS NULL AND A." + x.TableName + " IS NULL))";
                }));
            }
            else
            {
                primaryKeyJoin = string.Join(" AND ", context.BulkOperation.Context.PrimaryKeys.Select(x =>
                {
                    if (x.Mapping != null && string.IsNullOrEmpty(x.Mapping.MergeKeyFormula) == false)
                    {
                        return "B." + x.DataType + " = " + x.Mapping.MergeKeyFormula;
                    }

                    return "B." + x.DataType + " = A." + x.TableName;
                }));
            }

            if (string.IsNullOrEmpty(outputDeleted))
            {
                outputDeleted = "1";
            }

            // The concurrency condition is rewritten by text replacement, so DestinationTable and
            // StagingTable inside user formulas are renamed to B and A as well.
            OutputDeletedSelect = SelectOutputDeletedJoinTemplate
                .Replace("@(Model.OutputDeleted)", outputDeleted)
                .Replace("@(Model.PrimaryKeyStagingJoin)", primaryKeyJoin)
                .Replace("@(IsLock)", string.IsNullOrEmpty(context.BulkOperation.TableHintSql) == false ? context.BulkOperation.TableHintSql : context.BulkOperation.UseTableLock ? HoldLockHint : "")
                .Replace("@(Model.ConcurrencyCondition)", GetConcurrencyCondition(context).Replace("DestinationTable", "B").Replace("StagingTable", "A"));
        }

        return OutputDeletedSelect;
    }

    /// <summary>
    /// Builds the select run after the statement, reading the stored destination values for the
    /// rows recorded in the output table, joined on OutputKeyColumns.
    /// </summary>
    public string GetOutputInsertedSelect(BulkContext context)
    {
        if (string.IsNullOrEmpty(OutputInsertedSelect))
        {
            var outputInserted = string.Join(", ", context.BulkOperation.Context.InsertedOutputColumns.Select(x => "B." + x.DataType + " AS " + x.TableName));

            string primaryKeyJoin;
            // One key uses plain equality; several keys also match when both sides are NULL.
            if (context.BulkOperation.Context.OutputKeyColumns.Count == 1)
            {
                primaryKeyJoin = string.Join(" AND ", context.BulkOperation.Context.OutputKeyColumns.Select(x => "A." + x.EscapedName + " = B." + x.EscapedName));
            }
            else
            {
                primaryKeyJoin = string.Join(" AND ", context.BulkOperation.Context.OutputKeyColumns.Select(x => "(A." + x.EscapedName + " = B." + x.EscapedName + " OR (A." + x.EscapedName + " IS NULL AND B." + x.EscapedName + " IS NULL))"));
            }

            if (string.IsNullOrEmpty(outputInserted))
            {
                outputInserted = "1";
            }

            var cmdOutputTableSql = context.BulkOperation.Context.SchemaInfo.UseTableVariable ? SelectOutputInsertedVariableJoinTemplate : SelectOutputInsertedJoinTemplate;

            OutputInsertedSelect = cmdOutputTableSql
                .Replace("@(Model.OutputInserted)", outputInserted)
                .Replace("@(Model.PrimaryKeyStagingJoin)", primaryKeyJoin)
                .Replace("@(IsLock)", string.IsNullOrEmpty(context.BulkOperation.TableHintSql) == false ? context.BulkOperation.TableHintSql : context.BulkOperation.UseTableLock ? HoldLockHint : "");
        }

        return OutputInsertedSelect;
    }

    /// <summary>
    /// With an output table, OUTPUT carries only the key columns, which the output table definition
    /// also lists; otherwise it carries every requested column aliased to its staging name. '1'
    /// stands in when the list is empty.
    /// </summary>
    public string GetOutputInsertedColumns(BulkContext context)
    {
        if (string.IsNullOrEmpty(OutputInsertedColumns))
        {
            if (context.BulkOperation.Context.UseOutputTable)
            {
                OutputInsertedColumns = string.Join(", ", context.BulkOperation.Context.OutputKeyColumns.Select(x => "INSERTED." + x.EscapedName));
            }
            else
            {
                OutputInsertedColumns = string.Join(", ", context.BulkOperation.Context.InsertedOutputColumns.Select(x => "INSERTED." + x.DataType + " AS " + x.TableName));
            }

            if (string.IsNullOrEmpty(OutputInsertedColumns))
            {
                OutputInsertedColumns = "1";
            }
        }

        return OutputInsertedColumns;
    }

    /// <summary>
    /// Builds the output table definition and caches it on the first call. The includeDeleted and
    /// includeInserted flags of that first call decide the columns for every later call. [$action]
    /// and DRALAVEL_Index always come first, matching the first two items of every OUTPUT clause.
    /// </summary>
    public string GetTemporaryTableDefinition(BulkContext context, bool includeDeleted, bool includeInserted)
    {
        if (string.IsNullOrEmpty(TemporaryTableDefinition))
        {
            var schemaInfo = context.BulkOperation.Context.SchemaInfo;
            var sqlCommand = schemaInfo.IsSqlAzure
                ? CreateTempTablePrimaryKeyTemplate
                : schemaInfo.UseTableVariable
                    ? DeclareTempTableVariableTemplate
                    : CreateTempTableTemplate;

            // Example: an update with an output table and key Id gives [$action], DRALAVEL_Index,
            // DRALAVEL_Deleted, Id <type>, matching OUTPUT $action, StagingTable.DRALAVEL_Index,
            // 1, INSERTED.Id column by column.
            var columns = new List<string>();
            columns.Add("[$action] VARCHAR(100) NULL");
            columns.Add("DRALAVEL_Index INT NULL");

            if (includeDeleted)
            {
                if (context.BulkOperation.Context.DeletedOutputColumns != null)
                {
                    // With an output table one DRALAVEL_Deleted column receives the '1' from
                    // GetOutputDeletedAliasedColumns, since the deleted values are read
                    // separately.
                    if (context.BulkOperation.Context.UseOutputTable)
                    {
                        columns.Add("DRALAVEL_Deleted INT NULL");
                    }
                    else if (context.BulkOperation.Context.DeletedOutputColumns.Count > 0)
                    {
                        columns.AddRange(context.BulkOperation.Context.DeletedOutputColumns.Select(x => x.TableName + " " + x.SchemaColumn.SqlTypeName));
                    }
                    else
                    {
                        // One placeholder column also when no deleted column is requested,
                        // matching the '1' emitted in that case.
                        columns.Add("DRALAVEL_Deleted INT NULL");
                    }
                }
            }

            if (includeInserted)
            {
                if (context.BulkOperation.Context.InsertedOutputColumns != null)
                {
                    if (context.BulkOperation.Context.UseOutputTable)
                    {
                        // Key columns use EscapedName and SqlTypeName of the key itself, the same
                        // names GetOutputInsertedColumns writes after INSERTED.
                        columns.AddRange(context.BulkOperation.Context.OutputKeyColumns.Select(x => x.EscapedName + " " + x.SqlTypeName));
                    }
                    else if (context.BulkOperation.Context.InsertedOutputColumns.Count > 0)
                    {
                        columns.AddRange(context.BulkOperation.Context.InsertedOutputColumns.Select(x => x.TableName + " " + x.SchemaColumn.SqlTypeName));
                    }
                    else
                    {
                        // Placeholder column for the '1' that GetOutputInsertedColumns emits when
                        // its list is empty.
                        columns.Add("DRALAVEL_Inserted INT NULL");
                    }
                }
            }

            sqlCommand = sqlCommand.Replace("@(Model.TemporaryTableColumnCreate)", string.Join(", ", columns));
            TemporaryTableDefinition = sqlCommand;
        }

        return TemporaryTableDefinition;
    }

    /// <summary>
    /// A table variable cannot be dropped, so its rows are deleted instead; a real table is
    /// dropped.
    /// </summary>
    public string GetClearTemporaryTableSql(BulkContext context)
    {
        if (string.IsNullOrEmpty(ClearTemporaryTableSql))
        {
            ClearTemporaryTableSql = context.BulkOperation.Context.SchemaInfo.UseTableVariable ? DeleteTempTableVariableRowsTemplate : DropTempTableTemplate;
        }

        return ClearTemporaryTableSql;
    }

    /// <summary>
    /// Returns the destination-to-staging key join for the current action, cached per action.
    /// Example: keys A and B give two key conditions joined by AND, each built by
    /// GetPrimaryKeyJoinCondition when null checks are on.
    /// </summary>
    public string GetPrimaryKeyStagingJoin(BulkContext context)
    {
        var bulkOperation = context.BulkOperation;
        var primaryKeys = bulkOperation.Context.PrimaryKeys;

        if (bulkOperation.ActionType == BulkOperationActionType.Insert)
        {
            if (string.IsNullOrEmpty(InsertPrimaryKeyJoin))
            {
                // Composite keys with null checks enabled go through GetPrimaryKeyJoinCondition; a
                // single key, or checks disabled, uses plain equality.
                if (bulkOperation.DisablePrimaryKeyNullCheck == false && primaryKeys.Count > 1)
                {
                    InsertPrimaryKeyJoin = string.Join(" AND ", primaryKeys.Select(x => GetPrimaryKeyJoinCondition(context, x)));
                }
                else
                {
                    // Insert has no per-key formula in this branch.
                    InsertPrimaryKeyJoin = string.Join(" AND ", primaryKeys.Select(x => "DestinationTable." + x.DataType + " = StagingTable." + x.TableName));
                }

                if (string.IsNullOrEmpty(bulkOperation.InsertPrimaryKeyAndFormula) == false)
                {
                    // The action's AND formula is appended in parentheses, after all key
                    // conditions.
                    InsertPrimaryKeyJoin = InsertPrimaryKeyJoin + " AND ( " + bulkOperation.InsertPrimaryKeyAndFormula + " )";
                }
            }

            return InsertPrimaryKeyJoin;
        }

        if (bulkOperation.ActionType == BulkOperationActionType.Update)
        {
            if (string.IsNullOrEmpty(UpdatePrimaryKeyJoin))
            {
                if (bulkOperation.DisablePrimaryKeyNullCheck == false && primaryKeys.Count > 1)
                {
                    UpdatePrimaryKeyJoin = string.Join(" AND ", primaryKeys.Select(x => GetPrimaryKeyJoinCondition(context, x)));
                }
                else
                {
                    UpdatePrimaryKeyJoin = string.Join(" AND ", primaryKeys.Select(x =>
                        x.Mapping != null && string.IsNullOrEmpty(x.Mapping.UpdateKeyFormula) == false
                            ? "DestinationTable." + x.DataType + " = " + x.Mapping.UpdateKeyFormula
                            : "DestinationTable." + x.DataType + " = StagingTable." + x.TableName));
                }

                if (string.IsNullOrEmpty(bulkOperation.UpdatePrimaryKeyAndFormula) == false)
                {
                    UpdatePrimaryKeyJoin = UpdatePrimaryKeyJoin + " AND ( " + bulkOperation.UpdatePrimaryKeyAndFormula + " )";
                }
            }

            return UpdatePrimaryKeyJoin;
        }

        if (bulkOperation.ActionType == BulkOperationActionType.Delete)
        {
            if (string.IsNullOrEmpty(DeletePrimaryKeyJoin))
            {
                if (bulkOperation.DisablePrimaryKeyNullCheck == false && primaryKeys.Count > 1)
                {
                    DeletePrimaryKeyJoin = string.Join(" AND ", primaryKeys.Select(x => GetPrimaryKeyJoinCondition(context, x)));
                }
                else
                {
                    DeletePrimaryKeyJoin = string.Join(" AND ", primaryKeys.Select(x =>
                        x.Mapping != null && string.IsNullOrEmpty(x.Mapping.DeleteKeyFormula) == false
                            ? "DestinationTable." + x.DataType + " = " + x.Mapping.DeleteKeyFormula
                            : "DestinationTable." + x.DataType + " = StagingTable." + x.TableName));
                }

                if (string.IsNullOrEmpty(bulkOperation.DeletePrimaryKeyAndFormula) == false)
                {
                    DeletePrimaryKeyJoin = DeletePrimaryKeyJoin + " AND ( " + bulkOperation.DeletePrimaryKeyAndFormula + " )";
                }
            }

            return DeletePrimaryKeyJoin;
        }

        if (bulkOperation.ActionType == BulkOperationActionType.Merge)
        {
            if (string.IsNullOrEmpty(MergePrimaryKeyJoin))
            {
                if (bulkOperation.DisablePrimaryKeyNullCheck == false && primaryKeys.Count > 1)
                {
                    MergePrimaryKeyJoin = string.Join(" AND ", primaryKeys.Select(x => GetPrimaryKeyJoinCondition(context, x)));
                }
                else
                {
                    MergePrimaryKeyJoin = string.Join(" AND ", primaryKeys.Select(x =>
                        x.Mapping != null && string.IsNullOrEmpty(x.Mapping.MergeKeyFormula) == false
                            ? "DestinationTable." + x.DataType + " = " + x.Mapping.MergeKeyFormula
                            : "DestinationTable." + x.DataType + " = StagingTable." + x.TableName));
                }

                if (string.IsNullOrEmpty(bulkOperation.MergePrimaryKeyAndFormula) == false)
                {
                    MergePrimaryKeyJoin = MergePrimaryKeyJoin + " AND ( " + bulkOperation.MergePrimaryKeyAndFormula + " )";
                }
            }

            return MergePrimaryKeyJoin;
        }

        if (bulkOperation.ActionType == BulkOperationActionType.Synchronize)
        {
            if (string.IsNullOrEmpty(SynchronizePrimaryKeyJoin))
            {
                if (bulkOperation.DisablePrimaryKeyNullCheck == false && primaryKeys.Count > 1)
                {
                    SynchronizePrimaryKeyJoin = string.Join(" AND ", primaryKeys.Select(x => GetPrimaryKeyJoinCondition(context, x)));
                }
                else
                {
                    // Synchronize appends no AND formula here; its callers add
                    // SynchronizePrimaryKeyAndFormulaMerge or
                    // SynchronizePrimaryKeyAndFormulaDelete themselves.
                    SynchronizePrimaryKeyJoin = string.Join(" AND ", primaryKeys.Select(x =>
                        x.Mapping != null && string.IsNullOrEmpty(x.Mapping.SynchronizeKeyFormula) == false
                            ? "DestinationTable." + x.DataType + " = " + x.Mapping.SynchronizeKeyFormula
                            : "DestinationTable." + x.DataType + " = StagingTable." + x.TableName));
                }
            }

            return SynchronizePrimaryKeyJoin;
        }

        // Only the five action types handled above are accepted.
        throw new Exception("Unsupported Action!!!");
    }

    /// <summary>
    /// Builds one key's join term: the action's primary-key formula as the staging side when one is
    /// set; otherwise an equality that also accepts two NULLs when the schema column is IsIncluded,
    /// else plain equality. The switch has no Insert case, so for Insert the formula stays empty.
    /// </summary>
    public string GetPrimaryKeyJoinCondition(BulkContext context, ColumnMappingState column)
    {
        var formula = "";

        if (column.Mapping != null)
        {
            switch (context.BulkOperation.ActionType)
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

        if (string.IsNullOrEmpty(formula))
        {
            if (column.SchemaColumn != null && column.SchemaColumn.IsIncluded)
            {
                return "(DestinationTable." + column.DataType + " = StagingTable." + column.TableName + " OR (DestinationTable." + column.DataType + " IS NULL AND StagingTable." + column.TableName + " IS NULL))";
            }

            return "DestinationTable." + column.DataType + " = StagingTable." + column.TableName;
        }

        return "DestinationTable." + column.DataType + " = " + formula;
    }

    /// <summary>
    /// Only Synchronize uses a subset; other actions throw. ColumnSynchronizeDeleteKeySubsetFormulaValue takes precedence over the
    /// subset columns.
    /// </summary>
    public string GetSubsetJoinCondition(BulkContext context)
    {
        // Subset joins are built only for Synchronize.
        if (context.BulkOperation.ActionType != BulkOperationActionType.Synchronize)
        {
            throw new Exception("Unsupported Action!!!");
        }

        if (string.IsNullOrEmpty(SubsetPrimaryKeyJoin))
        {
            if (string.IsNullOrEmpty(context.BulkOperation.ColumnSynchronizeDeleteKeySubsetFormulaValue) == false)
            {
                // The formula becomes the whole condition and is not combined with the subset
                // columns.
                SubsetPrimaryKeyJoin = context.BulkOperation.ColumnSynchronizeDeleteKeySubsetFormulaValue;
            }
            else if (context.BulkOperation.Context.SubsetColumns.Count > 1)
            {
                SubsetPrimaryKeyJoin = string.Join(" AND ", context.BulkOperation.Context.SubsetColumns.Select(x => GetPrimaryKeyJoinCondition(context, x)));
            }
            else
            {
                SubsetPrimaryKeyJoin = string.Join(" AND ", context.BulkOperation.Context.SubsetColumns.Select(x =>
                    x.Mapping != null && string.IsNullOrEmpty(x.Mapping.SynchronizeKeyFormula) == false
                        ? "DestinationTable." + x.DataType + " = " + x.Mapping.SynchronizeKeyFormula
                        : "DestinationTable." + x.DataType + " = StagingTable." + x.TableName));
            }
        }

        return SubsetPrimaryKeyJoin;
    }

    /// <summary>
    /// Builds the column list for SELECT TOP 0 INTO. Columns with defaults or identity become
    /// literals so the copy takes no default or identity property from the destination. For Delete
    /// the result is aliased by TableName; for the other actions the default and identity literals
    /// are aliased by TableName too.
    /// </summary>
    public string GetTemporaryColumnNames(BulkContext context)
    {
        if (context.BulkOperation.ActionType == BulkOperationActionType.Delete)
        {
            if (string.IsNullOrEmpty(DeleteTemporaryColumnNames))
            {
                var columns = context.BulkOperation.Context.CustomDeleteColumns.Count > 0 ? context.BulkOperation.Context.CustomDeleteColumns : context.BulkOperation.Context.DeleteColumns;

                DeleteTemporaryColumnNames = string.Join(", ", columns.Select(x =>
                {
                    if (x.HasDefault)
                    {
                        // Delete writes 0 here while other actions write 1; either literal gives
                        // an INT column in the cloned table.
                        return "0 AS " + x.TableName;
                    }

                    if (x.SchemaColumn != null && x.SchemaColumn.IsIdentity)
                    {
                        return "CONVERT(INT, 1) AS " + x.TableName;
                    }

                    return x.DataType + " AS " + x.TableName;
                }));
            }

            return DeleteTemporaryColumnNames;
        }

        if (string.IsNullOrEmpty(TemporaryColumnNames))
        {
            TemporaryColumnNames = string.Join(", ", context.BulkOperation.Context.StagingColumns.Select(x =>
            {
                if (x.HasDefault)
                {
                    return "1 AS " + x.TableName;
                }

                if (x.SchemaColumn != null && x.SchemaColumn.IsIdentity)
                {
                    return "CONVERT(INT, 1) AS " + x.TableName;
                }

                return x.DataType + " AS " + x.TableName;
            }));
        }

        return TemporaryColumnNames;
    }

    /// <summary>
    /// Returns 'name type' pairs for CREATE TABLE and DECLARE TABLE, in the same order as the
    /// staged column list.
    /// </summary>
    public string GetTemporaryColumnDefinitions(BulkContext context)
    {
        if (context.BulkOperation.ActionType == BulkOperationActionType.Delete)
        {
            if (string.IsNullOrEmpty(DeleteTemporaryColumnNames))
            {
                var columns = context.BulkOperation.Context.CustomDeleteColumns.Count > 0 ? context.BulkOperation.Context.CustomDeleteColumns : context.BulkOperation.Context.DeleteColumns;

                DeleteTemporaryColumnNames = string.Join(", ", columns.Select(x => x.TableName + " " + x.SchemaColumn.SqlTypeName));
            }

            return DeleteTemporaryColumnNames;
        }

        if (string.IsNullOrEmpty(TemporaryColumnNames))
        {
            TemporaryColumnNames = string.Join(", ", context.BulkOperation.Context.StagingColumns.Select(x => x.TableName + " " + x.SchemaColumn.SqlTypeName));
        }

        return TemporaryColumnNames;
    }

    /// <summary>
    /// Builds the extra condition for WHEN NOT MATCHED or WHERE per action; it starts with AND or
    /// is empty, and is cached per action against null, so an empty result is also kept.
    /// </summary>
    public string GetInsertNotMatchedAndClause(BulkContext context)
    {
        var bulkOperation = context.BulkOperation;

        if (bulkOperation.ActionType == BulkOperationActionType.Insert)
        {
            if (InsertNotMatchedAnd == null)
            {
                if (bulkOperation.AllowDuplicateKeysValue && bulkOperation.Context.PrimaryKeys.Count > 0)
                {
                    var columns = bulkOperation.InsertKeepIdentityValue ? bulkOperation.Context.InsertColumnsWithIdentity : bulkOperation.Context.InsertColumns;

                    // Added only when every primary key is among the insert columns. Example:
                    // staged rows with Id 5 at indexes 2 and 4 plus one row with Id NULL: index 4
                    // has row number 1 and is kept, index 2 is dropped, and the NULL-key row
                    // passes through the IS NULL alternative.
                    if (bulkOperation.Context.PrimaryKeys.All(key => columns.Exists(x => key.SchemaColumn == x.SchemaColumn)))
                    {
                        var sb = new StringBuilder();
                        // The leading space and AND let the clause follow WHEN NOT MATCHED or
                        // WHERE 1 = 1 directly; AppendLine makes it span several lines.
                        sb.AppendLine(" AND (DRALAVEL_Row_Number = 1 OR (");
                        sb.AppendLine(string.Join(" AND ", bulkOperation.Context.PrimaryKeys.Select(x => "StagingTable." + x.TableName + " IS NULL")));
                        sb.AppendLine("))");
                        InsertNotMatchedAnd = sb.ToString();
                    }
                }

                if (string.IsNullOrEmpty(bulkOperation.InsertNotMatchedAndFormula) == false)
                {
                    // The formula is appended after any row-number clause, so both must hold.
                    InsertNotMatchedAnd = InsertNotMatchedAnd + " AND ( " + bulkOperation.InsertNotMatchedAndFormula + " ) ";
                }
                else
                {
                    InsertNotMatchedAnd = InsertNotMatchedAnd ?? "";
                }
            }

            return InsertNotMatchedAnd;
        }

        if (bulkOperation.ActionType == BulkOperationActionType.Merge)
        {
            if (MergeNotMatchedAnd == null)
            {
                if (bulkOperation.AllowDuplicateKeysValue && bulkOperation.Context.PrimaryKeys.Count > 0)
                {
                    var columns = bulkOperation.MergeKeepIdentityValue ? bulkOperation.Context.InsertColumnsWithIdentity : bulkOperation.Context.InsertColumns;

                    if (bulkOperation.Context.PrimaryKeys.All(key => columns.Exists(x => key.SchemaColumn == x.SchemaColumn)))
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(" AND (DRALAVEL_Row_Number = 1 OR (");
                        sb.AppendLine(string.Join(" AND ", bulkOperation.Context.PrimaryKeys.Select(x => "StagingTable." + x.TableName + " IS NULL")));
                        sb.AppendLine("))");
                        MergeNotMatchedAnd = sb.ToString();
                    }
                }

                if (string.IsNullOrEmpty(bulkOperation.MergeNotMatchedAndFormula) == false)
                {
                    MergeNotMatchedAnd = MergeNotMatchedAnd + " AND ( " + bulkOperation.MergeNotMatchedAndFormula + " ) ";
                }
                else
                {
                    MergeNotMatchedAnd = MergeNotMatchedAnd ?? "";
                }
            }

            return MergeNotMatchedAnd;
        }

        if (bulkOperation.ActionType == BulkOperationActionType.Synchronize)
        {
            if (SynchronizeNotMatchedAnd == null)
            {
                if (bulkOperation.AllowDuplicateKeysValue && bulkOperation.Context.PrimaryKeys.Count > 0)
                {
                    var columns = bulkOperation.SynchronizeKeepidentityValue ? bulkOperation.Context.InsertColumnsWithIdentity : bulkOperation.Context.InsertColumns;

                    if (bulkOperation.Context.PrimaryKeys.All(key => columns.Exists(x => key.SchemaColumn == x.SchemaColumn)))
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(" AND (DRALAVEL_Row_Number = 1 OR (");
                        sb.AppendLine(string.Join(" AND ", bulkOperation.Context.PrimaryKeys.Select(x => "StagingTable." + x.TableName + " IS NULL")));
                        sb.AppendLine("))");
                        SynchronizeNotMatchedAnd = sb.ToString();
                    }
                }

                if (string.IsNullOrEmpty(bulkOperation.SynchronizeNotMatchedAndFormula) == false)
                {
                    SynchronizeNotMatchedAnd = SynchronizeNotMatchedAnd + " AND ( " + bulkOperation.SynchronizeNotMatchedAndFormula + " ) ";
                }
                else
                {
                    SynchronizeNotMatchedAnd = SynchronizeNotMatchedAnd ?? "";
                }
            }

            return SynchronizeNotMatchedAnd;
        }

        throw new Exception("Unsupported Action!!!");
    }

    /// <summary>
    /// Builds the SET list for update branches, with a filter per action and one expression per
    /// column.
    /// </summary>
    public string GetUpdateSetStagingNames(BulkContext context)
    {
        if (string.IsNullOrEmpty(UpdateSetStagingNames))
        {
            var bulkOperation = context.BulkOperation;
            var actionType = bulkOperation.ActionType;

            // Update drops IsReadOnly and IgnoreOnUpdate columns; Merge drops IsSkipped and
            // IgnoreOnMergeUpdate; Synchronize keeps columns that are not IsGenerated and have no
            // IgnoreOnSynchronizeUpdate; Insert and Delete keep all.
            UpdateSetStagingNames = string.Join(", ", bulkOperation.Context.UpdateColumns.Where(x =>
            {
                if (actionType == BulkOperationActionType.Update &&
                    (x.IsReadOnly || x.Mapping != null && x.Mapping.IgnoreOnUpdate))
                {
                    return false;
                }

                if (actionType == BulkOperationActionType.Merge &&
                    (x.IsSkipped || x.Mapping != null && x.Mapping.IgnoreOnMergeUpdate))
                {
                    return false;
                }

                if (actionType == BulkOperationActionType.Synchronize)
                {
                    return x.IsGenerated == false && (x.Mapping == null || x.Mapping.IgnoreOnSynchronizeUpdate == false);
                }

                return true;
            }).Select(x =>
            {
                // UpdateFormula wins over every coalesce option.
                if (x.Mapping != null && string.IsNullOrEmpty(x.Mapping.UpdateFormula) == false)
                {
                    return x.DataType + " = " + x.Mapping.UpdateFormula;
                }

                // Staging-first coalesce: a NULL staged value keeps the destination value, so
                // staged NULL with destination 'Ann' leaves 'Ann'. This test runs before the
                // destination-first one, so a column matching both uses staging first.
                if (x.Mapping != null && x.Mapping.FormulaType == ColumnMappingFormulaType.UpdateIfNotNull ||
                    actionType == BulkOperationActionType.Update && bulkOperation.OnUpdateUseCoalesce ||
                    actionType == BulkOperationActionType.Merge && bulkOperation.OnMergeUpdateUseCoalesce ||
                    actionType == BulkOperationActionType.Synchronize && bulkOperation.OnSynchronizeUpdateUseCoalesce ||
                    actionType == BulkOperationActionType.Update && x.IsDirty ||
                    actionType == BulkOperationActionType.Merge && x.IsFlagged ||
                    actionType == BulkOperationActionType.Synchronize && x.IsHidden)
                {
                    return x.DataType + " = ISNULL(StagingTable." + x.TableName + ", DestinationTable." + x.DataType + ")";
                }

                if (actionType == BulkOperationActionType.Update && bulkOperation.OnUpdateUseCoalesceDestination ||
                    actionType == BulkOperationActionType.Merge && bulkOperation.OnMergeUpdateUseCoalesceDestination ||
                    actionType == BulkOperationActionType.Synchronize && bulkOperation.OnSynchronizeUpdateUseCoalesceDestination ||
                    actionType == BulkOperationActionType.Update && x.IsLocked ||
                    actionType == BulkOperationActionType.Merge && x.IsMergeCoalesceDestination ||
                    actionType == BulkOperationActionType.Synchronize && x.IsVisible)
                {
                    // Destination-first coalesce: the staged value is used only where the
                    // destination is NULL, so destination 'Ann' with staged 'Bob' stays 'Ann'.
                    return x.DataType + " = ISNULL(DestinationTable." + x.DataType + ", StagingTable." + x.TableName + ")";
                }

                // Default: the staged value overwrites the destination, NULL included.
                return x.DataType + " = StagingTable." + x.TableName;
            }));
        }

        return UpdateSetStagingNames;
    }
}
