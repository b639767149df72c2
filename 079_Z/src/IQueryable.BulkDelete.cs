using System;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

public static partial class DbContextExtensions
{

    #region DeleteFromQuery

    /// <summary>
    /// Perform a Delete for each entities matching the IQueryable.
    /// </summary>
    /// <typeparam name="TEntity">
    /// Type of the model.
    /// </typeparam>
    /// <param name="query">
    /// Queryable to extend.
    /// </param>
    /// <returns>
    /// The number of deleted entities.
    /// </returns>
    /// <example>
    /// <code>
    /// // Performant way the delete at once all the user records with AspNetUsers_ prefix
    /// User.Where(p => p.Name.StartWith("AspNetUsers_")).DeleteFromQuery();
    /// </code>
    /// </example>
    public static int DeleteFromQuery<TEntity>(this IQueryable<TEntity> query) where TEntity : class
    {
        // The cast selects the factory overload, because a bare null would be ambiguous here.
        return query.DeleteFromQuery((Action<BulkOperation>)null);
    }

    /// <summary>
    /// Perform a Delete for each entities matching the IQueryable.
    /// </summary>
    /// <typeparam name="TEntity">
    /// Type of the model.
    /// </typeparam>
    /// <param name="query">
    /// Queryable to extend.
    /// </param>
    /// <param name="bulkOperationFactory">
    /// The bulk operation factory.
    /// </param>
    /// <returns>
    /// The number of deleted entities.
    /// </returns>
    /// <example>
    /// <code>
    /// // Performant way the delete at once all the user records with AspNetUsers_ prefix
    /// User.Where(p => p.Name.StartWith("AspNetUsers_")).DeleteFromQuery();
    /// </code>
    /// </example>
    public static int DeleteFromQuery<TEntity>(this IQueryable<TEntity> query, Action<BulkOperation> bulkOperationFactory) where TEntity : class
    {
        return ExecuteBatchDelete(query, bulkOperationFactory, CancellationToken.None);
    }

    /// <summary>
    /// This is shared by the synchronous delete. It checks the context and model first, then builds
    /// a BatchDelete from the factory and runs it.
    /// </summary>
    private static int ExecuteBatchDelete<TEntity>(IQueryable<TEntity> query, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken) where TEntity : class
    {
        // Check if EntityFramework or EntityFramework Core
        bool isEntityFrameworkChecked = false;
        try
        {
            // This block checks that the query belongs to a classic Entity Framework context with
            // TEntity in its model; any failure goes to the catch below.
            var dbContext = DataExportExtensions.GetDbContextFromQuery(query);

#pragma warning disable 168
            // The model lookup is kept only for the exception it raises when TEntity is not
            // mapped.
            var modelInfo = dbContext.GetModel().Entity<TEntity>().Info;
#pragma warning restore 168

            /* Override options using EntityFrameworkManager callback function */
            if (EntityFrameworkManager.BulkOperationBuilder != null || bulkOperationFactory != null)
            {
                // This operation exists only to run the builders and read
                // InternalIsEntityFrameworkPlus, and it is disposed straight away.
                using (var bulkOperation = CreateBulkOperation<TEntity>(dbContext))
                {
                    // The global builder runs first, so the caller's factory can override whatever
                    // it sets.
                    if (EntityFrameworkManager.BulkOperationBuilder != null)
                        EntityFrameworkManager.BulkOperationBuilder(bulkOperation);
                    if (bulkOperationFactory != null)
                        bulkOperationFactory(bulkOperation);

                    isEntityFrameworkChecked = bulkOperation.InternalIsEntityFrameworkPlus;
                }
            }
        }
        catch (Exception)
        {
            // An EF Core query gets a clearer error instead of the original exception.
            if (query.GetType().FullName.StartsWith("Microsoft.EntityFrameworkCore"))
                throw new Exception("Oops! It looks like you currently try to use the `Batch Delete` feature from EF 6 with an EF Core query.");

            try
            {
                // A query that still converts to an ObjectQuery counts as classic Entity
                // Framework, so the delete goes ahead despite the earlier failure.
                query.GetObjectQuery();
                isEntityFrameworkChecked = true;
            }
            catch { }

            // Otherwise the original exception is rethrown, keeping its stack trace.
            if (isEntityFrameworkChecked == false)
                throw;
        }

        // The operation must not be created before the validation above has passed.
        var op = new BatchDelete();

        // Without a factory, only the global BatchDeleteBuilder is applied; with neither,
        // BatchDelete keeps its own defaults.
        if (bulkOperationFactory != null)
        {
            // The factory runs a second time here, on a new BulkOperation not tied to any context,
            // so that its settings can be copied into the BatchDelete.
            var fakeOperation = new BulkOperation();
            bulkOperationFactory(fakeOperation);

            // The global builder runs before the per-call builder, so the per-call builder's
            // settings win.
            if (BatchDeleteManager.BatchDeleteBuilder != null)
                BatchDeleteManager.BatchDeleteBuilder(op);

            if (fakeOperation.BatchDeleteBuilder != null)
                fakeOperation.BatchDeleteBuilder(op);

            // A value of 0 means "not set" and keeps the BatchDelete default, so the factory can
            // never set either value to 0.
            if (fakeOperation.BatchSize != 0)
                op.BatchSize = fakeOperation.BatchSize;

            if (fakeOperation.BatchDelayInterval != 0)
                op.BatchDelayInterval = fakeOperation.BatchDelayInterval;

            op.djy = fakeOperation;
        }
        else if (BatchDeleteManager.BatchDeleteBuilder != null)
        {
            BatchDeleteManager.BatchDeleteBuilder(op);
        }

        // Returns the number of rows deleted.
        return op.Execute(query);
    }

