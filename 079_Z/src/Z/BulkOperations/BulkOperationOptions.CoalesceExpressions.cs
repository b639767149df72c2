using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Z.BulkOperations
{
    /// <summary>
    /// An options class
    /// </summary>
    public partial class BulkOperationOptions : IDisposable
    {
        /// <summary>
        /// Expression used to ignore input on merge when the following equals true => matched and one not is true.
        /// <para>Ex: matched and !one</para>
        /// </summary>
        public Expression<Func<object, object>> IgnoreOnMergeMatchedAndOneNotConditionExpression
        {
            // The getter casts the stored field back to the expression type. A null field comes
            // back as null, because a reference cast of null does not throw.
            get { return (Expression<Func<object, object>>)IgnoreOnMergeMatchedAndOneNotConditionLambda; }
            set
            {
                // A fresh setter is created on every assignment, so each queued action keeps the
                // value from its own assignment. Later assignments never change an action that is
                // already queued.
                var setter = new IgnoreOnMergeMatchedAndOneNotConditionExpressionSetter();
                // The stored field is read back from the setter rather than assigned from value
                // directly. This keeps the getter and the queued action working from the same
                // setter state.
                setter.IgnoreOnMergeMatchedAndOneNotConditionExpressionValue = value;
                // The field is updated at once, so the getter shows the new expression before any
                // queued action has been applied to a BulkOperation.
                IgnoreOnMergeMatchedAndOneNotConditionLambda = setter.IgnoreOnMergeMatchedAndOneNotConditionExpressionValue;
                // Every assignment adds one more action and never replaces an earlier one. Setting
                // this property twice leaves two actions in PendingActions, in assignment order.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyIgnoreOnMergeMatchedAndOneNotConditionExpression));
            }
        }

        /// <summary>
        /// Expression used to ignore input on delete when the following equals true => matched (and) condition is true.
        /// <para>Ex: matched and condition</para>
        /// </summary>
        public Expression<Func<object, object>> IgnoreOnDeleteMatchedAndConditionExpression
        {
            get { return (Expression<Func<object, object>>)IgnoreOnDeleteMatchedAndConditionLambda; }
            set
            {
                var setter = new IgnoreOnDeleteMatchedAndConditionExpressionSetter();
                setter.IgnoreOnDeleteMatchedAndConditionExpressionValue = value;
                IgnoreOnDeleteMatchedAndConditionLambda = setter.IgnoreOnDeleteMatchedAndConditionExpressionValue;
                // This follows the same rule as the merge setter: each assignment, including one
                // of null, queues its own action bound to that assignment's setter.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyIgnoreOnDeleteMatchedAndConditionExpression));
            }
        }

        /// <summary>
        /// Expression used to ignore input on delete when the following equals true => matched and one not is true.
        /// <para>Ex: matched and !one</para>
        /// </summary>
        public Expression<Func<object, object>> IgnoreOnDeleteMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<object, object>>)IgnoreOnDeleteMatchedAndOneNotConditionLambda; }
            set
            {
                var setter = new IgnoreOnDeleteMatchedAndOneNotConditionExpressionSetter();
                setter.IgnoreOnDeleteMatchedAndOneNotConditionExpressionValue = value;
                IgnoreOnDeleteMatchedAndOneNotConditionLambda = setter.IgnoreOnDeleteMatchedAndOneNotConditionExpressionValue;
                // Each assignment adds one more action here, so repeated assignments stay queued
                // in order.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyIgnoreOnDeleteMatchedAndOneNotConditionExpression));
            }
        }

        /// <summary>
        /// Expression used to ignore input on update when the following equals true => matched (and) condition is true.
        /// <para>Ex: matched and condition</para>
        /// </summary>
        public Expression<Func<object, object>> IgnoreOnUpdateMatchedAndConditionExpression
        {
            get { return (Expression<Func<object, object>>)IgnoreOnUpdateMatchedAndConditionLambda; }
            set
            {
                var setter = new IgnoreOnUpdateMatchedAndConditionExpressionSetter();
                setter.IgnoreOnUpdateMatchedAndConditionExpressionValue = value;
                IgnoreOnUpdateMatchedAndConditionLambda = setter.IgnoreOnUpdateMatchedAndConditionExpressionValue;
                // As with the other ignore conditions, every set queues a separate action rather
                // than overwriting a queued one.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyIgnoreOnUpdateMatchedAndConditionExpression));
            }
        }

        /// <summary>
        /// Expression used to ignore input on update when the following equals true => matched and one not is true.
        /// <para>Ex: matched and !one</para>
        /// </summary>
        public Expression<Func<object, object>> IgnoreOnUpdateMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<object, object>>)IgnoreOnUpdateMatchedAndOneNotConditionLambda; }
            set
            {
                var setter = new IgnoreOnUpdateMatchedAndOneNotConditionExpressionSetter();
                setter.IgnoreOnUpdateMatchedAndOneNotConditionExpressionValue = value;
                IgnoreOnUpdateMatchedAndOneNotConditionLambda = setter.IgnoreOnUpdateMatchedAndOneNotConditionExpressionValue;
                // Each assignment adds one more action, in assignment order.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyIgnoreOnUpdateMatchedAndOneNotConditionExpression));
            }
        }

        /// <summary>
        /// Expression used to ignore input on synchronize when the following equals true => matched (and) condition is true.
        /// <para>Ex: matched and condition</para>
        /// </summary>
        public Expression<Func<object, object>> IgnoreOnSynchronizeMatchedAndConditionExpression
        {
            get { return (Expression<Func<object, object>>)IgnoreOnSynchronizeMatchedAndConditionLambda; }
            set
            {
                var setter = new IgnoreOnSynchronizeMatchedAndConditionExpressionSetter();
                setter.IgnoreOnSynchronizeMatchedAndConditionExpressionValue = value;
                IgnoreOnSynchronizeMatchedAndConditionLambda = setter.IgnoreOnSynchronizeMatchedAndConditionExpressionValue;
                // Each assignment adds one more action, in assignment order.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyIgnoreOnSynchronizeMatchedAndConditionExpression));
            }
        }


        /// <summary>
        /// Expression used to ignore input on synchronize when the following equals true => matched and one not is true.
        /// <para>Ex: matched and !one</para>
        /// </summary>
        public Expression<Func<object, object>> IgnoreOnSynchronizeMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<object, object>>)IgnoreOnSynchronizeMatchedAndOneNotConditionLambda; }
            set
            {
                var setter = new IgnoreOnSynchronizeMatchedAndOneNotConditionExpressionSetter();
                setter.IgnoreOnSynchronizeMatchedAndOneNotConditionExpressionValue = value;
                IgnoreOnSynchronizeMatchedAndOneNotConditionLambda = setter.IgnoreOnSynchronizeMatchedAndOneNotConditionExpressionValue;
                // Each assignment adds one more action, in assignment order.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyIgnoreOnSynchronizeMatchedAndOneNotConditionExpression));
            }
        }

        /// <summary>
        /// Define a source coalesce input to update on merge.
        /// </summary>
        public Expression<Func<object, object>> CoalesceOnMergeUpdateExpression
        {
            // The source coalesce expression is kept in its own Lambda field, apart from the
            // fields used by the ignore conditions.
            get { return (Expression<Func<object, object>>)CoalesceOnMergeUpdateLambda; }
            set
            {
                var setter = new CoalesceOnMergeUpdateExpressionSetter();
                setter.CoalesceOnMergeUpdateExpressionValue = value;
                CoalesceOnMergeUpdateLambda = setter.CoalesceOnMergeUpdateExpressionValue;
                // One action is queued per assignment, so clearing this with null still adds an
                // action to the list.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyCoalesceOnMergeUpdateExpression));
            }
        }

        /// <summary>
        /// Define a destination coalesce input to update on merge.
        /// </summary>
        public Expression<Func<object, object>> CoalesceDestinationOnMergeUpdateExpression
        {
            // The destination coalesce field is separate from the source field above, so merge can
            // carry both at the same time.
            get { return (Expression<Func<object, object>>)CoalesceDestinationOnMergeUpdateLambda; }
            set
            {
                var setter = new CoalesceDestinationOnMergeUpdateExpressionSetter();
                setter.CoalesceDestinationOnMergeUpdateExpressionValue = value;
                CoalesceDestinationOnMergeUpdateLambda = setter.CoalesceDestinationOnMergeUpdateExpressionValue;
                // One action is queued per assignment of the destination coalesce.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyCoalesceDestinationOnMergeUpdateExpression));
            }
        }

        /// <summary>
        /// Define a source coalesce input to update on synchronize.
        /// </summary>
        public Expression<Func<object, object>> CoalesceOnSynchronizeUpdateExpression
        {
            get { return (Expression<Func<object, object>>)CoalesceOnSynchronizeUpdateLambda; }
            set
            {
                var setter = new CoalesceOnSynchronizeUpdateExpressionSetter();
                setter.CoalesceOnSynchronizeUpdateExpressionValue = value;
                CoalesceOnSynchronizeUpdateLambda = setter.CoalesceOnSynchronizeUpdateExpressionValue;
                // One action is queued per assignment, using the setter created on that same
                // assignment.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyCoalesceOnSynchronizeUpdateExpression));
            }
        }

        /// <summary>
        /// Define a destination coalesce input to update on synchronize.
        /// </summary>
        public Expression<Func<object, object>> CoalesceDestinationOnSynchronizeUpdateExpression
        {
            get { return (Expression<Func<object, object>>)CoalesceDestinationOnSynchronizeUpdateLambda; }
            set
            {
                var setter = new CoalesceDestinationOnSynchronizeUpdateExpressionSetter();
                setter.CoalesceDestinationOnSynchronizeUpdateExpressionValue = value;
                CoalesceDestinationOnSynchronizeUpdateLambda = setter.CoalesceDestinationOnSynchronizeUpdateExpressionValue;
                // One action is queued per assignment, using the setter created on that same
                // assignment.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyCoalesceDestinationOnSynchronizeUpdateExpression));
            }
        }

        /// <summary>
        /// Define a source coalesce input to update on update.
        /// </summary>
        public Expression<Func<object, object>> CoalesceOnUpdateExpression
        {
            get { return (Expression<Func<object, object>>)CoalesceOnUpdateLambda; }
            set
            {
                var setter = new CoalesceOnUpdateExpressionSetter();
                setter.CoalesceOnUpdateExpressionValue = value;
                CoalesceOnUpdateLambda = setter.CoalesceOnUpdateExpressionValue;
                // One action is queued per assignment, using the setter created on that same
                // assignment.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyCoalesceOnUpdateExpression));
            }
        }

        /// <summary>
        /// Define a destination coalesce input to update on update.
        /// </summary>
        public Expression<Func<object, object>> CoalesceDestinationOnUpdateExpression
        {
            get { return (Expression<Func<object, object>>)CoalesceDestinationOnUpdateLambda; }
            set
            {
                var setter = new CoalesceDestinationOnUpdateExpressionSetter();
                setter.CoalesceDestinationOnUpdateExpressionValue = value;
                CoalesceDestinationOnUpdateLambda = setter.CoalesceDestinationOnUpdateExpressionValue;
                // One action is queued per assignment, using the setter created on that same
                // assignment.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyCoalesceDestinationOnUpdateExpression));
            }
        }

        /// <summary>
        /// Define a set input columns to update on merge.
        /// </summary>
        public Expression<Func<object, object>> OnMergeUpdateInputExpression
        {
            get { return (Expression<Func<object, object>>)OnMergeUpdateInputLambda; }
            set
            {
                var setter = new OnMergeUpdateInputExpressionSetter();
                setter.OnMergeUpdateInputExpressionValue = value;
                OnMergeUpdateInputLambda = setter.OnMergeUpdateInputExpressionValue;
                // The merge update input columns are queued apart from the merge insert columns
                // below. Setting one never touches the other.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyOnMergeUpdateInputExpression));
            }
        }

        /// <summary>
        /// Define a set input columns to insert on merge.
        /// </summary>
        public Expression<Func<object, object>> OnMergeInsertInputExpression
        {
            get { return (Expression<Func<object, object>>)OnMergeInsertInputLambda; }
            set
            {
                var setter = new OnMergeInsertInputExpressionSetter();
                setter.OnMergeInsertInputExpressionValue = value;
                OnMergeInsertInputLambda = setter.OnMergeInsertInputExpressionValue;
                // Each insert-input assignment adds its own action.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyOnMergeInsertInputExpression));
            }
        }

        /// <summary>
        /// Define a set input columns to update on synchronize.
        /// </summary>
        public Expression<Func<object, object>> OnSynchronizeUpdateInputExpression
        {
            get { return (Expression<Func<object, object>>)OnSynchronizeUpdateInputLambda; }
            set
            {
                var setter = new OnSynchronizeUpdateInputExpressionSetter();
                setter.OnSynchronizeUpdateInputExpressionValue = value;
                OnSynchronizeUpdateInputLambda = setter.OnSynchronizeUpdateInputExpressionValue;
                // Synchronize update and insert inputs use different fields and different setters,
                // so each keeps its own value.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyOnSynchronizeUpdateInputExpression));
            }
        }

        /// <summary>
        /// Define a set input columns to insert on synchronize.
        /// </summary>
        public Expression<Func<object, object>> OnSynchronizeInsertInputExpression
        {
            get { return (Expression<Func<object, object>>)OnSynchronizeInsertInputLambda; }
            set
            {
                var setter = new OnSynchronizeInsertInputExpressionSetter();
                setter.OnSynchronizeInsertInputExpressionValue = value;
                OnSynchronizeInsertInputLambda = setter.OnSynchronizeInsertInputExpressionValue;
                // Each insert-input assignment adds its own action.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyOnSynchronizeInsertInputExpression));
            }
        }

        /// <summary>
        /// Defines a formula to use when copying to destination table.
        /// <para>Used when a column value need to be modified before creating the records on destination.</para>
        /// <para>Also, this formula is only used on the staging table, the initial input object remain unchanged.</para>
        /// </summary>
        public Expression<Func<object, object>> ColumnStagingTableFormulaExpression
        {
            // The getter returns only the stored formula. The input objects are not changed here;
            // the summary says the formula affects only the staging table.
            get { return (Expression<Func<object, object>>)ColumnStagingTableFormulaLambda; }
            set
            {
                var setter = new ColumnStagingTableFormulaExpressionSetter();
                setter.ColumnStagingTableFormulaExpressionValue = value;
                ColumnStagingTableFormulaLambda = setter.ColumnStagingTableFormulaExpressionValue;
                // One action is queued per assignment of the formula.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyColumnStagingTableFormulaExpression));
            }
        }

        /// <summary>
        /// Defines the column mapping.
        /// </summary>
        public List<ColumnMapping> ColumnMappings
        {
            // The getter returns the stored list itself. Editing that list after assignment does
            // not queue a new action; only assigning the property does.
            get { return ColumnMappingsValue; }
            set
            {
                var setter = new ColumnMappingsSetter();
                setter.ColumnMappingsValue = value;
                ColumnMappingsValue = setter.ColumnMappingsValue;
                // This action is bound to the list given to the setter on this assignment.
                // Assigning a new list queues another action rather than replacing this one.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyColumnMappings));
            }
        }

        /// <summary>
        /// Determines whether to use the merge update coalesce.
        /// </summary>
        /// <value>The on merge update use coalesce.</value>
        public bool OnMergeUpdateUseCoalesce
        {
            // This flag is kept alongside the coalesce expressions. It defaults to false until it
            // is set.
            get { return OptionFlag041; }
            set
            {
                var setter = new OnMergeUpdateUseCoalesceSetter();
                setter.OnMergeUpdateUseCoalesceValue = value;
                OptionFlag041 = setter.OnMergeUpdateUseCoalesceValue;
                // Setting the flag to false still queues an action, so an explicit false is passed
                // on just like true.
                PendingActions.Add(new Action<BulkOperation>(setter.ApplyOnMergeUpdateUseCoalesce));
            }
        }
    }
}
