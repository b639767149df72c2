/*
 * Turns the column-selection lambdas of a bulk operation into entries and flags on the context's
 * pending column mappings. Each Resolve and Apply method asks ExpressionEvaluator for the members
 * a lambda accesses, gives each member its own new matcher object whose Key is that member, and
 * uses the matcher's predicates to pick ColumnMappingState entries from Context.PendingBatch36.
 * The staging-table formula resolver also creates mappings: for a member with no pending mapping
 * it finds a destination column by name, optionally expanding a class-typed property into its own
 * properties, and adds the new mapping to both PendingBatch36 and PendingBatch10. The Coalesce and
 * Ignore resolvers set one boolean per matched mapping, or remove it from PendingBatch14, and pass
 * over unmatched members. The four Apply input methods instead throw on an unknown or invalid
 * member before any flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Z.BulkOperations.Internal;

namespace Z.BulkOperations
{
    /// <summary>
    /// This class represents a bulk operation.
    /// </summary>
    public partial class BulkOperation
    {
        /// <summary>
        /// Builds or collects the pending mappings for every member named by
        /// ColumnStagingTableFormulaLambda. A member that already has a match in PendingBatch36
        /// only has its matches appended to PendingBatch10. An unmatched member gets a new mapping
        /// resolved against the destination schema. Any failure that escapes, including one
        /// rethrown outside batch mode, surfaces as one wrapping exception whose inner exception is
        /// the original.
        /// </summary>
        private void ResolveColumnStagingTableFormulaExpression()
        {
            // resolved becomes true only after the whole loop finishes, so any exception leaves it
            // false and triggers the wrapping throw at the end.
            var resolved = false;
            Exception error = null;

            try
            {
                foreach (var accessor in ExpressionEvaluator.GetMemberAccessors(ColumnStagingTableFormulaLambda))
                {
                    // A fresh binding per member gives the MatchesKey predicates a Key to compare
                    // pending mappings against.
                    var binding = new ColumnBinding();
                    binding.Key = accessor;

                    // Only members with no existing pending mapping are resolved here. Every path
                    // through this block ends in continue or throw, so the append loop at the
                    // bottom runs only for members that already had matches.
                    if (Context.PendingBatch36.Any(binding.MatchesKey1) == false)
                    {
                        var propertyName = binding.Key.ToString();
                        // The last member of the access chain is what TryGetColumnName is asked
                        // about, while the full string form serves as the ColumnNameMap key and
                        // the fallback name.
                        var propertyMember = binding.Key.Members.Last();

                        // Lookup order: a ColumnNameMap entry is used as-is, without checking it
                        // against the schema. Otherwise the name from TryGetColumnName is kept
                        // only if TryResolveColumn accepts it; failing that, the member's full
                        // string form is used. For example, if the member prints as Total and
                        // neither source gives a resolvable name, ResolveColumn is asked for
                        // Total.
                        string columnName = null;
                        if (ColumnNameMap != null && ColumnNameMap.ContainsKey(propertyName))
                        {
                            columnName = ColumnNameMap[propertyName];
                        }
                        else
                        {
                            var result = TryGetColumnName(propertyMember, out columnName);

                            if (result == false || TryResolveColumn(columnName, Context.KeepIdentity, IgnoreCase, false) == false)
                            {
                                columnName = propertyName;
                            }
                        }

                        // Any exception from resolving the column or building the mapping goes to
                        // the catch below. That catch chooses between nested expansion,
                        // rethrowing, or skipping the member.
                        try
                        {
                            var plan = new InsertPlan();
                            var destinationColumn = ResolveColumn(columnName, Context.KeepIdentity, IgnoreCase, false);

                            plan.Entity = new ColumnMappingState
                            {
                                Metadata = Context.SchemaProvider.GetSourceColumn(binding.Key),
                                SchemaColumn = destinationColumn,
                                Direction = ColumnMappingDirectionType.None
                            };

                            // Values from the resolved schema column are copied onto the mapping,
                            // so later steps read them from the mapping itself. TableName receives
                            // the same escaped name as DataType.
                            plan.Entity.DefaultValue = plan.Entity.SchemaColumn.Name;
                            plan.Entity.DataType = plan.Entity.SchemaColumn.EscapedName;
                            plan.Entity.TableName = plan.Entity.DataType;
                            plan.Entity.SchemaName = plan.Entity.SchemaColumn.FullTypeName;

                            // The add is guarded by the plan's IsSameMapping1 predicate. Both
                            // lists receive the same ColumnMappingState instance, which is a
                            // class, so a flag set later through PendingBatch36 is visible through
                            // PendingBatch10 as well.
                            if (Context.PendingBatch36.Any(plan.IsSameMapping1) == false)
                            {
                                Context.PendingBatch36.Add(plan.Entity);
                                Context.PendingBatch10.Add(plan.Entity);
                            }

                            // Skips the append loop at the bottom, because the new mapping was
                            // already added to PendingBatch10 directly.
                            continue;
                        }
                        catch
                        {
                            // Expansion applies only when ExpandNestedProperties is on and the
                            // failing member ends in a property whose type IsClassCore accepts and
                            // which is not string. Each property returned by GetProperties on that
                            // type is then mapped on its own in place of the member.
                            if (ExpandNestedProperties &&
                                binding.Key.Members != null &&
                                binding.Key.Members.Length != 0 &&
                                binding.Key.Members.Last() is PropertyInfo &&
                                ((PropertyInfo)binding.Key.Members.Last()).PropertyType.IsClassCore() &&
                                ((PropertyInfo)binding.Key.Members.Last()).PropertyType != typeof(string))
                            {
                                var propertyList = ((PropertyInfo)binding.Key.Members.Last()).PropertyType.GetProperties();
                                for (int i = 0; i < propertyList.Length; i++)
                                {
                                    var property = propertyList[i];
                                    var nestedPlan = new KeyMatchFilter2();

                                    // Properties for which HasSingleCustomAttribute returns true
                                    // are left out of the expansion.
                                    if (HasSingleCustomAttribute(property))
                                    {
                                        continue;
                                    }

                                    // Nested lookup mirrors the top-level one, with the dotted
                                    // path as the map key, but an unresolvable name skips only
                                    // this property. Example for member Address and property City:
                                    // a map entry for Address.City is used directly. Otherwise
                                    // City's own column name is used if it resolves, then
                                    // Address.City if that resolves; otherwise City is skipped.
                                    var nestedColumnName = "";
                                    var nestedPropertyName = binding.Key.ToString() + "." + property.Name;
                                    if (ColumnNameMap != null && ColumnNameMap.ContainsKey(nestedPropertyName))
                                    {
                                        nestedColumnName = ColumnNameMap[nestedPropertyName];
                                    }
                                    else
                                    {
                                        var result = TryGetColumnName(property, out nestedColumnName);

                                        if (result == false || TryResolveColumn(nestedColumnName, Context.KeepIdentity, IgnoreCase, false) == false)
                                        {
                                            nestedColumnName = binding.Key.ToString() + "." + property.Name;

                                            if (TryResolveColumn(nestedColumnName, Context.KeepIdentity, IgnoreCase, false) == false)
                                            {
                                                continue;
                                            }
                                        }
                                    }

                                    // Source metadata is looked up by the dotted path string here,
                                    // whereas the top-level case passes the member itself.
                                    // ResolveColumn runs only for names that TryResolveColumn
                                    // accepted or that came from ColumnNameMap. An exception
                                    // thrown here is outside the batch-mode skip and reaches the
                                    // outer handler.
                                    nestedPlan.Entity = new ColumnMappingState
                                    {
                                        Metadata = Context.SchemaProvider.GetSourceColumn(nestedPropertyName),
                                        SchemaColumn = ResolveColumn(nestedColumnName, Context.KeepIdentity, IgnoreCase, false),
                                        Direction = ColumnMappingDirectionType.None
                                    };

                                    nestedPlan.Entity.DefaultValue = nestedPlan.Entity.SchemaColumn.Name;
                                    nestedPlan.Entity.DataType = nestedPlan.Entity.SchemaColumn.EscapedName;
                                    nestedPlan.Entity.TableName = nestedPlan.Entity.DataType;
                                    nestedPlan.Entity.SchemaName = nestedPlan.Entity.SchemaColumn.FullTypeName;

                                    if (Context.PendingBatch36.Any(nestedPlan.IsSameMapping2) == false)
                                    {
                                        Context.PendingBatch36.Add(nestedPlan.Entity);
                                        Context.PendingBatch10.Add(nestedPlan.Entity);
                                    }
                                }

                                // Once expanded, the parent member itself gets no mapping, and the
                                // append loop is skipped.
                                continue;
                            }

                            // Outside batch mode the original exception is rethrown to the outer
                            // handler, which wraps it. In batch mode the failing member is dropped
                            // and resolution moves on to the next one.
                            if (IsBatchMode == false)
                            {
                                throw;
                            }

                            continue;
                        }
                    }

                    // Appends every existing pending match for this member, including mappings
                    // created earlier in this same loop by another member.
                    foreach (var columnMapping in Context.PendingBatch36.Where(binding.MatchesKey2))
                    {
                        Context.PendingBatch10.Add(columnMapping);
                    }
                }

                // No Exception occured
                resolved = true;
            }
            catch (Exception ex)
            {
                error = ex;
            }

            if (resolved == false)
            {
                // Callers see a single exception type for every failure here; the original cause
                // is kept as InnerException.
                throw new Exception("An error occured while resolving ColumnInput expression or name. See the inner exception for details.", error);
            }
        }

        /// <summary>
        /// Each Has...Expression check returns true exactly when its lambda property is non-null.
        /// It does not look at whether the lambda names any members.
        /// </summary>
        private bool HasColumnStagingTableFormulaExpression()
        {
            return ColumnStagingTableFormulaLambda != null;
        }

        private bool HasCoalesceDestinationOnSynchronizeUpdateExpression()
        {
            return CoalesceDestinationOnSynchronizeUpdateLambda != null;
        }

        private bool HasCoalesceDestinationOnUpdateExpression()
        {
            return CoalesceDestinationOnUpdateLambda != null;
        }

        private bool HasCoalesceOnSynchronizeUpdateExpression()
        {
            return CoalesceOnSynchronizeUpdateLambda != null;
        }

        private bool HasCoalesceOnUpdateExpression()
        {
            return CoalesceOnUpdateLambda != null;
        }

        private bool HasIgnoreOnInsertExpression()
        {
            return IgnoreOnInsertLambda != null;
        }

        private bool HasCoalesceOnMergeUpdateExpression()
        {
            return CoalesceOnMergeUpdateLambda != null;
        }

        private bool HasCoalesceDestinationOnMergeUpdateExpression()
        {
            return CoalesceDestinationOnMergeUpdateLambda != null;
        }

        private bool HasIgnoreOnDeleteMatchedAndConditionExpression()
        {
            return IgnoreOnDeleteMatchedAndConditionLambda != null;
        }

        private bool HasIgnoreOnDeleteMatchedAndOneNotConditionExpression()
        {
            return IgnoreOnDeleteMatchedAndOneNotConditionLambda != null;
        }

        private bool HasOnMergeInsertInputExpression()
        {
            return OnMergeInsertInputLambda != null;
        }

        private bool HasOnSynchronizeUpdateInputExpression()
        {
            return OnSynchronizeUpdateInputLambda != null;
        }

        private bool HasOnSynchronizeInsertInputExpression()
        {
            return OnSynchronizeInsertInputLambda != null;
        }

        private bool HasOnMergeUpdateInputExpression()
        {
            return OnMergeUpdateInputLambda != null;
        }

        private bool HasIgnoreOnUpdateMatchedAndConditionExpression()
        {
            return IgnoreOnUpdateMatchedAndConditionLambda != null;
        }

        private bool HasIgnoreOnUpdateMatchedAndOneNotConditionExpression()
        {
            return IgnoreOnUpdateMatchedAndOneNotConditionLambda != null;
        }

        private bool HasIgnoreOnUpdateExpression()
        {
            return IgnoreOnUpdateLambda != null;
        }

        private bool HasIgnoreOnSynchronizeInsertExpression()
        {
            return IgnoreOnSynchronizeInsertLambda != null;
        }

        private bool HasIgnoreOnSynchronizeUpdateExpression()
        {
            return IgnoreOnSynchronizeUpdateLambda != null;
        }

        private bool HasColumnInputOutputExpression()
        {
            return ColumnInputOutputLambda != null;
        }

        private bool HasIgnoreOnMergeMatchedAndConditionExpression()
        {
            return IgnoreOnMergeMatchedAndConditionLambda != null;
        }

        private bool HasIgnoreOnMergeMatchedAndOneNotConditionExpression()
        {
            return IgnoreOnMergeMatchedAndOneNotConditionLambda != null;
        }

        private bool HasIgnoreOnSynchronizeMatchedAndConditionExpression()
        {
            return IgnoreOnSynchronizeMatchedAndConditionLambda != null;
        }

        private bool HasDeleteMatchedAndConditionExpression()
        {
            return DeleteMatchedAndConditionLambda != null;
        }

        private bool HasUpdateMatchedAndConditionExpression()
        {
            return UpdateMatchedAndConditionLambda != null;
        }

        private bool HasDeleteMatchedAndOneNotConditionExpression()
        {
            return DeleteMatchedAndOneNotConditionLambda != null;
        }

        private bool HasUpdateMatchedAndOneNotConditionExpression()
        {
            return UpdateMatchedAndOneNotConditionLambda != null;
        }

        private bool HasSynchronizeMatchedAndConditionExpression()
        {
            return SynchronizeMatchedAndConditionLambda != null;
        }

        private bool HasIgnoreOnSynchronizeMatchedAndOneNotConditionExpression()
        {
            return IgnoreOnSynchronizeMatchedAndOneNotConditionLambda != null;
        }

        private bool HasSynchronizeMatchedAndOneNotConditionExpression()
        {
            return SynchronizeMatchedAndOneNotConditionLambda != null;
        }

        private bool HasMergeMatchedAndOneNotConditionExpression()
        {
            return MergeMatchedAndOneNotConditionLambda != null;
        }

        private bool HasMergeMatchedAndConditionExpression()
        {
            return MergeMatchedAndConditionLambda != null;
        }

        private bool HasIgnoreOnMergeInsertExpression()
        {
            return IgnoreOnMergeInsertLambda != null;
        }

        private bool HasIgnoreOnMergeUpdateExpression()
        {
            return IgnoreOnMergeUpdateLambda != null;
        }

        private bool HasColumnInputExpression()
        {
            return ColumnInputLambda != null;
        }

        private bool HasColumnOutputExpression()
        {
            return ColumnOutputLambda != null;
        }

        private bool HasColumnPrimaryKeyExpression()
        {
            return ColumnPrimaryKeyLambda != null;
        }

        private bool HasColumnSynchronizeDeleteKeySubsetExpression()
        {
            return ColumnSynchronizeDeleteKeySubsetLambda != null;
        }

        /// <summary>
        /// Sets IsVisible on every pending mapping matched by a member of CoalesceDestinationOnSynchronizeUpdateLambda.
        /// Members that match nothing are ignored without error.
        /// </summary>
        private void ResolveCoalesceDestinationOnSynchronizeUpdateExpression()
        {
            foreach (var accessor in ExpressionEvaluator.GetMemberAccessors(CoalesceDestinationOnSynchronizeUpdateLambda))
            {
                // A new matcher per member, so MatchesKey compares against this member only. A
                // mapping matched by several members simply gets the flag set again.
                var row = new MatchedKeyRow();
                row.Key = accessor;

                foreach (var columnMapping in Context.PendingBatch36.Where(row.MatchesKey))
                {
                    columnMapping.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Sets IsLocked on pending mappings matched by CoalesceDestinationOnUpdateLambda. Unmatched
        /// members are ignored.
        /// </summary>
        private void ResolveCoalesceDestinationOnUpdateExpression()
        {
            foreach (var accessor in ExpressionEvaluator.GetMemberAccessors(CoalesceDestinationOnUpdateLambda))
            {
                var row = new MatchedOnlyRow();
                row.Key = accessor;

                // The flag is only ever set to true here, never cleared, so calling this more than
                // once has no further effect.
                foreach (var columnMapping in Context.PendingBatch36.Where(row.MatchesKey))
                {
                    columnMapping.IsLocked = true;
                }
            }
        }

        /// <summary>
        /// Sets IsHidden on pending mappings matched by CoalesceOnSynchronizeUpdateLambda. Unmatched members are
        /// ignored.
        /// </summary>
        private void ResolveCoalesceOnSynchronizeUpdateExpression()
        {
            foreach (var accessor in ExpressionEvaluator.GetMemberAccessors(CoalesceOnSynchronizeUpdateLambda))
            {
                var row = new NameFilter4();
                row.Key = accessor;

                // Matches are drawn from PendingBatch36, so only mappings already pending can be
                // flagged.
                foreach (var columnMapping in Context.PendingBatch36.Where(row.MatchesKey))
                {
                    columnMapping.IsHidden = true;
                }
            }
        }

        /// <summary>
        /// Sets IsDirty on pending mappings matched by CoalesceOnUpdateLambda. Unmatched members are
        /// ignored.
        /// </summary>
        private void ResolveCoalesceOnUpdateExpression()
        {
            foreach (var accessor in ExpressionEvaluator.GetMemberAccessors(CoalesceOnUpdateLambda))
            {
                var row = new InsertRow();
                row.Key = accessor;

                foreach (var columnMapping in Context.PendingBatch36.Where(row.MatchesKey))
                {
                    columnMapping.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Removes from PendingBatch14 every pending mapping matched by a member of
        /// IgnoreColumnOutputLambda. Matches are searched in PendingBatch36 rather than in
        /// PendingBatch14, and members that match nothing are ignored.
        /// </summary>
        private void ResolveIgnoreColumnOutputExpression()
        {
            foreach (var accessor in ExpressionEvaluator.GetMemberAccessors(IgnoreColumnOutputLambda))
            {
                var row = new NameFilter6();
                row.Key = accessor;

                foreach (var columnMapping in Context.PendingBatch36.Where(row.MatchesKey))
                {
                    Context.PendingBatch14.Remove(columnMapping);
                }
            }
        }

        /// <summary>
        /// Sets IsNotNull on each pending mapping matched by a member of IgnoreOnInsertLambda;
        /// unmatched members are ignored.
        /// </summary>
        private void ResolveIgnoreOnInsertExpression()
        {
            foreach (var accessor in ExpressionEvaluator.GetMemberAccessors(IgnoreOnInsertLambda))
            {
                var row = new IgnoredRow();
                row.Key = accessor;

                foreach (var columnMapping in Context.PendingBatch36.Where(row.MatchesKey))
                {
                    columnMapping.IsNotNull = true;
                }
            }
        }

        /// <summary>
        /// Validates every member of OnMergeInsertInputLambda, then sets IsIncluded on the pending
        /// mappings the exclusion filter selects. A member throws if it matches nothing in
        /// PendingBatch36, or if no mapping from GetOutputMappings satisfies the row's second
        /// predicate. All members are checked before any flag is set, so a rejected lambda leaves
        /// every IsIncluded unchanged.
        /// </summary>
        private void ApplyMergeInsertInput()
        {
            var filter = new ExcludeListFilter1();
            var accessors = ExpressionEvaluator.GetMemberAccessors(OnMergeInsertInputLambda);
            // Items gathers the pending mappings named by any member. It must be complete before
            // the final pass, because that pass filters with it.
            filter.Items = new List<ColumnMappingState>();

            foreach (var accessor in accessors)
            {
                var row = new MergeInsertRow();
                row.Key = accessor;

                var columnMappingList = Context.PendingBatch36.Where(row.MatchesKey1).ToList();
                // Only the first match from GetOutputMappings is taken, and it is used only for
                // the null check below.
                var columnMapping = GetOutputMappings().FirstOrDefault(row.MatchesKey2);

                if (columnMappingList.Count == 0)
                {
                    throw new Exception("Oops! a column `" + row.Key.ToString() + "` has been specified but was not found for the option 'OnMergeInsertInputExpression'.");
                }

                if (columnMapping == null)
                {
                    throw new Exception("Oops! a column `" + row.Key.ToString() + "` has been specified but was invalid  for the option 'OnMergeInsertInputExpression'.");
                }

                foreach (var column in columnMappingList)
                {
                    filter.Items.Add(column);
                }
            }

            // The filter, holding the collected Items, decides which pending mappings get
            // IsIncluded. With no members, Items is still empty when the filter runs.
            foreach (var column in Context.PendingBatch36.Where(filter.IsNotInItems1))
            {
                column.IsIncluded = true;
            }
        }

        /// <summary>
        /// Same validate-then-flag sequence as ApplyMergeInsertInput, here for
        /// OnSynchronizeUpdateInputLambda. The validity check searches GetInsertableMappings
        /// instead, and the final pass sets IsGenerated.
        /// </summary>
        private void ApplySyncUpdateInput()
        {
            var filter = new ExcludeListFilter2();
            var accessors = ExpressionEvaluator.GetMemberAccessors(OnSynchronizeUpdateInputLambda);
            filter.Items = new List<ColumnMappingState>();

            foreach (var accessor in accessors)
            {
                var row = new NameFilter9();
                row.Key = accessor;

                var columnMappingList = Context.PendingBatch36.Where(row.MatchesKey1).ToList();
                // Presence check against the insertable mappings; the result is tested only for
                // null.
                var columnMapping = GetInsertableMappings().FirstOrDefault(row.MatchesKey2);

                if (columnMappingList.Count == 0)
                {
                    throw new Exception("Oops! a column `" + row.Key.ToString() + "` has been specified but was not found for the option 'OnSynchronizeUpdateInputExpression'.");
                }

                if (columnMapping == null)
                {
                    throw new Exception("Oops! a column `" + row.Key.ToString() + "` has been specified but was invalid  for the option 'OnSynchronizeUpdateInputExpression'.");
                }

                foreach (var column in columnMappingList)
                {
                    filter.Items.Add(column);
                }
            }

            // Runs only after every member passed both checks; Items then holds all matched
            // mappings.
            foreach (var column in Context.PendingBatch36.Where(filter.IsNotInItems2))
            {
                column.IsGenerated = true;
            }
        }

        /// <summary>
        /// Same pattern for OnSynchronizeInsertInputLambda: validity is checked against
        /// GetOutputMappings, and the final pass sets IsKey.
        /// </summary>
        private void ApplySyncInsertInput()
        {
            var filter = new ExcludeListFilter3();
            var accessors = ExpressionEvaluator.GetMemberAccessors(OnSynchronizeInsertInputLambda);
            filter.Items = new List<ColumnMappingState>();

            foreach (var accessor in accessors)
            {
                var row = new NameFilter10();
                row.Key = accessor;

                var columnMappingList = Context.PendingBatch36.Where(row.MatchesKey1).ToList();
                // Like the merge-insert case, this checks the output mappings rather than the
                // insertable ones.
                var columnMapping = GetOutputMappings().FirstOrDefault(row.MatchesKey2);

                if (columnMappingList.Count == 0)
                {
                    throw new Exception("Oops! a column `" + row.Key.ToString() + "` has been specified but was not found for the option 'OnSynchronizeInsertInputExpression'.");
                }

                if (columnMapping == null)
                {
                    throw new Exception("Oops! a column `" + row.Key.ToString() + "` has been specified but was invalid  for the option 'OnSynchronizeInsertInputExpression'.");
                }

                foreach (var column in columnMappingList)
                {
                    filter.Items.Add(column);
                }
            }

            foreach (var column in Context.PendingBatch36.Where(filter.IsNotInItems3))
            {
                column.IsKey = true;
            }
        }

        /// <summary>
        /// Same pattern for OnMergeUpdateInputLambda: validity is checked against
        /// GetInsertableMappings, and the final pass sets IsSkipped.
        /// </summary>
        private void ApplyMergeUpdateInput()
        {
            var filter = new ExcludeListFilter4();
            var accessors = ExpressionEvaluator.GetMemberAccessors(OnMergeUpdateInputLambda);
            filter.Items = new List<ColumnMappingState>();

            foreach (var accessor in accessors)
            {
                var row = new MergeUpdateRow();
                row.Key = accessor;

                var columnMappingList = Context.PendingBatch36.Where(row.MatchesKey1).ToList();
                var columnMapping = GetInsertableMappings().FirstOrDefault(row.MatchesKey2);

                if (columnMappingList.Count == 0)
                {
                    throw new Exception("Oops! a column `" + row.Key.ToString() + "` has been specified but was not found for the option 'OnMergeUpdateInputExpression'.");
                }

                if (columnMapping == null)
                {
                    throw new Exception("Oops! a column `" + row.Key.ToString() + "` has been specified but was invalid  for the option 'OnMergeUpdateInputExpression'.");
                }

                foreach (var column in columnMappingList)
                {
                    filter.Items.Add(column);
                }
            }

            // As in the other input methods, an exception in the loop above stops the method
            // before this pass, so no IsSkipped flag is set for a rejected lambda.
            foreach (var column in Context.PendingBatch36.Where(filter.IsNotInItems4))
            {
                column.IsSkipped = true;
            }
        }
    }
}
