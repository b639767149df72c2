/*
 * Holds the settings for a bulk database operation in a large set of internal fields, and exposes
 * some of them through public properties. Each public setter writes the new value into its backing
 * field at once. It also puts the value in a small holder object and appends that holder's apply
 * method to PendingActions, so the setting can be replayed onto a BulkOperation later. Getters
 * only read the backing field, so they return the latest assignment whether or not any pending
 * action has run. CopyFromOperation works the other way: it pulls audit entries, errors, log
 * output, provider, transaction and timing from a BulkOperation back into the fields. Dispose only
 * clears the data source reference.
 */
using System.Collections.Generic;

namespace Z.BulkOperations
{
    public partial class BulkOperationOptions : System.IDisposable
    {
        /// <summary>
        /// Backs AuditEntries. Either that setter or CopyFromOperation assigns it, and
        /// CopyFromOperation stores whatever list the operation's AuditEntries returns, so after a
        /// copy it may not be the list the caller assigned.
        /// </summary>
        internal List<AuditEntry> AuditEntryBuffer;
        /// <summary>
        /// Backs AuditMode, and CopyFromOperation overwrites it with the operation's AuditMode.
        /// </summary>
        internal AuditModeType AuditModeValue;
        /// <summary>
        /// Backs UseAudit. When it is true, ShouldValidateRowsAffected is true whatever the other
        /// two inputs are.
        /// </summary>
        internal bool AuditEnabled;
        /// <summary>
        /// The AuditEntries setter sets this to true even when the assigned list is null, and no
        /// member here sets it back to false. It therefore records that the setter was called, not
        /// that a list is present.
        /// </summary>
        internal bool AuditEntriesAssigned;
        /// <summary>
        /// Backing fields for the auto-mapping properties further down. Each property setter writes
        /// its field before queuing the matching pending action.
        /// </summary>
        internal AutoMapType AutoMapValue;
        internal string AutoMapKeyNameValue;
        internal string AutoMapIdentityNameValue;
        /// <summary>
        /// Declared as the non-generic LambdaExpression base type, so any
        /// Expression&lt;TDelegate&gt; can be stored. The public AutoMapKeyExpression and
        /// AutoMapIdentityExpression getters cast back to Expression&lt;Func&lt;object,
        /// object&gt;&gt;, and that cast throws InvalidCastException if a lambda of another
        /// delegate type was stored.
        /// </summary>
        internal System.Linq.Expressions.LambdaExpression AutoMapKeyExpressionValue;
        internal System.Linq.Expressions.LambdaExpression AutoMapIdentityExpressionValue;
        internal System.Func<string, object, object> AutoMapValueFactoryValue;
        internal System.Action<string, ColumnMapping> AutoMapColumnBuilderValue;
        /// <summary>
        /// Backing fields for BatchDelayInterval and BatchSize, next to a timeout value. The
        /// setters store any int, including zero or negatives, without a range check.
        /// </summary>
        internal int BatchDelayIntervalValue;
        internal int BatchSizeValue;
        internal int BatchTimeoutValue;
        internal bool BatchTimeoutUnlimited;
        internal bool OptionFlag016;
        internal System.Collections.Generic.List<MappedColumn> ExtraBindingList;
        internal CaseSensitiveType CaseSensitiveValue;
        internal bool OptionFlag019;
        /// <summary>
        /// Expression fields for column selections and matched-row conditions. They use the
        /// LambdaExpression base type, and every Expression&lt;TDelegate&gt; derives from it, so
        /// each field can hold an expression whatever its parameter and return types are.
        /// </summary>
        internal System.Linq.Expressions.LambdaExpression ColumnInputLambda;
        internal System.Linq.Expressions.LambdaExpression ColumnInputOutputLambda;
        internal System.Linq.Expressions.LambdaExpression ColumnOutputLambda;
        internal System.Linq.Expressions.LambdaExpression ColumnPrimaryKeyLambda;
        internal System.Linq.Expressions.LambdaExpression ColumnSynchronizeDeleteKeySubsetLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreColumnOutputLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnMergeInsertLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnMergeUpdateLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnSynchronizeInsertLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnSynchronizeUpdateLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnInsertLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnUpdateLambda;
        internal System.Linq.Expressions.LambdaExpression MergeMatchedAndConditionLambda;
        internal System.Linq.Expressions.LambdaExpression MergeMatchedAndOneNotConditionLambda;
        internal System.Linq.Expressions.LambdaExpression UpdateMatchedAndConditionLambda;
        internal System.Linq.Expressions.LambdaExpression UpdateMatchedAndOneNotConditionLambda;
        internal System.Linq.Expressions.LambdaExpression DeleteMatchedAndConditionLambda;
        internal System.Linq.Expressions.LambdaExpression DeleteMatchedAndOneNotConditionLambda;
        internal System.Linq.Expressions.LambdaExpression SynchronizeMatchedAndConditionLambda;
        internal System.Linq.Expressions.LambdaExpression SynchronizeMatchedAndOneNotConditionLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnMergeMatchedAndConditionLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnMergeMatchedAndOneNotConditionLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnDeleteMatchedAndConditionLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnDeleteMatchedAndOneNotConditionLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnUpdateMatchedAndConditionLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnUpdateMatchedAndOneNotConditionLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnSynchronizeMatchedAndConditionLambda;
        internal System.Linq.Expressions.LambdaExpression IgnoreOnSynchronizeMatchedAndOneNotConditionLambda;
        internal System.Linq.Expressions.LambdaExpression CoalesceOnMergeUpdateLambda;
        internal System.Linq.Expressions.LambdaExpression CoalesceDestinationOnMergeUpdateLambda;
        internal System.Linq.Expressions.LambdaExpression CoalesceOnSynchronizeUpdateLambda;
        internal System.Linq.Expressions.LambdaExpression CoalesceDestinationOnSynchronizeUpdateLambda;
        internal System.Linq.Expressions.LambdaExpression CoalesceOnUpdateLambda;
        internal System.Linq.Expressions.LambdaExpression CoalesceDestinationOnUpdateLambda;
        internal System.Linq.Expressions.LambdaExpression OnMergeUpdateInputLambda;
        internal System.Linq.Expressions.LambdaExpression OnMergeInsertInputLambda;
        internal System.Linq.Expressions.LambdaExpression OnSynchronizeUpdateInputLambda;
        internal System.Linq.Expressions.LambdaExpression OnSynchronizeInsertInputLambda;
        internal System.Linq.Expressions.LambdaExpression ColumnStagingTableFormulaLambda;
        /// <summary>
        /// The two source sequences below are typed as IEnumerable, so a lazily produced sequence
        /// is stored without being enumerated. Any deferred work runs only when some code iterates
        /// it, and runs again on each new iteration.
        /// </summary>
        internal System.Collections.Generic.List<BasicColumnMapping> BasicColumnMappings;
        internal System.Collections.Generic.IEnumerable<ColumnAssignment> SourceRowSequence;
        internal System.Collections.Generic.IEnumerable<object> SourceObjectSequence;
        internal bool OptionFlag041;
        internal bool OnMergeUpdateUseCoalesceValue;
        internal bool OnUpdateUseCoalesceValue;
        internal bool OnUpdateUseCoalesceDestinationValue;
        internal bool OnSynchronizeUpdateUseCoalesceValue;
        internal bool OnSynchronizeUpdateUseCoalesceDestinationValue;
        internal bool MatchNamesWithUnderscoresValue;
        internal bool UseSmartMatchNamesValue;
        internal System.Collections.Generic.List<string> ColumnInputNamesList;
        internal System.Collections.Generic.List<string> ColumnInputOutputNamesList;
        internal System.Collections.Generic.List<string> ColumnNameList03;
        internal System.Collections.Generic.List<string> ColumnNameList04;
        internal System.Collections.Generic.List<string> ColumnNameList05;
        internal System.Collections.Generic.List<string> ColumnNameList06;
        internal System.Collections.Generic.List<string> ColumnNameList07;
        internal System.Collections.Generic.List<string> ColumnNameList08;
        internal System.Collections.Generic.List<string> ColumnNameList09;
        internal System.Collections.Generic.List<string> ColumnNameList10;
        internal System.Collections.Generic.List<string> ColumnNameList11;
        internal System.Collections.Generic.List<string> ColumnNameList12;
        internal System.Collections.Generic.List<string> ColumnNameList13;
        internal System.Collections.Generic.List<string> ColumnNameList14;
        internal System.Collections.Generic.List<string> ColumnNameList15;
        internal System.Collections.Generic.List<string> ColumnNameList16;
        internal System.Collections.Generic.List<string> ColumnNameList17;
        internal System.Collections.Generic.List<string> ColumnNameList18;
        internal System.Collections.Generic.List<string> ColumnNameList19;
        internal System.Collections.Generic.List<string> ColumnNameList20;
        internal System.Collections.Generic.List<string> ColumnNameList21;
        internal System.Collections.Generic.List<string> ColumnNameList22;
        internal System.Collections.Generic.List<string> ColumnNameList23;
        internal System.Collections.Generic.List<string> ColumnNameList24;
        internal System.Collections.Generic.List<string> ColumnNameList25;
        internal System.Collections.Generic.List<string> ColumnNameList26;
        internal System.Collections.Generic.List<string> ColumnNameList27;
        internal System.Collections.Generic.List<string> ColumnNameList28;
        internal System.Collections.Generic.List<string> ColumnNameList29;
        internal System.Collections.Generic.List<string> ColumnNameList30;
        internal System.Collections.Generic.List<string> ColumnNameList31;
        internal System.Collections.Generic.List<string> ColumnNameList32;
        internal System.Collections.Generic.List<string> ColumnNameList33;
        internal System.Collections.Generic.List<string> ColumnNameList34;
        internal System.Collections.Generic.List<string> ColumnNameList35;
        internal System.Collections.Generic.List<string> ColumnNameList36;
        internal System.Collections.Generic.List<string> ColumnNameList37;
        internal System.Collections.Generic.List<string> ColumnNameList38;
        internal System.Collections.Generic.List<string> ColumnNameList39;
        internal System.Collections.Generic.List<string> ColumnNameList40;
        internal bool OptionFlag101;
        internal bool AddRowIndexOnCommand;
        internal string CommandPrefixValue;
        internal string CommandSuffixValue;
        internal bool OptionFlag105;
        internal bool CompileEnabled;
        /// <summary>
        /// A connection can be held as an instance, as a factory delegate that returns one when
        /// called, as a name, or as a connection string. This code only stores them and does not
        /// choose among them.
        /// </summary>
        internal System.Data.Common.DbConnection ConnectionValue;
        internal System.Func<System.Data.Common.DbConnection> ConnectionFactoryValue;
        internal string ConnectionNameValue;
        internal string ConnectionStringValue;
        internal CustomProvider CustomProviderValue;
        /// <summary>
        /// Typed as object, so a data source of any kind can be stored. Dispose sets it back to
        /// null.
        /// </summary>
        internal object DataSourceValue;
        internal bool DebugEnabled;
        internal bool OptionFlag118;
        internal bool DotCheckDisabled;
        internal string DestinationTableValue;
        internal string ContainerNameValue;
        internal bool OptionFlag122;
        internal bool OptionFlag123;
        internal bool OptionFlag124;
        internal bool OptionFlag125;
        internal bool OptionFlag126;
        internal bool OptionFlag127;
        internal bool OptionFlag128;
        internal bool OptionFlag129;
        internal bool OptionFlag130;
        internal bool OptionFlag131;
        internal bool OptionFlag132;
        internal bool OptionFlag133;
        internal bool OptionFlag134;
        internal bool OptionFlag135;
        internal bool OptionFlag136;
        internal bool IncludeJunctionTableFlag;
        internal bool GraphIncluded;
        /// <summary>
        /// Has the same Action&lt;BulkOperation&gt; shape as the before/after callbacks, the delete
        /// handler further down and every entry in PendingActions.
        /// </summary>
        internal System.Action<BulkOperation> BulkOperationCallback;
        private bool IsClosed;
        private System.Collections.Generic.Dictionary<string, string> ColumnAliasMap;
        internal bool OptionFlag142;
        internal System.Action<Z.EntityFramework.Extensions.BatchDelete> BatchDeleteBuilderAction;
        internal System.Action<Z.EntityFramework.Extensions.BatchUpdate> BatchUpdateBuilderAction;
        internal System.Func<System.Data.Entity.DbContext, System.Data.Entity.DbContext> ContextFactoryDelegate;
        internal object ContextState;
        internal bool DisableStoredProcedureFlag;
        /// <summary>
        /// Nullable, so null stays a distinct third state apart from an explicit false.
        /// </summary>
        internal bool? ForceUpdateUnmodifiedValuesFlag;
        internal int StreamSizeValue;
        internal System.Type EntityTypeValue;
        internal bool OptionFlag151;
        internal ErrorModeType ErrorMode3;
        /// <summary>
        /// CopyFromOperation replaces this with the operation's Errors.
        /// </summary>
        internal System.Collections.Generic.List<BulkOperationError> ErrorList;
        internal System.Action<BulkOperation> BeforeOperationCallback;
        internal System.Action<BulkOperation> AfterOperationCallback;
        internal System.Action<BulkOperation> DeleteFromQueryExecutedHandler;
        internal bool ForceRowsAffectedValidationFlag;
        private bool OptionFlag158;
        internal string StringValue159;
        internal string StringValue160;
        internal string StringValue161;
        internal string StringValue162;
        internal string StringValue163;
        internal string StringValue164;
        internal string StringValue165;
        internal string StringValue166;
        internal string StringValue167;
        internal string StringValue168;
        internal string StringValue169;
        internal string StringValue170;
        internal string StringValue171;
        internal string StringValue172;
        internal string MergeStagingFilter;
        internal string InsertStagingFilter;
        internal string StringValue175;
        internal string StringValue176;
        internal string StringValue177;
        internal string StringValue178;
        internal System.Type EntityClrType;
        /// <summary>
        /// CopyFromOperation refreshes LogCallback, LogDumpBuilder and SqlExecutingStopwatch from
        /// the operation. InfoLogCallback and DumpWriterCallback are not touched there.
        /// </summary>
        internal System.Action<string> InfoLogCallback;
        internal System.Action<string> LogCallback;
        internal System.Text.StringBuilder LogDumpBuilder;
        internal bool OptionFlag183;
        internal System.Diagnostics.Stopwatch SqlExecutingStopwatch;
        internal System.Action<object, System.Text.StringBuilder> DumpWriterCallback;
        internal bool OptionFlag186;
        internal bool IgnoreOnMergeUpdateValue;
        internal bool IgnoreOnMergeInsertValue;
        internal bool OptionFlag189;
        internal bool OptionFlag190;
        private bool OptionFlag191;
        internal int CounterValue192;
        internal int CounterValue193;
        internal bool OptionFlag194;
        internal bool OptionFlag195;
        internal bool OptionFlag196;
        internal bool OptionFlag197;
        internal bool OptionFlag198;
        private bool OptionFlag199;
        internal bool AllowDuplicateKeysValue;
        internal bool AllowUpdatePrimaryKeysValue;
        internal bool InsertIfNotExistsValue;
        internal bool DisablePrimaryKeyNullCheckValue;
        /// <summary>
        /// CopyFromOperation overwrites this with the operation's Provider.
        /// </summary>
        internal ProviderType ProviderKind;
        internal System.Reflection.Assembly ProviderAssembly3;
        internal ResolutionType ResolutionMode;
        internal bool? ForceTriggerResolutionValue;
        internal bool OptionFlag208;
        internal bool OptionFlag210;
        internal bool? NullableFlagValue211;
        internal bool OptionFlag212;
        internal bool OptionFlag213;
        internal bool OptionFlag214;
        internal bool OptionFlag215;
        internal bool OptionFlag216;
        internal bool OptionFlag217;
        internal bool OptionFlag218;
        internal bool OptionFlag219;
        internal bool OptionFlag220;
        internal bool OptionFlag221;
        internal bool OptionFlag222;
        internal bool OptionFlag223;
        internal bool OptionFlag224;
        internal bool OptionFlag225;
        internal string StringValue226;
        internal int? NullableCountValue227;
        internal bool? NullableFlagValue228;
        internal int BatchByTableSize;
        internal int CounterValue230;
        internal string StringValue231;
        internal string StringValue232;
        internal bool OptionFlag233;
        internal bool OptionFlag234;
        internal bool OptionFlag235;
        internal string StringValue236;
        internal bool OptionFlag237;
        internal bool MemoryEnabled;
        internal bool CreateEnabled;
        internal InternalTransactionType InternalTransactionKind;
        /// <summary>
        /// CopyFromOperation overwrites this with the operation's Transaction. IsolationLevel below
        /// is nullable, so leaving it null is kept apart from choosing any specific level.
        /// </summary>
        internal System.Data.Common.DbTransaction TransactionValue;
        internal System.Data.IsolationLevel? IsolationLevel;
        internal int CounterValue243;
        internal System.TimeSpan RetryDelay;
        internal bool OptionFlag245;
        internal bool OptionFlag246;
        internal bool AllSourceMappedRequired;
        internal bool AllDestinationMappedRequired;

