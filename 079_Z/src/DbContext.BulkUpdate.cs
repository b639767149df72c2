using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

public static partial class DbContextExtensions
{

    #region BulkUpdate

    /// <summary>
    /// Perform an Bulk Update on the database
    /// </summary>
    /// <typeparam name="T">
    /// Type of the entities.
    /// </typeparam>
    /// <param name="this">
    /// The DbContext to extend.
    /// </param>
    /// <param name="entities">
    /// The entities to update.
    /// </param>
    /// <param name="bulkOperationFactory">
    /// The bulk operation factory.
    /// </param>
    /// <example>
    /// <code>
    /// // Performant way to update data
    /// context.BulkUpdate(customers);
    /// 
    /// // Update only selected properties
    /// context.BulkUpdate(customers, x => x.ColumnInclude = new List&lt;string&gt; { "PropertyName" });
    /// 
    /// // Update performed using stored procedure
    /// context.BulkUpdate(customers, x => x.UpdateRangeSqlProcedure = "InsertRangeProcedure");
    /// </code>
    /// </example>
    public static void BulkUpdate<T>(this DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory
    ) where T : class
    {
        // The pre-update hook runs before any option is read, so it sees the caller's original
        // sequence, including one that is later streamed in chunks or flattened into a list.
        if (EntityFrameworkManager.PreBulkUpdate != null) EntityFrameworkManager.PreBulkUpdate(@this, entities);

        // The operation is disposed when this method returns, on every path, including the early
        // return after streaming.
        using (var bulkOperation = CreateBulkOperationWithFactory(@this, bulkOperationFactory))
        {
            // Streaming applies only when StreamSize is positive and the input is not exactly
            // List<T>; a List<T>, or a subclass of anything else, never streams. A List<T> is
            // already materialized, so it goes straight to the normal path.
            if (bulkOperation.StreamSize > 0 && entities.GetType() != typeof(List<T>))
            {
                // Each chunk comes back through this same BulkUpdate overload with the same
                // factory, so the pre-update hook and the options are applied again for every
                // chunk.
                InvokeInBatches(bulkOperation, @this, entities, bulkOperationFactory, BulkUpdate);
                return;
            }
            
            // Graph mode takes precedence over DataTableBatchSize: once IncludeGraph is set, the
            // batch size below is never consulted.
            if (bulkOperation.IncludeGraph)
            {
                bool reattachEntities;
                // The entities may be attached to a different context from the caller's;
                // reattachEntities reports whether they must be moved back afterwards.
                var context = EntityFrameworkManager.AddEntitiesToContext<T>(@this, bulkOperation, entities, bulkOperation.UnsafeMode, out reattachEntities);

                // The configurer carries both this operation and the caller's graph builder into
                // BulkSaveChanges, so every operation in the graph save can be configured from
                // them.
                var configurer = new BulkConfigurer<T>();
                configurer.operation = bulkOperation;
                configurer.configure = bulkOperation.IncludeGraphOperationBuilder;

                // Graph updates are saved through the bulk save-changes path rather than through
                // the single-table executor.
                BulkSaveChanges(context, false, configurer.Configure);

                // Reattaching happens only after the save completes; if the save throws, this step
                // is skipped.
                if (reattachEntities)
                {
                    EntityFrameworkManager.ReattachEntities(context, @this);
                }
            }
            else if (bulkOperation.DataTableBatchSize == 0)
            {
                // A DataTableBatchSize of 0 sends the whole sequence as one call.
                BulkExecutor2.BulkUpdate<T>(bulkOperation, @this, entities);
            }
            else
            {
                // The input is materialized once so that Skip and Take do not enumerate the source
                // again for every batch.
                var entitiesList = entities.ToList();
                // Example: 2,500 entities with DataTableBatchSize 1,000 give offsets 0, 1,000 and
                // 2,000, so three calls of 1,000, 1,000 and 500. An empty list makes no call at
                // all.
                for (var i = 0; i < entitiesList.Count; i += bulkOperation.DataTableBatchSize)
                {
                    // Skip(i) rescans from the start of the list for each batch, so the total work
                    // grows with the number of batches.
                    var entitiesSubset = entitiesList.Skip(i).Take(bulkOperation.DataTableBatchSize);
                    BulkExecutor2.BulkUpdate<T>(bulkOperation, @this, entitiesSubset);
                }
            }
        }
    }

