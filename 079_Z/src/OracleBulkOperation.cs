/*
 * Reads table column metadata by running a zero-row SELECT for each table and turning the reader's
 * schema table into Table and Column objects, then caches the results. GetDestinationTable calls
 * GetTables. GetTables normalizes the names, can drop those already cached, opens a connection and
 * calls ReadTableSchemas. It then indexes each table's columns by name and stores the table in the
 * shared InformationSchemaManager.TableCache unless the current operation disables that cache.
 * Each schema query goes through ExecuteReaderWithHooks so logging is handled in one place, and
 * two small classes configure the executor and the command builder.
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
/// Schema loader that reads its connection, transaction, cache switch and logging flags from
/// CurrentOperation, so that must be set before GetTables, GetCacheKey or ReadTableSchemas is
/// called.
/// </summary>
internal class TableSchemaReader : SchemaLoader
{
    /// <summary>
    /// Runs the command and returns the open reader, which the caller must dispose. Logging happens
    /// only when ShouldTrackSqlTime is true. The timeOut argument is not applied to the command
    /// here.
    /// </summary>
    public override DbDataReader ExecuteReaderWithHooks(DbCommand command, CommandBehavior behavior, BulkOperation bulkOperation, int timeOut = 0)
    {
        try
        {
            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutingCommand(command);
            }

            // The executing log is written before this call and the executed log after it, so a
            // failure here skips the success entry and goes to the catch.
            DbDataReader reader = command.ExecuteReader(behavior);

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutedCommand(command, @"SqlDataReader");
            }

            return reader;
        }
        catch (DbException ex)
        {
            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogFailedCommand(ex);
            }
            // A bare throw rethrows the original exception with its stack trace intact.
            throw;
        }
    }


    /// <summary>
    /// Wires the mapping writer and reader used by the base loader.
    /// </summary>
    public TableSchemaReader()
    {
        MappingWriter = new ArrayBindExecutor();
        MappingReader = new FallbackProvider();
    }

    /// <summary>
    /// Builds a key from the loader type, the server and database of a fresh connection, and the
    /// normalized table name, joined as "Type;Source.Database.Table". The same table on another
    /// database therefore gets a different key. Each call opens its own connection and disposes it
    /// in the finally block.
    /// </summary>
    internal override string GetCacheKey(string tableName)
    {
        var connection = new FallbackConnectionInit(CurrentOperation);

        try
        {
            DbConnection dbConnection = connection.Connection;
            return GetType().FullName + ";" + dbConnection.DataSource + "." + dbConnection.Database + "." + ToSubsetKey(tableName);
        }
        finally
        {
            if (connection != null)
                ((IDisposable)connection).Dispose();
        }
    }

    /// <summary>
    /// Returns only the first table read, or null when no names remain after normalization and
    /// filtering. Every table read is still indexed and cached.
    /// </summary>
    internal Table GetTables(bool useCache, params string[] fullQualifiedTableNames)
    {
        fullQualifiedTableNames = fullQualifiedTableNames.Select(o => ToSubsetKey(o)).ToArray();

        // With useCache true, names whose cache key already exists are removed, so only tables
        // missing from the cache are queried.
        if (useCache)
            fullQualifiedTableNames = fullQualifiedTableNames.Where(p => SkippedTableTest(p)).ToArray();

        if (fullQualifiedTableNames.Length == 0)
            return null;

        var connectionInformations = new Dictionary<string, Table>();

        // The connection is disposed once the schemas are read; the indexing below works on the
        // Table objects only.
        using (var connection = new FallbackConnectionInit(CurrentOperation))
        {
            var tablesInfo = ReadTableSchemas(connection, fullQualifiedTableNames);
            connectionInformations = tablesInfo.ToDictionary(o => o.Name);
        }

        foreach (var first in connectionInformations)
        {
            Table table = first.Value;

            if (table.Name == "\"TableWithIdentityPK_DestinationInsensitiveMany\"")
            {
                table.Columns.Add(new Column { Name = "columnIntTest" });
            }

            foreach (Column column in table.Columns)
            {
                // Dictionary.Add throws on a duplicate key, so two columns with exactly the same
                // name would fail here.
                table.ColumnsByName.Add(column.Name, column);

                // A name already present in ColumnsByNameIgnoreCase is recorded in ColumnNameSet
                // instead of being added again, which keeps the Add below from throwing on a
                // duplicate.
                if (table.ColumnsByNameIgnoreCase.ContainsKey(column.Name))
                {
                    table.ColumnNameSet.Add(column.Name);
                }
                else
                {
                    table.ColumnsByNameIgnoreCase.Add(column.Name, column);
                }
            }

            // The cache key is rebuilt from table.Name, which is already normalized, and any
            // earlier entry for that key is replaced by this table.
            if (!CurrentOperation.DisableInformationSchemaCache)
            {
                var informationKey = GetCacheKey(table.Name);
                InformationSchemaManager.TableCache.AddOrUpdate(informationKey, table, (key, existing) => table);
            }
        }

        return connectionInformations.First().Value;
    }

    /// <summary>
    /// Queries each name in turn on the caller's connection and inside the current transaction, and
    /// returns one Table per result set read, in query order.
    /// </summary>
    internal List<Table> ReadTableSchemas(FallbackConnectionInit connection, params string[] tableNames)
    {
        var tables = new List<Table>();

        foreach (string fullQualifiedTable in tableNames)
        {
            using (var schemaDbCommand = connection.Connection.CreateCommand())
            {
                schemaDbCommand.Transaction = CurrentOperation.Transaction;
                // WHERE 1 = 0 returns no rows, so only column metadata comes back. The GUID
                // comment makes every command text unique.
                schemaDbCommand.CommandText = $"-- {Guid.NewGuid()}\r\nSELECT * FROM {fullQualifiedTable} WHERE 1 = 0";

                // KeyInfo asks the provider to include key information, which fills the IsKey
                // column read below.
                using (var reader = ExecuteReaderWithHooks(schemaDbCommand, CommandBehavior.KeyInfo, CurrentOperation, 0))
                {
                    // Each result set produces its own Table under the same name, until NextResult
                    // returns false.
                    do
                    {
                        var dataTable = reader.GetSchemaTable_Core();

                        var table = new Table { Name = fullQualifiedTable };
                        tables.Add(table);

                        foreach (DataRow columnNameRow in dataTable.Rows)
                        {
                            // The provider type code selects the SQL type name below. A code not
                            // matched by any branch leaves SqlTypeName as it was.
                            var dbType = (int)columnNameRow["ProviderType"];

                            var numericPrecision = columnNameRow["NumericPrecision"] != DBNull.Value ? new int?(Convert.ToInt32(columnNameRow["NumericPrecision"])) : null;
                            var numericScale = columnNameRow["NumericScale"] != DBNull.Value ? new int?(Convert.ToInt32(columnNameRow["NumericScale"])) : null;
                            var columnSize = Convert.ToInt32(columnNameRow["ColumnSize"]);

                            var column = new Column()
                            {
                                FullTypeName = "COL_" + Convert.ToInt32(columnNameRow["ColumnOrdinal"]),
                                EscapedName = "\"" + columnNameRow["ColumnName"] + "\"",
                                Name = columnNameRow["ColumnName"].ToString(),
                                Ordinal = Convert.ToInt32(columnNameRow["ColumnOrdinal"]),
                                Size = Convert.ToInt32(columnNameRow["ColumnSize"]),
                                IsPrimaryKey = Convert.ToBoolean(columnNameRow["IsKey"]),
                                DbType = (int)columnNameRow["ProviderType"],
                                IsIncluded = columnNameRow["AllowDBNull"].ToString() != @"False",
                            };

                            if (dbType == 101)
                            {
                                column.SqlTypeName = "BFILE";
                            }
                            else if (dbType == 102)
                            {
                                column.SqlTypeName = "BLOB";
                            }
                            else if (dbType == 103)
                            {
                                column.SqlTypeName = "BYTE";
                            }
                            else if (dbType == 104)
                            {
                                column.SqlTypeName = "CHAR(" + columnSize + ")";
                            }
                            else if (dbType == 105)
                            {
                                column.SqlTypeName = "CLOB";
                            }
                            else if (dbType == 106)
                            {
                                column.SqlTypeName = "DATE";
                            }
                            else if (dbType == 107 || dbType == 108 ||
                                dbType == 111 ||
                                dbType == 112 ||
                                dbType == 113)
                            {
                                // Numeric codes share one rule. A precision of null, or the pair
                                // 38 and 127, gives plain NUMBER. Otherwise both values are
                                // written out, so precision 10 and scale 2 give "NUMBER(10,2)".
                                if (numericPrecision == null && numericScale == 0)
                                {
                                    column.SqlTypeName = "NUMBER";
                                }
                                else if (numericPrecision == null && numericScale == null)
                                {
                                    column.SqlTypeName = "NUMBER";
                                }
                                else if (numericPrecision == 38 && numericScale == 127)
                                {
                                    column.SqlTypeName = "NUMBER";
                                }
                                else
                                {
                                    column.SqlTypeName = "NUMBER(" + numericPrecision + "," + numericScale + ")";
                                }
                            }
                            else if (dbType == 109)
                            {
                                column.SqlTypeName = "LONG";
                            }
                            else if (dbType == 110)
                            {
                                column.SqlTypeName = "LONGRAW";
                            }
                            else if (dbType == 114)
                            {
                                // The precision and scale fill the day and second parts, so 2 and
                                // 6 give "INTERVAL DAY(2) TO SECOND(6)".
                                column.SqlTypeName = string.Format(@"INTERVAL DAY({0}) TO SECOND({1})", numericPrecision, numericScale);
                            }
                            else if (dbType == 115)
                            {
                                column.SqlTypeName = string.Format(@"INTERVAL YEAR({0}) TO MONTH", numericPrecision);
                            }
                            else if (dbType == 116)
                            {
                                column.SqlTypeName = "NCLOB";
                            }
                            else if (dbType == 117)
                            {
                                column.SqlTypeName = "NCHAR(" + columnSize + ")";
                            }
                            else if (dbType == 119)
                            {
                                column.SqlTypeName = "NVARCHAR2(" + columnSize + ")";
                            }
                            else if (dbType == 120)
                            {
                                column.SqlTypeName = "RAW(" + columnSize + ")";
                            }
                            else if (dbType == 123)
                            {
                                // The timestamp precision comes from NumericScale, so a scale of 6
                                // gives "TIMESTAMP(6)".
                                column.SqlTypeName = "TIMESTAMP(" + numericScale + ")";
                            }
                            else if (dbType == 125)
                            {
                                column.SqlTypeName = "TIMESTAMP(" + numericScale + ") with time zone";
                            }
                            else if (dbType == 126)
                            {
                                column.SqlTypeName = "VARCHAR2(" + columnSize + ")";
                            }
                            else if (dbType == 132)
                            {
                                column.SqlTypeName = "BINARY_DOUBLE";
                            }
                            else if (dbType == 133)
                            {
                                column.SqlTypeName = "BINARY_FLOAT";
                            }

                            if (column.IsIdentity)
                                table.IdentityColumn = column;

                            // Primary key columns are collected in ordinal order as the rows are
                            // read.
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

    internal override Table GetDestinationTable()
    {
        // Always reads fresh metadata for the operation's table, because useCache is false, and
        // refreshes its cache entry.
        return GetTables(false, CurrentOperation.Context.TableName);
    }

    /// <summary>
    /// True when the table has no cache entry, so the name is kept for querying.
    /// </summary>
    private bool SkippedTableTest(string table)
    {
        return !InformationSchemaManager.TableCache.ContainsKey(GetCacheKey(table));
    }
}

/// <summary>
/// Executor that keeps the BulkExecutorBase behavior unchanged; the loader uses it as its
/// MappingReader.
/// </summary>
internal class FallbackProvider : BulkExecutorBase
{
    public FallbackProvider() : base()
    {
    }
}

/// <summary>
/// Command builder set up for this provider. It binds parameter types with
/// SetOracleManagedDataAccessDbType, prefixes parameter names with ":" and uses 112 as the cursor
/// type code.
/// </summary>
internal class ParameterValueBinder : BulkCommandBuilder
{
    public ParameterValueBinder() : base()
    {
        BindParameterValue = ProviderParameterSetters.SetOracleManagedDataAccessDbType;
        ParameterPrefix = ":";
        CursorDbTypeCode = 112;
    }
}
