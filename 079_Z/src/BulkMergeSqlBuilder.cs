/*
 * Builds the SQL text for bulk insert, update, delete and output-reading steps by filling
 * "@(Model.X)" placeholders in fixed templates with string.Replace, and fills the parameters those
 * texts use. Each Build method turns a template into command text, mostly through
 * ResolveCommandText. That method substitutes the staging rows in one of two ways: as a UNION ALL
 * of one-row SELECTs with one parameter per cell, or as a ZZZ_INDEX range read from a temporary
 * table with two parameters. The Execute and Set methods then assign values to those same
 * parameters by name, so both sides must run with the same context settings and batch range.
 * Column lists, joins and whole statement skeletons are cached in public string fields on first
 * use, so one instance serves one table, mapping and action shape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;


/// <summary>
/// Methods here write only command text, parameters and this class's cache fields. The only other
/// state they change is in SetParametersFromRows, which moves the context's data record forward and
/// may fill its value dictionary.
/// </summary>
class BulkMergeSqlBuilder
{
    /// <summary>
    /// Called once for each value parameter built in BuildValuesCommandText, with the new parameter
    /// and either ParameterDbTypeCode or the mapped column's DbType. The field is public, so the
    /// binder set by the constructor can be swapped before any command is built.
    /// </summary>
    public Action<DbParameter, object> ParameterBinder;
    /// <summary>
    /// Put in front of every ParameterName, while the SQL text always writes a literal colon before
    /// the name. With the default ":" the two agree, which is what the name lookups in
    /// SetParametersFromRows and SetIndexRangeParameters rely on.
    /// </summary>
    public string ParameterPrefix = ":";
    /// <summary>
    /// Passed to ParameterBinder in place of the schema type whenever a mapped column's DbType
    /// renders as "Int".
    /// </summary>
    public int ParameterDbTypeCode = 112;
    /// <summary>
    /// SQL Server statements that switch explicit identity values on and off for the destination
    /// table; the table placeholder stays open for later replacement.
    /// </summary>
    internal const string IdentityInsertOnSql = @"SET IDENTITY_INSERT @(Model.DestinationTableName) ON";
    internal const string IdentityInsertOffSql = @"SET IDENTITY_INSERT @(Model.DestinationTableName) OFF";
    /// <summary>
    /// Mapping document template whose placeholders take the destination table, the entity type and
    /// prebuilt column mapping elements.
    /// </summary>
    internal const string LinqToSqlMappingXml = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<Database Name=\"ZZZ_Projects\" xmlns=\"http://schemas.microsoft.com/linqtosql/mapping/2007\">\r\n\t<Table Name=\"@(Model.DestinationTableName)\" Member=\"@(Model.EntityType)\">\r\n\t\t<Type Name=\"@(Model.EntityType)\">\r\n\t\t\t@(Model.ColumnMappings)\r\n\t\t</Type>\r\n\t</Table>\r\n</Database>";
    /// <summary>
    /// Removes at most BatchSize destination rows that have no key match among the staging rows.
    /// Removing more than one batch therefore takes repeated runs.
    /// </summary>
    internal const string DeleteNotInStagingSql =
@"DELETE TOP (@(Model.BatchSize)) FROM DestinationTable
FROM @(Model.DestinationTableName) AS DestinationTable
WHERE NOT EXISTS (SELECT 1 FROM (
@(Model.StagingTable)
) AS StagingTable 
WHERE @(Model.PrimaryKeyStagingJoin))
;";
    /// <summary>
    /// Same delete with an OUTPUT list. ZZZ_INDEX is fixed at -1 because a removed row has no
    /// source row, so readers can tell these rows apart from rows tied to an input index.
    /// </summary>
    internal const string DeleteNotInStagingOutputSql =
@"DELETE TOP (@(Model.BatchSize)) FROM DestinationTable
OUTPUT
    'DELETE' AS [$action],
    -1 AS ZZZ_INDEX,
    @(Model.OutputDeleted)
FROM @(Model.DestinationTableName) AS DestinationTable
WHERE NOT EXISTS (SELECT 1 FROM (
@(Model.StagingTable)
) AS StagingTable 
WHERE @(Model.PrimaryKeyStagingJoin))
;";
    /// <summary>
    /// Deletes each destination row whose own rowid equals that of a destination row joined to the
    /// staging keys. The rowid condition ties the EXISTS subquery to the row being deleted; without
    /// it, a single match anywhere would make EXISTS true for every row.
    /// </summary>
    internal const string DeleteExistsJoinSql =
@"DELETE  FROM @(Model.DestinationTableName) 
WHERE EXISTS (
    SELECT 1 FROM @(Model.DestinationTableName) DestinationTable
    INNER JOIN (
            @(Model.StagingTable)
        ) StagingTable ON
        @(Model.PrimaryKeyStagingJoin)
        AND @(Model.DestinationTableName).rowid = DestinationTable.rowid
)";
    internal const string InsertSelectSql =
@"INSERT  INTO @(Model.DestinationTableName)
(@(Model.InsertColumnNames))
SELECT  @(Model.InsertStagingNames)
FROM    (@(Model.StagingTable))";
    /// <summary>
    /// Inserts each staging row into the destination and, in the same statement, records its
    /// ZZZ_INDEX beside the sequence's currval in the identity table. Generated keys can then be
    /// joined back to source rows by sequence number.
    /// </summary>
    internal const string InsertAllIdentitySql =
@"
INSERT ALL
  INTO @(Model.DestinationTableName) (@(Model.InsertColumnNames))
  VALUES (@(Model.InsertColumnNames))
  INTO ""@(Model.IdentityTableName)"" (ZZZ_INDEX, SEQUENCE_NUMBER) VALUES (""ZZZ_INDEX"", @(Model.SequenceName).currval)
SELECT  ""ZZZ_INDEX"", @(Model.InsertStagingNames)
FROM    (@(Model.StagingTable))";
    /// <summary>
    /// Variant for tables without insert column mappings: each staging row yields one destination
    /// row of defaults plus one identity-table row.
    /// </summary>
    internal const string InsertAllDefaultIdentitySql =
@"
INSERT ALL
  INTO @(Model.DestinationTableName) (@(Model.FirstColumn)) VALUES (default)
  INTO ""@(Model.IdentityTableName)"" (ZZZ_INDEX, SEQUENCE_NUMBER) VALUES (""ZZZ_INDEX"", @(Model.SequenceName).currval)
SELECT  ""ZZZ_INDEX""
FROM    (@(Model.StagingTable))";
    /// <summary>
    /// Inserts a single row of defaults through one named column. It has no staging slot.
    /// </summary>
    internal const string InsertDefaultSql = @"INSERT INTO @(Model.DestinationTableName) (@(Model.FirstColumn)) VALUES (default)";
    internal const string InsertAllDefaultIdentityOutputSql =
@"
INSERT ALL
  INTO @(Model.DestinationTableName) (@(Model.FirstColumn)) VALUES (default)
  INTO ""@(Model.IdentityTableName)"" (ZZZ_INDEX, SEQUENCE_NUMBER) VALUES (""ZZZ_INDEX"", @(Model.SequenceName).currval)
SELECT  ""ZZZ_INDEX"", @(Model.InsertStagingNames)
FROM    (@(Model.StagingTable))";
    /// <summary>
    /// Tuple update. The subquery takes new values from the matching staging row. The EXISTS guard
    /// limits the update to destination rows that have a match, because a subquery returning no row
    /// would set the listed columns to NULL. A single Replace fills both staging slots with the
    /// same text.
    /// </summary>
    internal const string UpdateSetSubquerySql =
@"UPDATE  @(Model.DestinationTableName) DestinationTable
SET     (@(Model.UpdateSetFields)) = (
    SELECT @(Model.UpdateSetValues)
    FROM  (
              @(Model.StagingTable)
          ) StagingTable 
    WHERE
     @(Model.PrimaryKeyStagingJoin)
)
WHERE EXISTS (SELECT 1
             FROM (
                      @(Model.StagingTable)
                  ) StagingTable
             WHERE
             @(Model.PrimaryKeyStagingJoin))
";
    /// <summary>
    /// Anti-join insert: only staging rows whose key has no destination match are inserted, so keys
    /// already present are skipped.
    /// </summary>
    internal const string InsertNotExistsSql =
@"
        INSERT INTO @(Model.DestinationTableName) (@(Model.InsertColumnNames))
        SELECT  @(Model.InsertStagingNames)
        FROM    (@(Model.StagingTable)) StagingTable
        WHERE NOT EXISTS (SELECT 1 FROM  @(Model.DestinationTableName) DestinationTable 
        WHERE @(Model.PrimaryKeyStagingJoin))
        ";
    /// <summary>
    /// Anti-join form of the identity-tracking insert: rows whose key already exists are neither
    /// inserted nor recorded in the identity table.
    /// </summary>
    internal const string InsertAllNotExistsSql =
@"
        INSERT ALL
          INTO @(Model.DestinationTableName) (@(Model.InsertColumnNames))
          VALUES (@(Model.InsertColumnNames))
          INTO ""@(Model.IdentityTableName)"" (ZZZ_INDEX, SEQUENCE_NUMBER) VALUES (""ZZZ_INDEX"", @(Model.SequenceName).currval)
        SELECT  ""ZZZ_INDEX"", @(Model.InsertStagingNames)
        FROM    (@(Model.StagingTable)) StagingTable
        WHERE NOT EXISTS (SELECT 1 FROM  @(Model.DestinationTableName) DestinationTable 
        WHERE @(Model.PrimaryKeyStagingJoin))
        ";
    internal const string UpdateSetCopySql =
@"UPDATE  @(Model.DestinationTableName) DestinationTable
SET     (@(Model.UpdateSetFields)) = (
    SELECT @(Model.UpdateSetValues)
    FROM  (
              @(Model.StagingTable)
          ) StagingTable 
    WHERE
     @(Model.PrimaryKeyStagingJoin)
)
WHERE EXISTS (SELECT 1
             FROM (
                      @(Model.StagingTable)
                  ) StagingTable
             WHERE
             @(Model.PrimaryKeyStagingJoin))
";
    /// <summary>
    /// The WHEN MATCHED slot can hold "AND ZZZ_Row_Number = 1 ", which limits updates to the row
    /// ranked first per key in the numbered staging set.
    /// </summary>
    internal const string MergeUpdateInsertSql =
@"MERGE INTO @(Model.DestinationTableName) AS DestinationTable
USING
(
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
WHEN MATCHED @(Model.RowNumberCondition)THEN
    UPDATE
    SET     @(Model.UpdateSetStagingNames)
WHEN NOT MATCHED THEN
    INSERT ( @(Model.InsertColumnNames) )
    VALUES ( @(Model.InsertStagingNames) )
;";
    /// <summary>
    /// The OUTPUT variant returns $action and the staging ZZZ_INDEX next to the deleted and
    /// inserted column lists, so each output row can be tied to its source row.
    /// </summary>
    internal const string MergeUpdateInsertOutputSql =
@"MERGE INTO @(Model.DestinationTableName) AS DestinationTable
USING
(
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
WHEN MATCHED @(Model.RowNumberCondition)THEN
    UPDATE
    SET     @(Model.UpdateSetStagingNames)
WHEN NOT MATCHED THEN
    INSERT ( @(Model.InsertColumnNames) )
    VALUES ( @(Model.InsertStagingNames) )
OUTPUT
    $action,
    StagingTable.ZZZ_INDEX,
    @(Model.OutputDeleted),
    @(Model.OutputInserted)
;";
    internal const string MergeInsertOnlySql =
@"MERGE INTO @(Model.DestinationTableName) AS DestinationTable
USING
(
@(Model.StagingTable)
) AS StagingTable
ON @(Model.PrimaryKeyStagingJoin)
WHEN NOT MATCHED THEN
    INSERT ( @(Model.InsertColumnNames) )
    VALUES ( @(Model.InsertStagingNames) )
;";
    internal const string MergeInsertOutputSql =
@"MERGE INTO @(Model.DestinationTableName) AS DestinationTable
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
    /// Lists inserted rows through the identity table and updated rows through the staging join.
    /// UNION, unlike UNION ALL, drops rows that are exact duplicates.
    /// </summary>
    internal const string OutputUnionSql =
@"SELECT ""ZZZ_INDEX"", 'INSERT' AS ""ZZZ_Action"", @(Model.OutputInserted)
FROM @(Model.IdentityTableName) IdentityTable
INNER JOIN @(Model.DestinationTableName) DestinationTable ON IdentityTable.""SEQUENCE_NUMBER"" = DestinationTable.@(Model.IdentityName)
UNION SELECT ""ZZZ_INDEX"", 'UPDATE' AS ""ZZZ_action"", @(Model.OutputInserted)
FROM @(Model.DestinationTableName) DestinationTable
INNER JOIN  (
            @(Model.StagingTable)
        ) StagingTable ON @(Model.PrimaryKeyStagingJoin)
";
    /// <summary>
    /// ON COMMIT PRESERVE ROWS keeps this session's identity rows across commits until the table is
    /// truncated or the session ends.
    /// </summary>
    internal const string CreateIdentityTableSql = @"CREATE GLOBAL TEMPORARY TABLE @(Model.IdentityTableName) (ZZZ_INDEX NUMBER, SEQUENCE_NUMBER NUMBER) ON COMMIT PRESERVE ROWS";
    internal const string TruncateIdentityTableSql = @"TRUNCATE TABLE @(Model.IdentityTableName)";
    /// <summary>
    /// Truncates before dropping because a global temporary table that still holds rows for the
    /// current session cannot be dropped. Both statements run as dynamic SQL inside one PL/SQL
    /// block.
    /// </summary>
    internal const string DropIdentityTableBlockSql =
@"
BEGIN
    EXECUTE IMMEDIATE 'TRUNCATE TABLE @(Model.IdentityTableName)';
    EXECUTE IMMEDIATE 'DROP TABLE @(Model.IdentityTableName)';
END;";
    /// <summary>
    /// Pairs each recorded sequence number with the destination row whose identity column holds
    /// that value, and returns the source ZZZ_INDEX together with the output columns.
    /// </summary>
    internal const string IdentityOutputSelectSql =
@"SELECT 'INSERT' AS ""ZZZ_Action"", ""ZZZ_INDEX"",  @(Model.OutputInserted)
FROM @(Model.IdentityTableName) IdentityTable
INNER JOIN @(Model.DestinationTableName) DestinationTable ON IdentityTable.""SEQUENCE_NUMBER"" = DestinationTable.@(Model.IdentityName)";
    /// <summary>
    /// Holds pairs of numbers per session across commits; the name placeholder is filled from the
    /// context.
    /// </summary>
    internal const string CreateOutputTableSql = @"CREATE GLOBAL TEMPORARY TABLE @(Model.OutputTableName) (RID NUMBER, IDX NUMBER) ON COMMIT PRESERVE ROWS";
    internal const string DropOutputTableSql = @"DROP TABLE @(Model.OutputTableName)";
    /// <summary>
    /// Declares a table variable named "@" plus the temporary name, then uses SELECT INTO to create
    /// a real table with the same empty shape.
    /// </summary>
    internal const string DeclareTemporaryTableSql = @"DECLARE @@(Model.TemporaryTableName) TABLE ( @(Model.TemporaryTableColumnCreate) ); SELECT * INTO @(Model.TemporaryTableName) FROM @@(Model.TemporaryTableName)";
    internal const string CreateTemporaryTableSql = @"CREATE GLOBAL TEMPORARY TABLE @(Model.TemporaryTableName) ( @(Model.TemporaryTableColumnCreate) )  ON COMMIT PRESERVE ROWS";
    internal const string TruncateTemporaryTableSql = @"TRUNCATE TABLE @(Model.TemporaryTableName)";
    /// <summary>
    /// Gives the temporary table a clustered primary key on ZZZ_INDEX; the constraint name uses a
    /// dot-free copy of the table name.
    /// </summary>
    internal const string CreateTemporaryTablePkSql = @"CREATE TABLE @(Model.TemporaryTableName) ( @(Model.TemporaryTableColumnCreate) CONSTRAINT PK_@(Model.TemporaryTableNamePK) PRIMARY KEY CLUSTERED ( ZZZ_INDEX ASC) )";
    internal const string SelectOutputTableSql = @"SELECT * FROM @(Model.OutputTableName)";
    internal const string DropTemporaryTableSql = @"DROP TABLE @(Model.TemporaryTableName)";
    /// <summary>
    /// Reads one batch of staged rows. Both bounds are inclusive, so IndexStart 0 and IndexEnd 99
    /// return 100 rows, ordered by ZZZ_INDEX.
    /// </summary>
    internal const string SelectTemporaryRangeSql =
@"SELECT @(Model.TemporaryColumnAlias) FROM @(Model.TemporaryTableName)
WHERE ""ZZZ_INDEX"" >= @(Model.IndexStart) AND ""ZZZ_INDEX"" <= @(Model.IndexEnd) ORDER BY ""ZZZ_INDEX""";
    /// <summary>
    /// Numbers rows within each key from the highest ZZZ_Index down. If key 5 appears at indexes 3
    /// and 7, index 7 gets ZZZ_Row_Number 1 and index 3 gets 2.
    /// </summary>
    internal const string RowNumberStagingSql =
@"SELECT *, ROW_NUMBER() OVER ( PARTITION BY @(Model.PrimaryKeysName) ORDER BY ZZZ_Index DESC ) AS ZZZ_Row_Number FROM 
(@(Model.StagingTableTemplate))  AS StagingTable
";
    /// <summary>
    /// Reads the current destination values of rows matching the staging keys, tagged with the
    /// action text placed in the Action slot.
    /// </summary>
    internal const string OutputDeletedSelectSql =
@"
SELECT ""ZZZ_INDEX"", '@(Model.Action)' AS ""ZZZ_action"", @(Model.OutputDeleted)
FROM @(Model.DestinationTableName) DestinationTable
INNER JOIN  (
            @(Model.StagingTable)
        ) StagingTable ON @(Model.PrimaryKeyStagingJoin)
";
    internal const string OutputInsertedSelectSql =
@"
SELECT ""ZZZ_INDEX"", '@(Model.Action)' AS ""ZZZ_action"", @(Model.OutputInserted)
FROM @(Model.DestinationTableName) DestinationTable
INNER JOIN  (
            @(Model.StagingTable)
        ) StagingTable ON @(Model.PrimaryKeyStagingJoin)
";
    /// <summary>
    /// Counts entries named like the fixed table in tab and creates the table only when the count
    /// is zero, so running the block again leaves an existing table alone.
    /// </summary>
    internal const string OracleSequenceCreateSql =
@"
declare n number(10);

begin
   select count(*) into n from tab where tname='QUARORIX_SEQUENCE_INDEX_V1';

   if (n = 0) then 
      execute immediate 
      'CREATE GLOBAL TEMPORARY TABLE QUARORIX_SEQUENCE_INDEX_V1 (ZZZ_INDEX NUMBER, SEQUENCE_NUMBER NUMBER) ON COMMIT PRESERVE ROWS';
   end if;
end;
";

    /// <summary>
    /// Cache fields. Each is filled on first need and returned afterwards. A null or empty value
    /// counts as not cached, so an empty result is rebuilt on every call. Nothing in this class
    /// clears these fields, so cached text reflects the context seen on the first call.
    /// </summary>
    public string CachedDeleteSql;
    public string CachedInsertSql;
    public string CachedUpdateSql;
    public string CachedUpdateOutputSql;
    public string InsertColumnNamesCache;
    public string InsertStagingNamesCache;
    public string OutputDeletedCache;
    public string OutputInsertedCache;
    public string CreateTableColumnsCache;
    public string DropTableSqlCache;
    public string SelectOutputSqlCache;
    public string PrimaryKeyJoinCache;
    public string DeleteJoinCache;
    public string MergeJoinCache;
    public string UpdateJoinCache;
    public string SyncJoinCache;
    public string DeletedColumnsCache;
    public string InsertedColumnsCache;
    public string UpdateSetFieldsCache;
    public string RowNumberConditionCache;
    public string UpdateSetValuesCache;
    public string ConcurrencyConditionCache;

    /// <summary>
    /// Installs the default binder. Since ParameterBinder is a public field, callers may replace it
    /// after construction.
    /// </summary>
    public BulkMergeSqlBuilder()
    {
        this.ParameterBinder = ProviderParameterSetters.SetOracleDataAccessDbType;
    }

    /// <summary>
    /// On the first call, builds the statement and caches it with the staging and destination slots
    /// still open. Every call then fills those slots from the current batch through
    /// ResolveCommandText, which also adds that batch's parameters to the command.
    /// </summary>
    public void BuildDeleteCommand(BulkContext context, DbCommand command)
    {
        if (string.IsNullOrEmpty(CachedDeleteSql))
        {
            var bulkOperation = context.BulkOperation;

            // Output handling applies when affected rows must be validated or when the context
            // reports HasData.
            bool useOutputSync = bulkOperation.RequiresRowsAffectedValidation || bulkOperation.Context.HasData;
            string sql =
@"DELETE  FROM @(Model.DestinationTableName) 
WHERE EXISTS (
    SELECT 1 FROM @(Model.DestinationTableName) DestinationTable
    INNER JOIN (
            @(Model.StagingTable)
        ) StagingTable ON
        @(Model.PrimaryKeyStagingJoin)
        AND @(Model.DestinationTableName).rowid = DestinationTable.rowid
)";
            sql = sql
                .Replace("@(Model.PrimaryKeyStagingJoin)", PrimaryKeyStagingJoin(context))
                .Replace("@(Model.ConcurrencyCondition)", ConcurrencyCondition(context))
                .Replace("@(Model.RowNumberCondition)", (bulkOperation.AllowDuplicateKeysValue) ? "AND ZZZ_Row_Number = 1 " : "");

            if (useOutputSync)
            {
                sql = sql.Replace("@(Model.OutputDeleted)", OutputDeletedColumns(context));
                // Wraps the statement in output-table create, select and drop steps when
                // ForceTriggerResolution applies. Otherwise only the output slot is removed.
                sql = ApplyOutputTable(context, sql, true, false);
            }

            CachedDeleteSql = sql;
        }

        // The output table is the temporary table name plus "z". For "S.T1" the table is "S.T1z"
        // and the constraint-name form is "ST1z".
        command.CommandText = ResolveCommandText(context, command, CachedDeleteSql).Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.EscapedDestinationTableName)
            .Replace("@(Model.OutputTableName)", context.TemporaryTableName + "z")
            .Replace("@(Model.OutputTableNamePK)", context.TemporaryTableName.Replace(".", "") + "z")
            ;
    }

    /// <summary>
    /// Reads the destination rows that match the staging keys and labels them DELETE. It reads live
    /// rows, so it returns them only while they still exist.
    /// </summary>
    public void BuildDeleteOutputSelect(BulkContext context, DbCommand command)
    {
        command.CommandText = @"
SELECT ""ZZZ_INDEX"", '@(Model.Action)' AS ""ZZZ_action"", @(Model.OutputDeleted)
FROM @(Model.DestinationTableName) DestinationTable
INNER JOIN  (
            @(Model.StagingTable)
        ) StagingTable ON @(Model.PrimaryKeyStagingJoin)
"
.Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.EscapedDestinationTableName)
.Replace("@(Model.OutputDeleted)", OutputDeletedColumns(context))
.Replace("@(Model.PrimaryKeyStagingJoin)", PrimaryKeyStagingJoin(context))
.Replace("@(Model.Action)", "DELETE")
;

        // Passing false builds the staging text without adding parameters. The command must
        // therefore already hold parameters with the same names before values are assigned.
        command.CommandText = ResolveCommandText(context, command, command.CommandText, false);
    }

    /// <summary>
    /// Replaces the whole command text with a drop of the given table, unlike
    /// DropTemporaryTableCommand, which appends and uses the context's table.
    /// </summary>
    public void DropTemporaryTable(BulkContext context, DbCommand command, string tableName)
    {
        string sql =
@"DROP TABLE @(Model.TemporaryTableName)";
        sql = sql
            .Replace("@(Model.TemporaryTableName)", tableName)
            ;

        command.CommandText = sql;
    }

    /// <summary>
    /// Replaces the command text with a truncate of the named table, leaving its definition in
    /// place.
    /// </summary>
    public void TruncateTemporaryTable(BulkContext context, DbCommand command, string tableName)
    {
        string sql =
@"TRUNCATE TABLE @(Model.TemporaryTableName)";
        sql = sql
            .Replace("@(Model.TemporaryTableName)", tableName)
            ;

        command.CommandText = sql;
    }

    /// <summary>
    /// Caches the insert statement on the first call, then fills staging rows, parameters and table
    /// names for the current batch on every call.
    /// </summary>
    public void BuildInsertCommand(BulkContext context, DbCommand command)
    {
        if (string.IsNullOrEmpty(CachedInsertSql))
        {
            var bulkOperation = context.BulkOperation;
            // Output is needed when affected rows are validated or output columns are mapped.
            var useOutputSync = context.BulkOperation.RequiresRowsAffectedValidation || context.BulkOperation.Context.OutputColumnMappings.Count > 0;
            // Identity tracking needs both a table sequence and an output reason. Without a
            // sequence, the plain INSERT ... SELECT form is used.
            var enableIdentifyInsert = !string.IsNullOrEmpty(context.BulkOperation.Context.Table.SequenceName) && useOutputSync;

            string sql;

            if (bulkOperation.Context.InsertColumnMappings.Count > 0)
            {
                sql = enableIdentifyInsert ?
@"
INSERT ALL
  INTO @(Model.DestinationTableName) (@(Model.InsertColumnNames))
  VALUES (@(Model.InsertColumnNames))
  INTO ""@(Model.IdentityTableName)"" (ZZZ_INDEX, SEQUENCE_NUMBER) VALUES (""ZZZ_INDEX"", @(Model.SequenceName).currval)
SELECT  ""ZZZ_INDEX"", @(Model.InsertStagingNames)
FROM    (@(Model.StagingTable))" : 
@"INSERT  INTO @(Model.DestinationTableName)
(@(Model.InsertColumnNames))
SELECT  @(Model.InsertStagingNames)
FROM    (@(Model.StagingTable))";
            }
            else
            {
                // With no columns to insert explicitly, rows are created from defaults through one
                // named column: the key column if the table has one, else its first column.
                var firstColumn = context.BulkOperation.Context.Table.KeyColumn ??
                    context.BulkOperation.Context.Table.Columns[0];

                sql = (enableIdentifyInsert ?
@"
INSERT ALL
  INTO @(Model.DestinationTableName) (@(Model.FirstColumn)) VALUES (default)
  INTO ""@(Model.IdentityTableName)"" (ZZZ_INDEX, SEQUENCE_NUMBER) VALUES (""ZZZ_INDEX"", @(Model.SequenceName).currval)
SELECT  ""ZZZ_INDEX""
FROM    (@(Model.StagingTable))" : 
@"INSERT INTO @(Model.DestinationTableName) (@(Model.FirstColumn)) VALUES (default)")
                    .Replace("@(Model.FirstColumn)", firstColumn.EscapedName);
            }

            // Column names and staging values come from the same mapping list in the same order,
            // so the n-th name receives the n-th value.
            sql = sql
                .Replace("@(Model.InsertColumnNames)", InsertColumnNames(context))
                .Replace("@(Model.PrimaryKeyStagingJoin)", context.BulkOperation.InsertIfNotExistsValue ? PrimaryKeyStagingJoin(context) : "1 = 2")
                .Replace("@(Model.InsertStagingNames)", InsertStagingNames(context))
                ;

            if (useOutputSync)
            {
                // The sequence name is written into the identity INSERT, whose currval is stored
                // next to each ZZZ_INDEX.
                sql = sql
                    .Replace("@(Model.OutputInserted)", OutputInsertedColumns(context))
                    .Replace("@(Model.SequenceName)", context.BulkOperation.Context.Table.SequenceName)
                    ;

                sql = ApplyOutputTable(context, sql, false, true);
            }

            // The cached text still has the staging, destination, identity and output table slots
            // open.
            CachedInsertSql = sql;
        }

        // Table names are filled on every call from the context, so they never become part of the
        // cached text.
        command.CommandText = ResolveCommandText(context, command, CachedInsertSql).Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.EscapedDestinationTableName)
            .Replace("@(Model.IdentityTableName)", context.IdentityTableName)
            .Replace("@(Model.OutputTableName)", context.TemporaryTableName + "z")
            .Replace("@(Model.OutputTableNamePK)", context.TemporaryTableName.Replace(".", "") + "z")
            ;
    }

    /// <summary>
    /// Sets the text that creates the identity table the INSERT ALL forms write to. The table must
    /// exist before such an insert runs.
    /// </summary>
    public void CreateIdentityTable(BulkContext context, DbCommand command)
    {
        string sql = CreateIdentityTableSql
            .Replace("@(Model.IdentityTableName)", context.IdentityTableName);

        command.CommandText = sql;
    }

    /// <summary>
    /// Maps generated rows back to source rows by joining identity-table rows to destination rows
    /// whose key column equals the stored sequence number. Table.KeyColumn must be set, because its
    /// name is read unconditionally.
    /// </summary>
    public void SelectIdentityOutput(BulkContext context, DbCommand command)
    {
        string sql =
@"SELECT 'INSERT' AS ""ZZZ_Action"", ""ZZZ_INDEX"",  @(Model.OutputInserted)
FROM @(Model.IdentityTableName) IdentityTable
INNER JOIN @(Model.DestinationTableName) DestinationTable ON IdentityTable.""SEQUENCE_NUMBER"" = DestinationTable.@(Model.IdentityName)";
        sql = sql
            .Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.EscapedDestinationTableName)
            .Replace("@(Model.IdentityTableName)", context.IdentityTableName)
            .Replace("@(Model.OutputInserted)", OutputInsertedColumns(context))
            .Replace("@(Model.IdentityName)", context.BulkOperation.Context.Table.KeyColumn.EscapedName)
            ;

        command.CommandText = sql;
    }

    /// <summary>
    /// Clears the identity table so rows recorded by an earlier insert do not join into the next
    /// output read.
    /// </summary>
    public void TruncateIdentityTable(BulkContext context, DbCommand command)
    {
        string sql =
@"TRUNCATE TABLE @(Model.IdentityTableName)";
        sql = sql
            .Replace("@(Model.IdentityTableName)", context.IdentityTableName);

        command.CommandText = sql;
    }

    /// <summary>
    /// Builds the PL/SQL block that empties and then removes the identity table, in that order.
    /// </summary>
    public void DropIdentityTableBlock(BulkContext context, DbCommand command)
    {
        string sql =
@"
BEGIN
    EXECUTE IMMEDIATE 'TRUNCATE TABLE @(Model.IdentityTableName)';
    EXECUTE IMMEDIATE 'DROP TABLE @(Model.IdentityTableName)';
END;";
        sql = sql
            .Replace("@(Model.IdentityTableName)", context.IdentityTableName);

        command.CommandText = sql;
    }

    /// <summary>
    /// Caches the update text on the first call and then fills the staging slots and destination
    /// name for the current batch on every call.
    /// </summary>
    public void BuildUpdateCommand(BulkContext context, DbCommand command)
    {
        if (string.IsNullOrEmpty(CachedUpdateSql))
        {
            var bulkOperation = context.BulkOperation;
            var useOutputSync = context.BulkOperation.RequiresRowsAffectedValidation || context.BulkOperation.Context.OutputColumnMappings.Count > 0;
            var enableIdentifyInsert = !string.IsNullOrEmpty(context.BulkOperation.Context.Table.SequenceName) && useOutputSync;

            // The choice of template depends on whether insert column mappings exist. Because
            // there is one cache, whichever template the first call picks is reused afterwards.
            var sql = bulkOperation.Context.InsertColumnMappings.Count > 0 ? 
@"UPDATE  @(Model.DestinationTableName) DestinationTable
SET     (@(Model.UpdateSetFields)) = (
    SELECT @(Model.UpdateSetValues)
    FROM  (
              @(Model.StagingTable)
          ) StagingTable 
    WHERE
     @(Model.PrimaryKeyStagingJoin)
)
WHERE EXISTS (SELECT 1
             FROM (
                      @(Model.StagingTable)
                  ) StagingTable
             WHERE
             @(Model.PrimaryKeyStagingJoin))
" : (enableIdentifyInsert ?
@"
INSERT ALL
  INTO @(Model.DestinationTableName) (@(Model.FirstColumn)) VALUES (default)
  INTO ""@(Model.IdentityTableName)"" (ZZZ_INDEX, SEQUENCE_NUMBER) VALUES (""ZZZ_INDEX"", @(Model.SequenceName).currval)
SELECT  ""ZZZ_INDEX""
FROM    (@(Model.StagingTable))" :
@"INSERT INTO @(Model.DestinationTableName) (@(Model.FirstColumn)) VALUES (default)");

            // Fields and values are built from the same updateable mapping list, so each position
            // in the SET tuple pairs a column with its own value.
            sql = sql
                .Replace("@(Model.PrimaryKeyStagingJoin)", PrimaryKeyStagingJoin(context))
                .Replace("@(Model.UpdateSetFields)", this.UpdateSetFields(context))
                .Replace("@(Model.UpdateSetValues)", UpdateSetValues(context));


            CachedUpdateSql = sql;
        }

        // Only the staging rows and destination name change per call; this text has no
        // output-table slots.
        command.CommandText = ResolveCommandText(context, command, CachedUpdateSql).Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.EscapedDestinationTableName)
            ;
    }

    /// <summary>
    /// Not cached: the text is rebuilt on each call. The staging text is made without adding
    /// parameters, so the command must already hold parameters with matching names.
    /// </summary>
    public void BuildInsertNotExistsCommand(BulkContext context, DbCommand command)
    {
        string sql =
@"
        INSERT INTO @(Model.DestinationTableName) (@(Model.InsertColumnNames))
        SELECT  @(Model.InsertStagingNames)
        FROM    (@(Model.StagingTable)) StagingTable
        WHERE NOT EXISTS (SELECT 1 FROM  @(Model.DestinationTableName) DestinationTable 
        WHERE @(Model.PrimaryKeyStagingJoin))
        ";

        sql = sql
            .Replace("@(Model.PrimaryKeyStagingJoin)", PrimaryKeyStagingJoin(context))
            .Replace("@(Model.InsertColumnNames)", InsertColumnNames(context))
            .Replace("@(Model.InsertStagingNames)", InsertStagingNames(context))
            ;

        command.CommandText = ResolveCommandText(context, command, sql, false).Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.EscapedDestinationTableName)
            ;
    }

    /// <summary>
    /// Identity-tracking anti-join insert, rebuilt on each call. It needs a sequence name and an
    /// identity table, and reuses parameters already on the command.
    /// </summary>
    public void BuildInsertAllNotExistsCommand(BulkContext context, DbCommand command)
    {
        string sql =
@"
        INSERT ALL
          INTO @(Model.DestinationTableName) (@(Model.InsertColumnNames))
          VALUES (@(Model.InsertColumnNames))
          INTO ""@(Model.IdentityTableName)"" (ZZZ_INDEX, SEQUENCE_NUMBER) VALUES (""ZZZ_INDEX"", @(Model.SequenceName).currval)
        SELECT  ""ZZZ_INDEX"", @(Model.InsertStagingNames)
        FROM    (@(Model.StagingTable)) StagingTable
        WHERE NOT EXISTS (SELECT 1 FROM  @(Model.DestinationTableName) DestinationTable 
        WHERE @(Model.PrimaryKeyStagingJoin))
        ";

        sql = sql
            .Replace("@(Model.PrimaryKeyStagingJoin)", PrimaryKeyStagingJoin(context))
            .Replace("@(Model.InsertColumnNames)", InsertColumnNames(context))
            .Replace("@(Model.InsertStagingNames)", InsertStagingNames(context))
            .Replace("@(Model.SequenceName)", context.BulkOperation.Context.Table.SequenceName)
            ;

        command.CommandText = ResolveCommandText(context, command, sql, false)
            .Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.EscapedDestinationTableName)
            .Replace("@(Model.IdentityTableName)", context.IdentityTableName);
    }

    /// <summary>
    /// Builds the combined INSERT and UPDATE output read for the current batch. Table.KeyColumn
    /// must be set for the identity join.
    /// </summary>
    public void BuildOutputUnionCommand(BulkContext context, DbCommand command)
    {
        command.CommandText = @"SELECT ""ZZZ_INDEX"", 'INSERT' AS ""ZZZ_Action"", @(Model.OutputInserted)
FROM @(Model.IdentityTableName) IdentityTable
INNER JOIN @(Model.DestinationTableName) DestinationTable ON IdentityTable.""SEQUENCE_NUMBER"" = DestinationTable.@(Model.IdentityName)
UNION SELECT ""ZZZ_INDEX"", 'UPDATE' AS ""ZZZ_action"", @(Model.OutputInserted)
FROM @(Model.DestinationTableName) DestinationTable
INNER JOIN  (
            @(Model.StagingTable)
        ) StagingTable ON @(Model.PrimaryKeyStagingJoin)
"
.Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.EscapedDestinationTableName)
.Replace("@(Model.OutputInserted)", OutputInsertedColumns(context))
.Replace("@(Model.PrimaryKeyStagingJoin)", PrimaryKeyStagingJoin(context))
.Replace("@(Model.IdentityTableName)", context.IdentityTableName)
.Replace("@(Model.IdentityName)", context.BulkOperation.Context.Table.KeyColumn.EscapedName);

        // Staging rows are filled without adding parameters, matching the other output-read
        // builders.
        command.CommandText = ResolveCommandText(context, command, command.CommandText, false);
    }

    /// <summary>
    /// When ForceTriggerResolution is on and the action is insert, merge, update or delete, the
    /// statement is surrounded by a create of the output table, a select of its rows and a drop.
    /// Otherwise the output slot is simply removed.
    /// </summary>
    public string ApplyOutputTable(BulkContext context, string sourceSql, bool useOutputDeleted, bool useOutputInserted)
    {
        if (context.BulkOperation.ForceTriggerResolution && 
            (context.BulkOperation.ActionType == BulkOperationActionType.Insert || context.BulkOperation.ActionType == BulkOperationActionType.Merge || context.BulkOperation.ActionType == BulkOperationActionType.Update || context.BulkOperation.ActionType == BulkOperationActionType.Delete))
        {
            // Renames the temporary-table slots to output-table slots so the caller's per-call
            // replacement fills them with the temporary name plus "z".
            var sqlAddRecordToOutput = CreateTableColumns(context, useOutputDeleted, useOutputInserted).Replace("@(Model.TemporaryTableName)", "@(Model.OutputTableName)").Replace("@(Model.TemporaryTableNamePK)", "@(Model.OutputTableNamePK)");
            sourceSql = sourceSql.Replace("@(Model.OutputTable)", "INTO @(Model.OutputTableName)");
            var sqlSelect = SelectOutputSql(context);
            var sqlDropOutput = DropTableSql(context).Replace("@(Model.TemporaryTableName)", "@(Model.OutputTableName)");

            // The create must come first and the drop last; the select in between returns what the
            // statement wrote.
            sourceSql = sqlAddRecordToOutput + Environment.NewLine + sourceSql + Environment.NewLine + sqlSelect + Environment.NewLine + sqlDropOutput;
        }
        else
        {
            sourceSql = sourceSql.Replace("@(Model.OutputTable)", "");
        }

        return sourceSql;
    }

    /// <summary>
    /// Picks the staging source by ParameterType. In parameter mode, rows come from bound values;
    /// in any other mode, rows are read from the temporary table by index range.
    /// ExecuteBulkOperation makes the same choice when it sets values.
    /// </summary>
    public string ResolveCommandText(BulkContext context, DbCommand command, string sql, bool addParameterToCommand = true)
    {
        sql = context.ParameterType == ActionKind.Parameter ? BuildValuesCommandText(context, command, sql, addParameterToCommand)
            : BuildIndexRangeSql(context, command, sql, addParameterToCommand);

        return sql;
    }

    /// <summary>
    /// Builds one SELECT ... FROM DUAL per row in the batch and joins them with UNION ALL, which
    /// keeps duplicate rows so every source row survives. Each cell gets its own parameter: for
    /// example, 3 rows with 4 columns give 12 parameters.
    /// </summary>
    public string BuildValuesCommandText(BulkContext context, DbCommand command, string sql, bool addParameterToCommand)
    {
        var unionRows = new List<string>();

        // Both bounds are inclusive. GlobalCurrentCount 100 and GlobalEndCount 102 give three
        // rows.
        for (int index = context.GlobalCurrentCount; index <= context.GlobalEndCount; index++)
        {
            var stagingValueRow = new List<string>();
            // A delete needs only key values to find rows, so only the primary key mappings are
            // staged.
            var columnMappings = context.BulkOperation.ActionType == BulkOperationActionType.Delete ?
                context.BulkOperation.Context.DefaultPrimaryKeyColumnMappings :
                context.BulkOperation.Context.DefaultColumnMappings;

            for (int columnIndex = 0; columnIndex < columnMappings.Count; columnIndex++)
            {
                var columnMapping = columnMappings[columnIndex];
                // The parameter name must be rebuilt exactly the same way in
                // SetParametersFromRows, or the value lookup by name fails. With CommandParameterAddRowIndexValue the
                // absolute row index is used; otherwise the index is relative to the batch start,
                // so a batch from 100 to 102 names its rows 0, 1 and 2 and the same names can be
                // reused from batch to batch.
                string parameterName = "z_" + context.BulkOperation.CommandParameterPrefixValue +
                        (context.BulkOperation.CommandParameterAddRowIndexValue ? index.ToString() : (index - context.GlobalCurrentCount).ToString()) + "_" +
                        columnIndex + context.BulkOperation.CommandParameterSuffix;

                // Quoting keeps this alias in the exact "ZZZ_INDEX" form that the templates use in
                // quotes.
                if ((columnMapping.TableName == "ZZZ_INDEX"))
                {
                    stagingValueRow.Add(":" + parameterName + " AS " + "\"" + columnMapping.TableName + "\"");
                }
                else
                {
                    stagingValueRow.Add(":" + parameterName + " AS " + columnMapping.TableName);
                }

                var commandParameter = command.CreateParameter();
                // With the default prefix, ParameterName reads ":z_..." as it appears in the SQL
                // text.
                commandParameter.ParameterName = ParameterPrefix + parameterName;

                if (columnMapping.SchemaColumn.DbType.ToString() == "Int")
                    this.ParameterBinder(commandParameter, ParameterDbTypeCode);
                else
                    this.ParameterBinder(commandParameter, columnMapping.SchemaColumn.DbType);

                // Size is taken from the schema column, so values longer than the column
                // definition are not sized to fit.
                commandParameter.Size = columnMapping.SchemaColumn.Size;

                // With false, the parameter is typed but discarded, leaving the command's existing
                // parameters to carry the values.
                if (addParameterToCommand)
                    command.Parameters.Add(commandParameter);
            }

            var row = @"SELECT " + string.Join(", ", stagingValueRow) + " FROM DUAL";
            unionRows.Add(row);
        }

        string stagingValues = string.Join(Environment.NewLine + "UNION ALL ", unionRows);

        // With duplicate keys allowed, every action except insert wraps the rows in the ROW_NUMBER
        // query, partitioned by the primary key columns.
        if (context.BulkOperation.AllowDuplicateKeysValue)
        {
            if (context.BulkOperation.ActionType != BulkOperationActionType.Insert)
            {
                var template =
@"SELECT *, ROW_NUMBER() OVER ( PARTITION BY @(Model.PrimaryKeysName) ORDER BY ZZZ_Index DESC ) AS ZZZ_Row_Number FROM 
(@(Model.StagingTableTemplate))  AS StagingTable
";
                stagingValues = template
                .Replace("@(Model.StagingTableTemplate)", stagingValues)
                .Replace("@(Model.PrimaryKeysName)", string.Join(",", context.BulkOperation.Context.PrimaryKeyColumnMappings.Select(p => p.TableName)));
            }
        }

        // Fills every staging slot in the template, including both occurrences in the update
        // forms.
        sql = sql.Replace("@(Model.StagingTable)", stagingValues);
        return sql;
    }

    /// <summary>
    /// Stages rows by reading the temporary table between two index parameters instead of binding
    /// each value. The parameter names are rebuilt in SetIndexRangeParameters, which must produce
    /// the same text.
    /// </summary>
    public string BuildIndexRangeSql(BulkContext context, DbCommand command, string sql, bool addParameterToCommand)
    {
        // With CommandParameterAddRowIndexValue and GlobalCurrentCount 200, the start name is
        // prefix + "200_IndexStart" + suffix; without it, the name is the same for every batch.
        string paramaterNameStart = context.BulkOperation.CommandParameterPrefixValue + (context.BulkOperation.CommandParameterAddRowIndexValue ? context.GlobalCurrentCount.ToString() + "_" : "") + "IndexStart" + context.BulkOperation.CommandParameterSuffix;
        string paramaterNameEnd = context.BulkOperation.CommandParameterPrefixValue + (context.BulkOperation.CommandParameterAddRowIndexValue ? context.GlobalCurrentCount.ToString() + "_" : "") + "IndexEnd" + context.BulkOperation.CommandParameterSuffix;

        string sqlCommandSelect =
@"SELECT @(Model.TemporaryColumnAlias) FROM @(Model.TemporaryTableName)
WHERE ""ZZZ_INDEX"" >= @(Model.IndexStart) AND ""ZZZ_INDEX"" <= @(Model.IndexEnd) ORDER BY ""ZZZ_INDEX""";

        if (context.BulkOperation.AllowDuplicateKeysValue)
        {
            if (context.BulkOperation.ActionType != BulkOperationActionType.Insert)
            {
                var template =
@"SELECT *, ROW_NUMBER() OVER ( PARTITION BY @(Model.PrimaryKeysName) ORDER BY ZZZ_Index DESC ) AS ZZZ_Row_Number FROM 
(@(Model.StagingTableTemplate))  AS StagingTable
";
                sqlCommandSelect = template
                .Replace("@(Model.StagingTableTemplate)", sqlCommandSelect)
                .Replace("@(Model.PrimaryKeysName)", string.Join(",", context.BulkOperation.Context.PrimaryKeyColumnMappings.Select(p => p.TableName)));
            }
        }

        // As in parameter mode, a delete stages only the primary key columns.
        var sourceColumMappings = context.BulkOperation.ActionType != BulkOperationActionType.Delete ? context.BulkOperation.Context.DefaultColumnMappings : context.BulkOperation.Context.DefaultPrimaryKeyColumnMappings;
        // Each staging column is read by its schema name, or by the full type name when none is
        // set, and aliased to the mapping's table name.
        string targetColumns = string.Join(", ", sourceColumMappings.Select(p =>
            (string.IsNullOrEmpty(p.SchemaName) ? p.SchemaColumn.FullTypeName : p.SchemaName) + " " + p.TableName));

        sql = sql.Replace("@(Model.StagingTable)", sqlCommandSelect)
            .Replace("@(Model.TemporaryTableName)", context.TemporaryTableName)
            .Replace("@(Model.TemporaryColumnAlias)", targetColumns)
            .Replace("@(Model.IndexStart)", (":" + paramaterNameStart))
            .Replace("@(Model.IndexEnd)", (":" + paramaterNameEnd));

        // The two parameters are added without values; SetIndexRangeParameters later sets them to
        // the batch bounds.
        if (addParameterToCommand)
        {
            DbParameter paramStart = command.CreateParameter();
            paramStart.DbType = DbType.Int32;
            command.Parameters.Add(paramStart);

            DbParameter paramEnd = command.CreateParameter();
            paramEnd.DbType = DbType.Int32;
            command.Parameters.Add(paramEnd);

            paramStart.ParameterName = ParameterPrefix + paramaterNameStart;
            paramEnd.ParameterName = ParameterPrefix + paramaterNameEnd;
        }

        return sql;
    }

    /// <summary>
    /// Appends rather than replaces, so this delete can follow text already on the command. The
    /// output form is chosen only when affected rows are validated.
    /// </summary>
    public void BuildBatchDeleteCommand(BulkContext context, DbCommand command)
    {
        var bulkOperation = context.BulkOperation;
        bool useOutput = bulkOperation.RequiresRowsAffectedValidation;

        string sql = useOutput ? DeleteNotInStagingOutputSql : DeleteNotInStagingSql;
        sql = sql
            .Replace("@(Model.DestinationTableName)", bulkOperation.Context.EscapedDestinationTableName)
            .Replace("@(Model.PrimaryKeyStagingJoin)", PrimaryKeyStagingJoin(context))
            .Replace("@(Model.BatchSize)", bulkOperation.Context.BatchSize.ToString());

        // Adds the staging parameters for the current batch before the output columns are filled
        // in.
        sql = ResolveCommandText(context, command, sql, true);

        if (useOutput)
        {
            sql = sql.Replace("@(Model.OutputDeleted)", OutputDeletedColumns(context));
            sql = ApplyOutputTable(context, sql, true, false);
        }

        command.CommandText += sql;
    }

    /// <summary>
    /// Appends a create statement for the context's temporary table, with columns taken from
    /// TemporaryColumnAliases.
    /// </summary>
    public void CreateTemporaryTable(BulkContext context, DbCommand command)
    {
        // An Azure table gets a keyed table, Oracle gets a global temporary table, and anything
        // else gets the DECLARE form.
        string sql = context.BulkOperation.Context.Table.IsSqlAzure ? CreateTemporaryTablePkSql :
            (context.BulkOperation.Context.Table.IsOracle ? CreateTemporaryTableSql : DeclareTemporaryTableSql);

        sql = sql
            .Replace("@(Model.TemporaryTableName)", context.TemporaryTableName)
            .Replace("@(Model.TemporaryTableNamePK)", context.TemporaryTableName.Replace(".", ""))
            .Replace("@(Model.TemporaryTableColumnCreate)", TemporaryColumnAliases(context));

        command.CommandText += sql;
    }

    /// <summary>
    /// Appends a drop of the context's temporary table to any text already on the command.
    /// </summary>
    public void DropTemporaryTableCommand(BulkContext context, DbCommand command)
    {
        string sql = DropTemporaryTableSql
            .Replace("@(Model.TemporaryTableName)", context.TemporaryTableName);

        command.CommandText += sql;
    }

    /// <summary>
    /// Replaces the command text with a truncate of the context's temporary table, unlike the
    /// appending create and drop.
    /// </summary>
    public void TruncateTemporaryTableCommand(BulkContext context, DbCommand command)
    {
        string sql = TruncateTemporaryTableSql
            .Replace("@(Model.TemporaryTableName)", context.TemporaryTableName);

        command.CommandText = sql;
    }

    /// <summary>
    /// Uses its own cache, separate from BuildUpdateCommand, so the plain and output update texts
    /// can coexist on one instance.
    /// </summary>
    public void BuildUpdateWithOutputCommand(BulkContext context, DbCommand command)
    {
        if (string.IsNullOrEmpty(CachedUpdateOutputSql))
        {
            var bulkOperation = context.BulkOperation;
            // Output columns are filled and the output table is applied only when rows are
            // validated or output columns are mapped.
            var useOutputSync = bulkOperation.RequiresRowsAffectedValidation || bulkOperation.Context.OutputColumnMappings.Count > 0;

            string sql = UpdateSetSubquerySql;
            sql = sql
                .Replace("@(Model.PrimaryKeyStagingJoin)", PrimaryKeyStagingJoin(context))
                .Replace("@(Model.ConcurrencyCondition)", ConcurrencyCondition(context))
                .Replace("@(Model.UpdateSetFields)", UpdateSetFields(context))
                .Replace("@(Model.UpdateSetValues)", UpdateSetValues(context))
                .Replace("@(Model.RowNumberCondition)", bulkOperation.AllowDuplicateKeysValue ? "AND ZZZ_Row_Number = 1 " : "");

            if (useOutputSync)
            {
                sql = sql
                    .Replace("@(Model.OutputDeleted)", OutputDeletedColumns(context))
                    .Replace("@(Model.OutputInserted)", OutputInsertedColumns(context));
                sql = ApplyOutputTable(context, sql, true, true);
            }

            CachedUpdateOutputSql = sql;
        }

        // Adds the batch's staging parameters and fills the destination and output table names on
        // every call.
        command.CommandText = ResolveCommandText(context, command, CachedUpdateOutputSql, true).Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.EscapedDestinationTableName)
            .Replace("@(Model.OutputTableName)", context.TemporaryTableName + "z")
            .Replace("@(Model.OutputTableNamePK)", context.TemporaryTableName.Replace(".", "") + "z");
    }

    /// <summary>
    /// Reads the current values of the updated rows, labeled UPDATE. Run after the update, it shows
    /// the new values.
    /// </summary>
    public void BuildUpdateOutputSelect(BulkContext context, DbCommand command)
    {
        command.CommandText = OutputInsertedSelectSql
            .Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.EscapedDestinationTableName)
            .Replace("@(Model.OutputInserted)", OutputInsertedColumns(context))
            .Replace("@(Model.PrimaryKeyStagingJoin)", PrimaryKeyStagingJoin(context))
            .Replace("@(Model.Action)", "UPDATE");

        command.CommandText = ResolveCommandText(context, command, command.CommandText, false);
    }

    /// <summary>
    /// Reads the deleted-column list from the live destination rows, so it shows values as they
    /// were before the update only if it runs before the update.
    /// </summary>
    public void BuildUpdateDeleteOutputSelect(BulkContext context, DbCommand command)
    {
        command.CommandText = OutputDeletedSelectSql
            .Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.EscapedDestinationTableName)
            .Replace("@(Model.OutputDeleted)", OutputDeletedColumns(context))
            .Replace("@(Model.PrimaryKeyStagingJoin)", PrimaryKeyStagingJoin(context))
            .Replace("@(Model.Action)", "UPDATE");

        command.CommandText = ResolveCommandText(context, command, command.CommandText, false);
    }

    /// <summary>
    /// The insert, update, delete and merge entry points all forward to ExecuteBulkOperation.
    /// </summary>
    public void ExecuteInsert(BulkContext context, DbCommand command)
    {
        ExecuteBulkOperation(context, command);
    }

    public void ExecuteUpdate(BulkContext context, DbCommand command)
    {
        ExecuteBulkOperation(context, command);
    }

    public void ExecuteDelete(BulkContext context, DbCommand command)
    {
        ExecuteBulkOperation(context, command);
    }

    /// <summary>
    /// Mirrors the choice made in ResolveCommandText, so build and execute must run with the same
    /// ParameterType.
    /// </summary>
    public void ExecuteBulkOperation(BulkContext context, DbCommand command)
    {
        if (context.ParameterType == ActionKind.Parameter)
        {
            SetParametersFromRows(context, command);
            return;
        }

        SetIndexRangeParameters(context, command);
    }

    /// <summary>
    /// Assigns cell values to the parameters created in BuildValuesCommandText, using names rebuilt
    /// the same way.
    /// </summary>
    public void SetParametersFromRows(BulkContext context, DbCommand command)
    {
        if (context.ObjectList != null)
        {
            // When ObjectList is set, it is a name-to-value dictionary. It is filled only while
            // empty and reused afterwards, so later calls assign the saved values without reading
            // the data record.
            var values = (Dictionary<string, object>)context.ObjectList;
            if (values.Count == 0)
            {
                for (int index = context.GlobalCurrentCount; index <= context.GlobalEndCount; index++)
                {
                    // Moves the record forward once per row; the result of Read is not checked.
                    context.DataRecord.Read();

                    var columnMappings = context.BulkOperation.ActionType == BulkOperationActionType.Delete ? context.BulkOperation.Context.DefaultPrimaryKeyColumnMappings : context.BulkOperation.Context.DefaultColumnMappings;
                    for (int columnIndex = 0; columnIndex < columnMappings.Count; columnIndex++)
                    {
                        var columnMapping = columnMappings[columnIndex];

                        string parameterName = ParameterPrefix + "z_" + context.BulkOperation.CommandParameterPrefixValue +
                                (context.BulkOperation.CommandParameterAddRowIndexValue ? index.ToString() : (index - context.GlobalCurrentCount).ToString()) + "_" +
                                columnIndex + context.BulkOperation.CommandParameterSuffix;
                        object data = context.DataRecord.GetValue(columnMapping.Metadata);
                        // A null value becomes DBNull. The names include the row and column
                        // positions, so they are unique within one fill and Add does not collide.
                        values.Add(parameterName, (data == null ? DBNull.Value : data));
                    }
                }
            }

            foreach (var item in values)
            {
                // A name missing from the command makes the indexer fail, so the command must hold
                // a parameter for every saved entry.
                command.Parameters[item.Key].Value = item.Value;
            }

            return;
        }
        else
        {
            // Without a dictionary, each row is read and assigned directly, with the same naming
            // as the builder.
            for (int index = context.GlobalCurrentCount; index <= context.GlobalEndCount; index++)
            {
                context.DataRecord.Read();

                var columnMappings = context.BulkOperation.ActionType == BulkOperationActionType.Delete ? context.BulkOperation.Context.DefaultPrimaryKeyColumnMappings : context.BulkOperation.Context.DefaultColumnMappings;
                for (int columnIndex = 0; columnIndex < columnMappings.Count; columnIndex++)
                {
                    var columnMapping = columnMappings[columnIndex];

                    string parameterName = ParameterPrefix + "z_" + context.BulkOperation.CommandParameterPrefixValue +
                            (context.BulkOperation.CommandParameterAddRowIndexValue ? index.ToString() : (index - context.GlobalCurrentCount).ToString()) + "_" +
                            columnIndex + context.BulkOperation.CommandParameterSuffix;
                    object data = context.DataRecord.GetValue(columnMapping.Metadata);
                    command.Parameters[parameterName].Value = (data == null ? DBNull.Value : data);
                }
            }
        }
    }

    /// <summary>
    /// Sets the inclusive range for the index-range staging query. For batch 100 to 199, IndexStart
    /// gets 100 and IndexEnd gets 199, which selects 100 rows.
    /// </summary>
    public void SetIndexRangeParameters(BulkContext context, DbCommand command)
    {
        string parameterNameStart = ParameterPrefix + context.BulkOperation.CommandParameterPrefixValue +
                (context.BulkOperation.CommandParameterAddRowIndexValue ? context.GlobalCurrentCount.ToString() + "_" : "") + "IndexStart" + context.BulkOperation.CommandParameterSuffix;
        string parameterNameEnd = ParameterPrefix + context.BulkOperation.CommandParameterPrefixValue +
                (context.BulkOperation.CommandParameterAddRowIndexValue ? context.GlobalCurrentCount.ToString() + "_" : "") + "IndexEnd" + context.BulkOperation.CommandParameterSuffix;

        command.Parameters[parameterNameStart].Value = context.GlobalCurrentCount;
        command.Parameters[parameterNameEnd].Value = (context.GlobalEndCount);
    }

    /// <summary>
    /// Opens the range from 0 to int.MaxValue so the staging query covers every index. The names
    /// here start with "@" instead of ParameterPrefix.
    /// </summary>
    public void SetIndexRangeValues(BulkContext context, DbCommand command)
    {
        string parameterNameStart = "@" + context.BulkOperation.CommandParameterPrefixValue +
                (context.BulkOperation.CommandParameterAddRowIndexValue ? context.GlobalCurrentCount.ToString() + "_" : "") + "IndexStart" + context.BulkOperation.CommandParameterSuffix;
        string parameterNameEnd = "@" + context.BulkOperation.CommandParameterPrefixValue +
                (context.BulkOperation.CommandParameterAddRowIndexValue ? context.GlobalCurrentCount.ToString() + "_" : "") + "IndexEnd" + context.BulkOperation.CommandParameterSuffix;

        command.Parameters[parameterNameStart].Value = 0;
        command.Parameters[parameterNameEnd].Value = int.MaxValue;
    }

    public void ExecuteMerge(BulkContext context, DbCommand command)
    {
        ExecuteBulkOperation(context, command);
    }

    /// <summary>
    /// Joins the concurrency comparisons and puts "AND " in front; with no concurrency columns the
    /// result is empty and is rebuilt on each call.
    /// </summary>
    public string ConcurrencyCondition(BulkContext context)
    {
        if (String.IsNullOrEmpty(ConcurrencyConditionCache))
        {
            ConcurrencyConditionCache = string.Join(", ", context.BulkOperation.Context.ConcurrencyColumnMappings.Select(p =>
                "DestinationTable." + p.DataType + " = StagingTable." + p.TableName));

            if (!string.IsNullOrEmpty(ConcurrencyConditionCache))
            {
                ConcurrencyConditionCache = "AND " + ConcurrencyConditionCache;
            }
        }

        return ConcurrencyConditionCache;
    }

    /// <summary>
    /// Uses the keep-identity mapping list when the current action's keep-identity option is on,
    /// and the plain insert list otherwise. InsertStagingNames must make the same choice so names
    /// and values line up.
    /// </summary>
    public string InsertColumnNames(BulkContext context)
    {
        if (String.IsNullOrEmpty(InsertColumnNamesCache))
        {
            if ((context.BulkOperation.ActionType == BulkOperationActionType.Merge && context.BulkOperation.MergeKeepIdentityValue) ||
                (context.BulkOperation.ActionType == BulkOperationActionType.Synchronize && context.BulkOperation.SynchronizeKeepidentityValue) ||
                (context.BulkOperation.ActionType == BulkOperationActionType.Insert && context.BulkOperation.InsertKeepIdentityValue))
            {
                InsertColumnNamesCache = string.Join(", ", context.BulkOperation.Context.InsertKeepIdentityColumnMappings.Select(p =>
                    p.DataType));
            }
            else
            {
                InsertColumnNamesCache = string.Join(", ", context.BulkOperation.Context.InsertColumnMappings.Select(p =>
                    p.DataType));
            }
        }

        return InsertColumnNamesCache;
    }

    /// <summary>
    /// Selects the mapping list by the same rule as InsertColumnNames. A mapping's InsertFormula,
    /// when set, replaces the staging column in the value list.
    /// </summary>
    public string InsertStagingNames(BulkContext context)
    {
        if (String.IsNullOrEmpty(InsertStagingNamesCache))
        {
            var columnMappings = (context.BulkOperation.ActionType == BulkOperationActionType.Merge && context.BulkOperation.MergeKeepIdentityValue) ||
                (context.BulkOperation.ActionType == BulkOperationActionType.Synchronize && context.BulkOperation.SynchronizeKeepidentityValue) ||
                (context.BulkOperation.ActionType == BulkOperationActionType.Insert && context.BulkOperation.InsertKeepIdentityValue) ?
                context.BulkOperation.Context.InsertKeepIdentityColumnMappings :
                context.BulkOperation.Context.InsertColumnMappings;

            InsertStagingNamesCache = string.Join(", ", columnMappings.Select(p =>
                p.Mapping != null && !string.IsNullOrEmpty(p.Mapping.InsertFormula) ? p.Mapping.InsertFormula : p.TableName));
        }

        return InsertStagingNamesCache;
    }

    /// <summary>
    /// Falls back to the literal 1 when no deleted columns are mapped, so the select list never
    /// ends up empty.
    /// </summary>
    public string OutputDeletedColumns(BulkContext context)
    {
        if (string.IsNullOrEmpty(OutputDeletedCache))
        {
            OutputDeletedCache = string.Join(", ", context.BulkOperation.Context.OutputDeletedColumnMappings.Select(p =>
                "DestinationTable." + p.DataType + " AS " + p.TableName));

            if (string.IsNullOrEmpty(OutputDeletedCache))
                OutputDeletedCache = "1";
        }
        return OutputDeletedCache;
    }

    /// <summary>
    /// Same fallback to 1 for inserted columns, keeping OUTPUT and select lists valid.
    /// </summary>
    public string OutputInsertedColumns(BulkContext context)
    {
        if (string.IsNullOrEmpty(OutputInsertedCache))
        {
            OutputInsertedCache = string.Join(", ", context.BulkOperation.Context.OutputInsertedColumnMappings.Select(p =>
                "DestinationTable." + p.DataType + " AS " + p.TableName));

            if (string.IsNullOrEmpty(OutputInsertedCache))
                OutputInsertedCache = "1";
        }
        return OutputInsertedCache;
    }

    /// <summary>
    /// Builds the output table definition. With deleted output, it has ZZZ_INDEX, [$action] and the
    /// deleted columns (ZZZ_Deleted if the list is empty); inserted output adds the inserted
    /// columns (ZZZ_Inserted if empty). A null mapping list adds nothing. The result is cached, so
    /// later calls get the first call's columns whatever flags they pass.
    /// </summary>
    public string CreateTableColumns(BulkContext context, bool useOutputDeleted, bool useOutputInserted)
    {
        if (string.IsNullOrEmpty(CreateTableColumnsCache))
        {
            // Azure tables get a keyed regular table; all others get a global temporary table that
            // keeps rows across commits.
            string template = context.BulkOperation.Context.Table.IsSqlAzure ?
@"CREATE TABLE @(Model.TemporaryTableName) ( @(Model.TemporaryTableColumnCreate) CONSTRAINT PK_@(Model.TemporaryTableNamePK) PRIMARY KEY CLUSTERED ( ZZZ_INDEX ASC) )" : 
@"CREATE GLOBAL TEMPORARY TABLE @(Model.TemporaryTableName) ( @(Model.TemporaryTableColumnCreate) )  ON COMMIT PRESERVE ROWS";

            List<string> outputColumns = null;

            if (useOutputDeleted)
            {
                outputColumns = new List<string>();
                outputColumns.Add("ZZZ_INDEX NUMBER(38) NULL");
                outputColumns.Add("[$action] VARCHAR(100) NULL");

                if (context.BulkOperation.Context.OutputDeletedColumnMappings != null)
                {
                    if (context.BulkOperation.Context.OutputDeletedColumnMappings.Count > 0)
                    {
                        outputColumns.AddRange(context.BulkOperation.Context.OutputDeletedColumnMappings.Select(p =>
                            p.TableName + " " + p.SchemaColumn.SqlTypeName));
                    }
                    else
                    {
                        outputColumns.Add("ZZZ_Deleted INT NULL");
                    }
                }
            }

            if (useOutputInserted)
            {
                if (outputColumns == null)
                    outputColumns = new List<string>();

                if (context.BulkOperation.Context.OutputInsertedColumnMappings != null)
                {
                    if (context.BulkOperation.Context.OutputInsertedColumnMappings.Count > 0)
                    {
                        outputColumns.AddRange(context.BulkOperation.Context.OutputInsertedColumnMappings.Select(p =>
                            p.TableName + " " + p.SchemaColumn.SqlTypeName));
                    }
                    else
                    {
                        outputColumns.Add("ZZZ_Inserted INT NULL");
                    }
                }
            }

            template = template.Replace("@(Model.TemporaryTableColumnCreate)", string.Join(", ", outputColumns));

            CreateTableColumnsCache = template;
        }

        return CreateTableColumnsCache;
    }

    /// <summary>
    /// Returns the drop template with its table slot still open; ApplyOutputTable renames that slot
    /// to the output table.
    /// </summary>
    public string DropTableSql(BulkContext context)
    {
        if (string.IsNullOrEmpty(DropTableSqlCache))
        {
            DropTableSqlCache =
@"DROP TABLE @(Model.TemporaryTableName)";
        }

        return DropTableSqlCache;
    }

    /// <summary>
    /// Returns the select template for the output table, whose name is filled by the caller's
    /// per-call replacement.
    /// </summary>
    public string SelectOutputSql(BulkContext context)
    {
        if (string.IsNullOrEmpty(SelectOutputSqlCache))
        {
            SelectOutputSqlCache =
@"SELECT * FROM @(Model.OutputTableName)";
        }
        return SelectOutputSqlCache;
    }

    /// <summary>
    /// Builds the destination-to-staging key condition for the current action, with one cache per
    /// action type. For any action other than insert, a per-action key formula, when set, replaces
    /// the staging side of the comparison. Any other action type throws.
    /// </summary>
    public string PrimaryKeyStagingJoin(BulkContext context)
    {
        if (context.BulkOperation.ActionType == BulkOperationActionType.Insert)
        {
            if (string.IsNullOrEmpty(PrimaryKeyJoinCache))
            {
                // With composite keys, each column also matches when both sides are NULL. For keys
                // A and B the condition becomes (D.A = S.A OR both NULL) AND (D.B = S.B OR both
                // NULL). A single key uses plain equality.
                if (context.BulkOperation.Context.PrimaryKeyColumnMappings.Count > 1)
                {
                    PrimaryKeyJoinCache = string.Join(" AND ", context.BulkOperation.Context.PrimaryKeyColumnMappings.Select(p =>
                        "(DestinationTable." + p.DataType + " = StagingTable." + p.TableName + " OR (DestinationTable." + p.DataType + " IS NULL AND StagingTable." + p.TableName + " IS NULL))"));
                }
                else
                {
                    PrimaryKeyJoinCache = string.Join(" AND ", context.BulkOperation.Context.PrimaryKeyColumnMappings.Select(p =>
                        "DestinationTable." + p.DataType + " = StagingTable." + p.TableName));
                }
            }
            return PrimaryKeyJoinCache;
        }

        if (context.BulkOperation.ActionType == BulkOperationActionType.Update)
        {
            if (string.IsNullOrEmpty(UpdateJoinCache))
            {
                if (context.BulkOperation.Context.PrimaryKeyColumnMappings.Count > 1)
                {
                    UpdateJoinCache = string.Join(" AND ", context.BulkOperation.Context.PrimaryKeyColumnMappings.Select(p =>
                        p.Mapping != null && !string.IsNullOrEmpty(p.Mapping.UpdateKeyFormula) ?
                        "DestinationTable." + p.DataType + " = " + p.Mapping.UpdateKeyFormula :
                        "(DestinationTable." + p.DataType + " = StagingTable." + p.TableName + " OR (DestinationTable." + p.DataType + " IS NULL AND StagingTable." + p.TableName + " IS NULL))"));
                }
                else
                {
                    UpdateJoinCache = string.Join(" AND ", context.BulkOperation.Context.PrimaryKeyColumnMappings.Select(p =>
                        p.Mapping != null && !string.IsNullOrEmpty(p.Mapping.UpdateKeyFormula) ?
                        "DestinationTable." + p.DataType + " = " + p.Mapping.UpdateKeyFormula :
                        "DestinationTable." + p.DataType + " = StagingTable." + p.TableName));
                }
                
            }
            return UpdateJoinCache;
        }

        if (context.BulkOperation.ActionType == BulkOperationActionType.Delete)
        {
            if (string.IsNullOrEmpty(DeleteJoinCache))
            {
                if (context.BulkOperation.Context.PrimaryKeyColumnMappings.Count > 1)
                {
                    DeleteJoinCache = string.Join(" AND ", context.BulkOperation.Context.PrimaryKeyColumnMappings.Select(p =>
                        p.Mapping != null && !string.IsNullOrEmpty(p.Mapping.DeleteKeyFormula) ?
                        "DestinationTable." + p.DataType + " = " + p.Mapping.DeleteKeyFormula :
                        "(DestinationTable." + p.DataType + " = StagingTable." + p.TableName + " OR (DestinationTable." + p.DataType + " IS NULL AND StagingTable." + p.TableName + " IS NULL))"));
                }
                else
                {
                    DeleteJoinCache = string.Join(" AND ", context.BulkOperation.Context.PrimaryKeyColumnMappings.Select(p =>
                        p.Mapping != null && !string.IsNullOrEmpty(p.Mapping.DeleteKeyFormula) ?
                        "DestinationTable." + p.DataType + " = " + p.Mapping.DeleteKeyFormula :
                        "DestinationTable." + p.DataType + " = StagingTable." + p.TableName));
                }
              
            }
            return DeleteJoinCache;
        }

        if (context.BulkOperation.ActionType == BulkOperationActionType.Merge)
        {
            if (string.IsNullOrEmpty(MergeJoinCache))
            {
                if (context.BulkOperation.Context.PrimaryKeyColumnMappings.Count > 1)
                {
                    MergeJoinCache = string.Join(" AND ", context.BulkOperation.Context.PrimaryKeyColumnMappings.Select(p =>
                        p.Mapping != null && !string.IsNullOrEmpty(p.Mapping.MergeKeyFormula) ?
                        "DestinationTable." + p.DataType + " = " + p.Mapping.MergeKeyFormula :
                        "(DestinationTable." + p.DataType + " = StagingTable." + p.TableName + " OR (DestinationTable." + p.DataType + " IS NULL AND StagingTable." + p.TableName + " IS NULL))"));
                }
                else
                {
                    MergeJoinCache = string.Join(" AND ", context.BulkOperation.Context.PrimaryKeyColumnMappings.Select(p =>
                        p.Mapping != null && !string.IsNullOrEmpty(p.Mapping.MergeKeyFormula) ?
                        "DestinationTable." + p.DataType + " = " + p.Mapping.MergeKeyFormula :
                        "DestinationTable." + p.DataType + " = StagingTable." + p.TableName));
                }
               
            }
            return MergeJoinCache;
        }

        if (context.BulkOperation.ActionType == BulkOperationActionType.Synchronize)
        {
            if (string.IsNullOrEmpty(SyncJoinCache))
            {
                if (context.BulkOperation.Context.PrimaryKeyColumnMappings.Count > 1)
                {
                    SyncJoinCache = string.Join(" AND ", context.BulkOperation.Context.PrimaryKeyColumnMappings.Select(p =>
                        p.Mapping != null && !string.IsNullOrEmpty(p.Mapping.SynchronizeKeyFormula) ?
                        "DestinationTable." + p.DataType + " = " + p.Mapping.SynchronizeKeyFormula :
                        "(DestinationTable." + p.DataType + " = StagingTable." + p.TableName + " OR (DestinationTable." + p.DataType + " IS NULL AND StagingTable." + p.TableName + " IS NULL))"));
                }
                else
                {
                    SyncJoinCache = string.Join(" AND ", context.BulkOperation.Context.PrimaryKeyColumnMappings.Select(p =>
                        p.Mapping != null && !string.IsNullOrEmpty(p.Mapping.SynchronizeKeyFormula) ?
                        "DestinationTable." + p.DataType + " = " + p.Mapping.SynchronizeKeyFormula :
                        "DestinationTable." + p.DataType + " = StagingTable." + p.TableName));
                }
            }
            return SyncJoinCache;
        }
        throw new Exception("Unsupported Action!!!");
    }

    /// <summary>
    /// Column definitions for the temporary table: key columns only for a delete, all default
    /// mappings otherwise. Each is written as the schema name (or full type name) followed by the
    /// SQL type name. The two results are cached separately.
    /// </summary>
    public string TemporaryColumnAliases(BulkContext context)
    {
        if (context.BulkOperation.ActionType == BulkOperationActionType.Delete)
        {
            if (string.IsNullOrEmpty(DeletedColumnsCache))
            {
                DeletedColumnsCache = string.Join(", ", context.BulkOperation.Context.DefaultPrimaryKeyColumnMappings.Select(p =>
                (string.IsNullOrEmpty(p.SchemaName) ? p.SchemaColumn.FullTypeName : p.SchemaName) + " " + p.SchemaColumn.SqlTypeName));
            }
            return DeletedColumnsCache;
        }

        if (string.IsNullOrEmpty(InsertedColumnsCache))
        {
            InsertedColumnsCache = string.Join(", ", context.BulkOperation.Context.DefaultColumnMappings.Select(p =>
            (string.IsNullOrEmpty(p.SchemaName) ? p.SchemaColumn.FullTypeName : p.SchemaName) + " " + p.SchemaColumn.SqlTypeName));
        }

        return InsertedColumnsCache;
    }

    /// <summary>
    /// Column list for the left side of the SET tuple. It shares UpdateSetFieldsCache with
    /// UpdateSetFieldNames, so whichever runs first decides the text both return.
    /// </summary>
    public string UpdateSetFields(BulkContext context)
    {
        if (string.IsNullOrEmpty(UpdateSetFieldsCache))
        {         
            UpdateSetFieldsCache = string.Join(", ", context.BulkOperation.Context.DefaultUpdateableColumnMappings.Select(p =>
                p.DataType));
        }

        return UpdateSetFieldsCache;
    }

    /// <summary>
    /// Builds "column = value" pairs. UpdateIfNotNull takes precedence over UpdateFormula, and
    /// COALESCE keeps the destination value when the staging value is NULL.
    /// </summary>
    public string UpdateSetFieldNames(BulkContext context)
    {
        if (string.IsNullOrEmpty(UpdateSetFieldsCache))
        {
            UpdateSetFieldsCache = string.Join(", ", context.BulkOperation.Context.DefaultUpdateableColumnMappings.Select(p =>
                p.Mapping != null && p.Mapping.FormulaType == ColumnMappingFormulaType.UpdateIfNotNull ?
                p.DataType + " = COALESCE(StagingTable." + p.TableName + ", DestinationTable." + p.DataType + ")" :
                (p.Mapping != null && !string.IsNullOrEmpty(p.Mapping.UpdateFormula) ?
                p.DataType + " = " + p.Mapping.UpdateFormula :
                p.DataType + " = StagingTable." + p.TableName)));
        }

        return UpdateSetFieldsCache;
    }

    /// <summary>
    /// Value list for the right side of the SET tuple, in the same mapping order as
    /// UpdateSetFields. Here UpdateFormula takes precedence over UpdateIfNotNull. Mappings with
    /// neither read the staging column directly.
    /// </summary>
    public string UpdateSetValues(BulkContext context)
    {
        if (string.IsNullOrEmpty(UpdateSetValuesCache))
        {
            UpdateSetValuesCache = string.Join(", ", context.BulkOperation.Context.DefaultUpdateableColumnMappings.Select(p =>
               p.Mapping != null && !string.IsNullOrEmpty(p.Mapping.UpdateFormula) ?
               p.Mapping.UpdateFormula :
               (p.Mapping != null && p.Mapping.FormulaType == ColumnMappingFormulaType.UpdateIfNotNull ?
               "COALESCE(StagingTable." + p.TableName + ", DestinationTable." + p.DataType + ")" :
               "StagingTable." + p.TableName)));
        }

        return UpdateSetValuesCache;
    }
}
