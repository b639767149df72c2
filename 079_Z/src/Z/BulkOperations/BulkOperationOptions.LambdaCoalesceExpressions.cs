using System;
using System.Linq.Expressions;

namespace Z.BulkOperations
{
    /// <summary>
    /// Represents a set of option associated with mutliple bulk operations.
    /// </summary>
    public partial class BulkOperationOptions : IDisposable
    {
        /// <summary>
        /// Used during a SynchronizeMatchedAndCondition.
        /// </summary>
        public LambdaExpression LambdaSynchronizeMatchedAndConditionExpression
        {
            // The getter only returns what the last assignment stored. It does not look at or
            // drain the queued steps.
            get { return SynchronizeMatchedAndConditionLambda; }
            // Assigning null is still queued as a step, so clearing the setting is passed on to
            // the operations rather than being skipped.
            set
            {
                // A fresh state object per assignment keeps each queued step tied to its own
                // value. Reusing one shared instance would make every queued step pass on only the
                // last value assigned.
                var state = new LambdaSynchronizeMatchedAndConditionExpressionSetter();
                state.LambdaSynchronizeMatchedAndConditionExpressionValue = value;
                // Each assignment queues a new step and never replaces an earlier one, so setting
                // this property twice leaves two steps that run in order. The step is bound to
                // this state object, which holds the value given in this call, so a later
                // assignment does not change what an earlier queued step passes on.
                PendingActions.Add(state.ApplyLambdaSynchronizeMatchedAndConditionExpression);
                // The field is read back from the state object rather than from the setter
                // argument, so the getter returns the same reference the queued step carries.
                SynchronizeMatchedAndConditionLambda = state.LambdaSynchronizeMatchedAndConditionExpressionValue;
            }
        }

        /// <summary>
        /// Used during a SynchronizeMatchedAndOneNotCondition.
        /// </summary>
        public LambdaExpression LambdaSynchronizeMatchedAndOneNotConditionExpression
        {
            // Reading this property has no side effect. Only the setter adds to the queue.
            get { return SynchronizeMatchedAndOneNotConditionLambda; }
            set
            {
                var state = new LambdaSynchronizeMatchedAndOneNotConditionExpressionSetter();
                state.LambdaSynchronizeMatchedAndOneNotConditionExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaSynchronizeMatchedAndOneNotConditionExpression);
                SynchronizeMatchedAndOneNotConditionLambda = state.LambdaSynchronizeMatchedAndOneNotConditionExpressionValue;
            }
        }

