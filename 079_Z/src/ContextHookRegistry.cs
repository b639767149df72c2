/*
 * Keeps one list of callbacks for each DbContext in a weak table, so a list lives only as long as
 * its context; GetOrCreateHooks returns the existing list or registers an empty one on first use.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Runtime.CompilerServices;

internal static class ContextHookRegistry
{
    public static ConditionalWeakTable<DbContext, List<Action<DbContext>>> ContextHooks { get; set; }

    static ContextHookRegistry()
    {
        ContextHooks = new ConditionalWeakTable<DbContext, List<Action<DbContext>>>();
    }

    public static List<Action<DbContext>> GetOrCreateHooks(DbContext context)
    {
        if (!ContextHooks.TryGetValue(context, out var list))
        {
            list = new List<Action<DbContext>>();
            // Handing back this same instance means hooks a caller adds are seen by later lookups
            // for the context.
            ContextHooks.Add(context, list);
        }
        return list;
    }
}
