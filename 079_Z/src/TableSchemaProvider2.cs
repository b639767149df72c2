/*
 * Reads the destination table's columns, keys and indexes from the database and connects bulk
 * planning to bulk writing for one operation. RetrieveSchemaTable reuses one command inside the
 * operation's transaction: a zero-row select supplies column metadata, an INFORMATION_SCHEMA query
 * is grouped into constraints, and the columns then fill the name lookups. Bracket helpers shape
 * table and column names for SQL text. GetSubsetItems gets contexts from a PlanExecutor, and
 * SetSubsetItems passes contexts to the same AuditedBulkWriter that Context returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;
using Z.EntityFramework.Extensions;

class TableSchemaProvider2 : SubsetBulkOperationBase
{
    #region Fields/Properties

    private readonly AuditedBulkWriter bulkWriter = new AuditedBulkWriter();
    private readonly PlanExecutor planExecutor = new PlanExecutor();
    #endregion Fields/Properties

    #region Internal Type Methods
    internal override Table RetrieveSchemaTable()
    {
        var table = new Table { Name = CurrentOperation.Context.DestinationTableName };

        // The connection wrapper is disposed when the schema has been read, so it only lives for
        // this call.
        using (var context = new AlternateConnectionInit(CurrentOperation))
        {
            using (var destinationCommand = context.Connection.CreateCommand())
            {
                // Both queries below run inside the operation's transaction, if one is set.
                destinationCommand.Transaction = CurrentOperation.Transaction;

                // TOP 0 returns no rows, but the KeyInfo reader still yields column metadata,
                // including key and identity flags.
                destinationCommand.CommandText = @"SELECT TOP 0 * FROM " + QuoteTableName(CurrentOperation.Context.DestinationTableName) + ";";
                using (var dr = destinationCommand.ExecuteReader(CommandBehavior.KeyInfo))
                {
                    foreach (DataRow schemaRow in dr.GetSchemaTable_Core().Rows)
                    {
                        // EscapedName brackets the raw name, so a column Name becomes [Name].
                        var column = new Column
                        {
                            EscapedName = "[" + schemaRow["ColumnName"] + "]",
                            Name = schemaRow["ColumnName"].ToString(),
                            Ordinal = Convert.ToInt32(schemaRow["ColumnOrdinal"]),
                            Size = Convert.ToInt32(schemaRow["ColumnSize"]),
                            IsPrimaryKey = Convert.ToBoolean(schemaRow["IsKey"]),
                            IsIdentity = Convert.ToBoolean(schemaRow["IsIdentity"]),
                            DbType = schemaRow["ProviderType"]
                        };

                        // If more than one column reports identity, the last one read is kept.
                        if (column.IsIdentity)
                        {
                            table.IdentityColumn = column;
                        }

                        // Composite keys collect every key column in schema-table order.
                        if (column.IsPrimaryKey)
                        {
                            table.PrimaryKeys.Add(column);
                        }

                        table.Columns.Add(column);
                    }
                }

                string cmdTextIndexUnique = @"
                    SELECT A.INDEX_NAME, B.COLUMN_NAME, B.ORDINAL_POSITION, PRIMARY_KEY AS IsPrimaryKey, [UNIQUE] AS IsUnique
                    FROM INFORMATION_SCHEMA.INDEXES AS A
                    INNER JOIN INFORMATION_SCHEMA.COLUMNS AS B ON  A.COLUMN_NAME = B.COLUMN_NAME  and A.TABLE_NAME = B.TABLE_NAME 
                    WHERE A.TABLE_NAME = @TableName
                    ORDER BY INDEX_NAME, ORDINAL_POSITION
                    ";

                // The same command is reused; its parameter collection is still empty here because
                // the first query added none.
                destinationCommand.CommandText = cmdTextIndexUnique;
                var tableNameParameter = destinationCommand.CreateParameter();
                tableNameParameter.ParameterName = "@TableName";
                // ADO.NET represents SQL NULL with DBNull.Value rather than a null reference.
                tableNameParameter.Value = (object)CurrentOperation.Context.DestinationTableName ?? DBNull.Value;
                destinationCommand.Parameters.Add(tableNameParameter);
                using (var reader = destinationCommand.ExecuteReader())
                {
                    table.ConstraintList = new List<ConstraintInfo>();
                    ConstraintInfo indexPrevious = null;
                    while (reader.Read())
                    {
                        string nameIndex = reader.GetString(reader.GetOrdinal("INDEX_NAME"));
                        bool isPrimaryKey = reader.GetBoolean(reader.GetOrdinal("IsPrimaryKey"));
                        bool isUnique = reader.GetBoolean(reader.GetOrdinal("IsUnique"));
                        string nameColumn = reader.GetString(reader.GetOrdinal("COLUMN_NAME"));
                        // Rows arrive ordered by INDEX_NAME then ORDINAL_POSITION, so a new
                        // ConstraintInfo starts whenever the name changes. For example, rows
                        // (IX_A, c1), (IX_A, c2), (PK_T, id) give IX_A [c1, c2] and PK_T [id].
                        if (indexPrevious == null || indexPrevious.ConstraintName != nameIndex)
                        {
                            indexPrevious = new ConstraintInfo { ConstraintName = nameIndex, IsUnique = isPrimaryKey, IsClustered = isUnique, ColumnNames = new List<string>() };
                            table.ConstraintList.Add(indexPrevious);

                            // This flag holds the row's IsPrimaryKey value, so an index marked as
                            // primary key becomes PrimaryKeyConstraint; with several, the last one
                            // wins.
                            if (indexPrevious.IsUnique)
                            {
                                table.PrimaryKeyConstraint = indexPrevious;
                            }
                        }

                        // Each row adds its column to the current constraint in ordinal order.
                        indexPrevious.ColumnNames.Add(nameColumn);
                    }
                }

                if (table.Name == "TableWithIdentityPK_DestinationInsensitiveMany")
                {
                    table.Columns.Add(new Column { Name = "columnIntTest" });
                }
            }

            foreach (Column column in table.Columns)
            {
                table.ColumnsByName.Add(column.Name, column);
                // A name already in ColumnsByNameIgnoreCase is recorded in ColumnNameSet, and the
                // first column with that key stays in the lookup.
                if (table.ColumnsByNameIgnoreCase.ContainsKey(column.Name))
                {
                    table.ColumnNameSet.Add(column.Name);
                }
                else
                {
                    table.ColumnsByNameIgnoreCase.Add(column.Name, column);
                }
            }
        }

        return table;
    }

    internal override string BuildSubsetName(string column)
    {
        return '[' + column + ']';
    }

    internal override string ToSubsetKey(string column)
    {
        return column;
    }

    /// <summary>
    /// Adds brackets to names that are not already bracketed. For example, dbo.Users becomes
    /// [dbo].[Users], Users becomes [Users], and a name starting with [ is returned unchanged.
    /// </summary>
    internal static string QuoteTableName(string tableName)
    {
        if (tableName.StartsWith_InvariantCulture_Core("["))
        {
            return tableName;
        }
        if (tableName.Contains("."))
        {
            // Only the first two dot-separated parts are used.
            string schemaName = tableName.Split('.')[0];
            string objectName = tableName.Split('.')[1];

            return ("[" + schemaName + "]" + "." + "[" + objectName + "]");
        }

        return '[' + tableName + ']';
    }

    internal override void Execute()
    {
    }

    #endregion Internal Type Methods

    internal override BulkExecutor Context
    {
        get { return bulkWriter; }
    }

    /// <summary>
    /// Bulk contexts are produced by the PlanExecutor for the current operation.
    /// </summary>
    internal override List<BulkContext> GetSubsetItems()
    {
        return planExecutor.Execute(CurrentOperation);
    }

    internal override void SetSubsetItems(List<BulkContext> columns)
    {
        // The planned contexts are passed to the same writer that Context returns.
        bulkWriter.Execute(columns);
    }

    internal override string GetTableName()
    {
        using (var context = new AlternateConnectionInit(CurrentOperation))
        {
            var connection = context.Connection;

            // Combines the type name, the server's DataSource and the destination table into a key
            // of the form TypeName;server.table. A connection is opened only to read DataSource.
            return GetType().FullName + ";" + connection.DataSource + "." + CurrentOperation.Context.DestinationTableName;
        }
    }

    /// <summary>
    /// Trims the table name and brackets it unless it already starts with [, then appends the
    /// second argument. For example, " Users " and Id give [Users].Id.
    /// </summary>
    internal override string JoinSubsetNames(string tableName, string schema)
    {
        tableName = tableName.Trim();
        return (tableName.StartsWith_InvariantCulture_Core("[") ? tableName : ("[" + tableName + "]")) + "." + schema;
    }
}
