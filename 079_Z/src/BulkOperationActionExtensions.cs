/*
 * Wraps configuration callbacks for bulk operations so that extra settings are applied after the
 * caller's own callback, and reads or invokes instance members of arbitrary objects by name
 * through reflection. Each wrapper returns a new delegate that runs the original action first and
 * then overwrites specific properties, so the added values win over anything the caller set. The
 * getters and Has checks resolve members through FindProperty and FindField, which search public
 * and non-public instance members of the object's runtime type. When a getter's lookup finds
 * nothing, it throws with the name and type in the message.
 */
using System.Linq;

internal static class BulkOperationActionExtensions
{

    /// <summary>
    /// Returns a delegate that runs the given action, skipped when null, and then sets
    /// IsSchemaCached to true, so a false value set inside the action is always overridden.
    /// </summary>
    internal static System.Action<Z.BulkOperations.BulkOperation<T>> MarkCompleted<T>(this System.Action<Z.BulkOperations.BulkOperation<T>> action) where T : class
    {
        return op => { action?.Invoke(op); op.IsSchemaCached = true; };
    }

    internal static System.Action<Z.BulkOperations.BulkOperation> MarkCompleted2(this System.Action<Z.BulkOperations.BulkOperation> action)
    {
        return op => { action?.Invoke(op); op.IsSchemaCached = true; };
    }

    /// <summary>
    /// The ambient transaction is read once, when the wrapper is built, not when the delegate later
    /// runs. With no ambient transaction the action is returned unchanged, which may be null.
    /// </summary>
    internal static System.Action<Z.BulkOperations.BulkOperation<T>> WithSnapshotIsolation<T>(this System.Action<Z.BulkOperations.BulkOperation<T>> action) where T : class
    {
        if (System.Transactions.Transaction.Current == null)
        {
            return action;
        }

        // Example: inside a TransactionScope at Snapshot isolation, isSnapshot is true and the
        // wrapped delegate turns batch logging on; at ReadCommitted it sets batch logging to
        // false.
        var isSnapshot = System.Transactions.Transaction.Current.IsolationLevel == System.Transactions.IsolationLevel.Snapshot;

        return op => { action?.Invoke(op); op.UseInternalTransaction2 = true; op.EnableBatchLogging = isSnapshot; };
    }

    /// <summary>
    /// Same behaviour as WithSnapshotIsolation, for the non-generic operation type.
    /// </summary>
    internal static System.Action<Z.BulkOperations.BulkOperation> WithSnapshotIsolation2(this System.Action<Z.BulkOperations.BulkOperation> action)
    {
        if (System.Transactions.Transaction.Current == null)
        {
            return action;
        }

        var isSnapshot = System.Transactions.Transaction.Current.IsolationLevel == System.Transactions.IsolationLevel.Snapshot;

        return op => { action?.Invoke(op); op.UseInternalTransaction2 = true; op.EnableBatchLogging = isSnapshot; };
    }
    /// <summary>
    /// A default token equals CancellationToken.None, so nothing is wrapped and a null action stays
    /// null. Otherwise a non-null delegate is returned, and the token is assigned after the
    /// caller's action, replacing any token that action set.
    /// </summary>
    public static System.Action<Z.BulkOperations.BulkOperation> WithCancellation(this System.Action<Z.BulkOperations.BulkOperation> action, System.Threading.CancellationToken token)
    {
        if (token == default(System.Threading.CancellationToken))
        {
            return action;
        }

        if (action != null)
            return op => { action(op); op.OperationCancelToken = token; };
        else
            return op => { op.OperationCancelToken = token; };
    }


    /// <summary>
    /// Mirrors WithCancellation for entity bulk operations.
    /// </summary>
    public static System.Action<Z.EntityFramework.Extensions.EntityBulkOperation<T>> WithCancellation2<T>(this System.Action<Z.EntityFramework.Extensions.EntityBulkOperation<T>> action, System.Threading.CancellationToken token) where T : class
    {
        if (token == default(System.Threading.CancellationToken))
        {
            return action;
        }

        if (action != null)
            return op => { action(op); op.OperationCancelToken = token; };
        else
            return op => { op.OperationCancelToken = token; };
    }
}


