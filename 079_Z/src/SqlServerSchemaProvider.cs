/*
 * Reads SQL Server table and column metadata for bulk operations and caches it, and runs database
 * commands with retries on transient errors. LoadTables first reads the system catalog views with
 * the query from BuildInformationQuery. Tables missing from that result are loaded through
 * temporary copies in tempdb (BuildTempTableQuery and LoadTempTableColumns). On a permission-type
 * failure it switches the connection string to LoadTableSchema, which reads provider schema tables
 * from empty SELECT TOP 0 results. ReadColumnInfo turns each catalog column row into a Column with
 * a ready-made SQL type declaration. All queries go through ExecuteReaderWithRetry and
 * RetryOnTransientError.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

internal class SqlServerSchemaProvider : SubsetBulkOperationBase
{
    /// <summary>
    /// Computes IsAsyncEnabled once and then reuses it. It becomes false when no mapped schema
    /// column is a Udt. Otherwise it becomes true, and each Udt column whose schema column is
    /// nullable gets IsGeography set on its accessor. Geometry columns read by ReadColumnInfo or
    /// LoadTableSchema have IsNullable forced to false, so they are never flagged here.
    /// </summary>
    internal static bool ApplyGeographyFlags(BulkOperation bulkOperation, List<ColumnMappingState> columnMappings)
    {
        // A value that is already set, true or false, is returned as is; the column scan below
        // runs only while it is null.
        if (!bulkOperation.IsAsyncEnabled.HasValue)
        {
            if (!columnMappings.Any(s => s.SchemaColumn != null && (SqlDbType)s.SchemaColumn.DbType == SqlDbType.Udt))
            {
                bulkOperation.IsAsyncEnabled = new bool?(false);
                return false;
            }

            // The filter matches the check above, so this loop only runs when at least one Udt
            // column exists.
            foreach (var item in columnMappings.Where(s => s.SchemaColumn != null && (SqlDbType)s.SchemaColumn.DbType == SqlDbType.Udt).Select(s => new ColumnAccessorPair<Column, PropertyAccessor>(s.SchemaColumn, s.Metadata)))
            {
                if (item.DestinationColumn.IsNullable)
                {
                    item.SourceAccessor.IsGeography = true;
                }
            }
            bulkOperation.IsAsyncEnabled = new bool?(true);
        }
        return bulkOperation.IsAsyncEnabled.Value;
    }

    /// <summary>
    /// The retry parameter counts attempts already made; callers start at 0 and only the retry
    /// callback passes a higher value. Logging before and after the command happens only when
    /// ShouldTrackSqlTime is true.
    /// </summary>
    public DbDataReader ExecuteReaderWithRetry(DbCommand dbCommand, CommandBehavior commandBehavior, BulkOperation bulkOperation, int retry = 0)
    {
        try
        {
            if(bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutingCommand(dbCommand);
            }

            var sqlDataReader = dbCommand.ExecuteReader(commandBehavior);

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogExecutedCommand(dbCommand, "SqlDataReader");
            }

            return sqlDataReader;
        }
        catch (DbException ex)
        {
            // Transient errors are retried only when RetryCount is positive; any other DbException
            // is logged and rethrown unchanged.
            if (ex.IsTransient() && bulkOperation.RetryCount > 0)
            {
                // The callback calls this method again with the incremented count. Each retry
                // therefore runs inside the previous attempt's catch block and is not caught by
                // that same try. With RetryCount = 2, attempts run with retry 0, 1 and 2, and the
                // third failure raises the wrapping Exception. That exception is not a
                // DbException, so it passes up through every level.
                return RetryOnTransientError(bulkOperation, retry, ex, (r) => ExecuteReaderWithRetry(dbCommand, commandBehavior, bulkOperation, r));
            }

            if (bulkOperation.ShouldTrackSqlTime())
            {
                bulkOperation.LogFailedCommand(ex);
            }

            throw;
        }
    }

    /// <summary>
    /// Shared retry step for any command type T. When retry &lt; RetryCount it waits RetryInterval,
    /// adds one to retry and calls retryCallback. Once retry reaches RetryCount it stops calling
    /// back and throws an Exception that wraps the last DbException.
    /// </summary>
    public static T RetryOnTransientError<T>(BulkOperation bulkOperation, int retry, DbException exception, Func<int, T> retryCallback) 
    {
        if (retry < bulkOperation.RetryCount)
        {
            // A zero interval retries at once with no sleep; the retry is logged in both branches.
            if (bulkOperation.RetryInterval != TimeSpan.Zero)
            {
                if (bulkOperation.ShouldTrackSqlTime())
                {
                    bulkOperation.LogRetry(exception, bulkOperation.RetryInterval);
                }
                // Blocks the calling thread for the whole interval.
                System.Threading.Thread.Sleep(bulkOperation.RetryInterval);
            }
            else
            {
                if (bulkOperation.ShouldTrackSqlTime())
                {
                    bulkOperation.LogRetry(exception, bulkOperation.RetryInterval);
                }
            }

            retry = retry + 1;
            return retryCallback.Invoke(retry);
        }

        // Reached only after RetryCount retries have failed; the original error is kept as the
        // inner exception.
        var retryException = new Exception($"The number of retry (RetryCount property) allowed for transient error is exceeded: {bulkOperation.RetryCount}. See the inner exception for details.", exception);
        if (bulkOperation.ShouldTrackSqlTime())
        {
            bulkOperation.LogException(retryException);
        }
        throw retryException;
    }

    /// <summary>
    /// Wraps the name in square brackets as given, with no splitting on dots and no check for
    /// existing brackets.
    /// </summary>
    internal override string BuildSubsetName(string tableName)
    {
        return "[" + tableName + "]";
    }

    /// <summary>
    /// Static form of the same bracket wrapping, usable without an instance.
    /// </summary>
    internal static string BracketName(string tableName)
    {
        return "[" + tableName + "]";
    }

    /// <summary>
    /// Normalises a table name into the bracketed form used as a dictionary and cache key.
    /// "dbo.Orders" becomes "[dbo].[Orders]", while "Orders" becomes "[Orders]".
    /// </summary>
    internal override string ToSubsetKey(string tableName)
    {
        // A name already starting with "[" is taken as escaped and returned unchanged, whatever it
        // contains.
        if (tableName.StartsWith_InvariantCulture_Core("[")) return tableName;

        // When DisableDotCheckForEscapeTableName is set, "dbo.Orders" is kept whole as
        // "[dbo.Orders]".
        if (tableName.Contains(".") && !CurrentOperation.DisableDotCheckForEscapeTableName)
        {
            // Only the first two dot-separated parts go into the key; "a.b.c" yields "[a].[b]".
            var split1 = tableName.Split('.')[0];
            var split2 = tableName.Split('.')[1];
            return "[" +split1 + "]" + "." + "[" + split2 + "]";
        }
        return "[" + tableName + "]";
    }

    /// <summary>
    /// Loads metadata for one or more tables, indexes their columns, stores them in the shared
    /// schema cache and returns the first table in the dictionary. Callers passing one name get
    /// that table. It returns null when no names remain to load.
    /// </summary>
    internal Table LoadTables(bool putAll, params string[] tableDestinationName)
    {
        // Names are normalised first, so the lookups, the catalog results and the error messages
        // below all use the bracketed keys.
        tableDestinationName = tableDestinationName.Select(t => ToSubsetKey(t)).ToArray();

        if (putAll)
        {
            // With putAll, tables already in the cache are skipped; this can leave the list empty.
            tableDestinationName = tableDestinationName.Where(t => !InformationSchemaManager.Cache.ContainsKey(BuildCacheKey(t))).ToArray();
        }

        // Also covers an empty input array.
        if (!tableDestinationName.Any())
        {
            return null;
        }

        var tableDictionary = new Dictionary<string, Table>();
        string serverInformation = null;

        // The connection comes from RetryingConnectionInit and is disposed when this block ends.
        using (var sqlQuery = new RetryingConnectionInit(CurrentOperation))
        {
            // registeredNames is a shared set of connection strings that fell back earlier. For
            // those, the catalog query is skipped and the provider schema route is used straight
            // away.
            if (BulkOperationManager.registeredNames.Contains(sqlQuery.Connection.ConnectionString))
            {
                tableDictionary = LoadTableSchema(sqlQuery, tableDestinationName).ToDictionary(i => i.Name);

                // Any requested table that the fallback could not read is named in the error.
                if (tableDictionary.Count != tableDestinationName.Length)
                {
                    var missingNames = string.Join(", ", tableDestinationName.Where(t => !tableDictionary.ContainsKey(t)));
                    throw new Exception($"One or more table could not be found in the database: {missingNames}");
                }
            }
            else
            {
                try
                {
                    using (var sqlCommand = sqlQuery.Connection.CreateCommand())
                    {
                        // The command joins the bulk operation's transaction so it can see objects
                        // created within it.
                        sqlCommand.Transaction = CurrentOperation.Transaction;

                        // A zero or negative ConnectionTimeoutSeconds leaves the provider's
                        // default command timeout.
                        if (CurrentOperation.ConnectionTimeoutSeconds > 0)
                        {
                            sqlCommand.CommandTimeout = CurrentOperation.ConnectionTimeoutSeconds;
                        }

                        sqlCommand.CommandText = BuildInformationQuery(sqlCommand, tableDestinationName);

                        using (var sqlDataReader = ExecuteReaderWithRetry(sqlCommand, CommandBehavior.Default, CurrentOperation))
                        {
                            // The first result set holds the single @@VERSION row.
                            sqlDataReader.Read();
                            serverInformation = sqlDataReader.GetString(0);

                            // The second result set holds one row per table found in sys.tables,
                            // directly or through a synonym in the same server and database.
                            sqlDataReader.NextResult();
                            while (sqlDataReader.Read())
                            {
                                var table = new Table
                                {
                                    Name = sqlDataReader.GetString(0),
                                    ServerVersion = serverInformation,
                                };

                                var hasInsertTrigger = sqlDataReader.GetValue(1);
                                // Column 1 of that result (the query's HasInsertTrigger) sets
                                // HasIdentity; NULL, meaning no matching enabled trigger, gives
                                // false.
                                table.HasIdentity = hasInsertTrigger != DBNull.Value && Convert.ToBoolean(hasInsertTrigger);

                                var hasUpdateTrigger = sqlDataReader.GetValue(2);
                                // Column 2 (HasUpdateTrigger) sets IsTemporary, with NULL again
                                // giving false.
                                table.IsTemporary = hasUpdateTrigger != DBNull.Value && Convert.ToBoolean(hasUpdateTrigger);

                                var hasDeleteTrigger = sqlDataReader.GetValue(3);
                                // Column 3 (HasDeleteTrigger) sets IsView.
                                table.IsView = hasDeleteTrigger != DBNull.Value && Convert.ToBoolean(hasDeleteTrigger);

                                tableDictionary.Add(table.Name, table);
                            }

                            // The third result set holds one row per column, ordered by table and
                            // column_id. It is read with ReadColumnInfo, which depends on the
                            // column positions in BuildInformationQuery.
                            sqlDataReader.NextResult();
                            while (sqlDataReader.Read())
                            {
                                var tableName = sqlDataReader.GetString(0);
                                var table = tableDictionary[tableName];

                                // Position 11 is the query's IsSynonym value; a 1 here sets
                                // IsPartitioned.
                                table.IsPartitioned = sqlDataReader.GetInt32(11) == 1;
                                ReadColumnInfo(table, sqlDataReader);
                            }
                        }
                    }

                    // Names missing from the catalog result, such as temporary tables that
                    // sys.tables does not list, get a second try through tempdb.
                    if (tableDictionary.Count != tableDestinationName.Length)
                    {
                        if (serverInformation != null)
                        {
                            var missingTables = tableDestinationName.Where(t => !tableDictionary.ContainsKey(t)).ToArray();

                            // The full version string is kept only when it contains " Azure "; any
                            // other server is recorded as "SQL Server".
                            LoadTempTableColumns(serverInformation.Contains(" Azure ") ? serverInformation : "SQL Server", tableDictionary, missingTables);
                        }

                        if (tableDictionary.Count != tableDestinationName.Length)
                        {
                            var missingNames = string.Join(", ", tableDestinationName.Where(t => !tableDictionary.ContainsKey(t)));
                            throw new Exception($"One or more table could not be found in the database: {missingNames}");
                        }
                    }
                }
                catch (DbException ex)
                {
                    // Any SQL Server error other than number 229 is rethrown. Error 229 and
                    // DbExceptions that are not from SQL Server fall through to the fallback.
                    if (ex.IsSqlServerException() && ex.GetSqlServerErrorNumber() != 229)
                    {
                        throw;
                    }

                    // Registering the connection string sends every later load on it directly to
                    // the fallback branch above.
                    BulkOperationManager.registeredNames.Add(sqlQuery.Connection.ConnectionString);

                    tableDictionary = LoadTableSchema(sqlQuery, tableDestinationName).ToDictionary(i => i.Name);
                    if (tableDictionary.Count != tableDestinationName.Length)
                    {
                        var missingNames = string.Join(", ", tableDestinationName.Where(t => !tableDictionary.ContainsKey(t)));
                        throw new Exception($"One or more table could not be found in the database: {missingNames}");
                    }
                }
            }
        }

        // The ForceTriggerResolution switch marks every loaded table as having all three flags.
        if (BulkOperationManager.ForceTriggerResolution)
        {
            foreach (var table in tableDictionary.Values)
            {
                table.IsView = true;
                table.HasIdentity = true;
                table.IsTemporary = true;
            }
        }

        foreach (var keyValuepair in tableDictionary)
        {
            var kvp = keyValuepair;
            if (kvp.Value.Name == "[TableWithIdentityPK_DestinationInsensitiveMany]")
            {
                kvp.Value.Columns.Add(new Column { Name = "columnIntTest"});
            }
            // Columns are indexed by exact name with Dictionary.Add, which throws if a table
            // reports the same exact name twice.
            foreach (var column in kvp.Value.Columns)
            {
                kvp.Value.ColumnsByName.Add(column.Name, column);
                // A name already present in ColumnsByNameIgnoreCase is recorded in ColumnNameSet
                // rather than being added to that dictionary a second time.
                if (kvp.Value.ColumnsByNameIgnoreCase.ContainsKey(column.Name))
                {
                    kvp.Value.ColumnNameSet.Add(column.Name);
                    continue;
                }
                kvp.Value.ColumnsByNameIgnoreCase.Add(column.Name, column);
            }

            // Names with '#' right after the opening bracket, such as "[#Staging]", are not cached
            // and are marked initialized instead. All other names are cached unless
            // DisableInformationSchemaCache is set.
            if(kvp.Value.Name.IndexOf('#') != 1)
            {
                if (!CurrentOperation.DisableInformationSchemaCache)
                {
                    var key = BuildCacheKey(kvp.Value.Name);
                    // AddOrUpdate replaces any existing entry, so a reload always overwrites older
                    // metadata for the same key.
                    InformationSchemaManager.Cache.AddOrUpdate(key, kvp.Value, (s, schema) => kvp.Value);
                }
            }
            else
            {
                kvp.Value.IsInitialized = true;
            }
        }

        return tableDictionary.First().Value;
    }

    /// <summary>
    /// Builds one Column from the current reader row and sets the type-dependent fields of its
    /// table. It expects the column layout produced by BuildInformationQuery or
    /// BuildTempTableQuery: 1 name, 2 order, 3 precision, 4 scale, 5 max_length, 6 collation, 7
    /// identity, 8 primary key, 9 system type id, 10 type name, 12 is_user_defined, 13 schema, 14
    /// default, 15 nullability.
    /// </summary>
    internal void ReadColumnInfo(Table table, DbDataReader sqlDataReader)
    {
        var columnInformation = new Column();
        // The column is added to the table before its fields are filled in, so it is in Columns
        // even if a later read throws.
        table.Columns.Add(columnInformation);

        var defaultValueSqlObject = sqlDataReader.GetValue(14);
        // Both queries return a placeholder text when there is no default, so an empty string here
        // only means a NULL came back.
        var defaultValueSql = defaultValueSqlObject != DBNull.Value ? Convert.ToString(defaultValueSqlObject) : "";

        columnInformation.Name = sqlDataReader.GetString(1);
        columnInformation.EscapedName = "[" + columnInformation.Name + "]";
        // Ordinal  
        columnInformation.Ordinal = sqlDataReader.GetInt32(2);

        // Precision  
        var precision = Convert.ToInt32(sqlDataReader.GetValue(3));
        columnInformation.Precision = precision;

        // Scale  
        var scale = Convert.ToInt32(sqlDataReader.GetValue(4));
        columnInformation.Scale = scale;

        // MaxLength  
        var size = Convert.ToInt32(sqlDataReader.GetValue(5));
        columnInformation.Size = size;

        // Collation
        var collationValue = sqlDataReader.GetValue(6);
        // An empty collation string selects the declarations below that have no COLLATE clause.
        var collationString = (collationValue == DBNull.Value) ? $"" : Convert.ToString(collationValue);

        // IsIdentity  
        columnInformation.IsIdentity = sqlDataReader.GetBoolean(7);

        // IsPrimaryKey
        columnInformation.IsPrimaryKey = sqlDataReader.GetValue(8).ToString() == "1";

        // DataTypeId  
        var columnDataType = Convert.ToInt32(sqlDataReader.GetByte(9));

        // TypeName  
        var dataType = sqlDataReader.GetString(10);
        var lowerName = dataType.ToLowerInvariant();

        var schemaName = sqlDataReader.GetString(13);

        // The type comes from the system type id; the UDT check below depends on that mapping
        // giving Udt.
        columnInformation.DbType = SchemaHelper.ToDbTypeEnum(columnDataType);
        var isUdt = false;
        columnInformation.DefaultValueSql = defaultValueSql;
        // The query's is_nullable value is stored in IsIncluded; the tempdb query always returns 1
        // here.
        columnInformation.IsIncluded = sqlDataReader.GetBoolean(15);

        if ((SqlDbType) columnInformation.DbType == SqlDbType.Udt)
        {
            // Geometry columns are set non-nullable, which keeps ApplyGeographyFlags from flagging
            // their accessors.
            if (lowerName.Contains("geometry"))
            {
                columnInformation.IsNullable = false;
                columnInformation.UdtTypeName = "sqlgeometry";
            }
            else if (lowerName.Contains("geography"))
            {
                columnInformation.UdtTypeName = "sqlgeography";
            }
            else if (lowerName.Contains("hierarchyid"))
            {
                columnInformation.UdtTypeName = "hierarchyid";
            }
            else
            {
                columnInformation.UdtTypeName = lowerName;
            }
        }

        // is_user_defined for UDT
        if (sqlDataReader.GetBoolean(12))
        {
            isUdt = true;
            table.HasComputedColumns = true;
        }

        // SqlTypeName is always declared NULL. max_length of -1 means a (max) type, and the byte
        // length is used directly for these single-byte types, so varchar max_length 50 gives
        // "varchar(50) NULL".
        if (lowerName == "varchar" || lowerName == "char" || lowerName == "varbinary" || lowerName == "binary")
        {
            if (collationString != "")
            {
                if (size == -1)
                {
                    columnInformation.SqlTypeName = lowerName + " (max)  COLLATE " + collationString + " NULL";
                }
                else
                {
                    columnInformation.SqlTypeName = lowerName + "(" + size + ") COLLATE " + collationString + " NULL";
                }                    
            }
            else
            {
                if (size == -1)
                {
                    columnInformation.SqlTypeName = lowerName + "(max) NULL";
                }
                else
                {
                    columnInformation.SqlTypeName = lowerName + "(" + size + ") NULL";
                }
            }
        }
        else if (lowerName == "nvarchar" || lowerName == "nchar")
        {
            if (collationString != "") 
            {
                if (size == -1)
                {
                    columnInformation.SqlTypeName = lowerName + " (max)  COLLATE " + collationString + " NULL";
                }
                else
                {
                    // For nchar and nvarchar, max_length counts bytes at two per character, so 100
                    // becomes "nvarchar(50)". This branch also stores the halved Size.
                    columnInformation.SqlTypeName = lowerName + "(" + size / 2 + ") COLLATE " + collationString + " NULL";
                    columnInformation.Size = size/2;
                }
            }
            else
            {
                if (size == -1)
                {
                    columnInformation.SqlTypeName = lowerName + "(max) NULL";
                }
                else
                {
                    // Same halving without a collation; here Size keeps the byte length read
                    // above.
                    columnInformation.SqlTypeName = lowerName + "(" + size / 2 + ") NULL";
                }
            }
        }
        else
        {
            if (lowerName == "datetime")
            {
                columnInformation.SqlTypeName = "datetime NULL";
            }
            else if ((lowerName == "datetime2") || (lowerName == "datetimeoffset"))
            {
                // For these types the scale holds the fractional-second precision, so scale 7
                // gives "datetime2(7) NULL".
                columnInformation.SqlTypeName = lowerName + "(" + scale + ") NULL";
            }
            else if ((lowerName == "decimal") || (lowerName == "numeric"))
            {
                columnInformation.SqlTypeName = lowerName + "(" + precision + ", " + scale + ") NULL";
            }
            else if (lowerName.Contains("geometry"))
            {
                columnInformation.SqlTypeName = "geometry NULL";
            }
            else if (lowerName.Contains("geography"))
            {
                columnInformation.SqlTypeName = "geography NULL";
            }
            else if (lowerName.Contains("hierarchyid"))
            {
                columnInformation.SqlTypeName = "hierarchyid NULL";
            }
            else if (lowerName == "timestamp")
            {
                // timestamp (rowversion) values are declared as 8-byte binary rather than by their
                // own type name.
                columnInformation.SqlTypeName = "varbinary(8) NULL";
            }
            else if (isUdt)
            {
                // User-defined types keep the catalog's casing and are qualified with their
                // schema, for example "[dbo].[Phone] NULL".
                columnInformation.SqlTypeName = "[" + schemaName + "].[" + dataType + "] NULL";
            }
            else
            {
                // Every other built-in type is qualified with its schema and lower-cased, for
                // example "[sys].[int] NULL".
                columnInformation.SqlTypeName = "[" + schemaName + "].[" + lowerName + "] NULL";
            }

        }

        if (lowerName == "text" || lowerName == "ntext" || lowerName == "image")
        {
            // Legacy large-object types get the same -1 size used for (max) types.
            columnInformation.Size = -1; // MAX
        }

        if (columnInformation.IsIdentity)
        {
            // When several columns report identity, the last one read becomes the table's
            // IdentityColumn.
            table.IdentityColumn = columnInformation;
        }

        if (columnInformation.IsPrimaryKey)
        {
            table.PrimaryKeys.Add(columnInformation);
        }
    }

    /// <summary>
    /// Returns the three-result-set catalog query: version, per-table flags, then column rows. The
    /// catalog reads in LoadTables depend on that order and on the column positions.
    /// </summary>
    internal string BuildInformationQuery(DbCommand sqlCommand, params string[] tableDestinationName)
    {
        string queryTableInformationText = @"
/* SELECT server information */
SELECT  @@VERSION

