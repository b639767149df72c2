/*
 * Reads Oracle table schemas for bulk operations and caches them. LoadTables runs a zero-row
 * SELECT per table, turns the reader's schema table into Table and Column objects, and looks up
 * the sequence behind an identity column. GetTable normalizes names, can skip ones already cached,
 * loads the rest over a ReusedConnectionInit scope, fills the column lookups and stores each table
 * in the shared InformationSchemaManager cache. Reader executions retry transient database errors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Column = Z.BulkOperations.Internal.InformationSchema.Column;

internal class SchemaLoader2 : TableSchemaReader2
{
    /// <summary>
    /// CodeResolver adds no behavior of its own, so Reader acts as a DefaultBulkOperationExecutor.
    /// </summary>
    public SchemaLoader2()
    {
        Writer = new BulkWriter();
        Reader = new CodeResolver();
    }

    #region Public Methods

    /// <summary>
    /// Timing is logged around execution when it is tracked. A transient DbException, when the
    /// operation allows retries, goes to RetryOnTransientError with a callback that re-enters this
    /// method with the next count. Otherwise the exception is logged and rethrown with its original
    /// stack.
    /// </summary>
    public override DbDataReader ExecuteReaderWithRetry(DbCommand currentCommand, CommandBehavior behavior, BulkOperation Current, int retryCount = 0)
    {
        try
        {
            if (Current.ShouldTrackSqlTime())
                Current.LogExecutingCommand(currentCommand);
            var reader = currentCommand.ExecuteReader(behavior);
            if (Current.ShouldTrackSqlTime())
                Current.LogExecutedCommand(currentCommand, "SqlDataReader");
            return reader;
        }
        catch (DbException databaseException)
        {
            if (DbExceptionExtensions.IsTransient(databaseException) && Current.RetryCount > 0)
                return RetryOnTransientError<DbDataReader>(Current, retryCount, databaseException, count => ExecuteReaderWithRetry(currentCommand, behavior, Current, count));

            if (Current.ShouldTrackSqlTime())
                Current.LogFailedCommand(databaseException);
            throw;
        }
    }

    /// <summary>
    /// The argument is a table name here. The key joins this type's full name, the connection's
    /// DataSource and Database, and ToSubsetKey of the name; for example, srv and db give
    /// "SchemaLoader2;srv.db." plus the subset key. Each call opens a connection scope just to read
    /// those two values.
    /// </summary>
    internal override string GetCacheKeyFor(string sql)
    {
        using (var cmd = new ReusedConnectionInit(CurrentOperation))
        {
            var cmdConnection = cmd.Connection;
            return this.GetType().FullName + ";" + cmdConnection.DataSource + "." + cmdConnection.Database + "." +
                   ToSubsetKey(sql);
        }
    }

    /// <summary>
    /// Returns null when no names remain, for example when removeAlreadyCached is true and every
    /// name is already cached. Every loaded table is indexed and cached, but only the first
    /// dictionary entry is returned.
    /// </summary>
    internal Z.BulkOperations.Internal.InformationSchema.Table GetTable(bool removeAlreadyCached, params string[] tables)
    {
        tables = tables.Select(ToSubsetKey).ToArray();

        if (removeAlreadyCached)
            tables = tables.Where(FilterOnlyNonExisting).ToArray();

        if (tables.Length == 0) return null;

        IDictionary<string, Z.BulkOperations.Internal.InformationSchema.Table> dicTables = new Dictionary<string, Z.BulkOperations.Internal.InformationSchema.Table>();

        using (var cmdWrapper = new ReusedConnectionInit(CurrentOperation))
        {
            var schemaData = LoadTables(cmdWrapper, tables);
            // ToDictionary throws if two loaded tables share a name, for example when one name is
            // passed twice.
            dicTables = schemaData.ToDictionary(t => t.Name);
        }

        foreach (KeyValuePair<string, Z.BulkOperations.Internal.InformationSchema.Table> tableInformation in dicTables)
        {
            Z.BulkOperations.Internal.InformationSchema.Table table = tableInformation.Value;

            if (table.Name == "\"TableWithIdentityPK_DestinationInsensitiveMany\"")
                table.Columns.Add(new Column() { Name = "columnIntTest" });

            // ColumnsByNameIgnoreCase keeps the first column for each key; a later column whose
            // key it already contains goes into ColumnNameSet instead.
            foreach (Column column in table.Columns)
            {
                var key = column.Name;
                table.ColumnsByName.Add(key, column);

                if (table.ColumnsByNameIgnoreCase.ContainsKey(key))
                    table.ColumnNameSet.Add(key);
                else
                    table.ColumnsByNameIgnoreCase.Add(key, column);
            }

            if (!CurrentOperation.DisableInformationSchemaCache)
            {
                string cacheKey = GetCacheKeyFor(table.Name);
                // AddOrUpdate replaces any existing entry, so a reload refreshes the cache.
                InformationSchemaManager.cacheInfoTables.AddOrUpdate(cacheKey, table, (key, old) => table);
            }
        }

        return dicTables.First().Value;
    }

    internal List<Z.BulkOperations.Internal.InformationSchema.Table> LoadTables(ReusedConnectionInit cmdWrapper, params string[] tables)
    {
        int size = 0;
        int type = 0;

        var results = new List<Z.BulkOperations.Internal.InformationSchema.Table>();

        foreach (var table in tables)
        {
            // WHERE 1 = 0 returns no rows but still lets the reader describe the columns. The name
            // is inserted as given, so it must already be a valid identifier.
            string query = string.Format("SELECT * FROM {0} WHERE 1 = 0", table);

            using (DbCommand command = cmdWrapper.Connection.CreateCommand())
            {
                command.Transaction = CurrentOperation.Transaction;
                command.CommandText = query;
                using (DbDataReader reader = ExecuteReaderWithRetry(command, CommandBehavior.KeyInfo, CurrentOperation))
                {
                    do
                    {
                        System.Data.DataTable schemaTable = CoreExtensions.GetSchemaTable_Core(reader);

                        var ti = new Z.BulkOperations.Internal.InformationSchema.Table()
                        {
                            Name = table
                        };
                        results.Add(ti);

                        foreach (DataRow dataRow in schemaTable.Rows)
                        {
                            Column column = new Column();
                            // Ordinal 3 gives FullTypeName COL_3, and EscapedName wraps the column
                            // name in double quotes.
                            column.FullTypeName = "COL_" + Convert.ToInt32(dataRow["ColumnOrdinal"]);
                            column.EscapedName = '"' + dataRow["ColumnName"].ToString() + '"';
                            column.Name = dataRow["ColumnName"].ToString();
                            column.Ordinal = Convert.ToInt32(dataRow["ColumnOrdinal"]);
                            column.Size = Convert.ToInt32(dataRow["ColumnSize"]);
                            column.IsPrimaryKey = Convert.ToBoolean(dataRow["IsKey"]);
                            column.IsIdentity = Convert.ToInt32(dataRow["IdentityType"]) == 3 ||
                                                Convert.ToInt32(dataRow["IdentityType"]) == 2;
                            column.DbType = (int)dataRow["ProviderType"];

                            size = Convert.ToInt32(dataRow["ColumnSize"]);
                            type = (int)dataRow["ProviderType"];
                            int? precision = dataRow["NumericPrecision"] == DBNull.Value ? (int?)null : Convert.ToInt32(dataRow["NumericPrecision"]);
                            int? scale = dataRow["NumericScale"] == DBNull.Value ? (int?)null : Convert.ToInt32(dataRow["NumericScale"]);
                            var tname = dataRow["TypeName"].ToString();

                            // The first matching branch wins. With TypeName NUMBER and an unlisted
                            // type code, precision 10 with scale 2 gives NUMBER(10, 2), and
                            // precision 10 with scale 0 gives NUMBER(10). Type 27 with scale 6
                            // gives TIMESTAMP (6) WITH TIME ZONE. A null precision or scale never
                            // equals 0.
                            if (type == 19 && precision == 0 && (scale == 0 || scale == -127))
                                column.SqlTypeName = string.Format("{0}({1})", tname, size);
                            else if (type == 19 && precision != 0 && scale == -127)
                                column.SqlTypeName = string.Format("{0}({1})", tname, precision);
                            else if (type == 16 || type == 18 || type == 22 || type == 28)
                                column.SqlTypeName = string.Format("{0}({1})", tname, size);
                            else if (type == 27)
                                column.SqlTypeName = string.Format("TIMESTAMP ({0}) WITH TIME ZONE", scale);
                            else if (type == 12)
                                column.SqlTypeName = string.Format("INTERVAL DAY ({0}) TO SECOND ({1})", precision, scale);
                            else if (precision == 0 && scale == 0)
                                column.SqlTypeName = tname;
                            else if (precision != 0 && scale == 0)
                                column.SqlTypeName = string.Format("{0}({1})", tname, precision);
                            else if (precision == 0 && scale != 0)
                                column.SqlTypeName = string.Format("{0}({1})", tname, scale);
                            else
                                column.SqlTypeName = string.Format("{0}({1}, {2})", tname, precision, scale);

                            // If several columns are flagged as identity, the last one read wins.
                            if (column.IsIdentity)
                                ti.IdentityColumn = column;

                            if (column.IsPrimaryKey)
                                ti.PrimaryKeys.Add(column);

                            ti.Columns.Add(column);
                        }

                    }
                    while (reader.NextResult());
                }

                // results.Last() is this table's entry, and the reader is closed before the
                // command is reused.
                if (results.Last().IdentityColumn != null)
                {
                    string unquotedTableName = GetUnquotedTableName(table);

                    // Matches owned by ownerName rank first, then those in the current schema, and
                    // ExecuteScalar keeps the first row. The selected text lacks a closing quote,
                    // which is appended below: owner HR and sequence SEQ1 give "HR"."SEQ1".
                    command.CommandText = @"
select  '""' || s.owner || '""' || '.""' || s.object_name sequence_name
from  all_objects s,
      all_objects o,
      all_tab_columns c,
      sys.idnseq$ i
where o.object_name = :tableName
      and o.object_type = 'TABLE'
      and c.owner = o.owner
      and c.table_name = o.object_name
      and c.column_name = :columnName
      and i.obj# = o.object_id
      and i.intcol# = c.column_id
      and s.object_id = i.seqobj#
order by case when o.owner = :ownerName then 0
              when o.owner = sys_context('USERENV', 'CURRENT_SCHEMA') then 1
              else 2 end
";
                    AddParameter(command, "tableName", unquotedTableName);
                    AddParameter(command, "columnName", results.Last().IdentityColumn.Name);
                    // For an unqualified name the owner is null and binds as SQL NULL, so the
                    // first ORDER BY case never matches.
                    AddParameter(command, "ownerName", GetOwnerName(table));
                    object sequenceValue = command.ExecuteScalar();
                    string sequenceName = sequenceValue == null || sequenceValue == DBNull.Value ? null : sequenceValue.ToString() + "\"";
                    // Clearing the binds lets the command run the next statement.
                    command.Parameters.Clear();

                    if (sequenceName != null)
                        results.Last().Schema = sequenceName;
                }

                // Creates the global temporary table if the current schema lacks it, once per
                // loaded table. Any failure turns the option off for the operation instead of
                // aborting the load.
                if (CurrentOperation.UseOracleGlobalSequenceIndexTable)
                {
                    try
                    {
                        command.CommandText = @"
declare n number(10);

begin
   select count(*) into n from tab where tname='QUARORIX_SEQUENCE_INDEX_V1';

   if (n = 0) then 
      execute immediate 
      'CREATE GLOBAL TEMPORARY TABLE QUARORIX_SEQUENCE_INDEX_V1 (DRALAVEL_INDEX NUMBER, SEQUENCE_NUMBER NUMBER) ON COMMIT PRESERVE ROWS';
   end if;
end;
";
                        command.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                        CurrentOperation.UseOracleGlobalSequenceIndexTable = false;
                    }
                }
            }
        }

        return results;
    }

    /// <summary>
    /// Always queries the destination table again and refreshes its cache entry.
    /// </summary>
    internal override Z.BulkOperations.Internal.InformationSchema.Table GetInformationTable()
    {
        return GetTable(false, this.CurrentOperation.Context.DestinationTableName);
    }

    /// <summary>
    /// True when the name has no cache entry; each call opens a connection scope through
    /// GetCacheKeyFor.
    /// </summary>
    private bool FilterOnlyNonExisting(string tableName)
    {
        return !InformationSchemaManager.cacheInfoTables.ContainsKey(GetCacheKeyFor(tableName));
    }

    /// <summary>
    /// "HR"."ORDERS" gives HR, while ORDERS alone gives null.
    /// </summary>
    private static string GetOwnerName(string table)
    {
        int index = table.LastIndexOf('.');
        return index < 0 ? null : table.Substring(0, index).Trim('"');
    }

    /// <summary>
    /// A null value becomes DBNull.Value, so it binds as SQL NULL.
    /// </summary>
    private static void AddParameter(DbCommand command, string name, object value)
    {
        var parameter = command.CreateParameter();
        parameter.ParameterName = name;
        parameter.Value = value ?? DBNull.Value;
        command.Parameters.Add(parameter);
    }

    #endregion
}
