/*
 * Exposes row-level operations of the SQL Server Compact result set (seek, delete, update, create,
 * insert and set value) through the base DbDataReader and IDataRecord types. On its first call,
 * each method builds an expression tree that casts the reader to the result-set type and calls the
 * named method, then compiles it and caches the delegate in a static field. CreateRecord returns
 * the provider's record typed as IDataRecord, and InsertRecord casts it back. Integer option
 * arguments are converted to the provider's enum types inside the compiled call.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq.Expressions;
using Z.BulkOperations.Internal;

// ReSharper disable once CheckNamespace
internal class ReaderOperations
{
    /// <summary>
    /// Takes the reader, the seek option as an int and the key values, and returns the provider
    /// method's bool result.
    /// </summary>
    private static Func<DbDataReader, int, object[], bool> _seek;

    private static Action<DbDataReader> _delete;

    private static Action<DbDataReader> _update;

    private static Func<DbDataReader, IDataRecord> _createRecord;
    private static Action<DbDataReader, IDataRecord, int> _insert;
    private static Action<DbDataReader, int, object> _setValue;

    public static bool SeekRecord(DbDataReader dataReader, int seekOption, object[] values)
    {
        if (_seek == null)
        {
            var assemblyCore = ProviderAssemblies.GetSqlServerCeAssembly();
            var resultSetType = assemblyCore.GetType("System.Data.SqlServerCe.SqlCeResultSet");
            var dbSetOption = assemblyCore.GetType("System.Data.SqlServerCe.DbSeekOptions");
            // Seek is looked up on the runtime type of the first reader passed, not on the
            // result-set type loaded from the assembly. The compiled call stays bound to that
            // method for every later reader.
            var info = CoreExtensions.GetMethodCore(dataReader.GetType(), "Seek", new[] { dbSetOption, typeof(object[]) });
            var reader = Expression.Parameter(typeof(DbDataReader));
            var readerCore = Expression.Convert(reader, resultSetType);
            var position = Expression.Parameter(typeof(int));
            // An int converts directly to the enum option type, so callers pass the option's
            // numeric value. No range check happens here; any int is passed through.
            var positionCore = Expression.Convert(position, dbSetOption);
            var valuesParameter = Expression.Parameter(typeof(object[]));
            _seek = Expression.Lambda<Func<DbDataReader, int, object[], bool>>(Expression.Call(readerCore, info, positionCore, valuesParameter), reader, position, valuesParameter)
                .Compile();
        }
        return _seek(dataReader, seekOption, values);
    }

    public static void DeleteRecord(DbDataReader dataReader)
    {
        if (_delete == null)
        {
            var resultSetType = ProviderAssemblies.GetSqlServerCeAssembly().GetType("System.Data.SqlServerCe.SqlCeResultSet");
            // Delete takes no arguments and acts on the row the result set is currently positioned
            // on.
            var info = CoreExtensions.GetMethodCore(dataReader.GetType(), "Delete", new Type[0]);
            var reader = Expression.Parameter(typeof(DbDataReader));
            var readerCore = Expression.Convert(reader, resultSetType);
            _delete = Expression.Lambda<Action<DbDataReader>>(Expression.Call(readerCore, info), reader)
                .Compile();
        }
        _delete(dataReader);
    }

    public static void UpdateRecord(DbDataReader dataReader)
    {
        if (_update == null)
        {
            var resultSetType = ProviderAssemblies.GetSqlServerCeAssembly().GetType("System.Data.SqlServerCe.SqlCeResultSet");
            // Like Delete, Update is parameterless and is found on the first reader's runtime
            // type.
            var info = CoreExtensions.GetMethodCore(dataReader.GetType(), "Update", new Type[0]);
            var reader = Expression.Parameter(typeof(DbDataReader));
            var readerCore = Expression.Convert(reader, resultSetType);
            _update = Expression.Lambda<Action<DbDataReader>>(Expression.Call(readerCore, info), reader)
                .Compile();
        }
        _update(dataReader);
    }

    public static IDataRecord CreateRecord(DbDataReader dataReader)
    {
        if (_createRecord == null)
        {
            var resultSetType = ProviderAssemblies.GetSqlServerCeAssembly().GetType("System.Data.SqlServerCe.SqlCeResultSet");
            var info = CoreExtensions.GetMethodCore(dataReader.GetType(), "CreateRecord", new Type[0]);
            var reader = Expression.Parameter(typeof(DbDataReader));
            var readerCore = Expression.Convert(reader, resultSetType);
            // The provider method returns its updatable record type. The IDataRecord return type
            // of the lambda accepts it as a reference conversion, which lets InsertRecord later
            // cast it back.
            _createRecord = Expression.Lambda<Func<DbDataReader, IDataRecord>>(Expression.Call(readerCore, info), reader)
                .Compile();
        }
        return _createRecord(dataReader);
    }

    public static void InsertRecord(DbDataReader dataReader, IDataRecord dataRecord, int insertOption)
    {
        if (_insert == null)
        {
            var assemblyCore = ProviderAssemblies.GetSqlServerCeAssembly();
            var resultSetType = assemblyCore.GetType("System.Data.SqlServerCe.SqlCeResultSet");
            var updatableRecordType = assemblyCore.GetType("System.Data.SqlServerCe.SqlCeUpdatableRecord");
            var insertOptionType = assemblyCore.GetType("System.Data.SqlServerCe.DbInsertOptions");
            // Unlike the other methods, Insert is looked up on the result-set type from the
            // assembly rather than on the reader's runtime type.
            var info = CoreExtensions.GetMethodCore(resultSetType, "Insert", new[] { updatableRecordType, insertOptionType });
            var reader = Expression.Parameter(typeof(DbDataReader));
            var readerCore = Expression.Convert(reader, resultSetType);
            var record = Expression.Parameter(typeof(IDataRecord));
            // The record is cast to the updatable record type, so passing an IDataRecord that did
            // not come from CreateRecord or the provider fails with an invalid cast.
            var recordCore = Expression.Convert(record, updatableRecordType);
            var position = Expression.Parameter(typeof(int));
            // As in SeekRecord, insertOption is the numeric value of the provider's insert-option
            // enum.
            var positionCore = Expression.Convert(position, insertOptionType);
            _insert = Expression.Lambda<Action<DbDataReader, IDataRecord, int>>(Expression.Call(readerCore, info, recordCore, positionCore), reader, record, position)
                .Compile();
        }
        _insert(dataReader, dataRecord, insertOption);
    }

    public static void SetValue(DbDataReader dataReader, int ordinal, object fieldValue)
    {
        if (_setValue == null)
        {
            var resultSetType = ProviderAssemblies.GetSqlServerCeAssembly().GetType("System.Data.SqlServerCe.SqlCeResultSet");
            // SetValue is called on the result set itself, with the ordinal and value passed
            // unchanged as int and object, not on a separate record.
            var info = CoreExtensions.GetMethodCore(dataReader.GetType(), "SetValue", new[] { typeof(int), typeof(object) });
            var reader = Expression.Parameter(typeof(DbDataReader));
            var readerCore = Expression.Convert(reader, resultSetType);
            var position = Expression.Parameter(typeof(int));
            var value = Expression.Parameter(typeof(object));
            _setValue = Expression.Lambda<Action<DbDataReader, int, object>>(Expression.Call(readerCore, info, position, value), reader, position, value)
                .Compile();
        }
        _setValue(dataReader, ordinal, fieldValue);
    }
}