    /// <summary>
    /// Perform an asynchronous Delete for each entities matching the IQueryable.
    /// </summary>
    /// <typeparam name="TEntity">
    /// Type of the model.
    /// </typeparam>
    /// <param name="query">
    /// Queryable to extend.
    /// </param>
    /// <returns>
    /// The number of deleted entities.
    /// </returns>
    /// <example>
    /// <code>
    /// // Performant way the delete at once all the user records with AspNetUsers_ prefix
    /// User.Where(p => p.Name.StartWith("AspNetUsers_")).DeleteFromQuery();
    /// </code>
    /// </example>
    public static async Task<int> DeleteFromQueryAsync<TEntity>(this IQueryable<TEntity> query) where TEntity : class
    {
        // This is the same as calling the factory overload with no token.
        return await query.DeleteFromQueryAsync((Action<BulkOperation>)null).ConfigureAwait(false);
    }

    /// <summary>
    /// Perform an asynchronous Delete for each entities matching the IQueryable.
    /// </summary>
    /// <typeparam name="TEntity">
    /// Type of the model.
    /// </typeparam>
    /// <param name="query">
    /// Queryable to extend.
    /// </param>
    /// <param name="cancellationToken">
    /// The cancellation token.
    /// </param>
    /// <returns>
    /// The number of deleted entities.
    /// </returns>
    /// <example>
    /// <code>
    /// // Performant way the delete at once all the user records with AspNetUsers_ prefix
    /// User.Where(p => p.Name.StartWith("AspNetUsers_")).DeleteFromQuery();
    /// </code>
    /// </example>
    public static async Task<int> DeleteFromQueryAsync<TEntity>(this IQueryable<TEntity> query, CancellationToken cancellationToken) where TEntity : class
    {
        // The null passes no factory and relies on overload resolution to reach the
        // factory-and-token overload.
        return await query.DeleteFromQueryAsync(null, cancellationToken) .ConfigureAwait(false);
    }

