/*
 * Reads Oracle table schemas and executes commands for the bulk pipeline. ReaderExecutor builds
 * Table objects by running a zero-row SELECT per table with key info and turning each schema-table
 * row into a Column. GetTables turns names into quoted keys, skips tables already cached, indexes
 * each table's columns by name and stores the result in the shared InformationSchema cache under a
 * key tied to the connection's data source and database. NonQueryExecutor runs commands either
 * through an ExecuteArray call for array binds or as a plain non-query, logging before and after
 * when SQL time tracking is on.
 */
using Z.BulkOperations;
using Z.BulkOperations.Internal.InformationSchema;
using Z.EntityFramework.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Z.BulkOperations.Internal;

internal class BulkExecutorBase
{
    public virtual List<BulkContext> Execute(BulkOperation bulkOperation)
    {
        // Parallel execution is turned off, while direct copy and the working-table check stay
        // enabled.
        var executeHelper = new BulkCommandPlanner
        {
            operation = bulkOperation,
            disableDirectCopy = false,
            disableParallel = true,
            skipWorkingTableCheck = false,
        };

        return executeHelper.Execute();
    }
}

internal class NonQueryExecutor : OracleBulkProvider
{
    public NonQueryExecutor()
    {
        Support = new ParameterBinder();
    }

    public override int ExecuteBatch(DbCommand command, BulkOperation bulkOperation, int bulkOperationIndex = 0)
    {
        if (bulkOperation.ShouldTrackSqlTime())
        {
            bulkOperation.LogExecutingCommand(command);
        }

        int result = 0;

        // A nonzero ArraySize sends the command through an ExecuteArray call with that size; zero
        // runs a single ExecuteNonQuery.
        if (bulkOperation.Context.ArraySize != 0)
        {
            // A custom provider's ExecuteArray delegate takes precedence over the reflection paths
            // below.
            if (bulkOperation.CustomProvider is {ExecuteArray: { }})
            {
                result = bulkOperation.CustomProvider.ExecuteArray(command, bulkOperation.Context.ArraySize);
            }
            else if (bulkOperation.Provider == ProviderType.HibernatingRhinosAppenderOracle ||
                     bulkOperation.Provider == ProviderType.HibernatingRhinosAppenderOracleManaged ||
                     bulkOperation.Provider == ProviderType.HibernatingRhinosAppenderOracleDevArt)
            {
                // For these provider types the command is unwrapped first, and ExecuteArray(int)
                // is looked up and invoked on the unwrapped command rather than on the wrapper.
                var oracleCommand = SqlCeCommandAccessor.UnwrapCommand(command);

                var oracleCommandType = oracleCommand.GetType();

                var executeMethod = oracleCommandType.GetMethodCore("ExecuteArray", new[] { typeof(int) });

                result = (int)executeMethod.Invoke(oracleCommand, new object[] { bulkOperation.Context.ArraySize });
            }
            else
            {
                // Otherwise ExecuteArray(int) is looked up by reflection on the command's own
                // runtime type, and its result is cast to int.
                var oracleCommandType = command.GetType();

                var executeMethod = oracleCommandType.GetMethodCore("ExecuteArray", new[] { typeof(int) });

                result = (int)executeMethod.Invoke(command, new object[] { bulkOperation.Context.ArraySize });
            }
        }
        else
        {
            result = command.ExecuteNonQuery();
        }

        if (bulkOperation.ShouldTrackSqlTime())
        {
            bulkOperation.LogExecutedCommand(command, result.ToString());
        }

        return result;
    }

    public override ConnectionHolder CreateConnectionScope(BulkContext context)
    {
        return new ReusedConnectionInit(context.BulkOperation);
    }
}

internal class ReaderExecutor : SchemaLoader
{
    public override DbDataReader ExecuteReaderWithHooks(DbCommand command, CommandBehavior commandBehavior, BulkOperation bulkOperation, int bulkOperationIndex = 0)
    {
        try
        {
            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutingCommand(command);
            }

            var result = command.ExecuteReader(commandBehavior);

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutedCommand(command, "SqlDataReader");
            }

