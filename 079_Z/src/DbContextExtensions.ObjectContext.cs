/*
 * Extension methods that let DbContext and ObjectContext callers share one set of bulk-operation
 * features. Built models are cached under a key made from the context type plus a hash of the
 * context's model cache key. Deferred actions are queued per context and run later as a batch,
 * optionally inside one transaction. Every ObjectContext overload passes the DbContext returned by
 * GetOrCreateDbContext to the matching DbContext overload. Internal helpers open and close
 * connections through the ObjectContext when the connection is the context's own, copy the
 * context's log delegate onto a bulk operation, and create EntityBulkOperation instances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Caching;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;
using DbModel = Z.EntityFramework.Extensions.Core.Infrastructure.DbModel;

public static partial class DbContextExtensions
{
    /// <summary>
    /// Returns the mapping model for a context, building it with MappingBuilder only when the
    /// shared cache has no entry yet. Later calls for any context with the same type and model
    /// cache key get the cached instance.
    /// </summary>
    public static DbModel GetModel(this DbContext context)
    {
        var contextKey = context.BuildModelCacheKey();
        // The prefix keeps these entries apart from other items in the shared cache. For example,
        // a context whose BuildModelCacheKey is "A.Ctx, A;ModelCacheKey=7" is stored under
        // "Z.EntityFramework.Extensions.GetModel;A.Ctx, A;ModelCacheKey=7".
        var key = "Z.EntityFramework.Extensions.GetModel;" + contextKey;

        var cache = EntityFrameworkManager.Cache;

        if (!cache.Contains(key))
        {
        
            var result = MappingBuilder.BuildDbModel(context);

            // A default CacheItemPolicy sets no expiration, so the model stays until the cache
            // itself removes it.
            cache.Add(new CacheItem(key, result), new CacheItemPolicy());

            return result;
        }
        return (DbModel)cache[key];
    }
    /// <summary>
    /// Runs every action queued for this context by FutureAction, then empties the queue. With
    /// useTransaction the actions share one transaction that commits only after all of them
    /// succeed. If any action throws, the exception leaves the method before the queue is cleared,
    /// so the queued actions stay registered.
    /// </summary>
    public static void ExecuteFutureAction<T>(this T context, bool useTransaction = false) where T : DbContext
    {
        var actions = ContextHookRegistry.GetOrCreateHooks(context);

        if (useTransaction)
        {
            using (DbContextTransaction transaction = context.Database.BeginTransaction())
            {
                try
                {
                    // The actions receive the context and run on its connection, which is why the
                    // transaction is opened through context.Database.
                    if (actions.Count > 0)
                        foreach (var action in actions)
                            action(context);

                    transaction.Commit();
                }
                catch (Exception exceptionRollback)
                {
                    // If the rollback also fails, a new exception carries the rollback message,
                    // and the original action failure is kept as its inner exception.
                    try
                    {
                        transaction.Rollback();
                    }
                    catch (Exception exception)
                    {
                        throw new Exception(exception.Message + ". See the inner exception for the original error.",
                                            exceptionRollback);
                    }

                    // A successful rollback rethrows the original action exception with its stack
                    // trace intact.
                    throw;
                }
            }
        }
        else
        {
            if (actions.Count > 0)
                foreach (var action in actions)
                    action(context);
        }

        // Reached only when no exception escaped, so a failed batch can be run again.
        actions.Clear();
    }

    /// <summary>
    /// Lets the caller set options in a callback. Only UseTransaction is read here and passed to
    /// the boolean overload.
    /// </summary>
    public static void ExecuteFutureAction<T>(this T context, Action<ExecuteFutureOption> executeFutureActionOption) where T : DbContext
    {
        var option = new ExecuteFutureOption();

        executeFutureActionOption(option);

        context.ExecuteFutureAction(option.UseTransaction);
    }

    /// <summary>
    /// Queues the action without running it. The typed delegate is wrapped so the hook list can
    /// hold untyped context actions; the cast back to T succeeds because the hook receives the same
    /// context it was registered for.
    /// </summary>
    public static void FutureAction<T>(this T context, Action<T> action) where T : DbContext
    {
        ContextHookRegistry.GetOrCreateHooks(context).Add(x => action((T)x));
    }

    /// <summary>
    /// The ObjectContext overloads below take no action of their own. Each one resolves a DbContext
    /// through GetOrCreateDbContext and calls the DbContext overload with the same arguments, so
    /// behaviour is defined entirely by those overloads.
    /// </summary>
    public static void BulkDelete<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        BulkDelete<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory);
    }

    public static void BulkDelete<T>(this ObjectContext context, IEnumerable<T> entities) where T : class
    {
        BulkDelete<T>(GetOrCreateDbContext(context), entities);
    }

    public static Task BulkDeleteAsync<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        return BulkDeleteAsync<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory);
    }

    public static Task BulkDeleteAsync<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        return BulkDeleteAsync<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory, cancellationToken);
    }

    public static Task BulkDeleteAsync<T>(this ObjectContext context, IEnumerable<T> entities) where T : class
    {
        return BulkDeleteAsync<T>(GetOrCreateDbContext(context), entities);
    }

    /// <summary>
    /// A call with only the entities matches the overload above, which has no optional parameter,
    /// so this one runs only when a token is passed explicitly.
    /// </summary>
    public static Task BulkDeleteAsync<T>(this ObjectContext context, IEnumerable<T> entities, CancellationToken cancellationToken = default) where T : class
    {
        return BulkDeleteAsync<T>(GetOrCreateDbContext(context), entities, cancellationToken);
    }

    /// <summary>
    /// Insert overloads, forwarded in the same way as delete.
    /// </summary>
    public static void BulkInsert<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        BulkInsert<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory);
    }

    public static void BulkInsert<T>(this ObjectContext context, IEnumerable<T> entities) where T : class
    {
        BulkInsert<T>(GetOrCreateDbContext(context), entities);
    }

    public static Task BulkInsertAsync<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        return BulkInsertAsync<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory);
    }

    public static Task BulkInsertAsync<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        return BulkInsertAsync<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory, cancellationToken);
    }

    public static Task BulkInsertAsync<T>(this ObjectContext context, IEnumerable<T> entities) where T : class
    {
        return BulkInsertAsync<T>(GetOrCreateDbContext(context), entities);
    }

    public static Task BulkInsertAsync<T>(this ObjectContext context, IEnumerable<T> entities, CancellationToken cancellationToken) where T : class
    {
        return BulkInsertAsync<T>(GetOrCreateDbContext(context), entities, cancellationToken);
    }

    /// <summary>
    /// Merge overloads, forwarded in the same way.
    /// </summary>
    public static void BulkMerge<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        BulkMerge<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory);
    }

    public static void BulkMerge<T>(this ObjectContext context, IEnumerable<T> entities) where T : class
    {
        BulkMerge<T>(GetOrCreateDbContext(context), entities);
    }

    public static Task BulkMergeAsync<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        return BulkMergeAsync<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory);
    }

    public static Task BulkMergeAsync<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        return BulkMergeAsync<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory, cancellationToken);
    }

    public static Task BulkMergeAsync<T>(this ObjectContext context, IEnumerable<T> entities) where T : class
    {
        return BulkMergeAsync<T>(GetOrCreateDbContext(context), entities);
    }

    public static Task BulkMergeAsync<T>(this ObjectContext context, IEnumerable<T> entities, CancellationToken cancellationToken) where T : class
    {
        return BulkMergeAsync<T>(GetOrCreateDbContext(context), entities, cancellationToken);
    }

    /// <summary>
    /// BulkSaveChanges overloads forward the propagation flag, factory and token unchanged.
    /// </summary>
    public static void BulkSaveChanges(this ObjectContext context)
    {
        BulkSaveChanges(GetOrCreateDbContext(context));
    }

    public static void BulkSaveChanges(this ObjectContext context, bool useEntityFrameworkPropagation)
    {
        BulkSaveChanges(GetOrCreateDbContext(context), useEntityFrameworkPropagation);
    }

    public static void BulkSaveChanges(this ObjectContext context, Action<BulkOperation> bulkOperationFactory)
    {
        BulkSaveChanges(GetOrCreateDbContext(context), bulkOperationFactory);
    }

    public static void BulkSaveChanges(this ObjectContext context, bool useEntityFrameworkPropagation, Action<BulkOperation> bulkOperationFactory)
    {
        BulkSaveChanges(GetOrCreateDbContext(context), useEntityFrameworkPropagation, bulkOperationFactory);
    }

    public static Task BulkSaveChangesAsync(this ObjectContext context)
    {
        return BulkSaveChangesAsync(GetOrCreateDbContext(context));
    }

    public static Task BulkSaveChangesAsync(this ObjectContext context, CancellationToken cancellationToken)
    {
        return BulkSaveChangesAsync(GetOrCreateDbContext(context), cancellationToken);
    }

    public static Task BulkSaveChangesAsync(this ObjectContext context, bool useEntityFrameworkPropagation)
    {
        return BulkSaveChangesAsync(GetOrCreateDbContext(context), useEntityFrameworkPropagation);
    }

    public static Task BulkSaveChangesAsync(this ObjectContext context, bool useEntityFrameworkPropagation, CancellationToken cancellationToken)
    {
        return BulkSaveChangesAsync(GetOrCreateDbContext(context), useEntityFrameworkPropagation, cancellationToken);
    }

    public static Task BulkSaveChangesAsync(this ObjectContext context, Action<BulkOperation> bulkOperationFactory)
    {
        return BulkSaveChangesAsync(GetOrCreateDbContext(context), bulkOperationFactory);
    }

    public static Task BulkSaveChangesAsync(this ObjectContext context, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken)
    {
        return BulkSaveChangesAsync(GetOrCreateDbContext(context), bulkOperationFactory, cancellationToken);
    }

    public static Task BulkSaveChangesAsync(this ObjectContext context, bool useEntityFrameworkPropagation, Action<BulkOperation> bulkOperationFactory)
    {
        return BulkSaveChangesAsync(GetOrCreateDbContext(context), useEntityFrameworkPropagation, bulkOperationFactory);
    }

    public static Task BulkSaveChangesAsync(this ObjectContext context, bool useEntityFrameworkPropagation, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken)
    {
        return BulkSaveChangesAsync(GetOrCreateDbContext(context), useEntityFrameworkPropagation, bulkOperationFactory, cancellationToken);
    }

    /// <summary>
    /// Synchronize overloads, forwarded in the same way.
    /// </summary>
    public static void BulkSynchronize<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        BulkSynchronize<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory);
    }

    public static void BulkSynchronize<T>(this ObjectContext context, IEnumerable<T> entities) where T : class
    {
        BulkSynchronize<T>(GetOrCreateDbContext(context), entities);
    }

    public static Task BulkSynchronizeAsync<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        return BulkSynchronizeAsync<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory);
    }

    public static Task BulkSynchronizeAsync<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        return BulkSynchronizeAsync<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory, cancellationToken);
    }

    public static Task BulkSynchronizeAsync<T>(this ObjectContext context, IEnumerable<T> entities) where T : class
    {
        return BulkSynchronizeAsync<T>(GetOrCreateDbContext(context), entities);
    }

    public static Task BulkSynchronizeAsync<T>(this ObjectContext context, IEnumerable<T> entities, CancellationToken cancellationToken) where T : class
    {
        return BulkSynchronizeAsync<T>(GetOrCreateDbContext(context), entities, cancellationToken);
    }

    /// <summary>
    /// Update overloads, forwarded in the same way.
    /// </summary>
    public static void BulkUpdate<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        BulkUpdate<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory);
    }

    public static void BulkUpdate<T>(this ObjectContext context, IEnumerable<T> entities) where T : class
    {
        BulkUpdate<T>(GetOrCreateDbContext(context), entities);
    }

    public static Task BulkUpdateAsync<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        return BulkUpdateAsync<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory);
    }

    public static Task BulkUpdateAsync<T>(this ObjectContext context, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        return BulkUpdateAsync<T>(GetOrCreateDbContext(context), entities, bulkOperationFactory, cancellationToken);
    }

    public static Task BulkUpdateAsync<T>(this ObjectContext context, IEnumerable<T> entities) where T : class
    {
        return BulkUpdateAsync<T>(GetOrCreateDbContext(context), entities);
    }

    public static Task BulkUpdateAsync<T>(this ObjectContext context, IEnumerable<T> entities, CancellationToken cancellationToken) where T : class
    {
        return BulkUpdateAsync<T>(GetOrCreateDbContext(context), entities, cancellationToken);
    }

    /// <summary>
    /// Because this is an extension Add, a collection initializer can fill the list with pairs, as
    /// in { { "Id", "ParentId" } }. Each pair becomes one mapping of a column to its recursive
    /// column.
    /// </summary>
    public static void Add(this List<SelfHierarchyListColumnMapping> columnMappings, string columnName, string recursiveColumnName)
    {
        columnMappings.Add(new SelfHierarchyListColumnMapping(columnName, recursiveColumnName));
    }

    /// <summary>
    /// Runs the hierarchy query at once and returns a materialized list, not a deferred query. A
    /// null options callback is passed on as it is.
    /// </summary>
    public static List<T> ToSelfHierarchyList<T>(this IQueryable<T> query, Expression<Func<T, object>> joinExpression, Action<SelfHierarchyListOptions<T>> options = null) where T : class
    {
        var hierarchyQuery = new SelfHierarchyListQuery<T>(query, joinExpression, options);
        return hierarchyQuery.Execute();
    }

    /// <summary>
    /// Closes a connection, routing through the ObjectContext when the connection is the context's
    /// own Database.Connection and the ObjectContext's connection is not already closed. In every
    /// other case, including a context connection whose ObjectContext connection is already closed,
    /// the DbConnection is closed directly.
    /// </summary>
    internal static void CloseIfContextConnection(this DbConnection connection, DbContext context)
    {
        // Close if reused from context.
        if (context != null && connection == context.Database.Connection)
        {
            // Closing through the ObjectContext's connection keeps the context's connection state
            // matched to the store connection.
            if (DataExportExtensions.GetObjectContext(context).Connection.State != ConnectionState.Closed)
            {
                DataExportExtensions.GetObjectContext(context).Connection.Close();
                return;
            }
        }

        connection.Close();
    }

    /// <summary>
    /// Opens a connection. For the context's own connection that the ObjectContext does not report
    /// as open, the open goes through the ObjectContext's connection and returns. Otherwise the
    /// DbConnection is opened directly.
    /// </summary>
    internal static void OpenIfContextConnection(this DbConnection connection, DbContext context)
    {
        try
        {
            // Open through the context if reused from context.
            if (context != null && connection == context.Database.Connection)
            {
                if (DataExportExtensions.GetObjectContext(context).Connection.State != ConnectionState.Open)
                {
                    DataExportExtensions.GetObjectContext(context).Connection.Open();
                    return;
                }
            }
            connection.Open();
        }
        catch (Exception ex)
        {
            // The comparison is exact, including the "\r\n", so only this message text is turned
            // into the clearer InvalidOperationException. Any other exception, or a differently
            // worded message, is rethrown unchanged.
            if (ex.InnerException != null && ex.InnerException.Message == "Cannot access a disposed object.\r\nObject name: 'Transaction'.")
            {
                throw new InvalidOperationException("The transaction associated with the current connection has completed but has not been disposed.  The transaction must be disposed before the connection can be used to execute SQL statements.", ex);
            }
            throw;
        }
    }


    /// <summary>
    /// Asynchronous form of the open logic. The task is returned without being awaited, so the
    /// catch block sees only exceptions thrown while starting OpenAsync. Failures carried by the
    /// returned task reach the caller untranslated.
    /// </summary>
    internal static Task OpenIfContextConnectionAsync(this DbConnection connection, DbContext context, CancellationToken cancellationToken = default)
    {
        Task task = null;
      
        try
        {
            // Open through the context if reused from context.
            if (context != null && connection == context.Database.Connection)
            {
                // Only a context connection that the ObjectContext does not report as open is
                // opened through the ObjectContext. Both other branches call OpenAsync on the
                // DbConnection itself.
                if (DataExportExtensions.GetObjectContext(context).Connection.State != ConnectionState.Open)
                {
                    task = DataExportExtensions.GetObjectContext(context).Connection.OpenAsync(cancellationToken);
                }
                else
                {
                    task = connection.OpenAsync(cancellationToken);
                }
            }
            else
            {
                task = connection.OpenAsync(cancellationToken);
            }
        }
        catch (Exception ex)
        {
            if (ex.InnerException != null && ex.InnerException.Message == "Cannot access a disposed object.\r\nObject name: 'Transaction'.")
            {
                throw new InvalidOperationException("The transaction associated with the current connection has completed but has not been disposed.  The transaction must be disposed before the connection can be used to execute SQL statements.", ex);
            }
            throw;
        }

        return task;
    }

    /// <summary>
    /// Copies the context's Database.Log delegate onto the bulk operation so its messages go to the
    /// same logger. The delegate is read once, so a Log assigned after this call is not seen. A
    /// null Log still overwrites any existing LogCallback with null. All exceptions, such as a
    /// failed cast, are swallowed and leave the operation without a logger.
    /// </summary>
    internal static void AttachLogger(this BulkOperation bulkOperation, DbContext context)
    {
        try
        {
            if (bulkOperation == null || context == null)
                return;

            var database = context.Database;

              // Reflection finds Log by name on the runtime Database type. If no such property
              // exists, the callback is left untouched.
              var property = database.GetType().GetProperty("Log");
                      
              if (property != null) 
              { 
                var action = (Action<string>) property.GetValue(database, null);
              
                bulkOperation.LogCallback = action; 
              }
        }
        catch
        { }

    }

    /// <summary>
    /// The four factories below only forward their arguments to the matching EntityBulkOperation
    /// constructor. Note that the last one takes an Action&lt;BulkOperation&lt;T&gt;&gt;, not an
    /// Action&lt;EntityBulkOperation&lt;T&gt;&gt;.
    /// </summary>
    internal static EntityBulkOperation<T> CreateBulkOperation<T>(this DbContext dbContext) where T : class
    {
        return new EntityBulkOperation<T>(dbContext);
    }
    internal static EntityBulkOperation<T> CreateBulkOperationWithFactory<T>(this DbContext dbContext, Action<EntityBulkOperation<T>> bulkOperationFactoryMethod) where T : class
    {
        return new EntityBulkOperation<T>(dbContext, bulkOperationFactoryMethod);
    }
    internal static EntityBulkOperation<T> CreateBulkOperationFromEntities<T>(this DbContext dbContext, IEnumerable<T> entities) where T : class
    {
        return new EntityBulkOperation<T>(dbContext, entities);
    }
    internal static EntityBulkOperation<T> CreateBulkOperationWithFactoryAndEntities<T>(this DbContext dbContext, Action<BulkOperation<T>> bulkOperationFactoryMethod, IEnumerable<T> entities) where T : class
    {
        return new EntityBulkOperation<T>(dbContext, bulkOperationFactoryMethod, entities);
    }

        /// <summary>
        /// Builds the string GetModel uses to tell context models apart. It is the context type's
        /// assembly-qualified name plus, when available, ";ModelCacheKey=" and the hash of the key
        /// from the context's own model cache key factory. For example, a key whose hash is 42 on
        /// type A.Ctx gives "A.Ctx, A, ...;ModelCacheKey=42".
        /// </summary>
        internal static string BuildModelCacheKey(this DbContext context) {

            var type = context.GetType();

            // Support DbContext wwith custom constructor that handle model but not one with default constructor that create the model
            if (type == typeof(System.Data.Entity.DbContext)) {
                var dbContext = DataExportExtensions.GetObjectContext(context);
                if (dbContext.GetType() != typeof(System.Data.Entity.Core.Objects.ObjectContext)) {
                    type = dbContext.GetType();
                }
            }

            // Stays empty whenever any reflection step finds nothing, the factory is null, or
            // reading or calling the factory throws. In those cases the key is the type name
            // alone.
            var contextKey = "";

            // Use the private property to reach the internal context
            var info = context.GetType().GetProperty("InternalContext", BindingFlags.Instance | BindingFlags.NonPublic);

            if (info != null) 
            {
                var contex = info.GetValue(context, null);

                if (contex != null) 
                {
                    // Reads the private factory field from the internal context object. A null
                    // FieldInfo simply skips the suffix.
                    FieldInfo cacheKeyFactoryFieldInfo = contex.GetType().GetField("_cacheKeyFactory", BindingFlags.Instance | BindingFlags.NonPublic);
        
                       if (cacheKeyFactoryFieldInfo != null) 
                            {       
                                try
                                { 
                                    var cacheKeyFactory = (Func<DbContext, IDbModelCacheKey>) cacheKeyFactoryFieldInfo.GetValue(contex);
          
                                    if (cacheKeyFactory != null) 
                                    {
                                        var cacheKey = cacheKeyFactory(context);

                                        // Only the hash code is kept, so two contexts of the same
                                        // type whose model cache keys produce equal hashes share
                                        // one cached model.
                                        contextKey = ";ModelCacheKey=" + cacheKey.GetHashCode();

                                    }
                                }
                                catch
                                { }
                            }
                }
            }

            // FullName is the fallback when AssemblyQualifiedName is null or empty.
            return (!String.IsNullOrEmpty(type.AssemblyQualifiedName) ? type.AssemblyQualifiedName : type.FullName) + contextKey;
        }
}
