using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

/// <summary>
///     A class that provides DbContext extension methods that perform BulkMerge.
/// </summary>
public
    static
    partial class DbContextExtensions
{
    /// <summary>
    ///     Performs a quick bulk merge operation. For the given list of entities, it will insert a row if it doesn't exist and update it if it does.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk merge.</param>
    /// <param name="bulkOperationFactory">The factory to declare custom settings of the BulkOperation.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    public static void BulkMerge<T>(this DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // The merge hook runs before the options are read, so it sees the caller's original
        // sequence.
        if (EntityFrameworkManager.PreBulkMerge != null) EntityFrameworkManager.PreBulkMerge(@this, entities);

        using (var bulk = CreateBulkOperationWithFactory(@this, bulkOperationFactory))
        {
            // Streaming applies only when StreamSize is positive and the input is not exactly a
            // List<T>.
            if (bulk.StreamSize > 0 && entities.GetType() != typeof(List<T>))
            {
                // Each streamed chunk re-enters this method, so the hook and every option are
                // applied again per chunk.
                InvokeInBatches(bulk, @this, entities, bulkOperationFactory,
                    (context, subEntities, factory) => BulkMerge(context, subEntities, factory));
            }
            else if (bulk.IncludeGraph)
            {
                bool isEntitiesAsync;
                // CREATE CONTEXT FROM ENTITY
                DbContext subContext = EntityFrameworkManager.AddEntitiesToContext(@this, bulk, entities, bulk.UnsafeMode, out isEntitiesAsync);

                var originalOperationBuilder = bulk.IncludeGraphOperationBuilder;

                // The graph branch saves the entities and related records through a separate
                // context; the caller's builder runs first and the forced settings after it win.
                subContext.BulkSaveChanges(false, operation =>
                {
                    originalOperationBuilder?.Invoke(operation);
                    operation.CalculateStats = false;
                    bulk.Operation = operation;
                });

                // Entities are moved back to the calling context only when AddEntitiesToContext
                // reported isEntitiesAsync.
                if (isEntitiesAsync) EntityFrameworkManager.ReattachEntities(subContext, @this);
            }
            else if (bulk.DataTableBatchSize != 0)
            {
                // The input is materialized once so batches can be sliced by index.
                var entitiesList = entities.ToList(0);
                // With DataTableBatchSize 500 and 1200 entities the loop merges 500, 500 and 200;
                // an empty input merges nothing.
                for (int i = 0; i < entitiesList.Count; i += bulk.DataTableBatchSize)
                {
                    var subentities = entitiesList.Skip(i).Take(bulk.DataTableBatchSize);
                    BulkExecutor2.BulkMerge(bulk, @this, subentities);
                }
            }
            else
            {
                BulkExecutor2.BulkMerge(bulk, @this, entities);
            }
        }
    }

    /// <summary>
    ///     Performs a quick bulk merge operation. For the given list of entities, it will insert a row if it doesn't exist and update it if it does.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to perform BulkMerge.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    public static void BulkMerge<T>(this DbContext @this, IEnumerable<T> entities) where T : class
    {
        BulkMerge(@this, entities, (Action<EntityBulkOperation<T>>) null);
    }

    /// <summary>
    ///     Performs a quick bulk merge operation. For the given list of entities, it will insert a row if it doesn't exist and update it if it does.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to perform BulkMerge.</param>
    /// <param name="options">The bulk operation options.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    public static void BulkMerge<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options) where T : class
    {
        BulkMerge(@this, entities, (Action<EntityBulkOperation<T>>) options.CreateCallbackAction());
    }

    /// <summary>
    ///     Performs a quick bulk merge operation in an asynchronous way. For the given list of entities, it will insert a row if it doesn't exist and update it if it does.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk merge.</param>
    /// <param name="bulkOperationFactory">The factory to declare custom settings of the BulkOperation.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkMergeAsync<T>(this DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        return BulkMergeAsync(@this, entities, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    ///     Performs a quick bulk merge operation in an asynchronous way. For the given list of entities, it will insert a row if it doesn't exist and update it if it does.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk merge.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkMergeAsync<T>(this DbContext @this, IEnumerable<T> entities) where T : class
    {
        return BulkMergeAsync(@this, entities, (Action<EntityBulkOperation<T>>) null, CancellationToken.None);
    }

    /// <summary>
    ///     Performs a quick bulk merge operation in an asynchronous way. For the given list of entities, it will insert a row if it doesn't exist and update it if it does.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk merge.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while waiting for the task to complete.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkMergeAsync<T>(this DbContext @this, IEnumerable<T> entities, CancellationToken cancellationToken) where T : class
    {
        return BulkMergeAsync(@this, entities, (Action<EntityBulkOperation<T>>) null, cancellationToken);
    }

    /// <summary>
    ///     Performs a quick bulk merge operation in an asynchronous way. For the given list of entities, it will insert a row if it doesn't exist and update it if it does.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk merge.</param>
    /// <param name="bulkOperationFactory">The factory to declare custom settings of the BulkOperation.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while waiting for the task to complete.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static async Task BulkMergeAsync<T>(this DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        if (EntityFrameworkManager.PreBulkMerge != null) EntityFrameworkManager.PreBulkMerge(@this, entities);

        using (var bulk = CreateBulkOperationWithFactory(@this, bulkOperationFactory))
        {
            if (bulk.StreamSize > 0 && entities.GetType() != typeof(List<T>))
            {
                // Each streamed chunk runs the blocking BulkMerge, so chunk work does not observe
                // the cancellation token.
                await BulkProcessBatchSizeAsync(bulk, @this, entities, bulkOperationFactory,
                    (context, subEntities, factory) => BulkMerge(context, subEntities, factory), cancellationToken).ConfigureAwait(false);
            }
            else if (bulk.IncludeGraph)
            {
                bool isEntitiesAsync;
                // CREATE CONTEXT FROM ENTITY
                DbContext subContext = EntityFrameworkManager.AddEntitiesToContext(@this, bulk, entities, bulk.UnsafeMode, out isEntitiesAsync);

                var originalOperationBuilder = bulk.IncludeGraphOperationBuilder;

                // Statistics are forced off and the running operation stored on bulk after the
                // caller's builder, as in the blocking path.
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
                    // Batches run in sequence, so a cancellation leaves earlier batches already
                    // merged.
                    await BulkExecutor2.BulkMergeAsync(bulk, @this, subentities, cancellationToken).ConfigureAwait(false);
                }
            }
            else
            {
                await BulkExecutor2.BulkMergeAsync(bulk, @this, entities, cancellationToken).ConfigureAwait(false);
            }
        }
    }

    /// <summary>
    ///     Performs a quick bulk merge operation in an asynchronous way. For the given list of entities, it will insert a row if it doesn't exist and update it if it does.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk merge.</param>
    /// <param name="options">The bulk operation options.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkMergeAsync<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options) where T : class
    {
        return BulkMergeAsync(@this, entities, (Action<EntityBulkOperation<T>>) options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    ///     Performs a quick bulk merge operation in an asynchronous way. For the given list of entities, it will insert a row if it doesn't exist and update it if it does.
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk merge.</param>
    /// <param name="options">The bulk operation options.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while waiting for the task to complete.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkMergeAsync<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        return BulkMergeAsync(@this, entities, (Action<EntityBulkOperation<T>>) options.CreateCallbackAction(), cancellationToken);
    }
}
