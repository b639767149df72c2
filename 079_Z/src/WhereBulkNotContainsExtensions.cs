/*
 * Builds queries that keep only rows not matching a given list of entities or key values, by
 * sending every overload to a WhereBulkContainsBuilder with IsNotContains set and attaching it
 * through Hook. Root-level overloads compare the list against T itself. Child overloads first add
 * the selected navigation with Include, then compare against the child type, using a
 * reflection-built generic call when the child is a collection whose element type is known only at
 * run time. Lists that are not typed as, or made up entirely of, the compared type, including
 * empty ones, reach the builder as an untyped list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Z.EntityFramework.Plus;

public static class WhereBulkNotContainsExtensions
{
    /// <summary>
    /// Cache for the MethodInfo of WhereBulkNotContainsInternal, filled on first use of
    /// InternalMethod so the name lookup by reflection happens once.
    /// </summary>
    internal static MethodInfo InternalMethodInfo;

    internal static MethodInfo InternalMethod
    {
        get
        {
            // GetMethod by name with no binding flags finds only public methods, so
            // WhereBulkNotContainsInternal must stay public and keep a single overload, or the
            // lookup returns null or throws AmbiguousMatchException.
            if (InternalMethodInfo == null) InternalMethodInfo = typeof(WhereBulkNotContainsExtensions).GetMethod("WhereBulkNotContainsInternal");
            return InternalMethodInfo;
        }
    }

    /// <summary>
    /// Every public overload here passes false for killMeAfterUse; the root-level ones compare the
    /// list against T itself, and this one gives neither keyNames nor keyExpression.
    /// </summary>
    public static IQueryable<T> WhereBulkNotContains<T>(this IQueryable<T> @this, IEnumerable isInList) where T : class
    {
        return @this.HookNotContainsUntyped(isInList, null, null, false);
    }

    public static IQueryable<T> WhereBulkNotContains<T>(this IQueryable<T> @this, IEnumerable isInList, List<string> keyNames) where T : class
    {
        return @this.HookNotContainsUntyped(isInList, null, keyNames, false);
    }

    public static IQueryable<T> WhereBulkNotContains<T>(this IQueryable<T> @this, IEnumerable isInList, params string[] keyNames) where T : class
    {
        // ToList on a null keyNames array throws ArgumentNullException, so callers of this
        // overload must pass an array, even an empty one.
        return @this.HookNotContainsUntyped(isInList, null, keyNames.ToList(), false);
    }

    public static IQueryable<T> WhereBulkNotContains<T>(this IQueryable<T> @this, IEnumerable isInList, Expression<Func<T, object>> keyExpression) where T : class
    {
        return @this.HookNotContainsUntyped(isInList, keyExpression, null, false);
    }

    public static IQueryable<T> WhereBulkNotContains<T, TChild>(this IQueryable<T> @this, Expression<Func<T, TChild>> selector, IEnumerable isInList) where T : class where TChild : class
    {
        IQueryable<T> result = null;

        // Include adds the selected navigation to the query's eager loading before the filter is
        // attached, and the query returned carries it.
        @this = @this.Include(selector);

        // A collection navigation such as List<Order> makes TChild IEnumerable; its element type,
        // Order in that case, is what the list is compared against.
        if (typeof(IEnumerable).IsAssignableFrom(typeof(TChild)))
        {
            // Only generic types with one type argument give a usable element type; a string
            // property or a Dictionary<int, Order> navigation reaches the throw below.
            if (typeof(TChild).IsGenericType && typeof(TChild).GetGenericArguments().Length == 1)
            {
                var item = typeof(TChild).GetGenericArguments().First();
                // The element type is known only at run time, so the cached generic method
                // definition is closed over T and the element type and invoked with its five
                // arguments in parameter order.
                result = (IQueryable<T>) InternalMethod.MakeGenericMethod(typeof(T), item).Invoke(null, new object[] {@this, isInList, null, null, false});
            }
            else
            {
                throw new Exception("Oops! Invalid `TChild` argument for the method `WhereBulkContains`.");
            }
        }
        else
        {
            // A single reference navigation is compared directly as TChild.
            result = WhereBulkNotContainsInternal<T, TChild>(@this, isInList, null, null, false);
        }

        return result;
    }

    public static IQueryable<T> WhereBulkNotContains<T, TChild>(this IQueryable<T> @this, Expression<Func<T, TChild>> selector, IEnumerable isInList, List<string> keyNames) where T : class where TChild : class
    {
        IQueryable<T> result = null;

        @this = @this.Include(selector);

        if (typeof(IEnumerable).IsAssignableFrom(typeof(TChild)))
        {
            if (typeof(TChild).IsGenericType && typeof(TChild).GetGenericArguments().Length == 1)
            {
                var item = typeof(TChild).GetGenericArguments().First();
                result = (IQueryable<T>) InternalMethod.MakeGenericMethod(typeof(T), item).Invoke(null, new object[] {@this, isInList, null, keyNames, false});
            }
            else
            {
                throw new Exception("Oops! Invalid `TChild` argument for the method `WhereBulkContains`.");
            }
        }
        else
        {
            result = WhereBulkNotContainsInternal<T, TChild>(@this, isInList, null, keyNames, false);
        }

        return result;
    }

    public static IQueryable<T> WhereBulkNotContains<T, TChild>(this IQueryable<T> @this, Expression<Func<T, TChild>> selector, IEnumerable isInList, params string[] keyNames) where T : class where TChild : class
    {
        IQueryable<T> result = null;

        @this = @this.Include(selector);

        if (typeof(IEnumerable).IsAssignableFrom(typeof(TChild)))
        {
            if (typeof(TChild).IsGenericType && typeof(TChild).GetGenericArguments().Length == 1)
            {
                var item = typeof(TChild).GetGenericArguments().First();
                // The params array becomes a List here because the internal method takes a
                // List<string>; the array must not be null.
                result = (IQueryable<T>) InternalMethod.MakeGenericMethod(typeof(T), item).Invoke(null, new object[] {@this, isInList, null, keyNames.ToList(), false});
            }
            else
            {
                throw new Exception("Oops! Invalid `TChild` argument for the method `WhereBulkContains`.");
            }
        }
        else
        {
            result = WhereBulkNotContainsInternal<T, TChild>(@this, isInList, null, keyNames.ToList(), false);
        }

        return result;
    }

    /// <summary>
    /// The selector's type already exposes the element type TChild, so no reflection is needed and
    /// keyExpression is typed for the element.
    /// </summary>
    public static IQueryable<T> WhereBulkNotContains<T, TChild>(this IQueryable<T> @this, Expression<Func<T, IEnumerable<TChild>>> selector, IEnumerable isInList, Expression<Func<TChild, object>> keyExpression) where T : class where TChild : class
    {
        @this = @this.Include(selector);
        return WhereBulkNotContainsInternal<T, TChild>(@this, isInList, keyExpression, null, false);
    }

    public static IQueryable<T> WhereBulkNotContains<T, TChild>(this IQueryable<T> @this, Expression<Func<T, TChild>> selector, IEnumerable isInList, Expression<Func<TChild, object>> keyExpression) where T : class where TChild : class
    {
        IQueryable<T> result = null;

        @this = @this.Include(selector);

        if (typeof(IEnumerable).IsAssignableFrom(typeof(TChild)))
        {
            if (typeof(TChild).IsGenericType && typeof(TChild).GetGenericArguments().Length == 1)
            {
                var item = typeof(TChild).GetGenericArguments().First();
                result = (IQueryable<T>) InternalMethod.MakeGenericMethod(typeof(T), item).Invoke(null, new object[] {@this, isInList, keyExpression, null, false});
            }
            else
            {
                throw new Exception("Oops! Invalid `TChild` argument for the method `WhereBulkContains`.");
            }
        }
        else
        {
            result = WhereBulkNotContainsInternal<T, TChild>(@this, isInList, keyExpression, null, false);
        }

        return result;
    }

    // To call by reflection
    public static IQueryable<T> WhereBulkNotContainsInternal<T, TChild>(IQueryable<T> @this, IEnumerable entities, Expression<Func<TChild, object>> keyExpression, List<string> keyNames, bool killMeAfterUse) where T : class where TChild : class
    {
        // Picks one of three paths: a list already typed as IEnumerable<TChild> goes straight to
        // the builder; otherwise the items are materialised and, if there is at least one and
        // every one is a TChild, cast and sent the same way; anything else, including an empty
        // list, reaches the builder as the untyped list.
        var genericEntities = entities as IEnumerable<TChild>;

        if (genericEntities != null)
        {
            return @this.HookNotContainsEntities(genericEntities, keyExpression, keyNames, killMeAfterUse);
        }

        var castListEntities = entities.ToListObject();
        // All returns true on an empty sequence, so this count check is what sends an empty list
        // to the untyped builder path below instead of the typed one.
        if (castListEntities.Count() > 0)
        {
            if (castListEntities.All(x => x is TChild))
            {
                var typeListEntities = castListEntities.Cast<TChild>();
                return @this.HookNotContainsEntities(typeListEntities, keyExpression, keyNames, killMeAfterUse);
            }
        }

        // Example: a list of plain int ids, or anonymous objects holding key values, fails the
        // TChild test and is handed to the builder as is, together with the key settings.
        var bulkContainsBuilder = new WhereBulkContainsBuilder<TChild> {Entities = castListEntities, KeyNames = keyNames, KeyExpression = keyExpression, KillMeAfterUse = killMeAfterUse, IsNotContains = true};

        return @this.Hook(bulkContainsBuilder);
    }

    internal static IQueryable<T0> HookNotContainsEntities<T0, T1>(this IQueryable<T0> @this, IEnumerable<T1> entities, Expression<Func<T1, object>> keyExpression, List<string> keyNames, bool killMeAfterUse) where T0 : class where T1 : class
    {
        // ToList snapshots the sequence, so a lazy or cast sequence is enumerated here once, and
        // later changes to the caller's source do not reach the builder.
        var bulkContainsBuilder = new WhereBulkContainsBuilder<T1> {Entities = entities.ToList(), KeyExpression = keyExpression, KeyNames = keyNames, KillMeAfterUse = killMeAfterUse, IsNotContains = true};

        return @this.Hook(bulkContainsBuilder);
    }

    internal static IQueryable<T0> HookNotContainsUntyped<T0>(this IQueryable<T0> @this, IEnumerable entities, Expression<Func<T0, object>> keyExpression, List<string> keyNames, bool killMeAfterUse) where T0 : class
    {
        // Same three-way routing as WhereBulkNotContainsInternal, except the compared type is the
        // query's own T0, so keyExpression is typed against T0.
        var genericEntities = entities as IEnumerable<T0>;

        if (genericEntities != null)
        {
            return @this.WhereNotContainsCore(genericEntities, keyExpression, keyNames, killMeAfterUse);
        }

        var castListEntities = entities.ToListObject();

        if (castListEntities.Count() > 0)
        {
            if (castListEntities.All(x => x is T0))
            {
                var typeListEntities = castListEntities.Cast<T0>();
                return @this.WhereNotContainsCore(typeListEntities, keyExpression, keyNames, killMeAfterUse);
            }
        }

        var bulkContainsBuilder = new WhereBulkContainsBuilder<T0> {Entities = castListEntities, KeyNames = keyNames, KeyExpression = keyExpression, KillMeAfterUse = killMeAfterUse, IsNotContains = true};

        return @this.Hook(bulkContainsBuilder);
    }

    /// <summary>
    /// The three WhereNotContainsEntities wrappers fix which key settings are null and forward a
    /// typed list to WhereNotContainsCore.
    /// </summary>
    internal static IQueryable<T0> WhereNotContainsEntities<T0>(this IQueryable<T0> @this, IEnumerable<T0> entities, bool killMeAfterUse) where T0 : class
    {
        return @this.WhereNotContainsCore(entities, null, null, killMeAfterUse);
    }

    internal static IQueryable<T0> WhereNotContainsEntitiesKeyNames<T0>(this IQueryable<T0> @this, IEnumerable<T0> entities, List<string> keyNames, bool killMeAfterUse) where T0 : class
    {
        return @this.WhereNotContainsCore(entities, null, keyNames, killMeAfterUse);
    }

    internal static IQueryable<T0> WhereNotContainsEntitiesKeyExpression<T0>(this IQueryable<T0> @this, IEnumerable<T0> entities, Expression<Func<T0, object>> keyExpression, bool killMeAfterUse) where T0 : class
    {
        return @this.WhereNotContainsCore(entities, keyExpression, null, killMeAfterUse);
    }

    internal static IQueryable<T0> WhereNotContainsCore<T0>(this IQueryable<T0> @this, IEnumerable<T0> entities, Expression<Func<T0, object>> keyExpression, List<string> keyNames, bool killMeAfterUse) where T0 : class
    {
        var bulkContainsBuilder = new WhereBulkContainsBuilder<T0> {Entities = entities.ToList(), KeyExpression = keyExpression, KeyNames = keyNames, KillMeAfterUse = killMeAfterUse, IsNotContains = true};

        return @this.Hook(bulkContainsBuilder);
    }

    /// <summary>
    /// These untyped wrappers mirror the typed ones above but go through HookNotContainsUntyped, so
    /// lists of other item types are accepted.
    /// </summary>
    internal static IQueryable<T0> WhereNotContainsUntyped<T0>(this IQueryable<T0> @this, IEnumerable entities, bool killMeAfterUse) where T0 : class
    {
        return @this.HookNotContainsUntyped(entities, null, null, killMeAfterUse);
    }

    internal static IQueryable<T0> WhereNotContainsUntypedKeyNames<T0>(this IQueryable<T0> @this, IEnumerable entities, List<string> keyNames, bool killMeAfterUse) where T0 : class
    {
        return @this.HookNotContainsUntyped(entities, null, keyNames, killMeAfterUse);
    }

    internal static IQueryable<T0> WhereNotContainsUntypedKeyExpression<T0>(this IQueryable<T0> @this, IEnumerable entities, Expression<Func<T0, object>> keyExpression, bool killMeAfterUse) where T0 : class
    {
        return @this.HookNotContainsUntyped(entities, keyExpression, null, killMeAfterUse);
    }
}
