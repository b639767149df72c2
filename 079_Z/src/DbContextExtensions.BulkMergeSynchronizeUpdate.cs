using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

/// <summary>
/// A class that represents the DbContext extensions.
/// </summary>
public static partial class DbContextExtensions
{
    #region BulkMerge

    /// <summary>
    /// Bulk merge that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to use for the operation.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    public static void BulkMerge<T>(this DbContext @this, IEnumerable<object> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
        where T : class
    {
        // Holds the current batch slice. It is only assigned when DataTableBatchSize is non-zero.
        var chunkEntities = default(IEnumerable<object>);

        #region Check Entity

        // Enumerates the input exactly once. The type check, the hook and the batching all reuse
        // this list, so a lazy or single-pass sequence is never read twice.
        var items = entities.ToList();

        // All returns true for an empty list, so an empty input always takes the typed path and
        // never reaches the hook or batching below.
        if (items.All(x => x is T))
        {
            // When every item is a T, the work goes to the typed overload. This method does not
            // invoke PreBulkMerge on that path.
            BulkMerge(@this, items.Cast<T>(), bulkOperationFactory);
            // Returning here keeps the untyped hook and checks from running after the typed
            // overload has finished.
            return;
        }

        #endregion

        #region hook Before Bulk

        // The hook runs only for mixed or non-T content, and it receives the materialized list
        // rather than the caller's sequence.
        if (EntityFrameworkManager.PreBulkMerge != null)
        {
            // Runs before the bulk operation is created, so a hook that throws stops the merge
            // before any context exists.
            EntityFrameworkManager.PreBulkMerge(@this, items);
        }

        #endregion

        // Wrapping lets a null bulkOperationFactory pass through. Without the null check, invoking
        // the factory would throw NullReferenceException.
        Action<EntityBulkOperation<T>> bulkOperationFactoryWrapper = bulkOperation => { if (bulkOperationFactory != null) { bulkOperationFactory(bulkOperation); } };
        // The using block disposes the operation after every batch finishes, including when a
        // return exits from inside the batching branch.
        using (var context = CreateBulkOperationWithFactory(@this, bulkOperationFactoryWrapper))
        {
            // Tests the runtime type of the caller's original sequence, not the copied list. Only
            // an exact List<object> passes, so a derived list type or a LINQ query throws when
            // StreamSize is positive.
            if (context.StreamSize > 0 && entities.GetType() != typeof(List<object>))
            {
                // The message is formatted with the full name of the runtime type that was passed
                // in.
                throw new Exception(string.Format(ExceptionMessages.StreamSizeUntypedMessage, entities.GetType().FullName));
            }

            // IncludeGraph is rejected on this untyped path whatever the content, because the
            // settings are only known once the factory has run.
            if (context.IncludeGraph)
            {
                throw new Exception(string.Format(ExceptionMessages.IncludeGraphUntypedMessage, entities.GetType().FullName));
            }

            // Zero means no batching, and the whole list is sent in one call below.
            if (context.DataTableBatchSize != 0)
            {
                // Example: 2500 items with a batch size of 1000 produce skips of 0, 1000 and 2000.
                // That makes three calls with 1000, 1000 and 500 items.
                for (int skip = 0; skip < items.Count; skip += context.DataTableBatchSize)
                {
                    // Skip/Take is lazy over the materialized list. The slice is enumerated only
                    // when the operation reads it, and items is not changed meanwhile.
                    chunkEntities = items.Skip(skip).Take(context.DataTableBatchSize);
                    // Every batch reuses the same configured operation and the same DbContext.
                    context.BulkMerge(@this, chunkEntities);
                }
                // Returning here prevents the unbatched call below from processing the whole list
                // a second time.
                return;
            }

            // Used only when DataTableBatchSize is zero: all items are sent in one operation.
            context.BulkMerge(@this, items);
        }
    }

