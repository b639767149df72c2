using System;
using System.Data.Common;
using System.Linq.Expressions;

namespace Z.BulkOperations
{
    /// <summary>
    ///     Represents the options of a bulk operation.
    /// </summary>
    public partial class BulkOperationOptions : IDisposable
    {
        #region Property

        /// <summary>
        /// These fields back the public expression properties below. Each property's getter casts
        /// its field back to Expression&lt;Func&lt;object, object&gt;&gt;. Each field is named after
        /// the property it backs: IgnoreColumnOutputLambda backs IgnoreColumnOutputExpression, and
        /// so on.
        /// </summary>
        internal LambdaExpression ColumnOutputLambda;
        internal LambdaExpression ColumnPrimaryKeyLambda;
        internal LambdaExpression ColumnSynchronizeDeleteKeySubsetLambda;
        internal LambdaExpression IgnoreColumnOutputLambda;
        internal LambdaExpression IgnoreOnMergeInsertLambda;
        internal LambdaExpression IgnoreOnMergeUpdateLambda;
        internal LambdaExpression IgnoreOnSynchronizeInsertLambda;
        internal LambdaExpression IgnoreOnSynchronizeUpdateLambda;
        internal LambdaExpression IgnoreOnInsertLambda;
        internal LambdaExpression IgnoreOnUpdateLambda;
        internal LambdaExpression MergeMatchedAndConditionLambda;
        internal LambdaExpression MergeMatchedAndOneNotConditionLambda;
        internal LambdaExpression UpdateMatchedAndConditionLambda;
        internal LambdaExpression UpdateMatchedAndOneNotConditionLambda;
        internal LambdaExpression DeleteMatchedAndConditionLambda;
        internal LambdaExpression DeleteMatchedAndOneNotConditionLambda;
        internal LambdaExpression SynchronizeMatchedAndConditionLambda;
        internal LambdaExpression SynchronizeMatchedAndOneNotConditionLambda;
        internal LambdaExpression IgnoreOnMergeMatchedAndConditionLambda;

