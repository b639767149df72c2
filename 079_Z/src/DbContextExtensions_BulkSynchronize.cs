using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

/// <summary>
///     A class that provides DbContext extension methods that perform BulkSynchronize.
/// </summary>
public
    static
    partial class DbContextExtensions
{
    /// <summary>
    ///     <para>Performs a quick bulk synchronize operation.</para>
    ///     <para>From the given list of entities, a bulk inserts operation is performed for the entities not found in the database.</para>
    ///     <para>Another bulk updates operation is performed for the entities found in the database.</para>
    ///     <para/>
    ///     <para>Scenario:</para>
    ///     <para>BulkSynchronize is probably the best choice when we want to compare our database with the output of an external service.</para>
    ///     <para>In this scenario, we cannot say what items has changed since the last execution. Only a comparison in a brute force manner can give us the answer.</para>
    ///     <para>Depending on the size of the data (after the comparison), the services provided by Z.EntityFramework.Extensions can give an alternative merge/update quickly, than using the EF's Slow Method.</para>
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk synchronize.</param>
    /// <param name="bulkOperationFactory">The factory to declare custom settings of the BulkOperation.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    public static void BulkSynchronize<T>(this DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // The synchronize hook runs before the graph check, so it fires even when the call then
        // throws.
        if (EntityFrameworkManager.PreBulkSynchronize != null) EntityFrameworkManager.PreBulkSynchronize(@this, entities);

