using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// This class contains overload for provider supporting dependencies like Classic 6.0, MySQL, and Npgsql.
    /// </summary>
    public class EFPlusDependency
    {
        /// <summary>
        /// This code uses a SQL query to update a table without requiring the data to be first loaded into the application. Any pending changes in the context will not be saved when UpdateFromQuery is called.
        /// </summary>
        /// <typeparam name="T">The type of entity</typeparam>
        /// <param name="query">The query.</param>
        /// <param name="updateFactory">The update factory.</param>
        public static int TmpUpdateFromQuery<T>(IQueryable<T> query, Expression<System.Func<T, T>> updateFactory) where T : class
        {
            // Passes null and true straight through; pending context changes are not saved before
            // the statement runs.
            return DbContextExtensions.ExecuteBatchUpdate(query, updateFactory, null, true);
        }

        /// <summary>
        /// This code uses a SQL query to update a table without requiring the data to be first loaded into the application. Any pending changes in the context will not be saved when UpdateFromQuery is called.
        /// </summary>
        /// <typeparam name="T">The type of entity</typeparam>
        /// <param name="query">The query.</param>
        /// <param name="updateFactory">The update factory.</param>
        public static int TmpUpdateFromQuery<T>(IQueryable<T> query, Expression<System.Func<T, object>> updateFactory) where T : class
        {
            // The object-returning overload goes through BuildUpdateExpression rather than
            // ExecuteBatchUpdate, with the same trailing arguments.
            return DbContextExtensions.BuildUpdateExpression(query, updateFactory, null, true);
        }

        /// <summary>
        /// This code uses a SQL query to update a table without requiring the data to be first loaded into the application. Any pending changes in the context will not be saved when UpdateFromQuery is called.
        /// </summary>
        /// <typeparam name="T">The type of entity</typeparam>
        /// <param name="query">The query.</param>
        /// <param name="updateFactory">The update factory.</param>
        /// <param name="cancellationToken">A cancellation token to observe while waiting for the task to complete.</param>
        public static Task<int> TmpUpdateFromQueryAsync<T>(IQueryable<T> query, Expression<System.Func<T, T>> updateFactory, CancellationToken cancellationToken = default(CancellationToken)) where T : class
        {
            // Runs the synchronous update on a pool thread. The token only stops the task before
            // it starts, not a command that is already running.
            return Task.Run(() => EFPlusDependency.TmpUpdateFromQuery(query, updateFactory), cancellationToken);
        }

        /// <summary>
        /// This code uses a SQL query to update a table without requiring the data to be first loaded into the application. Any pending changes in the context will not be saved when UpdateFromQuery is called.
        /// </summary>
        /// <typeparam name="T">The type of entity</typeparam>
        /// <param name="query">The query.</param>
        /// <param name="updateFactory">The update factory.</param>
        /// <param name="cancellationToken">A cancellation token to observe while waiting for the task to complete.</param>
        public static Task<int> TmpUpdateFromQueryAsync<T>(IQueryable<T> query, Expression<System.Func<T, object>> updateFactory, CancellationToken cancellationToken = default(CancellationToken)) where T : class
        {
            // Calls BuildUpdateExpression directly, matching the synchronous object overload, and
            // has the same cancellation limits.
            return Task.Run(() => DbContextExtensions.BuildUpdateExpression(query, updateFactory, null, true), cancellationToken);
        }
    }
}
