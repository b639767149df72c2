/*
 * Builds, compiles and caches expression-tree delegates that create and drive provider bulk-load
 * objects. The provider types are looked up by name through reflection in assemblies returned by
 * ProviderAssemblies, so no compile-time reference to any provider is needed. Each public method
 * compiles its delegates into static fields on its first call and reuses them on every later call.
 * The SQL Server method only constructs and returns the bulk-copy object. The Oracle bulk-copy
 * method maps columns by ordinal and streams a reader in one call. The two loader methods instead
 * read the IDataReader row by row, push each value by column name, end each row, and dispose the
 * loader.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Data;
using System.Data.Common;
using Z.BulkOperations;

/// <summary>
/// Holds the cached delegates in static fields, so every caller in the process shares them after
/// the first compilation.
/// </summary>
internal class BulkCopyDelegates
{
    /// <summary>
    /// Built for the Microsoft.Data.SqlClient types. It stays bound to the assembly returned on its
    /// first build, because later calls skip the build when the field is non-null.
    /// </summary>
    private static Func<DbConnection, int, DbTransaction, object> _fnSqlBulkCopy;
    /// <summary>
    /// Same shape as _fnSqlBulkCopy, but built against the System.Data.SqlClient types. It is kept
    /// separately because the two namespaces expose distinct types that one compiled delegate
    /// cannot share.
    /// </summary>
    private static Func<DbConnection, int, DbTransaction, object> _fnSqlBulkCopyClassic;
    /// <summary>
    /// Performs the whole Oracle.DataAccess write: it constructs the bulk copy, sets the table
    /// name, adds the column mappings and calls WriteToServer.
    /// </summary>
    private static Action<DbConnection, string, ColumnMappingState[], IDataReader> _fnSqlBulkCopyToTable;
    /// <summary>
    /// Creates and opens a Devart.Data.Oracle.OracleLoader. It is built in the same branch as
    /// _fnOracleSetValue and _fnOracleNextRow, so checking this field alone tells whether all three
    /// exist.
    /// </summary>
    private static Func<DbConnection, string, ColumnMappingState[], IDataReader, object> _fnOracleCreate;
    private static Action<object, string, object> _fnOracleSetValue;
    private static Action<object> _fnOracleNextRow;
    /// <summary>
    /// Despite the name, this trio is bound to Devart.Data.PostgreSql.PgSqlLoader. All three fields
    /// are assigned together, and only _fnNpgsqlCreate is checked.
    /// </summary>
    private static Func<DbConnection, string, ColumnMappingState[], IDataReader, object> _fnNpgsqlCreate;
    private static Action<object, string, object> _fnNpgsqlSetValue;
    private static Action<object> _fnNpgsqlNextRow;

    /// <summary>
    /// Creates the SqlBulkCopy
    /// </summary>
    public static object CreateSqlBulkCopy(BulkOperation type, DbConnection conn, int bulkCopyOptions, DbTransaction transaction)
    {
        // Selects the Microsoft.Data.SqlClient or the System.Data.SqlClient type names. Each
        // namespace has its own cached delegate.
        if (type.Context.UseMicrosoftDataSqlClient(type))
        {
            if (_fnSqlBulkCopy == null)
            {
                var assemblySqlClient = ProviderAssemblies.GetSqlAssembly(type);
                var sqlBulkCopyType = assemblySqlClient.GetType("Microsoft.Data.SqlClient.SqlBulkCopy");
                var sqlConnectionType = assemblySqlClient.GetType("Microsoft.Data.SqlClient.SqlConnection");

                var sqlBulkCopyOptionsType = assemblySqlClient.GetType("Microsoft.Data.SqlClient.SqlBulkCopyOptions");
                var sqlTransactionType = assemblySqlClient.GetType("Microsoft.Data.SqlClient.SqlTransaction");

                // The lambda takes base-typed arguments. Expression.Convert casts them to the
                // provider types when the delegate is invoked, so a connection or transaction of
                // another provider's type throws InvalidCastException there. The int is converted
                // to the SqlBulkCopyOptions enum, so for example 0 yields the enum's zero value.
                var parameter = Expression.Parameter(typeof(int));
                var sqlParameter = Expression.Parameter(typeof(DbTransaction));
                var connParameter = Expression.Parameter(typeof(DbConnection));
                var sqlBulkCopyOptionsParameter = Expression.Convert(parameter, sqlBulkCopyOptionsType);
                var connArgument = Expression.Convert(connParameter, sqlConnectionType);
                var sqlTransactionArgument = Expression.Convert(sqlParameter, sqlTransactionType);

                // Picks the only three-parameter constructor, which takes the connection, the
                // options and the transaction. Single throws if no such overload or more than one
                // exists.
                _fnSqlBulkCopy = Expression.Lambda<Func<DbConnection, int, DbTransaction, object>>(Expression.New(sqlBulkCopyType.GetConstructors().Single(i => i.GetParameters().Length == 3), connArgument, sqlBulkCopyOptionsParameter, sqlTransactionArgument), new ParameterExpression[] { connParameter, parameter, sqlParameter }).Compile();
            }
            // Returns the object untyped; the caller configures it and writes through it.
            return _fnSqlBulkCopy.Invoke(conn, bulkCopyOptions, transaction);
        }

        // The classic path uses the same construction as the Microsoft branch, with
        // System.Data.SqlClient type names.
        if (_fnSqlBulkCopyClassic == null)
        {
            var assemblySqlClient = ProviderAssemblies.GetSqlAssembly(type);
            var sqlBulkCopyType = assemblySqlClient.GetType("System.Data.SqlClient.SqlBulkCopy");
            var sqlConnectionType = assemblySqlClient.GetType("System.Data.SqlClient.SqlConnection");

            var sqlBulkCopyOptionsType = assemblySqlClient.GetType("System.Data.SqlClient.SqlBulkCopyOptions");
            var sqlTransactionType = assemblySqlClient.GetType("System.Data.SqlClient.SqlTransaction");

            var intParameter = Expression.Parameter(typeof(int));
            var sqlParameter = Expression.Parameter(typeof(DbTransaction));
            var connParameter = Expression.Parameter(typeof(DbConnection));
            var sqlBulkCopyOptionsParameter = Expression.Convert(intParameter, sqlBulkCopyOptionsType);
            var sqlConnectionParameter = Expression.Convert(connParameter, sqlConnectionType);
            var sqlTransactionParameter = Expression.Convert(sqlParameter, sqlTransactionType);

            _fnSqlBulkCopyClassic = Expression.Lambda<Func<DbConnection, int, DbTransaction, object>>(Expression.New(sqlBulkCopyType.GetConstructors().Single(i => i.GetParameters().Length == 3), sqlConnectionParameter, sqlBulkCopyOptionsParameter, sqlTransactionParameter), new ParameterExpression[] { connParameter, intParameter, sqlParameter }).Compile();
        }
        return _fnSqlBulkCopyClassic.Invoke(conn, bulkCopyOptions, transaction);
    }

    /// <summary>
    /// Writes the rows to the destination table with the OracleBulkCopy
    /// </summary>
    public static void WriteOracleBulk(DbConnection connection, string destination, ColumnMappingState[] mappings, BulkReaderSource source)
    {
        // The compiled block is equivalent to: new OracleBulkCopy(conn); set DestinationTableName;
        // for each index i, ColumnMappings.Add(i, temporary name of mappings[i]);
        // WriteToServer(reader).
        if (_fnSqlBulkCopyToTable == null)
        {
            var assemblyOracle = ProviderAssemblies.GetOracleDataAccessAssembly();
            var oracleConnectionType = assemblyOracle.GetType("Oracle.DataAccess.Client.OracleConnection");
            var oracleBulkCopyType = assemblyOracle.GetType("Oracle.DataAccess.Client.OracleBulkCopy");

            var connParameter = Expression.Parameter(typeof(DbConnection));
            var connArgument = Expression.Convert(connParameter, oracleConnectionType);
            var destinationParameter = Expression.Parameter(typeof(string));
            var mappingParameter = Expression.Parameter(typeof(ColumnMappingState[]));
            var readerParameter = Expression.Parameter(typeof(IDataReader));

            var expressions = new List<Expression>();
            var variables = new List<ParameterExpression>();

            // Uses the constructor that takes only the connection, so the delegate passes no
            // transaction.
            var bulkCopyConstructorExp = Expression.New(oracleBulkCopyType.GetConstructor(new Type[] { oracleConnectionType }), new Expression[] { connArgument });
            var sqlBulkCopyParameter = Expression.Parameter(oracleBulkCopyType, "bulkCopy");
            var bulkCopyVarAssign = Expression.Assign(sqlBulkCopyParameter, bulkCopyConstructorExp);
            expressions.Add(bulkCopyVarAssign);
            variables.Add(sqlBulkCopyParameter);

            var destinationTableNameProperty = oracleBulkCopyType.GetProperty("DestinationTableName");
            var destinationTableNameExpression = Expression.Property(sqlBulkCopyParameter, destinationTableNameProperty);
            expressions.Add(Expression.Assign(destinationTableNameExpression, destinationParameter));  // bulkCopy.DestinationTableName = destination;

            var columnMappingProperty = oracleBulkCopyType.GetProperty("ColumnMappings");
            var columnMappingExpression = Expression.Property(sqlBulkCopyParameter, columnMappingProperty);
            // The Add(int, string) overload maps a source ordinal to a destination column name.
            // Because of this, reader column i must correspond to mappings[i].
            var addMethod = columnMappingProperty.PropertyType.GetMethod("Add", new Type[] { typeof(int), typeof(string) });

            // for (int i = 0; i < mappings.Length; ++i) {
            var arrayLengthParameter = Expression.Parameter(typeof(int));
            // Despite its name, this variable is the loop index i, which starts at 0.
            variables.Add(arrayLengthParameter);
            var indexAssignExpression = Expression.Assign(arrayLengthParameter, Expression.Constant(0));
            expressions.Add(indexAssignExpression);

            var lengthProperty = typeof(ColumnMappingState[]).GetProperty("Length");
            var arrayLengthExpression = Expression.LessThan(arrayLengthParameter, Expression.Property(mappingParameter, lengthProperty));
            var incrementExpression = Expression.PostIncrementAssign(arrayLengthParameter);
            var expressions2 = new List<Expression>();

            var columnMappingParameter = Expression.Parameter(typeof(ColumnMappingState));
            variables.Add(columnMappingParameter);

            // The Assign expression itself is also passed as the argument at the next Call, so it
            // evaluates a second time per iteration. It still yields mappings[i] each time.
            var columnMappingArgument = Expression.Assign(columnMappingParameter, Expression.ArrayIndex(mappingParameter, arrayLengthParameter));
            expressions2.Add(columnMappingArgument);

            //   bulkCopy.ColumnMappings.Add(i, BulkOperationReflection.Get_InternalColumnMapping_DestinationColumn_TemporaryName(mappings[i]));
            var typeBaseType = typeof(BulkOperationReflection);
            // Looked up by name with default binding, which finds only public methods.
            var propertyInfo = typeBaseType.GetMethod("Get_InternalColumnMapping_DestinationColumn_TemporaryName");

            var methodExpression = Expression.Call(null, propertyInfo, new Expression[] { columnMappingArgument });
            expressions2.Add(Expression.Call(columnMappingExpression, addMethod, arrayLengthParameter, methodExpression));
            expressions2.Add(incrementExpression);

            var breakLabel = Expression.Label();

            // Each pass checks i < mappings.Length, then either runs the body (which ends by
            // incrementing i) or breaks. With an empty array no mapping is added and control goes
            // straight to WriteToServer.
            expressions.Add(Expression.Loop(Expression.IfThenElse(arrayLengthExpression, Expression.Block(expressions2), Expression.Break(breakLabel)), breakLabel));

            var methodWriteToServer = oracleBulkCopyType.GetMethod("WriteToServer", new Type[] { typeof(IDataReader) });
            expressions.Add(Expression.Call(sqlBulkCopyParameter, methodWriteToServer, new Expression[] { readerParameter }));

            _fnSqlBulkCopyToTable = Expression.Lambda<Action<DbConnection, string, ColumnMappingState[], IDataReader>>(Expression.Block(variables, expressions), new ParameterExpression[] { connParameter, destinationParameter, mappingParameter, readerParameter }).Compile();
        }

        // Finds the mapping whose schema column type is LONG. If several match, the last index
        // wins, and only that one is moved.
        var longColumnIndex = -1;
        for (var i = 0; i < mappings.Length; ++i)
        {
            var columnMapping = mappings[i];
            // Mappings without a SchemaColumn are skipped here rather than throwing.
            if (columnMapping.SchemaColumn != null && columnMapping.SchemaColumn.DataType == "LONG")
            {
                longColumnIndex = i;
            }
        }

        // Moves that mapping to the end of the array. For example, [A, B(LONG), C] becomes [A, C,
        // B].
        if (longColumnIndex != -1)
        {
            var longColumnMapping = mappings[longColumnIndex];
            var list = mappings.ToList();
            list.RemoveAt(longColumnIndex);
            list.Add(longColumnMapping);
            mappings = list.ToArray();
        }

        // The reader is built from the reordered metadata, so its column ordinals match the
        // indexes that the compiled loop passes to ColumnMappings.Add.
        var reader = source.CreateDataReader(mappings.Select(x => x.Metadata));
        _fnSqlBulkCopyToTable.Invoke(connection, destination, mappings, reader);
    }

    /// <summary>
    /// Loads rows one at a time through a Devart OracleLoader. Values are set by column name rather
    /// than by ordinal.
    /// </summary>
    public static void LoadOracleData(DbConnection connection, string destination, ColumnMappingState[] mappings, IDataReader reader)
    {
        if (_fnOracleCreate == null)
        {
            var dbConn = Expression.Parameter(typeof(DbConnection));

            var assemblySqlClient = ProviderAssemblies.GetDevartOracleAssembly();
            var oracleConnectionType = assemblySqlClient.GetType("Devart.Data.Oracle.OracleConnection");
            var oracleLoaderType = assemblySqlClient.GetType("Devart.Data.Oracle.OracleLoader");
            var sqlConnArgument = Expression.Convert(dbConn, oracleConnectionType);

            var destinationParam = Expression.Parameter(typeof(string));
            var mappingsParameter = Expression.Parameter(typeof(ColumnMappingState[]));
            var readerParameter = Expression.Parameter(typeof(IDataReader));

            var bulkCopyParam = Expression.Parameter(oracleLoaderType, "bulkCopy");
            // Constructs the loader from the destination table name and the connection cast to
            // Devart's OracleConnection type.
            var sqlBulkCopyConstructorExp = Expression.New(oracleLoaderType.GetConstructor(new Type[] { typeof(string), oracleConnectionType }), new Expression[] { destinationParam, sqlConnArgument });
            var bulkCopyVarAssign = Expression.Assign(bulkCopyParam, sqlBulkCopyConstructorExp);

            var variables = new List<ParameterExpression>();
            var expressions = new List<Expression>();

            expressions.Add(bulkCopyVarAssign);
            variables.Add(bulkCopyParam);

            // CreateColumns and then Open run before the loader is returned, so the caller
            // receives an opened loader with its columns prepared.
            var methodCreateColumns = oracleLoaderType.GetMethod("CreateColumns");
            var methodCreateColumnsExpression = Expression.Call(bulkCopyParam, methodCreateColumns);
            expressions.Add(methodCreateColumnsExpression);

            var methodOpen = oracleLoaderType.GetMethod("Open");
            var methodOpenExpression = Expression.Call(bulkCopyParam, methodOpen);
            expressions.Add(methodOpenExpression);

            // The last expression in a block is the block's value, which makes the lambda return
            // the loader.
            expressions.Add(bulkCopyParam);

            _fnOracleCreate = Expression.Lambda<Func<DbConnection, string, ColumnMappingState[], IDataReader, object>>(Expression.Block(variables, expressions), new ParameterExpression[] { dbConn, destinationParam, mappingsParameter, readerParameter }).Compile();

            var objParam = Expression.Parameter(typeof(object));
            var nameParameter = Expression.Parameter(typeof(string));
            var objParameter = Expression.Parameter(typeof(object));
            var attributesConverted = Expression.Convert(objParam, oracleLoaderType);

            var methodSetValue = oracleLoaderType.GetMethod("SetValue", new Type[] { typeof(string), typeof(object) });
            _fnOracleSetValue = Expression.Lambda<Action<object, string, object>>(Expression.Call(attributesConverted, methodSetValue, nameParameter, objParameter), new ParameterExpression[] { objParam, nameParameter, objParameter }).Compile();

            var bulkCopyObjParam = Expression.Parameter(typeof(object));
            var methodBulkCopyConverted = Expression.Convert(bulkCopyObjParam, oracleLoaderType);
            var methodNextRow = oracleLoaderType.GetMethod("NextRow", new Type[] { });
            _fnOracleNextRow = Expression.Lambda<Action<object>>(Expression.Call(methodBulkCopyConverted, methodNextRow), new ParameterExpression[] { bulkCopyObjParam }).Compile();
        }

        // The loader is used only through IDisposable and the cached delegates. The using block
        // disposes it even if a read or a SetValue call throws.
        var bulkCopy = (IDisposable)_fnOracleCreate.Invoke(connection, destination, mappings, reader);
        using (bulkCopy)
        {
            while (reader.Read())
            {
                // Reader ordinal i is taken as the value for mappings[i], so the reader must
                // expose at least mappings.Length columns in mapping order.
                for (var i = 0; i < mappings.Length; ++i)
                {
                    var columnMapping = mappings[i];
                    var obj = reader.GetValue(i);

                    // A Guid is sent as the 16-byte array that Guid.ToByteArray returns.
                    if (obj is Guid)
                    {
                        var guid = (Guid)obj;
                        obj = guid.ToByteArray();
                    }

                    // Addresses the column by SchemaColumn.SourceColumnMappingName. Unlike
                    // WriteOracleBulk, this method requires SchemaColumn to be non-null for every
                    // mapping.
                    _fnOracleSetValue.Invoke(bulkCopy, columnMapping.SchemaColumn.SourceColumnMappingName, obj);
                }
                // NextRow runs only after every column of the current row has been set.
                _fnOracleNextRow.Invoke(bulkCopy);
            }
        }
    }

    /// <summary>
    /// Loads rows through a Devart PgSqlLoader. Spatial values are converted through their AsText
    /// method, and appendOid selects which name is used to address each column.
    /// </summary>
    public static void LoadPostgresData(DbConnection connection, string destination, ColumnMappingState[] mappings, IDataReader reader, bool appendOid)
    {
        if (_fnNpgsqlCreate == null)
        {
            var assemblySqlClient = ProviderAssemblies.GetDevartPostgreSqlAssembly();
            var pgSqlConnectionType = assemblySqlClient.GetType("Devart.Data.PostgreSql.PgSqlConnection");
            var bulkCopyType = assemblySqlClient.GetType("Devart.Data.PostgreSql.PgSqlLoader");

            var dbConn = Expression.Parameter(typeof(DbConnection));
            var sqlConnArgument = Expression.Convert(dbConn, pgSqlConnectionType);

            var destinationParam = Expression.Parameter(typeof(string));
            var mappingsParameter = Expression.Parameter(typeof(ColumnMappingState[]));
            var readerParameter = Expression.Parameter(typeof(IDataReader));

            var expressions = new List<Expression>();
            var variables = new List<ParameterExpression>();

            var sqlBulkCopyConstructorExp = Expression.New(bulkCopyType.GetConstructor(new Type[] { typeof(string), pgSqlConnectionType }), new Expression[] { destinationParam, sqlConnArgument });
            var bulkCopyParam = Expression.Parameter(bulkCopyType, "bulkCopy");
            var bulkCopyVarAssign = Expression.Assign(bulkCopyParam, sqlBulkCopyConstructorExp);

            expressions.Add(bulkCopyVarAssign);
            variables.Add(bulkCopyParam);

            var methodCreateColumns = bulkCopyType.GetMethod("CreateColumns");
            var methodCreateColumnsExpression = Expression.Call(bulkCopyParam, methodCreateColumns);
            expressions.Add(methodCreateColumnsExpression);

            var methodOpen = bulkCopyType.GetMethod("Open");
            var methodOpenExpression = Expression.Call(bulkCopyParam, methodOpen);
            expressions.Add(methodOpenExpression);

            expressions.Add(bulkCopyParam);

            _fnNpgsqlCreate = Expression.Lambda<Func<DbConnection, string, ColumnMappingState[], IDataReader, object>>(Expression.Block(variables, expressions), new ParameterExpression[] { dbConn, destinationParam, mappingsParameter, readerParameter }).Compile();

            var objParam = Expression.Parameter(typeof(object));
            var nameParameter = Expression.Parameter(typeof(string));
            var objParameter = Expression.Parameter(typeof(object));
            var attributesConverted = Expression.Convert(objParam, bulkCopyType);

            var methodSetValue = bulkCopyType.GetMethod("SetValue", new Type[] { typeof(string), typeof(object) });
            _fnNpgsqlSetValue = Expression.Lambda<Action<object, string, object>>(Expression.Call(attributesConverted, methodSetValue, nameParameter, objParameter), new ParameterExpression[] { objParam, nameParameter, objParameter }).Compile();

            var bulkCopyObjParam = Expression.Parameter(typeof(object));
            var methodBulkCopyConverted = Expression.Convert(bulkCopyObjParam, bulkCopyType);
            var methodNextRow = bulkCopyType.GetMethod("NextRow", new Type[] { });
            _fnNpgsqlNextRow = Expression.Lambda<Action<object>>(Expression.Call(methodBulkCopyConverted, methodNextRow), new ParameterExpression[] { bulkCopyObjParam }).Compile();
        }

        var bulkCopy = (IDisposable)_fnNpgsqlCreate.Invoke(connection, destination, mappings, reader);

        // Caches AsText lookups for the duration of this call only. Each one is resolved from the
        // runtime type of the first spatial value seen.
        MethodInfo pGeometryPgSql = null;
        MethodInfo pGeographyPgSql = null;

        using (bulkCopy)
        {
            while (reader.Read())
            {
                for (var i = 0; i < mappings.Length; ++i)
                {
                    var columnMapping = mappings[i];
                    var obj = reader.GetValue(i);
                    // Type names are compared case-insensitively by substring. For example, a type
                    // named MyGeometry lowercases to "mygeometry" and takes the geometry branch.
                    var name = obj.GetType().Name;
                    name = name.ToLower(CultureInfo.InvariantCulture);
                    if (name.Contains("geometry"))
                    {
                        // The lookup happens once per call. The cached MethodInfo is then reused
                        // for every later value on that branch.
                        if (pGeometryPgSql == null)
                            pGeometryPgSql = obj.GetType().GetMethod("AsText", BindingFlags.Instance | BindingFlags.Public);
                        // The value is replaced by the result of its public instance AsText
                        // method, invoked with no arguments. If no such method exists, the
                        // original value is sent unchanged.
                        if (pGeometryPgSql != null)
                            obj = pGeometryPgSql.Invoke(obj, new object[] { });
                    }
                    else if (name.Contains("geography"))
                    {
                        if (pGeographyPgSql == null)
                            pGeographyPgSql = obj.GetType().GetMethod("AsText", BindingFlags.Instance | BindingFlags.Public);
                        if (pGeographyPgSql != null)
                            obj = pGeographyPgSql.Invoke(obj, new object[] { });
                    }

                    // When appendOid is true the column is addressed by SchemaColumn.EscapedName;
                    // otherwise it is addressed by the mapping's TableName.
                    _fnNpgsqlSetValue.Invoke(bulkCopy, appendOid ? columnMapping.SchemaColumn.EscapedName : columnMapping.TableName, obj);
                }
                // Ends the current row only after all of its values have been set.
                _fnNpgsqlNextRow.Invoke(bulkCopy);
            }
        }
    }
}
