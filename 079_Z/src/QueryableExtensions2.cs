/*
 * Applies Queryable.OfType with an element type known only at runtime, returning the filtered
 * query as a non-generic IQueryable or handing it to EfQueryExtensions.UnwrapObjectQuery.
 */
using System;
using System.Linq;
using System.Reflection;

internal static class QueryableExtensions2 {
    public static System.Linq.IQueryable FilterByRuntimeType<T0, T1>(this System.Linq.IQueryable<T0> @this, T1 type) where T1 : System.Type {
        // OfType is closed over the runtime type and invoked statically, with the source as its
        // only argument.
        System.Reflection.MethodInfo ofTypeMethod = typeof(System.Linq.Queryable).GetMethod("OfType").MakeGenericMethod(new System.Type[]{(System.Type)type});
        object[] arguments = new System.Linq.IQueryable<T0>[]{@this};
        return (System.Linq.IQueryable)ofTypeMethod.Invoke((object)null, arguments);
    }
    public static System.Data.Entity.Core.Objects.ObjectQuery AsObjectQuery<T0, T1>(this System.Linq.IQueryable<T0> @this, T1 type) where T1 : System.Type {
        return EfQueryExtensions.UnwrapObjectQuery(FilterByRuntimeType<T0, T1>(@this, type));
    }
}
