/*
 * Holds the settings of one bulk delete, insert, merge, synchronize or update run against a
 * database table, and starts that run. The many fields record column lists, lambdas, SQL formula
 * text, locking, staging-table, retry, audit and logging options that the execution code reads
 * later. Every synchronous entry point sets ActionType, and sometimes DataSourceValue, then calls
 * Execute. The async variants store the token in OperationCancelToken and hand the work to the
 * thread pool, using small call objects to carry the arguments. BuildSchemaTable resolves the
 * connection and provider, then loads the destination table's schema from a cache or the database.
 * Static helpers keep configured operations in a shared cache keyed by string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Caching;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Z.EntityFramework.Extensions;

namespace Z.BulkOperations
{
	public partial class BulkOperation : IDisposable
	{
		/// <summary>
		/// Private copy of a cancellation token; the async entry points below write through
		/// OperationCancelToken instead.
		/// </summary>
		private CancellationToken cancellationToken;

		private bool disposed;

		private bool executing;

		internal List<AuditEntry> AuditEntries2;

		internal AuditModeType AuditModeValue;

		internal bool IsAuditDisabled;

		internal bool IsAuditAppendOnly;

		internal bool TestExecuteAsyncValue;

		internal bool IsKeepNulls = false;

		private bool trackingChanges = false;

		internal bool IsOutputIdentity;

		internal bool UsePostgreSqlTimeZoneValue;

		internal bool UsePostgreSqlGetInformationSchema2Value;

		internal bool UsePostgreSqlUnprepareValue;

		private bool suppressEvents;

		/// <summary>
		/// Starts as EmptyOnly on every new operation until a caller changes it.
		/// </summary>
		internal AutoMapType AutoMapValue = AutoMapType.EmptyOnly;

		internal string AutoMapKeyNameValue;

		internal string AutoMapIdentityNameValue;

		internal LambdaExpression MatchColumnExpression;

		internal LambdaExpression IdentityColumnExpression;

		internal Func<string, object, object> AutoMapValueFactoryValue;

		internal Action<string, ColumnMapping> AutoMapColumnBuilderValue;

		/// <summary>
		/// Each instance starts with these defaults, 100 and 60. A caller that needs other values
		/// must assign them before the operation runs.
		/// </summary>
		internal int BatchDelayIntervalValue = 100;

		internal int BatchSizeValue = 60;

		internal int ConnectionTimeoutSeconds = -1;

		internal bool HasNoTimeoutOverride;

		internal bool IsAllowIdentityInsert = true;

		/// <summary>
		/// The list fields from here on are created empty with the instance. They are therefore
		/// non-null until something reassigns them, and code can add names to them without a null
		/// check.
		/// </summary>
		internal List<BulkContext> ColumnList = new List<BulkContext>();

		internal CaseSensitiveType CaseSensitiveValue;

		internal bool IgnoreCase;

		internal List<string> PrimaryKeyColumns = new List<string>();

		internal List<string> ColumnInputOutputNamesValue = new List<string>();

		internal List<string> ColumnOutputNamesValue = new List<string>();

		internal List<string> OutputColumns = new List<string>();

		internal List<string> ColumnSynchronizeDeleteKeySubsetNamesValue = new List<string>();

		internal List<string> UpdateColumns = new List<string>();

		internal List<string> InsertColumns = new List<string>();

		internal List<string> DeleteColumns = new List<string>();

		internal List<string> MergeColumns = new List<string>();

		internal List<string> IgnoreOnInsertNamesValue = new List<string>();

		internal List<string> IgnoreOnUpdateNamesValue = new List<string>();

		internal List<string> MergeMatchedAndConditionNamesValue = new List<string>();

		internal List<string> MergeMatchedAndOneNotConditionNamesValue = new List<string>();

		internal List<string> UpdateMatchedAndConditionNamesValue = new List<string>();

		internal List<string> UpdateMatchedAndOneNotConditionNamesValue = new List<string>();

		internal List<string> DeleteMatchedAndConditionNamesValue = new List<string>();

		internal List<string> DeleteMatchedAndOneNotConditionNamesValue = new List<string>();

		internal List<string> SynchronizeMatchedAndConditionNamesValue = new List<string>();

		internal List<string> SynchronizeMatchedAndOneNotConditionNamesValue = new List<string>();

		internal List<string> IgnoreOnMergeMatchedAndConditionNamesValue = new List<string>();

		internal List<string> IgnoreOnMergeMatchedAndOneNotConditionNamesValue = new List<string>();

		internal List<string> IgnoreOnDeleteMatchedAndConditionNamesValue = new List<string>();

		internal List<string> IgnoreOnDeleteMatchedAndOneNotConditionNamesValue = new List<string>();

		internal List<string> IgnoreOnUpdateMatchedAndConditionNamesValue = new List<string>();

		internal List<string> SelectColumns = new List<string>();

		internal List<string> IgnoreOnSynchronizeMatchedAndConditionNamesValue = new List<string>();

		internal List<string> IgnoreOnSynchronizeMatchedAndOneNotConditionNamesValue = new List<string>();

		internal List<string> CoalesceOnMergeUpdateNamesValue = new List<string>();

		internal List<string> CoalesceDestinationOnMergeUpdateNamesValue = new List<string>();

		internal List<string> CoalesceOnSynchronizeUpdateNamesValue = new List<string>();

		internal List<string> CoalesceDestinationOnSynchronizeUpdateNamesValue = new List<string>();

		internal List<string> CoalesceOnUpdateNamesValue = new List<string>();

		internal List<string> CoalesceDestinationOnUpdateNamesValue = new List<string>();

		internal List<string> OnMergeUpdateInputNamesValue = new List<string>();

		internal List<string> OnMergeInsertInputNamesValue = new List<string>();

		internal List<string> OnSynchronizeUpdateInputNamesValue = new List<string>();

		internal List<string> OnSynchronizeInsertInputNamesValue = new List<string>();

		internal List<string> ColumnStagingTableFormulaNamesValue = new List<string>();

		internal List<string> IgnoreColumnOutputNamesValue = new List<string>();

		internal List<string> ExtraColumns = new List<string>();

		internal bool EscapeNames;

		internal LambdaExpression ColumnInputLambda;

		internal LambdaExpression ColumnInputOutputLambda;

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

		internal LambdaExpression IgnoreOnMergeMatchedAndOneNotConditionLambda;

		internal LambdaExpression IgnoreOnDeleteMatchedAndConditionLambda;

		internal LambdaExpression IgnoreOnDeleteMatchedAndOneNotConditionLambda;

		internal LambdaExpression IgnoreOnUpdateMatchedAndConditionLambda;

		internal LambdaExpression IgnoreOnUpdateMatchedAndOneNotConditionLambda;

		internal LambdaExpression IgnoreOnSynchronizeMatchedAndConditionLambda;

		internal LambdaExpression IgnoreOnSynchronizeMatchedAndOneNotConditionLambda;

		internal LambdaExpression CoalesceOnMergeUpdateLambda;

		internal LambdaExpression CoalesceDestinationOnMergeUpdateLambda;

		internal LambdaExpression CoalesceOnSynchronizeUpdateLambda;

		internal LambdaExpression CoalesceDestinationOnSynchronizeUpdateLambda;

		internal LambdaExpression CoalesceOnUpdateLambda;

		internal LambdaExpression CoalesceDestinationOnUpdateLambda;

		internal LambdaExpression OnMergeUpdateInputLambda;

		internal LambdaExpression OnMergeInsertInputLambda;

		internal LambdaExpression OnSynchronizeUpdateInputLambda;

		internal LambdaExpression OnSynchronizeInsertInputLambda;

		internal LambdaExpression ColumnStagingTableFormulaLambda;

		/// <summary>
		/// Unlike the neighbouring collections this has no initializer, so it stays null until
		/// something assigns it.
		/// </summary>
		internal List<BasicColumnMapping> BasicMappings;

		/// <summary>
		/// Typed as IEnumerable but starts as an empty List, so it can be enumerated at once
		/// without a null check.
		/// </summary>
		internal IEnumerable<BasicColumnMappingSource> ColumnAssignments = new List<BasicColumnMappingSource>();

		internal IEnumerable<object> ObjectMappings = new List<object>();

		internal bool OnMergeUpdateUseCoalesceValue;

		/// <summary>
		/// This is the only coalesce flag here that defaults to true. The matching update and
		/// synchronize destination flags below start as false.
		/// </summary>
		internal bool OnMergeUpdateUseCoalesceDestinationValue = true;

		internal bool OnUpdateUseCoalesceValue;

		internal bool OnUpdateUseCoalesceDestinationValue;

		internal bool OnSynchronizeUpdateUseCoalesceValue;

		internal bool OnSynchronizeUpdateUseCoalesceDestinationValue;

		internal bool MatchNamesWithUnderscoresValue;

		/// <summary>
		/// On by default, while MatchNamesWithUnderscoresValue starts off.
		/// </summary>
		internal bool UseSmartMatchNamesValue = true;

		internal bool CommandParameterAddRowIndexValue = true;

		internal string CommandParameterPrefixValue;

		internal string CommandParameterSuffixValue;

		internal bool IsCompiled;

		internal bool UseCompileValue;

		internal DbConnection ConnectionValue;

		internal Func<DbConnection> ConnectionFactoryValue;

		internal string ConnectionNameValue;

		internal string Collation;

		/// <summary>
		/// Created with the instance, so its provider settings can be filled in without first
		/// allocating the object.
		/// </summary>
		internal CustomProvider CustomProviderSettings = new CustomProvider();

		internal object DataSourceValue;

		internal bool Debug1Value;

		internal bool IsRetryOnFailure;

		internal bool DisableDotCheckForEscapeTableNameValue;

		internal string DestinationName;

		internal string DestinationSchemaNameValue;

		internal bool IsTrimStrings = true;

		internal bool IsFormatDates;

		internal bool IsUseBulkCopy = false;

		internal bool IsUseMerge = true;

		internal bool IsUseTempTable = false;

		internal bool ExpandNestedProperties = true;

		internal bool IsExtendedMode;

		public bool _isDapperPlus;

		public bool _isLinqToSql;

		internal bool IsNoLock;

		internal bool IsRowLock = false;

		internal bool IsSerializable = false;

		internal bool IsSnapshot;

		internal bool IsReadCommitted = false;

		internal bool IsRepeatableRead = false;

		internal bool IncludeJunctionTableValue;

		private bool InternalIsEntityFrameworkPlusValue;

		internal bool IncludeGraphValue;

		internal Action<BulkOperation> IncludeGraphOperationBuilderValue;

		private bool isPrepared;

		/// <summary>
		/// Uses the default Dictionary comparer, so alias keys are matched with ordinal,
		/// case-sensitive comparison.
		/// </summary>
		private Dictionary<string, string> ColumnAliases = new Dictionary<string, string>();

		internal bool IsAutoMapped;

		internal bool IsBatchMode;

		internal Action<BatchDelete> BatchDeleteBuilderValue;

		internal Action<BatchUpdate> BatchUpdateBuilderValue;

		internal Func<System.Data.Entity.DbContext, System.Data.Entity.DbContext> ContextFactoryValue;

		public object _postConfiguration;

		internal bool DisableStoredProcedureValue;

		/// <summary>
		/// Nullable, so it holds a third state besides true and false that later code can tell
		/// apart from an explicit choice.
		/// </summary>
		internal bool? ForceUpdateUnmodifiedValuesValue;

		public int _StreamSize = 4096;

		private Type entityType;

		internal bool SkipPropagationAndAcceptChangesValue;

		/// <summary>
		/// With the default Throw, errors are not meant to be collected. ErrorsValue is still
		/// created empty so readers never get null.
		/// </summary>
		internal ErrorModeType ErrorModeValue = ErrorModeType.Throw;

		internal List<BulkOperationError> ErrorsValue = new List<BulkOperationError>();

		internal Action<BulkOperation> BulkOperationExecutedValue;

		internal Action<BulkOperation> BulkOperationExecutingValue;

		internal Action<BulkOperation> DeleteFromQueryExecutedValue;

		internal Action<BulkOperation> AfterExecuteCallback;

		internal string InsertNotMatchedAndFormulaValue;

		internal string MergeNotMatchedAndFormulaValue;

		internal string SynchronizeNotMatchedAndFormulaValue;

		internal string MergeMatchedAndFormulaValue;

		internal string SynchronizeMatchedAndFormulaValue;

		internal string UpdateMatchedAndFormulaValue;

		internal string DeleteMatchedAndFormulaValue;

		internal string UpdatePrimaryKeyAndFormulaValue;

		internal string MergePrimaryKeyAndFormulaValue;

		internal string InsertPrimaryKeyAndFormulaValue;

		internal string DeletePrimaryKeyAndFormulaValue;

		internal string SynchronizePrimaryKeyAndFormulaDeleteValue;

		internal string SynchronizePrimaryKeyAndFormulaMergeValue;

		internal string ColumnSynchronizeDeleteKeySubsetFormulaValue;

		internal string MergeStagingTableFilterFormulaValue;

		internal string InsertStagingTableFilterFormulaValue;

		internal string UpdateStagingTableFilterFormulaValue;

		internal string DeleteStagingTableFilterFormulaValue;

		internal string SynchronizeDeleteDestinationTableFilterFormulaValue;

		internal string SynchronizeSoftDeleteFormulaValue;

		internal Type EntityClrType;

		internal Action<string> LogCallback;

		internal Action<string> LogValue;

		internal StringBuilder SqlBuilder;

		internal bool UseLogDumpValue = false;

		internal Stopwatch StopwatchForSqlExecutingTimeValue;

		internal Action<object, StringBuilder> AddLogExecutingValue;

		internal bool UseStopwatchForSqlExecutingTimeValue = true;

		internal bool IgnoreOnMergeUpdateValue = false;

		internal bool IgnoreOnMergeInsertValue;

		internal bool UseOracleGlobalSequenceIndexTableValue;

		internal bool ForceSelectOutputValue;

		internal int ParallelMinBatchValue;

		internal int RetryDelay;

		internal bool IsCancelled;

		internal bool AllowDuplicateKeysValue;

		internal bool IsPartitioned;

		internal bool InsertIfNotExistsValue;

		internal bool DisablePrimaryKeyNullCheckValue;

		/// <summary>
		/// New operations start as SqlServer. BuildSchemaTable runs its provider detection only
		/// when HasProvider reports false.
		/// </summary>
		internal ProviderType ProviderValue = ProviderType.SqlServer;

		internal Assembly ProviderAssemblyValue;

		internal ResolutionType ResolutionMode = ResolutionType.AtRuntime;

		internal bool? IsCaseMatched;

		internal bool DisableInformationSchemaCacheValue;

		internal bool UseRowsAffectedValue = true;

		/// <summary>
		/// Nullable but starts as false rather than null, so the unset state is not the initial
		/// one.
		/// </summary>
		internal bool? AutoTruncateValue = false;

		internal bool HasColumnEncryptedValue;

		internal bool UseTempDbForColumnEncryptedValue;

		internal bool InsertKeepIdentityValue;

		internal bool MergeKeepIdentityValue;

		internal bool SynchronizeKeepidentityValue;

		internal bool IsReadOnlyValue;

		internal bool IsUpperCase;

		internal bool SynchronizeOnlyDeleteValue;

		internal bool SynchronizeIgnoreUpdateValue;

		internal bool SynchronizeIgnoreInsertValue;

		internal bool IsCheckConstraintOnInsertDisabledValue;

		internal bool ForceOutputFromUnmodifiedRowValue;

		internal bool DisableSqlBulkCopyDirectValue;

		internal bool ValidateNoDuplicateKeyValue = false;

		internal bool DisableTemporaryTableClusteredIndexValue = true;

		internal string QueryHintValue;

		/// <summary>
		/// Starts as null, not a number, so a timeout is applied only when something assigns one.
		/// </summary>
		internal int? CommandTimeout = null;

		internal bool? IsAsyncEnabled = false;

		internal int TemporaryTableBatchByTableValue;

		internal int TemporaryTableInsertBatchSizeValue;

		internal string TemporaryTableSchemaNameValue;

		internal string TableHintSqlValue;

		internal bool UseTableLockValue;

		internal bool UsePermanentTableValue;

		internal bool TemporaryTableUseSameNameValue;

		internal string TemporaryTableNameValue;

		internal bool TemporaryTablePersistValue = false;

		internal bool TemporaryTableIsMemoryValue = false;

		internal bool TemporaryTableCreateValue = true;

		internal InternalTransactionType InternalTransactionValue = InternalTransactionType.SystemTransaction;

		internal DbTransaction TransactionValue;

		internal System.Data.IsolationLevel? IsolationLevel;

		internal int RetryCountValue;

		/// <summary>
		/// Zero by default, so a retry does not wait on this interval unless it is configured.
		/// </summary>
		internal TimeSpan RetryIntervalValue = TimeSpan.Zero;

		internal bool UnsafeModeValue = true;

		internal bool IsCancelRequested;

		internal bool IsCompleted;

		internal bool ValidateAllDestinationMappedValue;

		internal BulkOperationActionType ActionType;

		internal SubsetBulkOperationBase Executor;

		internal bool IsSchemaCached;

		/// <summary>
		/// Starts null. BuildSchemaTable writes Context.SkipDefaults after its reset and resolution
		/// steps, so Context must be set by then or that line throws NullReferenceException.
		/// </summary>
		internal BulkOperationContext Context = null;

		/// <summary>
		/// Resolves everything needed to describe the destination table, then returns
		/// Context.TargetTable. The steps run in a fixed order: reset, find the table name, check
		/// the connection, find the provider, build the writer, then load the schema. Each step
		/// uses what the earlier ones left behind.
		/// </summary>
		internal Z.BulkOperations.Internal.InformationSchema.Table BuildSchemaTable()
		{
			// Clears the state from any earlier schema build first, so values from a previous call
			// do not leak into this one.
			ResetSchemaState();
			// A table name that is already set is kept. Only a missing one is resolved, and the
			// validation below runs in both cases.
			if (!HasDestinationTableName())
			{
				ResolveDestinationTableName();
			}
			// These checks run after name resolution, so they see the final table name and
			// connection settings before any provider work starts.
			ValidateDestinationTableName();
			ValidateConnectionSpecified();
			ValidateExclusiveConnection();
			// Dynamic-connection validation is skipped unless IsEnabledFlag reports true.
			if (IsEnabledFlag())
			{
				ValidateDynamicConnection();
			}
			// A named connection is checked for existence before its connection string is loaded.
			// Provider detection from configuration happens only when a provider name is also
			// present.
			if (HasConnectionName())
			{
				ValidateConnectionNameExists();
				LoadConnectionString();
				if (HasProviderName())
				{
					DetectProviderFromConfiguration();
				}
			}
			// An existing connection object is validated. When only a name or factory was given,
			// this check is skipped.
			if (HasConnection())
			{
				ValidateConnectionOpen();
			}
			// The provider is detected only if none is known yet. Reflection is used when a target
			// connection string exists, and general resolution is used otherwise.
			if (!HasProvider())
			{
				if (HasTargetConnectionString())
				{
					DetectProviderByReflection();
				}
				else
				{
					ResolveProvider();
				}
			}
			// Set before the writer is created, so CreateProviderWriter and the schema lookups see
			// SkipDefaults as true.
			Context.SkipDefaults = true;
			CreateProviderWriter();
			ResolveTableName();
			// The schema key is computed first, because both the cache lookup and the later cache
			// store depend on it.
			FetchInformationSchemaKey();
			// On a cache hit the stored table is reused. On a miss the schema is read from the
			// source and then cached, so the next build with the same key takes the first branch.
			if (LoadInformationSchemaTable())
			{
				GetCachedInformationSchemaTable();
			}
			else
			{
				FetchInformationSchemaTable();
				CacheInformationSchemaTable();
			}
			// Whichever branch ran, the result is read from Context.TargetTable.
			return Context.TargetTable;
		}

		/// <summary>
		/// ActionType has to be set before Execute, because one Execute serves all five kinds of
		/// operation.
		/// </summary>
		public virtual void BulkDelete()
		{
			ActionType = BulkOperationActionType.Delete;
			Execute();
		}

		/// <summary>
		/// The source is kept in DataSourceValue and stays on the instance. A later parameterless
		/// call reuses it unless something replaces it.
		/// </summary>
		public virtual void BulkDelete(object datasource)
		{
			DataSourceValue = datasource;
			BulkDelete();
		}

		/// <summary>
		/// Only rows in the given state are kept. ToList collects them at call time, so
		/// DataSourceValue holds a fixed list rather than a lazy query over the table.
		/// </summary>
		public virtual void BulkDelete(DataTable datasource, DataRowState dataRowState)
		{
			DataSourceValue = DataRowConverter.GetRowsByState(datasource, dataRowState).ToList();
			BulkDelete();
		}

		/// <summary>
		/// The same token goes to OperationCancelToken and to Task.Run. If it is already cancelled
		/// when Task.Run is called, the task ends as Canceled without running DeleteInternal.
		/// </summary>
		public virtual Task BulkDeleteAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			OperationCancelToken = cancellationToken;
			return Task.Run(DeleteInternal, cancellationToken);
		}

		/// <summary>
		/// The datasource travels in a DeleteEntityCall, so Task.Run gets a parameterless method.
		/// The owner reference lets RunDelete act on this instance.
		/// </summary>
		public virtual Task BulkDeleteAsync(object datasource, CancellationToken cancellationToken = default(CancellationToken))
		{
			DeleteEntityCall deleteEntityCall = new DeleteEntityCall();
			deleteEntityCall.Owner = this;
			deleteEntityCall.Entity = datasource;
			OperationCancelToken = cancellationToken;
			return Task.Run(deleteEntityCall.RunDelete, cancellationToken);
		}

		/// <summary>
		/// Table and row state are carried together, so the row filtering happens inside the task
		/// rather than on the caller's thread.
		/// </summary>
		public virtual Task BulkDeleteAsync(DataTable datasource, DataRowState dataRowState, CancellationToken cancellationToken = default(CancellationToken))
		{
			DeleteTableCall deleteTableCall = new DeleteTableCall();
			deleteTableCall.Owner = this;
			deleteTableCall.Table = datasource;
			deleteTableCall.State = dataRowState;
			OperationCancelToken = cancellationToken;
			return Task.Run(deleteTableCall.RunDelete, cancellationToken);
		}

		public virtual void BulkInsert()
		{
			ActionType = BulkOperationActionType.Insert;
			Execute();
		}

		public virtual void BulkInsert(object datasource)
		{
			DataSourceValue = datasource;
			BulkInsert();
		}

		public virtual void BulkInsert(DataTable datasource, DataRowState dataRowState)
		{
			DataSourceValue = DataRowConverter.GetRowsByState(datasource, dataRowState).ToList();
			BulkInsert();
		}

		/// <summary>
		/// Same pattern as BulkDeleteAsync: store the token, then run InsertInternal on the thread
		/// pool.
		/// </summary>
		public virtual Task BulkInsertAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			OperationCancelToken = cancellationToken;
			return Task.Run(InsertInternal, cancellationToken);
		}

		/// <summary>
		/// The call object captures the datasource, so nothing is assigned to DataSourceValue
		/// before the task starts.
		/// </summary>
		public virtual Task BulkInsertAsync(object datasource, CancellationToken cancellationToken = default(CancellationToken))
		{
			InsertEntityCall insertEntityCall = new InsertEntityCall();
			insertEntityCall.Owner = this;
			insertEntityCall.Entity = datasource;
			OperationCancelToken = cancellationToken;
			return Task.Run(insertEntityCall.RunInsert, cancellationToken);
		}

		public virtual Task BulkInsertAsync(DataTable datasource, DataRowState dataRowState, CancellationToken cancellationToken = default(CancellationToken))
		{
			InsertTableCall insertTableCall = new InsertTableCall();
			insertTableCall.Owner = this;
			insertTableCall.Table = datasource;
			insertTableCall.State = dataRowState;
			OperationCancelToken = cancellationToken;
			return Task.Run(insertTableCall.RunInsert, cancellationToken);
		}

		/// <summary>
		/// Merge follows the same pattern as the other actions: set ActionType, then call the
		/// shared Execute.
		/// </summary>
		public virtual void BulkMerge()
		{
			ActionType = BulkOperationActionType.Merge;
			Execute();
		}

		public virtual void BulkMerge(object datasource)
		{
			DataSourceValue = datasource;
			BulkMerge();
		}

		/// <summary>
		/// The row state given here decides which rows reach the merge, and the rows are collected
		/// into a list before Execute runs.
		/// </summary>
		public virtual void BulkMerge(DataTable datasource, DataRowState dataRowState)
		{
			DataSourceValue = DataRowConverter.GetRowsByState(datasource, dataRowState).ToList();
			BulkMerge();
		}

		public virtual Task BulkMergeAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			OperationCancelToken = cancellationToken;
			return Task.Run(MergeInternal, cancellationToken);
		}

		public virtual Task BulkMergeAsync(object datasource, CancellationToken cancellationToken = default(CancellationToken))
		{
			MergeEntityCall mergeEntityCall = new MergeEntityCall();
			mergeEntityCall.Owner = this;
			mergeEntityCall.Entity = datasource;
			OperationCancelToken = cancellationToken;
			return Task.Run(mergeEntityCall.RunMerge, cancellationToken);
		}

		public virtual Task BulkMergeAsync(DataTable datasource, DataRowState dataRowState, CancellationToken cancellationToken = default(CancellationToken))
		{
			MergeTableCall mergeTableCall = new MergeTableCall();
			mergeTableCall.Owner = this;
			mergeTableCall.Table = datasource;
			mergeTableCall.State = dataRowState;
			OperationCancelToken = cancellationToken;
			return Task.Run(mergeTableCall.RunMerge, cancellationToken);
		}

		/// <summary>
		/// All three row sets are read before any operation runs, so one action cannot change the
		/// states another action selects by. Each non-empty set then runs in turn, inserts first,
		/// then updates, then deletes. Each call overwrites DataSourceValue and ActionType.
		/// Example: 3 added, 0 modified and 2 deleted rows give a BulkInsert of 3 rows, then a
		/// BulkDelete of 2 rows, and no update call.
		/// </summary>
		public virtual void BulkSaveChanges(DataTable dt)
		{
			List<DataRow> source = DataRowConverter.GetRowsByState(dt, DataRowState.Added).ToList();
			List<DataRow> list = DataRowConverter.GetRowsByState(dt, DataRowState.Deleted).ToList();
			List<DataRow> list2 = DataRowConverter.GetRowsByState(dt, DataRowState.Modified).ToList();
			if (source.Count() > 0)
			{
				BulkInsert(source);
			}
			if (list2.Count() > 0)
			{
				BulkUpdate(list2);
			}
			if (list.Count() > 0)
			{
				BulkDelete(list);
			}
		}

		/// <summary>
		/// Only the table is captured; RunSaveChanges does the state splitting inside the task.
		/// </summary>
		public virtual Task BulkSaveChangesAsync(DataTable dt, CancellationToken cancellationToken = default(CancellationToken))
		{
			SaveChangesState saveChangesState = new SaveChangesState();
			saveChangesState.Owner = this;
			saveChangesState.Table = dt;
			OperationCancelToken = cancellationToken;
			return Task.Run(saveChangesState.RunSaveChanges, cancellationToken);
		}

		/// <summary>
		/// Synchronize has no DataTable-with-row-state overload, unlike the other actions.
		/// </summary>
		public virtual void BulkSynchronize()
		{
			ActionType = BulkOperationActionType.Synchronize;
			Execute();
		}

		public virtual void BulkSynchronize(object datasource)
		{
			DataSourceValue = datasource;
			BulkSynchronize();
		}

		public virtual Task BulkSynchronizeAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			OperationCancelToken = cancellationToken;
			return Task.Run(SynchronizeInternal, cancellationToken);
		}

		/// <summary>
		/// Same pattern as the other async overloads: a SynchronizeEntityCall carries the
		/// datasource, and the token is stored before Task.Run.
		/// </summary>
		public virtual Task BulkSynchronizeAsync(object datasource, CancellationToken cancellationToken = default(CancellationToken))
		{
			SynchronizeEntityCall synchronizeEntityCall = new SynchronizeEntityCall();
			synchronizeEntityCall.Owner = this;
			synchronizeEntityCall.Entity = datasource;
			OperationCancelToken = cancellationToken;
			return Task.Run(synchronizeEntityCall.RunSynchronize, cancellationToken);
		}

		/// <summary>
		/// Update follows the same pattern: ActionType is set first, then the shared Execute runs.
		/// </summary>
		public virtual void BulkUpdate()
		{
			ActionType = BulkOperationActionType.Update;
			Execute();
		}

		public virtual void BulkUpdate(object datasource)
		{
			DataSourceValue = datasource;
			BulkUpdate();
		}

		/// <summary>
		/// Only rows in the given state become DataSourceValue, collected into a list before the
		/// update runs.
		/// </summary>
		public virtual void BulkUpdate(DataTable datasource, DataRowState dataRowState)
		{
			DataSourceValue = DataRowConverter.GetRowsByState(datasource, dataRowState).ToList();
			BulkUpdate();
		}

		public virtual Task BulkUpdateAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			OperationCancelToken = cancellationToken;
			return Task.Run(UpdateInternal, cancellationToken);
		}

		public virtual Task BulkUpdateAsync(object datasource, CancellationToken cancellationToken = default(CancellationToken))
		{
			UpdateEntityCall updateEntityCall = new UpdateEntityCall();
			updateEntityCall.Owner = this;
			updateEntityCall.Entity = datasource;
			OperationCancelToken = cancellationToken;
			return Task.Run(updateEntityCall.RunUpdate, cancellationToken);
		}

		/// <summary>
		/// The table and state are captured, so filtering and updating both happen inside the task.
		/// </summary>
		public virtual Task BulkUpdateAsync(DataTable datasource, DataRowState dataRowState, CancellationToken cancellationToken = default(CancellationToken))
		{
			UpdateTableCall updateTableCall = new UpdateTableCall();
			updateTableCall.Owner = this;
			updateTableCall.Table = datasource;
			updateTableCall.State = dataRowState;
			OperationCancelToken = cancellationToken;
			return Task.Run(updateTableCall.RunUpdate, cancellationToken);
		}

		/// <summary>
		/// Uses the System.Runtime.Caching Add. If the key already exists, that Add keeps the
		/// existing entry and does not store the new operation, and its boolean result is not
		/// passed back from here.
		/// </summary>
		public static void Cache(string key, BulkOperation operation)
		{
			BulkOperationManager.Cache.Add(new CacheItem(key, operation), null);
		}

		/// <summary>
		/// Removes the entry for the key from the shared cache, which every BulkOperation instance
		/// uses.
		/// </summary>
		public static void RemoveFromCache(string key)
		{
			BulkOperationManager.Cache.Remove(key);
		}

		/// <summary>
		/// Shortcut for the generic lookup with BulkOperation as the type.
		/// </summary>
		public static BulkOperation GetFromCache(string key)
		{
			return GetFromCache<BulkOperation>(key);
		}

		/// <summary>
		/// A missing key gives null from Get, and the cast then returns null. An entry of some
		/// other type makes the cast throw InvalidCastException.
		/// </summary>
		public static T GetFromCache<T>(string key) where T : BulkOperation
		{
			object obj = BulkOperationManager.Cache.Get(key);
			return (T)obj;
		}

		/// <summary>
		/// Only the IsCompiled flag is cleared. Code that reads it afterwards sees the operation as
		/// not yet compiled.
		/// </summary>
		public void Recompile()
		{
			IsCompiled = false;
		}
	}
}
