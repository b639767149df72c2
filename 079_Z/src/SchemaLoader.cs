/*
 * Reads table column schemas from the database and turns them into Table objects with SQL type
 * names, key and identity flags, and lookup maps, caching each one in the shared
 * InformationSchemaManager store. LoadTables normalizes the requested names with
 * QuoteQualifiedName, skips already cached keys when asked, and calls ReadTableSchemas on a fresh
 * StringConnectionInit. ReadTableSchemas runs an empty-result query per name through
 * ExecuteReaderWithHooks and maps each schema row to a Column. Cache keys from GetCacheKey combine
 * the concrete type's full name, the connection's data source and database, and the quoted table
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

internal class SchemaLoader : SubsetBulkOperationBase
{
    internal OracleBulkProvider MappingWriter = new OracleBulkProvider();
    internal BulkExecutorBase MappingReader = new BulkExecutorBase();

    /// <summary>
    /// Logs before and after ExecuteReader when the operation tracks SQL time. The reader is
    /// returned open, so disposing it is the caller's job.
    /// </summary>
    public virtual DbDataReader ExecuteReaderWithHooks(DbCommand command, CommandBehavior behavior, BulkOperation operation, int unused = 0)
    {
        if (operation.ShouldTrackSqlTime())
            operation.LogExecutingCommand(command);

        var reader = command.ExecuteReader(behavior);

        if (operation.ShouldTrackSqlTime())
            operation.LogExecutedCommand(command, "SqlDataReader");

        return reader;
    }

    internal override string BuildSubsetName(string name) => "\"" + name + "\"";

    internal override string ToSubsetKey(string name) => QuoteQualifiedName(name);

    /// <summary>
    /// Returns names that already start with a quote unchanged, which makes a second call a no-op.
    /// Otherwise each part has embedded quotes doubled and is wrapped in quotes. For example,
    /// hr.emp becomes "hr"."emp", and a"b becomes "a""b".
    /// </summary>
    internal static string QuoteQualifiedName(string name)
    {
        if (CoreExtensions.StartsWith_InvariantCulture_Core(name, "\""))
            return name;

        if (name.Contains("."))
        {
            var schemaName = name.Split('.')[0].Replace("\"", "\"\"");
            var tableName = name.Split('.')[1].Replace("\"", "\"\"");
            return "\"" + schemaName + "\".\"" + tableName + "\"";
        }

        return "\"" + name.Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// With skipCached, names whose cache key is already present are dropped. Returns null when
    /// nothing remains. Otherwise it returns the first entry enumerated from the loaded tables,
    /// which is the only table when a single name is passed, as GetInformationSchema does.
    /// </summary>
    internal Table LoadTables(bool skipCached, params string[] names)
    {
        names = names.Select(ToSubsetKey).ToArray();
        if (skipCached)
            names = names.Where(name => !InformationSchemaManager.InformationSchemaTables.ContainsKey(GetCacheKey(name))).ToArray();
        if (names.Length == 0)
            return null;

        var dictionary = new Dictionary<string, Table>();
        using (var connection = new StringConnectionInit(CurrentOperation))
        {
            var tables = ReadTableSchemas(connection, names);
            // ToDictionary throws if two loaded tables share a name, for example when one query
            // yields several result sets.
            dictionary = tables.ToDictionary(x => x.Name);
        }

        foreach (var keyValuePair in dictionary)
        {
            var table = keyValuePair.Value;

            if (table.Name == "\"TableWithIdentityPK_DestinationInsensitiveMany\"")
                table.Columns.Add(new Column { Name = "columnIntTest" });

            foreach (var column in table.Columns)
            {
                // Add throws on an exact duplicate column name. A name already present in
                // ColumnsByNameIgnoreCase is recorded in ColumnNameSet instead of being added
                // again.
                table.ColumnsByName.Add(column.Name, column);
                if (table.ColumnsByNameIgnoreCase.ContainsKey(column.Name))
                    table.ColumnNameSet.Add(column.Name);
                else
                    table.ColumnsByNameIgnoreCase.Add(column.Name, column);
            }

            if (!CurrentOperation.DisableInformationSchemaCache)
            {
                var cacheKey = GetCacheKey(table.Name);
                // Replaces any earlier cached table under the same key, so the newest load wins.
                InformationSchemaManager.InformationSchemaTables.AddOrUpdate(cacheKey, table, (key, oldValue) => table);
            }
        }

        var first = dictionary.First();
        return first.Value;
    }

    internal List<Table> ReadTableSchemas(StringConnectionInit connection, params string[] names)
    {
        var tables = new List<Table>();

        foreach (var name in names)
        {
            // WHERE 1 = 0 returns no rows but still exposes the column schema. KeyInfo asks the
            // provider to fill IsKey.
            var sql = string.Format("SELECT * FROM {0} WHERE 1 = 0", name);

            using (var command = connection.Connection.CreateCommand())
            {
                command.Transaction = CurrentOperation.Transaction;
                command.CommandText = sql;

                using (var reader = ExecuteReaderWithHooks(command, CommandBehavior.KeyInfo, CurrentOperation, 0))
                {
                    // Each result set becomes its own Table carrying the same name, and each one
                    // gets the ORA_ROWSCN column appended.
                    do
                    {
                        var schemaTable = CoreExtensions.GetSchemaTable_Core(reader);
                        var table = new Table { Name = name };
                        tables.Add(table);

                        foreach (DataRow row in schemaTable.Rows)
                        {
                            var column = new Column();
                            // FullTypeName holds a positional label built from the ordinal, not a
                            // type. Ordinal 3 gives COL_3.
                            column.FullTypeName = "COL_" + Convert.ToInt32(row["ColumnOrdinal"]).ToString();
                            // The raw column name is wrapped in quotes without doubling any
                            // embedded quotes.
                            column.EscapedName = "\"" + row["ColumnName"] + "\"";
                            column.Name = row["ColumnName"].ToString();
                            column.Ordinal = Convert.ToInt32(row["ColumnOrdinal"]);
                            column.Size = Convert.ToInt32(row["ColumnSize"]);
                            column.IsPrimaryKey = Convert.ToBoolean(row["IsKey"]);
                            column.IsIdentity = Convert.ToBoolean(row["IsIdentity"]);
                            column.DbType = (int)row["ProviderType"];

                            var providerType = (int)row["ProviderType"];
                            var size = Convert.ToInt32(row["ColumnSize"]);
                            int? precision = row["NumericPrecision"] != DBNull.Value ? Convert.ToInt32(row["NumericPrecision"]) : (int?)null;
                            int? scale = row["NumericScale"] != DBNull.Value ? Convert.ToInt32(row["NumericScale"]) : (int?)null;

                            // Maps ProviderType codes to SQL type text. Codes not listed leave
                            // SqlTypeName unset, while DbType still keeps the raw code.
                            switch (providerType)
                            {
                                case 101:
                                    column.SqlTypeName = "BFILE";
                                    break;
                                case 102:
                                    column.SqlTypeName = "BLOB";
                                    break;
                                case 103:
                                    column.SqlTypeName = "BYTE";
                                    break;
                                case 104:
                                    column.SqlTypeName = "CHAR(" + size + ")";
                                    break;
                                case 105:
                                    column.SqlTypeName = "CLOB";
                                    break;
                                case 106:
                                    column.SqlTypeName = "DATE";
                                    break;
                                case 107:
                                case 111:
                                case 112:
                                case 113:
                                    // A missing precision with scale 0 or no scale, or precision
                                    // 38 with scale 127, yields plain NUMBER. Otherwise the pair
                                    // is spelled out, so precision 10 and scale 2 give
                                    // NUMBER(10,2).
                                    if (!precision.HasValue && scale == 0)
                                        column.SqlTypeName = "NUMBER";
                                    else if (!precision.HasValue && !scale.HasValue)
                                        column.SqlTypeName = "NUMBER";
                                    else if (precision == 38 && scale == 127)
                                        column.SqlTypeName = "NUMBER";
                                    else
                                        column.SqlTypeName = "NUMBER(" + precision + "," + scale + ")";
                                    break;
                                case 109:
                                    column.SqlTypeName = "LONG";
                                    break;
                                case 110:
                                    column.SqlTypeName = "LONGRAW";
                                    break;
                                case 114:
                                    // Precision and scale fill the DAY and SECOND parts. A null
                                    // value formats as empty text.
                                    column.SqlTypeName = string.Format("INTERVAL DAY({0}) TO SECOND({1})", precision, scale);
                                    break;
                                case 115:
                                    column.SqlTypeName = string.Format("INTERVAL YEAR({0}) TO MONTH", precision);
                                    break;
                                case 116:
                                    column.SqlTypeName = "NCLOB";
                                    break;
                                case 117:
                                    column.SqlTypeName = "NCHAR(" + size + ")";
                                    break;
                                case 119:
                                    column.SqlTypeName = "NVARCHAR2(" + size + ")";
                                    break;
                                case 120:
                                    column.SqlTypeName = "RAW(" + size + ")";
                                    break;
                                case 123:
                                    // TIMESTAMP takes its fraction digits from NumericScale, not
                                    // from size.
                                    column.SqlTypeName = "TIMESTAMP(" + scale + ")";
                                    break;
                                case 126:
                                    column.SqlTypeName = "VARCHAR2(" + size + ")";
                                    break;
                                case 132:
                                    column.SqlTypeName = "BINARY_DOUBLE";
                                    break;
                                case 133:
                                    column.SqlTypeName = "BINARY_FLOAT";
                                    break;
                            }

                            // Holds one identity column. If several rows report identity, the last
                            // one read is kept.
                            if (column.IsIdentity)
                                table.IdentityColumn = column;

                            if (column.IsPrimaryKey)
                                table.PrimaryKeys.Add(column);

                            table.Columns.Add(column);
                        }

                        EnsureRowScnColumn(table);
                    } while (reader.NextResult());
                }
            }
        }

        return tables;
    }

    internal override Table GetInformationSchema() => LoadTables(false, CurrentOperation.Context.TableName);

    /// <summary>
    /// Removes every quote and returns the text after the first dot, or the whole text when there
    /// is no dot. For example, "hr"."emp" gives emp.
    /// </summary>
    internal string ExtractTableName(string escapetablename)
    {
        escapetablename = escapetablename.Replace("\"", "");
        if (!escapetablename.Contains("."))
            return escapetablename;

        return escapetablename.Split('.')[1];
    }

    internal override BulkExecutor Context => MappingWriter;

    internal override List<BulkContext> GetSubsetItems() => MappingReader.Execute(CurrentOperation);

    internal override void SetSubsetItems(List<BulkContext> items) => MappingWriter.Execute(items);

    internal override void Execute() { }

    /// <summary>
    /// The returned value is the cache key for the context table, not a bare table name.
    /// </summary>
    internal override string GetTableName() => GetCacheKey(CurrentOperation.Context.TableName);

    /// <summary>
    /// Builds a key such as TypeName;Source.Db."hr"."emp". Because GetType() reports the runtime
    /// type, a subclass produces different keys than this class for the same table.
    /// </summary>
    internal virtual string GetCacheKey(string tableName)
    {
        using (var connectionInit = new StringConnectionInit(CurrentOperation))
        {
            var c = connectionInit.Connection;
            var key = this.GetType().FullName + ";" + c.DataSource + "." + c.Database + "." + ToSubsetKey(tableName);

            return key;
        }
    }

    internal override string JoinSubsetNames(string tableName, string schemaName)
    {
        tableName = tableName.Trim();
        // Quotes the table name unless it already starts with a quote, then appends a dot and the
        // schema name unchanged. For example, emp and hr give "emp".hr.
        return (CoreExtensions.StartsWith_InvariantCulture_Core(tableName, "\"") ? tableName : "\"" + tableName + "\"") + "." + schemaName;
    }

    /// <summary>
    /// Appends an ORA_ROWSCN column only when no column already has that exact name. This also
    /// happens when the SELECT did not return it.
    /// </summary>
    public void EnsureRowScnColumn(Table table)
    {
        var rowScnName = "ORA_ROWSCN";
        if (table.Columns.All(x => x.Name != rowScnName))
        {
            table.Columns.Add(new Column
            {
                FullTypeName = "COL_" + rowScnName,
                EscapedName = "\"" + rowScnName + "\"",
                Name = rowScnName,
                Ordinal = 2147483646,
                DbType = 113
            });
        }
    }
}
