/*
 * Turns user-supplied lambda expressions into per-column settings on the mapped columns held in
 * Context.PendingBatch36. Rebuild methods reset a target list (PendingBatch15 through
 * PendingBatch22) to the PendingBatch36 columns that pass an AttributeFilter predicate, then
 * remove each column matched by a member the lambda names. Append methods add matched columns to
 * those same lists, so each rebuild has to run before its paired append. Flag methods leave the
 * lists alone and set one boolean to true on each matched column. Every method finds columns the
 * same way: one filter object per member accessor, applied to PendingBatch36 through MatchesKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Z.BulkOperations
{
    public partial class BulkOperation : IDisposable
    {
        /// <summary>
        /// Leaves PendingBatch19 holding the columns that pass IsNotOutput1, minus those named by
        /// IgnoreOnDeleteMatchedAndConditionLambda. For example, if PendingBatch36 holds A, B and
        /// C, IsNotOutput1 keeps A and B, and the lambda names B, the list ends as just A.
        /// </summary>
        private void ResolveIgnoreOnDeleteMatchedAndConditionExpression()
        {
            // If the lambda yields no members, the loop below never runs and PendingBatch19 keeps
            // the whole filtered set.
            IEnumerable<MemberAccessor> members = ExpressionEvaluator.GetMemberAccessors(IgnoreOnDeleteMatchedAndConditionLambda);

            // Clearing first makes this a full rebuild, so any columns ResolveDeleteMatchedAndConditionExpression added to
            // PendingBatch19 beforehand are dropped. The append step has to run after this rebuild
            // to take effect.
            Context.PendingBatch19.Clear();
            // The list receives the same column objects as PendingBatch36, not copies:
            // ColumnMappingState is a class, because the flag methods assign its properties
            // through a foreach variable. A flag set later on a PendingBatch36 column therefore
            // also shows up here.
            Context.PendingBatch19.AddRange(Context.PendingBatch36.Where(AttributeFilter.Instance.IsNotOutput1));

            foreach (MemberAccessor member in members)
            {
                // A new filter is built for each member because MatchesKey compares columns
                // against Key. One member may match several columns, and each of them is removed.
                NameFilter12 filter = new NameFilter12 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch19.Remove(column);
                }
            }
        }

        /// <summary>
        /// Same exclusion as above, for PendingBatch20 with IsNotOutput2 and
        /// IgnoreOnDeleteMatchedAndOneNotConditionLambda.
        /// </summary>
        private void ResolveIgnoreOnDeleteMatchedAndOneNotConditionExpression()
        {
            IEnumerable<MemberAccessor> members = ExpressionEvaluator.GetMemberAccessors(IgnoreOnDeleteMatchedAndOneNotConditionLambda);

            // Clearing discards earlier additions from ResolveDeleteMatchedAndOneNotConditionExpression, so that append has to
            // come after this rebuild.
            Context.PendingBatch20.Clear();
            Context.PendingBatch20.AddRange(Context.PendingBatch36.Where(AttributeFilter.Instance.IsNotOutput2));

            foreach (MemberAccessor member in members)
            {
                NameFilter13 filter = new NameFilter13 { Key = member };

                // Matches are searched in PendingBatch36, not in the target list, so a column
                // IsNotOutput2 already left out can still be matched and passed to Remove.
                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch20.Remove(column);
                }
            }
        }

        /// <summary>
        /// Same exclusion, for PendingBatch17 with IsNotOutput3 and
        /// IgnoreOnUpdateMatchedAndConditionLambda.
        /// </summary>
        private void ResolveIgnoreOnUpdateMatchedAndConditionExpression()
        {
            IEnumerable<MemberAccessor> members = ExpressionEvaluator.GetMemberAccessors(IgnoreOnUpdateMatchedAndConditionLambda);

            // Clearing discards earlier additions from ResolveUpdateMatchedAndConditionExpression, so that append has to
            // come after this rebuild.
            Context.PendingBatch17.Clear();
            Context.PendingBatch17.AddRange(Context.PendingBatch36.Where(AttributeFilter.Instance.IsNotOutput3));

            foreach (MemberAccessor member in members)
            {
                NameFilter14 filter = new NameFilter14 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch17.Remove(column);
                }
            }
        }

        /// <summary>
        /// Same exclusion, for PendingBatch18 with IsNotOutput4 and
        /// IgnoreOnUpdateMatchedAndOneNotConditionLambda.
        /// </summary>
        private void ResolveIgnoreOnUpdateMatchedAndOneNotConditionExpression()
        {
            IEnumerable<MemberAccessor> members = ExpressionEvaluator.GetMemberAccessors(IgnoreOnUpdateMatchedAndOneNotConditionLambda);

            // Clearing discards earlier additions from ResolveUpdateMatchedAndOneNotConditionExpression, so that append has to
            // come after this rebuild.
            Context.PendingBatch18.Clear();
            Context.PendingBatch18.AddRange(Context.PendingBatch36.Where(AttributeFilter.Instance.IsNotOutput4));

            foreach (MemberAccessor member in members)
            {
                NameFilter15 filter = new NameFilter15 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch18.Remove(column);
                }
            }
        }

        /// <summary>
        /// Works on the columns themselves rather than on a list: each column matched by a member
        /// of IgnoreOnUpdateLambda gets IsReadOnly set. Because the lists share these objects, the
        /// flag appears in every list holding the column.
        /// </summary>
        private void ResolveIgnoreOnUpdateExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberAccessors(IgnoreOnUpdateLambda))
            {
                LnxFlagClosure filter = new LnxFlagClosure { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    // The flag is only ever set to true in these methods, never cleared, so a
                    // repeat run changes nothing, and a flag set earlier stays set even if the
                    // lambda no longer names the member.
                    column.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Each column matched by IgnoreOnSynchronizeInsertLambda gets IsKey set to true. Unmatched
        /// columns keep whatever value they already had.
        /// </summary>
        private void ResolveIgnoreOnSynchronizeInsertExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberAccessors(IgnoreOnSynchronizeInsertLambda))
            {
                LoaFlagClosure filter = new LoaFlagClosure { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    column.IsKey = true;
                }
            }
        }

        /// <summary>
        /// Each column matched by IgnoreOnSynchronizeUpdateLambda gets IsGenerated set to true.
        /// Unmatched columns are left unchanged.
        /// </summary>
        private void ResolveIgnoreOnSynchronizeUpdateExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberAccessors(IgnoreOnSynchronizeUpdateLambda))
            {
                LobFlagClosure filter = new LobFlagClosure { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    column.IsGenerated = true;
                }
            }
        }

        /// <summary>
        /// Each column matched by CoalesceDestinationOnMergeUpdateLambda gets the log flag set to
        /// true. Unmatched columns are left unchanged.
        /// </summary>
        private void ResolveCoalesceDestinationOnMergeUpdateExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberAccessors(CoalesceDestinationOnMergeUpdateLambda))
            {
                LogFlagClosure filter = new LogFlagClosure { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    column.log = true;
                }
            }
        }

        /// <summary>
        /// Each column matched by CoalesceOnMergeUpdateLambda gets IsFlagged set to true. Unmatched
        /// columns are left unchanged.
        /// </summary>
        private void ResolveCoalesceOnMergeUpdateExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberAccessors(CoalesceOnMergeUpdateLambda))
            {
                LofFlagClosure filter = new LofFlagClosure { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    column.IsFlagged = true;
                }
            }
        }

        /// <summary>
        /// Same exclusion, for PendingBatch15 with IsNotOutput5 and
        /// IgnoreOnMergeMatchedAndConditionLambda.
        /// </summary>
        private void ResolveIgnoreOnMergeMatchedAndConditionExpression()
        {
            IEnumerable<MemberAccessor> members = ExpressionEvaluator.GetMemberAccessors(IgnoreOnMergeMatchedAndConditionLambda);

            // Clearing drops whatever PendingBatch15 held before this call, so anything added to
            // it earlier is lost.
            Context.PendingBatch15.Clear();
            Context.PendingBatch15.AddRange(Context.PendingBatch36.Where(AttributeFilter.Instance.IsNotOutput5));

            foreach (MemberAccessor member in members)
            {
                NameFilter21 filter = new NameFilter21 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch15.Remove(column);
                }
            }
        }

        /// <summary>
        /// Same exclusion, for PendingBatch16 with IsNotOutput6 and
        /// IgnoreOnMergeMatchedAndOneNotConditionLambda.
        /// </summary>
        private void ResolveIgnoreOnMergeMatchedAndOneNotConditionExpression()
        {
            IEnumerable<MemberAccessor> members = ExpressionEvaluator.GetMemberAccessors(IgnoreOnMergeMatchedAndOneNotConditionLambda);

            // Clearing discards earlier additions from ResolveMergeMatchedAndOneNotConditionExpression, so that append has to
            // come after this rebuild.
            Context.PendingBatch16.Clear();
            Context.PendingBatch16.AddRange(Context.PendingBatch36.Where(AttributeFilter.Instance.IsNotOutput6));

            foreach (MemberAccessor member in members)
            {
                NameFilter22 filter = new NameFilter22 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch16.Remove(column);
                }
            }
        }

        /// <summary>
        /// Same exclusion, for PendingBatch21 with IsNotOutput7 and
        /// IgnoreOnSynchronizeMatchedAndConditionLambda.
        /// </summary>
        private void ResolveIgnoreOnSynchronizeMatchedAndConditionExpression()
        {
            IEnumerable<MemberAccessor> members = ExpressionEvaluator.GetMemberAccessors(IgnoreOnSynchronizeMatchedAndConditionLambda);

            // Clearing discards earlier additions from ResolveSynchronizeMatchedAndConditionExpression, so that append has to
            // come after this rebuild.
            Context.PendingBatch21.Clear();
            Context.PendingBatch21.AddRange(Context.PendingBatch36.Where(AttributeFilter.Instance.IsNotOutput7));

            foreach (MemberAccessor member in members)
            {
                NameFilter23 filter = new NameFilter23 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch21.Remove(column);
                }
            }
        }

        /// <summary>
        /// This adds the matched columns to the primary list without removing anything. Its result
        /// only survives if ResolveIgnoreOnDeleteMatchedAndConditionExpression does not run afterwards.
        /// </summary>
        private void ResolveDeleteMatchedAndConditionExpression()
        {
            // A member matching several columns adds each of them. A lambda with no members leaves
            // PendingBatch19 untouched.
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberAccessors(DeleteMatchedAndConditionLambda))
            {
                NameFilter24 filter = new NameFilter24 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch19.Add(column);
                }
            }
        }

        /// <summary>
        /// Appends the columns matched by UpdateMatchedAndConditionLambda to PendingBatch17.
        /// ResolveIgnoreOnUpdateMatchedAndConditionExpression clears that list, so these additions
        /// only remain if that method has already run.
        /// </summary>
        private void ResolveUpdateMatchedAndConditionExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberAccessors(UpdateMatchedAndConditionLambda))
            {
                NameFilter25 filter = new NameFilter25 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch17.Add(column);
                }
            }
        }

        /// <summary>
        /// Appends the columns matched by DeleteMatchedAndOneNotConditionLambda to PendingBatch20.
        /// These additions are lost if ResolveIgnoreOnDeleteMatchedAndOneNotConditionExpression
        /// runs afterwards, since it clears the list.
        /// </summary>
        private void ResolveDeleteMatchedAndOneNotConditionExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberAccessors(DeleteMatchedAndOneNotConditionLambda))
            {
                NameFilter26 filter = new NameFilter26 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch20.Add(column);
                }
            }
        }

        /// <summary>
        /// Appends the columns matched by UpdateMatchedAndOneNotConditionLambda to PendingBatch18.
        /// They remain only if ResolveIgnoreOnUpdateMatchedAndOneNotConditionExpression, which
        /// clears the list, has already run.
        /// </summary>
        private void ResolveUpdateMatchedAndOneNotConditionExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberAccessors(UpdateMatchedAndOneNotConditionLambda))
            {
                NameFilter27 filter = new NameFilter27 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch18.Add(column);
                }
            }
        }

        /// <summary>
        /// Appends the columns matched by SynchronizeMatchedAndConditionLambda to PendingBatch21.
        /// They remain only if ResolveIgnoreOnSynchronizeMatchedAndConditionExpression, which
        /// clears the list, has already run.
        /// </summary>
        private void ResolveSynchronizeMatchedAndConditionExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberAccessors(SynchronizeMatchedAndConditionLambda))
            {
                NameFilter28 filter = new NameFilter28 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch21.Add(column);
                }
            }
        }

        /// <summary>
        /// Same exclusion, for PendingBatch22 with IsNotOutput8 and
        /// IgnoreOnSynchronizeMatchedAndOneNotConditionLambda.
        /// </summary>
        private void ResolveIgnoreOnSynchronizeMatchedAndOneNotConditionExpression()
        {
            IEnumerable<MemberAccessor> members = ExpressionEvaluator.GetMemberAccessors(IgnoreOnSynchronizeMatchedAndOneNotConditionLambda);

            // Clearing discards earlier additions from ResolveSynchronizeMatchedAndOneNotConditionExpression, so that append has to come
            // after this rebuild.
            Context.PendingBatch22.Clear();
            Context.PendingBatch22.AddRange(Context.PendingBatch36.Where(AttributeFilter.Instance.IsNotOutput8));

            foreach (MemberAccessor member in members)
            {
                NameFilter29 filter = new NameFilter29 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    Context.PendingBatch22.Remove(column);
                }
            }
        }

        /// <summary>
        /// Appends the columns matched by SynchronizeMatchedAndOneNotConditionLambda to
        /// PendingBatch22, with no removal step.
        /// </summary>
        private void ResolveSynchronizeMatchedAndOneNotConditionExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberAccessors(SynchronizeMatchedAndOneNotConditionLambda))
            {
                NameFilter30 filter = new NameFilter30 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    // Add does not deduplicate, so a column that survived ResolveIgnoreOnSynchronizeMatchedAndOneNotConditionExpression is
                    // added a second time.
                    Context.PendingBatch22.Add(column);
                }
            }
        }

        /// <summary>
        /// Appends the columns matched by MergeMatchedAndOneNotConditionLambda to PendingBatch16.
        /// ResolveIgnoreOnMergeMatchedAndOneNotConditionExpression clears that list, so it must run
        /// first for these additions to remain.
        /// </summary>
        private void ResolveMergeMatchedAndOneNotConditionExpression()
        {
            foreach (MemberAccessor member in ExpressionEvaluator.GetMemberAccessors(MergeMatchedAndOneNotConditionLambda))
            {
                NameFilter31 filter = new NameFilter31 { Key = member };

                foreach (ColumnMappingState column in Context.PendingBatch36.Where(filter.MatchesKey))
                {
                    // Add does not deduplicate, so a column that survived ResolveIgnoreOnMergeMatchedAndOneNotConditionExpression
                    // is added a second time.
                    Context.PendingBatch16.Add(column);
                }
            }
        }
    }
}