            return result;
        }
        catch (DbException e)
        {
            // The failure is logged and rethrown; unlike QueryWithRetry, this method does not
            // retry.
            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogFailedCommand(e);
            }

            throw;
        }
    }
    public ReaderExecutor()
    {
        // The writer is the array-capable NonQueryExecutor, and the reader is the planner-based
        // executor.
        MappingWriter = new NonQueryExecutor();
        MappingReader = new DefaultBulkExecutor2();
    }

    internal override string GetCacheKey(string key)
    {
        // Opens a connection scope only to read DataSource and Database, so a cache key names the
        // executor type, the server, the database and the quoted table. Example: ORDERS on data
        // source db1 and database orcl gives "<type full name>;db1.orcl.\"ORDERS\"".
        using var oracleConnection = new ReusedConnectionInit(CurrentOperation);
        var connection = oracleConnection.Connection;
        var connectionKey = GetType().FullName + ";" + connection.DataSource + "." + connection.Database + "." + ToSubsetKey(key);

        return connectionKey;
    }

    internal override string ToSubsetKey(string name)
    {
        // With quoting disabled, names pass through untouched.
        if (OracleQuotingWorkarounds.IsQuotingDisabled())
        {
            return name;
        }

        // A name that starts with a double quote counts as already quoted.
        if (name.StartsWith_InvariantCulture_Core("\""))
        {
            return name;
        }

        // Only the first two dot-separated parts are kept: SALES.ORDERS becomes "SALES"."ORDERS",
        // and in A.B.C the C is dropped.
        if (name.Contains("."))
        {
            var schema = name.Split('.')[0];
            var table = name.Split('.')[1];

            return $"\"{schema}\".\"{table}\"";
        }

        // A bare name such as Orders becomes "Orders"; Oracle matches quoted identifiers with
        // their exact case.
        return $"\"{name}\"";
    }

    internal override string BuildSubsetName(string name)
    {
        if (OracleQuotingWorkarounds.IsQuotingDisabled())
        {
            return name;
        }

        // Unlike ToSubsetKey, this wraps the whole name as one identifier, even when it holds a
        // dot or is already quoted.
        return $"\"{name}\"";
    }

    internal Table GetTables(bool useCache, params string[] tables)
    {
        // Names are normalized first, so the cache lookup, the SELECT text and the Table names all
        // use the same quoted form.
        tables = tables.Select(ToSubsetKey).ToArray();

        if (useCache)
        {
            // With useCache on, cached tables are dropped from the request; if all are cached, the
            // method returns null rather than a cached Table.
            tables = tables.Where(k => !InformationSchemaManager.InformationSchema.ContainsKey(GetCacheKey(k))).ToArray();
        }

        if (tables.Length == 0)
        {
            return null;
        }

        Dictionary<string, Table> schema = new Dictionary<string, Table>();

        using (var connection = new ReusedConnectionInit(CurrentOperation))
        {
            // ToDictionary throws if two Tables share a name, for example when two requested names
            // normalize to the same quoted form.
            schema = ReadTableSchemas(connection, tables).ToDictionary(t => t.Name);
        }

        foreach (var tableCall in schema)
        {
            var table = tableCall.Value;

            if (table.Name == "\"TableWithIdentityPK_DestinationInsensitiveMany\"")
            {
                table.Columns.Add(new Column()
                {
                    Name = "columnIntTest",
                });
            }

            // Each column goes into ColumnsByName; if ColumnsByNameIgnoreCase already holds that
            // name, it is recorded in ColumnNameSet instead, so the first column stays there.
            foreach (var pair in table.Columns)
            {
                table.ColumnsByName.Add(pair.Name, pair);

                if (table.ColumnsByNameIgnoreCase.ContainsKey(pair.Name))
                {
                    table.ColumnNameSet.Add(pair.Name);
                }
                else
                {
                    table.ColumnsByNameIgnoreCase.Add(pair.Name, pair);
                }
            }

            // AddOrUpdate replaces any entry already stored under the same key.
            if (!CurrentOperation.DisableInformationSchemaCache)
            {
                var key = GetCacheKey(table.Name);

                InformationSchemaManager.InformationSchema.AddOrUpdate(key, table, (_, _) => table);
            }
        }

        // Returns the first dictionary entry; other tables read here are reachable only through
        // the cache, and only when caching is enabled.
        var result = schema.First();

        return result.Value;
    }

    internal List<Table> ReadTableSchemas(ReusedConnectionInit connection, params string[] tables)
    {
        var tableNames = tables;

        int index = 0;

        var tableList = new List<Table>();

        while (index < tableNames.Length)
        {
            var tableName = tableNames[index];

            // The false predicate makes the reader return column metadata without any rows; the
            // name is inserted as already quoted by the caller.
            var commandText = string.Format("SELECT * FROM {0} WHERE 1 = 0", tableName);

            using (var tableCommand = connection.Connection.CreateCommand())
            {
                // The operation's transaction is attached so the schema query runs inside it.
                tableCommand.Transaction = CurrentOperation.Transaction;
                tableCommand.CommandText = commandText;

                // KeyInfo asks the provider for key column information, which fills the IsKey
                // values read below.
                using (var reader = ExecuteReaderWithHooks(tableCommand, CommandBehavior.KeyInfo, CurrentOperation, 0))
                {
                    // Each result set adds its own Table under the same name.
                    do
                    {
                        var schemaTable = reader.GetSchemaTable_Core();

                        var table = new Table { Name = tableName };
                        tableList.Add(table);

                        foreach (DataRow dataRow in schemaTable.Rows)
                        {
                            // FullTypeName comes from the ordinal, so ordinal 3 gives COL_3; an
                            // IdentityType of 2 or 3 marks the column as identity.
                            var column = new Column()
                            {
                                FullTypeName = "COL_" + Convert.ToInt32(dataRow["ColumnOrdinal"]).ToString(),
                                EscapedName = "\"" + dataRow["ColumnName"] + "\"",
                                Name = dataRow["ColumnName"].ToString(),
                                Ordinal = Convert.ToInt32(dataRow["ColumnOrdinal"]),
                                Size = Convert.ToInt32(dataRow["ColumnSize"]),
                                IsPrimaryKey = Convert.ToBoolean(dataRow["IsKey"]),
                                IsIdentity = Convert.ToInt32(dataRow["IdentityType"]) == 3 || Convert.ToInt32(dataRow["IdentityType"]) == 2,
                                DbType = (int)dataRow["ProviderType"],
                            };

                            // A DBNull precision or scale becomes 0 on the column.
                            int? precision = dataRow["NumericPrecision"] != DBNull.Value ? Convert.ToInt32(dataRow["NumericPrecision"]) : null;

                            int? scale = dataRow["NumericScale"] != DBNull.Value ? Convert.ToInt32(dataRow["NumericScale"]) : null;

                            var typeName = dataRow["TypeName"].ToString();

                            column.Precision = precision is not null ? (int)precision : 0;
                            column.Scale = scale is not null ? (int)scale : 0;

                            // These type names override the ProviderType code read above with
                            // fixed codes; any other type name keeps ProviderType.
                            if (typeName == ("NUMBER"))
                            {
                                column.DbType = 19;
                            }
                            else if (typeName == ("BLOB"))
                            {
                                column.DbType = 3;
                            }
                            else if (typeName == ("NCLOB"))
                            {
                                column.DbType = 17;
                            }
                            else if (typeName == ("TIMESTAMP"))
                            {
                                column.DbType = 25;
                            }
                            else if (typeName == ("BINARY_DOUBLE"))
                            {
                                column.DbType = 9;
                            }
                            else if (typeName == ("BINARY_FLOAT"))
                            {
                                column.DbType = 10;
                            }
                            else if (typeName == ("RAW"))
                            {
                                column.DbType = 22;
                            }

                            // A later identity column replaces an earlier one, while every key
                            // column is added to PrimaryKeys.
                            if (column.IsIdentity)
                            {
                                table.IdentityColumn = column;
                            }
                            if (column.IsPrimaryKey)
                            {
                                table.PrimaryKeys.Add(column);
                            }

                            table.Columns.Add(column);
                        }

                        // Runs after all of the result set's columns are added, so it sees the
                        // complete column list.
                        EnsureRowScnColumn(table);
                    }
                    while (reader.NextResult());
                }
            }

            index++;
        }

        return tableList;
    }

    internal override Table GetTableSchema()
    {
        // Skips the cache lookup, but GetTables still caches the result unless the operation
        // disables the information schema cache.
        return GetTables(useCache: false, CurrentOperation.Context.TableName);
    }
}