        /// <summary>
        /// The value is stored in and read from UseDefaults, so the getter returns whatever was
        /// last written there by any member. The setter follows the same holder-and-queue pattern
        /// as the properties below.
        /// </summary>
        public bool UseInternalTransaction
        {
            get
            {
                return UseDefaults;
            }

            set
            {
                // Each assignment builds a new holder, so assigning twice queues two separate
                // actions in call order, each carrying the value it captured.
                var holder = new UseInternalTransactionHolder();
                holder.UseInternalTransaction3 = value;
                UseDefaults = holder.UseInternalTransaction3;
                PendingActions.Add(holder.ApplyInternalTransaction);
            }
        } 

        /// <summary>
        /// Compares the exact runtime type, so any subclass makes it throw, not only the generic
        /// option types named in the message. Only an instance created as exactly
        /// BulkOperationOptions passes.
        /// </summary>
        internal void EnsureNonGenericOptions()
        {
            if (GetType() != typeof(BulkOperationOptions))
                throw new System.Exception($"Oops! A 'BulkOperationOptions<T>' or 'EntityBulkOperationOptions<T>' has been provided when a non generic type was expected such as 'BulkOperationOptions'. {ExceptionMessage.PleaseReportTheIssue30()}");
        }

        /// <summary>
        /// Every property setter appends to this list with no null check, so it must hold a list
        /// before any setter runs. If null is assigned here, the next setter throws
        /// NullReferenceException.
        /// </summary>
        internal System.Collections.Generic.List<System.Action<BulkOperation>> PendingActions { get => PendingActionList; set => PendingActionList = value; }

