using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity;
using System.Linq;
using System.Reflection.Emit;

/// <summary>
/// Provide extensions for the DbContext and IQueryable object.
/// </summary>
public static partial class DbContextExtensions
{
    /// <summary>Bulk merge.</summary>
    /// <typeparam name="T">Generic type parameter.</typeparam>
    /// <param name="context">The context to act on.</param>
    /// <param name="entities">The entities.</param>
    /// <param name="options">Options for controlling the operation.</param>
    /// <param name="cancellationToken">Cancellation token to cancel the task in its execution.</param>
    public static async System.Threading.Tasks.Task BulkMergeAsync<T>(this System.Data.Entity.DbContext context, System.Collections.Generic.IEnumerable<T> entities, System.Action<Z.EntityFramework.Extensions.EntityBulkOperation<T>> options, System.Threading.CancellationToken cancellationToken) where T: class
    {
        // The cancellation token is folded into the options before the work starts, so the
        // synchronous BulkMerge sees it as well as Task.Run; a token cancelled before the task is
        // scheduled makes the returned task end cancelled without running the merge.
        options = BulkOperationActionExtensions.WithCancellation2<T>(options, cancellationToken);
        // ConfigureAwait(false) keeps the continuation off the caller's synchronization context,
        // so a caller that blocks on the returned task does not deadlock. The context is captured
        // by the lambda and used on a pool thread, so it must not be used elsewhere until the task
        // completes.
        await System.Threading.Tasks.Task.Run(() => BulkMerge<T>(context, entities, options), cancellationToken).ConfigureAwait(false);
    }

    /// <summary>Bulk synchronize.</summary>
    /// <typeparam name="T">Generic type parameter.</typeparam>
    /// <param name="context">The context to act on.</param>
    /// <param name="entities">The entities.</param>
    /// <param name="options">Options for controlling the operation.</param>
    /// <param name="cancellationToken">Cancellation token to cancel the task in its execution.</param>
    public static async System.Threading.Tasks.Task BulkSynchronizeAsync<T>(this System.Data.Entity.DbContext context, System.Collections.Generic.IEnumerable<T> entities, System.Action<Z.EntityFramework.Extensions.EntityBulkOperation<T>> options, System.Threading.CancellationToken cancellationToken) where T: class
    {
        // The token is attached to the options as well as passed to Task.Run; Task.Run alone only
        // prevents the start and cannot stop BulkSynchronize once it is running.
        options = BulkOperationActionExtensions.WithCancellation2<T>(options, cancellationToken);
        await System.Threading.Tasks.Task.Run(() => BulkSynchronize<T>(context, entities, options), cancellationToken).ConfigureAwait(false);
    }

    /// <summary>Bulk update.</summary>
    /// <typeparam name="T">Generic type parameter.</typeparam>
    /// <param name="context">The context to act on.</param>
    /// <param name="entities">The entities.</param>
    /// <param name="options">Options for controlling the operation.</param>
    /// <param name="cancellationToken">Cancellation token to cancel the task in its execution.</param>
    public static async System.Threading.Tasks.Task BulkUpdateAsync<T>(this System.Data.Entity.DbContext context, System.Collections.Generic.IEnumerable<T> entities, System.Action<Z.EntityFramework.Extensions.EntityBulkOperation<T>> options, System.Threading.CancellationToken cancellationToken) where T: class
    {
        // The wrapped options replace the caller's delegate, so any configuration the caller
        // supplied is still applied, with the cancellation token added.
        options = BulkOperationActionExtensions.WithCancellation2<T>(options, cancellationToken);
        await System.Threading.Tasks.Task.Run(() => BulkUpdate<T>(context, entities, options), cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Asynchronous delete from query.
    /// </summary>
    /// 
    /// <typeparam name="T">Generic type parameter.</typeparam>
    /// <param name="source">Source for the.</param>
    /// 
    /// <returns>
    /// An async number of rows affected.
    /// </returns>
    public static async System.Threading.Tasks.Task<System.Int32> DeleteFromQueryAsync<T>(this System.Linq.IQueryable<T> source) where T:class
    {
        // Without a token this overload can neither be cancelled before it starts nor while it
        // runs. The result is the row count returned by DeleteFromQuery.
        return await System.Threading.Tasks.Task.Run<System.Int32>((Func<System.Int32>)(() => DeleteFromQuery<T>(source))).ConfigureAwait(false);
    }

    /// <summary>
    /// Asynchronous delete from query.
    /// </summary>
    /// 
    /// <typeparam name="T">Generic type parameter.</typeparam>
    /// <param name="source">Source for the.</param>
    /// <param name="cancellationToken">Cancellation token to cancel the task in its execution.</param>
    /// 
    /// <returns>
    /// An async number of rows affected.
    /// </returns>
    public static async System.Threading.Tasks.Task<System.Int32> DeleteFromQueryAsync<T>(this System.Linq.IQueryable<T> source, System.Threading.CancellationToken cancellationToken) where T:class
    {
        // Unlike the token-free overload, this one calls ExecuteBatchDelete directly, passing null
        // options and the token, so the delete itself can observe cancellation. The same token
        // given to Task.Run also stops it from starting if already cancelled.
        return await System.Threading.Tasks.Task.Run<System.Int32>((Func<System.Int32>)(() => ExecuteBatchDelete<T>(source, null, cancellationToken)), cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Asynchronous delete from query.
    /// </summary>
    /// 
    /// <typeparam name="T">Generic type parameter.</typeparam>
    /// <param name="source">Source for the.</param>
    /// <param name="options">Options for controlling the operation.</param>
    /// 
    /// <returns>
    /// An async number of rows affected.
    /// </returns>
    public static async System.Threading.Tasks.Task<System.Int32> DeleteFromQueryAsync<T>(this System.Linq.IQueryable<T> source, System.Action<Z.BulkOperations.BulkOperation> options) where T:class
    {
        // The options delegate is passed through unchanged to DeleteFromQuery; with no token, the
        // delete runs to completion once started.
        return await System.Threading.Tasks.Task.Run<System.Int32>((Func<System.Int32>)(() => DeleteFromQuery<T>(source, options))).ConfigureAwait(false);
    }

    /// <summary>
    /// Asynchronous delete from query.
    /// </summary>
    /// 
    /// <typeparam name="T">Generic type parameter.</typeparam>
    /// <param name="source">Source for the.</param>
    /// <param name="options">Options for controlling the operation.</param>
    /// <param name="cancellationToken">Cancellation token to cancel the task in its execution.</param>
    /// 
    /// <returns>
    /// An async number of rows affected.
    /// </returns>
    public static async System.Threading.Tasks.Task<System.Int32> DeleteFromQueryAsync<T>(this System.Linq.IQueryable<T> source, System.Action<Z.BulkOperations.BulkOperation> options, System.Threading.CancellationToken cancellationToken) where T:class
    {
        // Both the options and the token reach ExecuteBatchDelete; the awaited value is the number
        // of rows it reports deleted.
        return await System.Threading.Tasks.Task.Run<System.Int32>((Func<System.Int32>)(() => ExecuteBatchDelete<T>(source, options, cancellationToken)), cancellationToken).ConfigureAwait(false);
    }
}