        using (var bulk = CreateBulkOperationWithFactory(@this, bulkOperationFactory))
        {
            // Graph saving is refused here before any database work, with the message shared with
            // delete.
            if (bulk.IncludeGraph)
            {
                throw new Exception(ExceptionMessages.IncludeGraphBulkDeleteMessage);
            }

            // Unlike insert and merge, synchronize has no streaming branch, so the whole input is
            // always handled here: the executor materializes it and sees the whole list in one
            // call, so no row of the input is treated as absent.
            BulkExecutor2.BulkSynchronize(bulk, @this, entities);
        }
    }

    /// <summary>
    ///     <para>Performs a quick bulk synchronize operation.</para>
    ///     <para>From the given list of entities, a bulk inserts operation is performed for the entities not found in the database.</para>
    ///     <para>Another bulk updates operation is performed for the entities found in the database.</para>
    ///     <para/>
    ///     <para>Scenario:</para>
    ///     <para>BulkSynchronize is probably the best choice when we want to compare our database with the output of an external service.</para>
    ///     <para>In this scenario, we cannot say what items has changed since the last execution. Only a comparison in a brute force manner can give us the answer.</para>
    ///     <para>Depending on the size of the data (after the comparison), the services provided by Z.EntityFramework.Extensions can give an alternative merge/update quickly, than using the EF's Slow Method.</para>
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk synchronize.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    public static void BulkSynchronize<T>(this DbContext @this, IEnumerable<T> entities) where T : class
    {
        BulkSynchronize(@this, entities, (Action<EntityBulkOperation<T>>) null);
    }

    /// <summary>
    ///     <para>Performs a quick bulk synchronize operation.</para>
    ///     <para>From the given list of entities, a bulk inserts operation is performed for the entities not found in the database.</para>
    ///     <para>Another bulk updates operation is performed for the entities found in the database.</para>
    ///     <para/>
    ///     <para>Scenario:</para>
    ///     <para>BulkSynchronize is probably the best choice when we want to compare our database with the output of an external service.</para>
    ///     <para>In this scenario, we cannot say what items has changed since the last execution. Only a comparison in a brute force manner can give us the answer.</para>
    ///     <para>Depending on the size of the data (after the comparison), the services provided by Z.EntityFramework.Extensions can give an alternative merge/update quickly, than using the EF's Slow Method.</para>
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk synchronize.</param>
    /// <param name="options">The bulk operation options.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    public static void BulkSynchronize<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options) where T : class
    {
        BulkSynchronize(@this, entities, (Action<EntityBulkOperation<T>>) options.CreateCallbackAction());
    }

    /// <summary>
    ///     <para>Performs a quick bulk synchronize operation in an asynchronous way.</para>
    ///     <para>From the given list of entities, a bulk inserts operation is performed for the entities not found in the database.</para>
    ///     <para>Another bulk updates operation is performed for the entities found in the database.</para>
    ///     <para/>
    ///     <para>Scenario:</para>
    ///     <para>BulkSynchronize is probably the best choice when we want to compare our database with the output of an external service.</para>
    ///     <para>In this scenario, we cannot say what items has changed since the last execution. Only a comparison in a brute force manner can give us the answer.</para>
    ///     <para>Depending on the size of the data (after the comparison), the services provided by Z.EntityFramework.Extensions can give an alternative merge/update quickly, than using the EF's Slow Method.</para>
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk synchronize.</param>
    /// <param name="bulkOperationFactory">The factory to declare custom settings of the BulkOperation.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync<T>(this DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        return BulkSynchronizeAsync(@this, entities, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    ///     <para>Performs a quick bulk synchronize operation in an asynchronous way.</para>
    ///     <para>From the given list of entities, a bulk inserts operation is performed for the entities not found in the database.</para>
    ///     <para>Another bulk updates operation is performed for the entities found in the database.</para>
    ///     <para/>
    ///     <para>Scenario:</para>
    ///     <para>BulkSynchronize is probably the best choice when we want to compare our database with the output of an external service.</para>
    ///     <para>In this scenario, we cannot say what items has changed since the last execution. Only a comparison in a brute force manner can give us the answer.</para>
    ///     <para>Depending on the size of the data (after the comparison), the services provided by Z.EntityFramework.Extensions can give an alternative merge/update quickly, than using the EF's Slow Method.</para>
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk synchronize.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync<T>(this DbContext @this, IEnumerable<T> entities) where T : class
    {
        return BulkSynchronizeAsync(@this, entities, (Action<EntityBulkOperation<T>>) null, CancellationToken.None);
    }

    /// <summary>
    ///     <para>Performs a quick bulk synchronize operation in an asynchronous way.</para>
    ///     <para>From the given list of entities, a bulk inserts operation is performed for the entities not found in the database.</para>
    ///     <para>Another bulk updates operation is performed for the entities found in the database.</para>
    ///     <para/>
    ///     <para>Scenario:</para>
    ///     <para>BulkSynchronize is probably the best choice when we want to compare our database with the output of an external service.</para>
    ///     <para>In this scenario, we cannot say what items has changed since the last execution. Only a comparison in a brute force manner can give us the answer.</para>
    ///     <para>Depending on the size of the data (after the comparison), the services provided by Z.EntityFramework.Extensions can give an alternative merge/update quickly, than using the EF's Slow Method.</para>
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk synchronize.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while waiting for the task to complete.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync<T>(this DbContext @this, IEnumerable<T> entities, CancellationToken cancellationToken) where T : class
    {
        return BulkSynchronizeAsync(@this, entities, (Action<EntityBulkOperation<T>>) null, cancellationToken);
    }

    /// <summary>
    ///     <para>Performs a quick bulk synchronize operation in an asynchronous way.</para>
    ///     <para>From the given list of entities, a bulk inserts operation is performed for the entities not found in the database.</para>
    ///     <para>Another bulk updates operation is performed for the entities found in the database.</para>
    ///     <para/>
    ///     <para>Scenario:</para>
    ///     <para>BulkSynchronize is probably the best choice when we want to compare our database with the output of an external service.</para>
    ///     <para>In this scenario, we cannot say what items has changed since the last execution. Only a comparison in a brute force manner can give us the answer.</para>
    ///     <para>Depending on the size of the data (after the comparison), the services provided by Z.EntityFramework.Extensions can give an alternative merge/update quickly, than using the EF's Slow Method.</para>
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk synchronize.</param>
    /// <param name="bulkOperationFactory">The factory to declare custom settings of the BulkOperation.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while waiting for the task to complete.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static async Task BulkSynchronizeAsync<T>(this DbContext @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken) where T : class
    {
        // The hook runs before any option is read, so it sees the caller's original sequence.
        if (EntityFrameworkManager.PreBulkSynchronize != null) EntityFrameworkManager.PreBulkSynchronize(@this, entities);

        // This path has no IncludeGraph check, so a graph option does not throw here as it does in
        // the blocking version.
        using (var bulk = CreateBulkOperationWithFactory(@this, bulkOperationFactory))
        {
            // As in the blocking version there is no streaming branch; only DataTableBatchSize
            // selects the materialized branch.
            if (bulk.DataTableBatchSize != 0)
            {
                var entitiesList = entities.ToList(0);
                // The whole list is synchronized in one awaited executor call.
                await BulkExecutor2.BulkSynchronizeAsync(bulk, @this, entitiesList, cancellationToken).ConfigureAwait(false);
            }
            else
            {
                // Without batching the whole sequence is synchronized in one awaited executor
                // call.
                await BulkExecutor2.BulkSynchronizeAsync(bulk, @this, entities, cancellationToken).ConfigureAwait(false);
            }
        }
    }

    /// <summary>
    ///     <para>Performs a quick bulk synchronize operation in an asynchronous way.</para>
    ///     <para>From the given list of entities, a bulk inserts operation is performed for the entities not found in the database.</para>
    ///     <para>Another bulk updates operation is performed for the entities found in the database.</para>
    ///     <para/>
    ///     <para>Scenario:</para>
    ///     <para>BulkSynchronize is probably the best choice when we want to compare our database with the output of an external service.</para>
    ///     <para>In this scenario, we cannot say what items has changed since the last execution. Only a comparison in a brute force manner can give us the answer.</para>
    ///     <para>Depending on the size of the data (after the comparison), the services provided by Z.EntityFramework.Extensions can give an alternative merge/update quickly, than using the EF's Slow Method.</para>
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk synchronize.</param>
    /// <param name="options">The bulk operation options.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options) where T : class
    {
        return BulkSynchronizeAsync(@this, entities, (Action<EntityBulkOperation<T>>) options.CreateCallbackAction(), CancellationToken.None);
    }

    /// <summary>
    ///     <para>Performs a quick bulk synchronize operation in an asynchronous way.</para>
    ///     <para>From the given list of entities, a bulk inserts operation is performed for the entities not found in the database.</para>
    ///     <para>Another bulk updates operation is performed for the entities found in the database.</para>
    ///     <para/>
    ///     <para>Scenario:</para>
    ///     <para>BulkSynchronize is probably the best choice when we want to compare our database with the output of an external service.</para>
    ///     <para>In this scenario, we cannot say what items has changed since the last execution. Only a comparison in a brute force manner can give us the answer.</para>
    ///     <para>Depending on the size of the data (after the comparison), the services provided by Z.EntityFramework.Extensions can give an alternative merge/update quickly, than using the EF's Slow Method.</para>
    /// </summary>
    /// <param name="this">The DbContext where the bulk operation is executed.</param>
    /// <param name="entities">The list of entities to bulk synchronize.</param>
    /// <param name="options">The bulk operation options.</param>
    /// <param name="cancellationToken">A CancellationToken to observe while waiting for the task to complete.</param>
    /// <typeparam name="T">The type of entities.</typeparam>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public static Task BulkSynchronizeAsync<T>(this DbContext @this, IEnumerable<T> entities, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
    {
        return BulkSynchronizeAsync(@this, entities, (Action<EntityBulkOperation<T>>) options.CreateCallbackAction(), cancellationToken);
    }
}
