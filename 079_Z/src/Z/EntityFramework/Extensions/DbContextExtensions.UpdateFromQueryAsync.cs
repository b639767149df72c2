/*
 * Offers awaitable forms of the synchronous UpdateFromQuery calls by running each one on a
 * thread-pool thread with Task.Run and returning the integer it produces. The overloads differ
 * only in how the update is described (an ExpandoObject, a name-to-value dictionary or a lambda)
 * and whether bulk-operation options or a cancellation token are passed. The synchronous call
 * blocks that pool thread for the whole update, and any exception it throws surfaces at the await.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Z.BulkOperations;

namespace Z.EntityFramework.Extensions
{
    public static partial class DbContextExtensions
    {
        #region UpdateFromQueryAsync (ExpandoObject)
        /// <summary>
        /// The token goes only to Task.Run, so it stops the update only if cancelled before the
        /// task starts; once UpdateFromQuery is running it never sees the token.
        /// </summary>
        public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, ExpandoObject updateExpression, Action<BulkOperation> options, CancellationToken cancellationToken) where T : class
        {
            // ConfigureAwait(false) lets the continuation finish on any thread instead of the
            // caller's captured context, so a caller blocking on the returned task does not
            // deadlock on that context.
            return await Task.Run(() => UpdateFromQuery(query, updateExpression, options), cancellationToken).ConfigureAwait(false);
        }
        #endregion

        #region UpdateFromQueryAsync (IDictionary)
        /// <summary>
        /// With no token this overload cannot be cancelled at all.
        /// </summary>
        public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, IDictionary<string, object> updateExpression) where T : class
        {
            return await Task.Run(() => UpdateFromQuery(query, updateExpression)).ConfigureAwait(false);
        }

        public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, IDictionary<string, object> updateExpression, CancellationToken cancellationToken) where T : class
        {
            return await Task.Run(() => UpdateFromQuery(query, updateExpression), cancellationToken).ConfigureAwait(false);
        }

        public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, IDictionary<string, object> updateExpression, Action<BulkOperation> options) where T : class
        {
            return await Task.Run(() => UpdateFromQuery(query, updateExpression, options)).ConfigureAwait(false);
        }

        public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, IDictionary<string, object> updateExpression, Action<BulkOperation> options, CancellationToken cancellationToken) where T : class
        {
            return await Task.Run(() => UpdateFromQuery(query, updateExpression, options), cancellationToken).ConfigureAwait(false);
        }
        #endregion

        #region UpdateFromQueryAsync (Expression)
        /// <summary>
        /// The lambda is handed unchanged to the synchronous overload, which does all the
        /// translation and execution.
        /// </summary>
        public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, Expression<Func<T, object>> updateExpression) where T : class
        {
            return await Task.Run(() => UpdateFromQuery(query, updateExpression)).ConfigureAwait(false);
        }

        public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, Expression<Func<T, object>> updateExpression, CancellationToken cancellationToken) where T : class
        {
            return await Task.Run(() => UpdateFromQuery(query, updateExpression), cancellationToken).ConfigureAwait(false);
        }

        public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, Expression<Func<T, object>> updateExpression, Action<BulkOperation> options) where T : class
        {
            return await Task.Run(() => UpdateFromQuery(query, updateExpression, options)).ConfigureAwait(false);
        }
        #endregion
    }
}
