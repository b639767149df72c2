/*
 * An abstract contract for bulk operations over a subset of items. Subclasses supply the table and
 * its name, read and replace the subset's item list, derive, key and join subset names, and run
 * the work through Execute.
 */
using System.Collections.Generic;
using Z.BulkOperations.Internal.InformationSchema;

namespace Z.BulkOperations.Internal
{
    internal abstract class SubsetBulkOperationBase
    {
        /// <summary>
        /// This field has no initializer, so it stays null until it is assigned.
        /// </summary>
        internal BulkOperation CurrentOperation;

        internal abstract BulkExecutor Context { get; }
        internal abstract Table GetTable();

        internal abstract string GetTableName();
        internal abstract List<BulkContext> GetSubsetItems();
        internal abstract void SetSubsetItems(List<BulkContext> items);
        internal abstract string BuildSubsetName(string name);
        internal abstract string ToSubsetKey(string name);
        internal abstract void Execute();
        internal abstract string JoinSubsetNames(string first, string second);

        protected SubsetBulkOperationBase()
        {
        }

        /// <summary>
        /// This field is static and not readonly, so one value is shared by every subclass, and a
        /// change to it affects them all.
        /// </summary>
        internal static string SubsetPrefix = "ZZZSUBSET_";
    }
}
