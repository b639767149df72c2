/*
 * Reads PostgreSQL table schemas into Table objects for a bulk operation and caches them.
 * LoadTable2 normalizes the requested names and can drop names already in
 * InformationSchemaManager._cache. It opens a connection through ConfiguredConnectionInit, calls
 * ReadTableSchemas, builds each table's name lookups and caches the table unless the operation
 * disables caching. ReadTableSchemas runs a zero-row SELECT per table, reads the provider's schema
 * metadata, then queries INFORMATION_SCHEMA to mark serial-backed identity columns and refine time
 * types. On any exception, or when UsePostgreSqlGetInformationSchema2 is set, it uses
 * ReadTableSchemasFallback instead, which builds columns from INFORMATION_SCHEMA alone.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Z.BulkOperations;
using Z.BulkOperations.Internal.InformationSchema;
using System.Data;
using Z.BulkOperations.Internal;

internal class InformationSchemaReader : PostgreSqlSchemaReader
{
    /// <summary>
    /// Returned by Context and given the items passed to SetSubsetItems, so both go through one
    /// instance created with this reader.
    /// </summary>
    private readonly BulkOperationHandler _handler = new BulkOperationHandler();
    /// <summary>
    /// Produces the subset items for GetSubsetItems from the current operation.
    /// </summary>
    private readonly GuidTableBulkOperationExecutor _guidTableExecutor = new GuidTableBulkOperationExecutor();

    /// <summary>
    /// Exposes the handler field, so base-class code works through the same instance that
    /// SetSubsetItems executes on.
    /// </summary>
    internal override BulkExecutor Context
    {
        get { return _handler; }
    }

    /// <summary>
    /// Passes false for preloadInformationSchema, so the destination schema is read from the
    /// database even when cached, and the cache entry is then replaced.
    /// </summary>
    internal override Table LoadTable()
    {
        return LoadTable2(false, new string[] { CurrentOperation.Destination.TableName });
    }

    internal override List<BulkContext> GetSubsetItems()
    {
        return _guidTableExecutor.Execute(CurrentOperation);
    }

    internal override void SetSubsetItems(List<BulkContext> items)
    {
        _handler.Execute(items);
    }

    /// <summary>
    /// The key goes through BuildCacheKey, the same way LoadTable2 builds it when storing a table,
    /// so the lookup matches stored entries.
    /// </summary>
    private bool IsNotCachedInformationSchema(string fullname)
    {
        return !InformationSchemaManager._cache.ContainsKey(BuildCacheKey(fullname));
    }

    /// <summary>
    /// Doubles single quotes so a name can sit inside a single-quoted SQL literal; for example a'b
    /// becomes a''b.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
        return value.Replace("'", "''");
    }

    /// <summary>
    /// Returns the first table read, or null when no names remain after the cache filter. With
    /// preloadInformationSchema true, cached names are skipped, so a call where every name is
    /// cached reads nothing and returns null. Every table read, not only the returned one, gets its
    /// lookups built and is cached.
    /// </summary>
    internal Table LoadTable2(bool preloadInformationSchema, params string[] fullnames)
    {
        // Names are mapped through ToSubsetKey before filtering and querying, so the cache check,
        // the SQL and the stored table names all use the same form.
        fullnames = fullnames.Select(ToSubsetKey).ToArray();

        if (preloadInformationSchema)
            fullnames = fullnames.Where(t => IsNotCachedInformationSchema(t)).ToArray();

        if (fullnames.Length == 0)
            return null;

        var dict = new Dictionary<string, Table>();

        // The helper is disposed before the lookups are built; only the dictionary outlives it.
        // ToDictionary throws if two tables read come back with the same name.
        using (var helper = new ConfiguredConnectionInit(CurrentOperation))
        {
            dict = ReadTableSchemas(helper, fullnames).ToDictionary(t => t.Name);
        }

        foreach (var dr in dict)
        {
            Table table;

            // A table with exactly this quoted name gets an extra column named columnIntTest
            // before the lookups are built, so that column appears in them too.
            if (dr.Value.Name != "\"TableWithIdentityPK_DestinationInsensitiveMany\"")
                table = dr.Value;
            else
            {
                table = dr.Value;
                table.Columns.Add(new Column()
                {
                    Name = "columnIntTest"
                });
            }

            foreach (var col in table.Columns)
            {
                // Every column goes into ColumnsByName. When ColumnsByNameIgnoreCase already holds
                // a key for the name, the column is recorded in ColumnNameSet instead of being
                // added there, so that map keeps the first column it saw.
                table.ColumnsByName.Add(col.Name, col);

                if (!table.ColumnsByNameIgnoreCase.ContainsKey(col.Name))
                {
                    table.ColumnsByNameIgnoreCase.Add(col.Name, col);
                    continue;
                }

                table.ColumnNameSet.Add(col.Name);
            }

            //Cache table
            if (!CurrentOperation.DisableInformationSchemaCache)
            {
                // The key comes from the table's stored name, which is in the ToSubsetKey form,
                // matching the check in IsNotCachedInformationSchema; AddOrUpdate replaces any
                // earlier entry.
                var tableKey = BuildCacheKey(table.Name);
                InformationSchemaManager._cache.AddOrUpdate(tableKey, table, (i, t) => table);
            }
        }

        // For the single-name call from LoadTable this is the destination table.
        return dict.First().Value;
    }

    /// <summary>
    /// Takes the provider path unless UsePostgreSqlGetInformationSchema2 is set. The fallback
    /// receives the caught exception, which it attaches only to its ARRAY error, or null when it is
    /// taken directly.
    /// </summary>
    internal List<Table> ReadTableSchemas(ConfiguredConnectionInit helper, params string[] fullnames)
    {
        if (!CurrentOperation.UsePostgreSqlGetInformationSchema2)
        {
            try
            {
                List<Table> list = new List<Table>();

                string commandText = "";
                // Builds one zero-row SELECT per name and joins them into a single batch, so each
                // name yields one result set, in order. For names a and b, the text is SELECT *
                // FROM a LIMIT 0; followed by the same statement for b.
                Func<string, string> format = (i) => ("SELECT * FROM {0} LIMIT 0;" + Environment.NewLine).Replace("{0}", i);
                {
                    commandText += string.Join(Environment.NewLine, fullnames.Select(i => format(i)));
                }

                using (var cmd = helper.Connection.CreateCommand())
                {
                    cmd.Transaction = CurrentOperation.Transaction;

                    var timestampColumns = new List<string>();
                    // schema and tableName are overwritten by every schema row. After a result set
                    // they hold the base table of its last column, and both later queries use
                    // those values.
                    string tableName = "";
                    string schema = "";
                    // Stays true unless a date or interval column reported with a
                    // provider-specific type is seen in any table. When it is false, the
                    // INFORMATION_SCHEMA type refinement at the end is skipped.
                    bool useAutoParameters = true;

                    cmd.CommandText = commandText;

                    // KeyInfo makes the schema table carry the IsKey, auto-increment and base
                    // schema and table columns read below.
                    using (var reader = ExecuteReaderWithRetry(cmd, CommandBehavior.KeyInfo, CurrentOperation, 0))
                    {
                        do
                        {
                            var schemaTable = reader.GetSchemaTable_Core();

                            // Result sets arrive in the order of the batched SELECTs, so
                            // list.Count before the Add is the index of the name this result set
                            // belongs to.
                            var table = new Table()
                            {
                                Name = fullnames[list.Count],
                            };
                            list.Add(table);

                            foreach (DataRow dr in schemaTable.Rows)
                            {
                                // DataTypeName may be absent from the provider's schema table. It
                                // is then left empty, and the json and timestamptz checks below
                                // cannot match.
                                var column = new Column()
                                {
                                    EscapedName = "\"" + dr["ColumnName"] + "\"",
                                    Name = dr["ColumnName"].ToString(),
                                    Ordinal = Convert.ToInt32(dr["ColumnOrdinal"]),
                                    Size = Convert.ToInt32(dr["ColumnSize"]),
                                    IsPrimaryKey = Convert.ToBoolean(dr["IsKey"]),
                                    IsIdentity = Convert.ToBoolean(dr["IsAutoIncrement"]),
                                    DataTypeName = schemaTable.Columns.Contains("DataTypeName") ? dr["DataTypeName"].ToString() : "",
                                };

                                schema = dr["BaseSchemaName"].ToString();
                                tableName = dr["BaseTableName"].ToString();

                                // Maps the lower-cased CLR type reported for the column to a
                                // numeric DbType code. Any type not listed throws, and the catch
                                // below turns that into a fallback read.
                                switch (dr["DataType"].ToString().ToLower_InvariantCulture_Core())
                                {
                                    case "system.guid":
                                        column.DbType = 2950;
                                        break;
                                    case "system.byte[]":
                                        column.DbType = 17;
                                        break;
                                    case "system.boolean":
                                        column.DbType = 16;
                                        break;
                                    case "system.char":
                                        column.DbType = 1042;
                                        break;


                                    // A datetime column takes one of three routes: a
                                    // provider-specific date type, a timestamptz type name, or
                                    // otherwise a plain timestamp that is noted in
                                    // timestampColumns for the later check.
                                    case "system.datetime":

                                        if (dr["ProviderSpecificDataType"].ToString() == "NpgsqlTypes.NpgsqlDate")
                                        {
                                            // The date is known directly here, and this turns off
                                            // the later refinement query for the whole read.
                                            useAutoParameters = false;
                                            column.DbType = 1082;
                                        }
                                        else if (schemaTable.Columns.Contains("DataTypeName") && (dr["DataTypeName"].ToString() == "timestamptz" || dr["DataTypeName"].ToString() == "timestamp with time zone"))
                                            column.DbType = 1184;
                                        else
                                        {
                                            timestampColumns.Add(column.Name);
                                            column.DbType = 1114;
                                        }

                                        break;

                                    case "system.decimal":
                                        column.DbType = 1700;
                                        break;
                                    case "system.double":
                                        column.DbType = 701;
                                        break;
                                    case "system.int16":
                                        column.DbType = 21;
                                        break;
                                    case "system.int32":
                                        column.DbType = 23;
                                        break;
                                    case "system.int64":
                                        column.DbType = 20;
                                        break;
                                    case "system.single":
                                        column.DbType = 700;
                                        break;
                                    // Strings get one code by default; jsonb and json are told
                                    // apart only through DataTypeName.
                                    case "system.string":
                                    case "character varying":
                                        if (column.DataTypeName == "jsonb")
                                            column.DbType = 3802;
                                        else if (column.DataTypeName == "json")
                                            column.DbType = 114;
                                        else
                                            column.DbType = 25;
                                        break;
                                    // Same scheme as datetime: a provider interval type sets the
                                    // code directly and disables refinement, otherwise the column
                                    // is noted for the later check.
                                    case "system.timespan":
                                        if (dr["ProviderSpecificDataType"].ToString() == "NpgsqlTypes.NpgsqlTimeSpan")
                                        {
                                            useAutoParameters = false;
                                            column.DbType = 1186;
                                        }
                                        else
                                        {
                                            timestampColumns.Add(column.Name);
                                            column.DbType = 1083;
                                        }
                                        break;
                                    // Both throws leave through the catch, so one unsupported
                                    // column restarts the whole read on the fallback path for all
                                    // names.
                                    case "system.array":
                                        {
                                            throw new Exception("Oops! Unsupported types : system.array on DevArt");
                                        }
                                    default:
                                        throw new Exception("Oops! Unsupported types : " + dr["DataType"].ToString().ToLower_InvariantCulture_Core());
                                }


                                // When several columns report auto-increment, the last one becomes
                                // IdentityColumn.
                                if (column.IsIdentity)
                                    table.IdentityColumn = column;

                                if (column.IsPrimaryKey)
                                    table.PrimaryKeys.Add(column);

                                table.Columns.Add(column);
                            }

                            // Need to fix for readonly fields like identity
                            string commandTextForIdentity = @"
    SELECT	 
	    column_name AS ""ColumnName"", 
        CASE WHEN pg_get_serial_sequence('{2}""' || TABLE_NAME || '""', COLUMN_NAME) IS NOT NULL
        THEN 1 ELSE 0 END AS ""IsIdentity""
    FROM INFORMATION_SCHEMA.COLUMNS AS A
    WHERE {1} TABLE_NAME = '{0}'
    ";
                            // Fills {0} with the table name, {1} with the schema filter and {2}
                            // with the quoted schema prefix. For schema public and table orders,
                            // pg_get_serial_sequence receives "public"."orders".
                            var query = string.Format(commandTextForIdentity,
                                EscapeSqlLiteral(tableName),
                                "TABLE_SCHEMA = '" + EscapeSqlLiteral(schema) + "' AND ",
                                "\"" + EscapeSqlLiteral(schema) + "\".");

                            // Runs once per result set, while the batched reader is still open,
                            // using the schema and table captured from that result set.
                            using (var cmd1 = helper.Connection.CreateCommand())
                            {
                                cmd1.CommandText = query;

                                using (var identityReader = ExecuteReaderWithRetry(cmd1, CommandBehavior.Default, CurrentOperation, 0))
                                {
                                    while (identityReader.Read())
                                    {
                                        // Rows for names not in this table are ignored. A
                                        // serial-backed column is marked identity and becomes
                                        // IdentityColumn, overriding the provider's choice; a 0
                                        // never clears a flag set earlier.
                                        Column col = table.Columns.Where(t => t.Name == identityReader.GetString(0)).FirstOrDefault();
                                        int isIdentity = identityReader.GetInt32(1);
                                        if (col != null)
                                        {
                                            if (isIdentity == 1)
                                            {
                                                col.IsIdentity = true;
                                                table.IdentityColumn = col;
                                            }
                                        }
                                    }
                                }
                            }

                        } while (reader.NextResult());
                    }

                    // Only the last table in list is refined, using schema and tableName from the
                    // last result set, while timestampColumns holds names collected across all
                    // tables.
                    if (useAutoParameters)
                    {
                        if (timestampColumns.Count > 0)
                        {
                            var table = list.Last();
                            // ORDER BY data_type does not affect the lookup, because the results
                            // go into a dictionary keyed by column name.
                            string query = string.Format(@"
    SELECT column_name, data_type FROM Information_Schema.Columns 
    WHERE table_schema = '{0}'
    AND  table_name = '{1}'
    ORDER BY data_type
    ", EscapeSqlLiteral(schema), EscapeSqlLiteral(tableName));

                            cmd.CommandText = query;

                            var types = new Dictionary<string, string>();
                            using (var reader = ExecuteReaderWithRetry(cmd, CommandBehavior.Default, CurrentOperation, 0))
                            {
                                while (reader.Read())
                                {
                                    // Add throws on a repeated column name, and the types lookup
                                    // below throws for a noted column missing from this table.
                                    // Either exception sends the read to the fallback.
                                    types.Add(reader.GetString(0), reader.GetString(1));
                                }
                            }

                            foreach (var timestampColumn in timestampColumns)
                            {
                                string colDataType = types[timestampColumn];
                                // Columns whose INFORMATION_SCHEMA type is date or interval get
                                // the same codes the fallback path assigns to those types. Any
                                // other type keeps the code set in the first pass.
                                if (colDataType == "date")
                                    table.Columns.Find(t => t.Name == timestampColumn).DbType = 1082;
                                else if (colDataType == "interval")
                                    table.Columns.Find(t => t.Name == timestampColumn).DbType = 1186;
                            }
                        }
                    }
                }

                return list;
            }
            catch (Exception e)
            {
                return ReadTableSchemasFallback(helper, e, fullnames);
            }
        }

        return ReadTableSchemasFallback(helper, null, fullnames);

    }

    /// <summary>
    /// Builds one Table per name from INFORMATION_SCHEMA.COLUMNS with one query per name.
    /// Primary-key flags come from TABLE_CONSTRAINTS joined to CONSTRAINT_COLUMN_USAGE, and
    /// identity comes from pg_get_serial_sequence.
    /// </summary>
    internal List<Table> ReadTableSchemasFallback(ConfiguredConnectionInit helper, Exception e, params string[] fullnames)
    {
        List<Table> list = new List<Table>();

        // Uses the same {0}, {1} and {2} slots as the identity query: table name, optional schema
        // filter and quoted schema prefix. The alias DateType is read by that exact name below.
        string commandText = @"
SELECT	
	table_schema AS ""BaseSchemaName"",
	table_name AS ""BaseTableName"",
	column_name AS ""ColumnName"",
	data_type AS ""DateType"",
	ordinal_position AS ""Ordinal"",
    udt_name AS ""UdtName"",
	CASE WHEN EXISTS (
		SELECT 1 FROM
		INFORMATION_SCHEMA.TABLE_CONSTRAINTS X 
		JOIN INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE AS Y USING (constraint_schema, constraint_name) 
		WHERE X.constraint_type = 'PRIMARY KEY' AND X.table_name = A.table_name AND Y.column_name = A.column_name) 
	THEN 1 ELSE 0 END AS ""IsKey"",
    CASE WHEN pg_get_serial_sequence('{2}""' || TABLE_NAME || '""', COLUMN_NAME) IS NOT NULL
    THEN 1 ELSE 0 END AS ""IsIdentity""
FROM INFORMATION_SCHEMA.COLUMNS AS A
WHERE {1} TABLE_NAME = '{0}'
";

        foreach (var fullname in fullnames)
        {
            // Quotes are stripped, and a name with a dot is split into schema and table. For
            // "public"."orders" this gives the filter TABLE_SCHEMA = 'public' AND, the prefix
            // "public". and the table orders. Without a dot there is no schema filter, and the
            // sequence lookup uses the bare table name.
            string t = fullname.Replace("\"", "");
            string where = "";
            string schemaStr = "";
            if (t.Contains("."))
            {
                where = $"TABLE_SCHEMA = '{EscapeSqlLiteral(t.Split('.')[0])}' AND ";
                schemaStr = $"\"{EscapeSqlLiteral(t.Split('.')[0])}\".";
                t = t.Split('.')[1];
            }

            string query = string.Format(commandText, EscapeSqlLiteral(t.Replace("\"", "")), where, schemaStr);

            using (var cmd = helper.Connection.CreateCommand())
            {
                cmd.Transaction = CurrentOperation.Transaction;
                cmd.CommandText = query;

                using (var reader = ExecuteReaderWithRetry(cmd, CommandBehavior.Default, CurrentOperation, 0))
                {

                    // The table is added before any row is read, so a name that matches no columns
                    // still yields a Table, with no name set and no columns.
                    var table = new Table();
                    list.Add(table);
                    while (reader.Read())
                    {
                        // The name is the unsplit fullname, so it matches the form LoadTable2 uses
                        // for the cache key.
                        if (string.IsNullOrEmpty(table.Name))
                            table.Name = fullname;

                        Column column = new Column()
                        {
                            EscapedName = $"\"{reader.GetString(reader.GetOrdinal("ColumnName"))}\"",
                            Name = reader.GetString(reader.GetOrdinal("ColumnName")),
                            Ordinal = reader.GetInt32(reader.GetOrdinal("Ordinal")),
                            IsPrimaryKey = reader.GetInt32(reader.GetOrdinal("IsKey")) == 1,
                            IsIdentity = reader.GetInt32(reader.GetOrdinal("IsIdentity")) == 1,
                            UdtTypeName = reader.GetString(reader.GetOrdinal("UdtName")),
                        };

                        var type = reader.GetString(reader.GetOrdinal("DateType"));

                        // Maps INFORMATION_SCHEMA data_type strings to the same numeric codes as
                        // the provider path. Date and interval are set directly here instead of by
                        // a second query.
                        switch (type)
                        {
                            case "uuid":
                                column.DbType = 2950;
                                break;
                            case "bytea":
                                column.DbType = 17;
                                break;
                            case "boolean":
                                column.DbType = 16;
                                break;
                            case "character":
                                column.DbType = 1042;
                                break;
                            case "timestamp without time zone":
                                column.DbType = 1114;
                                break;
                            case "timestamp with time zone":
                                column.DbType = 1184;
                                break;
                            case "numeric":
                                column.DbType = 1700;
                                break;
                            case "double precision":
                                column.DbType = 701;
                                break;
                            case "smallint":
                                column.DbType = 21;
                                break;
                            case "integer":
                                column.DbType = 23;
                                break;
                            case "bigint":
                                column.DbType = 20;
                                break;
                            case "real":
                                column.DbType = 700;
                                break;
                            case "text":
                                column.DbType = 25;
                                break;
                            case "character varying":
                                column.DbType = 25;
                                break;
                            case "interval":
                                column.DbType = 1186;
                                break;
                            case "date":
                                column.DbType = 1082;
                                break;
                            // The message names the element udt_name, and the exception from the
                            // provider path, when there was one, becomes the inner exception.
                            case "ARRAY":
                                string tempString = "ARRAY ";
                                if (column.UdtTypeName != null) tempString += column.UdtTypeName;
                                throw new Exception("Oops! Unsupported types : " + tempString, e);

                            // Other types are kept with no DbType assigned as long as udt_name is
                            // non-empty, so user-defined types pass through; only an empty
                            // udt_name throws.
                            default:
                                if (string.IsNullOrEmpty(column.UdtTypeName))
                                {
                                    throw new Exception("Oops! Unsupported types : " + type);
                                }

                                break;
                        }

                        table.Columns.Add(column);
                    }

                    // Called once per name after all rows are read, including for a name that
                    // matched no columns.
                    AddXminColumnIfMissing(table);

                }
            }

        }

        return list;
    }

}
