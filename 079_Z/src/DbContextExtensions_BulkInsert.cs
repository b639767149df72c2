using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

/// <summary>
///     A class that provides DbContext extension methods that perform BulkInsert.
/// </summary>
public
    static
    partial class DbContextExtensions
{
    /// <summary>
    ///     Performs a quick bulk insert operation.From the given list of entities, it will executed inserted statements to the database.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk insert.</param>
    /// <param name="bulkOperationFactory">The factory to declare custom settings of the BulkOperation.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    public static void BulkInsert<T>(this DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // The pre-insert hook runs before any option is read, so it sees the caller's original
        // sequence even when the insert is later rerouted to merge or update.
        if (EntityFrameworkManager.PreBulkInsert != null) EntityFrameworkManager.PreBulkInsert(@this, entities);

        using (var bulk = CreateBulkOperationWithFactory(@this, bulkOperationFactory))
        {
            // Streaming applies only when StreamSize is positive and the input is not exactly a
            // List<T>; a List<T> subclass or array still streams, while a plain List<T> falls
            // through to the branches below.
            if (bulk.StreamSize > 0 && entities.GetType() != typeof(List<T>))
            {
                // Each streamed chunk re-enters this method with the same factory, so the hook and
                // every option below are applied again per chunk.
                InvokeInBatches(bulk, @this, entities, bulkOperationFactory,
                    (context, subEntities, factory) => BulkInsert(context, subEntities, factory));
            }
            else if (bulk.IsSerializable)
            {
                // A serializable insert is handed to BulkMerge as a whole, so rows that already
                // exist are updated rather than inserted and the merge hook also fires.
                BulkMerge(@this, entities, bulkOperationFactory);
            }
            else if (bulk.IsSnapshot)
            {
                // A snapshot insert is handed to BulkUpdate, so only existing rows are touched by
                // this call.
                BulkUpdate(@this, entities, bulkOperationFactory);
            }
            else if (bulk.IncludeGraph)
            {
                // The graph branch saves the entities and their related records through a separate
                // context rather than the executor.
                bool isEntitiesAsync;
                // CREATE CONTEXT FROM ENTITY
                DbContext subContext = EntityFrameworkManager.AddEntitiesToContext(@this, bulk, entities, bulk.UnsafeMode, out isEntitiesAsync);

                // The caller's builder is captured before the save so it still runs first, and the
                // settings forced after it override whatever it sets.
                var originalOperationBuilder = bulk.IncludeGraphOperationBuilder;

                subContext.BulkSaveChanges(false, operation =>
                {
                    originalOperationBuilder?.Invoke(operation);
                    // Statistics are turned off after the caller's builder runs, so a builder
                    // cannot turn them back on.
                    operation.CalculateStats = false;
                    // The operation created inside the save is stored back on bulk, so bulk refers
                    // to the operation that actually ran.
                    bulk.Operation = operation;
                });

                // Entities are moved back to the calling context only when AddEntitiesToContext
                // reported them through isEntitiesAsync.
                if (isEntitiesAsync) EntityFrameworkManager.ReattachEntities(subContext, @this);
            }
            else if (bulk.DataTableBatchSize != 0)
            {
                // The whole input is materialized once so batches can be taken by index.
                var entitiesList = entities.ToList(0);
                // With DataTableBatchSize 1000 and 2500 entities the loop sends batches of 1000,
                // 1000 and 500; an empty input sends none, and a negative size never ends the loop
                // after the first pass.
                for (int i = 0; i < entitiesList.Count; i += bulk.DataTableBatchSize)
                {
                    var subentities = entitiesList.Skip(i).Take(bulk.DataTableBatchSize);
                    BulkExecutor2.BulkInsert(bulk, @this, subentities, null);
                }
            }
            else
            {
                // Without streaming, graph or batching, the whole sequence goes to the executor in
                // one call.
                BulkExecutor2.BulkInsert(bulk, @this, entities, null);
            }
        }
    }

    /// <summary>
    ///     Performs a quick bulk insert operation.From the given list of entities, it will executed inserted statements to the database.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk insert.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    public static void BulkInsert<T>(this DbContext @this, IEnumerable<T> entities) where T : class
    {
        BulkInsert(@this, entities, (Action<EntityBulkOperation<T>>) null);
    }

    /// <summary>
    ///     (For advance users) Performs a quick bulk insert operation.From the given list of entities, it will executed inserted
    ///     statements to the database.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk insert.</param>
    /// <param name="options">The bulk operation options.</param>
    /// <param name="entitiesToUpdate">
    ///     The entities to update instead of performing an insert operation. An insert operation will
    ///     be done instead if this parameter is null or not specified.
    /// </param>
    internal static void BulkInsert<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options, List<object> entitiesToUpdate) where T : class
    {
        // The entitiesToUpdate argument is forwarded to an overload taking four arguments.
        BulkInsert(@this, entities, (Action<EntityBulkOperation<T>>) options.CreateCallbackAction(), entitiesToUpdate);
    }

    /// <summary>
    ///     Performs a quick bulk insert operation.From the given list of entities, it will executed inserted statements to the database.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk insert.</param>
    /// <param name="options">The bulk operation options.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    public static void BulkInsert<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options) where T : class
    {
        BulkInsert(@this, entities, (Action<EntityBulkOperation<T>>) options.CreateCallbackAction());
    }

    /// <summary>
    ///     Performs a quick bulk insert operation in an asynchronous way. From the given list of entities, it will executed inserted statements to the database.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk insert.</param>
    /// <param name="bulkOperationFactory">The factory to declare custom settings of the BulkOperation.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkInsertAsync<T>(this DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        return BulkInsertAsync(@this, entities, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    ///     Performs a quick bulk insert operation in an asynchronous way. From the given list of entities, it will executed inserted statements to the database.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk insert.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkInsertAsync<T>(this DbContext @this, IEnumerable<T> entities) where T : class
    {
        return BulkInsertAsync(@this, entities, (Action<EntityBulkOperation<T>>) null, CancellationToken.None);
    }

    /// <summary>
    ///     Performs a quick bulk insert operation in an asynchronous way. From the given list of entities, it will executed inserted statements to the database.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk insert.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while waiting for the task to complete.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkInsertAsync<T>(this DbContext @this, IEnumerable<T> entities, CancellationToken cancellationToken) where T : class
    {
        return BulkInsertAsync(@this, entities, (Action<EntityBulkOperation<T>>) null, cancellationToken);
    }

    /// <summary>
    ///     Performs a quick bulk insert operation in an asynchronous way. From the given list of entities, it will executed inserted statements to the database.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk insert.</param>
    /// <param name="bulkOperationFactory">The factory to declare custom settings of the BulkOperation.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while waiting for the task to complete.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static async Task BulkInsertAsync<T>(this DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        // Same order and branches as the blocking version; the hook still runs synchronously
        // before the first await.
        if (EntityFrameworkManager.PreBulkInsert != null) EntityFrameworkManager.PreBulkInsert(@this, entities);

        using (var bulk = CreateBulkOperationWithFactory(@this, bulkOperationFactory))
        {
            if (bulk.StreamSize > 0 && entities.GetType() != typeof(List<T>))
            {
                // Each streamed chunk is processed by the blocking BulkInsert, so per-chunk work
                // does not observe the cancellation token.
                await BulkProcessBatchSizeAsync(bulk, @this, entities, bulkOperationFactory, (context, subEntities, factory) => BulkInsert(context, subEntities, factory), cancellationToken).ConfigureAwait(false);
            }
            else if (bulk.IsSerializable)
            {
                // The rerouted merge and update awaits omit ConfigureAwait(false), unlike the
                // other awaits here, so they resume on the captured context.
                await BulkMergeAsync(@this, entities, bulkOperationFactory, cancellationToken);
            }
            else if (bulk.IsSnapshot)
            {
                await BulkUpdateAsync(@this, entities, bulkOperationFactory, cancellationToken);
            }
            else if (bulk.IncludeGraph)
            {
                bool isEntitiesAsync;
                // CREATE CONTEXT FROM ENTITY
                DbContext subContext = EntityFrameworkManager.AddEntitiesToContext(@this, bulk, entities, bulk.UnsafeMode, out isEntitiesAsync);

                var originalOperationBuilder = bulk.IncludeGraphOperationBuilder;

                // The same overrides as the blocking path are applied after the caller's builder
                // inside the asynchronous save.
                await subContext.BulkSaveChangesAsync(false, operation =>
                {
                    originalOperationBuilder?.Invoke(operation);
                    operation.CalculateStats = false;
                    bulk.Operation = operation;
                }, cancellationToken).ConfigureAwait(false);

                if (isEntitiesAsync) EntityFrameworkManager.ReattachEntities(subContext, @this);
            }
            else if (bulk.DataTableBatchSize != 0)
            {
                var entitiesList = entities.ToList(0);
                for (int i = 0; i < entitiesList.Count; i += bulk.DataTableBatchSize)
                {
                    var subentities = entitiesList.Skip(i).Take(bulk.DataTableBatchSize);
                    // Batches are awaited one after another, so a cancellation stops before the
                    // next batch but leaves earlier batches written.
                    await BulkExecutor2.BulkInsertAsync(bulk, @this, subentities, null, cancellationToken).ConfigureAwait(false);
                }
            }
            else
            {
                await BulkExecutor2.BulkInsertAsync(bulk, @this, entities, null, cancellationToken).ConfigureAwait(false);
            }
        }
    }

    /// <summary>
    ///     Performs a quick bulk insert operation in an asynchronous way. From the given list of entities, it will executed inserted statements to the database.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk insert.</param>
    /// <param name="options">The bulk operation options.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkInsertAsync<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options) where T : class
    {
        return BulkInsertAsync(@this, entities, (Action<EntityBulkOperation<T>>) options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    ///     Performs a quick bulk insert operation in an asynchronous way. From the given list of entities, it will executed inserted statements to the database.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk insert.</param>
    /// <param name="options">The bulk operation options.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while waiting for the task to complete.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkInsertAsync<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        return BulkInsertAsync(@this, entities, (Action<EntityBulkOperation<T>>) options.CreateCallbackAction(), cancellationToken);
    }
}
