using System;
using System.Linq.Expressions;

namespace Z.BulkOperations
{
    /// <summary>
    /// A class explaining all options available for bulk operation.
    /// </summary>
    public partial class BulkOperationOptions : IDisposable
    {
        /// <summary>
        /// Gets or sets a value indicating the maximum number of command that can be combined.
        /// </summary>
        public int CombineMaxCommand
        {
            get { return CombineMaxCommandValue; }
            set
            {
                // The value is copied to a local so the queued lambda captures this setting's
                // value, not a later one; each set appends another action, so setting twice queues
                // both and the later one runs last and wins.
                var tempValue = value;
                CombineMaxCommandValue = tempValue;
                // The getter reads only the local field; the operation sees the value only when
                // the pending actions are replayed onto it.
                PendingActions.Add(bulk => bulk.CombineMaxCommand = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the timeout before terminating the attempt<br/>
        /// to execute a command and generating an error.<br/> 
        /// <br/>
        /// A value of 0 indicates no limit, and should be avoided because an attempt <br/>
        /// to execute a command will wait indefinitely.
        /// </summary>
        public int BatchTimeout
        {
            get { return BatchTimeoutValue; }
            set
            {
                var tempValue = value;
                BatchTimeoutValue = tempValue;
                // Zero is recorded as unlimited here, before the action runs, so code reading this
                // object can tell "no limit" apart from any positive timeout without checking the
                // operation.
                BatchTimeoutUnlimited = BatchTimeoutValue == 0;
                // The timeout is copied onto the command source inside the action, so it applies
                // at replay time and overrides a timeout set earlier on the context or connection.
                PendingActions.Add(bulk =>
                    {
                        bulk.BatchTimeout = tempValue;

                        // The timeout is pushed to the context's database when a context exists,
                        // otherwise to the entity connection; with neither, only the operation's
                        // own BatchTimeout is set. The value applied is read back from
                        // bulk.BatchTimeout after the assignment, so it is whatever that property
                        // holds once set.
                        if (bulk._context != null)
                            bulk._context.Database.CommandTimeout = bulk.BatchTimeout;
                        else if(bulk._entityConnection != null)
                            bulk._entityConnection.CommandTimeout = bulk.BatchTimeout;
                    });
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the rule to compare table and column name.
        /// </summary>
        public CaseSensitiveType CaseSensitive
        {
            get { return CaseSensitiveValue; }
            set
            {
                var tempValue = value;
                CaseSensitiveValue = tempValue;
                // Like the other settings, this only takes effect when the queued action is
                // applied to an operation, not when the property is assigned.
                PendingActions.Add(bulk => bulk.CaseSensitive = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// from the database input table/view/object.
        /// </summary>
        public LambdaExpression LambdaInputExpression
        {
            get { return ColumnInputLambda; }
            set
            {
                var tempValue = value;
                ColumnInputLambda = tempValue;
                // The order matters: the expression must be on the operation before its mappings
                // are reset, so a rebuild uses the new value.
                PendingActions.Add(bulk =>
                    {
                        bulk.LambdaInputExpression = tempValue;
                        // Any custom column mapping already built is cleared because it was
                        // derived from the previous input expression; keeping it would pair the
                        // new expression with stale mappings.
                        bulk.SqlBulkCopyCustomColumnMappingCollection.Clear();
                    });
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// to the database table/view/object to insert/update.
        /// </summary>
        public LambdaExpression LambdaInputOutputExpression
        {
            get { return ColumnInputOutputLambda; }
            set
            {
                var tempValue = value;
                ColumnInputOutputLambda = tempValue;
                PendingActions.Add(bulk =>
                    {
                        bulk.LambdaInputOutputExpression = tempValue;
                        // Same reason as the input expression: the mapping collection depends on
                        // this expression and must be rebuilt after it changes.
                        bulk.SqlBulkCopyCustomColumnMappingCollection.Clear();
                    });
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// to the database output table/view/object.
        /// </summary>
        public LambdaExpression LambdaOutputExpression
        {
            get { return ColumnOutputLambda; }
            set
            {
                var tempValue = value;
                ColumnOutputLambda = tempValue;
                PendingActions.Add(bulk =>
                    {
                        bulk.LambdaOutputExpression = tempValue;
                        // Validation runs after the new expression is assigned and before the
                        // mappings are cleared, so it checks the expression just set; if it
                        // throws, the mapping collection is left as it was.
                        bulk.ValidateAndSetOutputProperty();
                        bulk.SqlBulkCopyCustomColumnMappingCollection.Clear();
                    });
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// for the primary key database.
        /// </summary>
        public LambdaExpression LambdaPrimaryKeyExpression
        {
            get { return ColumnPrimaryKeyLambda; }
            set
            {
                var tempValue = value;
                ColumnPrimaryKeyLambda = tempValue;
                // No mapping reset is queued here, unlike the input and output expressions, so
                // changing the key leaves any existing custom column mapping in place.
                PendingActions.Add(bulk => bulk.LambdaPrimaryKeyExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the key column used in the delete subset.
        /// </summary>
        public LambdaExpression LambdaSynchronizeDeleteKeySubsetExpression
        {
            get { return ColumnSynchronizeDeleteKeySubsetLambda; }
            set
            {
                var tempValue = value;
                ColumnSynchronizeDeleteKeySubsetLambda = tempValue;
                // This expression is stored in the synchronize delete subset field and forwarded
                // unchanged; nothing here checks it against the primary key expression.
                PendingActions.Add(bulk => bulk.LambdaSynchronizeDeleteKeySubsetExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// of all database table/view/object columns to ignore.
        /// </summary>
        public LambdaExpression LambdaIgnoreColumnOutputExpression
        {
            get { return IgnoreColumnOutputLambda; }
            set
            {
                var tempValue = value;
                IgnoreColumnOutputLambda = tempValue;
                // A null value is stored and forwarded as is, which replaces any earlier
                // expression on the operation when the actions run.
                PendingActions.Add(bulk => bulk.LambdaIgnoreColumnOutputExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// of all database table/view/object columns to ignore on insert.
        /// </summary>
        public LambdaExpression LambdaIgnoreOnInsertExpression
        {
            get { return IgnoreOnInsertLambda; }
            set
            {
                var tempValue = value;
                IgnoreOnInsertLambda = tempValue;
                PendingActions.Add(bulk => bulk.LambdaIgnoreOnInsertExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// of all database table/view/object columns to ignore on update.
        /// </summary>
        public LambdaExpression LambdaIgnoreOnUpdateExpression
        {
            get { return IgnoreOnUpdateLambda; }
            set
            {
                var tempValue = value;
                IgnoreOnUpdateLambda = tempValue;
                PendingActions.Add(bulk => bulk.LambdaIgnoreOnUpdateExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// of all database table/view/object columns to ignore on merge insert.
        /// </summary>
        public LambdaExpression LambdaIgnoreOnMergeInsertExpression
        {
            get { return IgnoreOnMergeInsertLambda; }
            set
            {
                var tempValue = value;
                IgnoreOnMergeInsertLambda = tempValue;
                PendingActions.Add(bulk => bulk.LambdaIgnoreOnMergeInsertExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// of all database table/view/object columns to ignore on merge update.
        /// </summary>
        public LambdaExpression LambdaIgnoreOnMergeUpdateExpression
        {
            get { return IgnoreOnMergeUpdateLambda; }
            set
            {
                var tempValue = value;
                IgnoreOnMergeUpdateLambda = tempValue;
                PendingActions.Add(bulk => bulk.LambdaIgnoreOnMergeUpdateExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// of all database table/view/object columns to ignore on synchronize insert.
        /// </summary>
        public LambdaExpression LambdaIgnoreOnSynchronizeInsertExpression
        {
            get { return IgnoreOnSynchronizeInsertLambda; }
            set
            {
                var tempValue = value;
                IgnoreOnSynchronizeInsertLambda = tempValue;
                PendingActions.Add(bulk => bulk.LambdaIgnoreOnSynchronizeInsertExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// of all database table/view/object columns to ignore on synchronize update.
        /// </summary>
        public LambdaExpression LambdaIgnoreOnSynchronizeUpdateExpression
        {
            get { return IgnoreOnSynchronizeUpdateLambda; }
            set
            {
                var tempValue = value;
                IgnoreOnSynchronizeUpdateLambda = tempValue;
                PendingActions.Add(bulk => bulk.LambdaIgnoreOnSynchronizeUpdateExpression = tempValue);
            }
        }


        /// <summary>
        /// Gets or sets the additional match and condition expression mapper to the database table/view/object
        /// for merge.
        /// </summary>
        public LambdaExpression LambdaMergeMatchedAndConditionExpression
        {
            get { return MergeMatchedAndConditionLambda; }
            set
            {
                var tempValue = value;
                MergeMatchedAndConditionLambda = tempValue;
                // The merge condition and its NOT counterpart below are separate settings with
                // separate queued actions; setting one does not clear or change the other.
                PendingActions.Add(bulk => bulk.LambdaMergeMatchedAndConditionExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// to a single database table/view/object to include as match and condition NOT.
        /// but needed for a correct query.
        /// </summary>
        public LambdaExpression LambdaMergeMatchedAndOneNotConditionExpression
        {
            get { return MergeMatchedAndOneNotConditionLambda; }
            set
            {
                var tempValue = value;
                MergeMatchedAndOneNotConditionLambda = tempValue;
                PendingActions.Add(bulk => bulk.LambdaMergeMatchedAndOneNotConditionExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// of the additional match and condition to the database table/view/object.
        /// </summary>
        public LambdaExpression LambdaUpdateMatchedAndConditionExpression
        {
            get { return UpdateMatchedAndConditionLambda; }
            set
            {
                var tempValue = value;
                UpdateMatchedAndConditionLambda = tempValue;
                // Same pattern as the merge condition: the value is queued and applied to the
                // operation as is, with no check against the other match conditions.
                PendingActions.Add(bulk => bulk.LambdaUpdateMatchedAndConditionExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// to a single database table/view/object to include as match and condition NOT.
        /// but needed for a correct query.
        /// </summary>
        public LambdaExpression LambdaUpdateMatchedAndOneNotConditionExpression
        {
            get { return UpdateMatchedAndOneNotConditionLambda; }
            set
            {
                var tempValue = value;
                UpdateMatchedAndOneNotConditionLambda = tempValue;
                PendingActions.Add(bulk => bulk.LambdaUpdateMatchedAndOneNotConditionExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// of the condition to delete on the database table/view/object.
        /// </summary>
        public LambdaExpression LambdaDeleteMatchedAndConditionExpression
        {
            get { return DeleteMatchedAndConditionLambda; }
            set
            {
                var tempValue = value;
                DeleteMatchedAndConditionLambda = tempValue;
                // Only this delete condition is forwarded; no mapping collection is cleared, so
                // column mappings built before the change remain.
                PendingActions.Add(bulk => bulk.LambdaDeleteMatchedAndConditionExpression = tempValue);
            }
        }

        /// <summary>
        /// Gets or sets the expression mapper
        /// to a single database table/view/object to include as match and condition NOT.
        /// but needed for a correct query.
        /// </summary>
        public LambdaExpression LambdaDeleteMatchedAndOneNotConditionExpression
        {
            get { return DeleteMatchedAndOneNotConditionLambda; }
            set
            {
                var tempValue = value;
                DeleteMatchedAndOneNotConditionLambda = tempValue;
                PendingActions.Add(bulk => bulk.LambdaDeleteMatchedAndOneNotConditionExpression = tempValue);
            }
        }
    }
}
