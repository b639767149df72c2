/*
 * Reports whether an ObjectStateEntry is a key entry by reading its IsKeyEntry property, public or
 * not, through a delegate built once from an expression tree and cached in a static field. If the
 * property cannot be found, the cached delegate treats every entry as a key entry.
 */
using System;
using System.Data.Entity.Core.Objects;

internal static class ObjectStateEntryExtensions
{
    internal static Func<System.Data.Entity.Core.Objects.ObjectStateEntry, bool> KeyEntryFilter;

    internal static bool IsKeyEntry(this ObjectStateEntry @this)
    {
        if (KeyEntryFilter == null)
        {
            var pathConstant = System.Linq.Expressions.Expression.Parameter(typeof(ObjectStateEntry));
            var pathProperty = typeof(ObjectStateEntry).GetProperty("IsKeyEntry", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

            // Check for compatibility
            if (pathProperty != null)
            {
                var memberExpression2 = System.Linq.Expressions.Expression.Lambda<Func<System.Data.Entity.Core.Objects.ObjectStateEntry, bool>>(System.Linq.Expressions.Expression.Property(pathConstant, pathProperty), pathConstant);

                // Compiling once lets later calls skip the reflection lookup and reuse this
                // delegate.
                KeyEntryFilter = memberExpression2.Compile();
            }
            else
            {
                KeyEntryFilter = i => true;
            }
        }

        return KeyEntryFilter(@this);
    }
}