        /// <summary>
        /// Returns a new delegate bound to this instance. It keeps the options object reachable and
        /// calls ApplyOptions on it whenever the delegate is invoked with a BulkOperation.
        /// </summary>
        internal System.Action<BulkOperation> CreateCallbackAction()
        {
            return new System.Action<BulkOperation>(ApplyOptions);
        }

        /// <summary>
        /// Only clears the data source reference. Connection, transaction, callbacks and buffers
        /// are left as they are, and a second call just assigns null again.
        /// </summary>
        public void Dispose()
        {
            DataSourceValue = null;
        }

        /// <summary>
        /// Writes straight to the fields rather than through the public setters, so nothing is
        /// added to PendingActions and AuditEntriesAssigned keeps its value. Result is also set
        /// from the operation's ResultInfo. A null bulkOperation throws NullReferenceException on
        /// the first property read, before any field changes.
        /// </summary>
        internal void CopyFromOperation(BulkOperation bulkOperation)
        {
            AuditEntryBuffer = bulkOperation.AuditEntries;
            AuditModeValue = bulkOperation.AuditMode;
            ErrorList = bulkOperation.Errors;
            LogCallback = bulkOperation.Log;
            LogDumpBuilder = bulkOperation.LogDump;
            ProviderKind = bulkOperation.Provider;
            TransactionValue = bulkOperation.Transaction;
            Result = bulkOperation.ResultInfo;
            SqlExecutingStopwatch = bulkOperation.StopwatchForSqlExecutingTime;
        }

