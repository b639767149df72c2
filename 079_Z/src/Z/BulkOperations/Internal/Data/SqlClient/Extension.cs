/*
 * Copies a provider parameter into a new parameter created by a target command, delegating the
 * copy to a non-public CloneHelper method found by reflection.
 */
using System;
using System.Data.Common;
using System.Reflection;

namespace Z.BulkOperations.Internal.Data.SqlClient
{
    public static class Extension
    {
        public static DbParameter Clone(this DbParameter @this, DbCommand command)
        {
            DbParameter result = command.CreateParameter();

            var cloneHelper = result.GetType().GetMethodCore("CloneHelper", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] {result.GetType()}, null);
            // The method is looked up on the new parameter's type but invoked on @this, so both
            // must share that type; the result is not added to command.
            cloneHelper.Invoke(@this, new object[] { result });

            return result;
        }
    }
}
