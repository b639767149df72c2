using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

public static partial class DbContextExtensions
{
    #region SingleDelete

    /// <summary>
    /// Deletes the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to delete.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleDeleteAsync<T>(this DbContext @this, T entity, BulkOperationOptions options) where T : class
    {
        // The options object is turned into a callback here, and that callback is what the engine
        // applies. Changes made to the options after this call are seen only if
        // CreateCallbackAction reads them later.
        return SingleDeleteAsync(@this, entity, options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Deletes the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to delete.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleDeleteAsync<T>(this DbContext @this, T entity, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        // This forwards to the factory-based overload, so all option-based delete calls share one
        // code path. The caller's token is passed through unchanged.
        return SingleDeleteAsync(@this, entity, options.CreateCallbackAction(), cancellationToken);
    }

    /// <summary>
    /// Deletes the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to delete.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static async Task SingleDeleteAsync<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        // Unlike the insert, merge, synchronize and update paths, delete does not call
        // SetSingleItemModeIfNull, so a null factory reaches BulkDeleteAsync unchanged. Keep this
        // in mind before making the single-entity paths behave the same way.
        await @this.BulkDeleteAsync(new List<T> { entity }, bulkOperationFactory, cancellationToken);
    }

    #endregion SingleDelete

    #region SingleInsert

    /// <summary>
    /// Performs an insert for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to insert.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    public static void SingleInsert<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // The factory is replaced before the list is built, so the bulk insert sees the
        // replacement, not a null one. It is assigned back to the parameter; every later use in
        // this method gets the replaced value.
        bulkOperationFactory = bulkOperationFactory.SetSingleItemModeIfNull();

        // A single entity is wrapped in a one-element list because the bulk engine takes a
        // sequence. A null entity is not rejected here: the list then holds one null element and
        // the bulk call receives it as is.
        @this.BulkInsert(new List<T> { entity }, bulkOperationFactory);
    }

    /// <summary>
    /// Performs an insert for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to insert.</param>
    public static void SingleInsert<T>(this DbContext @this, T entity) where T : class
    {
        // The cast to Action<EntityBulkOperation<T>> is required. A bare null would match both
        // this overload and the BulkOperationOptions one, and the call would fail to compile as
        // ambiguous. Removing the cast also risks picking the options overload by mistake.
        @this.SingleInsert(entity, (Action<EntityBulkOperation<T>>)null);
    }

    /// <summary>
    /// Performs an insert for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to insert.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    public static void SingleInsert<T>(this DbContext @this, T entity, BulkOperationOptions options) where T : class
    {
        // Option-based inserts reuse the factory overload, so they also go through
        // SetSingleItemModeIfNull.
        @this.SingleInsert(entity, options.CreateCallbackAction());
    }

