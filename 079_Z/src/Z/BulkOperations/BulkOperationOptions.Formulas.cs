/*
 * Holds formula strings and logging and timing settings on the options object, and defers each one
 * to a BulkOperation. Each setter writes a backing field first. It then appends a delegate to
 * PendingActions that repeats the same assignment on a BulkOperation supplied later. Each getter
 * reads only the backing field, so a value is visible here at once but reaches a BulkOperation
 * only when the queued delegates are invoked with it. Each assignment queues one more delegate, so
 * the list grows on every set, even when the same value is set again.
 */
using System;
using System.Diagnostics;
using System.Text;
using Z.EntityFramework.Extensions;
using Z.EntityFramework.Extensions.Core.Mapping;

// ReSharper disable once CheckNamespace
namespace Z.BulkOperations
{
    public partial class BulkOperationOptions : IDisposable
    {
        /// <summary>
        /// The getter returns the locally stored string, not the BulkOperation's. A change made
        /// directly on a BulkOperation after the queued actions run is not visible through this
        /// property.
        /// </summary>
        public string
            InsertNotMatchedAndFormula
        {
            get
            {
                return StringValue159;
            }
            set
            {
                StringValue159 =
                    value;
                // value is a fresh parameter in each setter call, so each delegate captures the
                // string from its own call. For example, assigning "a" and then "b" queues two
                // delegates, one writing "a" and one writing "b". Null gets no check and is stored
                // and queued like any other string.
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.InsertNotMatchedAndFormula = value; });
            }
        }

        public string MergeNotMatchedAndFormula
        {
            get
            {
                return StringValue160;
            }
            set
            {
                StringValue160 = value;
                // The backing field is written before the delegate is added. The getter therefore
                // shows the new value even if the queued action is never run.
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.MergeNotMatchedAndFormula = value; });
            }
        }

        public string SynchronizeNotMatchedAndFormula
        {
            get
            {
                return StringValue161;
            }
            set
            {
                StringValue161 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.SynchronizeNotMatchedAndFormula = value; });
            }
        }

        public string MergeMatchedAndFormula
        {
            get
            {
                return StringValue162;
            }
            set
            {
                StringValue162 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.MergeMatchedAndFormula = value; });
            }
        }

        public string SynchronizeMatchedAndFormula
        {
            get
            {
                return StringValue163;
            }
            set
            {
                StringValue163 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.SynchronizeMatchedAndFormula = value; });
            }
        }

        public string UpdateMatchedAndFormula
        {
            get
            {
                return StringValue164;
            }
            set
            {
                StringValue164 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.UpdateMatchedAndFormula = value; });
            }
        }

        public string DeleteMatchedAndFormula
        {
            get
            {
                return StringValue165;
            }
            set
            {
                StringValue165 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.DeleteMatchedAndFormula = value; });
            }
        }

        public string UpdatePrimaryKeyAndFormula
        {
            get
            {
                return StringValue166;
            }
            set
            {
                StringValue166 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.UpdatePrimaryKeyAndFormula = value; });
            }
        }

        public string MergePrimaryKeyAndFormula
        {
            get
            {
                return StringValue167;
            }
            set
            {
                StringValue167 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.MergePrimaryKeyAndFormula = value; });
            }
        }

        public string InsertPrimaryKeyAndFormula
        {
            get
            {
                return StringValue168;
            }
            set
            {
                StringValue168 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.InsertPrimaryKeyAndFormula = value; });
            }
        }

        public string DeletePrimaryKeyAndFormula
        {
            get
            {
                return StringValue169;
            }
            set
            {
                StringValue169 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.DeletePrimaryKeyAndFormula = value; });
            }
        }

        /// <summary>
        /// Synchronize keeps separate Delete and Merge strings, here and in the next property. Each
        /// has its own field and its own queued assignment, so setting one leaves the other
        /// unchanged.
        /// </summary>
        public string SynchronizePrimaryKeyAndFormulaDelete
        {
            get
            {
                return StringValue170;
            }
            set
            {
                StringValue170 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.SynchronizePrimaryKeyAndFormulaDelete = value; });
            }
        }

        public string SynchronizePrimaryKeyAndFormulaMerge
        {
            get
            {
                return StringValue171;
            }
            set
            {
                StringValue171 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.SynchronizePrimaryKeyAndFormulaMerge = value; });
            }
        }

        public string ColumnSynchronizeDeleteKeySubsetFormula
        {
            get
            {
                return StringValue172;
            }
            set
            {
                StringValue172 = value;
                PendingActions.Add(
                    delegate (BulkOperation bulk){ bulk.ColumnSynchronizeDeleteKeySubsetFormula = value; });
            }
        }

        /// <summary>
        /// Like the other formula setters, this one has no validation. Any string, including an
        /// empty one, is stored and forwarded as given.
        /// </summary>
        public string DeleteStagingTableFilterFormula
        {
            get
            {
                return StringValue176;
            }
            set
            {
                StringValue176 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.DeleteStagingTableFilterFormula = value; });
            }
        }

        public string SynchronizeDeleteDestinationTableFilterFormula
        {
            get
            {
                return StringValue177;
            }
            set
            {
                StringValue177 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.SynchronizeDeleteDestinationTableFilterFormula = value; });
            }
        }

        public string SynchronizeSoftDeleteFormula
        {
            get
            {
                return StringValue178;
            }
            set
            {
                StringValue178 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.SynchronizeSoftDeleteFormula = value; });
            }
        }

        /// <summary>
        /// This flag and the Stopwatch property below are independent. Setting this to true queues
        /// only the flag, and no Stopwatch is created by this code.
        /// </summary>
        public bool UseStopwatchForSqlExecutingTime
        {
            get
            {
                return OptionFlag186;
            }
            set
            {
                OptionFlag186 = value;
                PendingActions.Add(
                    delegate (BulkOperation bulk){ bulk.UseStopwatchForSqlExecutingTime = value; });
            }
        }

        /// <summary>
        /// Stopwatch is a reference type, so the field here and the delegate's argument are the
        /// same instance. Starting, stopping or reading it through this property acts on the object
        /// the queued action hands over.
        /// </summary>
        public Stopwatch StopwatchForSqlExecutingTime
        {
            get
            {
                return SqlExecutingStopwatch;
            }
            set
            {
                SqlExecutingStopwatch = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.StopwatchForSqlExecutingTime = value; });
            }
        }

        /// <summary>
        /// The callback is captured at set time. Replacing it later queues another assignment
        /// instead of changing the one already queued.
        /// </summary>
        public Action<string> Log
        {
            get
            {
                return LogCallback;
            }
            set
            {
                LogCallback = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.Log = value; });
            }
        }

        /// <summary>
        /// As with the Stopwatch, the queued delegate hands over this same StringBuilder instance.
        /// Text appended through LogDump here goes into the buffer that was passed on.
        /// </summary>
        public StringBuilder LogDump
        {
            get
            {
                return LogDumpBuilder;
            }
            set
            {
                LogDumpBuilder = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.LogDump = value; });
            }
        }

        /// <summary>
        /// UseLogDump and LogDump are separate settings with separate queued actions. Setting the
        /// flag neither creates nor replaces the StringBuilder, so LogDump stays whatever was last
        /// assigned, or null if it was never set.
        /// </summary>
        public bool UseLogDump
        {
            get
            {
                return OptionFlag183;
            }
            set
            {
                OptionFlag183 = value;
                PendingActions.Add(delegate (BulkOperation bulk){ bulk.UseLogDump = value; });
            }
        }
    }
}
