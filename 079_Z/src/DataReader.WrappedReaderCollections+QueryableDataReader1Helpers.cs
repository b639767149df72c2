/*
 * Holds process-wide, thread-safe caches of compiled delegates keyed by string and grouped by
 * delegate shape: getters, setters, factories, initializers, and instance, static and void method
 * invokers. The dictionaries are static, so every caller shares the same entries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

internal class DelegateCaches
{
    /// <summary>
    /// Each delegate shape has its own dictionary, so the same key can appear in several caches
    /// without conflict.
    /// </summary>
    public static ConcurrentDictionary<string, Func<object, object>> PropertyGetters = new ConcurrentDictionary<string, Func<object, object>>();
    public static ConcurrentDictionary<string, Func<object, IEnumerable<object>, object>> MethodInvokers = new ConcurrentDictionary<string, Func<object, IEnumerable<object>, object>>();
    public static ConcurrentDictionary<string, Func<object>> Factories = new ConcurrentDictionary<string, Func<object>>();
    public static ConcurrentDictionary<string, Func<IEnumerable<object>, object>> StaticInvokers = new ConcurrentDictionary<string, Func<IEnumerable<object>, object>>();
    public static ConcurrentDictionary<string, Action<object, object>> PropertySetters = new ConcurrentDictionary<string, Action<object, object>>();
    public static ConcurrentDictionary<string, Action<object, object, IEnumerable<object>>> MethodCallers = new ConcurrentDictionary<string, Action<object, object, IEnumerable<object>>>();
    public static ConcurrentDictionary<string, Action<object>> Initializers = new ConcurrentDictionary<string, Action<object>>();
    public static ConcurrentDictionary<string, Action<object, IEnumerable<object>>> VoidInvokers = new ConcurrentDictionary<string, Action<object, IEnumerable<object>>>();

    /// <summary>
    /// Empties all eight caches; any later lookup misses until the caller adds the delegate again.
    /// </summary>
    public static void ClearCaches()
    {
        PropertyGetters.Clear();
        Factories.Clear();
        StaticInvokers.Clear();
        PropertySetters.Clear();
        MethodCallers.Clear();
        MethodInvokers.Clear();
        Initializers.Clear();
        VoidInvokers.Clear();
    }
}