        /// <summary>
        /// Example: with UseAudit false and ForceRowsAffectedValidation false, OptionFlag210 alone
        /// being true still gives true. The result is false only when all three are false.
        /// ForceRowsAffectedValidation is read through a property, not through a field listed
        /// above.
        /// </summary>
        internal bool ShouldValidateRowsAffected
        {
            get
            {
                return AuditEnabled || OptionFlag210 || ForceRowsAffectedValidation;
            }
        }

        public System.Collections.Generic.List<AuditEntry> AuditEntries
        {
            get
            {
                return AuditEntryBuffer;
            }

            set
            {
                var holder = new AuditEntriesHolder();
                holder.AuditEntries3 = value;
                AuditEntriesAssigned = true;
                AuditEntryBuffer = holder.AuditEntries3;
                PendingActions.Add(holder.ApplyAuditEntries);
            }
        }

        public AuditModeType AuditMode
        {
            get
            {
                return AuditModeValue;
            }

            set
            {
                var holder = new AuditModeHolder();
                holder.AuditMode3 = value;
                AuditModeValue = holder.AuditMode3;
                PendingActions.Add(holder.ApplyAuditMode);
            }
        }
        /// <summary>
        /// Besides queuing ApplyUseAudit, the stored value takes effect in
        /// ShouldValidateRowsAffected at once, because that property reads AuditEnabled directly
        /// and does not wait for the pending action.
        /// </summary>
        public bool UseAudit
        {
            get
            {
                return AuditEnabled;
            }

            set
            {
                var holder = new UseAuditHolder();
                holder.UseAudit2 = value;
                AuditEnabled = holder.UseAudit2;
                PendingActions.Add(holder.ApplyUseAudit);
            }
        }
        public AutoMapType AutoMap
        {
            get
            {
                return AutoMapValue;
            }

            set
            {
                var holder = new AutoMapHolder();
                holder.AutoMap2 = value;
                AutoMapValue = holder.AutoMap2;
                PendingActions.Add(holder.ApplyAutoMap);
            }
        }

