using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using Z.BulkOperations;
using Z.EntityFramework.Plus;

/// <summary>Helpers to copy parameters, execute commands and read column mappings.</summary>
internal static class SqlCommandHelper
{

    /// <summary>A DbCommand extension method that copies parameters into the command.</summary>
    ///
    /// <param name="command">   The command to act on.</param>
    /// <param name="parameters">The parameters to copy.</param>
    internal static void CopyParameters(this DbCommand command, DbParameterCollection parameters)
    {
        DbParameter copy = default;
        // The enumerator is disposed in finally, as foreach would do, even if a copy throws
        // halfway. Parameters already added then stay on the command.
        IEnumerator enumerator = parameters.GetEnumerator();
        DbParameter current;
        try
        {
            while (enumerator.MoveNext())
            {
                // An item that is not a DbParameter throws InvalidCastException here.
                current = (DbParameter)enumerator.Current;
                // Each copy is created by the target command, so it has that command's provider
                // type and belongs to no other parameter collection.
                copy = command.CreateParameter();
                EfQueryExtensions.CopyParameter(copy, current);
                command.Parameters.Add(copy);
            }
        }
        finally
        {
            IDisposable disposable = (object)enumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>An ObjectContext extension method that executes the non query operation.</summary>
    ///
    /// <param name="objectContext"> The object context to act on.</param>
    /// <param name="command">       The command.</param>
    /// <param name="entityContext"> (Optional) The context.</param>
    /// <param name="useInterceptor">(Optional) True to run the query hook interceptor.</param>
    ///
    /// <returns>An int.</returns>
    internal static int ExecuteNonQuery(this ObjectContext objectContext, DbCommand command, DbContext entityContext = null, bool useInterceptor = false)
    {
        // Only a connection opened here is closed here. A connection the caller opened, for
        // example to share a transaction, stays open.
        bool openedConnection = false;

        try
        {
            // Open the connection if it isn't already
            if (objectContext.Connection.State != ConnectionState.Open)
            {
                // The flag is set before Open, so the finally block still runs if Open throws. The
                // state check there then skips Close.
                openedConnection = true;
                objectContext.Connection.Open();
            }

            // Building the interception context from the object context lets interceptors
            // registered with Entity Framework see this command. Dispatching through
            // DbInterception runs them around the execution.
            DbCommandInterceptionContext interceptionContext = new DbCommandInterceptionContext(EfQueryExtensions.GetInterceptionContext(objectContext));

            if (useInterceptor)
            {
                // The hook runs before dispatch so its changes to the command are the ones
                // executed.
                QueryHookCommandInterceptor.Interceptor(command, entityContext, false);
            }
            var result = DbInterception.Dispatch.Command.NonQuery(command, interceptionContext);

            return result;
        }
        finally
        {
            // Close the connection if we open it
            if (openedConnection)
            {
                if (objectContext.Connection.State != ConnectionState.Closed)
                {
                    objectContext.Connection.Close();
                }
            }
        }
    }



    /// <summary>An ObjectContext extension method that executes the non query asynchronous operation.</summary>
    ///
    /// <param name="objectContext"> The object context to act on.</param>
    /// <param name="command">       The command.</param>
    /// <param name="cancellation">  The cancellation token.</param>
    /// <param name="entityContext"> (Optional) The context.</param>
    /// <param name="useInterceptor">(Optional) True to run the query hook interceptor.</param>
    ///
    /// <returns>An asynchronous result that yields an int.</returns>
    internal static async Task<int> ExecuteNonQueryAsync(this ObjectContext objectContext, DbCommand command, CancellationToken cancellation, DbContext entityContext = null, bool useInterceptor = false)
    {
        bool openedConnection = false;

        try
        {
            // Open the connection if it isn't already
            if (objectContext.Connection.State != ConnectionState.Open)
            {
                openedConnection = true;
                objectContext.Connection.Open();
            }

            DbCommandInterceptionContext interceptionContext = new DbCommandInterceptionContext(EfQueryExtensions.GetInterceptionContext(objectContext));

            if (useInterceptor)
            {
                QueryHookCommandInterceptor.Interceptor(command, entityContext, false);
            }
            // Awaiting inside try keeps the connection open until the command completes, not
            // merely until the task is returned. After ConfigureAwait(false), the close may run on
            // a pool thread.
            return await DbInterception.Dispatch.Command.NonQueryAsync(command, interceptionContext, cancellation).ConfigureAwait(false);
        }
        finally
        {
            // Close the connection if we open it
            if (openedConnection)
            {
                if (objectContext.Connection.State != ConnectionState.Closed)
                {
                    objectContext.Connection.Close();
                }
            }
        }
    }



    /// <summary>An ObjectQuery extension method that fetches the column mappings.</summary>
    ///
    /// <param name="query">The query to act on.</param>
    ///
    /// <returns>The list of column names and positions.</returns>
    internal static List<ColumnInfo> GetColumnMappings(ObjectQuery query)
    {
        // Each step reads an Entity Framework internal member by name. If any name is absent, the
        // chain breaks.
        var queryState = ReflectionExtensions.GetPropertyValue(query, "QueryState");
        var cachedPlan = ReflectionExtensions.GetFieldValue(queryState, "_cachedPlan");
        var commandDefinition = ReflectionExtensions.GetFieldValue(cachedPlan, "CommandDefinition");
        var columnMapGenerators = ReflectionExtensions.GetFieldValue(commandDefinition, "_columnMapGenerators");
        // Only the first column map generator is read.
        var _columnMap = ReflectionExtensions.GetFieldValue(ReflectionExtensions.GetIndexedValue(columnMapGenerators, 0), "_columnMap");
        var element = ReflectionExtensions.GetPropertyValue(_columnMap, "Element");
        var propertyList = ReflectionExtensions.GetPropertyValue(element, "Properties");
        // List of properties of type ScalarColumnMap
        Array array = propertyList as Array;

        // RETURN
        List<ColumnInfo> propertyMappings = new List<ColumnInfo>();
        // A projection such as { Id, Name } yields two entries, each with its column position.
        CollectColumnMappings(propertyMappings, array);
        return propertyMappings;
    }

    /// <summary>Collects the scalar column mappings, descending into record column maps.</summary>
    ///
    /// <param name="columns">   The list that receives the columns.</param>
    /// <param name="columnMaps">The column maps.</param>
    /// <param name="prefix">    The name prefix of the enclosing record.</param>
    internal static void CollectColumnMappings(List<ColumnInfo> columns, Array columnMaps, string prefix = "")
    {
        string columnName = default;
        ColumnInfo column = default;
        IEnumerator enumerator = columnMaps.GetEnumerator();
        object columnMap, columnPosition, properties;
        try
        {
            while (enumerator.MoveNext())
            {
                columnMap = enumerator.Current;
                // The column map types are matched by name because they are internal to Entity
                // Framework.
                if (columnMap.GetType().Name == "ScalarColumnMap")
                {
                    columnPosition = ReflectionExtensions.GetPropertyValue(columnMap, "ColumnPos");
                    columnName = prefix + ReflectionExtensions.GetPropertyValue2<string>(columnMap, "Name");

                    column = new ColumnInfo()
                    {
                        ColumnPosition = (int)columnPosition,
                        ColumnName = columnName
                    };
                    columns.Add(column);
                    continue;
                }
                // Nested collections contribute no columns and are skipped.
                if (columnMap.GetType().Name == "DiscriminatedCollectionColumnMap")
                {
                    continue;
                }
                // A whole entity has no single column, so mapping one is rejected.
                if (columnMap.GetType().Name == "EntityColumnMap")
                {
                    throw new Exception(string.Format("Oops! You currently try to map an entity type directly '{0}'. You need to specify the property of this entity.", ReflectionExtensions.GetPropertyValue2<string>(columnMap, "Name")));
                }
                // Records are flattened depth first, so their scalars appear in place of the
                // record, in property order.
                if (columnMap.GetType().Name == "RecordColumnMap")
                {
                    // recursive call to return the embedded properties
                    properties = ReflectionExtensions.GetPropertyValue(columnMap, "Properties");
                    CollectColumnMappings(columns, (Array)properties, prefix + ReflectionExtensions.GetPropertyValue2<string>(columnMap, "Name") + ".");
                    continue;
                }
                // Any other map kind throws, so a new kind fails here instead of silently dropping
                // columns.
                throw new Exception(string.Format("Oops! You currently use a ColumnMap '{0}' that's not yet supported." + ExceptionMessage.PleaseReportTheIssue23(), columnMap.GetType().Name));
            }
        }
        finally
        {
            IDisposable disposable = enumerator as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
    /// <summary>A column name and its position.</summary>
    internal class ColumnInfo
    {
        /// <summary>
        /// Name and position of one scalar column in the query result.
        /// </summary>
        public string ColumnName;
        public int ColumnPosition;
    }
}
