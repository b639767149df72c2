using System;

namespace Z.EntityFramework.Plus
{
    /// <summary>A primary point to customize queries.</summary>
    public abstract class BaseQueryHookAction
    {
        /// <summary>Gets the key of the hook.</summary>
        /// <returns>Returns a key to group hooks.</returns>
        public abstract string GetKey();

        /// <summary>Gets the type of the query.</summary>
        /// <returns>Returns <see cref="System.Type" /> of the generic type.</returns>
        public abstract Type GetTypeOf();
    }
}