        /// <summary>
        /// Null and empty strings are stored and queued exactly as given; nothing checks them.
        /// </summary>
        public string AutoMapKeyName
        {
            get
            {
                return AutoMapKeyNameValue;
            }

            set
            {
                var holder = new AutoMapKeyNameSetter();
                holder.AutoMapKeyNameValue = value;
                AutoMapKeyNameValue = holder.AutoMapKeyNameValue;
                PendingActions.Add(holder.ApplyAutoMapKeyName);
            }
        }

        public string AutoMapIdentityName
        {
            get
            {
                return AutoMapIdentityNameValue;
            }

            set
            {
                var holder = new AutoMapIdentityNameSetter();
                holder.AutoMapIdentityNameValue = value;
                AutoMapIdentityNameValue = holder.AutoMapIdentityNameValue;
                PendingActions.Add(holder.ApplyAutoMapIdentityName);
            }
        }

        public System.Linq.Expressions.Expression<System.Func<object, object>> AutoMapKeyExpression
        {
            get
            {
                // An explicit reference cast, so a null field comes back as null rather than
                // throwing.
                return (System.Linq.Expressions.Expression<System.Func<object, object>>)AutoMapKeyExpressionValue;
            }

            set
            {
                // The holder's field has the same name as this class's backing field but belongs
                // to the holder. The value goes into the holder first and is then read back into
                // this class's field.
                var holder = new AutoMapKeyExpressionSetter();
                holder.AutoMapKeyExpressionValue = value;
                AutoMapKeyExpressionValue = holder.AutoMapKeyExpressionValue;
                PendingActions.Add(holder.ApplyAutoMapKeyExpression);
            }
        }