    /// <summary>
    /// Perform an asynchronous Delete for each entities matching the IQueryable.
    /// </summary>
    /// <typeparam name="TEntity">
    /// Type of the model.
    /// </typeparam>
    /// <param name="query">
    /// Queryable to extend.
    /// </param>
    /// <param name="bulkOperationFactory">
    /// The bulk operation factory.
    /// </param>
    /// <returns>
    /// The number of deleted entities.
    /// </returns>
    /// <example>
    /// <code>
    /// // Performant way the delete at once all the user records with AspNetUsers_ prefix
    /// User.Where(p => p.Name.StartWith("AspNetUsers_")).DeleteFromQuery();
    /// </code>
    /// </example>
    public static async Task<int> DeleteFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Action<BulkOperation> bulkOperationFactory) where TEntity : class
    {
        return await query.DeleteFromQueryAsync(bulkOperationFactory, CancellationToken.None) .ConfigureAwait(false);
    }

    /// <summary>
    /// Perform an asynchronous Delete for each entities matching the IQueryable.
    /// </summary>
    /// <typeparam name="TEntity">
    /// Type of the model.
    /// </typeparam>
    /// <param name="query">
    /// Queryable to extend.
    /// </param>
    /// <param name="bulkOperationFactory">
    /// The bulk operation factory.
    /// </param>
    /// <param name="cancellationToken">
    /// The cancellation token.
    /// </param>
    /// <returns>
    /// The number of deleted entities.
    /// </returns>
    /// <example>
    /// <code>
    /// // Performant way the delete at once all the user records with AspNetUsers_ prefix
    /// User.Where(p => p.Name.StartWith("AspNetUsers_")).DeleteFromQuery();
    /// </code>
    /// </example>
    public static async Task<int> DeleteFromQueryAsync<TEntity>(this IQueryable<TEntity> query, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken) where TEntity : class
    {
        // Check if EntityFramework or EntityFramework Core
        bool isEntityFrameworkChecked = false;
        // This repeats the checks in ExecuteBatchDelete, without the cancellation token. Any
        // change to one must be made to both.
        try
        {
            var dbContext = DataExportExtensions.GetDbContextFromQuery(query);

#pragma warning disable 168
            var modelInfo = dbContext.GetModel().Entity<TEntity>().Info;
#pragma warning restore 168

            /* Override options using EntityFrameworkManager callback function */
            if (EntityFrameworkManager.BulkOperationBuilder != null || bulkOperationFactory != null)
            {
                using (var bulkOperation = CreateBulkOperation<TEntity>(dbContext))
                {
                    if (EntityFrameworkManager.BulkOperationBuilder != null)
                        EntityFrameworkManager.BulkOperationBuilder(bulkOperation);
                    if (bulkOperationFactory != null)
                        bulkOperationFactory(bulkOperation);

                    isEntityFrameworkChecked = bulkOperation.InternalIsEntityFrameworkPlus;
                }
            }
        }
        catch (Exception)
        {
            // An EF Core query gets a clearer error instead of the original exception.
            if (query.GetType().FullName.StartsWith("Microsoft.EntityFrameworkCore"))
                throw new Exception("Oops! It looks like you currently try to use the `Batch Delete` feature from EF 6 with an EF Core query.");

            try
            {
                // A query that still converts to an ObjectQuery counts as classic Entity
                // Framework, so the delete goes ahead despite the earlier failure.
                query.GetObjectQuery();
                isEntityFrameworkChecked = true;
            }
            catch { }

            if (isEntityFrameworkChecked == false)
                throw;
        }

        var op = new BatchDelete();

        if (bulkOperationFactory != null)
        {
            // The factory runs again on a BulkOperation not tied to any context, only so its
            // settings can be copied.
            var fakeOperation = new BulkOperation();
            bulkOperationFactory(fakeOperation);

            if (BatchDeleteManager.BatchDeleteBuilder != null)
                BatchDeleteManager.BatchDeleteBuilder(op);

            if (fakeOperation.BatchDeleteBuilder != null)
                fakeOperation.BatchDeleteBuilder(op);

            // A value of 0 keeps the BatchDelete default.
            if (fakeOperation.BatchSize != 0)
                op.BatchSize = fakeOperation.BatchSize;

            if (fakeOperation.BatchDelayInterval != 0)
                op.BatchDelayInterval = fakeOperation.BatchDelayInterval;

            op.djy = fakeOperation;
        }
        else if (BatchDeleteManager.BatchDeleteBuilder != null)
        {
            BatchDeleteManager.BatchDeleteBuilder(op);
        }

        // Only the execution step receives the cancellation token; the validation above cannot be
        // cancelled.
        return await op.ExecuteAsync(query, cancellationToken) .ConfigureAwait(false);
    }

    #endregion
}
