using Z.EntityFramework.Extensions.Core;
using Z.BulkOperations;
using System;
using System.Data.Common;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;

/// <summary>
/// A class representing database context.
/// </summary>
public static partial class DbContextExtensions
{
    #region UpdateFromQuery

    /// <summary>
    /// Performs a bulk update using a LINQ to Entity query and an update statement.
    /// </summary>
    /// <param name="query">The LINQ to Entity query to match items based on the predicate.</param>
    /// <param name="updateExpression">
    /// The update statement which accepts ONLY initializers.
    /// <para>Example of possible initializers:</para>
    /// <para>new Domain.Customer { Name = "Updated", Description = "I'm updated." }</para>
    /// </param>
    /// <returns>Return the number of rows updated asynchronously.</returns>
    public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, Expression<Func<T, T>> updateExpression)
        where T : class
    {
        // The synchronous UpdateFromQuery runs on a thread-pool thread so the caller is not
        // blocked. ConfigureAwait(false) resumes without the captured context, so this method
        // never needs the caller's UI or request thread to finish.
        return await Task.Run(() => query.UpdateFromQuery(updateExpression)).ConfigureAwait(false);
    }

    /// <summary>
    /// Performs a bulk update using a LINQ to Entity query and an update statement.
    /// </summary>
    /// <param name="query">The LINQ to Entity query to match items based on the predicate.</param>
    /// <param name="updateExpression">
    /// The update statement which accepts ONLY initializers.
    /// <para>Example of possible initializers:</para>
    /// <para>new Domain.Customer { Name = "Updated", Description = "I'm updated." }</para>
    /// </param>
    /// <param name="cancellationToken">A task cancellation token.</param>
    /// <returns>Return the number of rows updated asynchronously.</returns>
    public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, Expression<Func<T, T>> updateExpression, CancellationToken cancellationToken)
        where T : class
    {
        // The token is only checked before the task starts. Once UpdateFromQuery is running it is
        // never passed in, so cancelling then does not stop the update, and the returned count
        // still reflects rows changed.
        return await Task.Run(() => query.UpdateFromQuery(updateExpression), cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Performs a bulk update using a LINQ to Entity query and an update statement.
    /// </summary>
    /// <param name="query">The LINQ to Entity query to match items based on the predicate.</param>
    /// <param name="updateExpression">
    /// The update statement which accepts ONLY initializers.
    /// <para>Example of possible initializers:</para>
    /// <para>new Domain.Customer { Name = "Updated", Description = "I'm updated." }</para>
    /// </param>
    /// <param name="options">Determines the bulk operation options used for this operation.</param>
    /// <returns>Return the number of rows updated asynchronously.</returns>
    public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, Expression<Func<T, T>> updateExpression, Action<BulkOperation> options)
        where T : class
    {
        // The options delegate is handed through unchanged. It runs on the pool thread, not the
        // caller's, so it must not depend on thread-bound state.
        return await Task.Run(() => query.UpdateFromQuery(updateExpression, options)).ConfigureAwait(false);
    }

    /// <summary>
    /// Performs a bulk update using a LINQ to Entity query and an update statement.
    /// </summary>
    /// <param name="query">The LINQ to Entity query to match items based on the predicate.</param>
    /// <param name="updateExpression">
    /// The update statement which accepts ONLY initializers.
    /// <para>Example of possible initializers:</para>
    /// <para>new Domain.Customer { Name = "Updated", Description = "I'm updated." }</para>
    /// </param>
    /// <param name="options">Determines the bulk operation options used for this operation.</param>
    /// <param name="cancellationToken">A task cancellation token.</param>
    /// <returns>Return the number of rows updated asynchronously.</returns>
    public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, Expression<Func<T, T>> updateExpression, Action<BulkOperation> options, CancellationToken cancellationToken)
        where T : class
    {
        // Cancelling before the task starts gives a cancelled task and leaves the database
        // untouched. Cancelling after it starts has no effect, because the token is used only by
        // Task.Run.
        return await Task.Run(() => query.UpdateFromQuery(updateExpression, options), cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Performs a bulk update using a LINQ to Entity query and an update statement.
    /// </summary>
    /// <param name="query">The LINQ to Entity query to match items based on the predicate.</param>
    /// <param name="updateExpression">The values to update.</param>
    /// <returns>Return the number of rows updated asynchronously.</returns>
    public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, System.Dynamic.ExpandoObject updateExpression)
        where T : class
    {
        // The ExpandoObject is read on another thread while the caller may still hold it, so it
        // should not be changed until the returned task completes.
        return await Task.Run(() => query.UpdateFromQuery(updateExpression)).ConfigureAwait(false);
    }

    /// <summary>
    /// Performs a bulk update using a LINQ to Entity query and an update statement.
    /// </summary>
    /// <param name="query">The LINQ to Entity query to match items based on the predicate.</param>
    /// <param name="updateExpression">The values to update.</param>
    /// <param name="cancellationToken">A task cancellation token.</param>
    /// <returns>Return the number of rows updated asynchronously.</returns>
    public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, System.Dynamic.ExpandoObject updateExpression, CancellationToken cancellationToken)
        where T : class
    {
        // Same rule as the initializer overload: the token can only keep the update from starting
        // and never interrupts one in progress.
        return await Task.Run(() => query.UpdateFromQuery(updateExpression), cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Performs a bulk update using a LINQ to Entity query and an update statement.
    /// </summary>
    /// <param name="query">The LINQ to Entity query to match items based on the predicate.</param>
    /// <param name="updateExpression">The values to update.</param>
    /// <param name="options">Determines the bulk operation options used for this operation.</param>
    /// <returns>Return the number of rows updated asynchronously.</returns>
    public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, System.Dynamic.ExpandoObject updateExpression, Action<BulkOperation> options)
        where T : class
    {
        // Both the ExpandoObject and the options delegate are used on the pool thread, after this
        // method has already returned its task.
        return await Task.Run(() => query.UpdateFromQuery(updateExpression, options)).ConfigureAwait(false);
    }

    /// <summary>
    /// Performs a bulk update using a LINQ to Entity query and an update statement.
    /// </summary>
    /// <param name="query">The LINQ to Entity query to match items based on the predicate.</param>
    /// <param name="updateExpression">The values to update.</param>
    /// <param name="options">Determines the bulk operation options used for this operation.</param>
    /// <param name="cancellationToken">A task cancellation token.</param>
    /// <returns>Return the number of rows updated asynchronously.</returns>
    public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, System.Dynamic.ExpandoObject updateExpression, Action<BulkOperation> options, CancellationToken cancellationToken)
        where T : class
    {
        // A token cancelled before scheduling skips the update entirely. After that, the operation
        // runs to completion and returns its row count.
        return await Task.Run(() => query.UpdateFromQuery(updateExpression, options), cancellationToken).ConfigureAwait(false);
    }

    #endregion

}
