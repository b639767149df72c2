/*
 * Runs the generic bulk extension methods of DbContextExtensions (BulkInsert, BulkUpdate,
 * BulkMerge, BulkDelete, BulkSynchronize and their Async forms) when the entity type is only known
 * as a runtime Type. Each target MethodInfo is looked up on first use and kept in a static field,
 * so later calls skip the reflection search. For every dispatch, the cached method is closed over
 * the entity type with MakeGenericMethod and called through Invoke. When options are given, they
 * first go through CreateAction, closed over the same type, and its result is passed as the third
 * argument. The synchronous dispatcher returns nothing; the async one hands back the Task from the
 * invoked method.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

/// <summary>Dispatches bulk operations to the generic DbContext extension methods for a runtime entity type.</summary>
internal class BulkOperationDispatcher
{
    /// <summary>
    /// Holds the resolved CreateAction method; it stays null until CreateActionMethod is first
    /// read, or while that lookup finds nothing.
    /// </summary>
    internal static MethodInfo CreateActionCache;
    /// <summary>
    /// The five synchronous caches below are resolved against the overload taking DbContext,
    /// IEnumerable&lt;object&gt; and Action&lt;BulkOperation&gt;.
    /// </summary>
    internal static MethodInfo BulkInsertCache;
    internal static MethodInfo BulkUpdateCache;
    internal static MethodInfo BulkMergeCache;
    internal static MethodInfo BulkDeleteCache;
    internal static MethodInfo BulkSynchronizeCache;
    /// <summary>
    /// The five async caches are resolved against the overload that adds a CancellationToken as a
    /// fourth parameter.
    /// </summary>
    internal static MethodInfo BulkInsertAsyncCache;
    internal static MethodInfo BulkUpdateAsyncCache;
    internal static MethodInfo BulkMergeAsyncCache;
    internal static MethodInfo BulkDeleteAsyncCache;
    internal static MethodInfo BulkSynchronizeAsyncCache;
    /// <summary>Gets the CreateAction method.</summary>
    ///
    /// <value>The CreateAction method.</value>
    internal static MethodInfo CreateActionMethod
    {
        // Lazy lookup with no lock: two threads reading it first may both run GetMethod, and the
        // last assignment is the one kept.
        get
        {
            // Casting to object makes this a plain reference test rather than a call to the
            // equality operator that MethodInfo overloads.
            if ((object)CreateActionCache == null)
            {
                // Looked up by name alone, so GetMethod throws AmbiguousMatchException if several
                // public methods share this name, and returns null if none does.
                CreateActionCache = typeof(PublicInternalBulkOperationManager).GetMethod("CreateAction");
            }
// A null result is not cached as a miss, so every read repeats the lookup until one succeeds.
return CreateActionCache;
        }
    }
    /// <summary>Gets the BulkInsert method.</summary>
    ///
    /// <value>The BulkInsert method.</value>
    internal static MethodInfo BulkInsertMethod
    {
        get
        {
            if ((object)BulkInsertCache == null)
            {
                // GetMethod with a type array matches only a public overload whose parameters are
                // exactly these three types; it returns null otherwise.
                BulkInsertCache = typeof(DbContextExtensions).GetMethod("BulkInsert", new Type[] { typeof(DbContext), typeof(IEnumerable<object>), typeof(Action<BulkOperation>) });
            }
return BulkInsertCache;
        }
    }
    /// <summary>Gets the BulkUpdate method.</summary>
    ///
    /// <value>The BulkUpdate method.</value>
    internal static MethodInfo BulkUpdateMethod
    {
        get
        {
            if ((object)BulkUpdateCache == null)
            {
                BulkUpdateCache = typeof(DbContextExtensions).GetMethod("BulkUpdate", new Type[] { typeof(DbContext), typeof(IEnumerable<object>), typeof(Action<BulkOperation>) });
            }
return BulkUpdateCache;
        }
    }
    /// <summary>Gets the BulkMerge method.</summary>
    ///
    /// <value>The BulkMerge method.</value>
    internal static MethodInfo BulkMergeMethod
    {
        get
        {
            if ((object)BulkMergeCache == null)
            {
                BulkMergeCache = typeof(DbContextExtensions).GetMethod("BulkMerge", new Type[] { typeof(DbContext), typeof(IEnumerable<object>), typeof(Action<BulkOperation>) });
            }
return BulkMergeCache;
        }
    }
    /// <summary>Gets the BulkDelete method.</summary>
    ///
    /// <value>The BulkDelete method.</value>
    internal static MethodInfo BulkDeleteMethod
    {
        get
        {
            if ((object)BulkDeleteCache == null)
            {
                BulkDeleteCache = typeof(DbContextExtensions).GetMethod("BulkDelete", new Type[] { typeof(DbContext), typeof(IEnumerable<object>), typeof(Action<BulkOperation>) });
            }
return BulkDeleteCache;
        }
    }
    /// <summary>Gets the BulkSynchronize method.</summary>
    ///
    /// <value>The BulkSynchronize method.</value>
    internal static MethodInfo BulkSynchronizeMethod
    {
        get
        {
            if ((object)BulkSynchronizeCache == null)
            {
                BulkSynchronizeCache = typeof(DbContextExtensions).GetMethod("BulkSynchronize", new Type[] { typeof(DbContext), typeof(IEnumerable<object>), typeof(Action<BulkOperation>) });
            }
return BulkSynchronizeCache;
        }
    }
    /// <summary>Gets the BulkInsertAsync method.</summary>
    ///
    /// <value>The BulkInsertAsync method.</value>
    internal static MethodInfo BulkInsertAsyncMethod
    {
        get
        {
            if ((object)BulkInsertAsyncCache == null)
            {
                // The CancellationToken entry is required here; without it, this lookup would
                // target the synchronous signature's parameter list.
                BulkInsertAsyncCache = typeof(DbContextExtensions).GetMethod("BulkInsertAsync", new Type[] { typeof(DbContext), typeof(IEnumerable<object>), typeof(Action<BulkOperation>), typeof(CancellationToken) });
            }
return BulkInsertAsyncCache;
        }
    }
    /// <summary>Gets the BulkUpdateAsync method.</summary>
    ///
    /// <value>The BulkUpdateAsync method.</value>
    internal static MethodInfo BulkUpdateAsyncMethod
    {
        get
        {
            if ((object)BulkUpdateAsyncCache == null)
            {
                BulkUpdateAsyncCache = typeof(DbContextExtensions).GetMethod("BulkUpdateAsync", new Type[] { typeof(DbContext), typeof(IEnumerable<object>), typeof(Action<BulkOperation>), typeof(CancellationToken) });
            }
return BulkUpdateAsyncCache;
        }
    }
    /// <summary>Gets the BulkMergeAsync method.</summary>
    ///
    /// <value>The BulkMergeAsync method.</value>
    internal static MethodInfo BulkMergeAsyncMethod
    {
        get
        {
            if ((object)BulkMergeAsyncCache == null)
            {
                BulkMergeAsyncCache = typeof(DbContextExtensions).GetMethod("BulkMergeAsync", new Type[] { typeof(DbContext), typeof(IEnumerable<object>), typeof(Action<BulkOperation>), typeof(CancellationToken) });
            }
return BulkMergeAsyncCache;
        }
    }
    /// <summary>Gets the BulkDeleteAsync method.</summary>
    ///
    /// <value>The BulkDeleteAsync method.</value>
    internal static MethodInfo BulkDeleteAsyncMethod
    {
        get
        {
            if ((object)BulkDeleteAsyncCache == null)
            {
                BulkDeleteAsyncCache = typeof(DbContextExtensions).GetMethod("BulkDeleteAsync", new Type[] { typeof(DbContext), typeof(IEnumerable<object>), typeof(Action<BulkOperation>), typeof(CancellationToken) });
            }
return BulkDeleteAsyncCache;
        }
    }
    /// <summary>Gets the BulkSynchronizeAsync method.</summary>
    ///
    /// <value>The BulkSynchronizeAsync method.</value>
    internal static MethodInfo BulkSynchronizeAsyncMethod
    {
        get
        {
            if ((object)BulkSynchronizeAsyncCache == null)
            {
                BulkSynchronizeAsyncCache = typeof(DbContextExtensions).GetMethod("BulkSynchronizeAsync", new Type[] { typeof(DbContext), typeof(IEnumerable<object>), typeof(Action<BulkOperation>), typeof(CancellationToken) });
            }
return BulkSynchronizeAsyncCache;
        }
    }

    /// <summary>Runs a bulk operation for an entity type known only at runtime.</summary>
    ///
    /// <param name="this">      The context to act on.</param>
    /// <param name="entityType">The entity type.</param>
    /// <param name="entities">  The entities.</param>
    /// <param name="options">   The bulk operation options.</param>
    /// <param name="actionType">The kind of bulk operation.</param>
    internal static void DispatchBulkOperation(DbContext @this, Type entityType, IEnumerable<object> entities, Action<BulkOperation> options, BulkOperationActionType actionType)
    {
        // Stays null when no options are given, and null is then passed as the third argument of
        // the bulk call.
        object action = null;
        if (options != null)
        {
            // CreateAction is closed over entityType and given the caller's Action<BulkOperation>;
            // the object it returns replaces the options in every call below.
            action = CreateActionMethod.MakeGenericMethod(entityType).Invoke(null, new object[] { options });
        }
        // An actionType outside these five cases matches no branch, so nothing runs and no error
        // is raised.
        switch (actionType)
        {
            case BulkOperationActionType.Insert:
                // Invoke gets a null target because the extension method is static, with the
                // context passed as its first argument. Anything the bulk method throws reaches
                // the caller wrapped in a TargetInvocationException.
                BulkInsertMethod.MakeGenericMethod(entityType).Invoke(null, new object[] { @this, entities, action });
                break;
            case BulkOperationActionType.Update:
                BulkUpdateMethod.MakeGenericMethod(entityType).Invoke(null, new object[] { @this, entities, action });
                break;
            case BulkOperationActionType.Merge:
                // Same argument order as the other branches: context, entities, then the converted
                // action.
                BulkMergeMethod.MakeGenericMethod(entityType).Invoke(null, new object[] { @this, entities , action});
                break;
            case BulkOperationActionType.Delete:
                BulkDeleteMethod.MakeGenericMethod(entityType).Invoke(null, new object[] { @this, entities, action });
                break;
            case BulkOperationActionType.Synchronize:
                BulkSynchronizeMethod.MakeGenericMethod(entityType).Invoke(null, new object[] { @this, entities, action });
                break;
        }
    }

    /// <summary>Runs an asynchronous bulk operation for an entity type known only at runtime.</summary>
    ///
    /// <param name="this">             The context to act on.</param>
    /// <param name="entityType">       The entity type.</param>
    /// <param name="entities">         The entities.</param>
    /// <param name="options">          The bulk operation options.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <param name="actionType">       The kind of bulk operation.</param>
    ///
    /// <returns>A Task.</returns>
    internal static Task DispatchBulkOperationAsync(DbContext @this, Type entityType, IEnumerable<object> entities, Action<BulkOperation> options, CancellationToken cancellationToken, BulkOperationActionType actionType)
    {
        // Stays null if actionType matches none of the cases, so the caller then gets null instead
        // of a Task and must not await it blindly.
        Task task = null;
        object action = null;
        if (options != null)
        {
            // The conversion runs synchronously before any async work starts, so a failure here
            // surfaces as an exception from this call, not as a faulted Task.
            action = CreateActionMethod.MakeGenericMethod(entityType).Invoke(null, new object[] { options });
        }
        // Each branch passes four arguments; the CancellationToken is boxed into the argument
        // array in last position to match the async overload.
        switch (actionType)
        {
            case BulkOperationActionType.Insert:
                // Invoke returns the method's Task as object, so it is cast back. The operation
                // starts inside the invoked method, and awaiting it is left to the caller.
                task = (Task)BulkInsertAsyncMethod.MakeGenericMethod(entityType).Invoke(null, new object[] { @this, entities, action, cancellationToken });
                break;
            case BulkOperationActionType.Update:
                task = (Task)BulkUpdateAsyncMethod.MakeGenericMethod(entityType).Invoke(null, new object[] { @this, entities, action, cancellationToken });
                break;
            case BulkOperationActionType.Merge:
                task = (Task)BulkMergeAsyncMethod.MakeGenericMethod(entityType).Invoke(null, new object[] { @this, entities, action, cancellationToken });
                break;
            case BulkOperationActionType.Delete:
                task = (Task)BulkDeleteAsyncMethod.MakeGenericMethod(entityType).Invoke(null, new object[] { @this, entities, action, cancellationToken });
                break;
            case BulkOperationActionType.Synchronize:
                task = (Task)BulkSynchronizeAsyncMethod.MakeGenericMethod(entityType).Invoke(null, new object[] { @this, entities, action, cancellationToken });
                break;
        }
        // No await happens here, so exceptions raised inside the running operation are seen only
        // by whoever awaits this Task.
        return task;
    }
}