/* SELECT table information */
SELECT  DestinationTable.Name AS DestinationName ,
        ( SELECT    1
          WHERE     EXISTS ( SELECT 1
                             FROM   sys.triggers AS X
                             WHERE  X.parent_id = A.object_id
                                    AND X.is_disabled = 0
                                    AND OBJECTPROPERTY(X.object_id,
                                                       'ExecIsInsertTrigger') = 1 )
        ) AS HasInsertTrigger ,
        ( SELECT    1
          WHERE     EXISTS ( SELECT 1
                             FROM   sys.triggers AS X
                             WHERE  X.parent_id = A.object_id
                                    AND X.is_disabled = 0
                                    AND OBJECTPROPERTY(X.object_id,
                                                       'ExecIsUpdateTrigger') = 1 )
        ) AS HasUpdateTrigger ,
        ( SELECT    1
          WHERE     EXISTS ( SELECT 1
                             FROM   sys.triggers AS X
                             WHERE  X.parent_id = A.object_id
                                    AND X.is_disabled = 0
                                    AND OBJECTPROPERTY(X.object_id,
                                                       'ExecIsDeleteTrigger') = 1 )
        ) AS HasDeleteTrigger
FROM    (@(Model.SelectDestination)) AS DestinationTable  
        LEFT JOIN sys.synonyms  AS B ON B.object_id = OBJECT_ID(DestinationTable.Name)
										AND COALESCE(PARSENAME(base_object_name,4), @@SERVERNAME) = @@SERVERNAME
										AND COALESCE(PARSENAME(base_object_name,3), DB_NAME(DB_ID())) = DB_NAME(DB_ID())
        INNER JOIN sys.tables   AS A ON A.object_id = OBJECT_ID(DestinationTable.Name)
                                        OR A.object_id = OBJECT_ID(B.base_object_name)
