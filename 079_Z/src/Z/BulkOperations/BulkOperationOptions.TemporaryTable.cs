using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Z.BulkOperations
{
    /// <summary>
    ///     Holds settings for all bulk operations.
    /// </summary>
    public partial class BulkOperationOptions : IDisposable
    {
        /// <summary>
        /// Initial values here are the option object's own defaults. They reach an operation only
        /// through a setter that records them.
        /// </summary>
        internal bool UseDefaults = true;
        private List<Action<BulkOperation>> PendingActionList = new List<Action<BulkOperation>>();
        internal int CombineMaxCommandValue = 25;
        internal List<ColumnMapping> ColumnMappingsValue = new List<ColumnMapping>();
        internal DefaultValueResolutionType DefaultResolution = DefaultValueResolutionType.None;
        internal bool AutoMapOutputDirectionFlag = true;
        internal bool ConcurrencyDisabled = true;
        internal int ParallelBatchByTaskValue = 1;
        internal ResultInfo Result = new ResultInfo();
        internal int TemporaryMinRecordCount = 11;
        internal bool TemporaryTableLock = true;

        /// <summary>
        ///     Indicates the batch by table value to use for the temporary table.
        /// </summary>
        public int TemporaryTableBatchByTable
        {
            get => BatchByTableSize;
            // Every setter in this class follows the same order. It stores the value locally
            // first, so the getter reflects it at once, and then queues an action that repeats the
            // assignment on a BulkOperation later. Skipping the queue step would change this
            // object but never the operation it configures.
            set
            {
                BatchByTableSize = value;
                // The lambda captures this call's value. Each call appends one more entry, and
                // nothing in this class removes entries.
                PendingActions.Add(i => { i.TemporaryTableBatchByTable = value; });
            }
        }

        /// <summary>
        ///     Indicates the batch size to use when inserting into the temporary table.
        /// </summary>
        public int TemporaryTableInsertBatchSize
        {
            get => CounterValue230;
            set
            {
                CounterValue230 = value;
                PendingActions.Add(i => { i.TemporaryTableInsertBatchSize = value; });
            }
        }

        /// <summary>
        ///     Temporary table min record before using it, during bulk operation.
        /// </summary>
        public int TemporaryTableMinRecord
        {
            get => TemporaryMinRecordCount;
            set
            {
                TemporaryMinRecordCount = value;
                PendingActions.Add(i => { i.TemporaryTableMinRecord = value; });
            }
        }

        /// <summary>
        ///     Temporary table use table lock to speedup and improve performance. 
        /// </summary>
        public bool TemporaryTableUseTableLock
        {
            get => TemporaryTableLock;
            set
            {
                TemporaryTableLock = value;
                PendingActions.Add(i => { i.TemporaryTableUseTableLock = value; });
            }
        }

        /// <summary>
        ///     Use table lock to speedup and improve performance.
        /// </summary>
        public bool UseTableLock
        {
            get => OptionFlag233;
            set
            {
                OptionFlag233 = value;
                PendingActions.Add(i => { i.UseTableLock = value; });
            }
        }

        /// <summary>
        ///     Set the hint to use for all tables used during the bulk operation. 
        /// </summary>
        public string TableHintSql
        {
            get => StringValue232;
            set
            {
                // Null or empty strings are stored and replayed as given. No validation happens in
                // this class.
                StringValue232 = value;
                PendingActions.Add(i => { i.TableHintSql = value; });
            }
        }

        /// <summary>
        ///     Schema name use when creating temporary table. 
        /// </summary>
        public string TemporaryTableSchemaName
        {
            get => StringValue231;
            set
            {
                StringValue231 = value;
                PendingActions.Add(i => { i.TemporaryTableSchemaName = value; });
            }
        }

        /// <summary>
        ///     Use non temporary table instead of temporary table during the bulk operation. 
        /// </summary>
        public bool UsePermanentTable
        {
            get => OptionFlag234;
            set
            {
                OptionFlag234 = value;
                PendingActions.Add(i => { i.UsePermanentTable = value; });
            }
        }

        /// <summary>
        ///     Temporary table use same name as input data source.
        /// </summary>
        public bool TemporaryTableUseSameName
        {
            get => OptionFlag235;
            set
            {
                OptionFlag235 = value;
                PendingActions.Add(i => { i.TemporaryTableUseSameName = value; });
            }
        }

        /// <summary>
        ///     Temporary table name. 
        /// </summary>
        public string TemporaryTableName
        {
            get => StringValue236;
            set
            {
                // Stored and replayed verbatim, with no quoting or validation applied here.
                StringValue236 = value;
                PendingActions.Add(i => { i.TemporaryTableName = value; });
            }
        }

        /// <summary>
        ///     Create the temporary table. 
        /// </summary>
        public bool TemporaryTableCreate
        {
            get => CreateEnabled;
            set
            {
                CreateEnabled = value;
                PendingActions.Add(i => { i.TemporaryTableCreate = value; });
            }
        }

        /// <summary>
        ///     Indicates if the temporary table is kept after the bulk operation.
        /// </summary>
        public bool TemporaryTablePersist
        {
            get => OptionFlag237;
            set
            {
                OptionFlag237 = value;
                PendingActions.Add(i => { i.TemporaryTablePersist = value; });
            }
        }

        /// <summary>
        ///     Use memory optimized table for temporary table.
        /// </summary>
        public bool TemporaryTableIsMemory
        {
            get => MemoryEnabled;
            set
            {
                MemoryEnabled = value;
                PendingActions.Add(i => { i.TemporaryTableIsMemory = value; });
            }
        }


        /// <summary>
        ///     Gets or sets the <see cref="DbTransaction" /> to use for all bulk operation. 
        /// </summary>
        public DbTransaction Transaction
        {
            get => gap;
            set
            {
                // The transaction object itself is stored and later assigned to the operation. The
                // options object does not start, commit or dispose it.
                gap = value;
                PendingActions.Add(i => { i.Transaction = value; });
            }
        }

        /// <summary>
        ///     Specify how to use transaction if <c>Transaction</c> is not specified.
        /// </summary>
        public InternalTransactionType InternalTransaction
        {
            // Per its summary, this applies only when Transaction is not specified.
            get => InternalTransactionKind;
            set
            {
                InternalTransactionKind = value;
                PendingActions.Add(i => { i.InternalTransaction = value; });
            }
        }

        /// <summary>
        ///     Transaction isolation level if no transaction used. 
        /// </summary>
        public IsolationLevel? TransactionIsolationLevel
        {
            // Null is a valid value and is replayed as null.
            get => IsolationLevel;
            set
            {
                IsolationLevel = value;
                PendingActions.Add(i => { i.TransactionIsolationLevel = value; });
            }
        }

        /// <summary>
        ///     Retry operation.
        /// </summary>
        public int RetryCount
        {
            // The value is forwarded as given. No range check is made here, so a zero or negative
            // count reaches the operation unchanged.
            get => CounterValue243;
            set
            {
                CounterValue243 = value;
                PendingActions.Add(i => { i.RetryCount = value; });
            }
        }

        /// <summary>
        ///     Retry interval operation.
        /// </summary>
        public TimeSpan RetryInterval
        {
            // Forwarded unchanged, like RetryCount. A zero or negative TimeSpan is not rejected
            // here.
            get => RetryDelay;
            set
            {
                RetryDelay = value;
                PendingActions.Add(i => { i.RetryInterval = value; });
            }
        }

        /// <summary>
        ///     Use unsafe mode for some operations. 
        /// </summary>
        public bool UnsafeMode
        {
            get => OptionFlag245;
            set
            {
                OptionFlag245 = value;
                PendingActions.Add(i => { i.UnsafeMode = value; });
            }
        }

        /// <summary>
        ///     Indicates if all source mapped is required.
        /// </summary>
        public bool ValidateAllSourceMapped
        {
            get => AllSourceMappedRequired;
            set
            {
                AllSourceMappedRequired = value;
                PendingActions.Add(i => { i.ValidateAllSourceMapped = value; });
            }
        }

        /// <summary>
        ///     Indicates if all destination mapped is required.
        /// </summary>
        public bool ValidateAllDestinationMapped
        {
            get => AllDestinationMappedRequired;
            set
            {
                AllDestinationMappedRequired = value;
                PendingActions.Add(i => { i.ValidateAllDestinationMapped = value; });
            }
        }

        /// <summary>
        /// Replays every recorded setter onto the operation in the order the setters were called. A
        /// property set twice is applied twice, so the later value wins. Each recorded action holds
        /// the value it was given, so changing a property afterwards adds a new entry instead of
        /// altering one already queued.
        /// </summary>
        private void ApplyOptions(BulkOperation bo)
        {
            // An operation receives nothing here if no setter was called after construction. Field
            // initial values above are not replayed by this loop.
            foreach (var item in PendingActions) item.Invoke(bo);

            // Assigned after the replay, so this callback replaces any value the replay may have
            // left in AfterExecuteCallback. Once the operation has run, its settings are copied
            // back into these options.
            bo.AfterExecuteCallback = ApplyBaseSettings;
        }

        /// <summary>
        /// Runs as the operation's after-execute callback. It reads state back from the finished
        /// operation into these options.
        /// </summary>
        private void ApplyBaseSettings(BulkOperation bo)
        {
            CopyFromOperation(bo);
        }

    }
}
