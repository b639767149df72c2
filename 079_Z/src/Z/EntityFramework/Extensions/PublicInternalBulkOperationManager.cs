using System.Collections.Generic;
using System.Data.Entity;
using Z.BulkOperations;

namespace Z.EntityFramework.Extensions
{
    /// <summary>A public internal bulk operation manager.</summary>
    public class PublicInternalBulkOperationManager
    {
        /// <summary>Bulk insert cast.</summary>
        /// <typeparam name="T">Generic type parameter.</typeparam>
        /// <param name="this">         this.</param>
        /// <param name="context">      Context for the.</param>
        /// <param name="list">         The list.</param>
        /// <param name="isManager">    True if is manager, false if not.</param>
        /// <param name="entitiesToUpdate">(Optional) The entities to update.</param>
        /// <param name="type">         (Optional) The type.</param>
        /// <param name="typeName">     (Optional) Name of the type.</param>
        public static void BulkInsertCast<T>(BulkOperation<object> @this, DbContext context, List<object> list, bool isManager, List<object> entitiesToUpdate = null, System.Type type = null, string typeName = null) where T : class
        {
            // Untyped lists cannot carry related-object graphs; a graph request throws before any
            // typed operation is built, so nothing is sent to the database.
            if (@this.IncludeGraph)
            {
                throw new System.Exception(ExceptionMessages.IncludeGraphUntypedListMessage);
            }

            // The typed operation starts from default settings, so every setting the caller
            // configured must be copied onto it or the insert runs with defaults.
            BulkOperation<T> i = new BulkOperation<T>();

            @this.CopyConfigurationTo(i);
            // Isolation flags and the graph builder are assigned explicitly after the general copy
            // so they are carried over to the typed operation as well.
            i.IsReadCommitted = @this.IsReadCommitted;
            i.IsSnapshot = @this.IsSnapshot;
            i.IsSerializable = @this.IsSerializable;
            i.IncludeGraphOperationBuilder = @this.IncludeGraphOperationBuilder;

            // The executor receives a new list built from the caller's list with the same
            // capacity, so it does not work on the caller's list object itself.
            BulkExecutor2.BulkInsert<T>(i, context, EnumerableHelper.ToListWithCapacity<object>(list, list.Capacity), isManager, entitiesToUpdate, type, typeName);
        }
        
        /// <summary>Bulk merge cast.</summary>
        /// <typeparam name="T">Generic type parameter.</typeparam>
        /// <param name="this">     this.</param>
        /// <param name="context">  Context for the.</param>
        /// <param name="list">     The list.</param>
        /// <param name="isManager">True if is manager, false if not.</param>
        /// <param name="type">     (Optional) The type.</param>
        /// <param name="typeName"> (Optional) Name of the type.</param>
        public static void BulkMergeCast<T>(BulkOperation<object> @this, DbContext context, List<object> list, bool isManager, System.Type type = null, string typeName = null) where T : class
        {
            // Same rule as insert: graph operations on an untyped list throw before anything is
            // copied or executed.
            if (@this.IncludeGraph)
            {
                throw new System.Exception(ExceptionMessages.IncludeGraphUntypedListMessage);
            }

            // Settings are copied onto a fresh typed operation in the same order as insert, so
            // merge and insert behave alike under the same configuration.
            BulkOperation<T> i = new BulkOperation<T>();

            @this.CopyConfigurationTo(i);
            i.IsReadCommitted = @this.IsReadCommitted;
            i.IsSnapshot = @this.IsSnapshot;
            i.IsSerializable = @this.IsSerializable;
            i.IncludeGraphOperationBuilder = @this.IncludeGraphOperationBuilder;

            BulkExecutor2.BulkMerge<T>(i, context, EnumerableHelper.ToListWithCapacity<object>(list, list.Capacity), isManager, type, typeName);
        }
        
        /// <summary>Bulk update cast.</summary>
        /// <typeparam name="T">Generic type parameter.</typeparam>
        /// <param name="this">     this.</param>
        /// <param name="context">  Context for the.</param>
        /// <param name="list">     The list.</param>
        /// <param name="isManager">True if is manager, false if not.</param>
        /// <param name="type">     (Optional) The type.</param>
        /// <param name="typeName"> (Optional) Name of the type.</param>
        public static void BulkUpdateCast<T>(BulkOperation<object> @this, DbContext context, List<object> list, bool isManager, System.Type type = null, string typeName = null) where T : class
        {
            // Same rule as insert: graph operations on an untyped list throw before anything is
            // copied or executed.
            if (@this.IncludeGraph)
            {
                throw new System.Exception(ExceptionMessages.IncludeGraphUntypedListMessage);
            }

            BulkOperation<T> i = new BulkOperation<T>();

            @this.CopyConfigurationTo(i);
            i.IsReadCommitted = @this.IsReadCommitted;
            i.IsSnapshot = @this.IsSnapshot;
            i.IsSerializable = @this.IsSerializable;
            i.IncludeGraphOperationBuilder = @this.IncludeGraphOperationBuilder;

            // As with insert, the executor gets a new list with the caller's capacity rather than
            // the caller's list.
            BulkExecutor2.BulkUpdate<T>(i, context, EnumerableHelper.ToListWithCapacity<object>(list, list.Capacity), isManager, type, typeName);
        }
                
        /// <summary>Creates an action.</summary>
        /// <param name="action">The action.</param>
        /// <why>This is needed to make the distinction to create or not create the bulk instance.</why>
        public static System.Action<EntityBulkOperation<T>> CreateAction<T>(System.Action<BulkOperation> action) where T : class
        {
            // The wrapper forwards the typed entity operation to a callback written against the
            // non-generic operation type, so one settings callback serves any entity type.
            return (EntityBulkOperation<T> i) => action(i);

        }
        
#pragma warning restore 1573
    }
}
