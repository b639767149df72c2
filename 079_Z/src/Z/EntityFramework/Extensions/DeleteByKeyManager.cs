using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading;
using System.Threading.Tasks;

namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// A class that provides some extensions method to the different database type. The DbSet&lt;T&gt; represents the generic type to the entity context.
    /// </summary>
    public static class DeleteByKeyManager
    {
        // ReSharper disable once UnusedMember.Global
        /// <summary>
        /// A DbSet extension that allow to delete a single entity from its key.
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        /// <typeparam name="T">Generic type of the DbSet.</typeparam>
        /// <param name="i">The DbSet.</param>
        /// <param name="keys">The primary key of the object being deleted. Can be an anonymous object.</param>
        /// <returns>The number of row affected.</returns>
        internal static int DeleteByKey<T>(this DbSet<T> i, params object[] keys) where T : class
        {
            // One argument that is an array or other enumerable, strings excepted, is most likely
            // a list of keys passed to the wrong method, so it is rejected rather than read as one
            // composite key.
            if (keys.Length == 1 && (keys[0].GetType().IsArray || keys[0] is IEnumerable) && keys[0].GetType() != typeof(string))
                throw new Exception("Oops! We detected an invalid case of 'DeleteByKey'. You should use instead 'DeleteRangeByKey' when deleting a list of object.");

            // The whole params array becomes a single list element, so a composite key such as (1,
            // "A") stays together as one entry in the list of keys.
            var list = new List<object> { keys };

            // Single and list deletes share one path, so the list overload is the only place that
            // builds and runs the delete.
            return i.DeleteByKeyList(list);
        }

        // ReSharper disable once UnusedMember.Global
        /// <summary>
        /// A DbSet extension that allow to delete a list of entity from a list of keys.
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        /// <typeparam name="T">Generic type of the DbSet.</typeparam>
        /// <param name="i">The DbSet.</param>
        /// <param name="keys">The list of primary keys of the objects being deleted. Can be an anonymous object.</param>
        /// <returns>The number of row affected.</returns>
        internal static int DeleteByKeyList<T>(this DbSet<T> i, IEnumerable<object> keys) where T : class
        {
            // Prepare must run before Execute; the executor is built fresh per call and not
            // reused.
            var executor = new DeleteByKeyExecutor<T>(i, keys);
            executor.Prepare();
            return executor.Execute();
        }

        // ReSharper disable once UnusedMember.Global
        /// <summary>
        /// A DbSet extension that allow to delete a single entity from its key.
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        /// <typeparam name="T">Generic type of the DbSet.</typeparam>
        /// <param name="i">The DbSet.</param>
        /// <param name="cancellationToken">A cancellation token can be used to propagate notification that the operation should be canceled.</param>
        /// <param name="keys">The primary key of the object being deleted. Can be an anonymous object.</param>
        /// <returns>The number of row affected.</returns>
        internal static Task<int> DeleteByKeyAsync<T>(this DbSet<T> i, CancellationToken cancellationToken, params object[] keys) where T : class
        {
            // Same guard as the synchronous overload: one array or enumerable argument other than
            // a string is refused.
            if (keys.Length == 1 && (keys[0].GetType().IsArray || keys[0] is IEnumerable) && keys[0].GetType() != typeof(string))
                throw new Exception("Oops! We detected an invalid case of 'DeleteByKey'. You should use instead 'DeleteRangeByKey' when deleting a list of object.");

            // The params array is wrapped as one element so its values are treated as the parts of
            // one key.
            var list = new List<object> { keys };

            return i.DeleteByKeyListAsync(cancellationToken, list);
        }

        // ReSharper disable once UnusedMember.Global
        /// <summary>
        /// A DbSet extension that allow to delete a list of entity from a list of keys.
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        /// <typeparam name="T">Generic type of the DbSet.</typeparam>
        /// <param name="i">The DbSet.</param>
        /// <param name="cancellationToken">A cancellation token can be used to propagate notification that the operation should be canceled.</param>
        /// <param name="keys">The list of primary keys of the objects being deleted. Can be an anonymous object.</param>
        /// <returns>The number of row affected.</returns>
        internal static Task<int> DeleteByKeyListAsync<T>(this DbSet<T> i, CancellationToken cancellationToken, IEnumerable<object> keys) where T : class
        {
            // Prepare runs synchronously before the async execute, so its exceptions are thrown to
            // the caller rather than placed on the returned task.
            var executor = new DeleteByKeyExecutor<T>(i, keys);
            executor.Prepare();
            return executor.ExecuteAsync(cancellationToken);
        }
    }
}
