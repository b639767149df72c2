using System;
using System.Reflection;
using System.Text;

namespace Z.BulkOperations
{
    /// <summary>
    /// The class used to choose options for the bulk operation
    /// </summary>
    public partial class BulkOperationOptions : System.IDisposable
    {
        /// <summary>
        /// Add a code that'll be executed before the insert command on the DB provider so you could modify and add your own text to the command.
        /// </summary>
        public System.Action<System.Object, System.Text.StringBuilder> AddLogExecuting
        {
            // Returns the callback currently stored, which may be null when no callback was
            // assigned.
            get { return DumpWriterCallback; }
            set
            {
                // A new setter object is created per assignment, so each queued action keeps the
                // value it was given and later assignments cannot change an action already queued.
                var setter = new AddLogExecutingSetter();
                setter.AddLogExecuting2 = value;
                // The value is stored right away so the getter reflects it before any pending
                // action has run.
                DumpWriterCallback = setter.AddLogExecuting2;
                // The setter instance is queued as a pending action so the same value can be
                // reapplied to the operation that later runs. Every assignment queues another
                // action, so setting this property twice leaves two entries, applied in the order
                // they were set.
                this.PendingActions.Add(setter.ApplyAddLogExecuting);
            }
        }

        /// <summary>
        /// Avoid the BulkMerge operation to update the existing data if the entity already exists in the destination.
        /// </summary>
        public System.Boolean IgnoreOnMergeUpdate
        {
            // Getter returns only the stored value; the queued action is what carries it to the
            // operation.
            get { return IgnoreOnMergeUpdateValue; }
            set
            {
                var setter = new IgnoreOnMergeUpdateSetter();
                setter.IgnoreOnMergeUpdate2 = value;
                IgnoreOnMergeUpdateValue = setter.IgnoreOnMergeUpdate2;
                this.PendingActions.Add(setter.ApplyIgnoreOnMergeUpdate);
            }
        }

        /// <summary>
        /// Avoid the BulkMerge operation to insert new data if the entity does not already exist in the destination.
        /// </summary>
        public System.Boolean IgnoreOnMergeInsert
        {
            // Independent of IgnoreOnMergeUpdate; both can be set to true at once, and no check
            // here prevents that combination.
            get { return IgnoreOnMergeInsertValue; }
            set
            {
                var setter = new IgnoreOnMergeInsertSetter();
                setter.IgnoreOnMergeInsert2 = value;
                IgnoreOnMergeInsertValue = setter.IgnoreOnMergeInsert2;
                this.PendingActions.Add(setter.ApplyIgnoreOnMergeInsert);
            }
        }

        /// <summary>
        /// To test BulkOperation and collect the SQL generated, the data will not be saved after the operation is completed because the test execute not commit the transaction even if external transaction is set
        /// </summary>
        public System.Boolean TestExecuteAsync
        {
            // Backing field name does not follow the property name; both refer to the same stored
            // flag.
            get { return OptionFlag189; }
            set
            {
                var setter = new TestExecuteAsyncSetter();
                setter.TestExecuteAsync2 = value;
                OptionFlag189 = setter.TestExecuteAsync2;
                this.PendingActions.Add(setter.ApplyTestExecuteAsync);
            }
        }

        /// <summary>
        /// Option available with Oracle to use Global instead of Private Sequence table.
        /// </summary>
        public System.Boolean UseOracleGlobalSequenceIndexTable
        {
            // Stored and queued like the other provider-specific switches; the value is kept even
            // when the provider in use is not Oracle.
            get { return OptionFlag190; }
            set
            {
                var setter = new UseOracleGlobalSequenceIndexTableSetter();
                setter.UseOracleGlobalSequenceIndexTable2 = value;
                OptionFlag190 = setter.UseOracleGlobalSequenceIndexTable2;
                this.PendingActions.Add(setter.ApplyUseOracleGlobalSequenceIndexTable);
            }
        }

        /// <summary>
        /// Force the generated SQL to include an OUTPUT on the bulk operation. It's not recommended because the generated SQL will be slower.
        /// </summary>
        public System.Boolean ForceSelectOutput
        {
            // Stored and queued like the other flags; this property does no work of its own to
            // produce output.
            get { return OptionFlag191; }
            set
            {
                var setter = new ForceSelectOutputSetter();
                setter.ForceSelectOutput2 = value;
                OptionFlag191 = setter.ForceSelectOutput2;
                this.PendingActions.Add(setter.ApplyForceSelectOutput);
            }
        }

        /// <summary>
        /// For Parallel, it's related to the Min, here you choose how the collection will be split into smaller collection.
        /// </summary>
        public System.Int32 ParallelBatchByTask
        {
            // Returns the stored split size as given; no range check is done here, so zero or
            // negative values pass through to the pending action unchanged.
            get { return ParallelBatchByTaskValue; }
            set
            {
                var setter = new ParallelBatchByTaskSetter();
                setter.ParallelBatchByTask2 = value;
                ParallelBatchByTaskValue = setter.ParallelBatchByTask2;
                // Queued like the other parallel settings; UseParallel, ParallelMinBatch and
                // ParallelMinRecord are queued separately, so their relative order follows the
                // order of assignment.
                this.PendingActions.Add(setter.ApplyParallelBatchByTask);
            }
        }

