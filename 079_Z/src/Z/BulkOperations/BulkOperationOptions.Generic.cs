using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Z.BulkOperations
{
    /// <summary>
    /// Typed front for the base options. Each setter does two things: it stores the value in a
    /// base-class field so the getter can read it back, and it queues an assignment in
    /// PendingActions. The queued assignments are replayed on the BulkOperation&lt;TEntity&gt; when
    /// the operation runs. Setting a property twice queues two assignments, and they replay in
    /// order, so the last value wins on the operation too.
    /// </summary>
    public class BulkOperationOptions<TEntity> : BulkOperationOptions where TEntity : class
    {
        /// <summary>
        /// Backing list for ColumnMappings. It starts empty and non-null, so the getter never
        /// returns null unless a caller assigns null.
        /// </summary>
        internal List<ColumnMapping<TEntity>> ColumnMappingsStore = new List<ColumnMapping<TEntity>>();

        #region GroupProperties
        /// <summary>
        /// Define specific mapping for each columns.
        /// </summary>
        public List<ColumnMapping<TEntity>> ColumnMappings
        {
            // Returns the live list, not a snapshot.
            get { return ColumnMappingsStore; }
            set
            {
                // Assigning null is accepted. It is stored and queued as is, so the operation's
                // mappings are also set to null when replayed.
                ColumnMappingsStore = value;
                // The queued lambda holds the list reference itself, not a copy. Items added to or
                // removed from that list after this assignment still reach the operation. Mutating
                // the list returned by the getter queues nothing: only assigning the property
                // does. If the property was never assigned, the operation never receives this
                // default empty list.
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).ColumnMappings = value);
            }
        }

        /// <summary>
        /// The property called the first time to initialize all columns mapping.<br />
        /// Using ".ColumnMappings" property override the mapping initialized.
        /// </summary>
        public Expression<Func<TEntity, object>> ColumnInputExpression
        {
            // The base field is read back through an explicit cast. If that field holds something
            // other than this expression type, the getter throws InvalidCastException. Null casts
            // to null, so an unset property reads as null.
            get { return (Expression<Func<TEntity, object>>)ColumnInputLambda; }
            set
            {
                // The lambda captures value rather than reading the field later. Writing the base
                // field directly afterwards does not change what is replayed.
                ColumnInputLambda = value;
                // The replayed cast needs the batch to be a BulkOperation<TEntity> for this same
                // TEntity. Any other type throws InvalidCastException at replay time, not at this
                // assignment. Every setter below follows the same rule.
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).ColumnInputExpression = value);
            }
        }

        /// <summary>
        /// The property called the first time to initialize all columns input/output mapping.<br />
        /// Using ".ColumnInputOutputExpression" property always override the mapping initialized
        /// include the output mapping.
        /// </summary>
        public Expression<Func<TEntity, object>> ColumnInputOutputExpression
        {
            get { return (Expression<Func<TEntity, object>>)ColumnInputOutputLambda; }
            set
            {
                ColumnInputOutputLambda = value;
                // Stored separately from the input-only and output-only expressions, so it can
                // coexist with them. Which one prevails is decided by the operation, not here.
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).ColumnInputOutputExpression = value);
            }
        }

        /// <summary>
        /// The property called the first time to initialize all columns output mapping.<br />
        /// Using ".ColumnOutputExpression" property always override the mapping initialized
        /// exclude the input mapping.
        /// </summary>
        public Expression<Func<TEntity, object>> ColumnOutputExpression
        {
            get { return (Expression<Func<TEntity, object>>)ColumnOutputLambda; }
            set
            {
                ColumnOutputLambda = value;
                // Output-only mapping, stored apart from the input and input/output expressions.
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).ColumnOutputExpression = value);
            }
        }

        /// <summary>
        /// Automatically map column on keys. Usually the primary key.
        /// </summary>
        public Expression<Func<TEntity, object>> AutoMapKeyExpression
        {
            get { return (Expression<Func<TEntity, object>>)AutoMapKeyExpressionValue; }
            set
            {
                AutoMapKeyExpressionValue = value;
                // Keys named here are mapped automatically. The matching identity variant is kept
                // in its own field, so setting one does not clear the other.
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).AutoMapKeyExpression = value);
            }
        }

        /// <summary>
        /// Automatically map column on keys and identity.
        /// </summary>
        public Expression<Func<TEntity, object>> AutoMapIdentityExpression
        {
            get { return (Expression<Func<TEntity, object>>)AutoMapIdentityExpressionValue; }
            set
            {
                AutoMapIdentityExpressionValue = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).AutoMapIdentityExpression = value);
            }
        }

        /// <summary>
        /// Define which column to use for the table primary key constraint.
        /// </summary>
        public Expression<Func<TEntity, object>> ColumnPrimaryKeyExpression
        {
            get { return (Expression<Func<TEntity, object>>)ColumnPrimaryKeyLambda; }
            set
            {
                ColumnPrimaryKeyLambda = value;
                // Sets the key used for the primary key constraint. It is queued independently of
                // AutoMapKeyExpression, and both can be set.
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).ColumnPrimaryKeyExpression = value);
            }
        }

        /// <summary>
        /// Define which column to use for DELETE with subset were EXISTS in the destination.<br /><code>DELETE destination
        /// WHERE EXISTS (SELECT 1 FROM #source WHERE id_1 = source.id_2)</code>
        /// </summary>
        public Expression<Func<TEntity, object>> ColumnSynchronizeDeleteKeySubsetExpression
        {
            // Used for synchronize deletes, where only destination rows that have a matching
            // source row by these columns are affected. See the EXISTS example in the summary.
            get { return (Expression<Func<TEntity, object>>)ColumnSynchronizeDeleteKeySubsetLambda; }
            set
            {
                ColumnSynchronizeDeleteKeySubsetLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).ColumnSynchronizeDeleteKeySubsetExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during add/copy actions. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnInsertExpression
        {
            // This slot belongs only to IgnoreOnInsertExpression. Reusing the field for another
            // property would make the two overwrite each other.
            get { return (Expression<Func<TEntity, object>>)IgnoreOnInsertLambda; }
            set
            {
                IgnoreOnInsertLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnInsertExpression = value);
            }
        }


        /// <summary>
        /// Define columns to ignore/exclude during output actions. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreColumnOutputExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreColumnOutputLambda; }
            set
            {
                IgnoreColumnOutputLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreColumnOutputExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during update action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnUpdateExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnUpdateLambda; }
            set
            {
                IgnoreOnUpdateLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnUpdateExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during MERGE INSERT action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnMergeInsertExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnMergeInsertLambda; }
            set
            {
                // The ignore lists are per action, so ignoring a column on merge insert does not
                // ignore it on plain insert or synchronize insert.
                IgnoreOnMergeInsertLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnMergeInsertExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during MERGE UPDATE action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnMergeUpdateExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnMergeUpdateLambda; }
            set
            {
                IgnoreOnMergeUpdateLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnMergeUpdateExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during SYNCHRONIZE INSERT action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnSynchronizeInsertExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnSynchronizeInsertLambda; }
            set
            {
                IgnoreOnSynchronizeInsertLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnSynchronizeInsertExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during SYNCHRONIZE UPDATE action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnSynchronizeUpdateExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnSynchronizeUpdateLambda; }
            set
            {
                IgnoreOnSynchronizeUpdateLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnSynchronizeUpdateExpression = value);
            }
        }

        /// <summary>
        /// Define columns for AND MATCHED subset on the MERGE WHEN
        /// </summary>
        public Expression<Func<TEntity, object>> MergeMatchedAndConditionExpression
        {
            // Condition columns for MERGE, update, delete and synchronize use separate fields.
            // Each also has a matching Ignore* property further down.
            get { return (Expression<Func<TEntity, object>>)MergeMatchedAndConditionLambda; }
            set
            {
                MergeMatchedAndConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).MergeMatchedAndConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns for AND MATCHED AND source.column1 IS NULL subset on the MERGE WHEN
        /// </summary>
        public Expression<Func<TEntity, object>> MergeMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)MergeMatchedAndOneNotConditionLambda; }
            set
            {
                MergeMatchedAndOneNotConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).MergeMatchedAndOneNotConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns for WHEN MACHTED
        /// </summary>
        public Expression<Func<TEntity, object>> UpdateMatchedAndConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)UpdateMatchedAndConditionLambda; }
            set
            {
                UpdateMatchedAndConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).UpdateMatchedAndConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns for AND MATCHED AND source.column1 IS NULL on the MERGE WHEN
        /// </summary>
        public Expression<Func<TEntity, object>> UpdateMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)UpdateMatchedAndOneNotConditionLambda; }
            set
            {
                UpdateMatchedAndOneNotConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).UpdateMatchedAndOneNotConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns for AND MATCHED subset on the MERGE WHEN
        /// </summary>
        public Expression<Func<TEntity, object>> DeleteMatchedAndConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)DeleteMatchedAndConditionLambda; }
            set
            {
                DeleteMatchedAndConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).DeleteMatchedAndConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns for AND MATCHED AND source.column1 IS NULL subset on the MERGE WHEN
        /// </summary>
        public Expression<Func<TEntity, object>> DeleteMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)DeleteMatchedAndOneNotConditionLambda; }
            set
            {
                DeleteMatchedAndOneNotConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).DeleteMatchedAndOneNotConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns for AND MATCHED subset on the SYNCHRONIZE WHEN
        /// </summary>
        public Expression<Func<TEntity, object>> SynchronizeMatchedAndConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)SynchronizeMatchedAndConditionLambda; }
            set
            {
                SynchronizeMatchedAndConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).SynchronizeMatchedAndConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns for AND MATCHED AND source.column1 IS NULL on the SYNCHRONIZE WHEN
        /// </summary>
        public Expression<Func<TEntity, object>> SynchronizeMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)SynchronizeMatchedAndOneNotConditionLambda; }
            set
            {
                SynchronizeMatchedAndOneNotConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).SynchronizeMatchedAndOneNotConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during MERGE WHEN AND MATCHED action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnMergeMatchedAndConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnMergeMatchedAndConditionLambda; }
            set
            {
                IgnoreOnMergeMatchedAndConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnMergeMatchedAndConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during MERGE WHEN AND MATCHED AND target.column1 IS NULL action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnMergeMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnMergeMatchedAndOneNotConditionLambda; }
            set
            {
                IgnoreOnMergeMatchedAndOneNotConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnMergeMatchedAndOneNotConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during WHEN AND MATCHED action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnDeleteMatchedAndConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnDeleteMatchedAndConditionLambda; }
            set
            {
                IgnoreOnDeleteMatchedAndConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnDeleteMatchedAndConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during WHEN AND MATCHED AND target.column1 IS NULL action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnDeleteMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnDeleteMatchedAndOneNotConditionLambda; }
            set
            {
                IgnoreOnDeleteMatchedAndOneNotConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnDeleteMatchedAndOneNotConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during WHEN AND MATCHED action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnUpdateMatchedAndConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnUpdateMatchedAndConditionLambda; }
            set
            {
                IgnoreOnUpdateMatchedAndConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnUpdateMatchedAndConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during WHEN AND MATCHED AND target.column1 IS NULL action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnUpdateMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnUpdateMatchedAndOneNotConditionLambda; }
            set
            {
                IgnoreOnUpdateMatchedAndOneNotConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnUpdateMatchedAndOneNotConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during WHEN AND MATCHED action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnSynchronizeMatchedAndConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnSynchronizeMatchedAndConditionLambda; }
            set
            {
                IgnoreOnSynchronizeMatchedAndConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnSynchronizeMatchedAndConditionExpression = value);
            }
        }

        /// <summary>
        /// Define columns to ignore/exclude during WHEN AND MATCHED AND target.column1 IS NULL action. Mapping on the same column
        /// are also ignored.
        /// </summary>
        public Expression<Func<TEntity, object>> IgnoreOnSynchronizeMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<TEntity, object>>)IgnoreOnSynchronizeMatchedAndOneNotConditionLambda; }
            set
            {
                IgnoreOnSynchronizeMatchedAndOneNotConditionLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).IgnoreOnSynchronizeMatchedAndOneNotConditionExpression = value);
            }
        }
        #endregion

        #region Coalesce / IsNull
        /// <summary>
        /// Define columns to coalesce on merge update action first from the second then inversed.
        /// Mapping on the same column are also coalesced.
        /// </summary>
        public Expression<Func<TEntity, object>> CoalesceOnMergeUpdateExpression
        {
            // Coalesce settings are stored per action (merge, synchronize, update) and per side
            // (source or destination). Each one is queued separately, so setting one never affects
            // another.
            get { return (Expression<Func<TEntity, object>>)CoalesceOnMergeUpdateLambda; }
            set
            {
                CoalesceOnMergeUpdateLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).CoalesceOnMergeUpdateExpression = value);
            }
        }

        /// <summary>
        /// Define columns to coalesce on merge update action only if destination is null.
        /// Mapping on the same column are also coalesced.
        /// </summary>
        public Expression<Func<TEntity, object>> CoalesceDestinationOnMergeUpdateExpression
        {
            get { return (Expression<Func<TEntity, object>>)CoalesceDestinationOnMergeUpdateLambda; }
            set
            {
                CoalesceDestinationOnMergeUpdateLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).CoalesceDestinationOnMergeUpdateExpression = value);
            }
        }

        /// <summary>
        /// Define columns to coalesce on synchronize update action only if source is null.
        /// Mapping on the same column are also coalesced.
        /// </summary>
        public Expression<Func<TEntity, object>> CoalesceOnSynchronizeUpdateExpression
        {
            get { return (Expression<Func<TEntity, object>>)CoalesceOnSynchronizeUpdateLambda; }
            set
            {
                CoalesceOnSynchronizeUpdateLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).CoalesceOnSynchronizeUpdateExpression = value);
            }
        }

        /// <summary>
        /// Define columns to coalesce on synchronize update action if destination is null.
        /// First from the second then inversed. Mapping on the same column are also coalesced.
        /// </summary>
        public Expression<Func<TEntity, object>> CoalesceDestinationOnSynchronizeUpdateExpression
        {
            get { return (Expression<Func<TEntity, object>>)CoalesceDestinationOnSynchronizeUpdateLambda; }
            set
            {
                CoalesceDestinationOnSynchronizeUpdateLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).CoalesceDestinationOnSynchronizeUpdateExpression = value);
            }
        }

        /// <summary>
        /// Define columns to coalesce on update action only if source is null.
        /// First from the second then inversed. Mapping on the same column are also coalesced.
        /// Mapping on the same column are also coalesced.
        /// </summary>
        public Expression<Func<TEntity, object>> CoalesceOnUpdateExpression
        {
            get { return (Expression<Func<TEntity, object>>)CoalesceOnUpdateLambda; }
            set
            {
                CoalesceOnUpdateLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).CoalesceOnUpdateExpression = value);
            }
        }

        /// <summary>
        /// Define columns to coalesce on update action only if destination is null. Mapping
        /// on the same column are also coalesced.
        /// </summary>
        public Expression<Func<TEntity, object>> CoalesceDestinationOnUpdateExpression
        {
            get { return (Expression<Func<TEntity, object>>)CoalesceDestinationOnUpdateLambda; }
            set
            {
                CoalesceDestinationOnUpdateLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).CoalesceDestinationOnUpdateExpression = value);
            }
        }
        #endregion

        #region Column Input Output Expression / OnExpression
        /// <summary>
        /// Define specific mapping on one column to mimic a MERGE statement
        /// </summary>
        public Expression<Func<TEntity, object>> OnMergeUpdateInputExpression
        {
            // The four On*InputExpression properties map one column per action, to shape what a
            // MERGE or SYNCHRONIZE writes. Each has its own field.
            get { return (Expression<Func<TEntity, object>>)OnMergeUpdateInputLambda; }
            set
            {
                OnMergeUpdateInputLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).OnMergeUpdateInputExpression = value);
            }
        }

        /// <summary>
        /// Define specific mapping on one column to mimic a MERGE statement
        /// </summary>
        public Expression<Func<TEntity, object>> OnMergeInsertInputExpression
        {
            get { return (Expression<Func<TEntity, object>>)OnMergeInsertInputLambda; }
            set
            {
                OnMergeInsertInputLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).OnMergeInsertInputExpression = value);
            }
        }

        /// <summary>
        /// Define specific mapping on one column to mimic a SYNCHRONIZE statement
        /// </summary>
        public Expression<Func<TEntity, object>> OnSynchronizeUpdateInputExpression
        {
            get { return (Expression<Func<TEntity, object>>)OnSynchronizeUpdateInputLambda; }
            set
            {
                OnSynchronizeUpdateInputLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).OnSynchronizeUpdateInputExpression = value);
            }
        }

        /// <summary>
        /// Define specific mapping on one column to mimic a SYNCHRONIZE statement
        /// </summary>
        public Expression<Func<TEntity, object>> OnSynchronizeInsertInputExpression
        {
            get { return (Expression<Func<TEntity, object>>)OnSynchronizeInsertInputLambda; }
            set
            {
                OnSynchronizeInsertInputLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).OnSynchronizeInsertInputExpression = value);
            }
        }
        #endregion

        /// <summary>
        /// Formula for a column of the staging table. It is stored and queued the same way as the
        /// other expressions.
        /// </summary>
        public Expression<Func<TEntity, object>> ColumnStagingTableFormulaExpression
        {
            get { return (Expression<Func<TEntity, object>>)ColumnStagingTableFormulaLambda; }
            set
            {
                ColumnStagingTableFormulaLambda = value;
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).ColumnStagingTableFormulaExpression = value);
            }
        }

        /// <summary>
        /// Caller hook that receives the typed operation, so settings not exposed here can be
        /// adjusted on it directly.
        /// </summary>
        public Action<BulkOperation<TEntity>> PostConfiguration
        {
            // The action lives in ContextState, which is shared with the base class. The getter's
            // cast throws if that field was given some other type of object.
            get { return (Action<BulkOperation<TEntity>>)ContextState; }
            set
            {
                ContextState = value;
                // This is queued like any other setting, so it is applied in call order relative
                // to them. Assign it after the other properties if it must see their values
                // already on the operation when both are replayed in sequence.
                PendingActions.Add(batch => ((BulkOperation<TEntity>)batch).PostConfiguration = value);
            }
        }
    }
}
