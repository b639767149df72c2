/*
 * Runs Entity Framework single-entity and bulk operations asynchronously. Each async wrapper
 * rewrites the caller's configuration callback, then runs the matching synchronous method through
 * Task.Run with the same cancellation token. The single-entity wrappers pass the callback through
 * bbe and then WithCancellation2. The bulk wrappers use only WithCancellation2. The nested classes
 * hold state that delegates capture: one forwards a completed bulk operation to an optional
 * callback, and one applies an entity operation's settings to a bulk operation.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

public static partial class DbContextExtensions
{
    /// <summary>
    /// The key is passed unchanged to the synchronous SingleDelete. The callback is rewritten in
    /// two steps, and the synchronous method receives the final result.
    /// </summary>
    public static async global::System.Threading.Tasks.Task SingleDeleteAsync<T>(this global::System.Data.Entity.DbContext context, global::System.Object key, global::System.Action<global::Z.EntityFramework.Extensions.EntityBulkOperation<T>> callback, global::System.Threading.CancellationToken cancellationToken) where T : class
    {
        callback = bbe(callback);
        callback = BulkOperationActionExtensions.WithCancellation2<T>(callback, cancellationToken);
        // If the token is already cancelled before Task.Run starts the work, SingleDelete never
        // runs and the await throws an OperationCanceledException. ConfigureAwait(false) lets the
        // method resume on any thread, not the caller's synchronization context.
        await global::System.Threading.Tasks.Task.Run(() => SingleDelete(context, key, callback), cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Follows the same steps as SingleDeleteAsync but passes an entity instead of a key. The token
    /// is given both to WithCancellation2 and to Task.Run.
    /// </summary>
    public static async global::System.Threading.Tasks.Task SingleInsertAsync<T>(this global::System.Data.Entity.DbContext context, global::System.Object entity, global::System.Action<global::Z.EntityFramework.Extensions.EntityBulkOperation<T>> configure, global::System.Threading.CancellationToken token) where T : class
    {
        configure = bbe(configure);
        configure = BulkOperationActionExtensions.WithCancellation2<T>(configure, token);
        await global::System.Threading.Tasks.Task.Run(() => SingleInsert<T>(context, entity, configure), token).ConfigureAwait(false);
    }

    public static async global::System.Threading.Tasks.Task SingleMergeAsync<T>(this global::System.Data.Entity.DbContext context, global::System.Object entity, global::System.Action<global::Z.EntityFramework.Extensions.EntityBulkOperation<T>> configure, global::System.Threading.CancellationToken token) where T : class
    {
        configure = bbe(configure);
        configure = BulkOperationActionExtensions.WithCancellation2<T>(configure, token);
        await global::System.Threading.Tasks.Task.Run(() => SingleMerge<T>(context, entity, configure), token).ConfigureAwait(false);
    }

    public static async global::System.Threading.Tasks.Task SingleSynchronizeAsync<T>(this global::System.Data.Entity.DbContext context, global::System.Object entity, global::System.Action<global::Z.EntityFramework.Extensions.EntityBulkOperation<T>> configure, global::System.Threading.CancellationToken token) where T : class
    {
        configure = bbe(configure);
        configure = BulkOperationActionExtensions.WithCancellation2<T>(configure, token);
        await global::System.Threading.Tasks.Task.Run(() => SingleSynchronize<T>(context, entity, configure), token).ConfigureAwait(false);
    }

    public static async global::System.Threading.Tasks.Task SingleUpdateAsync<T>(this global::System.Data.Entity.DbContext context, global::System.Object entity, global::System.Action<global::Z.EntityFramework.Extensions.EntityBulkOperation<T>> configure, global::System.Threading.CancellationToken token) where T : class
    {
        configure = bbe(configure);
        configure = BulkOperationActionExtensions.WithCancellation2<T>(configure, token);
        await global::System.Threading.Tasks.Task.Run(() => SingleUpdate<T>(context, entity, configure), token).ConfigureAwait(false);
    }

    /// <summary>
    /// Unlike the single-entity wrappers, this one does not pass the callback through bbe. It only
    /// adds the cancellation wrapping before running BulkDelete on a pool thread.
    /// </summary>
    public static async global::System.Threading.Tasks.Task BulkDeleteAsync<T>(this global::System.Data.Entity.DbContext context, global::System.Collections.Generic.IEnumerable<T> entities, global::System.Action<global::Z.EntityFramework.Extensions.EntityBulkOperation<T>> configure, global::System.Threading.CancellationToken token) where T : class
    {
        configure = BulkOperationActionExtensions.WithCancellation2<T>(configure, token);
        await global::System.Threading.Tasks.Task.Run(() => BulkDelete<T>(context, entities, configure), token).ConfigureAwait(false);
    }

    /// <summary>
    /// The entities sequence is captured by the lambda and is only enumerated when BulkInsert runs
    /// on the pool thread. A lazy sequence is therefore read after this method has returned its
    /// task.
    /// </summary>
    public static async global::System.Threading.Tasks.Task BulkInsertAsync<T>(this global::System.Data.Entity.DbContext context, global::System.Collections.Generic.IEnumerable<T> entities, global::System.Action<global::Z.EntityFramework.Extensions.EntityBulkOperation<T>> configure, global::System.Threading.CancellationToken token) where T : class
    {
        configure = BulkOperationActionExtensions.WithCancellation2<T>(configure, token);
        await global::System.Threading.Tasks.Task.Run(() => BulkInsert<T>(context, entities, configure), token).ConfigureAwait(false);
    }

    /// <summary>
    /// Holds an optional callback that a delegate can invoke once a bulk operation is available.
    /// </summary>
    private sealed class BulkOperationFactoryClosure
    {
        public global::System.Action<global::Z.BulkOperations.BulkOperation> completed;
        internal void Notify(global::Z.BulkOperations.BulkOperation op)
        {
            // The field is copied to a local first, so a reassignment to null between the check
            // and the call cannot cause a null invocation.
            global::System.Action<global::Z.BulkOperations.BulkOperation> s = completed;
            if (s != null)
            {
                s(op);
            }

            // This is set after the callback has run, so it overrides any IsSchemaCached value the
            // callback chose. The operation always ends up with the schema cached.
            op.IsSchemaCached = true;
        }
    }

    /// <summary>
    /// Pairs a typed entity operation with an untyped callback, so both can be applied to a plain
    /// BulkOperation.
    /// </summary>
    private sealed class BulkInsertState<T0> where T0 : class
    {
        public global::Z.EntityFramework.Extensions.EntityBulkOperation<T0> operation;
        public global::System.Action<global::Z.BulkOperations.BulkOperation> configure;
        public BulkInsertState()
        {
        }
        internal void ApplyOptions(global::Z.BulkOperations.BulkOperation i)
        {
            // The operation field must be assigned before this call, or it throws a
            // NullReferenceException.
            operation.RunBaseOperation(i);
            // These two settings are assigned after RunBaseOperation, so they replace whatever
            // values it copied onto the bulk operation.
            i.IsReadCommitted = true;
            i.IncludeGraphOperationBuilder = configure;
        }
    }

    private sealed partial class BulkMergeConfigurer<T0> where T0 : class
    {
        /// <summary>
        /// Has the same field pair as BulkInsertState, with the operation and the callback to
        /// attach. The constructor leaves both fields null until a caller assigns them.
        /// </summary>
        public global::Z.EntityFramework.Extensions.EntityBulkOperation<T0> operation;
        public global::System.Action<global::Z.BulkOperations.BulkOperation> configure;
        public BulkMergeConfigurer()
        {
        }
    }
}
