using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// Provides the ability to hook in a LINQ query.
    /// </summary>
    public static class QueryHookManager
    {
        /// <summary>
        /// This prefix marks a parameter value as a hook id; the interceptor matches values on it.
        /// </summary>
        internal static string HookIdPrefix = "ZZZ_QueryHook_";
        /// <summary>
        /// Entries are kept by weak key, so a hook list stays available only while its id string is
        /// still referenced, for example by a query's holder object.
        /// </summary>
        internal static ConditionalWeakTable<string, List<IQueryHook>> HookRegistry;

        /// <summary>
        /// Initializes the <see cref="QueryHookManager"/> class.
        /// </summary>
        static QueryHookManager()
        {
            HookRegistry = new ConditionalWeakTable<string, List<IQueryHook>>();

            // Registered once for the process, when the type is first used; every command from
            // every context then passes through this interceptor.
            DbInterception.Add(new QueryHookCommandInterceptor());
        }

        /// <summary>
        /// Add a new hook or append the hook to an existing hook.
        /// </summary>
        /// <exception cref="System.Exception">Oops! Something has gone wrong. The hook id has been found but the key has already been disposed.</exception>
        /// <typeparam name="T"></typeparam>
        /// <param name="this">The this.</param>
        /// <param name="hook">The hook.</param>
        /// <returns>IQueryable&lt;T&gt;.</returns>
        public static IQueryable<T> AddOrAppendHook<T>(this IQueryable<T> @this, IQueryHook hook)
        {
            // Each call gets a new id, so a query built from an existing hooked query never shares
            // a registry entry with it.
            var hookIdHolder = new HookIdHolder<T> { HookId = HookIdPrefix + System.Guid.NewGuid() };

            var visitor = new HookIdExtractor();
            // The extractor reads any earlier hook id and replaces its comparison with true, so
            // the earlier filter drops out of the new query.
            var newExpression = visitor.Visit(@this.Expression);

            List<IQueryHook> list = new List<IQueryHook>();
            if (!string.IsNullOrEmpty(visitor.ExtractedHookId))
            {
                if (HookRegistry.TryGetValue(visitor.ExtractedHookId, out list))
                {
                    // The rewritten query is used only when the earlier id was found; the earlier
                    // filter is thus replaced, not stacked.
                    @this = @this.Provider.CreateQuery<T>(newExpression);

                    // The earlier query keeps its own hook list unchanged; only the copy gets the
                    // new hook.
                    list = list.ToList(); // clone the list
                }
                else
                    throw new Exception("Oops! Something has gone wrong. The hook id has been found but the key has already been disposed.");
            }

            list.Add(hook);

            // The holder object referenced by the query expression keeps this id string, and with
            // it the registry entry, from being collected.
            HookRegistry.Add(hookIdHolder.HookId, list);

            var hookIdField = typeof(HookIdHolder<T>).GetField("HookId", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
            ParameterExpression entityParameter = Expression.Parameter(typeof(T), "x");
            // A comparison of HookId with null puts the id into the query; it is expected to reach
            // the command as a string parameter, where the interceptor finds it.
            var newQuery = @this.Where(Expression.Lambda<Func<T, bool>>(
                Expression.NotEqual(
                    Expression.Field(Expression.Constant(hookIdHolder, typeof(HookIdHolder<T>)), hookIdField),
                    Expression.Constant(null, typeof(string))),
                    entityParameter));
            return newQuery;
        }

        private sealed class HookIdHolder<T>
        {
            public string HookId;
        }
    }
}
