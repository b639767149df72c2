/*
 * Extension methods on DbContext that bulk delete and bulk insert entities given as untyped object
 * sequences. The generic overloads copy the input into a list. The synchronous ones send it to the
 * typed overload when every item is a T. Otherwise they run the pre-operation hook, build an
 * EntityBulkOperation<T> through CreateBulkOperationWithFactory, and reject streaming on
 * non-List<object> input and IncludeGraph. They then hand the list to the executor whole or in
 * DataTableBatchSize chunks. Overloads taking a Type go to BulkOperationDispatcher with the
 * matching action type, options overloads become callbacks through CreateCallbackAction, and
 * shorter async overloads supply CancellationToken.None.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.EntityClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

public static partial class DbContextExtensions
{
    /// <summary>
    /// Splits values into consecutive groups of StreamSize items and calls
    /// multipleBulkOperationMethod once per group, passing the same context and factory each time.
    /// For example, with StreamSize 1000 and 2500 items, it calls three times, with 1000, 1000 and
    /// 500 items. StreamSize must be nonzero, because the count is taken modulo it.
    /// </summary>
    internal static void InvokeInBatches<T>(this EntityBulkOperation<T> ebopPlan, DbContext context,
        IEnumerable<T> values, Action<EntityBulkOperation<T>> bulkOperationFactory,
        Action<DbContext, IEnumerable<T>, Action<EntityBulkOperation<T>>>
            multipleBulkOperationMethod) where T : class
    {
        // One list is reused for every group and cleared after each call, so a callee that kept
        // the reference would later see it emptied.
        var batch = new List<T>();

        foreach (var item in values)
        {
            batch.Add(item);

            // Because the list is cleared after every full group, this test is true exactly when
            // the list has reached StreamSize items (for a positive StreamSize).
            if (batch.Count % ebopPlan.StreamSize == 0)
            {
                multipleBulkOperationMethod(context, batch, bulkOperationFactory);
                batch.Clear();
            }
        }

        // Sends the leftover partial group, if any. Empty input makes no call at all.
        if (batch.Count > 0)
        {
            multipleBulkOperationMethod(context, batch, bulkOperationFactory);
            batch.Clear();
        }
    }

    public static void BulkDelete<T>(this DbContext context, IEnumerable<object> entities) where T : class
    {
        // The cast picks the delegate overload for the null argument, which would otherwise also
        // match the options overload.
        context.BulkDelete<T>(entities, (Action<EntityBulkOperation<T>>)null);
    }

    public static void BulkDelete<T>(this DbContext context, IEnumerable<object> entities,
        Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        IEnumerable<object> list = null;

        // Materialized once so the type check, the hook and the batching below all work on the
        // same items without enumerating the caller's sequence again.
        var entitiesList = entities.ToList();
        // All is true for an empty list, so empty input also takes the typed path. The pre-delete
        // hook below runs only on the mixed-type path.
        if (entitiesList.All(x => x is T))
        {
            context.BulkDelete(entitiesList.Cast<T>(), bulkOperationFactory);
        }
        else
        {
            if (EntityFrameworkManager.PreBulkDelete != null)
                EntityFrameworkManager.PreBulkDelete(context, entitiesList);

            // Wraps the caller's factory so that a null factory is tolerated. The operation
            // builder always receives a non-null delegate.
            Action<EntityBulkOperation<T>> configAction = x =>
            {
                if (bulkOperationFactory != null)
                    bulkOperationFactory(x);
            };

            // The bulk operation is disposed after every batch has run or after any exception
            // thrown inside this block.
            using (var bop = CreateBulkOperationWithFactory(context, configAction))
            {
                if (bop.StreamSize > 0)
                {
                    // Streaming with untyped input is accepted only when the caller's original
                    // sequence is exactly List<object>. A subclass, an array or a lazy query
                    // throws, with the actual type's full name in the message. The check is made
                    // on entities, not on the copied list.
                    if (entities.GetType() != typeof(List<object>))
                        throw new Exception(string.Format(ExceptionMessages.StreamSizeUntypedMessage, entities.GetType().FullName));
                }

                // Including the entity graph is refused for untyped bulk delete.
                if (bop.IncludeGraph)
                    throw new Exception(ExceptionMessages.IncludeGraphBulkDeleteMessage);

                if (bop.DataTableBatchSize != 0)
                {
                    // Walks the list in DataTableBatchSize steps. For example, with size 500 and
                    // 1200 items, the chunks start at indexes 0, 500 and 1000 and hold 500, 500
                    // and 200 items. All chunks run against the same bulk operation instance.
                    for (var index = 0; index < entitiesList.Count; index += bop.DataTableBatchSize)
                    {
                        // Skip and Take are lazy, so each chunk is read from entitiesList when the
                        // executor enumerates it.
                        list = entitiesList.Skip(index).Take(bop.DataTableBatchSize);
                        BulkExecutor2.BulkDelete(bop, context, list);
                    }
                }
                else
                {
                    // A DataTableBatchSize of zero means the whole list goes in a single executor
                    // call.
                    BulkExecutor2.BulkDelete(bop, context, entitiesList);
                }
            }
        }
    }

    public static void BulkDelete(this DbContext context, Type type, IEnumerable<object> entities)
    {
        context.BulkDelete(type, entities, (Action<BulkOperation>)null);
    }

    public static void BulkDelete(this DbContext context, Type type, IEnumerable<object> entities,
        Action<BulkOperation> bulkOperationFactory)
    {
        // The entity type comes from the Type argument at run time. Delete tells the dispatcher
        // which bulk action to run.
        BulkOperationDispatcher.DispatchBulkOperation(context, type, entities, bulkOperationFactory, BulkOperationActionType.Delete);
    }

    public static void BulkDelete<T>(this DbContext context, IEnumerable<object> entities, BulkOperationOptions options) where T : class
    {
        // The options are turned into a configuration callback, which is cast to the typed
        // delegate and goes through the same path as a hand-written factory.
        context.BulkDelete<T>(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
    }

    public static void BulkDelete(this DbContext context, Type type, IEnumerable<object> entities, BulkOperationOptions options)
    {
        // The options are checked for the non-generic path before their callback is built and
        // passed as an Action<BulkOperation>.
        options.EnsureNonGenericOptions();

        context.BulkDelete(type, entities, options.CreateCallbackAction());
    }

    public static Task BulkDeleteAsync<T>(this DbContext context, IEnumerable<object> entities,
        Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        return context.BulkDeleteAsync<T>(entities, bulkOperationFactory, CancellationToken.None);
    }

    public static Task BulkDeleteAsync<T>(this DbContext context, IEnumerable<object> entities) where T : class
    {
        return context.BulkDeleteAsync<T>(entities, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
    }

    public static Task BulkDeleteAsync<T>(this DbContext context, IEnumerable<object> entities, CancellationToken cancellationToken = default(CancellationToken)) where T : class
    {
        return context.BulkDeleteAsync<T>(entities, (Action<EntityBulkOperation<T>>)null, cancellationToken);
    }

        /// <summary>
        /// Unlike the synchronous overload, this one has no shortcut for input that is entirely T:
        /// it always takes the untyped path, including the hook call.
        /// </summary>
        public static async Task BulkDeleteAsync<T>(this DbContext context, IEnumerable<object> entities,
            Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
        {
            IEnumerable<object> list = null;

            var entitiesList = entities.ToList();

            // The pre-delete hook runs on the thread pool and is awaited, so it finishes before
            // the bulk operation is built. The cancellation token is not passed to this call.
            await Task.Run(delegate
            {
                if (EntityFrameworkManager.PreBulkDelete != null)
                    EntityFrameworkManager.PreBulkDelete(context, entitiesList);
            });


            Action<EntityBulkOperation<T>> configAction = x =>
            {
                if (bulkOperationFactory != null)
                    bulkOperationFactory(x);
            };

            using (var bop = CreateBulkOperationWithFactory(context, configAction))
            {
                // Applies the same streaming and graph rules as the synchronous delete, with the
                // same messages.
                if (bop.StreamSize > 0)
                {
                    if (entities.GetType() != typeof(List<object>))
                        throw new Exception(string.Format(ExceptionMessages.StreamSizeUntypedMessage, entities.GetType().FullName));
                }

                if (bop.IncludeGraph)
                    throw new Exception(ExceptionMessages.IncludeGraphBulkDeleteMessage);

                if (bop.DataTableBatchSize != 0)
                {
                    for (var index = 0; index < entitiesList.Count; index += bop.DataTableBatchSize)
                    {
                        list = entitiesList.Skip(index).Take(bop.DataTableBatchSize);
                        // Chunks are awaited one after another, so at most one chunk is in flight
                        // on the shared operation and context at a time.
                        await context.BulkDeleteAsync(bop, list, cancellationToken);
                    }
                }
                else
                {
                    await context.BulkDeleteAsync(bop, entitiesList, cancellationToken);
                }
            }
        }

    public static Task BulkDeleteAsync(this DbContext context, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory)
    {
        return context.BulkDeleteAsync(type, entities, bulkOperationFactory, CancellationToken.None);
    }

    public static Task BulkDeleteAsync(this DbContext context, Type type, IEnumerable<object> entities)
    {
        return context.BulkDeleteAsync(type, entities, (Action<BulkOperation>)null, CancellationToken.None);
    }

    public static Task BulkDeleteAsync(this DbContext context, Type type, IEnumerable<object> entities, CancellationToken cancellationToken)
    {
        return context.BulkDeleteAsync(type, entities, (Action<BulkOperation>)null, cancellationToken);
    }

    public static Task BulkDeleteAsync(this DbContext context, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken)
    {
        // Delete selects the action in the shared async dispatcher, and the cancellation token is
        // passed through.
        return BulkOperationDispatcher.DispatchBulkOperationAsync(context, type, entities, bulkOperationFactory, cancellationToken, BulkOperationActionType.Delete);
    }

    public static Task BulkDeleteAsync<T>(this DbContext context, IEnumerable<object> entities, BulkOperationOptions options) where T : class
    {
        return context.BulkDeleteAsync<T>(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
    }

    public static Task BulkDeleteAsync<T>(this DbContext context, IEnumerable<object> entities, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        return context.BulkDeleteAsync<T>(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
    }

    public static Task BulkDeleteAsync(this DbContext context, Type type, IEnumerable<object> entities, BulkOperationOptions options)
    {
        options.EnsureNonGenericOptions();

        return context.BulkDeleteAsync(type, entities, options.CreateCallbackAction(), CancellationToken.None);
    }

    public static Task BulkDeleteAsync(this DbContext context, Type type, IEnumerable<object> entities, BulkOperationOptions options, CancellationToken cancellationToken)
    {
        options.EnsureNonGenericOptions();

        return context.BulkDeleteAsync(type, entities, options.CreateCallbackAction(), cancellationToken);
    }

    public static void BulkInsert<T>(this DbContext context, IEnumerable<object> entities) where T : class
    {
        context.BulkInsert<T>(entities, (Action<EntityBulkOperation<T>>)null);
    }

    /// <summary>
    /// Mirrors the untyped BulkDelete&lt;T&gt; flow, with the insert hook and the insert executor
    /// in place of the delete ones.
    /// </summary>
    public static void BulkInsert<T>(this DbContext context, IEnumerable<object> entities,
        Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        IEnumerable<object> list = null;
        var entitiesList = entities.ToList();
        // Here too, an empty or entirely T list goes to the typed BulkInsert, and the hook runs
        // only for mixed input.
        if (entitiesList.All(x => x is T))
        {
            context.BulkInsert(entitiesList.Cast<T>(), bulkOperationFactory);
        }
        else
        {
            if (EntityFrameworkManager.PreBulkInsert != null)
                EntityFrameworkManager.PreBulkInsert(context, entitiesList);

            Action<EntityBulkOperation<T>> configAction = x =>
            {
                if (bulkOperationFactory != null)
                    bulkOperationFactory(x);
            };

            using (var bop = CreateBulkOperationWithFactory(context, configAction))
            {
                if (bop.StreamSize > 0)
                {
                    if (entities.GetType() != typeof(List<object>))
                        throw new Exception(string.Format(ExceptionMessages.StreamSizeUntypedMessage, entities.GetType().FullName));
                }

                // Unlike delete, the graph error message is formatted with the caller's sequence
                // type name.
                if (bop.IncludeGraph)
                    throw new Exception(string.Format(ExceptionMessages.IncludeGraphUntypedMessage, entities.GetType().FullName));

                if (bop.DataTableBatchSize != 0)
                {
                    for (var index = 0; index < entitiesList.Count; index += bop.DataTableBatchSize)
                    {
                        list = entitiesList.Skip(index).Take(bop.DataTableBatchSize);
                        // Each chunk is inserted with null as the executor's last argument. The
                        // same operation is reused across chunks.
                        BulkExecutor2.BulkInsert(bop, context, list, null);
                    }
                }
                else
                {
                    BulkExecutor2.BulkInsert(bop, context, entitiesList, null);
                }
            }
        }
    }

    public static void BulkInsert(this DbContext context, Type type, IEnumerable<object> entities)
    {
        context.BulkInsert(type, entities, (Action<BulkOperation>)null);
    }

    public static void BulkInsert(this DbContext context, Type type, IEnumerable<object> entities,
        Action<BulkOperation> bulkOperationFactory)
    {
        // Insert selects the action in the shared dispatcher. Type and factory pass through
        // unchanged.
        BulkOperationDispatcher.DispatchBulkOperation(context, type, entities, bulkOperationFactory, BulkOperationActionType.Insert);
    }

    public static void BulkInsert<T>(this DbContext context, IEnumerable<object> entities, BulkOperationOptions options) where T : class
    {
        context.BulkInsert<T>(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
    }

    public static void BulkInsert(this DbContext context, Type type, IEnumerable<object> entities, BulkOperationOptions options)
    {
        // As for delete, the options are checked for the non-generic path before their callback is
        // built.
        options.EnsureNonGenericOptions();

        context.BulkInsert(type, entities, options.CreateCallbackAction());
    }

    public static Task BulkInsertAsync<T>(this DbContext context, IEnumerable<object> entities,
        Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        return context.BulkInsertAsync<T>(entities, bulkOperationFactory, CancellationToken.None);
    }

    public static Task BulkInsertAsync<T>(this DbContext context, IEnumerable<object> entities) where T : class
    {
        return context.BulkInsertAsync<T>(entities, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
    }

    public static Task BulkInsertAsync<T>(this DbContext context, IEnumerable<object> entities, CancellationToken cancellationToken) where T : class
    {
        return context.BulkInsertAsync<T>(entities, (Action<EntityBulkOperation<T>>)null, cancellationToken);
    }

        /// <summary>
        /// Like the async delete, this always takes the untyped path, whatever the runtime types of
        /// the items.
        /// </summary>
        public static async Task BulkInsertAsync<T>(this DbContext context, IEnumerable<object> entities,
            Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
        {
            IEnumerable<object> list = null;
            var entitiesList = entities.ToList();


            // The pre-insert hook is awaited on the thread pool before the operation is created.
            // The cancellation token does not reach the hook.
            await Task.Run(delegate
            {
                if (EntityFrameworkManager.PreBulkInsert != null)
                    EntityFrameworkManager.PreBulkInsert(context, entitiesList);
            });

            Action<EntityBulkOperation<T>> configAction = x =>
            {
                if (bulkOperationFactory != null)
                    bulkOperationFactory(x);
            };

            using (var bop = CreateBulkOperationWithFactory(context, configAction))
            {
                if (bop.StreamSize > 0)
                {
                    if (entities.GetType() != typeof(List<object>))
                        throw new Exception(string.Format(ExceptionMessages.StreamSizeUntypedMessage, entities.GetType().FullName));
                }

                if (bop.IncludeGraph)
                    throw new Exception(string.Format(ExceptionMessages.IncludeGraphUntypedMessage, entities.GetType().FullName));

                if (bop.DataTableBatchSize != 0)
                {
                    for (var index = 0; index < entitiesList.Count; index += bop.DataTableBatchSize)
                    {
                        list = entitiesList.Skip(index).Take(bop.DataTableBatchSize);
                        // Each chunk is inserted and awaited before the next index is taken,
                        // keeping insert order chunk by chunk.
                        await context.BulkInsertAsync(bop, list, cancellationToken);
                    }
                }
                else
                {
                    await context.BulkInsertAsync(bop, entitiesList, cancellationToken);
                }
            }
        }

    public static Task BulkInsertAsync(this DbContext context, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory)
    {
        return context.BulkInsertAsync(type, entities, bulkOperationFactory, CancellationToken.None);
    }

    public static Task BulkInsertAsync(this DbContext context, Type type, IEnumerable<object> entities)
    {
        return context.BulkInsertAsync(type, entities, (Action<BulkOperation>)null, CancellationToken.None);
    }

    public static Task BulkInsertAsync(this DbContext context, Type type, IEnumerable<object> entities, CancellationToken cancellationToken)
    {
        return context.BulkInsertAsync(type, entities, (Action<BulkOperation>)null, cancellationToken);
    }

    public static Task BulkInsertAsync(this DbContext context, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken)
    {
        // Insert selects the action in the shared async dispatcher, which receives the caller's
        // cancellation token.
        return BulkOperationDispatcher.DispatchBulkOperationAsync(context, type, entities, bulkOperationFactory, cancellationToken, BulkOperationActionType.Insert);
    }

    public static Task BulkInsertAsync<T>(this DbContext context, IEnumerable<object> entities, BulkOperationOptions options) where T : class
    {
        return context.BulkInsertAsync<T>(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
    }

    public static Task BulkInsertAsync<T>(this DbContext context, IEnumerable<object> entities, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        return context.BulkInsertAsync<T>(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
    }

    public static Task BulkInsertAsync(this DbContext context, Type type, IEnumerable<object> entities, BulkOperationOptions options)
    {
        options.EnsureNonGenericOptions();

        return context.BulkInsertAsync(type, entities, options.CreateCallbackAction(), CancellationToken.None);
    }

    public static Task BulkInsertAsync(this DbContext context, Type type, IEnumerable<object> entities, BulkOperationOptions options, CancellationToken cancellationToken)
    {
        options.EnsureNonGenericOptions();

        return context.BulkInsertAsync(type, entities, options.CreateCallbackAction(), cancellationToken);
    }

    public static void BulkMerge<T>(this DbContext context, IEnumerable<object> entities) where T : class
    {
        // The null factory is cast to the typed delegate so that this call resolves to the
        // delegate overload of BulkMerge<T>.
        context.BulkMerge<T>(entities, (Action<EntityBulkOperation<T>>)null);
    }
}
