using System;
using System.Data.Common;

namespace Z.EntityFramework.Plus
{
    /// <summary>
    /// A query hook that holds an action to execute on a database command.
    /// </summary>
    public abstract class InterceptorCommandExecutingBuilder : BaseQueryHookAction
    {
        /// <summary>
        /// Gets or sets the action to execute when the interceptor is called.
        /// </summary>
        /// <value>
        /// The action to execute.
        /// </value>
        public Action<DbCommand> Action { get; set; }
    }

    /// <summary>
    /// A query hook that holds an action to execute on a database command for the type <typeparamref name="T"/>.
    /// </summary>
    public class InterceptorCommandExecutingBuilder<T> : InterceptorCommandExecutingBuilder
    {
        /// <summary>
        /// The key includes the action's method hash, so different actions on the same type map to
        /// separate groups. If Action is null, this throws.
        /// </summary>
        public override string GetKey()
        {
            // Identical lambdas compiled as separate methods produce different keys.
            return $"InterceptorCommandExecuting;{typeof(T)};{this.Action.Method.GetHashCode()}";
        }

        public override Type GetTypeOf()
        {
            return typeof(T);
        }
    }
}