    /// <summary>
    /// Performs an insert for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to insert.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleInsertAsync<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // This simply adds CancellationToken.None; every async insert ends in the four-argument
        // overload.
        return @this.SingleInsertAsync(entity, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Performs an insert for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to insert.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleInsertAsync<T>(this DbContext @this, T entity) where T : class
    {
        // CancellationToken.None makes this call non-cancellable. The null factory is cast so the
        // call binds to the factory-based overload, not the options one.
        return @this.SingleInsertAsync(entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
    }

    /// <summary>
    /// Performs an insert for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to insert.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleInsertAsync<T>(this DbContext @this, T entity, CancellationToken cancellationToken) where T : class
    {
        // The cast picks the factory-based overload. Without it, null is ambiguous against the
        // BulkOperationOptions overload.
        return @this.SingleInsertAsync(entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
    }

    /// <summary>
    /// Performs an insert for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to insert.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static async Task SingleInsertAsync<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        // As in the synchronous insert, the factory is replaced before the list is created. An
        // async caller that passes no factory therefore gets the same setup as a synchronous one.
        bulkOperationFactory = bulkOperationFactory.SetSingleItemModeIfNull();

        // The await means a failure or a cancellation from BulkInsertAsync comes back through the
        // returned task. It does not throw synchronously at the call site.
        await @this.BulkInsertAsync(new List<T> { entity }, bulkOperationFactory, cancellationToken);
    }

    /// <summary>
    /// Performs an insert for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to insert.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleInsertAsync<T>(this DbContext @this, T entity, BulkOperationOptions options) where T : class
    {
        // The options are converted once, here, and the call goes through the single factory-based
        // async path.
        return @this.SingleInsertAsync(entity, options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Performs an insert for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to insert.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleInsertAsync<T>(this DbContext @this, T entity, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        // The caller's token is passed on unchanged after the options are converted into a
        // callback.
        return @this.SingleInsertAsync(entity, options.CreateCallbackAction(), cancellationToken);
    }

    #endregion SingleInsert

    #region SingleMerge

    /// <summary>
    /// Performs a merge for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to merge.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    public static void SingleMerge<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // The factory is replaced before the merge, the same way as in insert, update and
        // synchronize.
        bulkOperationFactory = bulkOperationFactory.SetSingleItemModeIfNull();

        // The one-element list is the unit the bulk merge works on. A null entity is forwarded
        // inside that list without being checked here.
        @this.BulkMerge(new List<T> { entity }, bulkOperationFactory);
    }

    /// <summary>
    /// Performs a merge for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to merge.</param>
    public static void SingleMerge<T>(this DbContext @this, T entity) where T : class
    {
        // The cast is needed to resolve null against the BulkOperationOptions overload.
        @this.SingleMerge(entity, (Action<EntityBulkOperation<T>>)null);
    }

    /// <summary>
    /// Performs a merge for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to merge.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    public static void SingleMerge<T>(this DbContext @this, T entity, BulkOperationOptions options) where T : class
    {
        // Option-based merges funnel into the factory overload above.
        @this.SingleMerge(entity, options.CreateCallbackAction());
    }

    /// <summary>
    /// Asynchronously performs a merge for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to merge.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleMergeAsync<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // This adds a non-cancellable token and defers to the four-argument overload.
        return @this.SingleMergeAsync(entity, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously performs a merge for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to merge.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleMergeAsync<T>(this DbContext @this, T entity) where T : class
    {
        // The null factory is cast to select the factory-based overload. The token is None, so the
        // call cannot be cancelled.
        return @this.SingleMergeAsync(entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously performs a merge for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to merge.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleMergeAsync<T>(this DbContext @this, T entity, CancellationToken cancellationToken) where T : class
    {
        // The cast resolves null to the factory overload, and the caller's token is kept.
        return @this.SingleMergeAsync(entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
    }

    /// <summary>
    /// Asynchronously performs a merge for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to merge.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static async Task SingleMergeAsync<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        // The factory is reassigned before the await, so the replaced value is captured for the
        // whole operation.
        bulkOperationFactory = bulkOperationFactory.SetSingleItemModeIfNull();

        // Errors and cancellation come back through the awaited task.
        await @this.BulkMergeAsync(new List<T> { entity }, bulkOperationFactory, cancellationToken);
    }

    /// <summary>
    /// Asynchronously performs a merge for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to merge.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleMergeAsync<T>(this DbContext @this, T entity, BulkOperationOptions options) where T : class
    {
        // The options are converted to a callback, and the call runs without cancellation.
        return @this.SingleMergeAsync(entity, options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously performs a merge for the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to merge.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleMergeAsync<T>(this DbContext @this, T entity, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        // The options are converted to a callback, and the caller's token is forwarded.
        return @this.SingleMergeAsync(entity, options.CreateCallbackAction(), cancellationToken);
    }

    #endregion SingleMerge

    #region SingleSynchronize

    /// <summary>
    /// Synchronizes the specified entity with the database.
    /// </summary>
    /// <typeparam name="T">The type of entity of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to synchronize.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    public static void SingleSynchronize<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // The factory is replaced before BulkSynchronize sees it. With a null factory, the
        // replacement is the only setup the operation receives.
        bulkOperationFactory = bulkOperationFactory.SetSingleItemModeIfNull();

        // Synchronize works on whatever sequence it is given, and here that sequence is always
        // exactly one entity wrapped in a list.
        @this.BulkSynchronize(new List<T> { entity }, bulkOperationFactory);
    }

    /// <summary>
    /// Synchronizes the specified entity with the database.
    /// </summary>
    /// <typeparam name="T">The type of entity of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to synchronize.</param>
    public static void SingleSynchronize<T>(this DbContext @this, T entity) where T : class
    {
        // The cast disambiguates null from the BulkOperationOptions overload.
        @this.SingleSynchronize(entity, (Action<EntityBulkOperation<T>>)null);
    }

    /// <summary>
    /// Synchronizes the specified entity with the database.
    /// </summary>
    /// <typeparam name="T">The type of entity of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to synchronize.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    public static void SingleSynchronize<T>(this DbContext @this, T entity, BulkOperationOptions options) where T : class
    {
        // Option-based synchronize uses the factory path, so the same factory replacement applies.
        @this.SingleSynchronize(entity, options.CreateCallbackAction());
    }

    /// <summary>
    /// Synchronizes the specified entity with the database.
    /// </summary>
    /// <typeparam name="T">The type of entity of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to synchronize.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleSynchronizeAsync<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // This adds CancellationToken.None and forwards to the overload that does the work.
        return @this.SingleSynchronizeAsync(entity, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Synchronizes the specified entity with the database.
    /// </summary>
    /// <typeparam name="T">The type of entity of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to synchronize.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleSynchronizeAsync<T>(this DbContext @this, T entity) where T : class
    {
        // The cast selects the factory overload. The call cannot be cancelled.
        return @this.SingleSynchronizeAsync(entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
    }

    /// <summary>
    /// Synchronizes the specified entity with the database.
    /// </summary>
    /// <typeparam name="T">The type of entity of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to synchronize.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleSynchronizeAsync<T>(this DbContext @this, T entity, CancellationToken cancellationToken) where T : class
    {
        // The cast selects the factory overload, and the caller's token is kept.
        return @this.SingleSynchronizeAsync(entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
    }

    /// <summary>
    /// Synchronizes the specified entity with the database.
    /// </summary>
    /// <typeparam name="T">The type of entity of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to synchronize.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static async Task SingleSynchronizeAsync<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        // The factory is replaced before the one-element list is handed to BulkSynchronizeAsync.
        bulkOperationFactory = bulkOperationFactory.SetSingleItemModeIfNull();

        // Awaiting the bulk call here surfaces its failure or cancellation through this method's
        // task.
        await @this.BulkSynchronizeAsync(new List<T> { entity }, bulkOperationFactory, cancellationToken);
    }

    /// <summary>
    /// Synchronizes the specified entity with the database.
    /// </summary>
    /// <typeparam name="T">The type of entity of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to synchronize.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleSynchronizeAsync<T>(this DbContext @this, T entity, BulkOperationOptions options) where T : class
    {
        // The options are converted to a callback, and no cancellation is possible.
        return @this.SingleSynchronizeAsync(entity, options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Synchronizes the specified entity with the database.
    /// </summary>
    /// <typeparam name="T">The type of entity of sequence.</typeparam>
    /// <param name="this">DbContext to be extended.</param>
    /// <param name="entity">The entity to synchronize.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleSynchronizeAsync<T>(this DbContext @this, T entity, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        // The options are converted to a callback, and the caller's token is forwarded.
        return @this.SingleSynchronizeAsync(entity, options.CreateCallbackAction(), cancellationToken);
    }

    #endregion SingleSynchronize

    #region SingleUpdate

    /// <summary>
    /// Asynchronously updates the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="entity">The entity to update.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleUpdateAsync<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // This adds a non-cancellable token and forwards to the four-argument overload.
        return @this.SingleUpdateAsync(entity, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously updates the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="entity">The entity to update.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleUpdateAsync<T>(this DbContext @this, T entity) where T : class
    {
        // The cast is needed because null would also match the BulkOperationOptions overload.
        return @this.SingleUpdateAsync(entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously updates the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="entity">The entity to update.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleUpdateAsync<T>(this DbContext @this, T entity, CancellationToken cancellationToken) where T : class
    {
        // The cast selects the factory overload, and the caller's token is passed on.
        return @this.SingleUpdateAsync(entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
    }

    /// <summary>
    /// Asynchronously updates the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="entity">The entity to update.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static async Task SingleUpdateAsync<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        // The factory is replaced before the update, matching the synchronous SingleUpdate.
        bulkOperationFactory = bulkOperationFactory.SetSingleItemModeIfNull();

        // The entity goes in as a one-element list, and a null entity is not checked before this
        // call.
        await @this.BulkUpdateAsync(new List<T> { entity }, bulkOperationFactory, cancellationToken);
    }

    /// <summary>
    /// Asynchronously updates the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="entity">The entity to update.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleUpdateAsync<T>(this DbContext @this, T entity, BulkOperationOptions options) where T : class
    {
        // The options are converted to a callback, and the call is not cancellable.
        return @this.SingleUpdateAsync(entity, options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    /// Asynchronously updates the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="entity">The entity to update.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task without result that represents the asynchronous operation.</returns>
    public static Task SingleUpdateAsync<T>(this DbContext @this, T entity, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        // The options are converted to a callback, and the caller's token is forwarded.
        return @this.SingleUpdateAsync(entity, options.CreateCallbackAction(), cancellationToken);
    }

    #endregion SingleUpdate

    #region SingleUpdate

    /// <summary>
    /// Updates the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="entity">The entity to update.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    public static void SingleUpdate<T>(this DbContext @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // The factory is replaced before BulkUpdate, so a null factory never reaches it from this
        // path.
        bulkOperationFactory = bulkOperationFactory.SetSingleItemModeIfNull();

        // The one-element list is handed to the bulk update engine unchanged.
        @this.BulkUpdate(new List<T> { entity }, bulkOperationFactory);
    }

    /// <summary>
    /// Updates the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="entity">The entity to update.</param>
    public static void SingleUpdate<T>(this DbContext @this, T entity) where T : class
    {
        // The cast resolves null against the BulkOperationOptions overload.
        @this.SingleUpdate(entity, (Action<EntityBulkOperation<T>>)null);
    }

    /// <summary>
    /// Updates the specified entity.
    /// </summary>
    /// <typeparam name="T">The type of elements of sequence.</typeparam>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="entity">The entity to update.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    public static void SingleUpdate<T>(this DbContext @this, T entity, BulkOperationOptions options) where T : class
    {
        // Option-based updates share the factory path and its factory replacement.
        @this.SingleUpdate(entity, options.CreateCallbackAction());
    }

    #endregion SingleUpdate

    #region BulkSaveChanges

    #region NoAsync

    /// <summary>
    /// Saves all changes made in this context to the underlying database.
    /// </summary>
    /// <param name="this">The DbContext to be extended.</param>
    public static void BulkSaveChanges(this DbContext @this)
    {
        // Default propagation with no factory. The cast keeps the null from being ambiguous with
        // the BulkOperationOptions overload.
        @this.BulkSaveChanges(EntityFrameworkManager.DefaultEntityFrameworkPropagationValue, (Action<BulkOperation>)null);
    }

    /// <summary>
    /// Saves all changes made in this context to the underlying database.
    /// </summary>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="useEntityFrameworkPropagation">
    /// Determines if the EntityFramework change tracker operation should be propagated.
    /// <para>ProTip! Disabling propagation can boost speed IF you don't need EntityFramework to be aware of change.</para>
    /// </param>
    public static void BulkSaveChanges(this DbContext @this, bool useEntityFrameworkPropagation)
    {
        // The caller's propagation choice is kept, and the null factory is cast for overload
        // resolution.
        @this.BulkSaveChanges(useEntityFrameworkPropagation, (Action<BulkOperation>)null);
    }

    /// <summary>
    /// Saves all changes made in this context to the underlying database.
    /// </summary>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    public static void BulkSaveChanges(this DbContext @this, Action<BulkOperation> bulkOperationFactory)
    {
        // The caller's factory is used with the library-wide default propagation value.
        @this.BulkSaveChanges(EntityFrameworkManager.DefaultEntityFrameworkPropagationValue, bulkOperationFactory);
    }

    /// <summary>
    /// Saves all changes made in this context to the underlying database.
    /// </summary>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="options">Options to use for the bulk operation.</param>
    public static void BulkSaveChanges(this DbContext @this, BulkOperationOptions options)
    {
        // EnsureNonGenericOptions runs before the callback is created, so its check applies before
        // any save work starts. BulkSaveChanges takes Action<BulkOperation>, not a generic entity
        // operation, and that is the form the options must fit.
        options.EnsureNonGenericOptions();
        // Propagation falls back to the library-wide default when the caller gives none.
        @this.BulkSaveChanges(EntityFrameworkManager.DefaultEntityFrameworkPropagationValue, options.CreateCallbackAction());
    }

    /// <summary>
    /// Saves all changes made in this context to the underlying database.
    /// </summary>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="useEntityFrameworkPropagation">
    /// Determines if the EntityFramework change tracker operation should be propagated.
    /// <para>ProTip! Disabling propagation can boost speed IF you don't need EntityFramework to be aware of change.</para>
    /// </param>
    /// <param name="bulkOperationFactory">
    /// The action factory use to setup the bulk operation with specific options.
    /// <para>EXAMPLE: x => x.BatchTimeout = 30</para>
    /// </param>
    public static void BulkSaveChanges(this DbContext @this, bool useEntityFrameworkPropagation, Action<BulkOperation> bulkOperationFactory)
    {
        // All BulkSaveChanges overloads meet here. Propagation and the factory are passed through
        // unchanged.
        BulkSaveChangesInternal(@this, useEntityFrameworkPropagation, bulkOperationFactory, false);
    }

    /// <summary>
    /// Saves all changes made in this context to the underlying database.
    /// </summary>
    /// <param name="this">The DbContext to be extended.</param>
    /// <param name="useEntityFrameworkPropagation">
    /// Determines if the EntityFramework change tracker operation should be propagated.
    /// <para>ProTip! Disabling propagation can boost speed IF you don't need EntityFramework to be aware of change.</para>
    /// </param>
    /// <param name="options">Options to use for the bulk operation.</param>
    public static void BulkSaveChanges(this DbContext @this, bool useEntityFrameworkPropagation, BulkOperationOptions options)
    {
        // The same order as the options-only overload: the options are checked first, then
        // converted.
        options.EnsureNonGenericOptions();
        // Every shown synchronous save ends here with the last argument false. Any new synchronous
        // overload should route through this call in the same way.
        BulkSaveChangesInternal(@this, useEntityFrameworkPropagation, options.CreateCallbackAction(), false);
    }

    #endregion NoAsync

    #endregion BulkSaveChanges
}
