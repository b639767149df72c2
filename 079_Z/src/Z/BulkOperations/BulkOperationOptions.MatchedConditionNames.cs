using System.Collections.Generic;

namespace Z.BulkOperations
{
    /// <summary>
    /// Contains options for a bulk operation.
    /// </summary>
    public partial class BulkOperationOptions : System.IDisposable
    {
        /// <summary>
        /// Gets or sets a list containing <see cref="UpdateMatchedAndCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="UpdateMatchedAndCondition{T}"/> field names.
        /// </value>
        public List<string> UpdateMatchedAndConditionNames
        {
            get => ColumnNameList14;
            set
            {
                // The value is stored here so the getter returns it at once; the same reference is
                // captured below, so later edits to this list also reach the queued assignment.
                ColumnNameList14 = value;

                // Each set appends a new action rather than replacing an earlier one, so setting
                // this property twice queues two assignments and the last one queued wins when
                // they run in order.
                PendingActions.Add(x => x.UpdateMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="UpdateMatchedAndOneNotCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="UpdateMatchedAndOneNotCondition{T}"/> field names.
        /// </value>
        public List<string> UpdateMatchedAndOneNotConditionNames
        {
            get => ColumnNameList15;
            set
            {
                // Assigning null is accepted and stored as is; the queued action below passes null
                // on as well.
                ColumnNameList15 = value;

                // The lambda captures the setter's value, not the backing field, so a later direct
                // write to the backing field does not change what this action assigns.
                PendingActions.Add(x => x.UpdateMatchedAndOneNotConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="DeleteMatchedAndCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="DeleteMatchedAndCondition{T}"/> field names.
        /// </value>
        public List<string> DeleteMatchedAndConditionNames
        {
            get => ColumnNameList16;
            set
            {
                // Stored locally first, so this instance already reflects the new list before any
                // queued action runs.
                ColumnNameList16 = value;

                // The queued action sets the same public property on its target, so on that object
                // it runs that object's own setter, including any queuing that setter does.
                PendingActions.Add(x => x.DeleteMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="DeleteMatchedAndOneNotCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="DeleteMatchedAndOneNotCondition{T}"/> field names.
        /// </value>
        public List<string> DeleteMatchedAndOneNotConditionNames
        {
            get => ColumnNameList17;
            set
            {
                // Keeps the getter and the queued value in step; both hold the same list instance.
                ColumnNameList17 = value;

                // Replaying this action on another options object shares this list with it rather
                // than copying it.
                PendingActions.Add(x => x.DeleteMatchedAndOneNotConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="SynchronizeMatchedAndCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="SynchronizeMatchedAndCondition{T}"/> field names.
        /// </value>
        public List<string> SynchronizeMatchedAndConditionNames
        {
            get => ColumnNameList18;
            set
            {
                // The backing field is written before queuing, so reading this property right
                // after setting it returns the new list.
                ColumnNameList18 = value;

                // Queued for the operation that runs later; the order of entries follows the order
                // in which setters were called.
                PendingActions.Add(x => x.SynchronizeMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="SynchronizeMatchedAndOneNotCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="SynchronizeMatchedAndOneNotCondition{T}"/> field names.
        /// </value>
        public List<string> SynchronizeMatchedAndOneNotConditionNames
        {
            get => ColumnNameList19;
            set
            {
                // An empty list is stored and queued like any other value; only the later
                // operation decides what empty means.
                ColumnNameList19 = value;

                PendingActions.Add(x => x.SynchronizeMatchedAndOneNotConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="OnMergeIgnoreMatchedAndCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="OnMergeIgnoreMatchedAndCondition{T}"/> field names.
        /// </value>
        public List<string> IgnoreOnMergeMatchedAndConditionNames
        {
            get => ColumnNameList20;
            set
            {
                // Ignore rules for merge are held separately from those for update, delete and
                // synchronize; setting one does not change the others.
                ColumnNameList20 = value;

                PendingActions.Add(x => x.IgnoreOnMergeMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="OnMergeIgnoreMatchedAndOneNotCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="OnMergeIgnoreMatchedAndOneNotCondition{T}"/> field names.
        /// </value>
        public List<string> IgnoreOnMergeMatchedAndOneNotConditionNames
        {
            get => ColumnNameList21;
            set
            {
                // Same store-then-queue order as the other list properties, so the getter and the
                // replayed value agree.
                ColumnNameList21 = value;

                PendingActions.Add(x => x.IgnoreOnMergeMatchedAndOneNotConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="OnDeleteIgnoreMatchedAndCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="OnDeleteIgnoreMatchedAndCondition{T}"/> field names.
        /// </value>
        public List<string> IgnoreOnDeleteMatchedAndConditionNames
        {
            get => ColumnNameList22;
            set
            {
                // Assigning the same list again still queues another action, so repeated sets grow
                // the pending list.
                ColumnNameList22 = value;

                PendingActions.Add(x => x.IgnoreOnDeleteMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="OnDeleteIgnoreMatchedAndOneNotCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="OnDeleteIgnoreMatchedAndOneNotCondition{T}"/> field names.
        /// </value>
        public List<string> IgnoreOnDeleteMatchedAndOneNotConditionNames
        {
            get => ColumnNameList23;
            set
            {
                // The reference is kept as given; the caller keeps ownership and may still change
                // its contents.
                ColumnNameList23 = value;

                PendingActions.Add(x => x.IgnoreOnDeleteMatchedAndOneNotConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="OnUpdateIgnoreMatchedAndCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="OnUpdateIgnoreMatchedAndCondition{T}"/> field names.
        /// </value>
        public List<string> IgnoreOnUpdateMatchedAndConditionNames
        {
            get => ColumnNameList24;
            set
            {
                // Stored first so code reading this options object sees the value without running
                // pending actions.
                ColumnNameList24 = value;

                PendingActions.Add(x => x.IgnoreOnUpdateMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="OnUpdateIgnoreMatchedAndOneNotCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="OnUpdateIgnoreMatchedAndOneNotCondition{T}"/> field names.
        /// </value>
        public List<string> IgnoreOnUpdateMatchedAndOneNotConditionNames
        {
            get => ColumnNameList25;
            set
            {
                // Null clears the local value, and the queued action clears it on the target too.
                ColumnNameList25 = value;

                PendingActions.Add(x => x.IgnoreOnUpdateMatchedAndOneNotConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="OnSynchronizeIgnoreMatchedAndCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="OnSynchronizeIgnoreMatchedAndCondition{T}"/> field names.
        /// </value>
        public List<string> IgnoreOnSynchronizeMatchedAndConditionNames
        {
            get => ColumnNameList26;
            set
            {
                // The queued value is the captured setter argument, fixed when this setter runs.
                ColumnNameList26 = value;

                PendingActions.Add(x => x.IgnoreOnSynchronizeMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="OnSynchronizeIgnoreMatchedAndOneNotCondition{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="OnSynchronizeIgnoreMatchedAndOneNotCondition{T}"/> field names.
        /// </value>
        public List<string> IgnoreOnSynchronizeMatchedAndOneNotConditionNames
        {
            get => ColumnNameList27;
            set
            {
                // Each setter call adds one pending action; none are removed here.
                ColumnNameList27 = value;

                PendingActions.Add(x => x.IgnoreOnSynchronizeMatchedAndOneNotConditionNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="CoalesceOnMergeUpdate{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="CoalesceOnMergeUpdate{T}"/> field names.
        /// </value>
        public List<string> CoalesceOnMergeUpdateNames
        {
            get => ColumnNameList28;
            set
            {
                // Merge-update coalescing names are kept apart from the destination variant set
                // below; each has its own backing field and queued action.
                ColumnNameList28 = value;

                PendingActions.Add(x => x.CoalesceOnMergeUpdateNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="CoalesceDestinationOnMergeUpdate{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="CoalesceDestinationOnMergeUpdate{T}"/> field names.
        /// </value>
        public List<string> CoalesceDestinationOnMergeUpdateNames
        {
            get => ColumnNameList29;
            set
            {
                // Same pattern as the other setters: store locally, then queue the same reference.
                ColumnNameList29 = value;

                PendingActions.Add(x => x.CoalesceDestinationOnMergeUpdateNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="CoalesceOnSynchronizeUpdate{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="CoalesceOnSynchronizeUpdate{T}"/> field names.
        /// </value>
        public List<string> CoalesceOnSynchronizeUpdateNames
        {
            get => ColumnNameList30;
            set
            {
                // The synchronize coalescing list is independent of the merge and plain update
                // lists.
                ColumnNameList30 = value;

                PendingActions.Add(x => x.CoalesceOnSynchronizeUpdateNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="CoalesceDestinationOnSynchronizeUpdate{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="CoalesceDestinationOnSynchronizeUpdate{T}"/> field names.
        /// </value>
        public List<string> CoalesceDestinationOnSynchronizeUpdateNames
        {
            get => ColumnNameList31;
            set
            {
                // Stored before queuing so the getter returns this list at once.
                ColumnNameList31 = value;

                PendingActions.Add(x => x.CoalesceDestinationOnSynchronizeUpdateNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="CoalesceOnUpdate{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="CoalesceOnUpdate{T}"/> field names.
        /// </value>
        public List<string> CoalesceOnUpdateNames
        {
            get => ColumnNameList32;
            set
            {
                // Queued assignments replay in call order, so a later set on this property
                // overrides an earlier one on the target.
                ColumnNameList32 = value;

                PendingActions.Add(x => x.CoalesceOnUpdateNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="CoalesceDestinationOnUpdate{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="CoalesceDestinationOnUpdate{T}"/> field names.
        /// </value>
        public List<string> CoalesceDestinationOnUpdateNames
        {
            get => ColumnNameList33;
            set
            {
                // The list instance is shared by this object and the queued action; clearing it
                // afterward empties both.
                ColumnNameList33 = value;

                PendingActions.Add(x => x.CoalesceDestinationOnUpdateNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a list containing <see cref="OnMergeUpdateInput{T}"/> field names.
        /// </summary>
        /// <value>
        /// A list containing <see cref="OnMergeUpdateInput{T}"/> field names.
        /// </value>
        public List<string> OnMergeUpdateInputNames
        {
            get => ColumnNameList34;
            set
            {
                // Store then queue, as for every list property in this class; keep that order if
                // adding new ones.
                ColumnNameList34 = value;

                PendingActions.Add(x => x.OnMergeUpdateInputNames = value);
            }
        }
    }
}
