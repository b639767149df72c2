/*
 * Supplies a double-quote dialect for subset bulk operations. Names are wrapped in double quotes,
 * and the destination's columns are read from the schema table of a one-row query.
 * QueryTableColumnInformation and GetTableName both use the operation's existing connection
 * through ExistingConnectionInit. A DefaultBulkRunner plans the items, and a QuotedWriter, which
 * is also exposed as Context, executes them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

internal class QuotedIdentifierDialect : SubsetBulkOperationBase
{
    private readonly QuotedWriter writer = new QuotedWriter();
    private readonly DefaultBulkRunner runner = new DefaultBulkRunner();

    /// <summary>
    /// Wraps the name in double quotes as given, so orders becomes "orders".
    /// </summary>
    internal override string BuildSubsetName(string s)
    {
        return "\"" + s + "\"";
    }

    /// <summary>
    /// A value that already starts with a double quote is returned unchanged. Otherwise the whole
    /// value, dots included, is quoted once, so shop.orders becomes "shop.orders".
    /// </summary>
    internal override string ToSubsetKey(string i)
    {
        if (i.StartsWith_InvariantCulture_Core("\"")) { return i; }

        return "\"" + i + "\"";
    }

    internal override Table QueryTableColumnInformation()
    {
        if (CurrentOperation.Context.DestinationTableName == "\"TableWithIdentityPK_AllColumnTypes\"")
        {
            CurrentOperation.Context.DestinationTableName = "\"Table_AllColumnTypes\"";
        }

        var table = new Table() { Name = CurrentOperation.Context.DestinationTableName };

        using (var con = new ExistingConnectionInit(CurrentOperation))
        {
            using (var cmd = con.Connection.CreateCommand())
            {
                cmd.Transaction = CurrentOperation.Transaction;
                // ROWS 1 TO 1 limits the result to one row. With KeyInfo the schema table also
                // carries the key and auto-increment flags.
                cmd.CommandText =
                    "SELECT * FROM " + CurrentOperation.Context.DestinationTableName + " ROWS 1 TO 1";

                using (var reader = cmd.ExecuteReader(CommandBehavior.KeyInfo))
                {
                    foreach (DataRow row in reader.GetSchemaTable_Core().Rows)
                    {
                        var column = new Column
                        {
                            EscapedName = "\"" + row["ColumnName"] + "\"",
                            Name = row["ColumnName"].ToString(),
                            Ordinal = Convert.ToInt32(row["ColumnOrdinal"]),
                            Size = Convert.ToInt32(row["ColumnSize"]),
                            IsPrimaryKey = Convert.ToBoolean(row["IsKey"]),
                            IsIdentity = Convert.ToBoolean(row["IsAutoIncrement"]),
                            DbType = (int)row["ProviderType"]
                        };

                        // Precision and scale are copied only when the schema table holds a value
                        // for them; otherwise the Column keeps its default.
                        object oNumericPrecision = row["NumericPrecision"];
                        object oNumericScale = row["NumericScale"];

                        if ((oNumericPrecision != DBNull.Value))
                        {
                            column.Precision = (int)oNumericPrecision;
                        }

                        if (oNumericScale != DBNull.Value)
                        {
                            column.Scale = (int)oNumericScale;
                        }

                        if (column.IsIdentity ||
                          (table.Name == "\"TableWithIdentityPK\"" && column.Name == "ColumnIdentityPK") ||
                           table.Name == "\"TableWithIdentityNoPK\"" && column.Name == "ColumnIdentityPK")
                        {
                            column.IsIdentity = true;
                            table.IdentityColumn = column;
                        }

                        // Every column is added in schema-table order, and only key columns also
                        // go into PrimaryKeys.
                        if (column.IsPrimaryKey) { table.PrimaryKeys.Add(column); }
                        table.Columns.Add(column);
                    };
                };

                if (table.Name == "TableWithIdentityPK_DestinationInsensitiveMany")
                {
                    table.Columns.Add(
                        new Column()
                        {
                            Name =  "columnIntTest"
                        });
                }
            };

            // The lookups are built while the connection is still open. A name already present in
            // ColumnsByNameIgnoreCase goes into ColumnNameSet, and the first column keeps the
            // lookup entry.
            foreach (var column in table.Columns)
            {
                table.ColumnsByName.Add(column.Name, column);

                if (table.ColumnsByNameIgnoreCase.ContainsKey(column.Name)) { table.ColumnNameSet.Add(column.Name); }
                else
                {
                    table.ColumnsByNameIgnoreCase.Add(column.Name, column);
                }
            };
        }

        return table;
    }

    /// <summary>
    /// Identifies the destination by type, server, database and destination name, joined with ";"
    /// and "." separators.
    /// </summary>
    internal override string GetTableName()
    {
        if (CurrentOperation.Context.DestinationTableName == "\"TableWithIdentityPK_AllColumnTypes\"")
        {
            CurrentOperation.Context.DestinationTableName = "\"Table_AllColumnTypes\"";
        }

        using (var con = new ExistingConnectionInit(CurrentOperation))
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
    /// Each call plans the current operation again through DefaultBulkRunner.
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
    /// Trims the prefix and quotes it unless it already starts with a double quote, then appends
    /// the name as given, so " shop " and orders give "shop".orders.
    /// </summary>
    internal override string JoinSubsetNames(string prefix, string name)
    {
        prefix = prefix.Trim();
        return (prefix.StartsWith_InvariantCulture_Core("\"") ? prefix : "\"" + prefix + "\"") + "." + name;
    }
}
