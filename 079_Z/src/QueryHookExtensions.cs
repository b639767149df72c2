using System;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using Z.EntityFramework.Extensions;

/// <summary>
/// These helpers let a hook be attached to any IQueryable. The hook is registered through
/// QueryHookManager and is not run at this point.
/// </summary>
public static class QueryHookExtensions
{
    /// <summary>
    ///     Hook a method executed when the query is being executed to the queryable.
    ///     A hook allow to inspect the executing <c>DbCommand</c>.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="action">The <c>Action</c> to execute.</param>
    /// <param name="this">The query.</param>
    /// <returns>The same query.</returns>
    /// <code>myQuery.<font color="blue">HookExecuting</font>((cmd, context) => cmd.CommandTimeout = 10);</code>
    public static IQueryable<T> HookExecuting<T>(this IQueryable<T> @this,
        Action<DbCommand, DbContext> action)
    {
        // The action receives the DbCommand and the DbContext when the query executes, for example
        // (cmd, context) => cmd.CommandTimeout = 10.
        return QueryHookManager.AddOrAppendHook(@this, new QueryHookExecuting(action));
    }

    /// <summary>
    ///     Hook a method executed when the query is being executed to the query.
    ///     A hook allow to inspect the executing <c>DbCommand</c>.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="hook">The <c>IQueryHook</c> to apply to the query.</param>
    /// <param name="this">The query.</param>
    /// <returns>The same query.</returns>
    /// <code>myQuery.<font color="blue">Hook</font>(new QueryHookExecuting(action));</code>
    public static IQueryable<T> Hook<T>(this IQueryable<T> @this, IQueryHook hook)
    {
        // This accepts any IQueryHook, so custom hook types attach the same way as
        // QueryHookExecuting.
        return QueryHookManager.AddOrAppendHook(@this, hook);
    }
}