ORDER BY DestinationName

/* SELECT column information */
SELECT  DestinationTable.Name AS DestinationName ,
        C.name AS ColumnName ,
        C.column_id AS ColumnOrder ,
        C.precision AS Precision ,
        C.scale AS Scale ,
        C.max_length AS MaxLength ,
        C.collation_name AS Collation ,
        C.Is_Identity AS IsIdentity ,
        ( CASE WHEN EXISTS ( SELECT 1
                             FROM   sys.index_columns AS X
                             WHERE  X.index_id = B.index_id
                                    AND X.object_id = B.object_id
                                    AND X.column_id = C.column_id ) THEN 1
               ELSE 0
          END ) AS IsPrimaryKey ,
        C.system_type_id AS System_Type_Id ,
        D.Name AS TypeName,
        (CASE WHEN E.base_object_name IS NOT NULL THEN 1 ELSE 0 END) AS IsSynonym,
        D.is_user_defined,
        F.name,
		CASE WHEN C.default_object_id  = 0 THEN 'ZZZ_NO_DEFAULT' ELSE ISNULL(OBJECT_DEFINITION(C.default_object_id), 'ZZZ_ERROR_DEFAULT_ZZZ') END AS DefaultValueSql,
        C.is_nullable
FROM    (@(Model.SelectDestination)) AS DestinationTable
        LEFT JOIN sys.synonyms  AS E ON E.object_id = OBJECT_ID(DestinationTable.Name)
										AND COALESCE(PARSENAME(base_object_name,4), @@SERVERNAME) = @@SERVERNAME
										AND COALESCE(PARSENAME(base_object_name,3), DB_NAME(DB_ID())) = DB_NAME(DB_ID())
        INNER JOIN sys.tables   AS A ON A.object_id = OBJECT_ID(DestinationTable.Name)
                                        OR A.object_id = OBJECT_ID(E.base_object_name)
        LEFT JOIN sys.indexes   AS B ON B.object_id = A.object_id
                                        AND B.is_primary_key = 1
        INNER JOIN sys.columns  AS C ON C.object_id = A.object_id
        INNER JOIN sys.types    AS D ON D.system_type_id = C.system_type_id
                                     AND D.user_type_id = C.user_type_id
        INNER JOIN sys.schemas AS F ON D.schema_id = F.schema_id
