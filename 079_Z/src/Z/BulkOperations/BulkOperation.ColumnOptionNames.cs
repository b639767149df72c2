/*
 * Turns the configured column-name lists into flags and subsets over the context's column mapping
 * states, with PendingBatch36 as the master list that every name is matched against by SchemaName.
 * The Mark methods set a flag on matching states. The Exclude methods rebuild a condition list
 * from all non-output states minus the named ones, while the Collect methods only append named
 * states, so an Exclude run after a Collect on the same list discards what was collected. The
 * Resolve methods wrap the mapping helpers and rethrow any failure as an Exception carrying the
 * original as its inner exception. The Has predicates report whether a list is set and non-empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Z.BulkOperations
{
    /// <summary>
    ///     Bulk operation assign by context.
    /// </summary>
    public partial class BulkOperation : IDisposable
    {
        #region Column Options

        /// <summary>
        /// Flags IsKey on every state in PendingBatch36 whose SchemaName equals a listed name; one
        /// name can match several states and all of them are flagged. Iterating a null list throws,
        /// and HasIgnoreOnSynchronizeInsertNames is the check that tests for null or empty.
        /// </summary>
        private void MarkIgnoreOnSynchronizeInserts()
        {
            foreach (var name in IgnoreOnSynchronizeInsertNames)
                foreach (var item in Context.PendingBatch36.Where(x => x.SchemaName == name))
                    item.IsKey = true;
        }

        private void ExcludeSynchronizeMatchedConditions()
        {
            var names = IgnoreOnSynchronizeMatchedAndConditionNames;

            // Clearing first makes the rebuild repeatable: a second call yields the same list
            // instead of appending another copy of every state.
            Context.PendingBatch21.Clear();
            // Seeds the list with every state whose Direction is anything but Output, so
            // output-only columns never take part in this condition.
            Context.PendingBatch21.AddRange(
                Context.PendingBatch36.Where(x => x.Direction != ColumnMappingDirectionType.Output));

            // Removes each named state from the seeded list. Example: states A (Input), B
            // (Output), C (Input) with names ["C"] leave the list as [A]. A name that matches only
            // an Output state changes nothing, since that state was never added.
            foreach (var name in names)
                foreach (var parser in Context.PendingBatch36.Where(x => x.SchemaName == name))
                    Context.PendingBatch21.Remove(parser);
        }

        private void ExcludeSynchronizeMatchedOneNotConditions()
        {
            var names = IgnoreOnSynchronizeMatchedAndOneNotConditionNames;


            // Same rebuild as the matched-and-condition list, but into PendingBatch22, which
            // CollectSynchronizeMatchedOneNotConditions also appends to.
            Context.PendingBatch22.Clear();
            Context.PendingBatch22.AddRange(
                Context.PendingBatch36.Where(x => x.Direction != ColumnMappingDirectionType.Output));

            foreach (var name in names)
                foreach (var parser in Context.PendingBatch36.Where(x => x.SchemaName == name))
                    Context.PendingBatch22.Remove(parser);
        }

        /// <summary>
        /// Flags IsGenerated on each state whose SchemaName matches a listed name; states already
        /// flagged stay flagged.
        /// </summary>
        private void MarkIgnoreOnSynchronizeUpdates()
        {
            foreach (var name in IgnoreOnSynchronizeUpdateNames)
                foreach (var item in Context.PendingBatch36.Where(x => x.SchemaName == name))
                    item.IsGenerated = true;
        }

        /// <summary>
        /// Flags IsReadOnly on each state whose SchemaName matches a listed name.
        /// </summary>
        private void MarkIgnoreOnUpdates()
        {
            foreach (var name in IgnoreOnUpdateNames)
                foreach (var item in Context.PendingBatch36.Where(x => x.SchemaName == name))
                    item.IsReadOnly = true;
        }

        private void ExcludeUpdateMatchedConditions()
        {
            var names = IgnoreOnUpdateMatchedAndConditionNames;

            // Rebuilds PendingBatch17 from scratch; CollectUpdateMatchedConditions appends to the
            // same list, so calling it before this method loses its additions.
            Context.PendingBatch17.Clear();
            Context.PendingBatch17.AddRange(
                Context.PendingBatch36.Where(x => x.Direction != ColumnMappingDirectionType.Output));

            foreach (var name in names)
                foreach (var parser in Context.PendingBatch36.Where(x => x.SchemaName == name))
                    Context.PendingBatch17.Remove(parser);
        }

        private void ExcludeUpdateMatchedOneNotConditions()
        {
            var names = IgnoreOnUpdateMatchedAndOneNotConditionNames;


            // Rebuilds PendingBatch18 the same way; CollectUpdateMatchedOneNotConditions appends
            // to this list afterwards or loses its work if it runs before.
            Context.PendingBatch18.Clear();
            Context.PendingBatch18.AddRange(
                Context.PendingBatch36.Where(x => x.Direction != ColumnMappingDirectionType.Output));

            foreach (var name in names)
                foreach (var parser in Context.PendingBatch36.Where(x => x.SchemaName == name))
                    Context.PendingBatch18.Remove(parser);
        }

        /// <summary>
        /// Appends matching states to PendingBatch15 without clearing it and without the Output
        /// filter used by the Exclude methods, so output states can be added and a name listed
        /// twice adds its states twice.
        /// </summary>
        private void CollectMergeMatchedConditions()
        {
            foreach (var name in MergeMatchedAndConditionNames)
            foreach (var parser in Context.PendingBatch36.Where(x => x.SchemaName == name))
                Context.PendingBatch15.Add(parser);
        }

        /// <summary>
        /// Same append-only collection as above, into PendingBatch16.
        /// </summary>
        private void CollectMergeMatchedOneNotConditions()
        {
            foreach (var name in MergeMatchedAndOneNotConditionNames)
            foreach (var parser in Context.PendingBatch36.Where(x => x.SchemaName == name))
                Context.PendingBatch16.Add(parser);
        }

        private void ResolveColumnInputNames()
        {
            // Starts invalid, so a false return from the helper raises the same wrapped error as a
            // thrown exception; in that case the inner exception is null.
            var isValid = false;
            Exception exception = null;

            try
            {
                var expressions = ColumnInputNames;
                isValid = MapColumnsToMetadata(expressions);
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            if (!isValid)
                throw new Exception("An error occured while resolving ColumnInput expression or name. See the inner exception for details.",
                    exception);
        }

        /// <summary>
        /// Runs two passes over the same name list, input key mappings first and output key
        /// mappings second; a failure in the first pass throws before the second is attempted.
        /// </summary>
        private void ResolveColumnInputOutputNames()
        {
            var isValid = false;
            Exception exception = null;

            try
            {
                var expressions = ColumnInputOutputNames;
                isValid = AddInputKeyMappings(expressions);
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            if (!isValid)
                throw new Exception("An error occured while resolving ColumnInputOutput expression or name. See the inner exception for details.",
                    exception);

            var isValid2 = false;
            Exception exception2 = null;

            try
            {
                // Re-reads ColumnInputOutputNames for the output pass, so both passes see the same
                // names as long as the property returns the same list.
                var expressions = ColumnInputOutputNames;
                isValid2 = AddOutputKeyMappings(expressions);
            }
            catch (Exception ex)
            {
                exception2 = ex;
            }

            if (!isValid2)
                throw new Exception("An error occured while resolving ColumnInputOutput expression or name. See the inner exception for details.",
                    exception2);
        }

        private void ResolveColumnOutputNames()
        {
            var isValid = false;
            Exception exception = null;

            try
            {
                var expressions = ColumnOutputNames;
                // Resolves output-only columns through AddColumnMappings; a false result or any
                // exception becomes the same wrapped error.
                isValid = AddColumnMappings(expressions);
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            if (!isValid)
                throw new Exception("An error occured while resolving ColumnOutput expression or name. See the inner exception for details.",
                    exception);
        }

        private void CollectSynchronizeMatchedConditions()
        {
            var names = SynchronizeMatchedAndConditionNames;
            
            // Appends to PendingBatch21, the list that ExcludeSynchronizeMatchedConditions clears
            // and rebuilds, so these additions survive only if this runs after that rebuild.
            foreach (var name in names)
            foreach (var parser in Context.PendingBatch36.Where(x => x.SchemaName == name))
                Context.PendingBatch21.Add(parser);
        }

        private void CollectSynchronizeMatchedOneNotConditions()
        {
            var names = SynchronizeMatchedAndOneNotConditionNames;

            // Appends to PendingBatch22 on the same terms as the method above.
            foreach (var name in names)
            foreach (var parser in Context.PendingBatch36.Where(x => x.SchemaName == name))
                Context.PendingBatch22.Add(parser);
        }

        private void CollectUpdateMatchedConditions()
        {
            var names = UpdateMatchedAndConditionNames;

            // Appends named states to PendingBatch17 with no direction filter and no duplicate
            // check.
            foreach (var name in names)
            foreach (var parser in Context.PendingBatch36.Where(x => x.SchemaName == name))
                Context.PendingBatch17.Add(parser);
        }

        private void CollectUpdateMatchedOneNotConditions()
        {
            var names = UpdateMatchedAndOneNotConditionNames;

            // Appends named states to PendingBatch18 with no direction filter and no duplicate
            // check.
            foreach (var name in names)
            foreach (var parser in Context.PendingBatch36.Where(x => x.SchemaName == name))
                Context.PendingBatch18.Add(parser);
        }

        #endregion

        #region Private Methods

        private bool HasColumnPrimaryKeyNames()
        {
            // Null and empty are treated alike: both return false, so a caller guarded by this
            // never iterates a null list. The same pattern holds for every Has predicate below.
            return !(ColumnPrimaryKeyNames == null) && (ColumnPrimaryKeyNames.Count > 0);
        }

        private bool HasCoalesceDestinationOnMergeUpdateNames()
        {
            return !(CoalesceDestinationOnMergeUpdateNames == null) && (CoalesceDestinationOnMergeUpdateNames.Count > 0);
        }

        private bool HasCoalesceDestinationOnUpdateNames()
        {
            return !(CoalesceDestinationOnUpdateNames == null) && (CoalesceDestinationOnUpdateNames.Count > 0);
        }

        private bool HasCoalesceOnMergeUpdateNames()
        {
            return !(CoalesceOnMergeUpdateNames == null) && (CoalesceOnMergeUpdateNames.Count > 0);
        }

        private bool HasCoalesceOnUpdateNames()
        {
            return !(CoalesceOnUpdateNames == null) && (CoalesceOnUpdateNames.Count > 0);
        }

        private bool HasDeleteMatchedAndConditionNames()
        {
            return !(DeleteMatchedAndConditionNames == null) && (DeleteMatchedAndConditionNames.Count > 0);
        }

        private bool HasDeleteMatchedAndOneNotConditionNames()
        {
            return !(DeleteMatchedAndOneNotConditionNames == null) && (DeleteMatchedAndOneNotConditionNames.Count > 0);
        }

        private bool HasIgnoreOnInsertNames()
        {
            return !(IgnoreOnInsertNames == null) && (IgnoreOnInsertNames.Count > 0);
        }

        private bool HasIgnoreOnMergeInsertNames()
        {
            return !(IgnoreOnMergeInsertNames == null) && (IgnoreOnMergeInsertNames.Count > 0);
        }

        private bool HasIgnoreOnMergeMatchedAndConditionNames()
        {
            return !(IgnoreOnMergeMatchedAndConditionNames == null) && (IgnoreOnMergeMatchedAndConditionNames.Count > 0);
        }

        private bool HasIgnoreOnMergeMatchedAndOneNotConditionNames()
        {
            return !(IgnoreOnMergeMatchedAndOneNotConditionNames == null) && (IgnoreOnMergeMatchedAndOneNotConditionNames.Count > 0);
        }

        private bool HasIgnoreOnMergeUpdateNames()
        {
            return !(IgnoreOnMergeUpdateNames == null) && (IgnoreOnMergeUpdateNames.Count > 0);
        }

        private bool HasIgnoreOnSynchronizeInsertNames()
        {
            return !(IgnoreOnSynchronizeInsertNames == null) && (IgnoreOnSynchronizeInsertNames.Count > 0);
        }

        private bool HasIgnoreOnSynchronizeMatchedAndConditionNames()
        {
            return !(IgnoreOnSynchronizeMatchedAndConditionNames == null) && (IgnoreOnSynchronizeMatchedAndConditionNames.Count > 0);
        }

        private bool HasIgnoreOnSynchronizeMatchedAndOneNotConditionNames()
        {
            return !(IgnoreOnSynchronizeMatchedAndOneNotConditionNames == null) &&
                   (IgnoreOnSynchronizeMatchedAndOneNotConditionNames.Count > 0);
        }

        private bool HasIgnoreOnSynchronizeUpdateNames()
        {
            return !(IgnoreOnSynchronizeUpdateNames == null) && (IgnoreOnSynchronizeUpdateNames.Count > 0);
        }

        private bool HasIgnoreOnUpdateNames()
        {
            return !(IgnoreOnUpdateNames == null) && (IgnoreOnUpdateNames.Count > 0);
        }

        private bool HasIgnoreOnUpdateMatchedAndConditionNames()
        {
            return !(IgnoreOnUpdateMatchedAndConditionNames == null) && (IgnoreOnUpdateMatchedAndConditionNames.Count > 0);
        }

        private bool HasIgnoreOnUpdateMatchedAndOneNotConditionNames()
        {
            return !(IgnoreOnUpdateMatchedAndOneNotConditionNames == null) && (IgnoreOnUpdateMatchedAndOneNotConditionNames.Count > 0);
        }

        private bool HasColumnInputNames()
        {
            return !(ColumnInputNames == null) && (ColumnInputNames.Count > 0);
        }

        private bool HasColumnInputOutputNames()
        {
            return !(ColumnInputOutputNames == null) && (ColumnInputOutputNames.Count > 0);
        }

        private bool HasMergeMatchedAndConditionNames()
        {
            return !(MergeMatchedAndConditionNames == null) && (MergeMatchedAndConditionNames.Count > 0);
        }

        private bool HasMergeMatchedAndOneNotConditionNames()
        {
            return !(MergeMatchedAndOneNotConditionNames == null) && (MergeMatchedAndOneNotConditionNames.Count > 0);
        }

        private bool HasColumnOutputNames()
        {
            return !(ColumnOutputNames == null) && (ColumnOutputNames.Count > 0);
        }

        private bool HasSynchronizeMatchedAndConditionNames()
        {
            return !(SynchronizeMatchedAndConditionNames == null) && (SynchronizeMatchedAndConditionNames.Count > 0);
        }

        private bool HasSynchronizeMatchedAndOneNotConditionNames()
        {
            return !(SynchronizeMatchedAndOneNotConditionNames == null) && (SynchronizeMatchedAndOneNotConditionNames.Count > 0);
        }

        private bool HasUpdateMatchedAndConditionNames()
        {
            return !(UpdateMatchedAndConditionNames == null) && (UpdateMatchedAndConditionNames.Count > 0);
        }

        private bool HasUpdateMatchedAndOneNotConditionNames()
        {
            return !(UpdateMatchedAndOneNotConditionNames == null) && (UpdateMatchedAndOneNotConditionNames.Count > 0);
        }

        /// <summary>
        /// Marks the listed columns as primary key by reusing a matching state from PendingBatch11
        /// or creating one. Each marked state is added to PendingBatch23. Any exception, including
        /// one from a null ColumnPrimaryKeyNames, is rethrown wrapped with the original as inner.
        /// </summary>
        private void ResolveColumnPrimaryKeys()
        {
            var isValid = false;
            Exception exception = null;

            try
            {
                foreach (var columnPrimaryKeyName in ColumnPrimaryKeyNames)
                {
                    // The name is translated through ColumnNameMap for the column lookup only.
                    // Example: with a map from "Id" to "CustomerID", the column is resolved as
                    // "CustomerID" while the property accessor below is still looked up as "Id".
                    var name = columnPrimaryKeyName;
                    if (ColumnNameMap != null)
                        if (ColumnNameMap.ContainsKey(name))
                            name = ColumnNameMap[name];

                    var plust = Context.SchemaProvider.GetPropertyAccessor(columnPrimaryKeyName);

                    // The trailing false and the KeepIdentity and IgnoreCase settings pass through
                    // to ResolveColumn unchanged.
                    var column = ResolveColumn(name, Context.KeepIdentity, IgnoreCase, false);
                    bool setValuesAsInput = false;

                    using (var enumerator = Context.PendingBatch11.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            var parser = enumerator.Current;

                            // A state matches only if it holds the same column object, not just an
                            // equal name, and its Metadata renders to the same string as the
                            // accessor.
                            if (ReferenceEquals(parser.SchemaColumn, column))
                                if (parser.Metadata.ToString() == plust.ToString())
                                {
                                    // Set before the primary-key check so that an already-marked
                                    // state also suppresses creating a new one.
                                    setValuesAsInput = true;
                                    // A state already marked is skipped without adding it to
                                    // PendingBatch23 again, so a key name listed twice is added
                                    // only once.
                                    if (parser.IsPrimaryKey) break;
                                    parser.IsPrimaryKey = true;

                                    Context.PendingBatch23.Add(parser);

                                    break;
                                }
                        }
                    }

                    // No existing state matched this column and accessor, so a new one is built
                    // with Direction None.
                    if (!setValuesAsInput)
                    {
                        var tableParserColumn = new ColumnMappingState
                        {
                            Metadata = plust,
                            SchemaColumn = column,
                            Direction = ColumnMappingDirectionType.None
                        };

                        // DefaultValue takes the plain column name, DataType and TableName both
                        // take the escaped name.
                        tableParserColumn.DefaultValue = tableParserColumn.SchemaColumn.Name;
                        tableParserColumn.DataType = tableParserColumn.SchemaColumn.EscapedName;
                        tableParserColumn.TableName = tableParserColumn.DataType;
                        // SchemaName comes from FullTypeName, the value the name-list methods
                        // above compare against.
                        tableParserColumn.SchemaName = tableParserColumn.SchemaColumn.FullTypeName;

                        // Every new state joins the master list, so later Mark, Exclude and
                        // Collect calls can find it by SchemaName.
                        Context.PendingBatch36.Add(tableParserColumn);

                        // With EscapeNames on, the new state is not placed in PendingBatch11, so a
                        // later search of that list for the same key finds nothing and builds
                        // another state.
                        if (!EscapeNames)
                        {
                            Context.PendingBatch11.Add(tableParserColumn);
                        }

                        Context.PendingBatch23.Add(tableParserColumn);
                    }
                }

                // Reached only after every key name has been processed without throwing.
                isValid = true;
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            if (!isValid)
                throw new Exception("An error occured while resolving ColumnPrimaryKey expression or name. See the inner exception for details.",
                    exception);
        }

        private bool HasColumnSynchronizeDeleteKeySubsetNames()
        {
            // Null and empty both mean no subset names are set.
            return !(ColumnSynchronizeDeleteKeySubsetNames == null) && (ColumnSynchronizeDeleteKeySubsetNames.Count > 0);
        }

        #endregion
    }
}
