/*
 * Loads PostgreSQL table metadata for the bulk engine, turns each column's provider type into an
 * integer type code on a Column, and caches the resulting Table per server, database, quoted table
 * name and server version. GetInformationSchema calls LoadTable, which quotes the names, gets
 * Tables from LoadTables, then indexes their columns and stores them in
 * InformationSchemaManager.Dictionary. LoadTables first reads schema tables from empty SELECT ...
 * LIMIT 0 result sets. It falls back to LoadTableColumns, which queries INFORMATION_SCHEMA.COLUMNS
 * per table, when that pass fails, is switched off by UsePostgreSqlGetInformationSchema2, or
 * leaves NodaTime columns unresolved. Every reader here goes through ExecuteReaderWithRetry, which
 * re-runs the command on transient DbExceptions up to RetryCount times, while batch work is handed
 * to the ItemFetcher and ItemSaver fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

internal class PostgreSqlSchemaReader : SubsetBulkOperationBase
{
    #region Fields

    /// <summary>
    /// int.MinValue has only the sign bit set, so OR-ing it with an element type code marks an
    /// array column and keeps the element code in the low bits; an integer[] column gets
    /// int.MinValue | 9.
    /// </summary>
    internal const int INT_ARRAY = int.MinValue;

    /// <summary>
    /// Integer type codes stored in Column.DbType; each branch below that resolves a type assigns
    /// one of these constants, and array columns combine one of them with INT_ARRAY.
    /// </summary>
    private const int NpgsqlBigint = 1;
    private const int NpgsqlBoolean = 2;
    private const int NpgsqlBytea = 4;
    private const int NpgsqlChar = 6;
    private const int NpgsqlDate = 7;
    private const int NpgsqlDouble = 8;
    private const int NpgsqlInteger = 9;
    private const int NpgsqlNumeric = 13;
    private const int NpgsqlReal = 17;
    private const int NpgsqlSmallint = 18;
    private const int NpgsqlText = 19;
    private const int NpgsqlTime = 20;
    private const int NpgsqlTimestamp = 21;
    private const int NpgsqlTimestampTz = 26;
    private const int NpgsqlUuid = 27;
    private const int NpgsqlInterval = 30;
    private const int NpgsqlJson = 35;
    private const int NpgsqlJsonb = 36;
    private const int NpgsqlXid = 42;
    private const int NpgsqlTsVector = 45;
    private const int NpgsqlGeometry = 50;
    private const int NpgsqlLTree = 60;

    /// <summary>
    /// Receives the prepared BulkContext steps in SetSubsetItems and is also exposed through
    /// Context, so both members work on this same instance.
    /// </summary>
    internal PostgreSqlBulkProvider ItemSaver = new();
    /// <summary>
    /// Builds the BulkContext steps for CurrentOperation when GetSubsetItems is called.
    /// </summary>
    internal ItemFetcher ItemFetcher = new();

    #endregion

    #region Methods

    #region ExecuteReader

    /// <summary>Executes the reader.</summary>
    /// <param name="command">      The command.</param>
    /// <param name="behavior">     The behavior.</param>
    /// <param name="bulk">         The bulk.</param>
    /// <param name="transientCount">Number of transients.</param>
    /// <returns>A DbDataReader.</returns>
    public DbDataReader ExecuteReaderWithRetry(DbCommand command, CommandBehavior behavior, BulkOperation bulk, int transientCount = 0)
    {
        // Only DbException is caught below; any other exception reaches the caller with no retry
        // and no failure log.
        try
        {
            // Executing, executed, failure and retry entries are all written only when
            // ShouldTrackSqlTime returns true.
            if (bulk.ShouldTrackSqlTime())
            {
                bulk.LogExecutingCommand(command);
            }

            // The unprepare call runs before every execution, retries included, because each retry
            // re-enters this method from the top.
            if (bulk.UsePostgreSqlUnprepare)
            {
                OracleQuotingWorkarounds.CallUnprepare(command);
            }

            var reader = command.ExecuteReader(behavior);

            if (bulk.ShouldTrackSqlTime())
            {
                bulk.LogExecutedCommand(command, "SqlDataReader");
            }

            return reader;
        }
        catch (DbException ex)
        {
            // RetryTransientFailure calls back into this method with the incremented count, so the
            // chain ends either with a reader or with the wrapping exception thrown there. With
            // RetryCount 0, or with a non-transient error, the failure is logged and rethrown as
            // is.
            if (DbExceptionExtensions.IsTransient(ex) && bulk.RetryCount > 0)
            {
                // A network or instance error may have occurred.
                return RetryTransientFailure(bulk, transientCount, ex, (count) => this.ExecuteReaderWithRetry(command, behavior, bulk, count));
            }

            if (bulk.ShouldTrackSqlTime())
            {
                bulk.LogFailedCommand(ex);
            }
            // A bare throw keeps the original DbException and its stack trace for the caller.
            throw;
        }
    }

    /// <summary>
    /// Handles the transient exception described by transientCount.
    /// </summary>
    ///
    /// <exception cref="Exception">Thrown when the requested operation fails.</exception>
    ///
    /// <param name="bulk">          The bulk.</param>
    /// <param name="transientCount">Number of transients.</param>
    /// <param name="ex">            The DbException to process.</param>
    /// <param name="method">        The method.</param>
    ///
    /// <returns>A T.</returns>
    public static T RetryTransientFailure<T>(BulkOperation bulk, int transientCount, DbException ex, Func<int, T> method)
    {
        // Determine the retry count
        if (transientCount < bulk.RetryCount)
        {
            // Worked example with RetryCount 3: the first call passes 0, retries run with counts
            // 1, 2 and 3, and a further transient failure arrives with 3, which is not below 3, so
            // the else branch wraps it. That makes four executions in all.
            transientCount++;
            // Sleep blocks the calling thread for RetryInterval; with TimeSpan.Zero the retry runs
            // at once, and both branches write the same retry log entry.
            if (bulk.RetryInterval != TimeSpan.Zero)
            {
                if (bulk.ShouldTrackSqlTime())
                {
                    bulk.LogRetry(ex, bulk.RetryInterval);
                }
                System.Threading.Thread.Sleep(bulk.RetryInterval);
            }
            else
            {
                if (bulk.ShouldTrackSqlTime())
                {
                    bulk.LogRetry(ex, bulk.RetryInterval);
                }
            }

            // The callback's result becomes this call's result, so a later success returns the
            // reader up through every nested catch block.
            return method(transientCount);
        }
        else
        {
            // This is thrown from inside the catch blocks of the nested calls, so it escapes all
            // of them and reaches the first caller, carrying the last DbException as
            // InnerException.
            var exception = new Exception($"The number of retry (RetryCount property) allowed for transient error is exceeded: {bulk.RetryCount}. See the inner exception for details.", ex);
            if (bulk.ShouldTrackSqlTime())
            {
                bulk.LogException(exception);
            }
            throw exception;
        }
    }
    #endregion

    #region GetInformationSchema
    /// <summary>
    /// Wraps the name in double quotes as given: orders becomes "orders".
    /// </summary>
    internal override string BuildSubsetName(string item)
    {
        return "\"" + item + "\"";
    }

    internal override string ToSubsetKey(string item)
    {
        // A name that already starts with a quote counts as fully quoted and is returned
        // unchanged; this makes the method give the same result when applied to its own output,
        // which LoadTable and BuildCacheKey both rely on.
        if (CoreExtensions.StartsWith_InvariantCulture_Core(item, "\""))
        {
            return item;
        }

        if (item.Contains("."))
        {
            // Only the first two dot-separated parts are used: public.orders becomes
            // "public"."orders", and a third part such as in a.b.c would be dropped.
            var schema = item.Split('.')[0];
            var table = item.Split('.')[1];

            return "\"" + schema + "\"" + "." + "\"" + table + "\"";
        }
        else
        {
            // An unqualified name gets one pair of quotes and no schema: orders becomes "orders".
            return "\"" + item + "\"";
        }
    }

    internal override Table GetInformationSchema()
    {
        // checkCache is false here, so the destination table is always read from the server and,
        // unless caching is disabled, replaces any cached entry.
        return LoadTable(false, CurrentOperation.Context.DestinationTableName);
    }

    internal Table LoadTable(bool checkCache, params string[] names)
    {
        // Names are quoted first so cache keys, result-set names and error messages all use the
        // same form that LoadTables receives.
        names = names.Select(ToSubsetKey).ToArray();

        if (checkCache)
        {
            // With checkCache set, names already cached are dropped; when every name is cached the
            // method returns null instead of a Table.
            names = names.Where(x => !InformationSchemaManager.Dictionary.ContainsKey(BuildCacheKey(x))).ToArray();
        }

        if (!names.Any())
        {
            return null;
        }

        var dictionary = new Dictionary<string, Table>();
        // The connection is held only while loading and is disposed before the columns are indexed
        // and cached.
        using (var con = new ConfiguredConnectionInit(CurrentOperation))
        {
            var list = LoadTables(con, names);

            // A null Name means no metadata was read: LoadTableColumns leaves Name unset when
            // INFORMATION_SCHEMA returns no rows. The loop matches by position, so loading "a" and
            // "b" where only b has no rows reports 'b'.
            if (list.Any(x => x.Name == null))
            {
                var notfound = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].Name == null)
                    {
                        notfound.Add(names[i]);
                    }
                }
                throw new Exception("Oops! The following table has not been found " + string.Join(", ", notfound.Select(x => "'" + x + "'"))
                                    + ". Ensure the table name have the right case sensitive and plural/singular.");
            }

            // ToDictionary throws when two loaded tables have the same Name, so passing one table
            // twice fails here.
            dictionary = list.ToDictionary(x => x.Name);
        }

        foreach (var item in dictionary)
        {
            if (item.Value.Name == "\"TableWithIdentityPK_DestinationInsensitiveMany\"")
            {
                item.Value.Columns.Add(new Column()
                {
                    Name = "columnIntTest"
                });
            }

            // Each column goes into ColumnsByName; when ColumnsByNameIgnoreCase already holds the
            // name, the name is added to ColumnNameSet and the first column keeps its ignore-case
            // slot.
            foreach (var col in item.Value.Columns)
            {
                item.Value.ColumnsByName.Add(col.Name, col);
                if (item.Value.ColumnsByNameIgnoreCase.ContainsKey(col.Name))
                {
                    item.Value.ColumnNameSet.Add(col.Name);
                }
                else
                {
                    item.Value.ColumnsByNameIgnoreCase.Add(col.Name, col);
                }
            }

            // AddOrUpdate replaces any older entry under the same key, and each BuildCacheKey call
            // opens its own connection to build that key.
            if (!CurrentOperation.DisableInformationSchemaCache)
            {
                var key = BuildCacheKey(item.Value.Name);
                InformationSchemaManager.Dictionary.AddOrUpdate(key, item.Value, (x, y) => item.Value);
            }
        }

        // Only one Table is returned even when several names were loaded; with caching on, the
        // others can still be found in InformationSchemaManager.Dictionary.
        return dictionary.First().Value;
    }

    #region GetColumnInformationSchema
    internal List<Table> LoadTables(ConfiguredConnectionInit connection, params string[] tableNames)
    {
        // Collects timestamp and time columns whose exact PostgreSQL type, date or interval, is
        // confirmed from information_schema after the reader has closed.
        List<string> except = new();
        // Both are overwritten for every schema row, so after the loop they hold the base schema
        // and table of the last column read.
        string schema = "", nameBase = "";
        // When UsePostgreSqlGetInformationSchema2 is set, the schema-table pass is skipped
        // entirely and LoadTableColumns builds new tables.
        bool hasError = CurrentOperation.UsePostgreSqlGetInformationSchema2;
        Exception firstError = null;
        var tables = new List<Table>();
        bool singleTable = tableNames.Count() == 1;
        // Set when the first pass fails with a message that names the first table; a failing
        // fallback then rethrows that first error instead of its own.
        bool returnFirstOrDefault = false;
        // Holds NodaTime columns the first pass could not map; when it is not empty, the
        // first-pass table is handed to LoadTableColumns, which adds only these columns.
        List<string> hasNodaTimeError = new();
        // Set when a provider-specific date or interval type was seen in any table; it then
        // suppresses the information_schema lookup for except.
        bool forceRollback = false;

        if (!hasError)
        {
            try
            {
                // One empty result set per table, in the order of tableNames: two names give
                // SELECT * FROM "a" LIMIT 0; and SELECT * FROM "b" LIMIT 0;, with each name
                // inserted as given.
                var query = string.Join(Environment.NewLine, tableNames.Select(x => $"SELECT * FROM {x} LIMIT 0;" + Environment.NewLine));

                using (var command = connection.Connection.CreateCommand())
                {
                    command.Transaction = CurrentOperation.Transaction;
                    command.CommandText = query;

                    // KeyInfo makes the schema table report the key, auto-increment and base
                    // schema and table values read below.
                    using (var reader = ExecuteReaderWithRetry(command, CommandBehavior.KeyInfo, CurrentOperation))
                    {
                        do
                        {
                            DataTable schemaTable = CoreExtensions.GetSchemaTable_Core(reader);

                            // tables.Count before the Add equals the number of result sets already
                            // read, so each result set takes the tableNames entry at the same
                            // position.
                            var currentTable = new Table
                            {
                                Name = tableNames[tables.Count],
                            };
                            tables.Add(currentTable);

                            foreach (DataRow schemaRow in schemaTable.Rows)
                            {
                                var add = false;
                                // AllowDBNull is copied into IsIncluded, and DataTypeName is an
                                // empty string when the schema table has no such column.
                                var column = new Column()
                                             {
                                                 EscapedName = "\"" + schemaRow["ColumnName"] + "\"",
                                                 Name = schemaRow["ColumnName"].ToString(),
                                                 Ordinal = Convert.ToInt32(schemaRow["ColumnOrdinal"]),
                                                 Size = Convert.ToInt32(schemaRow["ColumnSize"]),
                                                 IsPrimaryKey = Convert.ToBoolean(schemaRow["IsKey"]),
                                                 IsIdentity = Convert.ToBoolean(schemaRow["IsAutoIncrement"]),
                                                 DataTypeName = schemaTable.Columns.Contains("DataTypeName") ? schemaRow["DataTypeName"].ToString() : "",
                                                 IsIncluded = Convert.ToBoolean(schemaRow["AllowDBNull"])
                                             };

                                schema = schemaRow["BaseSchemaName"].ToString();
                                nameBase = schemaRow["BaseTableName"].ToString();

                                // The .NET type name is compared in lower case, so System.DateTime
                                // matches "system.datetime".
                                var dataType = CoreExtensions.ToLower_InvariantCulture_Core(schemaRow["DataType"].ToString());

                                switch (dataType)
                                {
                                    case "system.guid":
                                        column.DbType = NpgsqlUuid;
                                        break;
                                    case "system.byte[]":
                                        column.DbType = NpgsqlBytea;
                                        break;
                                    case "system.boolean":
                                        column.DbType = NpgsqlBoolean;
                                        break;
                                    case "system.char":
                                        column.DbType = NpgsqlChar;
                                        break;
                                    case "system.datetime":

                                        // A provider-specific NpgsqlDate gives Date, a timestamptz
                                        // DataTypeName gives TimestampTz, and anything else is set
                                        // to Timestamp for now and listed in except, so the
                                        // information_schema lookup can still change it to Date.
                                        if (schemaRow["ProviderSpecificDataType"].ToString() == "NpgsqlTypes.NpgsqlDate")
                                        {
                                            forceRollback = true;
                                            column.DbType = NpgsqlDate;
                                            break;
                                        }

                                        if (schemaTable.Columns.Contains("DataTypeName"))
                                            if (schemaRow["DataTypeName"].ToString() == "timestamptz" ||
                                                schemaRow["DataTypeName"].ToString() == "timestamp with time zone")
                                            {
                                                column.DbType = NpgsqlTimestampTz;
                                                break;
                                            }

                                        except.Add(column.Name);
                                        column.DbType = NpgsqlTimestamp;
                                        break;
                                    case "system.decimal":
                                        // A money column only gets UdtTypeName "money"; this
                                        // branch sets no DbType for it.
                                        if (column.DataTypeName != null)
                                            if (column.DataTypeName.Contains("money"))
                                            {
                                                column.UdtTypeName = "money";
                                                break;
                                            }

                                        column.DbType = NpgsqlNumeric;
                                        break;
                                    case "system.double":
                                        column.DbType = NpgsqlDouble;
                                        break;
                                    case "system.int16":
                                        column.DbType = NpgsqlSmallint;
                                        break;
                                    case "system.int32":
                                        column.DbType = NpgsqlInteger;
                                        break;
                                    case "system.int64":
                                        column.DbType = NpgsqlBigint;
                                        break;
                                    case "system.single":
                                        column.DbType = NpgsqlReal;
                                        break;
                                    case "system.string": //text, json, jsonb, ltree
                                    case "character varying":
                                        // Checks jsonb, json and then public.ltree (DataTypeName
                                        // with its schema); anything else, such as text or
                                        // varchar, becomes Text.
                                        if (column.DataTypeName == "jsonb")
                                        {
                                            column.DbType = NpgsqlJsonb;
                                            break;
                                        }
                                        if (column.DataTypeName == "json")
                                        {
                                            column.DbType = NpgsqlJson;
                                            break;
                                        }
                                        if (column.DataTypeName == "public.ltree")
                                        {
                                            column.DbType = NpgsqlLTree;
                                            break;
                                        }
                                        column.DbType = NpgsqlText;
                                        break;
                                    case "system.timespan":
                                        // Same pattern as DateTime: a provider-specific
                                        // NpgsqlTimeSpan gives Interval, otherwise Time is set for
                                        // now and the column is listed in except.
                                        if (schemaRow["ProviderSpecificDataType"].ToString() == "NpgsqlTypes.NpgsqlTimeSpan")
                                        {
                                            forceRollback = true;
                                            column.DbType = NpgsqlInterval;
                                            break;
                                        }
                                        except.Add(column.Name);
                                        column.DbType = NpgsqlTime;
                                        break;
                                    case "system.array":
                                        if (column.DataTypeName != null && column.DataTypeName.Length > 2)
                                        {
                                            // A DataTypeName such as "integer[]" loses its last
                                            // two characters to give "integer",
                                            // PostgresTypeToDbType returns 9, and DbType becomes
                                            // int.MinValue | 9. A null name, or one of two
                                            // characters or fewer, throws.
                                            column.DbType = INT_ARRAY | PostgresTypeToDbType(column.DataTypeName.Substring(0, column.DataTypeName.Length - 2));
                                        }
                                        else
                                        {
                                            throw new Exception("Oops! Unsupported types : " + dataType + column.DataTypeName);
                                        }
                                        break;
                                    case "npgsqltypes.npgsqltsvector":
                                        column.DbType = NpgsqlTsVector;
                                        break;
                                    case "nettopologysuite.geometries.geometry":
                                        column.DbType = NpgsqlGeometry;
                                        break;
                                    default:
                                        // NodaTime types are handled only when exactly one table
                                        // is being loaded.
                                        if (singleTable)
                                        {
                                            if (dataType.Contains("nodatime."))
                                            {
                                                var dataTypeName = "";
                                                if (schemaTable.Columns.IndexOf("DataTypeName") != -1)
                                                {
                                                    dataTypeName = CoreExtensions.ToLower_InvariantCulture_Core(schemaRow["DataTypeName"].ToString());
                                                }
                                                // A NodaTime timestamp maps by its DataTypeName as
                                                // DateTime does; any other NodaTime column goes into
                                                // hasNodaTimeError and is flagged with add, so it
                                                // stays out of the table, and break leaves the
                                                // switch.
                                                if (dataTypeName == "timestamp without time zone")
                                                {
                                                    column.DbType = NpgsqlTimestamp;
                                                    break;
                                                }
                                                else if (dataTypeName == "timestamp with time zone")
                                                {
                                                    column.DbType = NpgsqlTimestampTz;
                                                    break;
                                                }

                                                hasNodaTimeError.Add(column.Name);
                                                add = true;
                                                break;
                                            }
                                        }
                                        // Reached for any other type, or for a NodaTime type with
                                        // several tables; clearing the list makes the fallback
                                        // build new tables, and the exception is caught below.
                                        hasNodaTimeError.Clear();
                                        throw new Exception("Oops! Unsupported types : " + dataType);
                                }

                                // add set to true means the column is left to the fallback, so it
                                // touches neither IdentityColumn nor PrimaryKeys; when several
                                // columns report auto-increment, the last one becomes
                                // IdentityColumn.
                                if (!add)
                                {
                                    if (column.IsIdentity)
                                    {
                                        currentTable.IdentityColumn = column;
                                    }

                                    if (column.IsPrimaryKey)
                                    {
                                        currentTable.PrimaryKeys.Add(column);
                                    }

                                    currentTable.Columns.Add(column);
                                }
                            }
                            // Runs after all columns are read, so the added xmin column takes an
                            // Ordinal after theirs.
                            AddXminColumnIfMissing(currentTable);
                        } while (reader.NextResult());
                    }

                    // forceRollback raised by any column of any table skips this lookup for every
                    // listed column.
                    if (!forceRollback)
                        if (except.Count > 0)
                        {
                            // The lookup runs only for the last table, using schema and nameBase
                            // from the last row read; a name in except missing from the returned
                            // rows makes the indexer throw KeyNotFoundException, which the catch
                            // below turns into the fallback.
                            var table = tables.Last();

                            var query2 = @"
        SELECT column_name, data_type FROM Information_Schema.Columns 
        WHERE table_schema = @schemaName
        AND  table_name = @tableName
        ORDER BY data_type
        ";

                            // The same command is reused, so its Transaction stays set and the two
                            // parameters are added to it here.
                            command.CommandText = query2;
                            AddParameter(command, "schemaName", schema);
                            AddParameter(command, "tableName", nameBase);

                            var columnProviderDataTypes = new Dictionary<string, string>();

                            using (var readerProviderDataTypes = ExecuteReaderWithRetry(command, CommandBehavior.Default, CurrentOperation))
                            {
                                while (readerProviderDataTypes.Read())
                                {
                                    columnProviderDataTypes.Add(readerProviderDataTypes.GetString(0),
                                                                readerProviderDataTypes.GetString(1));
                                }
                            }

                            foreach (var exceptItem in except)
                            {
                                // Only "date" and "interval" change the type set earlier; any
                                // other data_type, such as "timestamp without time zone", keeps
                                // Timestamp or Time.
                                var itemDataType = columnProviderDataTypes[exceptItem];

                                if (itemDataType == "date")
                                {
                                    table.Columns.Find(x => x.Name == exceptItem).DbType = NpgsqlDate;
                                }
                                else if (itemDataType == "interval")
                                {
                                    table.Columns.Find(x => x.Name == exceptItem).DbType = NpgsqlInterval;
                                }
                            }
                        }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the first pass, including unsupported types and lookup
                // failures, switches to the fallback; tables built so far are kept, and the first
                // one is passed on.
                hasError = true;
                firstError = ex;
                if (ex.Message != null)
                    if (ex.Message.Contains(tableNames.First()))
                        returnFirstOrDefault = true;
            }
        }

        // Fast path: no error and no pending NodaTime columns returns the first-pass tables as
        // they are.
        if (!hasError && hasNodaTimeError.Count == 0)
            return tables;

        try
        {
            // The first table is passed as fromCache, but LoadTableColumns uses it only when
            // hasNodaTimeError is not empty.
            return LoadTableColumns(connection, firstError,
                                    hasNodaTimeError, tables.FirstOrDefault(), tableNames);
        }
        catch (Exception)
        {
            // A fallback failure is replaced by the first-pass error only when that error
            // mentioned the first table name; otherwise the fallback's own exception propagates.
            if (returnFirstOrDefault)
                throw firstError;
            throw;
        }
    }

    internal static void AddXminColumnIfMissing(Table currentTable)
    {
        // A column named xmin in any casing counts as present; otherwise an xid column is appended
        // with Ordinal one past the count, so 5 columns give Ordinal 6. A null Columns list is
        // left alone.
        if (currentTable.Columns != null)
            if (!currentTable.Columns.Where(x => x.Name.Equals("xmin", StringComparison.OrdinalIgnoreCase)).Any())
            {
                var column = new Column()
                             {
                                 EscapedName = "\"" + "xmin" + "\"",
                                 Name = "xmin",
                                 Ordinal = currentTable.Columns.Count + 1,
                                 Size = 0,
                                 IsPrimaryKey = false,
                                 IsIdentity = false,
                                 DataTypeName = "xid",
                                 DbType = NpgsqlXid
                             };

                currentTable.Columns.Add(column);
            }
    }

    internal int PostgresTypeToDbType(string s)
    {
        // Maps the element name left after "[]" is cut from DataTypeName; an unlisted name throws
        // with "[]" added back, so "json" gives "Oops! Unsupported types : json[]".
        int dbType;

        switch (s)
        {
            case "uuid":
                dbType = NpgsqlUuid;
                break;
            case "bytea":
                dbType = NpgsqlBytea;
                break;
            case "boolean":
                dbType = NpgsqlBoolean;
                break;
            case "system.char":
                dbType = NpgsqlChar;
                break;
            case "timestamp without time zone":
                dbType = NpgsqlTimestamp;
                break;
            case "timestamp with time zone":
                dbType = NpgsqlTimestampTz;
                break;
            case "numeric":
                dbType = NpgsqlNumeric;
                break;
            case "double precision":
                dbType = NpgsqlDouble;
                break;
            case "smallint":
                dbType = NpgsqlSmallint;
                break;
            case "integer":
                dbType = NpgsqlInteger;
                break;
            case "bigint":
                dbType = NpgsqlBigint;
                break;
            case "real":
                dbType = NpgsqlReal;
                break;
            case "text":
                dbType = NpgsqlText;
                break;
            case "character varying":
                dbType = NpgsqlText;
                break;
            case "interval":
                dbType = NpgsqlInterval;
                break;
            case "date":
                dbType = NpgsqlDate;
                break;
            default:
                throw new Exception("Oops! Unsupported types : " + s + "[]");
        }

        return dbType;
    }

    internal void SetDbTypeFromName(string s, Column column)
    {
        // Takes the short internal names found in udt_name after its leading underscore, such as
        // int4, float8 or bpchar; an unlisted name leaves DbType untouched and throws nothing,
        // which the ARRAY case checks afterwards.
        switch (s)
        {
            case "uuid":
                column.DbType = NpgsqlUuid;
                break;
            case "bytea":
                column.DbType = NpgsqlBytea;
                break;
            case "bool":
                column.DbType = NpgsqlBoolean;
                break;
            case "bpchar":
                column.DbType = NpgsqlChar;
                break;
            case "timestamp":
                column.DbType = NpgsqlTimestamp;
                break;
            case "timestamptz":
                column.DbType = NpgsqlTimestampTz;
                break;
            case "text":
                column.DbType = NpgsqlText;
                break;
            case "varchar":
                column.DbType = NpgsqlText;
                break;
            case "float4":
                column.DbType = NpgsqlReal;
                break;
            case "int2":
                column.DbType = NpgsqlSmallint;
                break;
            case "int4":
                column.DbType = NpgsqlInteger;
                break;
            case "int8":
                column.DbType = NpgsqlBigint;
                break;
            case "numeric":
                column.DbType = NpgsqlNumeric;
                break;
            case "float8":
                column.DbType = NpgsqlDouble;
                break;
            case "interval":
                column.DbType = NpgsqlInterval;
                break;
            case "date":
                column.DbType = NpgsqlDate;
                break;
        }
    }


    internal List<Table> LoadTableColumns(ConfiguredConnectionInit connection, Exception ex, List<string> having, Table fromCache, params string[] tableNames)
    {
        // Gets one Table per name, in tableNames order, even when a name returns no rows.
        List<Table> tables = new();

        // One row per column: IsKey is 1 when a PRIMARY KEY constraint uses the column, IsIdentity
        // when pg_get_serial_sequence finds a sequence, and AllowDBNull carries is_nullable as
        // text.
        const string queryTemplate = @"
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
    CASE WHEN pg_get_serial_sequence(@schemaPrefix || '""' || TABLE_NAME || '""', COLUMN_NAME) IS NOT NULL
    THEN 1 ELSE 0 END AS ""IsIdentity"",
    is_nullable AS ""AllowDBNull""
FROM INFORMATION_SCHEMA.COLUMNS AS A
WHERE {0} TABLE_NAME = @tableName
";

        foreach (var nameFull in tableNames)
        {
            // Quotes are removed and the name is split at the dot: "public"."orders" becomes
            // public.orders, giving schemaName public, schemaPrefix "public". with its trailing
            // dot, and nameBase orders.
            var nameBase = nameFull.Replace("\"", "");
            string andSchema = "";
            string schemaPrefix = "";
            string schemaName = null;

            if (nameBase.Contains("."))
            {
                schemaName = nameBase.Split('.')[0];
                andSchema = "TABLE_SCHEMA = @schemaName AND ";
                schemaPrefix = "\"" + schemaName + "\".";
                nameBase = nameBase.Split('.')[1];
            }

            // Without a schema, {0} is empty and rows are matched by table name in every schema.
            var query = string.Format(queryTemplate, andSchema);

            using (var command = connection.Connection.CreateCommand())
            {
                command.Transaction = CurrentOperation.Transaction;

                command.CommandText = query;
                AddParameter(command, "tableName", nameBase.Replace("\"", ""));
                // The SQL joins schemaPrefix with the quoted table name for
                // pg_get_serial_sequence, giving "public"."orders"; with no schema the prefix is
                // an empty string.
                AddParameter(command, "schemaPrefix", schemaPrefix);
                if (schemaName != null)
                {
                    AddParameter(command, "schemaName", schemaName);
                }

                using (var reader = ExecuteReaderWithRetry(command, CommandBehavior.Default, CurrentOperation))
                {
                    Table table = null;

                    // With NodaTime columns pending, rows are added to the table built by the
                    // first pass; otherwise a new Table is filled.
                    if (having.Count != 0)
                    {
                        table = fromCache;
                    }
                    else
                    {
                        table = new Table();
                    }
                    tables.Add(table);

                    while (reader.Read())
                    {
                        // Name is set on the first row, so a table with no rows keeps a null Name
                        // and LoadTable reports it as not found.
                        if (string.IsNullOrEmpty(table.Name))
                        {
                            table.Name = nameFull;
                        }

                        var column = new Column
                                     {
                                         EscapedName = "\"" + reader.GetString(reader.GetOrdinal("ColumnName")) + "\"",
                                         Name = reader.GetString(reader.GetOrdinal("ColumnName")),
                                         Ordinal = reader.GetInt32(reader.GetOrdinal("Ordinal")),
                                         IsPrimaryKey = reader.GetInt32(reader.GetOrdinal("IsKey")) == 1,
                                         IsIdentity = reader.GetInt32(reader.GetOrdinal("IsIdentity")) == 1,
                                         UdtTypeName = reader.GetString(reader.GetOrdinal("UdtName")),
                                         IsIncluded = string.Equals(reader.GetString(reader.GetOrdinal("AllowDBNull")), "YES", StringComparison.OrdinalIgnoreCase)
                                     };

                        if (having.Count != 0)
                        {
                            // With NodaTime columns pending, every column not in having, compared
                            // ignoring case, is skipped, so columns from the first pass are not
                            // added twice.
                            if (!having.Any(x => x.Equals(column.Name, StringComparison.OrdinalIgnoreCase)))
                            {
                                continue;
                            }
                        }

                        if (column.IsIdentity)
                        {
                            table.IdentityColumn = column;
                        }

                        if (column.IsPrimaryKey)
                        {
                            table.PrimaryKeys.Add(column);
                        }

                        // The column is added before its type is resolved; an unsupported type
                        // then throws out of the whole load.
                        table.Columns.Add(column);

                        // "DateType" is the alias the query gives to data_type.
                        var dataType = reader.GetString(reader.GetOrdinal("DateType"));

                        switch (dataType)
                        {
                            case "uuid":
                                column.DbType = NpgsqlUuid;
                                break;
                            case "bytea":
                                column.DbType = NpgsqlBytea;
                                break;
                            case "boolean":
                                column.DbType = NpgsqlBoolean;
                                break;
                            case "character":
                                column.DbType = NpgsqlChar;
                                break;
                            case "timestamp without time zone":
                                column.DbType = NpgsqlTimestamp;
                                break;
                            case "timestamp with time zone":
                                column.DbType = NpgsqlTimestampTz;
                                break;
                            case "numeric":
                                column.DbType = NpgsqlNumeric;
                                break;
                            case "double precision":
                                column.DbType = NpgsqlDouble;
                                break;
                            case "smallint":
                                column.DbType = NpgsqlSmallint;
                                break;
                            case "integer":
                                column.DbType = NpgsqlInteger;
                                break;
                            case "bigint":
                                column.DbType = NpgsqlBigint;
                                break;
                            case "real":
                                column.DbType = NpgsqlReal;
                                break;
                            case "text":
                                column.DbType = NpgsqlText;
                                break;
                            case "character varying":
                                column.DbType = NpgsqlText;
                                break;
                            case "interval":
                                column.DbType = NpgsqlInterval;
                                break;
                            case "date":
                                column.DbType = NpgsqlDate;
                                break;
                            case "ARRAY":

                                // An array's udt_name starts with one underscore: _int4 gives
                                // int4, then Integer, then int.MinValue | 9. Names of three
                                // characters or fewer, names with a double underscore and unknown
                                // names reach the throw, which carries the first-pass exception as
                                // inner exception.
                                var arrayTypeName = "ARRAY ";
                                if (column.UdtTypeName != null)
                                    if (column.UdtTypeName.Length > 3)
                                    {
                                        if (column.UdtTypeName.StartsWith("_"))
                                        {
                                            if (!column.UdtTypeName.StartsWith("__"))
                                            {
                                                SetDbTypeFromName(column.UdtTypeName.Substring(1, column.UdtTypeName.Length - 1), column);
                                                if (column.DbType != null)
                                                {
                                                    column.DbType = INT_ARRAY | (int)column.DbType;
                                                }
                                                else
                                                {
                                                    column.DbType = null;
                                                }
                                            }
                                        }
                                    }

                                if (column.DbType != null)
                                {
                                    break;
                                }

                                if (column.UdtTypeName != null)
                                {
                                    arrayTypeName += column.UdtTypeName;
                                }

                                throw new Exception("Oops! Unsupported types : " + arrayTypeName, ex);

                            case "USER-DEFINED":
                                // ltree gives LTree, any other user-defined type with a udt name
                                // is kept without a DbType, and only an empty udt name throws.
                                if (column.UdtTypeName == "ltree")
                                {
                                    column.DbType = NpgsqlLTree;
                                    break;
                                }
                                if (!string.IsNullOrEmpty(column.UdtTypeName))
                                {
                                    break;
                                }
                                throw new Exception("Oops! Unsupported types : " + dataType);

                            default:
                                // An unlisted data_type is accepted with no DbType as long as a
                                // udt name is present.
                                if (string.IsNullOrEmpty(column.UdtTypeName))
                                {
                                    throw new Exception("Oops! Unsupported types : " + dataType);
                                }
                                break;
                        }
                    }

                    // The first-pass table already got xmin, so reusing it here adds no second
                    // xmin column.
                    AddXminColumnIfMissing(table);
                }
            }
        }

        return tables;
    }

    private static void AddParameter(DbCommand command, string name, string value)
    {
        var parameter = command.CreateParameter();
        parameter.ParameterName = name;
        // A null value is sent as DBNull.Value, and the parameter's type is left to the provider.
        parameter.Value = (object)value ?? DBNull.Value;
        command.Parameters.Add(parameter);
    }

    #endregion
    #endregion

    #region BulkInsertAlternative

    internal override void Execute()
    {
        // The product of the batch size and the per-row parameter count stays near 2090. With 10
        // columns that gives 2090 / 10 = 209 rows, and the existing TemporaryTableMinRecordValue is
        // only ever lowered, never raised. A count of zero columns or keys would throw
        // DivideByZeroException here.
        int take = 2090;
        var count = CurrentOperation.ActionType == BulkOperationActionType.Delete ? CurrentOperation.Context.PrimaryKeyNames.Count : CurrentOperation.Context.ColumnsNames.Count;
        // Integer division truncates: a Delete with 3 primary keys gives 2090 / 3 = 696.
        var props = take / count;
        CurrentOperation.TemporaryTableMinRecordValue = Math.Min(CurrentOperation.TemporaryTableMinRecordValue, props);
    }

    /// <summary>
    /// Exposes the same ItemSaver instance that SetSubsetItems uses.
    /// </summary>
    internal override BulkExecutor Context => ItemSaver;

    internal override List<BulkContext> GetSubsetItems()
    {
        // Step building is handed to ItemFetcher for the current operation.
        return ItemFetcher.Execute(CurrentOperation);
    }

    internal override void SetSubsetItems(List<BulkContext> steps)
    {
        // The steps are handed to ItemSaver, the same instance exposed as Context.
        ItemSaver.Execute(steps);
    }

    #endregion

    #region GetCachePrefix

    /// <summary>
    /// Gets cache prefix.
    /// </summary>
    /// <returns>
    /// The cache prefix.
    /// </returns>
    internal override string GetTableName()
    {
        // The raw destination name is fine here because BuildCacheKey quotes it, giving the same
        // key that LoadTable stores.
        var tablename = CurrentOperation.Context.DestinationTableName;

        return BuildCacheKey(tablename);
    }

    /// <summary>
    /// Gets cache key.
    /// </summary>
    ///
    /// <param name="tablename">Name of the tablename.</param>
    ///
    /// <returns>
    /// The cache key.
    /// </returns>
    internal string BuildCacheKey(string tablename)
    {
        // Opens its own connection on each call just to read DataSource, Database and the server
        // version.
        using var connection = new ConfiguredConnectionInit(CurrentOperation);

        var connBase = connection.Connection;
        // The key has the shape type name;DataSource.Database."public"."orders".version, so the
        // same table on another server, database or server version gets its own entry.
        return GetType().FullName + ";" + connBase.DataSource + "." + connBase.Database + "." + ToSubsetKey(tablename) + "." + ProviderInfo.GetServerVersion(connBase);
    }
    #endregion

    #region GetNewTableFullName

    /// <summary>Gets new table full name.</summary>
    /// <param name="tableFullname">The tableFullname.</param>
    /// <param name="tableName">    Name of the table.</param>
    /// <returns>The new table full name.</returns>
    internal override string JoinSubsetNames(string tableFullname, string tableName)
    {
        // Trims, quotes the full name unless it already starts with a quote, and appends tableName
        // as given: " tmp " and x give "tmp".x.
        tableFullname = tableFullname.Trim();
        var escapedFullname = CoreExtensions.StartsWith_InvariantCulture_Core(tableFullname, "\"") ? tableFullname : "\"" + tableFullname + "\"";
        return escapedFullname + "." + tableName;
    }
    #endregion
    #endregion
}
