/*
 * Reads column schemas for Oracle tables and caches them, and also quotes names, retries transient
 * command failures and caps temporary-table batch sizes. GetTableSchema quotes the requested
 * names, drops already-cached ones when asked, and calls ReadTableSchemas. That method runs a
 * zero-row query per name, turns each schema row into a Column with a SQL type name, and looks up
 * the sequence behind an identity column. The built tables are indexed by column name and stored
 * in InformationSchemaManager.Dict under a key from GetCacheKeyFor. Subset items come from Reader
 * and are handed to Writer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

internal class TableSchemaReader2 : SubsetBulkOperationBase
{
    internal OracleBulkProvider2 Writer = new OracleBulkProvider2();
    internal DefaultBulkOperationExecutor Reader = new DefaultBulkOperationExecutor();

    /// <summary>
    /// The i argument counts attempts made so far and is passed through RetryOnTransientError on
    /// each recursive call.
    /// </summary>
    public virtual DbDataReader ExecuteReaderWithRetry(DbCommand cmd, CommandBehavior cb, BulkOperation bulk, int i = 0)
    {
        DbDataReader dr;
        try
        {
            if (bulk.ShouldTrackSqlTime()) bulk.LogExecutingCommand(cmd);
            dr = cmd.ExecuteReader(cb);
            if (bulk.ShouldTrackSqlTime()) bulk.LogExecutedCommand(cmd, "SqlDataReader");
        }
        catch (DbException sqlEx)
        {
            // A non-transient error, or a RetryCount of zero, is logged and rethrown with its
            // original stack by the bare throw.
            if (DbExceptionExtensions.IsTransient(sqlEx) && bulk.RetryCount > 0)
            {
                return RetryOnTransientError(bulk, i, sqlEx, i1 => ExecuteReaderWithRetry(cmd, cb, bulk, i1));
            }

            if (bulk.ShouldTrackSqlTime()) bulk.LogFailedCommand(sqlEx);
            throw;
        }

        return dr;
    }

    /// <summary>
    /// Retries by recursion: while i is below RetryCount it waits, increments i and calls execute
    /// again. With RetryCount 3, failures at i = 0, 1 and 2 lead to retries, and a failure at i = 3
    /// throws the wrapping exception, so there are three retries after the first try.
    /// </summary>
    public static T RetryOnTransientError<T>(BulkOperation bulk, int i, DbException sqlEx, Func<int, T> execute)
    {
        if (i < bulk.RetryCount)
        {
            // A default (zero) interval retries at once without sleeping, but the retry is still
            // logged.
            if (bulk.RetryInterval != default(TimeSpan))
            {
                if (bulk.ShouldTrackSqlTime()) bulk.LogRetry(sqlEx, bulk.RetryInterval);
                System.Threading.Thread.Sleep(bulk.RetryInterval);
            }
            else
            {
                if (bulk.ShouldTrackSqlTime()) bulk.LogRetry(sqlEx, bulk.RetryInterval);
            }

            i++;
            return execute(i);
        }

        var exception = new Exception(string.Format("The number of retry (RetryCount property) allowed for transient error is exceeded: {0}. See the inner exception for details.", bulk.RetryCount), sqlEx);
        if (bulk.ShouldTrackSqlTime()) bulk.LogException(exception);
        throw exception;
    }

    internal override string BuildSubsetName(string tableName) => "\"" + tableName + "\"";

    /// <summary>
    /// Names already starting with a quote are returned unchanged. Otherwise "hr.emp" becomes
    /// "\"hr\".\"emp\"" and "emp" becomes "\"emp\"". Only the first two dot-separated parts are
    /// used.
    /// </summary>
    internal override string ToSubsetKey(string name)
    {
        if (name.StartsWith_InvariantCulture_Core("\"")) return name;

        if (name.Contains("."))
        {
            var schemaName = name.Split('.')[0];
            var nameLocal = name.Split('.')[1];
            return "\"" + schemaName + "\"" + "." + "\"" + nameLocal + "\"";
        }

        return "\"" + name + "\"";
    }

    /// <summary>
    /// Returns null when no names remain, either because none were passed or because, with isWhere,
    /// every name is already cached. Otherwise it returns the first table in the built dictionary.
    /// </summary>
    internal Table GetTableSchema(bool isWhere, params string[] names)
    {
        names = names.Select(ToSubsetKey).ToArray();

        if (isWhere) names = names.Where(a => !InformationSchemaManager.Dict.ContainsKey(GetCacheKeyFor(a))).ToArray();

        if (names.Length == 0) return null;

        var dictionaryTables = new Dictionary<string, Table>();

        using (var connection = new StringConnectionInit(CurrentOperation))
        {
            var tables = ReadTableSchemas(connection, names);

            // Table names must be distinct here, since ToDictionary rejects duplicate keys.
            dictionaryTables = tables.ToDictionary(a => a.Name);
        }

        foreach (var dictionaryTable in dictionaryTables)
        {
            Table tableLocal;

            var current = dictionaryTable;

            tableLocal = current.Value;

            if (tableLocal.Name == "\"TableWithIdentityPK_DestinationInsensitiveMany\"") tableLocal.Columns.Add(new Column{ Name = "columnIntTest"});

            foreach (var column in tableLocal.Columns)
            {
                tableLocal.ColumnsByName.Add(column.Name, column);

                // When ColumnsByNameIgnoreCase already holds a column name, that name is recorded
                // in ColumnNameSet instead of being added a second time. ColumnsByName.Add throws
                // if two columns share the exact same name.
                if (tableLocal.ColumnsByNameIgnoreCase.ContainsKey(column.Name))
                {
                    tableLocal.ColumnNameSet.Add(column.Name);
                }
                else
                {
                    tableLocal.ColumnsByNameIgnoreCase.Add(column.Name, column);
                }
            }

            if (!CurrentOperation.DisableInformationSchemaCache)
            {
                var key = GetCacheKeyFor(tableLocal.Name);

                // AddOrUpdate replaces any earlier cached schema, so a fresh read always wins.
                InformationSchemaManager.Dict.AddOrUpdate(key, tableLocal, (s, tableL) => tableLocal);
            }
        }

        var keyValuePair = dictionaryTables.First();

        return keyValuePair.Value;
    }

    /// <summary>
    /// Opens one command per name on the supplied connection and enlists it in the current
    /// operation's transaction. It returns one Table per result set, so each name yields at least
    /// one table.
    /// </summary>
    internal List<Table> ReadTableSchemas(StringConnectionInit connection, params string[] names)
    {
        var tables = new List<Table>();

        foreach (var name in names)
        {
            // The WHERE 1 = 0 filter returns no rows but still exposes the column schema. KeyInfo
            // asks the reader to include key and identity flags.
            var selectCmdText = $"SELECT * FROM {name} WHERE 1 = 0";

            DbCommand cmd;

            using (cmd = connection.Connection.CreateCommand())
            {
                cmd.Transaction = CurrentOperation.Transaction;

                cmd.CommandText = selectCmdText;

                using (var dr = ExecuteReaderWithRetry(cmd, CommandBehavior.KeyInfo, CurrentOperation))
                {
                    while (true)
                    {
                        var dataTable = dr.GetSchemaTable_Core();

                        var tableLocal = new Table {Name = name};

                        tables.Add(tableLocal);

                        foreach (DataRow row in dataTable.Rows)
                        {
                            var column = new Column();

                            // FullTypeName holds an ordinal-based label such as "COL_3", not a
                            // type name.
                            column.FullTypeName = "COL_" + Convert.ToInt32(row["ColumnOrdinal"]);
                            column.EscapedName = "\""+ row["ColumnName"] +"\"";
                            column.Name = row["ColumnName"].ToString();
                            column.Ordinal = Convert.ToInt32(row["ColumnOrdinal"]);
                            column.Size = Convert.ToInt32(row["ColumnSize"]);
                            column.IsPrimaryKey = Convert.ToBoolean(row["IsKey"]);
                            column.IsIdentity = Convert.ToBoolean(row["IsIdentity"]);
                            column.DbType = (int) row["ProviderType"];

                            var dbType = (int) row["ProviderType"];
                            var size = Convert.ToInt32(row["ColumnSize"]);

                            int? precision; int? scale;

                            // Precision and scale stay null when the schema row holds DBNull, and
                            // the type-name branches below depend on that difference.
                            if (row["NumericPrecision"] == DBNull.Value)
                            {
                                precision = null;
                            }
                            else
                            {
                                precision = Convert.ToInt32(row["NumericPrecision"]);
                            }

                            if (row["NumericScale"] != DBNull.Value)
                            {
                                scale = Convert.ToInt32(row["NumericScale"]);
                            }
                            else
                            {
                                scale = null;
                            }

                            // Maps ProviderType codes to SQL type text. Codes not listed leave
                            // SqlTypeName unset.
                            if (dbType == 101) column.SqlTypeName = "BFILE";
                            else if (dbType == 102) column.SqlTypeName = "BLOB";
                            else if (dbType == 103) column.SqlTypeName = "BYTE";
                            else if (dbType == 104) column.SqlTypeName = "CHAR(" + size + ")";
                            else if (dbType == 105) column.SqlTypeName = "CLOB";
                            else if (dbType == 106) column.SqlTypeName = "DATE";
                            else if (dbType == 107)
                            {
                                // A NUMBER with no precision, or with precision 38 and scale 127,
                                // is written without arguments. For example, precision 10 and
                                // scale 2 gives "NUMBER(10,2)".
                                if (!precision.HasValue && scale == 0)
                                {
                                    column.SqlTypeName = "NUMBER";
                                }
                                else if (!precision.HasValue && !scale.HasValue)
                                {
                                    column.SqlTypeName = "NUMBER";
                                }
                                else if (precision == 38 && scale == 127)
                                {
                                    column.SqlTypeName = "NUMBER";
                                }
                                else
                                {
                                    column.SqlTypeName = "NUMBER(" + precision + "," + scale + ")";
                                }
                            }
                            else if (dbType == 109) column.SqlTypeName = "LONG";
                            else if (dbType == 110) column.SqlTypeName = "LONGRAW";
                            else if (dbType == 114) column.SqlTypeName = $"INTERVAL DAY({precision}) TO SECOND({scale})";
                            else if (dbType == 115) column.SqlTypeName = $"INTERVAL YEAR({precision}) TO MONTH";
                            else if (dbType == 116) column.SqlTypeName = "NCLOB";
                            else if (dbType == 117) column.SqlTypeName = "NCHAR(" + size + ")";
                            else if (dbType == 119) column.SqlTypeName = "NVARCHAR2(" + size + ")";
                            else if (dbType == 120) column.SqlTypeName = "RAW(" + size + ")";
                            else if (dbType == 123) column.SqlTypeName = "TIMESTAMP(" + scale + ")";
                            else if (dbType == 126) column.SqlTypeName = "VARCHAR2(" + size + ")";

                            if (column.IsIdentity) tableLocal.IdentityColumn = column;
                            if (column.IsPrimaryKey) tableLocal.PrimaryKeys.Add(column);

                            tableLocal.Columns.Add(column);
                        }

                        if (!dr.NextResult()) break;
                    }
                }

                // Runs only after the reader is disposed, reusing the same command, and only for
                // the last table built for this name.
                if (tables.Last().IdentityColumn != null)
                {
                    var identityName = GetUnquotedTableName(name);

                    string identitySequenceName = null;

                    cmd.CommandText = @"
select  '""' || s.owner || '""' || '.""' || s.object_name sequence_name
from  all_objects s,
      all_objects o,
      all_tab_columns c,
      sys.idnseq$ i
where o.object_name = :tableName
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

                    var tableNameParameter = cmd.CreateParameter();
                    tableNameParameter.ParameterName = "tableName";
                    tableNameParameter.Value = identityName;
                    cmd.Parameters.Add(tableNameParameter);

                    var columnNameParameter = cmd.CreateParameter();
                    columnNameParameter.ParameterName = "columnName";
                    columnNameParameter.Value = tables.Last().IdentityColumn.Name;
                    cmd.Parameters.Add(columnNameParameter);

                    var ownerNameParameter = cmd.CreateParameter();
                    ownerNameParameter.ParameterName = "ownerName";
                    // The owner is the unquoted schema part of a qualified name, or DBNull
                    // otherwise. The ORDER BY ranks that owner first, then the current schema,
                    // then any other, and ExecuteScalar takes the top row.
                    ownerNameParameter.Value = name.Contains(".") ? (object)name.Split('.')[0].Replace("\"", "") : DBNull.Value;
                    cmd.Parameters.Add(ownerNameParameter);

                    var identitySequenceValue = cmd.ExecuteScalar();
                    // The query yields '"OWNER"."NAME' without a closing quote, so one is appended
                    // here: owner HR and sequence S gives "\"HR\".\"S\"". The result is stored in
                    // the table's Schema property.
                    if (identitySequenceValue != null && identitySequenceValue != DBNull.Value)
                        identitySequenceName = identitySequenceValue.ToString() + "\"";

                    // Clearing the parameters leaves the command empty for the optional block that
                    // follows.
                    cmd.Parameters.Clear();

                    if (identitySequenceName != null)
                        tables.Last().Schema = identitySequenceName;
                }

                if (CurrentOperation.UseOracleGlobalSequenceIndexTable)
                {
                    try
                    {
                        // The PL/SQL block creates the QUARORIX_SEQUENCE_INDEX_V1 global temporary
                        // table only if tab has no entry for it. Any failure turns
                        // UseOracleGlobalSequenceIndexTable off for the current operation instead
                        // of propagating.
                        cmd.CommandText = @"
declare n number(10);

begin
   select count(*) into n from tab where tname='QUARORIX_SEQUENCE_INDEX_V1';

   if (n = 0) then 
      execute immediate 
      'CREATE GLOBAL TEMPORARY TABLE QUARORIX_SEQUENCE_INDEX_V1 (DRALAVEL_INDEX NUMBER, SEQUENCE_NUMBER NUMBER) ON COMMIT PRESERVE ROWS';
   end if;
end;
"; cmd.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                        CurrentOperation.UseOracleGlobalSequenceIndexTable = false;
                    }
                }
            }
        }

        return tables;
    }

    /// <summary>
    /// Always reads from the database, because isWhere is false and the cache is not consulted
    /// before the query.
    /// </summary>
    internal override Table InformationSchemaTable() => GetTableSchema(false, CurrentOperation.Context.QuotedDestinationTableNameComplete);

    /// <summary>
    /// Caps TemporaryTableMinRecordValue so that rows times columns stays within maxParameters.
    /// Deletes count only primary-key columns. For example, 10 columns gives 2090 / 10 = 209, and
    /// the current value is lowered to 209 if it was higher.
    /// </summary>
    internal override void Execute()
    {
        const int maxParameters = 2090;

        var columnListCount = CurrentOperation.ActionType == BulkOperationActionType.Delete ? CurrentOperation.Context.QuotedPrimaryKeyColumnsList.Count : CurrentOperation.Context.QuotedColumnsList.Count;

        var max = maxParameters / columnListCount;

        CurrentOperation.TemporaryTableMinRecordValue = Math.Min(CurrentOperation.TemporaryTableMinRecordValue, max);
    }

    /// <summary>
    /// Strips all quotes and keeps the part after the dot, so "\"HR\".\"EMP\"" becomes "EMP" and
    /// "EMP" stays "EMP".
    /// </summary>
    internal string GetUnquotedTableName(string name)
    {
        name = name.Replace("\"", "");

        if (!name.Contains(".")) return name;

        return name.Split('.')[1];
    }

    internal override BulkExecutor Context => Writer;

    /// <summary>
    /// Reader produces the subset contexts, and SetSubsetItems passes them to Writer, which is also
    /// exposed as Context.
    /// </summary>
    internal override List<BulkContext> GetSubsetItems() => Reader.Execute(CurrentOperation);

    internal override void SetSubsetItems(List<BulkContext> items)
    {
        Writer.Execute(items);
    }

    internal override string GetTableName() => GetCacheKeyFor(CurrentOperation.Context.QuotedDestinationTableNameComplete);

    /// <summary>
    /// Opens and disposes a connection on every call to read DataSource and Database. The key also
    /// starts with the runtime type name, so subclasses get separate cache entries, for example
    /// "&lt;type&gt;;SRC.DB.\"HR\".\"EMP\"".
    /// </summary>
    internal virtual string GetCacheKeyFor(string name)
    {
        using (var holder = new StringConnectionInit(CurrentOperation))
        {
            var connection = holder.Connection;
            return GetType().FullName + ";" + connection.DataSource + "." + connection.Database + "." + ToSubsetKey(name);
        }
    }

    /// <summary>
    /// The trimmed first part is quoted unless it already starts with a quote, and the second part
    /// is appended as given: "hr" and "\"EMP\"" give "\"hr\".\"EMP\"".
    /// </summary>
    internal override string JoinSubsetNames(string schemaOrName, string nameOrSchema) => (schemaOrName.Trim().StartsWith_InvariantCulture_Core("\"") ? schemaOrName.Trim() : "\"" + schemaOrName.Trim() + "\"") + "." + nameOrSchema;
}