        /// <summary>
        ///     Gets or sets the column output expression.
        /// </summary>
        /// <value>
        ///     The column output expression.
        /// </value>
        public Expression<Func<object, object>> ColumnOutputExpression
        {
            // The cast throws InvalidCastException if the field holds a lambda of another delegate
            // type. A null field simply reads back as null.
            get { return (Expression<Func<object, object>>) ColumnOutputLambda; }
            set
            {
                // Setting the value does not change the operation right away. The value is held in
                // a setter object, and a delegate bound to that object is queued in PendingActions
                // to run against a BulkOperation later. Each assignment creates a new setter
                // object, so every queued action keeps the value from its own assignment.
                var setter = new ColumnOutputExpressionSetter();
                setter.ColumnOutputExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyColumnOutputExpression;
                // The action is queued on every set, including a set to null. Assigning the
                // property twice leaves two actions in the list, and both run later in queue
                // order. Because the last one applied decides the outcome, the queue order
                // matters.
                PendingActions.Add(action);
                // The field is written from the setter's value after the action is queued, so the
                // getter returns that value even before any pending action runs. Keep this in step
                // with the queued value: if they differ, the getter reports something other than
                // what the operation receives.
                ColumnOutputLambda = setter.ColumnOutputExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the column primary key expression.
        /// </summary>
        /// <value>
        ///     The column primary key expression.
        /// </value>
        public Expression<Func<object, object>> ColumnPrimaryKeyExpression
        {
            get { return (Expression<Func<object, object>>) ColumnPrimaryKeyLambda; }
            set
            {
                // This follows the same pattern as ColumnOutputExpression. The value is queued for
                // later use on the BulkOperation and also kept in ColumnPrimaryKeyLambda so the
                // getter can read it back.
                var setter = new ColumnPrimaryKeyExpressionSetter();
                setter.ColumnPrimaryKeyExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyColumnPrimaryKeyExpression;
                PendingActions.Add(action);
                ColumnPrimaryKeyLambda = setter.ColumnPrimaryKeyExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the column synchronize delete key subset expression.
        /// </summary>
        /// <value>
        ///     The column synchronize delete key subset expression.
        /// </value>
        public Expression<Func<object, object>> ColumnSynchronizeDeleteKeySubsetExpression
        {
            get { return (Expression<Func<object, object>>) ColumnSynchronizeDeleteKeySubsetLambda; }
            set
            {
                // This follows the same queue-then-store pattern. The stored lambda is read back
                // by casting it to Expression<Func<object, object>>.
                var setter = new ColumnSynchronizeDeleteKeySubsetExpressionSetter();
                setter.ColumnSynchronizeDeleteKeySubsetExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyColumnSynchronizeDeleteKeySubsetExpression;
                PendingActions.Add(action);
                ColumnSynchronizeDeleteKeySubsetLambda = setter.ColumnSynchronizeDeleteKeySubsetExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the ignore column output expression.
        /// </summary>
        /// <value>
        ///     The ignore column output expression.
        /// </value>
        public Expression<Func<object, object>> IgnoreColumnOutputExpression
        {
            get { return (Expression<Func<object, object>>) IgnoreColumnOutputLambda; }
            set
            {
                // This is stored in IgnoreColumnOutputLambda.
                var setter = new IgnoreColumnOutputExpressionSetter();
                setter.IgnoreColumnOutputExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreColumnOutputExpression;
                PendingActions.Add(action);
                IgnoreColumnOutputLambda = setter.IgnoreColumnOutputExpressionValue;
            }
        }

        /// <summary>
        /// This is stored in IgnoreOnInsertLambda.
        /// </summary>
        public Expression<Func<object, object>> IgnoreOnInsertExpression
        {
            get { return (Expression<Func<object, object>>) IgnoreOnInsertLambda; }
            set
            {
                var setter = new IgnoreOnInsertExpressionSetter();
                setter.IgnoreOnInsertExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnInsertExpression;
                PendingActions.Add(action);
                IgnoreOnInsertLambda = setter.IgnoreOnInsertExpressionValue;
            }
        }

        /// <summary>
        /// This is stored in IgnoreOnUpdateLambda, beside the insert counterpart's
        /// IgnoreOnInsertLambda.
        /// </summary>
        public Expression<Func<object, object>> IgnoreOnUpdateExpression
        {
            get { return (Expression<Func<object, object>>) IgnoreOnUpdateLambda; }
            set
            {
                var setter = new IgnoreOnUpdateExpressionSetter();
                setter.IgnoreOnUpdateExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnUpdateExpression;
                PendingActions.Add(action);
                IgnoreOnUpdateLambda = setter.IgnoreOnUpdateExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the columns ignored during Merge bulk operation insert.
        /// </summary>
        /// <value>
        ///     The ignore on merge insert expression.
        /// </value>
        public Expression<Func<object, object>> IgnoreOnMergeInsertExpression
        {
            get { return (Expression<Func<object, object>>) IgnoreOnMergeInsertLambda; }
            set
            {
                // This is stored in IgnoreOnMergeInsertLambda. IgnoreOnMergeUpdateLambda holds the
                // matching update setting.
                var setter = new IgnoreOnMergeInsertExpressionSetter();
                setter.IgnoreOnMergeInsertExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnMergeInsertExpression;
                PendingActions.Add(action);
                IgnoreOnMergeInsertLambda = setter.IgnoreOnMergeInsertExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the columns ignored during Merge bulk operation update.
        /// </summary>
        /// <value>
        ///     The ignore on merge update expression.
        /// </value>
        public Expression<Func<object, object>> IgnoreOnMergeUpdateExpression
        {
            get { return (Expression<Func<object, object>>) IgnoreOnMergeUpdateLambda; }
            set
            {
                // This is stored in IgnoreOnMergeUpdateLambda. It pairs with
                // IgnoreOnMergeInsertExpression in IgnoreOnMergeInsertLambda.
                var setter = new IgnoreOnMergeUpdateExpressionSetter();
                setter.IgnoreOnMergeUpdateExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnMergeUpdateExpression;
                PendingActions.Add(action);
                IgnoreOnMergeUpdateLambda = setter.IgnoreOnMergeUpdateExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the columns ignored during Synchronize bulk operation insert.
        /// </summary>
        /// <value>
        ///     The ignore on Synchronize insert expression.
        /// </value>
        public Expression<Func<object, object>> IgnoreOnSynchronizeInsertExpression
        {
            get { return (Expression<Func<object, object>>) IgnoreOnSynchronizeInsertLambda; }
            set
            {
                // This is stored in IgnoreOnSynchronizeInsertLambda. IgnoreOnSynchronizeUpdateLambda
                // holds the matching update setting.
                var setter = new IgnoreOnSynchronizeInsertExpressionSetter();
                setter.IgnoreOnSynchronizeInsertExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnSynchronizeInsertExpression;
                PendingActions.Add(action);
                IgnoreOnSynchronizeInsertLambda = setter.IgnoreOnSynchronizeInsertExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the columns ignored during Synchronize bulk operation update.
        /// </summary>
        /// <value>
        ///     The ignore on Synchronize update expression.
        /// </value>
        public Expression<Func<object, object>> IgnoreOnSynchronizeUpdateExpression
        {
            get { return (Expression<Func<object, object>>) IgnoreOnSynchronizeUpdateLambda; }
            set
            {
                // This is stored in IgnoreOnSynchronizeUpdateLambda. It pairs with
                // IgnoreOnSynchronizeInsertExpression in IgnoreOnSynchronizeInsertLambda.
                var setter = new IgnoreOnSynchronizeUpdateExpressionSetter();
                setter.IgnoreOnSynchronizeUpdateExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnSynchronizeUpdateExpression;
                PendingActions.Add(action);
                IgnoreOnSynchronizeUpdateLambda = setter.IgnoreOnSynchronizeUpdateExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the merge matched and condition expression.
        /// </summary>
        /// <value>
        ///     The merge matched and condition expression.
        /// </value>
        public Expression<Func<object, object>> MergeMatchedAndConditionExpression
        {
            get { return (Expression<Func<object, object>>) MergeMatchedAndConditionLambda; }
            set
            {
                // This is stored in MergeMatchedAndConditionLambda. The "one not" variant uses
                // MergeMatchedAndOneNotConditionLambda.
                var setter = new MergeMatchedAndConditionExpressionSetter();
                setter.MergeMatchedAndConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyMergeMatchedAndConditionExpression;
                PendingActions.Add(action);
                MergeMatchedAndConditionLambda = setter.MergeMatchedAndConditionExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the merge matched and one not condition expression.
        /// </summary>
        /// <value>
        ///     The merge matched and one not condition expression.
        /// </value>
        public Expression<Func<object, object>> MergeMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<object, object>>) MergeMatchedAndOneNotConditionLambda; }
            set
            {
                // This is stored in MergeMatchedAndOneNotConditionLambda. It is queued on its own,
                // independently of the plain matched-and condition in MergeMatchedAndConditionLambda.
                var setter = new MergeMatchedAndOneNotConditionExpressionSetter();
                setter.MergeMatchedAndOneNotConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyMergeMatchedAndOneNotConditionExpression;
                PendingActions.Add(action);
                MergeMatchedAndOneNotConditionLambda = setter.MergeMatchedAndOneNotConditionExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the update matched and condition expression.
        /// </summary>
        /// <value>
        ///     The update matched and condition expression.
        /// </value>
        public Expression<Func<object, object>> UpdateMatchedAndConditionExpression
        {
            get { return (Expression<Func<object, object>>) UpdateMatchedAndConditionLambda; }
            set
            {
                // This is stored in UpdateMatchedAndConditionLambda. The "one not" variant uses
                // UpdateMatchedAndOneNotConditionLambda.
                var setter = new UpdateMatchedAndConditionExpressionSetter();
                setter.UpdateMatchedAndConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyUpdateMatchedAndConditionExpression;
                PendingActions.Add(action);
                UpdateMatchedAndConditionLambda = setter.UpdateMatchedAndConditionExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the update matched and one not condition expression.
        /// </summary>
        /// <value>
        ///     The update matched and one not condition expression.
        /// </value>
        public Expression<Func<object, object>> UpdateMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<object, object>>) UpdateMatchedAndOneNotConditionLambda; }
            set
            {
                // This is stored in UpdateMatchedAndOneNotConditionLambda. It is a separate queued action from
                // the plain update condition in UpdateMatchedAndConditionLambda.
                var setter = new UpdateMatchedAndOneNotConditionExpressionSetter();
                setter.UpdateMatchedAndOneNotConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyUpdateMatchedAndOneNotConditionExpression;
                PendingActions.Add(action);
                UpdateMatchedAndOneNotConditionLambda = setter.UpdateMatchedAndOneNotConditionExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the delete matched and condition expression.
        /// </summary>
        /// <value>
        ///     The delete matched and condition expression.
        /// </value>
        public Expression<Func<object, object>> DeleteMatchedAndConditionExpression
        {
            get { return (Expression<Func<object, object>>) DeleteMatchedAndConditionLambda; }
            set
            {
                // This is stored in DeleteMatchedAndConditionLambda. The "one not" variant uses
                // DeleteMatchedAndOneNotConditionLambda.
                var setter = new DeleteMatchedAndConditionExpressionSetter();
                setter.DeleteMatchedAndConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyDeleteMatchedAndConditionExpression;
                PendingActions.Add(action);
                DeleteMatchedAndConditionLambda = setter.DeleteMatchedAndConditionExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the delete matched and one not condition expression.
        /// </summary>
        /// <value>
        ///     The delete matched and one not condition expression.
        /// </value>
        public Expression<Func<object, object>> DeleteMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<object, object>>) DeleteMatchedAndOneNotConditionLambda; }
            set
            {
                // This is stored in DeleteMatchedAndOneNotConditionLambda.
                var setter = new DeleteMatchedAndOneNotConditionExpressionSetter();
                setter.DeleteMatchedAndOneNotConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyDeleteMatchedAndOneNotConditionExpression;
                PendingActions.Add(action);
                DeleteMatchedAndOneNotConditionLambda = setter.DeleteMatchedAndOneNotConditionExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the synchronize matched and condition expression.
        /// </summary>
        /// <value>
        ///     The synchronize matched and condition expression.
        /// </value>
        public Expression<Func<object, object>> SynchronizeMatchedAndConditionExpression
        {
            get { return (Expression<Func<object, object>>) SynchronizeMatchedAndConditionLambda; }
            set
            {
                var setter = new SynchronizeMatchedAndConditionExpressionSetter();
                setter.SynchronizeMatchedAndConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplySynchronizeMatchedAndConditionExpression;
                PendingActions.Add(action);
                SynchronizeMatchedAndConditionLambda = setter.SynchronizeMatchedAndConditionExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the synchronize matched and one not condition expression.
        /// </summary>
        /// <value>
        ///     The synchronize matched and one not condition expression.
        /// </value>
        public Expression<Func<object, object>> SynchronizeMatchedAndOneNotConditionExpression
        {
            get { return (Expression<Func<object, object>>) SynchronizeMatchedAndOneNotConditionLambda; }
            set
            {
                // This is stored in a named field, SynchronizeMatchedAndOneNotConditionLambda. It
                // is queued separately from SynchronizeMatchedAndConditionExpression.
                var setter = new SynchronizeMatchedAndOneNotConditionExpressionSetter();
                setter.SynchronizeMatchedAndOneNotConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplySynchronizeMatchedAndOneNotConditionExpression;
                PendingActions.Add(action);
                SynchronizeMatchedAndOneNotConditionLambda = setter.SynchronizeMatchedAndOneNotConditionExpressionValue;
            }
        }

        /// <summary>
        ///     Gets or sets the ignore on merge matched and condition expression.
        /// </summary>
        /// <value>
        ///     The ignore on merge matched and condition expression.
        /// </value>
        public Expression<Func<object, object>> IgnoreOnMergeMatchedAndConditionExpression
        {
            get { return (Expression<Func<object, object>>) IgnoreOnMergeMatchedAndConditionLambda; }
            set
            {
                // This is stored in IgnoreOnMergeMatchedAndConditionLambda. As with every property
                // here, each assignment adds another pending action rather than replacing an
                // earlier one.
                var setter = new IgnoreOnMergeMatchedAndConditionExpressionSetter();
                setter.IgnoreOnMergeMatchedAndConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnMergeMatchedAndConditionExpression;
                PendingActions.Add(action);
                IgnoreOnMergeMatchedAndConditionLambda = setter.IgnoreOnMergeMatchedAndConditionExpressionValue;
            }
        }

        #endregion
    }
}
