using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;



/// <summary>
/// A entity framework context extensions.
/// </summary>
public static partial class DbContextExtensions
{
    #region SingleSynchronize

    /// <summary>
    /// Synchronize an entity into the database context.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation</param>
    /// <returns>A Task</returns>
    public static Task SingleSynchronizeAsync<T>(this System.Data.Entity.DbContext @this, object entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleSynchronizeAsync(entity, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Synchronize an entity into the database context.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to synchronize.</param>
    /// <returns>A Task</returns>
    public static Task SingleSynchronizeAsync<T>(this System.Data.Entity.DbContext @this, object entity) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleSynchronizeAsync<T>(entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
    }

    /// <summary>
    /// Synchronize an entity into the database context.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to synchronize.</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static Task SingleSynchronizeAsync<T>(this System.Data.Entity.DbContext @this, object entity, CancellationToken cancellationToken) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleSynchronizeAsync<T>(entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
    }

    /// <summary>
    /// Synchronize an entity into the database context.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static async Task SingleSynchronizeAsync<T>(this System.Data.Entity.DbContext @this, object entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        // A single entity is wrapped in a one-item List<object> and handled as a bulk synchronize.
        await @this.BulkSynchronizeAsync<T>(new List<object> { entity }, bulkOperationFactory, cancellationToken);
    }

    /// <summary>
    /// Synchronize an entity into the database context.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation.</param>
    /// <returns>A Task</returns>
    public static Task SingleSynchronizeAsync(this System.Data.Entity.DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory)
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleSynchronizeAsync(type, entity, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Synchronize an entity into the database context.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity.</param>
    /// <returns>A Task</returns>
    public static Task SingleSynchronizeAsync(this System.Data.Entity.DbContext @this, Type type, object entity)
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleSynchronizeAsync(type, entity, (Action<BulkOperation>)null, CancellationToken.None);
    }