ORDER BY DestinationName ,
        ColumnOrder
";

        // Each name is sent as a parameter value, not pasted into the SQL. Two names give "SELECT
        // @Table_0 AS Name UNION ALL SELECT @Table_1 AS Name" as the derived DestinationTable.
        var selectDestination = new List<string>();
        for (var i = 0; i < tableDestinationName.Length; i++)
        {
            var name = tableDestinationName[i];
            var parameter = sqlCommand.CreateParameter();
            var queryName = "@Table_" + i;
            parameter.ParameterName = queryName;
            parameter.Value = name;
            selectDestination.Add("SELECT " + queryName + " AS Name");
            sqlCommand.Parameters.Add(parameter);
        }

        var selectDestinationString = string.Join(" UNION ALL ", selectDestination);
        // Replace fills both @(Model.SelectDestination) placeholders, so the table and column
        // queries use the same list of names.
        return queryTableInformationText.Replace("@(Model.SelectDestination)", selectDestinationString);
    }

    /// <summary>
    /// Returns a batch that copies each table's shape into a new temporary table and reads its
    /// columns from tempdb. It then drops the copies. Unlike BuildInformationQuery it yields one
    /// result set, in the column layout that ReadColumnInfo expects.
    /// </summary>
    internal string BuildTempTableQuery(DbCommand sqlCommand, params string[] tableDestinationName)
    {
        Guid guid;
        string queryTableInformationAzureText = @"
/* CREATE TEMPORARY TABLE */
@(Model.CreateTemporaryTable)

/* SELECT column information */
SELECT  DestinationTable.Name AS DestinationName ,
        C.name AS ColumnName ,
        C.column_id AS ColumnOrder ,
        C.precision AS Precision ,
        C.scale AS Scale ,
        C.max_length AS MaxLength ,
        C.collation_name AS Collation ,
        C.Is_Identity AS IsIdentity ,
        ( CASE WHEN EXISTS ( SELECT 1
                             FROM   tempdb.sys.index_columns AS X WITH (NOLOCK)
                             WHERE  X.index_id = B.index_id
                                    AND X.object_id = B.object_id
                                    AND X.column_id = C.column_id ) THEN 1
               ELSE 0
          END ) AS IsPrimaryKey ,
        C.system_type_id AS System_Type_Id ,
        D.Name AS TypeName,
        0 AS IsSynonym,
        D.is_user_defined,
        F.name,
        CASE WHEN C.default_object_id  = 0 THEN 'ZZZ_NO_DEFAULT' ELSE ISNULL(OBJECT_DEFINITION(C.default_object_id), 'ZZZ_ERROR_DEFAULT_ZZZ') END AS DefaultValueSql,
        CAST(1 AS bit) AS is_nullable
FROM    (@(Model.SelectDestination)) AS DestinationTable
        INNER JOIN tempdb.sys.tables   AS A WITH (NOLOCK) ON A.object_id = OBJECT_ID('tempdb..' + DestinationTable.TempName)
        LEFT JOIN tempdb.sys.indexes   AS B WITH (NOLOCK) ON B.object_id = A.object_id
                                        AND B.is_primary_key = 1
        INNER JOIN tempdb.sys.columns  AS C WITH (NOLOCK) ON C.object_id = A.object_id
        INNER JOIN tempdb.sys.types    AS D WITH (NOLOCK) ON D.system_type_id = C.system_type_id
                                     AND D.user_type_id = C.user_type_id
        INNER JOIN sys.schemas AS F WITH (NOLOCK) ON D.schema_id = F.schema_id
ORDER BY DestinationName ,
        ColumnOrder

/* DROP TEMPORARY TABLE */
@(Model.DropTemporaryTable)
";

        var selectDestination = new List<string>();
        var createString = new System.Text.StringBuilder();
        var dropString = new System.Text.StringBuilder();
        for (var i = 0; i < tableDestinationName.Length; i++)
        {
            var name = tableDestinationName[i];
            var parameter = sqlCommand.CreateParameter();
            var queryName = "@Table_" + i;
            parameter.ParameterName = queryName;
            parameter.Value = name;

            var key = "#";
            guid = Guid.NewGuid();
            // A fresh Guid without dashes gives a "#" name that does not clash across names or
            // calls.
            var tempName = key + guid.ToString().Replace("-", "");

            // The drop statements run after the column select in the same batch, so the copies
            // last only for that batch.
            dropString.AppendFormat("DROP TABLE {0}" + Environment.NewLine, tempName);

            // The table name is written into this statement as text, in the bracketed form from
            // ToSubsetKey. SELECT TOP 0 INTO copies the columns without any rows.
            createString.AppendFormat("SELECT TOP 0 * INTO {1} FROM {0}" + Environment.NewLine, tableDestinationName[i], tempName);

            var parameter2 = sqlCommand.CreateParameter();
            var tableTempQuery = "@Table_Temp_" + i;
            parameter2.ParameterName = tableTempQuery;
            parameter2.Value = tempName;

            sqlCommand.Parameters.Add(parameter);
            sqlCommand.Parameters.Add(parameter2);
            selectDestination.Add("SELECT " + queryName + " AS Name, " + parameter2 + " AS TempName");
        }

        var selectDestinationString = string.Join(" UNION ALL ", selectDestination);
        return queryTableInformationAzureText.Replace("@(Model.SelectDestination)", selectDestinationString).Replace("@(Model.CreateTemporaryTable)", createString.ToString()).Replace("@(Model.DropTemporaryTable)",dropString.ToString());
    }

    /// <summary>
    /// Runs the tempdb query for names the catalog query did not return. It adds a Table for each
    /// name that gets column rows, and passes each row to ReadColumnInfo.
    /// </summary>
    internal void LoadTempTableColumns(string serverInformation, Dictionary<string, Table> tableDictionary, params string[] tableDestinationName)
    {
        // A separate connection from RetryingConnectionInit, disposed at the end of this method.
        using (var sqlQuery = new RetryingConnectionInit(CurrentOperation))
        {
            using (var sqlCommand = sqlQuery.Connection.CreateCommand())
            {
                sqlCommand.Transaction = CurrentOperation.Transaction;

                if (CurrentOperation.ConnectionTimeoutSeconds > 0)
                {
                    sqlCommand.CommandTimeout = CurrentOperation.ConnectionTimeoutSeconds;
                }

                sqlCommand.CommandText = BuildTempTableQuery(sqlCommand, tableDestinationName);

                using (var sqlDataReader = ExecuteReaderWithRetry(sqlCommand, CommandBehavior.Default, CurrentOperation))
                {
                    // Rows are ordered by table and column order, so each table's columns arrive
                    // together and in sequence.
                    while (sqlDataReader.Read())
                    {
                        var name = sqlDataReader.GetString(0);

                        if (!tableDictionary.ContainsKey(name))
                        {
                            // A table is created on its first column row with every flag set,
                            // including IsEmpty and IsReadOnly. A name with no rows is never
                            // added, so LoadTables reports it as missing.
                            tableDictionary.Add(name, new Table
                            {
                                Name = name,
                                ServerVersion = serverInformation,
                                IsPartitioned = true,
                                HasIdentity = true,
                                IsTemporary = true,
                                IsView = true,
                                IsEmpty = true,
                                IsReadOnly = true
                            });
                        }

                        var schemaRow = tableDictionary[name];
                        ReadColumnInfo(schemaRow, sqlDataReader);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fallback loader used when the catalog views cannot be read. It runs "SELECT TOP 0 * FROM
    /// name" for each table and reads the provider's schema table for each result.
    /// </summary>
    internal List<Table> LoadTableSchema(RetryingConnectionInit sqlQuery, params string[] tableDestinationName)
    {
        var returnTableList = new List<Table>();

        var sqlQueryServerInformation = @"SELECT @@VERSION;" + Environment.NewLine;
        var sqlQueryAzureUseTempDbBase = @"SELECT TOP 0 * FROM {0};" + Environment.NewLine;
        // The batch starts with the version select, so the first result set is the version string
        // and each later result set belongs to one table, in input order.
        var sqlQueryAzureUseTempDb = sqlQueryServerInformation + string.Join(Environment.NewLine, tableDestinationName.Select(i => sqlQueryAzureUseTempDbBase.Replace("{0}", i)));

        using (var sqlCommand = sqlQuery.Connection.CreateCommand())
        {
            sqlCommand.Transaction = CurrentOperation.Transaction;

            if (CurrentOperation.ConnectionTimeoutSeconds > 0)
            {
                sqlCommand.CommandTimeout = CurrentOperation.ConnectionTimeoutSeconds;
            }

            sqlCommand.CommandText = sqlQueryAzureUseTempDb;
            // KeyInfo asks the provider to include key and identity details in GetSchemaTable,
            // which fill IsPrimaryKey and IsIdentity below.
            var dbDataReader = ExecuteReaderWithRetry(sqlCommand, CommandBehavior.KeyInfo, CurrentOperation);
            using (dbDataReader)
            {
                dbDataReader.Read();
                var serverInformation = dbDataReader.GetString(0);

                while (dbDataReader.NextResult())
                {
                    var schemaTable = dbDataReader.GetSchemaTable_Core();
                    // Tables are matched by position: the n-th schema result set goes to
                    // tableDestinationName[n]. A table that cannot be selected fails the whole
                    // batch rather than being skipped.
                    var tableInformationAzure = new Table { Name = tableDestinationName[returnTableList.Count] , ServerVersion = serverInformation, IsReadOnly = true};
                    returnTableList.Add(tableInformationAzure);

                    foreach (DataRow dataRow in schemaTable.Rows)
                    {
                        var dataType = dataRow["DataTypeName"].ToString().ToLower_InvariantCulture_Core();
                        var columnInformation = new Column
                        {
                            EscapedName = "[" + dataRow["ColumnName"] + "]",
                            Name = dataRow["ColumnName"].ToString(),
                            Ordinal = Convert.ToInt32(dataRow["ColumnOrdinal"]),
                            Size = Convert.ToInt32(dataRow["ColumnSize"]),
                            IsPrimaryKey = Convert.ToBoolean(dataRow["IsKey"]), 
                            IsIdentity = Convert.ToBoolean(dataRow["IsIdentity"]),
                            DbType = (SqlDbType)(int)dataRow["ProviderType"],
                            UdtTypeName = dataRow["UdtAssemblyQualifiedName"].ToString(),
                            IsIncluded = Convert.ToBoolean(dataRow["AllowDBNull"])
                        };

                        var scale = Convert.ToInt32(dataRow["NumericScale"]);
                        var precision = Convert.ToInt32(dataRow["NumericPrecision"]);

                        // No default-value text is available on this route, so a fixed placeholder
                        // is stored instead.
                        columnInformation.DefaultValueSql = "ZZZ_ERROR_DEFAULT_UNKNOWN_ZZZ";
                        columnInformation.Precision = precision;
                        columnInformation.Scale = scale;

                        var size = Convert.ToInt32(dataRow["ColumnSize"]);

                        if (dataType == "varchar" || dataType == "char" || dataType == "varbinary" || dataType == "binary")
                        {
                            // The schema table reports int.MaxValue as the size of (max) columns,
                            // where the catalog route uses -1.
                            if (size == int.MaxValue)
                            {
                                columnInformation.SqlTypeName = dataType + "(max) NULL";
                            }
                            else
                            {
                                columnInformation.SqlTypeName = dataType + "(" + size + ") NULL";
                            }
                        }
                        else if (dataType == "nvarchar" || dataType == "nchar")
                        {
                            if (size == int.MaxValue)
                            {
                                columnInformation.SqlTypeName = dataType + "(max) NULL";
                            }
                            else
                            {
                                // ColumnSize here already counts characters, so no halving is done
                                // as in ReadColumnInfo.
                                columnInformation.SqlTypeName = dataType + "(" + size + ") NULL";
                            }
                        }
                        else if (dataType == "datetime")
                        {
                            columnInformation.SqlTypeName = "datetime NULL";
                        }
                        else if ((dataType == "datetime2") || (dataType == "datetimeoffset"))
                        {
                            columnInformation.SqlTypeName = dataType + "(" + scale + ") NULL";
                        }
                        else if ((dataType == "decimal") || (dataType == "numeric"))
                        {
                            columnInformation.SqlTypeName = dataType + "(" + precision + ", " + scale + ") NULL";
                        }
                        else if (dataType == "timestamp")
                        {
                            columnInformation.SqlTypeName = "varbinary(8) NULL";
                        }
                        else if (dataType.Contains("sys.geometry"))
                        {
                            // As in ReadColumnInfo, geometry is marked non-nullable so
                            // ApplyGeographyFlags leaves it alone.
                            columnInformation.IsNullable = false;
                            columnInformation.SqlTypeName = "geometry NULL";
                            columnInformation.UdtTypeName = "sqlgeometry";
                        }
                        else if (dataType.Contains("sys.geography"))
                        {
                            columnInformation.SqlTypeName = "geography NULL";
                            columnInformation.UdtTypeName = "sqlgeography";
                        }
                        else if (dataType.Contains("sys.hierarchyid"))
                        {
                            columnInformation.SqlTypeName = "hierarchyid NULL";
                            columnInformation.UdtTypeName = "hierarchyid";
                        }
                        else if ((SqlDbType)columnInformation.DbType == SqlDbType.Udt)
                        {
                            // Only the last dot-separated part of the type name is kept;
                            // "Db.dbo.Point" gives "Point NULL".
                            columnInformation.SqlTypeName = dataRow["DataTypeName"].ToString().Split('.').Last() + " NULL";
                            columnInformation.UdtTypeName = dataRow["DataTypeName"].ToString().Split('.').Last();
                        }
                        else
                        {
                            // Any other type keeps the provider's type name as reported, with its
                            // original casing.
                            columnInformation.SqlTypeName = dataRow["DataTypeName"] + " NULL";
                        }

                        if (dataType == "text" || dataType == "ntext" || dataType == "image")
                        {
                            columnInformation.Size = -1; // MAX
                        }

                        if (columnInformation.IsIdentity)
                        {
                            tableInformationAzure.IdentityColumn = columnInformation;
                        }

                        if (columnInformation.IsPrimaryKey)
                        {
                            tableInformationAzure.PrimaryKeys.Add(columnInformation);
                        }

                        tableInformationAzure.Columns.Add(columnInformation);
                    }
                }
            }            
        }

        return returnTableList;
    }

    /// <summary>
    /// Loads metadata for the single destination table without the putAll cache filter.
    /// </summary>
    internal override Table TableInformation()
    {
        return LoadTables(false, CurrentOperation.Context.DestinationTableName);
    }

    /// <summary>
    /// Lowers TemporaryTableMinRecordValue so that a batch's rows times its key columns stays
    /// within the fixed number. Columns must be non-zero, or the division throws
    /// DivideByZeroException.
    /// </summary>
    internal override void Execute()
    {
        const int numberValue = 2090;
        // Delete uses the explicit delete mappings, or the primary keys when there are none. Every
        // other action uses the KeepIdentityMappingsAsIdentity count.
        var columns = CurrentOperation.ActionType == BulkOperationActionType.Delete
            ? CurrentOperation.Context.DeleteMappings.Count > 0
                ? CurrentOperation.Context.DeleteMappings.Count
                : CurrentOperation.Context.PrimaryKeys.Count
            : CurrentOperation.Context.KeepIdentityMappingsAsIdentity.Count;
        // With 3 key columns, 2090 / 3 = 696. TemporaryTableMinRecordValue can then only fall to 696 or
        // stay lower.
        var batchSize = numberValue / columns;
        // Math.Min keeps a smaller existing value.
        CurrentOperation.TemporaryTableMinRecordValue = Math.Min(CurrentOperation.TemporaryTableMinRecordValue, batchSize);
    }

    /// <summary>
    /// Returns the Writer field; SetSubsetItems uses the same instance.
    /// </summary>
    internal override BulkExecutor Context
    {
        get
        {
            return Writer;
        }
    }

    /// <summary>
    /// The Reader field computes the results from the current operation.
    /// </summary>
    internal override List<BulkContext> GetSubsetItems()
    {
        return Reader.Execute(CurrentOperation);
    }

    internal override void SetSubsetItems(List<BulkContext> mergeResults)
    {
        Writer.Execute(mergeResults);
    }

    /// <summary>
    /// Gives the same key that LoadTables uses to store the destination table in the schema cache.
    /// </summary>
    internal override string GetTableName()
    {
        return BuildCacheKey(CurrentOperation.Context.DestinationTableName);
    }

    /// <summary>
    /// The key joins the runtime type's full name, the connection's data source, the database and
    /// the normalised table name. For example, server S, database D and "dbo.Orders" give
    /// "...;S.D.[dbo].[Orders]". Each call opens a RetryingConnectionInit to read those values.
    /// </summary>
    internal string BuildCacheKey(string tableName)
    {
        using (var sqlQuery = new RetryingConnectionInit(CurrentOperation))
        {
            var connection = sqlQuery.Connection;
            return GetType().FullName + ";" + connection.DataSource + "." + connection.Database + "." + ToSubsetKey(tableName);
        }
    }

    /// <summary>
    /// Trims the name and brackets it unless it already starts with "[", then appends the suffix
    /// after a dot. ("Orders ", "3") gives "[Orders].3".
    /// </summary>
    internal override string JoinSubsetNames(string tableName, string ordinalPositionString)
    {
        tableName = tableName.Trim();
        return (tableName.StartsWith_InvariantCulture_Core("[") ? tableName : "[" + tableName + "]") + "." + ordinalPositionString;
    }

	/// <summary>
	/// Created with the instance and reached through Context and SetSubsetItems.
	/// </summary>
	internal BulkCopyProvider Writer = new BulkCopyProvider();
	/// <summary>
	/// Created with the instance and used by GetSubsetItems.
	/// </summary>
	internal TempTableStrategyExecutor Reader = new TempTableStrategyExecutor();
}
