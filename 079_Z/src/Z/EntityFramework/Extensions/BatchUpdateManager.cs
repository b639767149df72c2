using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// Holds process-wide static settings and hooks, so every context and thread in the process
    /// sees and changes the same values.
    /// </summary>
    public class BatchUpdateManager
    {
        /// <summary>
        /// Gets or sets the action use to build a batch update.
        /// </summary>
        /// <value>The action use to build a batch update.</value>
        public static Action<BatchUpdate> BatchUpdateBuilder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use MySQL schema].
        /// </summary>
        /// <value><c>true</c> if [use MySQL schema]; otherwise, <c>false</c>.</value>
        public static bool UseMySqlSchema { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in memory query.
        /// </summary>
        /// <value><c>true</c> if this instance is in memory query; otherwise, <c>false</c>.</value>
        public static bool IsInMemoryQuery { get; set; } = false;

        /// <summary>
        /// Sets the default hook. The hook is used to change the SQL statement during the bulk operation.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="hook">The hook.</param>
        public static void Hook<T>(Expression<Func<T, T>> hook)
        {
            // Hooks are only appended, never replaced or removed here, so registering the same
            // type twice keeps both entries in registration order.
            InternalHooks.Add(new Tuple<Type, Expression>(typeof(T), hook));
        }

        /// <summary>
        /// Sets the default hook. The hook is used to change the SQL statement during the bulk operation.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="hook">The hook.</param>
        public static void Hook<T>(Expression<Func<object>> hook)
        {
            // Keyed by T even though the expression itself takes no T parameter, so the type is
            // the only link between this hook and an entity.
            InternalHooks.Add(new Tuple<Type, Expression>(typeof(T), hook));
        }

        /// <summary>
        /// Gets the internal hook.
        /// </summary>
        /// <value>The internal hook.</value>
        public static List<Tuple<Type, Expression>> InternalHooks = new List<Tuple<Type, Expression>>();
    }
}