        /// <summary>
        /// Define the minimum size needed to use parallelism.
        /// </summary>
        public System.Int32 ParallelMinBatch
        {
            // Stored without validation; no check is made here that it agrees with
            // ParallelBatchByTask or ParallelMinRecord.
            get { return CounterValue192; }
            set
            {
                var setter = new ParallelMinBatchSetter();
                setter.ParallelMinBatch2 = value;
                CounterValue192 = setter.ParallelMinBatch2;
                this.PendingActions.Add(setter.ApplyParallelMinBatch);
            }
        }

        /// <summary>
        /// Define the minimum number of records needed to use parallelism.
        /// </summary>
        public System.Int32 ParallelMinRecord
        {
            // Stored without validation, like the other parallel thresholds.
            get { return CounterValue193; }
            set
            {
                var setter = new ParallelMinRecordSetter();
                setter.ParallelMinRecord2 = value;
                CounterValue193 = setter.ParallelMinRecord2;
                this.PendingActions.Add(setter.ApplyParallelMinRecord);
            }
        }

        /// <summary>
        /// Use powerful processor to help the bulkoperation be executed even faster by using multiple processors simultaneously.
        /// </summary>
        public System.Boolean UseParallel
        {
            // Only this flag's value is stored and queued; the thresholds are kept in their own
            // fields and set independently.
            get { return OptionFlag194; }
            set
            {
                var setter = new UseParallelSetter();
                setter.UseParallel2 = value;
                OptionFlag194 = setter.UseParallel2;
                this.PendingActions.Add(setter.ApplyUseParallel);
            }
        }

        /// <summary>
        /// Use INSERT ... ON CONFLICT DO NOTHING with PostgreSQL.
        /// </summary>
        public System.Boolean UsePostgreSqlInsertOnConflictDoNothing
        {
            get { return OptionFlag195; }
            set
            {
                // Setter type name differs from the property name, but it carries the value the
                // same way as the other setters.
                var setter = new PostgreSqlInsertOnConflictState();
                setter.UsePostgreSqlInsertOnConflictDoNothing2 = value;
                OptionFlag195 = setter.UsePostgreSqlInsertOnConflictDoNothing2;
                this.PendingActions.Add(setter.ApplyUsePostgreSqlInsertOnConflictDoNothing);
            }
        }

        /// <summary>
        /// Use TimeZone instead of Utc by default for contextOptions.UsePostgreSql on DateTime
        /// </summary>
        public System.Boolean UsePostgreSqlTimeZone
        {
            get { return OptionFlag196; }
            set
            {
                // Same store-then-queue pattern as the other PostgreSQL switches.
                var setter = new PostgreSqlTimeZoneState();
                setter.UsePostgreSqlTimeZone2 = value;
                OptionFlag196 = setter.UsePostgreSqlTimeZone2;
                this.PendingActions.Add(setter.ApplyUsePostgreSqlTimeZone);
            }
        }

        /// <summary>
        /// Use information tables instead of EF tables
        /// </summary>
        public System.Boolean UsePostgreSqlGetInformationSchema2
        {
            get { return OptionFlag197; }
            set
            {
                // The backing setter member carries an extra 2 in its name; the value passed
                // through is the same one stored here.
                var setter = new PostgreSqlInformationSchemaState();
                setter.UsePostgreSqlGetInformationSchema22 = value;
                OptionFlag197 = setter.UsePostgreSqlGetInformationSchema22;
                this.PendingActions.Add(setter.ApplyUsePostgreSqlGetInformationSchema2);
            }
        }

        /// <summary>
        /// Unprepare each command executed with PostgreSQL.
        /// </summary>
        public System.Boolean UsePostgreSqlUnprepare
        {
            get { return OptionFlag198; }
            set
            {
                // Same store-then-queue pattern; the flag affects the operation only through the
                // queued action and this getter.
                var setter = new PostgreSqlUnprepareState();
                setter.UsePostgreSqlUnprepare2 = value;
                OptionFlag198 = setter.UsePostgreSqlUnprepare2;
                this.PendingActions.Add(setter.ApplyUsePostgreSqlUnprepare);
            }
        }

        /// <summary>
        /// Internal flag set directly, with no pending action queued, so it affects only this
        /// options instance and is not replayed onto the operation.
        /// </summary>
        internal System.Boolean EnableBulkFlag
        {
            get { return OptionFlag199; }
            // Unlike the public options, this assignment does not add to PendingActions.
            set { OptionFlag199 = value; }
        }