internal static class ReflectionExtensions
{

    internal static object GetPropertyValue(this object obj, string name)
    {
        var property = obj.FindProperty(name);

        // Throws when no instance property with that exact name exists on the runtime type, rather
        // than returning null.
        return property == null ? throw new System.Exception(string.Format("Oops! The property name '{0}' doesn't exist for the type '{1}'.", name, obj.GetType())) : property.GetValue(obj, null);
    }

    internal static object GetPropertyOrFieldValue(this object obj, string name)
    {
        // Properties are tried before fields, so when a property and a field share a name, the
        // property's value is returned.
        var property = obj.FindProperty(name);
        if (property != null)
        {
            return property.GetValue(obj, null);
        }

        var field = obj.FindField(name);
        if (field == null)
        {
            throw new System.Exception(string.Format("Oops! The property or field name '{0}' doesn't exist for the type '{1}'.", name, obj.GetType()));
        }

        return field.GetValue(obj);
    }

    internal static T GetPropertyValue2<T>(this object obj, string name)
    {
        var property = obj.FindProperty(name);

        // The cast unboxes directly, so T must match a value-type property exactly. For example,
        // an int property read as long throws InvalidCastException.
        return property == null ? throw new System.Exception(string.Format("Oops! The property name '{0}' doesn't exist for the type '{1}'.", name, obj.GetType())) : (T)property.GetValue(obj, null);
    }

    internal static object GetFieldValue(this object obj, string name)
    {
        var field = obj.FindField(name);

        return field == null ? throw new System.Exception(string.Format("Oops! The field name '{0}' doesn't exist for the type '{1}'.", name, obj.GetType())) : field.GetValue(obj);
    }

    internal static T GetFieldValue2<T>(this object obj, string name)
    {
        var field = obj.FindField(name);

        return field == null ? throw new System.Exception(string.Format("Oops! The field name '{0}' doesn't exist for the type '{1}'.", name, obj.GetType())) : (T)field.GetValue(obj);
    }

    internal static bool IsAnonymousType(this System.Type type)
    {
        // Matches only on the prefix of the type name, so any type whose name starts this way
        // counts as anonymous.
        return type.Name.StartsWith("<>f__AnonymousType");
    }

    internal static bool IsAnonymousType(this object obj)
    {
        return obj.GetType().Name.StartsWith("<>f__AnonymousType");
    }

    internal static object InvokeMethod(this object obj, string name, object[] arguments)
    {
        // Overloads are told apart only by parameter count, not by parameter types. Two methods
        // with the same name and arity make SingleOrDefault throw InvalidOperationException.
        return obj.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).OrderBy(method => method.Name).ToList().SingleOrDefault(method => method.Name == name && method.GetParameters().Length == arguments.Length).Invoke(obj, arguments);
    }

    internal static object GetIndexedValue(this object obj, int index)
    {
        // Binding happens at run time, so any indexer taking an int works, including arrays and
        // lists. A type without one raises a runtime binder exception.
        return ((dynamic)obj)[index];
    }

    internal static bool HasProperty(this object obj, string name)
    {
        return obj.FindProperty(name) != null;
    }

    internal static bool HasField(this object obj, string name)
    {
        return obj.FindField(name) != null;
    }


    internal static System.Reflection.PropertyInfo FindProperty(this object obj, string name)
    {
        // Static properties are excluded. Public and protected properties inherited from base
        // types are found, but private ones declared on a base type are not.
        return obj.GetType().GetProperty(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
    }

    internal static System.Reflection.FieldInfo FindField(this object obj, string name)
    {
        // Follows the same rules as FindProperty: instance fields only, and private fields
        // declared on base types are not found.
        return obj.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
    }
}