        public System.Linq.Expressions.Expression<System.Func<object, object>> AutoMapIdentityExpression
        {
            get
            {
                return (System.Linq.Expressions.Expression<System.Func<object, object>>)AutoMapIdentityExpressionValue;
            }

            set
            {
                var holder = new AutoMapIdentityExpressionSetter();
                holder.AutoMapIdentityExpressionValue = value;
                AutoMapIdentityExpressionValue = holder.AutoMapIdentityExpressionValue;
                PendingActions.Add(holder.ApplyAutoMapIdentityExpression);
            }
        }
        /// <summary>
        /// A Func that takes a string and an object and returns an object. It is only stored and
        /// queued here and is never invoked in this code.
        /// </summary>
        public System.Func<string, object, object> AutoMapValueFactory
        {
            get
            {
                return AutoMapValueFactoryValue;
            }

            set
            {
                var holder = new AutoMapValueFactorySetter();
                holder.AutoMapValueFactoryValue = value;
                AutoMapValueFactoryValue = holder.AutoMapValueFactoryValue;
                PendingActions.Add(holder.ApplyAutoMapValueFactory);
            }
        }
        public System.Action<string, ColumnMapping> AutoMapColumnBuilder
        {
            get
            {
                return AutoMapColumnBuilderValue;
            }

            set
            {
                var holder = new AutoMapColumnBuilderSetter();
                holder.AutoMapColumnBuilderValue = value;
                AutoMapColumnBuilderValue = holder.AutoMapColumnBuilderValue;
                PendingActions.Add(holder.ApplyAutoMapColumnBuilder);
            }
        }

        public int BatchDelayInterval
        {
            get
            {
                return BatchDelayIntervalValue;
            }

            set
            {
                var holder = new BatchDelayIntervalSetter();
                holder.BatchDelayIntervalValue = value;
                BatchDelayIntervalValue = holder.BatchDelayIntervalValue;
                PendingActions.Add(holder.ApplyBatchDelayInterval);
            }
        }
        /// <summary>
        /// Example: setting 1000 and then 500 leaves BatchSizeValue at 500, while PendingActions
        /// holds two ApplyBatchSize entries, one carrying 1000 and one carrying 500.
        /// </summary>
        public int BatchSize
        {
            get
            {
                return BatchSizeValue;
            }

            set
            {
                var holder = new BatchSizeSetter();
                holder.BatchSizeValue = value;
                BatchSizeValue = holder.BatchSizeValue;
                PendingActions.Add(holder.ApplyBatchSize);
            }
        }
    }
}
