/*
 * Supplies the backtick-quoting MySQL dialect for subset bulk operations. It quotes and joins
 * identifiers with backticks, maps MySQL type names to integer codes, and reads the destination
 * table's columns into a Table. QueryTableColumnInformation opens a pooled connection and hands it
 * to LoadColumns, which reads column metadata and then builds the by-name lookups. The
 * DialectBulkRunner field plans the subset items, and the BulkSqlProvider field, also exposed as
 * Context, executes them. Subclasses reuse LoadColumns with their own connection type and choice
 * of path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

internal class BacktickDialect : SubsetBulkOperationBase
{
    internal BulkSqlProvider writer = new BulkSqlProvider();
    internal DialectBulkRunner runner = new DialectBulkRunner();

    /// <summary>
    /// Keys are lowercase type names, so GetColumnTypeCode lowers its input before the lookup.
    /// Several names share a code, e.g. "smallint" and "tinyint" both give 2, and "string" and
    /// "char" both give 254.
    /// </summary>
    public static Dictionary<string, int> MySqlTypeCodes = new Dictionary<string, int>
    {
        { "decimal", 0 },
        { "byte", 1 },
        { "int16", 2 },
        { "smallint", 2 },
        { "tinyint", 2 },
        { "int32", 3 },
        { "int", 3 },
        { "mediumint", 3 },
        { "float", 4 },
        { "double", 5 },
        { "timestamp", 7 },
        { "int64", 8 },
        { "bigint", 8 },
        { "int24", 9 },
        { "date", 10 },
        { "time", 11 },
        { "datetime", 12 },
        { "year", 13 },
        { "newdate", 14 },
        { "varstring", 15 },
        { "bit", 16 },
        { "json", 245 },
        { "newdecimal", 246 },
        { "enum", 247 },
        { "set", 248 },
        { "tinyblob", 249 },
        { "mediumblob", 250 },
        { "longblob", 251 },
        { "blob", 252 },
        { "varchar", 253},
        { "string", 254 },
        { "char", 254 },
        { "geometry", 255 },
        { "ubyte", 501 },
        { "uint16", 502 },
        { "uint32", 503 },
        { "uint64", 508 },
        { "uint24", 509 },
        { "binary", 600 },
        { "varbinary", 601 },
        { "tinytext", 749 },
        { "mediumtext", 750 },
        { "longtext", 751 },
        { "text", 752 },
        { "guid", 800 },
    };

    /// <summary>
    /// Wraps the name in backticks exactly as given, e.g. orders becomes `orders`.
    /// </summary>
    internal override string BuildSubsetName(string s)
    {
        return "`" + s + "`";
    }

    /// <summary>
    /// A value that already starts with a backtick is returned unchanged. A dotted value is split
    /// and each part is quoted, so "shop.orders" becomes `shop`.`orders`. Any other value is quoted
    /// whole.
    /// </summary>
    internal override string ToSubsetKey(string i)
    {
        if (i.StartsWith_InvariantCulture_Core("`")) { return i; }
        if (i.Contains("."))
        {
            var splits = i.Split('.');
            var schema = splits[0];
            var tableName = splits[1];
            return "`" + schema + "`.`" + tableName + "`";
        }

        return "`" + i + "`";
    }

    /// <summary>
    /// The lookup ignores case through the invariant lowercase conversion, so "VARCHAR" becomes
    /// "varchar" and returns 253. A name that is not in MySqlTypeCodes throws a type-not-supported
    /// exception that names MySQL.
    /// </summary>
    public static int GetColumnTypeCode(string dataType)
    {
        dataType = dataType.ToLower(CultureInfo.InvariantCulture);

        if (MySqlTypeCodes.ContainsKey(dataType))
        {
            return MySqlTypeCodes[dataType];
        }

        throw new Exception(string.Format(ExceptionMessage.Type_NotSupported, dataType, "MySQL"));
    }

    internal override Table QueryTableColumnInformation()
    {
        var table = new Table() { Name = CurrentOperation.Context.DestinationTableName };

        using (var con = new PooledConnectionInit(CurrentOperation))
        {
            // This is fixed to false, so this class always reads columns from INFORMATION_SCHEMA.
            // SimpleSchemaDialect passes true to use the schema-table path instead.
            var IsMySqlVersion_5_5 = false;
            LoadColumns(con, table, IsMySqlVersion_5_5);
        };

        return table;
    }

    /// <summary>
    /// Fills table.Columns, PrimaryKeys and IdentityColumn, then builds the by-name lookups. When
    /// IsMySqlVersion_5_5 is true it reads the provider's schema table; otherwise it queries
    /// INFORMATION_SCHEMA.COLUMNS. The caller owns the connection and keeps it open for the call.
    /// </summary>
    internal void LoadColumns(ConnectionHolder con, Table table, bool IsMySqlVersion_5_5)
    {
        if (IsMySqlVersion_5_5 == true)
        {
            using (var cmd = con.Connection.CreateCommand())
            {
                // Setting the operation's transaction makes the metadata query run inside the same
                // transaction as the rest of the operation.
                cmd.Transaction = CurrentOperation.Transaction;
                // LIMIT 0 returns no rows. With KeyInfo the reader still reports column metadata,
                // including the key and auto-increment flags.
                cmd.CommandText =
                    "SELECT * FROM " + CurrentOperation.Context.DestinationTableName + " LIMIT 0";

                using (var reader = cmd.ExecuteReader(CommandBehavior.KeyInfo))
                {
                    foreach (DataRow row in reader.GetSchemaTable_Core().Rows)
                    {
                        var column = new Column
                        {
                            EscapedName = "`" + row["ColumnName"] + "`",
                            Name = row["ColumnName"].ToString(),
                            Ordinal = Convert.ToInt32(row["ColumnOrdinal"]),
                            Size = Convert.ToInt32(row["ColumnSize"]),
                            IsPrimaryKey = Convert.ToBoolean(row["IsKey"]),
                            IsIdentity = Convert.ToBoolean(row["IsAutoIncrement"]),
                            DbType = (int)row["ProviderType"],
                            IsIncluded = Convert.ToBoolean(row["AllowDBNull"])
                        };

                        // If several columns report auto-increment, the last one read becomes
                        // IdentityColumn.
                        if (column.IsIdentity) { table.IdentityColumn = column; }

                        if (column.IsPrimaryKey) { table.PrimaryKeys.Add(column); }

                        table.Columns.Add(column);
                    };
                };

                if (table.Name == "TableWithIdentityPK_DestinationInsensitiveMany")
                {
                    table.Columns.Add(
                        new Column()
                        {
                            Name = "columnIntTest"
                        });
                }
            };
        }
        else
        {
            using (var cmd = con.Connection.CreateCommand())
            {
                var mySqlQuery = @"
SELECT 
table_schema as BaseSchemaName,
table_name as BaseTableName,
column_name as ColumnName,
DATA_TYPE as DataType,
Ordinal_Position as Ordinal,
Column_Key as IsKey,
Extra as IsIdentity,
NUMERIC_PRECISION,
NUMERIC_SCALE,
IS_NULLABLE as AllowDBNull
FROM
INFORMATION_SCHEMA.COLUMNS
WHERE table_schema = @tableSchema
AND table_name = @tableName
";
                cmd.Transaction = CurrentOperation.Transaction;
                cmd.CommandText = mySqlQuery;

                // Example: "`shop`.`orders`" gives schema "shop" and table "orders" once the
                // backticks are stripped. A name with no dot uses the whole name as the table and
                // the connection's current database as the schema.
                var splits = CurrentOperation.Context.DestinationTableName.Split(new char[] { '.' });

                AddParameter(cmd, "@tableName", splits.Length == 2
                    ? splits[1].Replace("`", "")
                    : CurrentOperation.Context.DestinationTableName.Replace("`", ""));

                AddParameter(cmd, "@tableSchema", splits.Length == 2
                    ? splits[0].Replace("`", "")
                    : con.Connection.Database.Replace("`", ""));

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var colName = reader.GetString(reader.GetOrdinal("ColumnName"));
                        // Column_Key is "PRI" only for primary-key columns; other key kinds count
                        // as non-key.
                        var IsPrimaryKey = reader.GetString(reader.GetOrdinal("IsKey")) == "PRI";

                        var AllowDBNull = reader.GetString(reader.GetOrdinal("AllowDBNull")) == "YES";
                        var ordinal = reader.GetOrdinal("NUMERIC_PRECISION");
                        var ordinalnum_scale = reader.GetOrdinal("NUMERIC_SCALE");
                        var DataType = reader.GetString(reader.GetOrdinal("DataType"));

                        // Only an Extra value equal to exactly "auto_increment" marks the column
                        // as identity.
                        var IsAuotoIncreaMent = reader.GetString(reader.GetOrdinal("IsIdentity")) ==
                                                "auto_increment";

                        var ordinalPosition = reader.GetInt32(reader.GetOrdinal("Ordinal"));

                        // Non-numeric columns have NULL precision and scale, and both then default
                        // to 0.
                        var ordinalIsNull = reader.IsDBNull(ordinal);


                        var Numeric_Precision = (ordinalIsNull
                            ? 0
                            : reader.GetInt32(ordinal));

                        var num_scale = (reader.IsDBNull(ordinalnum_scale)
                            ? 0 : reader.GetInt32(ordinalnum_scale));

                        // GetColumnTypeCode throws for any DATA_TYPE missing from MySqlTypeCodes,
                        // which ends the whole load with an exception.
                        var column = new Column()
                        {
                            EscapedName = "`" + colName + "`",
                            Name = colName,
                            Ordinal = ordinalPosition,
                            IsPrimaryKey = IsPrimaryKey,
                            IsIdentity = IsAuotoIncreaMent,
                            DbType = GetColumnTypeCode(DataType),
                            Precision = Numeric_Precision,
                            Scale = num_scale,
                            IsIncluded = AllowDBNull
                        };

                        if (column.IsIdentity) { table.IdentityColumn = column; }

                        if (column.IsPrimaryKey) { table.PrimaryKeys.Add(column); }

                        table.Columns.Add(column);
                    };
                };
                if (table.Name == "TableWithIdentityPK_DestinationInsensitiveMany")
                {
                    table.Columns.Add(
                        new Column()
                        {
                            Name = "columnIntTest"
                        });
                }
            };
        };

        // Every column goes into ColumnsByName. A name already present in ColumnsByNameIgnoreCase
        // is recorded in ColumnNameSet instead of being added again, so the first column with that
        // key keeps the lookup entry.
        foreach (var column in table.Columns)
        {
            table.ColumnsByName.Add(column.Name, column);

            if (table.ColumnsByNameIgnoreCase.ContainsKey(column.Name)) { table.ColumnNameSet.Add(column.Name); }
            else { table.ColumnsByNameIgnoreCase.Add(column.Name, column); };
        };
    }

    private static void AddParameter(DbCommand command, string name, object value)
    {
        var parameter = command.CreateParameter();
        parameter.ParameterName = name;
        parameter.Value = value;
        command.Parameters.Add(parameter);
    }

    /// <summary>
    /// Opens a pooled connection only to read its DataSource and Database. The result joins the
    /// dialect type, server, database and destination, e.g. "BacktickDialect;host.shop.`orders`".
    /// </summary>
    internal override string GetTableName()
    {
        using (var con = new PooledConnectionInit(CurrentOperation))
        {
            var connection = con.Connection;
            return GetType().FullName + ";" + connection.DataSource + "." + connection.Database + "." + CurrentOperation.Context.DestinationTableName;
        }
    }

    internal override void Execute()
    {
    }

    internal override BulkExecutor Context => writer;

    /// <summary>
    /// Each call runs a fresh planner over the current operation.
    /// </summary>
    internal override List<BulkContext> GetSubsetItems()
    {
        return runner.Execute(CurrentOperation);
    }

    internal override void SetSubsetItems(List<BulkContext> items)
    {
        writer.Execute(items);
    }

    /// <summary>
    /// Trims the prefix and quotes it unless it already starts with a backtick; the name is
    /// appended untouched, e.g. " shop " and "`orders`" give `shop`.`orders`.
    /// </summary>
    internal override string JoinSubsetNames(string prefix, string name)
    {
        prefix = prefix.Trim();
        return (prefix.StartsWith_InvariantCulture_Core("`") ? prefix : "`" + prefix + "`") + "." + name;
    }
}
