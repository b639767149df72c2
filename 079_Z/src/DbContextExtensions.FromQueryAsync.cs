/*
 * Provides async update-from-query and insert-from-query extensions on IQueryable<TEntity>, plus
 * single-entity delete on DbContext, all handing the work to the bulk-operations library. Each
 * UpdateFromQueryAsync overload forwards its update source (an ExpandoObject, a dictionary or an
 * expression), with an optional bulk-operation callback and cancellation token, to the matching
 * ExecuteAsync overload. The InsertFromQueryAsync overloads fold the target database, schema,
 * table name or table type and the column selection into one BatchInsert configuration action,
 * which a new InsertFromQuery<TEntity> then executes against the query. SingleDelete wraps the
 * entity in a one-item list and passes BulkDelete a callback that runs the caller's configuration
 * first and then forces single-row settings.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

public static partial class DbContextExtensions
{


// START FILE: UpdateFromQueryAsync (dynamic)
#region UpdateFromQueryAsync (dynamic)

public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, ExpandoObject expandoObject) where TEntity : class
{
    // The accumulator starts at zero and receives a single addition, so the method returns the
    // awaited count unchanged; if ExecuteAsync yields 5, the result is 0 + 5 = 5.
    var result = 0;
    // ConfigureAwait(false) keeps the continuation off any captured synchronization context, which
    // avoids deadlocks when callers block on the returned task.
    result += await query.ExecuteAsync(expandoObject).ConfigureAwait(false);
    return result;
}

/// <summary>
/// Same forwarding as the overload above, but it also passes the token so the caller can cancel the
/// update.
/// </summary>
public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, ExpandoObject expandoObject, CancellationToken cancellationToken) where TEntity : class
{
    var result = 0;
    result += await query.ExecuteAsync(expandoObject, cancellationToken).ConfigureAwait(false);
    return result;
}

/// <summary>
/// The bulkOperationFactory callback is handed to ExecuteAsync untouched, so any BulkOperation
/// settings the caller makes there apply to this update.
/// </summary>
public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, ExpandoObject expandoObject, Action<BulkOperation> bulkOperationFactory) where TEntity : class
{
    var result = 0;
    result += await query.ExecuteAsync(expandoObject, bulkOperationFactory).ConfigureAwait(false);
    return result;
}

public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, ExpandoObject expandoObject, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken) where TEntity : class
{
    var result = 0;
    result += await query.ExecuteAsync(expandoObject, bulkOperationFactory, cancellationToken).ConfigureAwait(false);
    return result;
}

#endregion
// END FILE: UpdateFromQueryAsync (dynamic)


// START FILE: UpdateFromQueryAsync (IDictionary<string, object>)
#region UpdateFromQueryAsync (IDictionary<string, object>)

public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, IDictionary<string, object> dictionary) where TEntity : class
{
    // A dictionary supplies the values to assign in place of an ExpandoObject; the zero-plus-count
    // return pattern is the same.
    var result = 0;
    result += await query.ExecuteAsync(dictionary).ConfigureAwait(false);
    return result;
}

public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, IDictionary<string, object> dictionary, CancellationToken cancellationToken) where TEntity : class
{
    var result = 0;
    result += await query.ExecuteAsync(dictionary, cancellationToken).ConfigureAwait(false);
    return result;
}

public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, IDictionary<string, object> dictionary, Action<BulkOperation> bulkOperationFactory) where TEntity : class
{
    var result = 0;
    result += await query.ExecuteAsync(dictionary, bulkOperationFactory).ConfigureAwait(false);
    return result;
}

public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, IDictionary<string, object> dictionary, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken) where TEntity : class
{
    var result = 0;
    result += await query.ExecuteAsync(dictionary, bulkOperationFactory, cancellationToken).ConfigureAwait(false);
    return result;
}

#endregion
// END FILE: UpdateFromQueryAsync (IDictionary<string, object>)


// START FILE: UpdateFromQueryAsync (Lambda)
#region UpdateFromQueryAsync (Lambda)

public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, object>> updateExpression) where TEntity : class
{
    // The update values come from an expression over TEntity rather than from a prebuilt value
    // bag.
    var result = 0;
    result += await query.ExecuteAsync(updateExpression).ConfigureAwait(false);
    return result;
}

public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, object>> updateExpression, CancellationToken cancellationToken) where TEntity : class
{
    var result = 0;
    result += await query.ExecuteAsync(updateExpression, cancellationToken).ConfigureAwait(false);
    return result;
}

public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, object>> updateExpression, Action<BulkOperation> bulkOperationFactory) where TEntity : class
{
    var result = 0;
    result += await query.ExecuteAsync(updateExpression, bulkOperationFactory).ConfigureAwait(false);
    return result;
}

public static async Task<int> UpdateFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, object>> updateExpression, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken) where TEntity : class
{
    var result = 0;
    result += await query.ExecuteAsync(updateExpression, bulkOperationFactory, cancellationToken).ConfigureAwait(false);
    return result;
}

#endregion
// END FILE: UpdateFromQueryAsync (Lambda)


// START FILE: InsertFromQueryAsync
#region InsertFromQueryAsync

public static Task<int> InsertFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, object>> selectExpression, CancellationToken cancellationToken = default(CancellationToken)) where TEntity : class
{
    // Every named-target overload funnels into InsertFromQueryWithOptionsAsync, passing null for
    // each target part the caller leaves out.
    return query.InsertFromQueryWithOptionsAsync(null, null, null, null, selectExpression, cancellationToken);
}

public static Task<int> InsertFromQueryAsync<TEntity>(this IQueryable<TEntity> query, string tableName, Expression<Func<TEntity, object>> selectExpression, CancellationToken cancellationToken = default(CancellationToken)) where TEntity : class
{
    return query.InsertFromQueryWithOptionsAsync(null, null, tableName, null, selectExpression, cancellationToken);
}

/// <summary>
/// Passing a Type lets the target table be resolved from the entity type instead of from a literal
/// table name.
/// </summary>
public static Task<int> InsertFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Type tableType, Expression<Func<TEntity, object>> selectExpression, CancellationToken cancellationToken = default(CancellationToken)) where TEntity : class
{
    return query.InsertFromQueryWithOptionsAsync(null, null, null, tableType, selectExpression, cancellationToken);
}

public static Task<int> InsertFromQueryAsync<TEntity>(this IQueryable<TEntity> query, string schemaName, string tableName, Expression<Func<TEntity, object>> selectExpression, CancellationToken cancellationToken = default(CancellationToken)) where TEntity : class
{
    return query.InsertFromQueryWithOptionsAsync(null, schemaName, tableName, null, selectExpression, cancellationToken);
}

public static Task<int> InsertFromQueryAsync<TEntity>(this IQueryable<TEntity> query, string schemaName, Type tableType, Expression<Func<TEntity, object>> selectExpression, CancellationToken cancellationToken = default(CancellationToken)) where TEntity : class
{
    return query.InsertFromQueryWithOptionsAsync(null, schemaName, null, tableType, selectExpression, cancellationToken);
}

public static Task<int> InsertFromQueryAsync<TEntity>(this IQueryable<TEntity> query, string databaseName, string schemaName, string tableName, Expression<Func<TEntity, object>> selectExpression, CancellationToken cancellationToken = default(CancellationToken)) where TEntity : class
{
    return query.InsertFromQueryWithOptionsAsync(databaseName, schemaName, tableName, null, selectExpression, cancellationToken);
}

public static Task<int> InsertFromQueryAsync<TEntity>(this IQueryable<TEntity> query, string databaseName, string schemaName, Type tableType, Expression<Func<TEntity, object>> selectExpression, CancellationToken cancellationToken = default(CancellationToken)) where TEntity : class
{
    return query.InsertFromQueryWithOptionsAsync(databaseName, schemaName, null, tableType, selectExpression, cancellationToken);
}

/// <summary>
/// The caller's own builder goes straight to BatchInsertFromQueryAsync, bypassing the option
/// mapping below.
/// </summary>
public static Task<int> InsertFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Action<BatchInsert<TEntity>> batchInsertBuilder, CancellationToken cancellationToken = default(CancellationToken)) where TEntity : class
{
    return query.BatchInsertFromQueryAsync(batchInsertBuilder, cancellationToken);
}

internal static Task<int> InsertFromQueryWithOptionsAsync<TEntity>(this IQueryable<TEntity> query, string databaseName, string schemaName, string tableName, Type tableType, Expression<Func<TEntity, object>> selectExpression, CancellationToken cancellationToken = default(CancellationToken)) where TEntity : class
{
    // The lambda captures the parameters and applies them only when the builder invokes it, not
    // when this method runs.
    Action<BatchInsert<TEntity>> options = x =>
    {
        // Database and schema are passed on unconditionally, even when they are null.
        x.WithDatabase(databaseName);
        x.WithSchema(schemaName);

        // tableType takes precedence over tableName; with both null, WithTable is never called.
        if (tableType != null)
        {
            x.WithTable(tableType);
        }
        else if (tableName != null)
        {
            x.WithTable(tableName);
        }

        // The select expression is applied last, after the target has been configured.
        x.Properties(selectExpression);
    };

    return query.BatchInsertFromQueryAsync(options, cancellationToken);
}

internal static Task<int> BatchInsertFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Action<BatchInsert<TEntity>> options, CancellationToken cancellationToken = default(CancellationToken)) where TEntity : class
{
    // A new InsertFromQuery instance is created on every call, so no builder state carries over
    // between inserts.
    var batchInsert = new InsertFromQuery<TEntity>();
    return batchInsert.ExecuteAsync(query, options, cancellationToken);
}

#endregion
// END FILE: InsertFromQueryAsync


// START FILE: SingleDelete
#region SingleDelete

public static void SingleDelete<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
{
    // The caller's callback is wrapped so the forced single-row settings are always applied on top
    // of it.
    bulkOperationFactory = ToEntityBulkOperationAction(bulkOperationFactory);
    // The entity is wrapped in a one-element list because BulkDelete takes a collection.
    @this.BulkDelete(new List<T> { entity }, bulkOperationFactory);
}

public static void SingleDelete<T>(this DbContext @this, T entity) where T : class
{
    // The explicit cast picks the callback overload when passing null, so the call is not
    // ambiguous.
    @this.SingleDelete(entity, (Action<EntityBulkOperation<T>>)null);
}

public static void SingleDelete<T>(this DbContext @this, T entity, BulkOperationOptions options) where T : class
{
    // The options object is turned into a callback and then goes through the same wrapping as the
    // other overloads.
    @this.SingleDelete(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
}

public static Task SingleDeleteAsync<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
{
    // Forwards with CancellationToken.None, so this call cannot be cancelled.
    return @this.SingleDeleteAsync(entity, bulkOperationFactory, CancellationToken.None);
}

public static Task SingleDeleteAsync<T>(this DbContext @this, T entity) where T : class
{
    return @this.SingleDeleteAsync(entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
}

/// <summary>
/// When a caller passes only the entity, C# prefers the overload that fills no optional parameters,
/// so such calls bind to the one above rather than to this one.
/// </summary>
public static Task SingleDeleteAsync<T>(this DbContext @this, T entity, CancellationToken cancellationToken = default(CancellationToken)) where T : class
{
    return @this.SingleDeleteAsync(entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
}

internal static Action<EntityBulkOperation<T>> ToEntityBulkOperationAction<T>(this Action<EntityBulkOperation<T>> @this) where T : class
{
    // A null @this is allowed here; the wrapper then applies only the fixed settings.
    Action<EntityBulkOperation<T>> action = x =>
    {
        // Use action when available
        if (@this != null)
        {
            // The caller's callback runs first, so the three assignments after it overwrite any
            // values it set for those properties.
            @this(x);
        }

        // Single Delete
        x.BatchSize = 1;
        // These forced values hold for every single delete, whatever the caller's callback chose.
        x.SetupTableName = false;
        x.UseTemporaryTableGlobal = false;
    };

    return action;
}

#endregion
// END FILE: SingleDelete
}
