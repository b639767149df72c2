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
        /// its field back to Expression&lt;Func&lt;object, object&gt;&gt;. The numbered fields are
        /// not used in numeric order: 06 backs IgnoreColumnOutputExpression, 07 to 10 back the
        /// Merge and Synchronize ignore properties, 11 and 12 back IgnoreOnInsert and
        /// IgnoreOnUpdate, and 13 to 18 back the matched-condition properties. Check the property,
        /// not the number, before reusing a field.
        /// </summary>
        internal LambdaExpression ColumnOutputLambda;
        internal LambdaExpression ColumnPrimaryKeyLambda;
        internal LambdaExpression ColumnSynchronizeDeleteKeySubsetLambda;
        internal LambdaExpression CustomMappingExpression06;
        internal LambdaExpression CustomMappingExpression07;
        internal LambdaExpression CustomMappingExpression08;
        internal LambdaExpression CustomMappingExpression09;
        internal LambdaExpression CustomMappingExpression10;
        internal LambdaExpression CustomMappingExpression11;
        internal LambdaExpression CustomMappingExpression12;
        internal LambdaExpression CustomMappingExpression13;
        internal LambdaExpression CustomMappingExpression14;
        internal LambdaExpression CustomMappingExpression15;
        internal LambdaExpression CustomMappingExpression16;
        internal LambdaExpression CustomMappingExpression17;
        internal LambdaExpression CustomMappingExpression18;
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
            get { return (Expression<Func<object, object>>) CustomMappingExpression06; }
            set
            {
                // This is stored in CustomMappingExpression06, not in a field named after the
                // property.
                var setter = new IgnoreColumnOutputExpressionSetter();
                setter.IgnoreColumnOutputExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreColumnOutputExpression;
                PendingActions.Add(action);
                CustomMappingExpression06 = setter.IgnoreColumnOutputExpressionValue;
            }
        }

        /// <summary>
        /// This is stored in CustomMappingExpression11. The number is out of sequence with the
        /// merge and synchronize ignore fields, which use 07 to 10.
        /// </summary>
        public Expression<Func<object, object>> IgnoreOnInsertExpression
        {
            get { return (Expression<Func<object, object>>) CustomMappingExpression11; }
            set
            {
                var setter = new IgnoreOnInsertExpressionSetter();
                setter.IgnoreOnInsertExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnInsertExpression;
                PendingActions.Add(action);
                CustomMappingExpression11 = setter.IgnoreOnInsertExpressionValue;
            }
        }

        /// <summary>
        /// This is stored in CustomMappingExpression12, right after the insert counterpart's field
        /// 11.
        /// </summary>
        public Expression<Func<object, object>> IgnoreOnUpdateExpression
        {
            get { return (Expression<Func<object, object>>) CustomMappingExpression12; }
            set
            {
                var setter = new IgnoreOnUpdateExpressionSetter();
                setter.IgnoreOnUpdateExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnUpdateExpression;
                PendingActions.Add(action);
                CustomMappingExpression12 = setter.IgnoreOnUpdateExpressionValue;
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
            get { return (Expression<Func<object, object>>) CustomMappingExpression07; }
            set
            {
                // This is stored in CustomMappingExpression07. Field 08 holds the matching update
                // setting.
                var setter = new IgnoreOnMergeInsertExpressionSetter();
                setter.IgnoreOnMergeInsertExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnMergeInsertExpression;
                PendingActions.Add(action);
                CustomMappingExpression07 = setter.IgnoreOnMergeInsertExpressionValue;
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
            get { return (Expression<Func<object, object>>) CustomMappingExpression08; }
            set
            {
                // This is stored in CustomMappingExpression08. It pairs with
                // IgnoreOnMergeInsertExpression in 07.
                var setter = new IgnoreOnMergeUpdateExpressionSetter();
                setter.IgnoreOnMergeUpdateExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnMergeUpdateExpression;
                PendingActions.Add(action);
                CustomMappingExpression08 = setter.IgnoreOnMergeUpdateExpressionValue;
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
            get { return (Expression<Func<object, object>>) CustomMappingExpression09; }
            set
            {
                // This is stored in CustomMappingExpression09. Field 10 holds the matching update
                // setting.
                var setter = new IgnoreOnSynchronizeInsertExpressionSetter();
                setter.IgnoreOnSynchronizeInsertExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnSynchronizeInsertExpression;
                PendingActions.Add(action);
                CustomMappingExpression09 = setter.IgnoreOnSynchronizeInsertExpressionValue;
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
            get { return (Expression<Func<object, object>>) CustomMappingExpression10; }
            set
            {
                // This is stored in CustomMappingExpression10. It pairs with
                // IgnoreOnSynchronizeInsertExpression in 09.
                var setter = new IgnoreOnSynchronizeUpdateExpressionSetter();
                setter.IgnoreOnSynchronizeUpdateExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyIgnoreOnSynchronizeUpdateExpression;
                PendingActions.Add(action);
                CustomMappingExpression10 = setter.IgnoreOnSynchronizeUpdateExpressionValue;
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
            get { return (Expression<Func<object, object>>) CustomMappingExpression13; }
            set
            {
                // This is stored in CustomMappingExpression13. The "one not" variant uses 14.
                var setter = new MergeMatchedAndConditionExpressionSetter();
                setter.MergeMatchedAndConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyMergeMatchedAndConditionExpression;
                PendingActions.Add(action);
                CustomMappingExpression13 = setter.MergeMatchedAndConditionExpressionValue;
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
            get { return (Expression<Func<object, object>>) CustomMappingExpression14; }
            set
            {
                // This is stored in CustomMappingExpression14. It is queued on its own,
                // independently of the plain matched-and condition in 13.
                var setter = new MergeMatchedAndOneNotConditionExpressionSetter();
                setter.MergeMatchedAndOneNotConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyMergeMatchedAndOneNotConditionExpression;
                PendingActions.Add(action);
                CustomMappingExpression14 = setter.MergeMatchedAndOneNotConditionExpressionValue;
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
            get { return (Expression<Func<object, object>>) CustomMappingExpression15; }
            set
            {
                // This is stored in CustomMappingExpression15. The "one not" variant uses 16.
                var setter = new UpdateMatchedAndConditionExpressionSetter();
                setter.UpdateMatchedAndConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyUpdateMatchedAndConditionExpression;
                PendingActions.Add(action);
                CustomMappingExpression15 = setter.UpdateMatchedAndConditionExpressionValue;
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
            get { return (Expression<Func<object, object>>) CustomMappingExpression16; }
            set
            {
                // This is stored in CustomMappingExpression16. It is a separate queued action from
                // the plain update condition in 15.
                var setter = new UpdateMatchedAndOneNotConditionExpressionSetter();
                setter.UpdateMatchedAndOneNotConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyUpdateMatchedAndOneNotConditionExpression;
                PendingActions.Add(action);
                CustomMappingExpression16 = setter.UpdateMatchedAndOneNotConditionExpressionValue;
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
            get { return (Expression<Func<object, object>>) CustomMappingExpression17; }
            set
            {
                // This is stored in CustomMappingExpression17. The "one not" variant uses 18.
                var setter = new DeleteMatchedAndConditionExpressionSetter();
                setter.DeleteMatchedAndConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyDeleteMatchedAndConditionExpression;
                PendingActions.Add(action);
                CustomMappingExpression17 = setter.DeleteMatchedAndConditionExpressionValue;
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
            get { return (Expression<Func<object, object>>) CustomMappingExpression18; }
            set
            {
                // This is stored in CustomMappingExpression18, the last numbered field.
                var setter = new DeleteMatchedAndOneNotConditionExpressionSetter();
                setter.DeleteMatchedAndOneNotConditionExpressionValue = value;
                Action<BulkOperation> action = setter.ApplyDeleteMatchedAndOneNotConditionExpression;
                PendingActions.Add(action);
                CustomMappingExpression18 = setter.DeleteMatchedAndOneNotConditionExpressionValue;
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
                // Unlike the Merge, Update and Delete conditions, this uses a named field instead
                // of a numbered CustomMappingExpression field.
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