    /// <summary>
    /// Perform an Bulk Update on the database
    /// </summary>
    /// <typeparam name="T">
    /// Type of the entities.
    /// </typeparam>
    /// <param name="this">
    /// The DbContext to extend.
    /// </param>
    /// <param name="entities">
    /// The entities to update.
    /// </param>
    /// <example>
    /// <code>
    /// // Performant way to update data
    /// context.BulkUpdate(customers);
    /// 
    /// // Update only selected properties
    /// context.BulkUpdate(customers, x => x.ColumnInclude = new List&lt;string&gt; { "PropertyName" });
    /// 
    /// // Update performed using stored procedure
    /// context.BulkUpdate(customers, x => x.UpdateRangeSqlProcedure = "InsertRangeProcedure");
    /// </code>
    /// </example>
    public static void BulkUpdate<T>(this DbContext @this, IEnumerable<T> entities
        ) where T : class
    {
        // The cast picks the factory overload, because a bare null would be ambiguous with the
        // options overload.
        @this.BulkUpdate(entities, (Action<EntityBulkOperation<T>>)null);
    }

    /// <summary>
    /// Perform an Bulk Update on the database
    /// </summary>
    /// <typeparam name="T">
    /// Type of the entities.
    /// </typeparam>
    /// <param name="this">
    /// The DbContext to extend.
    /// </param>
    /// <param name="entities">
    /// The entities to update.
    /// </param>
    /// <param name="options">
    /// The bulk options.
    /// </param>
    /// <example>
    /// <code>
    /// var options = new BulkInsertOptions{ BatchSize = 1000, BatchTimeout = 60 };
    /// 
    /// // Performant way to update data
    /// context.BulkUpdate(customers, options);
    /// 
    /// // Update only selected properties
    /// context.BulkUpdate(customers, x => x.ColumnInclude = new List&lt;string&gt; { "PropertyName" });
    /// 
    /// // Update performed using stored procedure
    /// context.BulkUpdate(customers, x => x.UpdateRangeSqlProcedure = "InsertRangeProcedure");
    /// </code>
    /// </example>
    public static void BulkUpdate<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options
        ) where T : class
    {
        // The options object is turned into the same configuration callback, so both overloads
        // share one code path.
        @this.BulkUpdate(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
    }

    /// <summary>
    /// An asynchronous Bulk Update on the database
    /// </summary>
    /// <typeparam name="T">
    /// Type of the entities.
    /// </typeparam>
    /// <param name="this">
    /// The DbContext to extend.
    /// </param>
    /// <param name="entities">
    /// The entities to update.
    /// </param>
    /// <param name="bulkOperationFactory">
    /// The bulk operation factory.
    /// </param>
    /// <example>
    /// <code>
    /// // Performant way to update data
    /// context.BulkUpdate(customers);
    /// 
    /// // Update only selected properties
    /// context.BulkUpdate(customers, x => x.ColumnInclude = new List&lt;string&gt; { "PropertyName" });
    /// 
    /// // Update performed using stored procedure
    /// context.BulkUpdate(customers, x => x.UpdateRangeSqlProcedure = "InsertRangeProcedure");
    /// </code>
    /// </example>
    public static Task BulkUpdateAsync<T>(this DbContext @this, IEnumerable<T> entities
        , Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // Without a token, the call cannot be cancelled.
        return @this.BulkUpdateAsync(entities, bulkOperationFactory, System.Threading.CancellationToken.None);
    }

    /// <summary>
    /// An asynchronous Bulk Update on the database
    /// </summary>
    /// <typeparam name="T">
    /// Type of the entities.
    /// </typeparam>
    /// <param name="this">
    /// The DbContext to extend.
    /// </param>
    /// <param name="entities">
    /// The entities to update.
    /// </param>
    /// <example>
    /// <code>
    /// // Performant way to update data
    /// context.BulkUpdate(customers);
    /// 
    /// // Update only selected properties
    /// context.BulkUpdate(customers, x => x.ColumnInclude = new List&lt;string&gt; { "PropertyName" });
    /// 
    /// // Update performed using stored procedure
    /// context.BulkUpdate(customers, x => x.UpdateRangeSqlProcedure = "InsertRangeProcedure");
    /// </code>
    /// </example>
    public static Task BulkUpdateAsync<T>(this DbContext @this, IEnumerable<T> entities
        ) where T : class
    {
        return @this.BulkUpdateAsync(entities, (Action<EntityBulkOperation<T>>)null, System.Threading.CancellationToken.None);
    }

    /// <summary>
    /// An asynchronous Bulk Update on the database
    /// </summary>
    /// <typeparam name="T">
    /// Type of the entities.
    /// </typeparam>
    /// <param name="this">
    /// The DbContext to extend.
    /// </param>
    /// <param name="entities">
    /// The entities to update.
    /// </param>
    /// <param name="cancellationToken">
    /// The cancellation token.
    /// </param>
    /// <example>
    /// <code>
    /// // Performant way to update data
    /// context.BulkUpdate(customers);
    /// 
    /// // Update only selected properties
    /// context.BulkUpdate(customers, x => x.ColumnInclude = new List&lt;string&gt; { "PropertyName" });
    /// 
    /// // Update performed using stored procedure
    /// context.BulkUpdate(customers, x => x.UpdateRangeSqlProcedure = "InsertRangeProcedure");
    /// </code>
    /// </example>
    public static Task BulkUpdateAsync<T>(this DbContext @this, IEnumerable<T> entities
        , System.Threading.CancellationToken cancellationToken) where T : class
    {
        return @this.BulkUpdateAsync(entities,
            (Action<EntityBulkOperation<T>>)null, cancellationToken);
    }

    /// <summary>
    /// An asynchronous Bulk Update on the database
    /// </summary>
    /// <typeparam name="T">
    /// Type of the entities.
    /// </typeparam>
    /// <param name="this">
    /// The DbContext to extend.
    /// </param>
    /// <param name="entities">
    /// The entities to update.
    /// </param>
    /// <param name="bulkOperationFactory">
    /// The bulk operation factory.
    /// </param>
    /// <param name="cancellationToken">
    /// The cancellation token.
    /// </param>
    /// <example>
    /// <code>
    /// // Performant way to update data
    /// context.BulkUpdate(customers);
    /// 
    /// // Update only selected properties
    /// context.BulkUpdate(customers, x => x.ColumnInclude = new List&lt;string&gt; { "PropertyName" });
    /// 
    /// // Update performed using stored procedure
    /// context.BulkUpdate(customers, x => x.UpdateRangeSqlProcedure = "InsertRangeProcedure");
    /// </code>
    /// </example>
    public static async Task BulkUpdateAsync<T>(this DbContext @this, IEnumerable<T> entities
        , Action<EntityBulkOperation<T>> bulkOperationFactory, System.Threading.CancellationToken cancellationToken) where T : class
    {
        // As in the synchronous version, the pre-update hook runs before any option is read.
        if (EntityFrameworkManager.PreBulkUpdate != null) EntityFrameworkManager.PreBulkUpdate(@this, entities);

        using (var bulkOperation = CreateBulkOperationWithFactory(@this, bulkOperationFactory))
        {
            // The streaming rule is the same as in the synchronous method: StreamSize must be
            // positive and the input must not be exactly List<T>.
            if (bulkOperation.StreamSize > 0 && entities.GetType() != typeof(List<T>))
            {
                // Each streamed chunk re-enters BulkUpdateAsync with the same factory.
                await BulkUpdateSplitStreamAsync(bulkOperation, @this, entities, bulkOperationFactory, BulkUpdateAsync).ConfigureAwait(false);
                return;
            }

            if (bulkOperation.IncludeGraph)
            {
                bool reattachEntities;
                var context = EntityFrameworkManager.AddEntitiesToContext<T>(@this, bulkOperation, entities, bulkOperation.UnsafeMode, out reattachEntities);

                var configurer = new BulkConfigurer<T>();
                configurer.operation = bulkOperation;
                configurer.configure = bulkOperation.IncludeGraphOperationBuilder;

                // The cancellation token is passed on to the graph save.
                await BulkSaveChangesAsync(context, false, configurer.Configure, cancellationToken).ConfigureAwait(false);

                // Reattaching happens only after the awaited save succeeds.
                if (reattachEntities)
                {
                    EntityFrameworkManager.ReattachEntities(context, @this);
                }
            }
            else if (bulkOperation.DataTableBatchSize == 0)
            {
                await bulkOperation.BulkUpdateAsync(@this, entities, cancellationToken).ConfigureAwait(false);
            }
            else
            {
                var entitiesList = entities.ToList();
                // Batches run one after another, and each waits for the previous one to finish.
                // Example: 2,500 entities with a batch size of 1,000 give batches of 1,000, 1,000
                // and 500.
                for (var i = 0; i < entitiesList.Count; i += bulkOperation.DataTableBatchSize)
                {
                    var entitiesSubset = entitiesList.Skip(i).Take(bulkOperation.DataTableBatchSize);
                    await bulkOperation.BulkUpdateAsync(@this, entitiesSubset, cancellationToken).ConfigureAwait(false);
                }
            }
        }
    }

    /// <summary>
    /// An asynchronous Bulk Update on the database
    /// </summary>
    /// <typeparam name="T">
    /// Type of the entities.
    /// </typeparam>
    /// <param name="this">
    /// The DbContext to extend.
    /// </param>
    /// <param name="entities">
    /// The entities to update.
    /// </param>
    /// <param name="options">
    /// The bulk options.
    /// </param>
    /// <example>
    /// <code>
    /// var options = new BulkInsertOptions{ BatchSize = 1000, BatchTimeout = 60 };
    /// 
    /// // Performant way to update data
    /// context.BulkUpdate(customers, options);
    /// 
    /// // Update only selected properties
    /// context.BulkUpdate(customers, x => x.ColumnInclude = new List&lt;string&gt; { "PropertyName" });
    /// 
    /// // Update performed using stored procedure
    /// context.BulkUpdate(customers, x => x.UpdateRangeSqlProcedure = "InsertRangeProcedure");
    /// </code>
    /// </example>
    public static Task BulkUpdateAsync<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options) where T : class
    {
        return @this.BulkUpdateAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), System.Threading.CancellationToken.None);
    }

    /// <summary>
    /// An asynchronous Bulk Update on the database
    /// </summary>
    /// <typeparam name="T">
    /// Type of the entities.
    /// </typeparam>
    /// <param name="this">
    /// The DbContext to extend.
    /// </param>
    /// <param name="entities">
    /// The entities to update.
    /// </param>
    /// <param name="options">
    /// The bulk options.
    /// </param>
    /// <param name="cancellationToken">
    /// The cancellation token.
    /// </param>
    /// <example>
    /// <code>
    /// var options = new BulkInsertOptions{ BatchSize = 1000, BatchTimeout = 60 };
    /// 
    /// // Performant way to update data
    /// context.BulkUpdate(customers, options);
    /// 
    /// // Update only selected properties
    /// context.BulkUpdate(customers, x => x.ColumnInclude = new List&lt;string&gt; { "PropertyName" });
    /// 
    /// // Update performed using stored procedure
    /// context.BulkUpdate(customers, x => x.UpdateRangeSqlProcedure = "InsertRangeProcedure");
    /// </code>
    /// </example>
    public static Task BulkUpdateAsync<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options, System.Threading.CancellationToken cancellationToken) where T : class
    {
        return @this.BulkUpdateAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
    }

    #endregion
}