        /// <summary>
        /// By default, deduplication is applied when a bulk operation is performed. This option allows this feature to be disabled for performance or use cases that do not require duplicate checking.
        /// </summary>
        public System.Boolean AllowDuplicateKeys
        {
            // Getter returns the stored flag; the pending action passes it to the operation.
            get { return AllowDuplicateKeysValue; }
            set
            {
                var setter = new AllowDuplicateKeysSetter();
                setter.AllowDuplicateKeys2 = value;
                AllowDuplicateKeysValue = setter.AllowDuplicateKeys2;
                this.PendingActions.Add(setter.ApplyAllowDuplicateKeys);
            }
        }

        /// <summary>
        /// By default, primary keys are protected from being overwritten during a bulk operation. Enabling this option allows primary key values to be updated if they change.
        /// </summary>
        public System.Boolean AllowUpdatePrimaryKeys
        {
            // Stored and queued independently of AllowDuplicateKeys.
            get { return AllowUpdatePrimaryKeysValue; }
            set
            {
                var setter = new AllowUpdatePrimaryKeysSetter();
                setter.AllowUpdatePrimaryKeys2 = value;
                AllowUpdatePrimaryKeysValue = setter.AllowUpdatePrimaryKeys2;
                this.PendingActions.Add(setter.ApplyAllowUpdatePrimaryKeys);
            }
        }

        /// <summary>
        /// Only insert a key that is not already in the database table. Depending on the specified Primary Key Columns, this parameter can be used as a UPSERT for use cases where previously inserted entities are rarely updated and thus an insert is less expensive than an update.
        /// </summary>
        public System.Boolean InsertIfNotExists
        {
            // Stored and queued like the other key options; no interaction with the merge ignore
            // flags is enforced here.
            get { return InsertIfNotExistsValue; }
            set
            {
                var setter = new InsertIfNotExistsSetter();
                setter.InsertIfNotExists2 = value;
                InsertIfNotExistsValue = setter.InsertIfNotExists2;
                this.PendingActions.Add(setter.ApplyInsertIfNotExists);
            }
        }

        /// <summary>
        /// Allows primary keys with NULL values during bulk operations without throwing an exception.
        /// </summary>
        public System.Boolean DisablePrimaryKeyNullCheck
        {
            // Stored and queued the same way as the other key options.
            get { return DisablePrimaryKeyNullCheckValue; }
            set
            {
                var setter = new DisablePrimaryKeyNullCheckSetter();
                setter.DisablePrimaryKeyNullCheck2 = value;
                DisablePrimaryKeyNullCheckValue = setter.DisablePrimaryKeyNullCheck2;
                this.PendingActions.Add(setter.ApplyDisablePrimaryKeyNullCheck);
            }
        }

        /// <summary>
        /// Specifies which ADO.NET provider to use with bulk operation.
        /// </summary>
        public ProviderType Provider
        {
            get { return ProviderKind; }
            set
            {
                var setter = new ProviderSetter();
                // The enum value is stored as given; no check is made here that it is a defined
                // ProviderType member.
                setter.Provider3 = value;
                ProviderKind = setter.Provider3;
                this.PendingActions.Add(setter.ApplyProvider);
            }
        }

        /// <summary>
        /// Set the provider assembly with an generic ADO.NET provider.
        /// </summary>
        public System.Reflection.Assembly ProviderAssembly
        {
            get { return ProviderAssembly3; }
            set
            {
                // A null assembly is stored and queued like any other value.
                var setter = new ProviderAssemblySetter();
                setter.ProviderAssembly4 = value;
                // The assembly reference itself is stored, not a copy.
                ProviderAssembly3 = setter.ProviderAssembly4;
                this.PendingActions.Add(setter.ApplyProviderAssembly);
            }
        }

        /// <summary>
        /// Provides two methods of comparison for entities, either string comparison or object equality comparison.
        /// </summary>
        public ResolutionType Resolution
        {
            get { return ResolutionMode; }
            set
            {
                // Stored as given; no check is made here that the value is a defined
                // ResolutionType member.
                var setter = new ResolutionSetter();
                setter.Resolution2 = value;
                ResolutionMode = setter.Resolution2;
                this.PendingActions.Add(setter.ApplyResolution);
            }
        }

        /// <summary>
        /// Force the trigger resolution. When not set, the global BulkOperationManager value is used.
        /// </summary>
        public System.Boolean ForceTriggerResolution
        {
            // Reads the per-instance value when one was set, otherwise falls back to the global
            // BulkOperationManager.ForceTriggerResolution, so unset options follow later changes
            // to the global value. Once assigned here, even to false, the global setting no longer
            // applies to this instance.
            get { return ForceTriggerResolutionValue ?? BulkOperationManager.ForceTriggerResolution; }
            set
            {
                var setter = new ForceTriggerResolutionSetter();
                setter.ForceTriggerResolution2 = value;
                // Assigning a non-nullable bool gives the backing field a value, so this instance
                // stops following the global default from here on.
                ForceTriggerResolutionValue = setter.ForceTriggerResolution2;
                this.PendingActions.Add(setter.ApplyForceTriggerResolution);
            }
        }
    }
}