        /// <summary>
        /// Used during a IgnoreOnMergeMatchedAndCondition.
        /// </summary>
        public LambdaExpression LambdaIgnoreOnMergeMatchedAndConditionExpression
        {
            get { return IgnoreOnMergeMatchedAndConditionLambda; }
            set
            {
                var state = new IgnoreOnMergeMatchedConditionState();
                state.LambdaIgnoreOnMergeMatchedAndConditionExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaIgnoreOnMergeMatchedAndConditionExpression);
                IgnoreOnMergeMatchedAndConditionLambda = state.LambdaIgnoreOnMergeMatchedAndConditionExpressionValue;
            }
        }

        /// <summary>
        /// Used during a IgnoreOnMergeMatchedAndOneNotCondition.
        /// </summary>
        public LambdaExpression LambdaIgnoreOnMergeMatchedAndOneNotConditionExpression
        {
            // The backing field has a different name from the property, but the getter and setter
            // use the same field, so the value reads back as assigned.
            get { return IgnoreOnMergeMatchedAndOneNotConditionLambda; }
            set
            {
                // Each ignore-on-merge setting has its own state type and queued step. Setting the
                // matched condition and the one-not condition queues two independent steps.
                var state = new IgnoreOnMergeMatchedOneNotConditionState();
                state.LambdaIgnoreOnMergeMatchedAndOneNotConditionExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaIgnoreOnMergeMatchedAndOneNotConditionExpression);
                IgnoreOnMergeMatchedAndOneNotConditionLambda = state.LambdaIgnoreOnMergeMatchedAndOneNotConditionExpressionValue;
            }
        }

        /// <summary>
        /// Used during a IgnoreOnDeleteMatchedAndCondition.
        /// </summary>
        public LambdaExpression LambdaIgnoreOnDeleteMatchedAndConditionExpression
        {
            get { return IgnoreOnDeleteMatchedAndConditionLambda; }
            set
            {
                // The delete settings follow the same rule: one new state object and one queued
                // step per assignment, including repeated or null values.
                var state = new IgnoreOnDeleteMatchedConditionState();
                state.LambdaIgnoreOnDeleteMatchedAndConditionExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaIgnoreOnDeleteMatchedAndConditionExpression);
                IgnoreOnDeleteMatchedAndConditionLambda = state.LambdaIgnoreOnDeleteMatchedAndConditionExpressionValue;
            }
        }

        /// <summary>
        /// Used during a IgnoreOnDeleteMatchexOneNotCondition.
        /// </summary>
        public LambdaExpression LambdaIgnoreOnDeleteMatchedAndOneNotConditionExpression
        {
            get { return IgnoreOnDeleteMatchedAndOneNotConditionLambda; }
            set
            {
                var state = new IgnoreOnDeleteMatchedOneNotConditionState();
                state.LambdaIgnoreOnDeleteMatchedAndOneNotConditionExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaIgnoreOnDeleteMatchedAndOneNotConditionExpression);
                IgnoreOnDeleteMatchedAndOneNotConditionLambda = state.LambdaIgnoreOnDeleteMatchedAndOneNotConditionExpressionValue;
            }
        }

        /// <summary>
        /// Used during a IgnoreOnSynchronizeMatchedAndCondition.
        /// </summary>
        public LambdaExpression LambdaIgnoreOnSynchronizeMatchedAndConditionExpression
        {
            get { return IgnoreOnSynchronizeMatchedAndConditionLambda; }
            set
            {
                // The synchronize ignore settings are stored apart from the merge and delete ones,
                // so assigning one never changes another.
                var state = new IgnoreOnSynchronizeMatchedConditionState();
                state.LambdaIgnoreOnSynchronizeMatchedAndConditionExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaIgnoreOnSynchronizeMatchedAndConditionExpression);
                IgnoreOnSynchronizeMatchedAndConditionLambda = state.LambdaIgnoreOnSynchronizeMatchedAndConditionExpressionValue;
            }
        }

        /// <summary>
        /// Used during a IgnoreOnSynchronizeMatchedAndOneNotCondition.
        /// </summary>
        public LambdaExpression LambdaIgnoreOnSynchronizeMatchedAndOneNotConditionExpression
        {
            get { return IgnoreOnSynchronizeMatchedAndOneNotConditionLambda; }
            set
            {
                var state = new IgnoreOnSynchronizeMatchedOneNotConditionState();
                state.LambdaIgnoreOnSynchronizeMatchedAndOneNotConditionExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaIgnoreOnSynchronizeMatchedAndOneNotConditionExpression);
                IgnoreOnSynchronizeMatchedAndOneNotConditionLambda = state.LambdaIgnoreOnSynchronizeMatchedAndOneNotConditionExpressionValue;
            }
        }

        /// <summary>
        /// Used during a CoalesceOnMergeUpdate.
        /// If a destination data value already exists, the expression result will keep the destination value.
        /// Otherwise, the expression will use the input value to set the destination value.
        /// </summary>
        public LambdaExpression LambdaCoalesceOnMergeUpdateExpression
        {
            get { return CoalesceOnMergeUpdateLambda; }
            set
            {
                // Each coalesce setting for merge, synchronize and update has its own field and
                // queued step. Setting it for merge does not apply it to synchronize or update.
                var state = new CoalesceOnMergeUpdateState();
                state.LambdaCoalesceOnMergeUpdateExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaCoalesceOnMergeUpdateExpression);
                CoalesceOnMergeUpdateLambda = state.LambdaCoalesceOnMergeUpdateExpressionValue;
            }
        }

        /// <summary>
        /// Used during a CoalesceDestinationOnMergeUpdate.
        /// If a destination data value already exists, the expression result will set the destination value.
        /// Otherwise, the expression will use keep the destination null value .
        /// </summary>
        public LambdaExpression LambdaCoalesceDestinationOnMergeUpdateExpression
        {
            get { return CoalesceDestinationOnMergeUpdateLambda; }
            set
            {
                // The destination variant is stored apart from the plain coalesce setting, so both
                // can be queued for the same run.
                var state = new CoalesceDestinationOnMergeUpdateState();
                state.LambdaCoalesceDestinationOnMergeUpdateExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaCoalesceDestinationOnMergeUpdateExpression);
                CoalesceDestinationOnMergeUpdateLambda = state.LambdaCoalesceDestinationOnMergeUpdateExpressionValue;
            }
        }

        /// <summary>
        /// Used during a CoalesceOnSynchronizeUpdate.
        /// If a destination data value already exists, the expression result will keep the destination value.
        /// Otherwise, the expression will use the input value to set the destination value.
        /// </summary>
        public LambdaExpression LambdaCoalesceOnSynchronizeUpdateExpression
        {
            get { return CoalesceOnSynchronizeUpdateLambda; }
            set
            {
                var state = new CoalesceOnSynchronizeUpdateState();
                state.LambdaCoalesceOnSynchronizeUpdateExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaCoalesceOnSynchronizeUpdateExpression);
                CoalesceOnSynchronizeUpdateLambda = state.LambdaCoalesceOnSynchronizeUpdateExpressionValue;
            }
        }

        /// <summary>
        /// Used during a CoalesceDestinationOnSynchronizeUpdate.
        /// If a destination data value already exists, the expression result will set the destination value.
        /// Otherwise, the expression will use keep the destination null value .
        /// </summary>
        public LambdaExpression LambdaCoalesceDestinationOnSynchronizeUpdateExpression
        {
            get { return CoalesceDestinationOnSynchronizeUpdateLambda; }
            set
            {
                var state = new CoalesceDestinationOnSynchronizeUpdateState();
                state.LambdaCoalesceDestinationOnSynchronizeUpdateExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaCoalesceDestinationOnSynchronizeUpdateExpression);
                CoalesceDestinationOnSynchronizeUpdateLambda = state.LambdaCoalesceDestinationOnSynchronizeUpdateExpressionValue;
            }
        }

        /// <summary>
        /// Used during a CoalesceOnUpdate.
        /// If a destination data value already exists, the expression result will keep the destination value.
        /// Otherwise, the expression will use the input value to set the destination value.
        /// </summary>
        public LambdaExpression LambdaCoalesceOnUpdateExpression
        {
            get { return CoalesceOnUpdateLambda; }
            set
            {
                var state = new CoalesceOnUpdateState();
                state.LambdaCoalesceOnUpdateExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaCoalesceOnUpdateExpression);
                CoalesceOnUpdateLambda = state.LambdaCoalesceOnUpdateExpressionValue;
            }
        }

        /// <summary>
        /// Used during a CoalesceDestinationOnUpdate.
        /// If a destination data value already exists, the expression result will set the destination value.
        /// Otherwise, the expression will use keep the destination null value .
        /// </summary>
        public LambdaExpression LambdaCoalesceDestinationOnUpdateExpression
        {
            get { return CoalesceDestinationOnUpdateLambda; }
            set
            {
                var state = new CoalesceDestinationOnUpdateState();
                state.LambdaCoalesceDestinationOnUpdateExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaCoalesceDestinationOnUpdateExpression);
                CoalesceDestinationOnUpdateLambda = state.LambdaCoalesceDestinationOnUpdateExpressionValue;
            }
        }

        /// <summary>
        /// Used during a MergeOnMergeUpdate to specify a input data value different
        /// than what is currently in memory if any.
        /// </summary>
        public LambdaExpression LambdaOnMergeUpdateInputExpression
        {
            get { return OnMergeUpdateInputLambda; }
            set
            {
                // The merge update input setting is kept apart from the merge insert input
                // setting. An operation gets one only if that property was assigned.
                var state = new LambdaOnMergeUpdateInputExpressionSetter();
                state.LambdaOnMergeUpdateInputExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaOnMergeUpdateInputExpression);
                OnMergeUpdateInputLambda = state.LambdaOnMergeUpdateInputExpressionValue;
            }
        }

        /// <summary>
        /// Used during a MergeOnMergeInsert to specify a input data value different
        /// than what is currently in memory if any.
        /// </summary>
        public LambdaExpression LambdaOnMergeInsertInputExpression
        {
            get { return OnMergeInsertInputLambda; }
            set
            {
                var state = new LambdaOnMergeInsertInputExpressionSetter();
                state.LambdaOnMergeInsertInputExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaOnMergeInsertInputExpression);
                OnMergeInsertInputLambda = state.LambdaOnMergeInsertInputExpressionValue;
            }
        }

        /// <summary>
        /// Used to specify a value for a specific column in staging table that is computed with a formula
        /// with the help of database computed columns like ID.
        /// </summary>
        public LambdaExpression LambdaColumnStagingTableFormulaExpression
        {
            get { return ColumnStagingTableFormulaLambda; }
            set
            {
                // The staging formula is queued like the other settings. The getter returns only
                // the most recent formula, even when several steps are queued.
                var state = new ColumnStagingTableFormulaState();
                state.LambdaColumnStagingTableFormulaExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaColumnStagingTableFormulaExpression);
                ColumnStagingTableFormulaLambda = state.LambdaColumnStagingTableFormulaExpressionValue;
            }
        }

        /// <summary>
        /// Used during a SyncrhonizeUpdate to specify a input data value different
        /// than what is currently in memory if any.
        /// </summary>
        public LambdaExpression LambdaOnSynchronizeUpdateInputExpression
        {
            get { return OnSynchronizeUpdateInputLambda; }
            set
            {
                // The synchronize update and insert inputs use separate fields and separate queued
                // steps. Assigning one leaves the other unchanged.
                var state = new LambdaOnSynchronizeUpdateInputExpressionSetter();
                state.LambdaOnSynchronizeUpdateInputExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaOnSynchronizeUpdateInputExpression);
                OnSynchronizeUpdateInputLambda = state.LambdaOnSynchronizeUpdateInputExpressionValue;
            }
        }

        /// <summary>
        /// Used during a SynchronizeInsert to specify a input data value different
        /// than what is currently in memory if any.
        /// </summary>
        public LambdaExpression LambdaOnSynchronizeInsertInputExpression
        {
            get { return OnSynchronizeInsertInputLambda; }
            set
            {
                var state = new LambdaOnSynchronizeInsertInputExpressionSetter();
                state.LambdaOnSynchronizeInsertInputExpressionValue = value;
                PendingActions.Add(state.ApplyLambdaOnSynchronizeInsertInputExpression);
                OnSynchronizeInsertInputLambda = state.LambdaOnSynchronizeInsertInputExpressionValue;
            }
        }

        /// <summary>
        /// Used during BulkUpdate
        /// </summary>
        public Expression<Func<object, object>> ColumnInputExpression
        {
            // The value is stored as a LambdaExpression and cast back on read. A null field gives
            // null. A stored lambda of any other delegate shape throws InvalidCastException here.
            get { return (Expression<Func<object, object>>)ColumnInputLambda; }
            set
            {
                // This setting follows the same queue-then-store order as the lambda settings
                // above. Only the typed Expression<Func<object, object>> can reach the field
                // through this setter.
                var state = new ColumnInputExpressionSetter();
                state.ColumnInputExpressionValue = value;
                PendingActions.Add(state.ApplyColumnInputExpression);
                ColumnInputLambda = state.ColumnInputExpressionValue;
            }
        }

        /// <summary>
        /// Used during BulkUpdate
        /// </summary>
        public Expression<Func<object, object>> ColumnInputOutputExpression
        {
            // The cast carries the same rule as ColumnInputExpression: null reads back as null,
            // and any lambda not typed Func<object, object> throws on read.
            get { return (Expression<Func<object, object>>)ColumnInputOutputLambda; }
            set
            {
                // A new state object per assignment keeps this queued step separate from
                // ColumnInputExpression and from earlier assignments of this property.
                var state = new ColumnInputOutputExpressionSetter();
                state.ColumnInputOutputExpressionValue = value;
                PendingActions.Add(state.ApplyColumnInputOutputExpression);
                ColumnInputOutputLambda = state.ColumnInputOutputExpressionValue;
            }
        }
    }
}
