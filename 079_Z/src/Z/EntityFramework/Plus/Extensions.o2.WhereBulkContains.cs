namespace Z.EntityFramework.Plus
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using Z.EntityFramework.Plus;

    public static class WhereBulkContainsExtensions
    {
        /// <summary>
        /// Holds the reflected WhereBulkContainsInternal once it is found. Two threads calling
        /// first at the same time may each look it up, but both store the same method.
        /// </summary>
        internal static MethodInfo CachedInternalMethod;
        /// <summary>
        /// GetMethod with only a name finds public methods, so WhereBulkContainsInternal must stay
        /// public and must not gain an overload, or this lookup breaks.
        /// </summary>
        internal static MethodInfo InternalMethod => CachedInternalMethod = CachedInternalMethod ?? typeof(WhereBulkContainsExtensions).GetMethod("WhereBulkContainsInternal");
        /// <summary>
        /// bulk contains
        /// </summary>
        /// <typeparam name="T">The type of entities to query.</typeparam>
        /// <param name="this">The source query.</param>
        /// <param name="isInList"></param>
        /// <returns>
        /// An IQueryable that represents the current query with the bulk contains added.
        /// </returns>
        public static IQueryable<T> WhereBulkContains<T>(this IQueryable<T> @this, IEnumerable isInList) where T : class
        {
            // With neither a key expression nor key names, the builder is left to use the default
            // keys.
            return @this.WhereBulkContainsEntities(isInList, null, null, false);
        }

        /// <summary>
        /// bulk contains
        /// </summary>
        /// <typeparam name="T">The type of entities to query.</typeparam>
        /// <param name="this">The source query.</param>
        /// <param name="isInList"></param>
        /// <param name="keyNames"></param>
        /// <returns>
        /// An IQueryable that represents the current query with the bulk contains added.
        /// </returns>
        public static IQueryable<T> WhereBulkContains<T>(this IQueryable<T> @this, IEnumerable isInList, List<string> keyNames) where T : class
        {
            return @this.WhereBulkContainsEntities(isInList, null, keyNames, false);
        }

        /// <summary>
        /// bulk contains
        /// </summary>
        /// <typeparam name="T">The type of entities to query.</typeparam>
        /// <param name="this">The source query.</param>
        /// <param name="isInList"></param>
        /// <param name="keyNames"></param>
        /// <returns>
        /// An IQueryable that represents the current query with the bulk contains added.
        /// </returns>
        public static IQueryable<T> WhereBulkContains<T>(this IQueryable<T> @this, IEnumerable isInList, params string[] keyNames) where T : class
        {
            // Enumerable.ToList throws ArgumentNullException if keyNames is passed as an explicit
            // null array.
            return @this.WhereBulkContainsEntities(isInList, null, keyNames.ToList(), false);
        }

        /// <summary>
        /// bulk contains
        /// </summary>
        /// <typeparam name="T">The type of entities to query.</typeparam>
        /// <param name="this">The source query.</param>
        /// <param name="isInList"></param>
        /// <param name="keyExpression"></param>
        /// <returns>
        /// An IQueryable that represents the current query with the bulk contains added.
        /// </returns>
        public static IQueryable<T> WhereBulkContains<T>(this IQueryable<T> @this
            , IEnumerable isInList
            , Expression<Func<T, object>> keyExpression) where T : class
        {
            return @this.WhereBulkContainsEntities(isInList, keyExpression, null, false);
        }

        /// <summary>
        /// bulk contains
        /// </summary>
        /// <typeparam name="T">The type of entities to query.</typeparam>
        /// <typeparam name="TChild">The type of entities to query.</typeparam>
        /// <param name="this">The source query.</param>
        /// <param name="selector"></param>
        /// <param name="isInList"></param>
        /// <returns>
        /// An IQueryable that represents the current query with the bulk contains added.
        /// </returns>
        public static IQueryable<T> WhereBulkContains<T, TChild>(this IQueryable<T> @this, Expression<Func<T, TChild>> selector, IEnumerable isInList) where T : class where TChild : class
        {
            return @this.WhereBulkContainsChild(selector, isInList, false);
        }

        /// <summary>
        /// bulk contains
        /// </summary>
        /// <typeparam name="T">The type of entities to query.</typeparam>
        /// <typeparam name="TChild">The type of entities to query.</typeparam>
        /// <param name="this">The source query.</param>
        /// <param name="selector"></param>
        /// <param name="isInList"></param>
        /// <param name="keyNames"></param>
        /// <returns>
        /// An IQueryable that represents the current query with the bulk contains added.
        /// </returns>
        public static IQueryable<T> WhereBulkContains<T, TChild>(this IQueryable<T> @this, Expression<Func<T, TChild>> selector, IEnumerable isInList, List<string> keyNames) where T : class where TChild : class
        {
            return @this.WhereBulkContainsChildWithKeyNames(selector, isInList, keyNames, false);
        }

        /// <summary>
        /// bulk contains
        /// </summary>
        /// <typeparam name="T">The type of entities to query.</typeparam>
        /// <typeparam name="TChild">The type of entities to query.</typeparam>
        /// <param name="this">The source query.</param>
        /// <param name="selector"></param>
        /// <param name="isInList"></param>
        /// <param name="keyNames"></param>
        /// <returns>
        /// An IQueryable that represents the current query with the bulk contains added.
        /// </returns>
        public static IQueryable<T> WhereBulkContains<T, TChild>(this IQueryable<T> @this, Expression<Func<T, TChild>> selector, IEnumerable isInList, params string[] keyNames) where T : class where TChild : class
        {
            IQueryable<T> @return = null;

            // The navigation is included before the hook is attached, so the hook wraps the query
            // that already carries the Include.
            @this = @this.Include(selector);

            // For a collection navigation, TChild is the collection type, not the element type.
            // The element type must be read at run time and the method closed through reflection.
            // For example, List<Order> becomes Order.
            if (typeof(IEnumerable).IsAssignableFrom(typeof(TChild)))
            {
                // Only collections with exactly one generic argument are accepted. Non-generic
                // lists and types such as Dictionary<K,V> throw here rather than resolving to a
                // wrong element type.
                if (!typeof(TChild).IsGenericType || typeof(TChild).GetGenericArguments().Length != 1)
                {
                    throw new Exception("Oops! Invalid `TChild` argument for the method `WhereBulkContains`.");
                }

                // This is the single generic argument that the check above guaranteed.
                Type @typeListChild = typeof(TChild).GetGenericArguments().First();
                // The argument array must match the parameter order of WhereBulkContainsInternal:
                // query, entities, keyExpression, keyNames, killMeAfterUse. A reordered or missing
                // slot fails only at run time, inside Invoke.
                @return = (IQueryable<T>) InternalMethod.MakeGenericMethod(new Type[] { typeof(T), @typeListChild }).Invoke(null, new object[] { @this, isInList, null, keyNames.ToList(), false });
            }
            else
            {
                // This handles a single reference navigation, where TChild is already the entity
                // type to match.
                @return = WhereBulkContainsInternal<T, TChild>(@this, isInList, null, keyNames.ToList(), false);
            }
            return @return;
        }

        /// <summary>
        /// bulk contains
        /// </summary>
        /// <typeparam name="T">The type of entities to query.</typeparam>
        /// <typeparam name="TChild">The type of entities to query.</typeparam>
        /// <param name="this">The source query.</param>
        /// <param name="selector"></param>
        /// <param name="isInList"></param>
        /// <param name="keyExpression"></param>
        /// <returns>
        /// An IQueryable that represents the current query with the bulk contains added.
        /// </returns>
        public static IQueryable<T> WhereBulkContains<T, TChild>(this IQueryable<T> @this, Expression<Func<T, IEnumerable<TChild>>> selector, IEnumerable isInList, Expression<Func<TChild, object>> keyExpression) where T : class where TChild : class
        {
            return @this.WhereBulkContainsChildCollection(selector, isInList, keyExpression, false);
        }

        /// <summary>
        /// bulk contains
        /// </summary>
        /// <typeparam name="T">The type of entities to query.</typeparam>
        /// <typeparam name="TChild">The type of entities to query.</typeparam>
        /// <param name="this">The source query.</param>
        /// <param name="selector"></param>
        /// <param name="isInList"></param>
        /// <param name="keyExpression"></param>
        /// <returns>
        /// An IQueryable that represents the current query with the bulk contains added.
        /// </returns>
        public static IQueryable<T> WhereBulkContains<T, TChild>(this IQueryable<T> @this, Expression<Func<T, TChild>> selector, IEnumerable isInList, Expression<Func<TChild, object>> keyExpression) where T : class where TChild : class
        {
            return @this.WhereBulkContainsChildWithKeyExpression(selector, isInList, keyExpression, false);
        }

        /// <summary>
        /// Adds the bulk contains for a child type; invoked through reflection.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TChild"></typeparam>
        /// <param name="this"></param>
        /// <param name="entities"></param>
        /// <param name="keyExpression"></param>
        /// <param name="keyNames"></param>
        /// <param name="killMeAfterUse"></param>
        /// <returns></returns>
        public static IQueryable<T> WhereBulkContainsInternal<T, TChild>(IQueryable<T> @this
            , IEnumerable entities
            , Expression<Func<TChild, object>> keyExpression
            , List<string> keyNames
            , bool killMeAfterUse
        )
            where T : class
            where TChild : class
        {
            // check if is `IEnumerable<>` of the child type
            if (entities is IEnumerable<TChild> e)
            {
                // An already typed sequence skips the conversion to an object list.
                return HookBulkContains<T, TChild>(@this, e, keyExpression, keyNames, killMeAfterUse);
            }

            // convert to a List of objects
            var list = EntityEnumerableHelper.ConvertToList(entities);

            // Enumerable.All is true on an empty sequence, so without this check an empty list
            // would take the typed path. Empty input falls through to the untyped builder instead.
            if (list.Count() != 0)
            {
                // Only a list whose items are all TChild is cast. Mixed lists, or items of another
                // type such as key-only objects, go to the untyped builder below.
                if (list.All(i => i is TChild))
                {
                    return HookBulkContains<T, TChild>(@this, list.Cast<TChild>(), keyExpression, keyNames, killMeAfterUse);
                }
            }

            // The builder receives the object list as it is, so it must cope with items that are
            // not TChild, and with an empty list.
            var variable = new WhereBulkContainsBuilder<TChild>()
            {
                Entities = list
                , KeyNames = keyNames
                , KeyExpression = keyExpression
                , KillMeAfterUse = killMeAfterUse
            };

            // hook the query
            return Z.EntityFramework.Plus.QueryHookManager.Hook<T>(@this, variable);
        }

        internal static IQueryable<T0> HookBulkContains<T0, T1>(this IQueryable<T0> @this, IEnumerable<T1> entities, Expression<Func<T1, object>> keyExpression, List<string> keyNames, bool killMeAfterUse) where T0 : class where T1 : class
        {
            // ToList copies the items at the moment the query is built, so later changes to the
            // caller's collection do not affect this query.
            var @var = new WhereBulkContainsBuilder<T1>()
            {
                Entities = entities.ToList()
                , KeyExpression = keyExpression
                , KeyNames = keyNames
                , KillMeAfterUse = killMeAfterUse
            };

            // hook the query
            return Z.EntityFramework.Plus.QueryHookManager.Hook<T0>(@this, @var);
        }

        internal static IQueryable<T0> WhereBulkContainsEntities<T0>(this IQueryable<T0> @this, IEnumerable entities, Expression<Func<T0, object>> keyExpression, List<string> keyNames, bool killMeAfterUse) where T0 : class
        {
            // The typed sequence fast path mirrors WhereBulkContainsInternal, but it matches
            // against the queried entity type itself.
            if (entities is IEnumerable<T0> e)
            {
                return @this.BuildAndHook(e, keyExpression, keyNames, killMeAfterUse);
            }

            var list = EntityEnumerableHelper.ConvertToList(entities);

            // The empty check comes before All for the same reason as in
            // WhereBulkContainsInternal: All on an empty list is true.
            if (list.Count() != 0)
            {
                if (list.All(i => i is T0))
                {
                    return @this.BuildAndHook(list.Cast<T0>(), keyExpression, keyNames, killMeAfterUse);
                }
            }

            // Items that are not T0 are kept as objects for the builder to match by key.
            var variable = new WhereBulkContainsBuilder<T0>()
            {
                Entities = list
                , KeyNames = keyNames
                , KeyExpression = keyExpression
                , KillMeAfterUse = killMeAfterUse
            };

            // hook the query
            return Z.EntityFramework.Plus.QueryHookManager.Hook<T0>(@this, variable);
        }

        internal static IQueryable<T0> BuildAndHook<T0>(this IQueryable<T0> @this, IEnumerable<T0> entities, Expression<Func<T0, object>> keyExpression, List<string> keyNames, bool killMeAfterUse) where T0 : class
        {
            // The items are copied here as well, so the hooked query does not depend on the
            // caller's collection after this call.
            var @var = new WhereBulkContainsBuilder<T0>()
            {
                Entities = entities.ToList()
                , KeyExpression = keyExpression
                , KeyNames = keyNames
                , KillMeAfterUse = killMeAfterUse
            };

            // hook the query
            return Z.EntityFramework.Plus.QueryHookManager.Hook<T0>(@this, @var);
        }

        /// <summary>
        /// The internal variants below expose killMeAfterUse. The public overloads always pass
        /// false.
        /// </summary>
        internal static IQueryable<T0> WhereBulkContainsKillAfterUse<T0>(this IQueryable<T0> @this, IEnumerable entities, bool killMeAfterUse) where T0 : class
        {
            return @this.WhereBulkContainsEntities(entities, null, null, killMeAfterUse);
        }

        internal static IQueryable<T0> WhereBulkContainsWithKeyNames<T0>(this IQueryable<T0> @this, IEnumerable entities, List<string> keyNames, bool killMeAfterUse) where T0 : class
        {
            return @this.WhereBulkContainsEntities(entities, null, keyNames, killMeAfterUse);
        }

        internal static IQueryable<T0> WhereBulkContainsWithKeyExpression<T0>(this IQueryable<T0> @this, IEnumerable entities, Expression<Func<T0, object>> keyExpression, bool killMeAfterUse) where T0 : class
        {
            return @this.WhereBulkContainsEntities(entities, keyExpression, null, killMeAfterUse);
        }

        internal static IQueryable<T0> WhereBulkContainsChild<T0, T1>(this IQueryable<T0> @this, Expression<Func<T0, T1>> selector, IEnumerable entities, bool killMeAfterUse) where T0 : class where T1 : class
        {
            IQueryable<T0> @return = null;

            // The navigation must be included before the collection check. Both branches then hook
            // the query that carries the Include.
            @this = @this.Include(selector);

            if (typeof(IEnumerable).IsAssignableFrom(typeof(T1)))
            {
                // This is the same single-generic-argument rule as in the public overload. Other
                // enumerable types are rejected.
                if (!typeof(T1).IsGenericType || typeof(T1).GetGenericArguments().Length != 1)
                {
                    throw new Exception("Oops! Invalid `TChild` argument for the method `WhereBulkContains`.");
                }

                Type @tpl = typeof(T1).GetGenericArguments().First();
                // Null fills both the keyExpression and keyNames slots, so the matching falls back
                // to default keys.
                @return = (IQueryable<T0>) InternalMethod.MakeGenericMethod(new Type[] { typeof(T0), @tpl }).Invoke(null, new object[] { @this, entities, null, null, killMeAfterUse });
            }
            else
            {
                @return = WhereBulkContainsInternal<T0, T1>(@this, entities, null, null, killMeAfterUse);
            }
            return @return;
        }

        internal static IQueryable<T0> WhereBulkContainsChildWithKeyNames<T0, T1>(this IQueryable<T0> @this, Expression<Func<T0, T1>> selector, IEnumerable entities, List<string> keyNames, bool killMeAfterUse) where T0 : class where T1 : class
        {
            IQueryable<T0> @return = null;

            @this = @this.Include(selector);

            if (typeof(IEnumerable).IsAssignableFrom(typeof(T1)))
            {
                if (!typeof(T1).IsGenericType || typeof(T1).GetGenericArguments().Length != 1)
                {
                    throw new Exception("Oops! Invalid `TChild` argument for the method `WhereBulkContains`.");
                }

                Type @typeListChild = typeof(T1).GetGenericArguments().First();
                // keyNames is passed through without copying. Changes the caller makes before the
                // hook reads it could show up in the query.
                @return = (IQueryable<T0>) InternalMethod.MakeGenericMethod(new Type[] { typeof(T0), @typeListChild }).Invoke(null, new object[] { @this, entities, null, keyNames, killMeAfterUse });
            }
            else
            {
                @return = WhereBulkContainsInternal<T0, T1>(@this, entities, null, keyNames, killMeAfterUse);
            }
            return @return;
        }

        /// <summary>
        /// The selector already yields IEnumerable&lt;T1&gt;, so T1 is the element type and no
        /// reflection is needed.
        /// </summary>
        internal static IQueryable<T0> WhereBulkContainsChildCollection<T0, T1>(this IQueryable<T0> @this, Expression<Func<T0, IEnumerable<T1>>> selector, IEnumerable entities, Expression<Func<T1, object>> keyExpression, bool killMeAfterUse) where T0 : class where T1 : class
        {
            // include the IEnumerable as a navigation property
            @this = @this.Include(selector);

            // Only keyExpression is set here. keyNames is always null on this path.
            return WhereBulkContainsInternal<T0, T1>(@this, entities, keyExpression, null, killMeAfterUse);
        }

        internal static IQueryable<T0> WhereBulkContainsChildWithKeyExpression<T0, T1>(this IQueryable<T0> @this, Expression<Func<T0, T1>> selector, IEnumerable entities, Expression<Func<T1, object>> keyExpression, bool killMeAfterUse) where T0 : class where T1 : class
        {
            IQueryable<T0> @return = null;

            @this = @this.Include(selector);

            // Collection navigations go through the reflected method, closed over the element
            // type.
            if (typeof(IEnumerable).IsAssignableFrom(typeof(T1)))
            {
                if (!typeof(T1).IsGenericType || typeof(T1).GetGenericArguments().Length != 1)
                {
                    throw new Exception("Oops! Invalid `TChild` argument for the method `WhereBulkContains`.");
                }

                Type @typeListChild = typeof(T1).GetGenericArguments().First();
                @return = (IQueryable<T0>) InternalMethod.MakeGenericMethod(new Type[] { typeof(T0), @typeListChild }).Invoke(null, new object[] { @this, entities, keyExpression, null, killMeAfterUse });
            }
            else
            {
                // For a reference navigation, keyExpression is already typed on T1 and is passed
                // straight through.
                @return = WhereBulkContainsInternal<T0, T1>(@this, entities, keyExpression, null, killMeAfterUse);
            }
            return @return;
        }
    }
}
