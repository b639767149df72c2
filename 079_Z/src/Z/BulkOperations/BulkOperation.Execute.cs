/*
 * Runs one bulk operation inside the partial BulkOperation class, working through shared instance
 * state that each step reads or writes. Unless IsKeepConnectionOpen() is true, it first runs a
 * long fixed setup: validating the source and options, detecting the provider, loading the schema
 * table, resolving column mappings and conditions, and setting provider-specific context values.
 * It then raises the executing callback, validates options, checks cancellation and the license,
 * and writes back the executor's column subset. It ends by collecting audit entries and raising
 * the executed callbacks. The order matters because later steps read what earlier ones set, such
 * as the provider, schema table and resolved mappings.
 */
using System.Linq;
using System.Diagnostics;
using System.Text;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.CompilerServices;

namespace Z.BulkOperations
{
	public partial class BulkOperation : IDisposable
	{
		#region Methods

		#region Default
		/// <summary>
		/// Three early returns end this method before its last steps. The checks at the
		/// mapped-column test and at CheckUpdateAllowed also skip the callbacks and license check.
		/// The IsAllowIdentityInsert branch skips the audit collection and both executed callbacks.
		/// </summary>
		internal void Execute()
		{
			// Only these two action types have RowsAffected reset to -1 here; every other action
			// type keeps whatever value it already had.
			if (this.ActionType == BulkOperationActionType.UpdateFromQuery || this.ActionType == BulkOperationActionType.DeleteFromQuery)
				this.RowsAffected = -1;

			// The log builder and stopwatch are created only when missing, so an existing instance
			// is reused and is not cleared here.
			if (this.UseLogDumpValue == true)
			{
				if (this.SqlBuilder == null)
					this.SqlBuilder = new System.Text.StringBuilder();
			}
			if (this.UseStopwatchForSqlExecutingTime == true)
			{
				if (this.StopwatchForSqlExecutingTimeValue == null)
					this.StopwatchForSqlExecutingTimeValue = new System.Diagnostics.Stopwatch();
			}
			// When the connection is kept open, this whole setup is skipped and state from an
			// earlier run is used as it stands.
			if (this.IsKeepConnectionOpen() == false)
			{
				this.ResetSchemaState();
				this.ValidateDataSource();
				this.CreateAccessorIterator();
				// A list of objects is converted to a memory source first. The second conversion
				// runs only when IsNotCancelled() returns false.
				if (this.IsMemoryListOfObjects())
					this.ConvertEnumerableToMemoryDataSource();
				if (this.IsMemoryDataSource())
				{
					if (this.IsNotCancelled() == false)
						this.ConvertDataSourceToMemoryDataSource();
				}
				// Returning here skips everything below, including the executing and executed
				// callbacks, the license check and audit collection.
				if (this.HasMappedColumnsAndNotSynchronize()) return;

				this.ValidateBatchDelayInterval();
				this.ValidateBatchSize();
				this.ValidateBatchTimeout();
				// The destination table name is resolved only when none is set, but it is
				// validated in both cases.
				if (this.HasDestinationTableName() == false)
					this.ResolveDestinationTableName();
				this.ValidateDestinationTableName();
				// Parallel batch settings are validated only when the operation runs in parallel.
				if (this.IsParallel())
				{
					this.ValidateParallelBatchByTask();
					this.ValidateParallelMinBatch();
					this.ValidateParallelMinRecord();
				}
				this.ValidateTemporaryTableBatchByTable();
				this.ValidateTemporaryTableInsertBatchSize();
				this.ValidateTemporaryTableMinRecord();
				this.ValidateTransactionExclusive();
				// An internal transaction is checked against by-operation rules; otherwise an
				// external transaction is checked for parallel use.
				if (this.HasInternalTransaction())
					this.ValidateByOperationTransaction();
				else
					this.ValidateExternalTransactionParallel();
				this.ValidateConnectionSpecified();
				this.ValidateExclusiveConnection();
				if (this.IsEnabledFlag())
					this.ValidateDynamicConnection();
				// A named connection must exist before its connection string is loaded, and the
				// provider is read from configuration only when a provider name is also present.
				if (this.HasConnectionName())
				{
					this.ValidateConnectionNameExists();
					this.LoadConnectionString();
					if (this.HasProviderName())
						this.DetectProviderFromConfiguration();
				}
				if (this.HasConnection())
					this.ValidateConnectionOpen();
				// The provider is detected only when none is set: by reflection when a target
				// connection string exists, otherwise by ResolveProvider. It must be known before
				// CreateProviderWriter runs.
				if (this.HasProvider() == false)
				{
					if (this.HasTargetConnectionString())
						this.DetectProviderByReflection();
					else
						this.ResolveProvider();
				}
				// SkipDefaults is set to true on every run through setup, regardless of options.
				this.Context.SkipDefaults = true;

				this.CreateProviderWriter();
				this.ResolveTableName();
				// The schema name is applied only after ResolveTableName, and only when
				// DestinationSchemaName is non-empty.
				if (!string.IsNullOrEmpty(this.DestinationSchemaName))
					this.ApplySchemaToTableName();

				// The key is fetched first because the cache lookup depends on it. When
				// LoadInformationSchemaTable returns false, the table is fetched and stored;
				// otherwise the cached copy is used.
				this.FetchInformationSchemaKey();
				if (!this.LoadInformationSchemaTable())
				{
					this.FetchInformationSchemaTable();
					this.CacheInformationSchemaTable();
				}
				else
					this.GetCachedInformationSchemaTable();
				// Mappings are collected and resolved on every run, but the per-kind resolution
				// steps below run only when there are mappings.
				this.CollectColumnMappings();
				this.ResolveColumnMappings();
				if (this.HasMappings())
				{
					if (this.HasExpressionMappings())
						this.ResolveExpressionColumns();
					if (this.HasOrdinalMappings())
					{
						// Source ordinals are validated only when ShouldResolveSourceNames is
						// true, but they are resolved in either case.
						if (this.ShouldResolveSourceNames())
							this.ValidateSourceOrdinals();
						this.ResolveSourceOrdinals();
					}
					if (this.HasNameMappings())
						this.ResolveColumnNames();
					if (this.HasConstantMappings())
						this.ResolveConstantValues();
					if (this.HasValueFactoryMappings())
						this.ResolveValueFactories();
					if (this.HasInputMappings())
						this.ResolveMappingByExpression();
					if (this.HasPrimaryKeyMappings())
					{
						// Destination ordinals are validated before the ordinal mappings that
						// depend on them are resolved.
						this.ValidateDestinationOrdinals();
						this.ResolveOrdinalMappings();
					}
					if (this.HasOutputMappings())
						this.ResolveMappingByName();
					this.UpdateRowsAffectedValidation();
				}
				// Each column option comes in two forms: the expression form is resolved first,
				// then the names form. The two checks are independent, so both can run.
				if (this.HasColumnInputExpression())
					this.ResolveColumnInput();
				if (this.HasColumnInputNames())
					this.ResolveColumnInputNames();
				if (this.HasColumnInputOutputExpression())
					this.ResolveInputOutputColumns();
				if (this.HasColumnInputOutputNames())
					this.ResolveColumnInputOutputNames();
				if (this.HasColumnOutputExpression())
					this.ResolveColumnOutput();
				if (this.HasColumnOutputNames())
					this.ResolveColumnOutputNames();
				if (this.HasColumnPrimaryKeyExpression())
					this.ResolvePrimaryKeys();
				if (this.HasColumnPrimaryKeyNames())
					this.ResolveColumnPrimaryKeys();
				if (this.HasColumnSynchronizeDeleteKeySubsetExpression())
					this.ResolveSynchronizeDeleteKeys();
				if (this.HasColumnSynchronizeDeleteKeySubsetNames())
					this.ResolveColumnSynchronizeDeleteKeySubsetNames();
				// These validations run only after every explicit column list above has been
				// resolved.
				this.ValidateSourceNameMappings();
				this.ValidateDestinationResolved();
				this.ValidateDestinationMappings();
				// Auto-mapping runs only when no output columns exist. The modes are tried in
				// order: by name, then by ordinal, then by indexer name. If none applies, no
				// auto-mapping happens.
				if (this.HasOutputColumns() == false)
				{
					if (this.IsByName())
						this.AutoMapByName();
					else
					{
						if (this.IsByOrdinal())
							this.AutoMapByOrdinal();
						else
						{
							if (this.IsByIndexerName())
								this.AutoMapByIndexerName();
						}
					}
				}
				// Matched-condition options for merge, update, delete and synchronize each resolve
				// their expression form before their names form, one independent pair per option.
				if (this.HasMergeMatchedAndConditionExpression())
					this.ResolveMergeMatchedAndConditionExpression();
				if (this.HasMergeMatchedAndConditionNames())
					this.CollectMergeMatchedConditions();
				if (this.HasMergeMatchedAndOneNotConditionExpression())
					this.ResolveMergeMatchedAndOneNotConditionExpression();
				if (this.HasMergeMatchedAndOneNotConditionNames())
					this.CollectMergeMatchedOneNotConditions();
				if (this.HasUpdateMatchedAndConditionExpression())
					this.ResolveUpdateMatchedAndConditionExpression();
				if (this.HasUpdateMatchedAndConditionNames())
					this.CollectUpdateMatchedConditions();
				if (this.HasUpdateMatchedAndOneNotConditionExpression())
					this.ResolveUpdateMatchedAndOneNotConditionExpression();
				if (this.HasUpdateMatchedAndOneNotConditionNames())
					this.CollectUpdateMatchedOneNotConditions();
				if (this.HasDeleteMatchedAndConditionExpression())
					this.ResolveDeleteMatchedAndConditionExpression();
				if (this.HasDeleteMatchedAndConditionNames())
					this.MarkDeleteMatchedAndCondition();
				if (this.HasDeleteMatchedAndOneNotConditionExpression())
					this.ResolveDeleteMatchedAndOneNotConditionExpression();
				if (this.HasDeleteMatchedAndOneNotConditionNames())
					this.MarkDeleteMatchedAndOneNotCondition();
				if (this.HasSynchronizeMatchedAndConditionExpression())
					this.ResolveSynchronizeMatchedAndConditionExpression();
				if (this.HasSynchronizeMatchedAndConditionNames())
					this.CollectSynchronizeMatchedConditions();
				if (this.HasSynchronizeMatchedAndOneNotConditionExpression())
					this.ResolveSynchronizeMatchedAndOneNotConditionExpression();
				if (this.HasSynchronizeMatchedAndOneNotConditionNames())
					this.CollectSynchronizeMatchedOneNotConditions();
				// Ignore options for insert, update, merge and synchronize follow the same
				// expression-then-names pairing.
				if (this.HasIgnoreOnInsertExpression())
					this.ResolveIgnoreOnInsertExpression();
				if (this.HasIgnoreOnInsertNames())
					this.ApplyIgnoreOnInsert();
				if (this.HasIgnoreOnUpdateExpression())
					this.ResolveIgnoreOnUpdateExpression();
				if (this.HasIgnoreOnUpdateNames())
					this.MarkIgnoreOnUpdates();
				if (this.HasIgnoreOnMergeInsertExpression())
					this.ResolveIgnoreOnMergeInsertExpression();
				if (this.HasIgnoreOnMergeInsertNames())
					this.ApplyIgnoreOnMergeInsert();
				if (this.HasIgnoreOnMergeUpdateExpression())
					this.ResolveIgnoreOnMergeUpdateExpression();
				if (this.HasIgnoreOnMergeUpdateNames())
					this.ApplyIgnoreOnMergeUpdate();
				if (this.HasIgnoreOnSynchronizeInsertExpression())
					this.ResolveIgnoreOnSynchronizeInsertExpression();
				if (this.HasIgnoreOnSynchronizeInsertNames())
					this.MarkIgnoreOnSynchronizeInserts();
				if (this.HasIgnoreOnSynchronizeUpdateExpression())
					this.ResolveIgnoreOnSynchronizeUpdateExpression();
				if (this.HasIgnoreOnSynchronizeUpdateNames())
					this.MarkIgnoreOnSynchronizeUpdates();
				// The synchronize-update coalesce steps are guarded by HasCoalesceNames and
				// HasCoalesceDestinationNames, unlike the other pairs, which use option-specific
				// checks.
				if (this.HasCoalesceOnMergeUpdateExpression())
					this.ResolveCoalesceOnMergeUpdateExpression();
				if (this.HasCoalesceOnMergeUpdateNames())
					this.ApplyCoalesceOnMergeUpdate();
				if (this.HasCoalesceDestinationOnMergeUpdateExpression())
					this.ResolveCoalesceDestinationOnMergeUpdateExpression();
				if (this.HasCoalesceDestinationOnMergeUpdateNames())
					this.ApplyCoalesceDestinationOnMergeUpdate();
				if (this.HasCoalesceOnSynchronizeUpdateExpression())
					this.ResolveCoalesceOnSynchronizeUpdateExpression();
				if (this.HasCoalesceNames())
					this.ApplyCoalesceOnSynchronizeUpdate();
				if (this.HasCoalesceDestinationOnSynchronizeUpdateExpression())
					this.ResolveCoalesceDestinationOnSynchronizeUpdateExpression();
				if (this.HasCoalesceDestinationNames())
					this.ApplyCoalesceDestinationOnSynchronizeUpdate();
				if (this.HasCoalesceOnUpdateExpression())
					this.ResolveCoalesceOnUpdateExpression();
				if (this.HasCoalesceOnUpdateNames())
					this.ApplyCoalesceOnUpdate();
				if (this.HasCoalesceDestinationOnUpdateExpression())
					this.ResolveCoalesceDestinationOnUpdateExpression();
				if (this.HasCoalesceDestinationOnUpdateNames())
					this.ApplyCoalesceDestinationOnUpdate();
				// Ignore options for matched conditions resolve in the same pairwise order as the
				// condition options above.
				if (this.HasIgnoreOnDeleteMatchedAndConditionExpression())
					this.ResolveIgnoreOnDeleteMatchedAndConditionExpression();
				if (this.HasIgnoreOnDeleteMatchedAndConditionNames())
					this.ResolveIgnoreOnDeleteMatchedAndCondition();
				if (this.HasIgnoreOnDeleteMatchedAndOneNotConditionExpression())
					this.ResolveIgnoreOnDeleteMatchedAndOneNotConditionExpression();
				if (this.HasIgnoreOnDeleteMatchedAndOneNotConditionNames())
					this.ResolveIgnoreOnDeleteMatchedAndOneNotCondition();
				if (this.HasIgnoreOnMergeMatchedAndConditionExpression())
					this.ResolveIgnoreOnMergeMatchedAndConditionExpression();
				if (this.HasIgnoreOnMergeMatchedAndConditionNames())
					this.ResolveIgnoreOnMergeMatchedAndCondition();
				if (this.HasIgnoreOnMergeMatchedAndOneNotConditionExpression())
					this.ResolveIgnoreOnMergeMatchedAndOneNotConditionExpression();
				if (this.HasIgnoreOnMergeMatchedAndOneNotConditionNames())
					this.ResolveIgnoreOnMergeMatchedAndOneNotCondition();
				if (this.HasIgnoreOnUpdateMatchedAndConditionExpression())
					this.ResolveIgnoreOnUpdateMatchedAndConditionExpression();
				if (this.HasIgnoreOnUpdateMatchedAndConditionNames())
					this.ExcludeUpdateMatchedConditions();
				if (this.HasIgnoreOnUpdateMatchedAndOneNotConditionExpression())
					this.ResolveIgnoreOnUpdateMatchedAndOneNotConditionExpression();
				if (this.HasIgnoreOnUpdateMatchedAndOneNotConditionNames())
					this.ExcludeUpdateMatchedOneNotConditions();
				if (this.HasIgnoreOnSynchronizeMatchedAndConditionExpression())
					this.ResolveIgnoreOnSynchronizeMatchedAndConditionExpression();
				if (this.HasIgnoreOnSynchronizeMatchedAndConditionNames())
					this.ExcludeSynchronizeMatchedConditions();
				if (this.HasIgnoreOnSynchronizeMatchedAndOneNotConditionExpression())
					this.ResolveIgnoreOnSynchronizeMatchedAndOneNotConditionExpression();
				if (this.HasIgnoreOnSynchronizeMatchedAndOneNotConditionNames())
					this.ExcludeSynchronizeMatchedOneNotConditions();
				if (this.HasColumnStagingTableFormulaExpression())
					this.ResolveColumnStagingTableFormulaExpression();
				if (this.HasColumnStagingFormulaNames())
					this.ResolveColumnStagingFormulas();
				if (this.HasIgnoreColumnOutputExpression())
					this.ResolveIgnoreColumnOutputExpression();
				if (this.HasIgnoreColumnOutputNames())
					this.UnmarkIgnoreColumnOutput();
				// Each input expression is applied before its resulting inputs are validated.
				if (this.HasOnMergeUpdateInputExpression())
					this.ApplyMergeUpdateInput();
				if (this.HasOnMergeUpdateInputs())
					this.ValidateOnMergeUpdateInputs();
				if (this.HasOnMergeInsertInputExpression())
					this.ApplyMergeInsertInput();
				if (this.HasOnMergeInsertInputs())
					this.ValidateOnMergeInsertInputs();
				if (this.HasOnSynchronizeInsertInputExpression())
					this.ApplySyncInsertInput();
				if (this.HasOnSynchronizeInsertInputs())
					this.ValidateOnSynchronizeInsertInputs();
				if (this.HasOnSynchronizeUpdateInputExpression())
					this.ApplySyncUpdateInput();
				if (this.HasOnSynchronizeUpdateInputs())
					this.ValidateOnSynchronizeUpdateInputs();
				// IsActionSupported is evaluated once and reused. Key resolution runs when the
				// action is supported or UseCompile is set. The existence check and
				// CheckUpdateAllowed run only for supported actions, and a false result from
				// CheckUpdateAllowed ends the method with nothing after it run.
				bool varIsActionSupported = this.IsActionSupported();
				if (varIsActionSupported == true || this.UseCompile == true)
				{
					if (this.HasPrimaryKeys() == false)
					{
						// When MapPrimaryKeys returns false, the identity column is resolved as
						// the fallback key.
						if (this.MapPrimaryKeys() == false)
							this.ResolveIdentityColumn();
					}
					if (varIsActionSupported == true)
					{
						this.ValidatePrimaryKeyExists();
						if (this.CheckUpdateAllowed() == false)
							return;
					}
				}
				// In micro-benchmark mode, an identity column is added before the all-source and
				// all-destination checks below.
				if (this.InternalOptions.isMicroBenchMarksMode)
					this.AddFirstIdentityColumn();
				// The steps from here on build the final column sets in sequence. Each one reads
				// lists produced by the steps before it, so their order should be kept.
				this.ValidateAllSourceMapped2();

				this.ValidateAllDestinationMapped2();
				this.MergeInputColumns();
				this.CollectStagingColumns();
				this.CollectInputColumns();
				this.CollectIdentityFreeColumns();
				this.BuildInsertColumnMappings();
				this.BuildDeleteColumnMappings();
				this.AddIndexColumn();
				this.BuildMatchingColumns();
				this.ApplyAutoTruncate();
				this.ResolveDefaultValueFlag();
				this.ValidateDefaultValueResolution();
				this.PrepareOperation();
				// Data columns are mapped only when ExpandNestedProperties is true.
				if (this.ExpandNestedProperties == true)
					this.MapDataColumns();

				// RetryCount uses ConnectionTimeoutSeconds when it is non-zero. Otherwise it uses
				// the connection's ConnectionTimeout when that exceeds 120, else 120. For example,
				// with no override, a timeout of 30 gives 120 and a timeout of 300 gives 300; with
				// no connection the result is 120.
				this.Context.RetryCount = this.ConnectionTimeoutSeconds != default ? this.ConnectionTimeoutSeconds : (this.ConnectionValue != null && this.ConnectionValue.ConnectionTimeout > 120 ? this.ConnectionValue.ConnectionTimeout : 120);
				this.Context.ProcessedRows = 100_000;

				// Per-provider batch limits. A non-default BatchSizeValue always overrides the
				// provider default, so each branch only supplies the fallback used when BatchSizeValue
				// is zero.
				if (this.ProviderValue == ProviderType.MySql || this.ProviderValue == ProviderType.MySqlDevArt || this.ProviderValue == ProviderType.MySqlConnector)
					this.Context.TimeoutSeconds = this.BatchSizeValue == default ? 200 : this.BatchSizeValue;
				else if (this.ProviderValue == ProviderType.SQLite || this.ProviderValue == ProviderType.SQLiteMicrosoft || this.ProviderValue == ProviderType.SQLiteDevArt)
				{
					// For SQLite, when there is no external transaction and the internal
					// transaction is still Default, it becomes ByOperation. An explicitly chosen
					// internal transaction type is kept.
					this.Context.TimeoutSeconds = this.BatchSizeValue == default ? 1 : this.BatchSizeValue;
					if (this.TransactionValue == null)
					{
						if (this.InternalTransactionValue == InternalTransactionType.Default)
							this.InternalTransactionValue = InternalTransactionType.ByOperation;
					}
				}
				else if (this.ProviderValue == ProviderType.SqlServer || this.ProviderValue == ProviderType.GlimpseSqlServer ||
						this.ProviderValue == ProviderType.HibernatingRhinosAppenderSqlServer || this.ProviderValue == ProviderType.MiniProfilerSqlServer)
				{
					// HasNoTimeoutOverride sets RetryCount to zero, replacing the value computed
					// above. In this setup, only the SQL Server branch calls Executor.Execute.
					if (this.HasNoTimeoutOverride == true)
						this.Context.RetryCount = 0;
					this.Context.TimeoutSeconds = this.BatchSizeValue == default ? 10_000 : this.BatchSizeValue;

					if (this.HasSqlBulkCopyOptions() == true)
						this.ValidateSqlBulkCopyOptions();
					this.Executor.Execute();
				}
				else if (this.ProviderValue == ProviderType.SqlServerCompact)
				{
					// SQL Server Compact always sets RetryCount to zero. The unique index is
					// checked and its ordinals are set only when ActionType differs from its
					// default value.
					this.Context.TimeoutSeconds = this.BatchSizeValue == default ? 10_000 : this.BatchSizeValue;
					this.Context.RetryCount = 0;
					this.ValidateParallelSynchronize();
					if (this.ActionType != default)
					{
						this.ValidateUniqueIndex();
						this.SetIndexOrdinals();
					}
				}
				else if (this.ProviderValue == ProviderType.PostgreSql || this.ProviderValue == ProviderType.PostgreSqlDevArt)
				{
					this.Context.TimeoutSeconds = this.BatchSizeValue == default ? 10_000 : this.BatchSizeValue;
					if (this.HasNoTimeoutOverride == true)
						this.Context.RetryCount = 0;
				}
				else if (this.ProviderValue == ProviderType.Oracle || this.ProviderValue == ProviderType.OracleManaged || this.ProviderValue == ProviderType.OracleDevArt ||
						this.ProviderValue == ProviderType.HibernatingRhinosAppenderOracle || this.ProviderValue == ProviderType.HibernatingRhinosAppenderOracleDevArt || this.ProviderValue == ProviderType.HibernatingRhinosAppenderOracleManaged)
				{
					// For Oracle, the default action and Delete fall back to 2000, while every
					// other action falls back to 200. When the action is the default one and
					// InsertIfNotExists is set, PendingBatch14 is cleared.
					if (this.ActionType == default || this.ActionType == BulkOperationActionType.Delete)
						this.Context.TimeoutSeconds = this.BatchSizeValue == default ? 2000 : this.BatchSizeValue;
					else
						this.Context.TimeoutSeconds = this.BatchSizeValue == default ? 200 : this.BatchSizeValue;

					if (this.ActionType == default)
					{
						if (this.InsertIfNotExists == true)
							this.Context.PendingBatch14.Clear();
					}
				}
				else if (this.ProviderValue == ProviderType.Firebird)
					this.Context.TimeoutSeconds = this.UseAudit || this.Context.PendingBatch14.Count > 0 ? 1 : 125;
				else if (this.ProviderValue == ProviderType.Effort)
					this.Context.TimeoutSeconds = int.MaxValue;
				else if (this.ProviderValue == ProviderType.EFCoreInMemory)
					this.Context.TimeoutSeconds = int.MaxValue;

				// The provider support check runs only when the schema is not cached and
				// IsUpperCase is false. When the provider is unsupported, it throws with the
				// message built for these flags.
				if (this.IsSchemaCached == false)
				{
					if (this.IsUpperCase == false)
					{
						if (LicenseValidator.IsProviderSupported(this.ProviderValue, this.ExpandNestedProperties, this._isDapperPlus, this._isLinqToSql, false) == false)
							throw new Exception(LicenseValidator.GetProviderWithoutSupportListErrorMessage(this.ProviderValue, this.ExpandNestedProperties, this._isDapperPlus, this._isLinqToSql));
					}
				}

				// IsCompiled is set only at the end of setup, so any step above that throws or
				// returns leaves it unchanged.
				if (this.UseCompileValue == true)
					this.IsCompiled = true;
			}

			// The executing callback receives this instance and runs whether or not setup ran on
			// this call.
			if (this.BulkOperationExecutingValue != null)
				this.BulkOperationExecutingValue(this);

			// When Debug1 is true, iterator diagnostics are thrown at this point.
			if (this.Debug1 == true)
				this.ThrowIteratorDiagnostics();

			// Options are validated after BulkOperationExecutingValue, so changes made in the callback
			// are checked.
			this.ValidateOptions();

			// Cancellation is checked after option validation and before the license check and any
			// column writes. A cancelled token throws OperationCanceledException.
			var cancellationToken = this.OperationCancelToken;
			cancellationToken.ThrowIfCancellationRequested();

			//License
			if (ProviderSupport.IsInvalidLicense(this.ProviderValue) == true)
			{
				// An invalid license always throws. The message depends on the first flag that is
				// set, in the order ExpandNestedProperties, _isDapperPlus and _isLinqToSql; when
				// none is set, a general message is used.
				if (this.ExpandNestedProperties == true)
					throw new Exception(LicenseValidator.GetErrorMessage("ERROR_0013: You currently use an illegal license, LicenseName:{0}; LicenseKey:{1}. If you would like to help us and make this project better, please purchase a legal license: https://vendor-one.example/pricing. Otherwise, you can use for free the library by downloading the latest version at the beginning of every month."));
				if (this._isDapperPlus == true)
					throw new Exception(LicenseValidator.GetErrorMessage("ERROR_0013: You currently use an illegal license, LicenseName:{0}; LicenseKey:{1}. If you would like to help us and make this project better, please purchase a legal license: https://vendor-two.example/pricing. Otherwise, you can use for free the library by downloading the latest version at the beginning of every month."));
				if (this._isLinqToSql == true)
					throw new Exception(LicenseValidator.GetErrorMessage("ERROR_0013: You currently use an illegal license, LicenseName:{0}; LicenseKey:{1}. If you would like to help us and make this project better, please purchase a legal license: https://vendor-three.example/pricing. Otherwise, you can use for free the library by downloading the latest version at the beginning of every month."));

				throw new Exception(LicenseValidator.GetErrorMessage("ERROR_0013: You currently use an illegal license, LicenseName:{0}; LicenseKey:{1}. If you would like to help us and make this project better, please purchase a legal license: https://vendor-four.example/pricing. Otherwise, you can use for free the library by downloading the latest version at the beginning of every month."));
			}

			List<MappedColumn> varColumnList = this.Executor.GetSubsetItems();

			// With IsAllowIdentityInsert, the subset is only stored in ColumnList before
			// returning. The subset is not written back, and audit collection and the executed
			// callbacks are skipped.
			if (this.IsAllowIdentityInsert == true)
			{
				this.ColumnList = varColumnList;
				return;
			}
			
			// The subset is written back between MakeColumnsWritable and MakeColumnsReadOnly, so
			// the columns are writable only during SetSubsetItems.
			this.MakeColumnsWritable();
			this.Executor.SetSubsetItems(varColumnList);
			this.MakeColumnsReadOnly();

			// AuditBag is copied into a list here. AuditEntries2 is replaced unless
			// IsAuditAppendOnly is true and a list already exists; in that case the copy is
			// appended. For example, 3 existing entries plus 2 in the bag give 5.
			if (this.IsAuditDisabled == true)
			{
				if (this.IsAuditAppendOnly == false || this.AuditEntries2 == null)
					this.AuditEntries2 = this.AuditBag.ToList();
				else
					this.AuditEntries2.AddRange(this.AuditBag.ToList());
			}

			// BulkOperationExecutedValue runs before AfterExecuteCallback, both after the column and audit
			// steps.
			if (this.BulkOperationExecutedValue != null)
				this.BulkOperationExecutedValue(this);
			if (this.AfterExecuteCallback != null)
				this.AfterExecuteCallback(this);
		}
		#endregion 

		#endregion
	}
}