    /// <summary>
    /// Synchronize an entity into the database context.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity.</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static Task SingleSynchronizeAsync(this System.Data.Entity.DbContext @this, Type type, object entity, CancellationToken cancellationToken)
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleSynchronizeAsync(type, entity, (Action<BulkOperation>)null, cancellationToken);
    }

    /// <summary>
    /// Synchronize an entity into the database context.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static Task SingleSynchronizeAsync(this System.Data.Entity.DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken)
    {
        // The factory is wrapped by MarkCompleted2 before the single entity is sent on as a
        // one-item list.
        bulkOperationFactory = BulkOperationActionExtensions.MarkCompleted2(bulkOperationFactory);

        return @this.BulkSynchronizeAsync(type, new List<object> { entity }, bulkOperationFactory, cancellationToken);
    }

    /// <summary>
    /// Synchronize an entity into the database context using the provided options.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    /// <returns>A Task</returns>
    public static Task SingleSynchronizeAsync<T>(this System.Data.Entity.DbContext @this, Object entity, BulkOperationOptions options) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleSynchronizeAsync<T>(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Synchronize an entity into the database context using the provided options.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static Task SingleSynchronizeAsync<T>(this System.Data.Entity.DbContext @this, Object entity, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleSynchronizeAsync<T>(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
    }

    /// <summary>
    /// Synchronize an entity into the database context using the provided options.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    /// <returns>A Task</returns>
    public static Task SingleSynchronizeAsync(this System.Data.Entity.DbContext @this, Type type, Object entity, BulkOperationOptions options)
    {
        // The options are checked for non-generic use before a callback is built from them, since
        // this overload has no T.
        options.EnsureNonGenericOptions();
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleSynchronizeAsync(type, entity, options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Synchronize an entity into the database context using the provided options.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static Task SingleSynchronizeAsync(this System.Data.Entity.DbContext @this, Type type, Object entity, BulkOperationOptions options, CancellationToken cancellationToken)
    {
        options.EnsureNonGenericOptions();
        return @this.SingleSynchronizeAsync(type, entity, options.CreateCallbackAction(), cancellationToken);
    }

    #endregion

    #region SingleUpdate

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    public static void SingleUpdate<T>(this System.Data.Entity.DbContext @this, Object entity) where T : class
    {
        @this.SingleUpdate<T>(entity, (Action<EntityBulkOperation<T>>)null);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation.</param>
    public static void SingleUpdate<T>(this System.Data.Entity.DbContext @this, Object entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // The factory is wrapped before the type check so both branches below use the same wrapped
        // callback.
        bulkOperationFactory = GetEntityBulkOperation<T>(bulkOperationFactory);
        // An entity that is a T is sent as a typed List<T>; anything else, including null, is sent
        // as a List<object>.
        var entityType = entity as T;

        if (entityType != null)
            @this.BulkUpdate(new List<T> { entityType }, bulkOperationFactory);
        else
            @this.BulkUpdate(new List<object> { entity }, bulkOperationFactory);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    public static void SingleUpdate(this System.Data.Entity.DbContext @this, Type type, object entity)
    {
        @this.SingleUpdate(type, entity, (Action<BulkOperation>)null);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity to insert, update or delete.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation.</param>
    public static void SingleUpdate(this System.Data.Entity.DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory)
    {
        // The factory is wrapped the same way as in the asynchronous non-generic overloads before
        // the one-item update.
        bulkOperationFactory = BulkOperationActionExtensions.MarkCompleted2(bulkOperationFactory);

        @this.BulkUpdate(type, new List<object> { entity }, bulkOperationFactory);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance using the provided options.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    public static void SingleUpdate<T>(this System.Data.Entity.DbContext @this, Object entity, BulkOperationOptions options) where T : class
    {
        // The callback built from the options is cast to the typed factory, so the options must
        // have been created for T.
        @this.SingleUpdate<T>(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance using the provided options.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    public static void SingleUpdate(this System.Data.Entity.DbContext @this, Type type, object entity, BulkOperationOptions options)
    {
        // The options must suit the non-generic path, where the callback is an
        // Action<BulkOperation>.
        options.EnsureNonGenericOptions();
        @this.SingleUpdate(type, entity, options.CreateCallbackAction());
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation</param>
    /// <returns>A Task</returns>
    public static Task SingleUpdateAsync<T>(this System.Data.Entity.DbContext @this, Object entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleUpdateAsync(entity, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <returns>A Task</returns>
    public static Task SingleUpdateAsync<T>(this System.Data.Entity.DbContext @this, Object entity) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleUpdateAsync<T>(entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static Task SingleUpdateAsync<T>(this System.Data.Entity.DbContext @this, Object entity, CancellationToken cancellationToken) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleUpdateAsync<T>(entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static async Task SingleUpdateAsync<T>(this System.Data.Entity.DbContext @this, Object entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        // Same split as the blocking version, but the factory is passed on unwrapped here.
        var entityType = entity as T;
        if (entityType != null)
            await @this.BulkUpdateAsync(new List<T> { entityType }, bulkOperationFactory, cancellationToken);
        else
            await @this.BulkUpdateAsync(new List<object> { entity }, bulkOperationFactory, cancellationToken);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation</param>
    /// <returns>A Task</returns>
    public static Task SingleUpdateAsync(this System.Data.Entity.DbContext @this, Type type, Object entity, Action<BulkOperation> bulkOperationFactory)
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleUpdateAsync(type, entity, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <returns>A Task</returns>
    public static Task SingleUpdateAsync(this System.Data.Entity.DbContext @this, Type type, Object entity)
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleUpdateAsync(type, entity, (Action<BulkOperation>)null, CancellationToken.None);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static Task SingleUpdateAsync(this System.Data.Entity.DbContext @this, Type type, Object entity, CancellationToken cancellationToken)
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleUpdateAsync(type, entity, (Action<BulkOperation>)null, cancellationToken);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation.</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static Task SingleUpdateAsync(this System.Data.Entity.DbContext @this, Type type, Object entity, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken)
    {
        // The factory is wrapped before the one-item list is sent to BulkUpdateAsync.
        bulkOperationFactory = BulkOperationActionExtensions.MarkCompleted2(bulkOperationFactory);

        return @this.BulkUpdateAsync(type, new List<object> { entity }, bulkOperationFactory, cancellationToken);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance using the provided options.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    /// <returns>A Task</returns>
    public static Task SingleUpdateAsync<T>(this System.Data.Entity.DbContext @this, Object entity, BulkOperationOptions options) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleUpdateAsync<T>(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance using the provided options.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entity">The entity to insert, update, or delete.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static Task SingleUpdateAsync<T>(this System.Data.Entity.DbContext @this, Object entity, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        return @this.SingleUpdateAsync<T>(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance using the provided options.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    /// <returns>A Task</returns>
    public static Task SingleUpdateAsync(this System.Data.Entity.DbContext @this, Type type, Object entity, BulkOperationOptions options)
    {
        options.EnsureNonGenericOptions();
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.SingleUpdateAsync(type, entity, options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Update an entity in the database context bypassing the Entity Framework change tracker and dramatically improving performance using the provided options.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type.</param>
    /// <param name="entity">The entity.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static Task SingleUpdateAsync(this System.Data.Entity.DbContext @this, Type type, Object entity, BulkOperationOptions options, CancellationToken cancellationToken)
    {
        options.EnsureNonGenericOptions();
        return @this.SingleUpdateAsync(type, entity, options.CreateCallbackAction(), cancellationToken);
    }

    #endregion

    #region BulkDelete

    /// <summary>
    /// Bulk Delete all entities provided from the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">A list of entities to delete.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation</param>
    public static void BulkDelete<T>(this System.Data.Entity.DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // The pre-delete hook sees the original sequence before any materialization or batching.
        if (EntityFrameworkManager.PreBulkDelete != null)
            EntityFrameworkManager.PreBulkDelete(@this, entities);

        using (var bulk = CreateBulkOperationWithFactory(@this, bulkOperationFactory))
        {
            // A caller-supplied sequence of any type other than List<T> is split into streamed
            // batches, each sent back through this BulkDelete overload; a List<T> falls through to
            // the single-pass path below. The exact type test means a subclass of List<T> is also
            // streamed.
            if (bulk.IsRowLock)
            {
                // Row locking deletes the given entities in one pass with the same bulk operation,
                // so none of the streaming, graph or batching rules below apply in that mode.
                BulkExecutor2.BulkDelete<T>(bulk, @this, entities);
                return;
            }

            if (bulk.StreamSize > 0)
            {
                // GetType() is compared exactly, so a derived list type counts as "not a List<T>"
                // here, while the async version uses "is" and accepts subclasses. Keep the two in
                // mind together when changing either test.
                if (entities.GetType() != typeof(List<T>))
                {
                    InvokeInBatches(bulk, @this, entities, bulkOperationFactory, BulkDelete<T>);
                    return;
                }
            }

            // Graph deletion is refused before any batch is sent, so a request with IncludeGraph
            // never reaches the database on the non-streamed path.
            if (bulk.IncludeGraph)
                throw new Exception(ExceptionMessages.IncludeGraphBulkDeleteMessage);

            // ReSharper disable once InvertIf
            if (bulk.DataTableBatchSize != 0)
            {
                // The sequence is materialized once so that each batch can be taken by index
                // without enumerating the source again.
                var list = EnumerableHelper.ToList<T>(entities, 0);

                var i = 0;
                // Batches are taken as consecutive slices of DataTableBatchSize items; with 2,500
                // entities and a size of 1,000 the loop sends 1,000, 1,000 and 500. An empty list
                // sends nothing.
                while (i < list.Count)
                {
                    // Each slice is a lazy Skip/Take over the materialized list, so the list must
                    // not change while the loop runs.
                    entities = list.Skip(i).Take(bulk.DataTableBatchSize);
                    BulkExecutor2.BulkDelete<T>(bulk, @this, entities);
                    i += bulk.DataTableBatchSize;
                }
                return;
            }

            BulkExecutor2.BulkDelete<T>(bulk, @this, entities);
        }
    }

    /// <summary>
    /// Bulk Delete all entities provided from the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">A list of entities to delete.</param>
    public static void BulkDelete<T>(this System.Data.Entity.DbContext @this, IEnumerable<T> entities) where T : class
    {
        @this.BulkDelete(entities, (Action<EntityBulkOperation<T>>)null);
    }

    /// <summary>
    /// Bulk Delete all entities provided from the database context bypassing the Entity Framework change tracker and dramatically improving performance using the provided options.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">A list of entities to delete.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    public static void BulkDelete<T>(this System.Data.Entity.DbContext @this, IEnumerable<T> entities, BulkOperationOptions options) where T : class
    {
        @this.BulkDelete(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
    }

    /// <summary>
    /// Asynchronously bulk deletes all entities provided from the database context bypassing the Entity Framework change tracker and dramatically improving performance using the configured options.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">A list of entities to delete.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation</param>
    /// <returns>A Task</returns>
    public static Task BulkDeleteAsync<T>(this System.Data.Entity.DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.BulkDeleteAsync(entities, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk deletes all entities provided from the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">A list of entities to delete.</param>
    /// <returns>A Task</returns>
    public static Task BulkDeleteAsync<T>(this System.Data.Entity.DbContext @this, IEnumerable<T> entities) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.BulkDeleteAsync(entities, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk delete all entities provided from the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">A list of entities to delete.</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static Task BulkDeleteAsync<T>(this System.Data.Entity.DbContext @this, IEnumerable<T> entities, CancellationToken cancellationToken = default(CancellationToken)) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.BulkDeleteAsync(entities, (Action<EntityBulkOperation<T>>)null, cancellationToken);
    }

    /// <summary>
    /// Asynchronously bulk delete all entities provided from the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">A list of entities to delete.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static async Task BulkDeleteAsync<T>(this System.Data.Entity.DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        using (var bulk = CreateBulkOperationWithFactory(@this, bulkOperationFactory))
        {
            if (bulk.IsRowLock)
            {
                await bulk.BulkDeleteAsync(@this, entities, cancellationToken);
                return;
            }

            if (bulk.StreamSize > 0)
            {
                // Unlike the blocking version, this test also treats subclasses of List<T> as
                // lists and sends them down the single-pass path.
                if (!(entities is List<T>))
                {
                    // A non-queryable sequence is materialized first so the stream process
                    // enumerates it only once; an IQueryable is passed on as is.
                    if (!(entities is IQueryable))
                        entities = entities.ToList();

                    // The stream process receives BulkDeleteAsync itself as the callback, so each
                    // streamed chunk re-enters this method.
                    await new BulkOperationAsync(bulk)
                        .MergeStreamProcessAsync(@this, entities, bulkOperationFactory, BulkDeleteAsync, cancellationToken);
                    return;
                }
            }

            if (bulk.IncludeGraph)
                throw new Exception(ExceptionMessages.IncludeGraphBulkDeleteMessage);

            // ReSharper disable once InvertIf
            if (bulk.DataTableBatchSize != 0)
            {
                var list = entities.ToList<T>();

                var i = 0;
                // This is a do-while, so unlike the blocking loop one BulkDeleteAsync call is made
                // even when the list is empty.
                do
                {
                    // ReSharper disable once ComplexConditionExpression
                    if (cancellationToken != null)
                        cancellationToken.ThrowIfCancellationRequested();

                    // Cancellation is checked before each batch, so batches already sent are not
                    // undone when the token fires between them.
                    entities = list.Skip(i).Take(bulk.DataTableBatchSize);
                    await bulk.BulkDeleteAsync(@this, entities, cancellationToken);
                    i += bulk.DataTableBatchSize;
                } while (i < list.Count);
                return;
            }

            await bulk.BulkDeleteAsync(@this, entities, cancellationToken);
        }
    }

    /// <summary>
    /// Asynchronously bulk delete all entities provided from the database context bypassing the Entity Framework change tracker and dramatically improving performance using the provided options.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">A list of entities to delete.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    /// <returns>A Task</returns>
    public static Task BulkDeleteAsync<T>(this System.Data.Entity.DbContext @this, IEnumerable<T> entities, BulkOperationOptions options) where T : class
    {
        // ReSharper disable once ExplicitCallerInfoArgument
        return @this.BulkDeleteAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk delete all entities provided from the database context bypassing the Entity Framework change tracker and dramatically improving performance using the provided options.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">A list of entities to delete.</param>
    /// <param name="options">Allows you to specify any operation options.</param>
    /// <param name="cancellationToken">Allows you to cancel the task early.</param>
    /// <returns>A Task</returns>
    public static Task BulkDeleteAsync<T>(this System.Data.Entity.DbContext @this, IEnumerable<T> entities, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        return @this.BulkDeleteAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
    }

    #endregion

    #region BulkInsert

    /// <summary>
    /// Bulk insert all entities provided into the database context bypassing the Entity Framework change tracker and dramatically improving performance.
    /// </summary>
    /// <typeparam name="T">The type of entity being operated on.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">A list of entities to insert.</param>
    /// <param name="bulkOperationFactory">Lets you customize the bulk operation</param>
    /// <param name="entitiesToUpdate">Used to sync back the new auto-increment values with the original entities to update.</param>
    internal static void BulkInsert<T>(this System.Data.Entity.DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, List<object> entitiesToUpdate) where T : class
    {
        // The pre-insert hook runs before the isolation-mode redirects, so it fires even when the
        // call ends up as a merge or an update.
        if (EntityFrameworkManager.PreBulkInsert != null)
            EntityFrameworkManager.PreBulkInsert(@this, entities);

        using (var bulk = CreateBulkOperationWithFactory(@this, bulkOperationFactory))
        {
            // Serializable mode turns the insert into a BulkMerge with the same factory, so
            // existing rows are updated rather than duplicated.
            if (bulk.IsSerializable)
            {
                @this.BulkMerge(entities, bulkOperationFactory);
                return;
            }

            // Snapshot mode sends the entities to BulkUpdate instead of inserting them, and
            // nothing below runs in that case.
            if (bulk.IsSnapshot)
            {
                @this.BulkUpdate(entities, bulkOperationFactory);
                return;
            }

            // The list is materialized before the data source hook so that the hook receives and
            // returns a concrete List<T>; it must return a List<T> or the cast throws.
            var list = EnumerableHelper.ToList<T>(entities, 0);
            if (EntityFrameworkManager.SetDataSourceBulkInsertAction != null)
                list = (List<T>)EntityFrameworkManager.SetDataSourceBulkInsertAction(list);

            // ReSharper disable once InvertIf
            if (bulk.DataTableBatchSize != 0)
            {
                // Slices follow the same rule as in BulkDelete: 2,500 rows with a batch size of
                // 1,000 give inserts of 1,000, 1,000 and 500, all sharing entitiesToUpdate for
                // syncing back generated values.
                var i = 0;
                while (i < list.Count)
                {
                    entities = list.Skip(i).Take(bulk.DataTableBatchSize);
                    BulkExecutor2.BulkInsert<T>(bulk, @this, entities, entitiesToUpdate);
                    i += bulk.DataTableBatchSize;
                }
                return;
            }

            BulkExecutor2.BulkInsert<T>(bulk, @this, list, entitiesToUpdate);
        }
    }

    #endregion
}