    /// <summary>
    /// Bulk merge that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to merges.</param>
    /// <param name="entities">The entities to merge.</param>
    public static void BulkMerge(this DbContext @this, Type type, IEnumerable<object> entities)
    {
        // Passes a null factory, so the dispatcher uses default settings.
        BulkMerge(@this, type, entities, default(Action<BulkOperation>));
    }

    /// <summary>
    /// Bulk merge that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to merge.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    public static void BulkMerge(this DbContext @this, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory)
    {
        // The untyped Type overloads all route through the dispatcher with the action kind set to
        // Merge.
        BulkOperationDispatcher.BulkOperationNonGeneric(@this, type, entities, bulkOperationFactory, BulkOperationActionType.Merge);
    }

    /// <summary>
    /// Bulk merge that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <param name="options">The options used to configure the operation.</param>
    public static void BulkMerge<T>(this DbContext @this, IEnumerable<object> entities, BulkOperationOptions options)
        where T : class
    {
        // The explicit cast throws InvalidCastException at run time if the callback that the
        // options return is not an Action<EntityBulkOperation<T>>.
        BulkMerge<T>(@this, entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
    }

    /// <summary>
    /// Bulk merge that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to merge.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <param name="options">The options used to configure the operation.</param>
    public static void BulkMerge(this DbContext @this, Type type, IEnumerable<object> entities, BulkOperationOptions options)
    {
        // Validates the options for non-generic use before the callback is built, so invalid
        // options fail before any database work begins.
        options.EnsureNonGenericOptions();

        // Resolves to the Action<BulkOperation> overload, which hands the work to the dispatcher.
        BulkMerge(@this, type, entities, options.CreateCallbackAction());
    }

    #endregion

    #region BulkMergeAsync

    /// <summary>
    /// Asynchronously bulk merge that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkMergeAsync<T>(this DbContext @this, IEnumerable<object> entities)
        where T : class
    {
        // Uses a null factory and CancellationToken.None, so the call cannot be cancelled.
        return BulkMergeAsync<T>(@this, entities, default(Action<EntityBulkOperation<T>>), CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk merge that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkMergeAsync<T>(this DbContext @this, IEnumerable<object> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
        where T : class
    {
        // Cancellation is not available through this overload.
        return BulkMergeAsync<T>(@this, entities, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk merge that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <param name="cancellationToken">A token to allows the process of cancellation notification.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkMergeAsync<T>(this DbContext @this, IEnumerable<object> entities, CancellationToken cancellationToken)
        where T : class
    {
        // Uses default settings, but the caller's token is still honoured.
        return BulkMergeAsync<T>(@this, entities, default(Action<EntityBulkOperation<T>>), cancellationToken);
    }

    /// <summary>
    /// Asynchronously bulk merge that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    /// <param name="cancellationToken">A token to allows the process of cancellation notification.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static async Task BulkMergeAsync<T>(this DbContext @this, IEnumerable<object> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
        where T : class
    {
        // Same flow as the synchronous BulkMerge<T>, with each database call awaited.
        var chunkEntities = default(IEnumerable<object>);

        #region Check Entity

        // Materialized once before the first await, so later changes to the source do not affect
        // the batches.
        var items = entities.ToList();

        // An empty input is routed to the typed overload, and the hook below is skipped.
        if (items.All(x => x is T))
        {
            // This await does not use AnyContext, unlike the batch calls further down.
            await BulkMergeAsync(@this, items.Cast<T>(), bulkOperationFactory, cancellationToken);
            return;
        }

        #endregion

        #region hook Before Bulk

        // The hook is synchronous and runs before any awaited work.
        if (EntityFrameworkManager.PreBulkMerge != null)
        {
            EntityFrameworkManager.PreBulkMerge(@this, items);
        }

        #endregion

        // Tolerates a null factory in the same way as the synchronous version.
        Action<EntityBulkOperation<T>> bulkOperationFactoryWrapper = bulkOperation => { if (bulkOperationFactory != null) { bulkOperationFactory(bulkOperation); } };
        // The operation is disposed only after the last awaited batch completes.
        using (var context = CreateBulkOperationWithFactory(@this, bulkOperationFactoryWrapper))
        {
            // Only an exact List<object> may be streamed. Any other runtime type of the original
            // argument throws.
            if (context.StreamSize > 0 && entities.GetType() != typeof(List<object>))
            {
                throw new Exception(string.Format(ExceptionMessages.StreamSizeUntypedMessage, entities.GetType().FullName));
            }

            // Graph inclusion cannot be used with untyped entities.
            if (context.IncludeGraph)
            {
                throw new Exception(string.Format(ExceptionMessages.IncludeGraphUntypedMessage, entities.GetType().FullName));
            }

            // Zero sends everything in one awaited call.
            if (context.DataTableBatchSize != 0)
            {
                // Batches run one after another, and each is awaited before the next starts.
                // Example: 250 items with a batch size of 100 give slices of 100, 100 and 50.
                for (int skip = 0; skip < items.Count; skip += context.DataTableBatchSize)
                {
                    chunkEntities = items.Skip(skip).Take(context.DataTableBatchSize);
                    // The token is passed to each batch. Batches that have already completed are
                    // not undone by a later cancellation.
                    await context.BulkMergeAsync(@this, chunkEntities, cancellationToken).AnyContext();
                }
                // Skips the full-list call so that no item is merged twice.
                return;
            }

            // Single call over all items when batching is off.
            await context.BulkMergeAsync(@this, items, cancellationToken).AnyContext();
        }
    }

    /// <summary>
    /// Asynchronously bulk merge that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to merges.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkMergeAsync(this DbContext @this, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory)
    {
        // Not cancellable: it supplies CancellationToken.None.
        return BulkMergeAsync(@this, type, entities, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk merge that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to merges.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkMergeAsync(this DbContext @this, Type type, IEnumerable<object> entities)
    {
        // Uses default settings and no cancellation.
        return BulkMergeAsync(@this, type, entities, default(Action<BulkOperation>), CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk merge that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to merges.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <param name="cancellationToken">A token to allows the process of cancellation notification.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkMergeAsync(this DbContext @this, Type type, IEnumerable<object> entities, CancellationToken cancellationToken)
    {
        // Uses default settings and the caller's token.
        return BulkMergeAsync(@this, type, entities, default(Action<BulkOperation>), cancellationToken);
    }

    /// <summary>
    /// Asynchronously bulk merge that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to merges.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    /// <param name="cancellationToken">A token to allows the process of cancellation notification.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkMergeAsync(this DbContext @this, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken)
    {
        // All untyped async merges end here, with the action kind set to Merge.
        return BulkOperationDispatcher.BulkOperationNonGenericAsync(@this, type, entities, bulkOperationFactory, cancellationToken, BulkOperationActionType.Merge);
    }

    /// <summary>
    /// Asynchronously bulk merge that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to merges.</param>
    /// <param name="options">The options used to configure the operation.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkMergeAsync<T>(this DbContext @this, IEnumerable<object> entities, BulkOperationOptions options)
        where T : class
    {
        // The cast can throw InvalidCastException if the callback does not match the generic
        // operation type.
        return BulkMergeAsync<T>(@this, entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk merge that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to merges.</param>
    /// <param name="options">The options used to configure the operation.</param>
    /// <param name="cancellationToken">A token to allows the process of cancellation notification.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkMergeAsync<T>(this DbContext @this, IEnumerable<object> entities, BulkOperationOptions options, CancellationToken cancellationToken)
        where T : class
    {
        // The same cast rule applies; the token is forwarded unchanged.
        return BulkMergeAsync<T>(@this, entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
    }

    /// <summary>
    /// Asynchronously bulk merge that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to merge.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <param name="options">The options used to configure the operation.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkMergeAsync(this DbContext @this, Type type, IEnumerable<object> entities, BulkOperationOptions options)
    {
        // Non-generic validation runs synchronously, so invalid options throw before any Task is
        // returned.
        options.EnsureNonGenericOptions();

        return BulkMergeAsync(@this, type, entities, options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk merge that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to merge.</param>
    /// <param name="entities">The entities to merge.</param>
    /// <param name="options">The options used to configure the operation.</param>
    /// <param name="cancellationToken">A token to allows the process of cancellation notification.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkMergeAsync(this DbContext @this, Type type, IEnumerable<object> entities, BulkOperationOptions options, CancellationToken cancellationToken)
    {
        // The check throws synchronously, not through the returned Task.
        options.EnsureNonGenericOptions();

        return BulkMergeAsync(@this, type, entities, options.CreateCallbackAction(), cancellationToken);
    }

    #endregion

    #region BulkSynchronize

    /// <summary>
    /// Bulk synchronize that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to synchronize.</param>
    public static void BulkSynchronize<T>(this DbContext @this, IEnumerable<object> entities)
        where T : class
    {
        // A null factory means default settings.
        BulkSynchronize<T>(@this, entities, default(Action<EntityBulkOperation<T>>));
    }

    /// <summary>
    /// Bulk synchronize that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    public static void BulkSynchronize<T>(this DbContext @this, IEnumerable<object> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
        where T : class
    {
        // Same flow as BulkMerge<T>, but it runs synchronize operations and PreBulkSynchronize.

        #region Check Entity

        // Enumerated once, and this list is reused for the type check, the hook and the call.
        var items = entities.ToList();

        // An empty input takes the typed path without invoking PreBulkSynchronize here.
        if (items.All(x => x is T))
        {
            BulkSynchronize(@this, items.Cast<T>(), bulkOperationFactory);
            return;
        }

        #endregion

        #region hook Before Bulk

        // Runs only for inputs that are not entirely T.
        if (EntityFrameworkManager.PreBulkSynchronize != null)
        {
            EntityFrameworkManager.PreBulkSynchronize(@this, items);
        }

        #endregion

        // A null factory is allowed.
        Action<EntityBulkOperation<T>> bulkOperationFactoryWrapper = bulkOperation => { if (bulkOperationFactory != null) { bulkOperationFactory(bulkOperation); } };
        using (var context = CreateBulkOperationWithFactory(@this, bulkOperationFactoryWrapper))
        {
            // Streaming requires the original argument to be exactly List<object>.
            if (context.StreamSize > 0 && entities.GetType() != typeof(List<object>))
            {
                throw new Exception(string.Format(ExceptionMessages.StreamSizeUntypedMessage, entities.GetType().FullName));
            }

            // With IncludeGraph, this path throws using the bulk delete message, not the
            // untyped-graph message that merge and update use.
            if (context.IncludeGraph)
            {
                throw new Exception(ExceptionMessages.IncludeGraphBulkDeleteMessage);
            }

            // The whole list is synchronized in one call, so no row of the input is treated as
            // absent.
            context.BulkSynchronize(@this, items);
        }
    }

    /// <summary>
    /// Bulk synchronize that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to synchronize.</param>
    /// <param name="entities">The entities to synchronize.</param>
    public static void BulkSynchronize(this DbContext @this, Type type, IEnumerable<object> entities)
    {
        // Delegates with a null factory.
        BulkSynchronize(@this, type, entities, default(Action<BulkOperation>));
    }

    /// <summary>
    /// Bulk synchronize that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to synchronize.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    public static void BulkSynchronize(this DbContext @this, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory)
    {
        // Untyped synchronize goes through the dispatcher with the action kind set to Synchronize.
        BulkOperationDispatcher.BulkOperationNonGeneric(@this, type, entities, bulkOperationFactory, BulkOperationActionType.Synchronize);
    }

    /// <summary>
    /// Bulk synchronize that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="options">The options used to configure the operation.</param>
    public static void BulkSynchronize<T>(this DbContext @this, IEnumerable<object> entities, BulkOperationOptions options)
        where T : class
    {
        // The cast of the options callback throws at run time if the delegate type differs.
        BulkSynchronize<T>(@this, entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
    }

    /// <summary>
    /// Bulk synchronize that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to synchronize.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="options">The options used to configure the operation.</param>
    public static void BulkSynchronize(this DbContext @this, Type type, IEnumerable<object> entities, BulkOperationOptions options)
    {
        // Non-generic validation runs before the callback is created.
        options.EnsureNonGenericOptions();

        // Binds to the Action<BulkOperation> overload.
        BulkSynchronize(@this, type, entities, options.CreateCallbackAction());
    }

    #endregion

    #region BulkSynchronizeAsync

    /// <summary>
    /// Asynchronously bulk synchronize that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync<T>(this DbContext @this, IEnumerable<object> entities)
        where T : class
    {
        // No factory and no cancellation.
        return BulkSynchronizeAsync<T>(@this, entities, default(Action<EntityBulkOperation<T>>), CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk synchronize that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync<T>(this DbContext @this, IEnumerable<object> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
        where T : class
    {
        // Cannot be cancelled.
        return BulkSynchronizeAsync<T>(@this, entities, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk synchronize that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="cancellationToken">A token to allows the process of cancellation notification.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync<T>(this DbContext @this, IEnumerable<object> entities, CancellationToken cancellationToken)
        where T : class
    {
        // Uses default settings with the caller's token.
        return BulkSynchronizeAsync<T>(@this, entities, default(Action<EntityBulkOperation<T>>), cancellationToken);
    }

    /// <summary>
    /// Asynchronously bulk synchronize that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    /// <param name="cancellationToken">A token to allows the process of cancellation notification.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static async Task BulkSynchronizeAsync<T>(this DbContext @this, IEnumerable<object> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
        where T : class
    {
        // Async counterpart of BulkSynchronize<T>, with the same checks in the same order.

        #region Check Entity

        // Materialized before any await.
        var items = entities.ToList();

        // An empty list takes the typed path.
        if (items.All(x => x is T))
        {
            // This typed await has no AnyContext call, unlike the batch awaits.
            await BulkSynchronizeAsync(@this, items.Cast<T>(), bulkOperationFactory, cancellationToken);
            return;
        }

        #endregion

        #region hook Before Bulk

        // The hook runs synchronously before the operation is built.
        if (EntityFrameworkManager.PreBulkSynchronize != null)
        {
            EntityFrameworkManager.PreBulkSynchronize(@this, items);
        }

        #endregion

        // Tolerates a null factory.
        Action<EntityBulkOperation<T>> bulkOperationFactoryWrapper = bulkOperation => { if (bulkOperationFactory != null) { bulkOperationFactory(bulkOperation); } };
        // Disposed after the final awaited call.
        using (var context = CreateBulkOperationWithFactory(@this, bulkOperationFactoryWrapper))
        {
            // Only an exact List<object> is accepted when StreamSize is positive.
            if (context.StreamSize > 0 && entities.GetType() != typeof(List<object>))
            {
                throw new Exception(string.Format(ExceptionMessages.StreamSizeUntypedMessage, entities.GetType().FullName));
            }

            // Throws with the bulk delete message when IncludeGraph is set.
            if (context.IncludeGraph)
            {
                throw new Exception(ExceptionMessages.IncludeGraphBulkDeleteMessage);
            }

            // The whole list is synchronized in one awaited call.
            await context.BulkSynchronizeAsync(@this, items, cancellationToken).AnyContext();
        }
    }

    /// <summary>
    /// Asynchronously bulk synchronize that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to synchronize.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync(this DbContext @this, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory)
    {
        // Not cancellable.
        return BulkSynchronizeAsync(@this, type, entities, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk synchronize that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to synchronize.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync(this DbContext @this, Type type, IEnumerable<object> entities)
    {
        // Uses default settings and no cancellation.
        return BulkSynchronizeAsync(@this, type, entities, default(Action<BulkOperation>), CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk synchronize that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to synchronize.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="cancellationToken">A token to allows the process of cancellation notification.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync(this DbContext @this, Type type, IEnumerable<object> entities, CancellationToken cancellationToken)
    {
        // Uses default settings with the caller's token.
        return BulkSynchronizeAsync(@this, type, entities, default(Action<BulkOperation>), cancellationToken);
    }

    /// <summary>
    /// Asynchronously bulk synchronize that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to synchronize.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    /// <param name="cancellationToken">A token to allows the process of cancellation notification.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync(this DbContext @this, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken)
    {
        // Untyped async synchronize goes through the dispatcher with the action kind set to
        // Synchronize.
        return BulkOperationDispatcher.BulkOperationNonGenericAsync(@this, type, entities, bulkOperationFactory, cancellationToken, BulkOperationActionType.Synchronize);
    }

    /// <summary>
    /// Asynchronously bulk synchronize that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="options">The options used to configure the operation.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync<T>(this DbContext @this, IEnumerable<object> entities, BulkOperationOptions options)
        where T : class
    {
        // The cast may throw InvalidCastException if the callback type differs.
        return BulkSynchronizeAsync<T>(@this, entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk synchronize that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="options">The options used to configure the operation.</param>
    /// <param name="cancellationToken">A token to allows the process of cancellation notification.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync<T>(this DbContext @this, IEnumerable<object> entities, BulkOperationOptions options, CancellationToken cancellationToken)
        where T : class
    {
        // Same cast rule; the token is forwarded.
        return BulkSynchronizeAsync<T>(@this, entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
    }

    /// <summary>
    /// Asynchronously bulk synchronize that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to synchronize.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="options">The options used to configure the operation.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync(this DbContext @this, Type type, IEnumerable<object> entities, BulkOperationOptions options)
    {
        // Validation throws synchronously, before the Task exists.
        options.EnsureNonGenericOptions();

        return BulkSynchronizeAsync(@this, type, entities, options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously bulk synchronize that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to synchronize.</param>
    /// <param name="entities">The entities to synchronize.</param>
    /// <param name="options">The options used to configure the operation.</param>
    /// <param name="cancellationToken">A token to allows the process of cancellation notification.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync(this DbContext @this, Type type, IEnumerable<object> entities, BulkOperationOptions options, CancellationToken cancellationToken)
    {
        // Validation throws before any asynchronous work starts.
        options.EnsureNonGenericOptions();

        return BulkSynchronizeAsync(@this, type, entities, options.CreateCallbackAction(), cancellationToken);
    }

    #endregion

    #region BulkUpdate

    /// <summary>
    /// Bulk Update that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to update.</param>
    public static void BulkUpdate<T>(this DbContext @this, IEnumerable<object> entities)
        where T : class
    {
        // A null factory means default settings.
        BulkUpdate<T>(@this, entities, default(Action<EntityBulkOperation<T>>));
    }

    /// <summary>
    /// Bulk Update that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to update.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    public static void BulkUpdate<T>(this DbContext @this, IEnumerable<object> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
        where T : class
    {
        // Same flow as BulkMerge<T>, but with update operations and PreBulkUpdate.
        var chunkEntities = default(IEnumerable<object>);

        #region Check Entity

        // Enumerates the input once.
        var items = entities.ToList();

        // An empty input goes to the typed overload and skips PreBulkUpdate here.
        if (items.All(x => x is T))
        {
            BulkUpdate(@this, items.Cast<T>(), bulkOperationFactory);
            return;
        }

        #endregion

        #region hook Before Bulk

        // Runs only when at least one item is not a T.
        if (EntityFrameworkManager.PreBulkUpdate != null)
        {
            EntityFrameworkManager.PreBulkUpdate(@this, items);
        }

        #endregion

        // A null factory is allowed.
        Action<EntityBulkOperation<T>> bulkOperationFactoryWrapper = bulkOperation => { if (bulkOperationFactory != null) { bulkOperationFactory(bulkOperation); } };
        using (var context = CreateBulkOperationWithFactory(@this, bulkOperationFactoryWrapper))
        {
            // A positive StreamSize requires the argument to be exactly List<object>.
            if (context.StreamSize > 0 && entities.GetType() != typeof(List<object>))
            {
                throw new Exception(string.Format(ExceptionMessages.StreamSizeUntypedMessage, entities.GetType().FullName));
            }

            // IncludeGraph is rejected for untyped updates.
            if (context.IncludeGraph)
            {
                throw new Exception(string.Format(ExceptionMessages.IncludeGraphUntypedMessage, entities.GetType().FullName));
            }

            // Zero disables batching.
            if (context.DataTableBatchSize != 0)
            {
                // Example: 7 items with a batch size of 3 give updates of 3, 3 and 1 items.
                for (int skip = 0; skip < items.Count; skip += context.DataTableBatchSize)
                {
                    chunkEntities = items.Skip(skip).Take(context.DataTableBatchSize);
                    // Every chunk shares the same configured operation.
                    context.BulkUpdate(@this, chunkEntities);
                }
                // Stops the full-list update from running after the batches.
                return;
            }

            // Runs only when DataTableBatchSize is zero.
            context.BulkUpdate(@this, items);
        }
    }

    /// <summary>
    /// Bulk Update that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to update.</param>
    /// <param name="entities">The entities to update.</param>
    public static void BulkUpdate(this DbContext @this, Type type, IEnumerable<object> entities)
    {
        // Delegates with a null factory.
        BulkUpdate(@this, type, entities, default(Action<BulkOperation>));
    }

    /// <summary>
    /// Bulk Update that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to update.</param>
    /// <param name="entities">The entities to update.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    public static void BulkUpdate(this DbContext @this, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory)
    {
        // Untyped updates go through the dispatcher with the action kind set to Update.
        BulkOperationDispatcher.BulkOperationNonGeneric(@this, type, entities, bulkOperationFactory, BulkOperationActionType.Update);
    }

    /// <summary>
    /// Bulk Update that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to update.</param>
    /// <param name="options">The options used to configure the operation.</param>
    public static void BulkUpdate<T>(this DbContext @this, IEnumerable<object> entities, BulkOperationOptions options)
        where T : class
    {
        // The cast throws at run time if the options callback is not an
        // Action<EntityBulkOperation<T>>.
        BulkUpdate<T>(@this, entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
    }

    /// <summary>
    /// Bulk Update that operate on the database.
    /// </summary>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="type">The type of the entities to update.</param>
    /// <param name="entities">The entities to update.</param>
    /// <param name="options">The options used to configure the operation.</param>
    public static void BulkUpdate(this DbContext @this, Type type, IEnumerable<object> entities, BulkOperationOptions options)
    {
        // Non-generic options are validated before the callback is built.
        options.EnsureNonGenericOptions();

        // Binds to the Action<BulkOperation> overload.
        BulkUpdate(@this, type, entities, options.CreateCallbackAction());
    }

    #endregion

    #region BulkUpdateAsync

    /// <summary>
    /// Asynchronously Bulk Update that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to update.</param>
    /// <param name="bulkOperationFactory">A delegate that provide the BulkOperation to use for the operation.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkUpdateAsync<T>(this DbContext @this, IEnumerable<object> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
        where T : class
    {
        // Supplies CancellationToken.None, so this call cannot be cancelled.
        return BulkUpdateAsync<T>(@this, entities, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously Bulk Update that operate on the database.
    /// </summary>
    /// <typeparam name="T">The generic type.</typeparam>
    /// <param name="this">The DbContext to act on.</param>
    /// <param name="entities">The entities to update.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public static Task BulkUpdateAsync<T>(this DbContext @this, IEnumerable<object> entities)
        where T : class
    {
        // Uses default settings and no cancellation.
        return BulkUpdateAsync<T>(@this, entities, default(Action<EntityBulkOperation<T>>), CancellationToken.None);
    }

    #endregion
}
