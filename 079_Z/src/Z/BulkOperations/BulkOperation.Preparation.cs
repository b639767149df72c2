/*
 * Prepares a bulk operation before it runs, and converts its data source into in-memory forms.
 * RunPreparationSteps sets up logging and timing state, checks batch, transaction and connection
 * settings, and works out the provider. It then loads the destination's information schema from a
 * cache or fetches it and caches it. Next it resolves column mappings and primary keys, sets
 * values on Context, and raises the executing hook, audit collection and executed hooks in that
 * order. The conversion helpers wrap any failure in an exception that keeps the cause as its inner
 * exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Z.BulkOperations
{
    public partial class BulkOperation : IDisposable
    {
        internal void RunPreparationSteps()
        {
            // Reset unconditionally at the start of each run, so a count left from an earlier run
            // on this instance does not carry over.
            RowsAffected = -1;

            // The builder and the stopwatch below are created only when missing, so one that
            // already exists is reused across runs.
            if (UseLogDumpValue && SqlBuilder == null)
            {
                SqlBuilder = new StringBuilder();
            }

            if (UseStopwatchForSqlExecutingTime && StopwatchForSqlExecutingTimeValue == null)
            {
                StopwatchForSqlExecutingTimeValue = new Stopwatch();
            }

            ResetSchemaState();

            CreateAccessorIterator();
            ValidateBatchDelayInterval();
            ValidateBatchSize();
            ValidateBatchTimeout();

            // A destination name the caller already set is kept; otherwise one is resolved. Either
            // way it is validated on the next line.
            if (!HasDestinationTableName())
            {
                ResolveDestinationTableName();
            }

            ValidateDestinationTableName();
            ValidateTransactionExclusive();

            // Only one of the two transaction checks runs: the per-operation check for an internal
            // transaction, the parallel check otherwise.
            if (HasInternalTransaction())
            {
                ValidateByOperationTransaction();
            }
            else
            {
                ValidateExternalTransactionParallel();
            }

            ValidateConnectionSpecified();
            ValidateExclusiveConnection();

            if (IsEnabledFlag())
            {
                ValidateDynamicConnection();
            }

            // A connection name leads to loading its connection string. The provider is read from
            // configuration only when a provider name is also present.
            if (HasConnectionName())
            {
                ValidateConnectionNameExists();
                LoadConnectionString();

                if (HasProviderName())
                {
                    DetectProviderFromConfiguration();
                }
            }

            if (HasConnection())
            {
                ValidateConnectionOpen();
            }

            // Provider detection runs only when no provider is set yet. Reflection is used when a
            // target connection string exists; otherwise the provider is resolved another way.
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

            CreateProviderWriter();

            ResolveTableName();
            // The key is fetched before the lookup because both the cache read and the cache write
            // below depend on it.
            FetchInformationSchemaKey();

            // On a cache miss the schema is fetched and then stored, so a later run with the same
            // key takes the cached branch.
            if (LoadInformationSchemaTable())
            {
                GetCachedInformationSchemaTable();
            }
            else
            {
                FetchInformationSchemaTable();
                CacheInformationSchemaTable();
            }

            CollectColumnMappings();
            ResolveColumnMappings();

            // Each kind of mapping is checked and resolved on its own, so any mix of expression,
            // name, input and output mappings is handled.
            if (HasMappings())
            {
                if (HasExpressionMappings())
                {
                    ResolveExpressionColumns();
                }

                if (HasNameMappings())
                {
                    ResolveColumnNames();
                }

                if (HasInputMappings())
                {
                    ResolveMappingByExpression();
                }

                if (HasOutputMappings())
                {
                    ResolveMappingByName();
                }
            }

            if (HasColumnInputExpression())
            {
                ResolveColumnInput();
            }

            if (HasColumnPrimaryKeyExpression())
            {
                ResolvePrimaryKeys();
            }

            ValidateSourceNameMappings();
            ValidateDestinationResolved();
            ValidateDestinationMappings();

            // Name-based auto-mapping runs only when no pending output columns exist and
            // AutoMapValue is ByName.
            if (!HasOutputColumns())
            {
                if (IsByName())
                {
                    AutoMapByName();
                }
            }

            // Primary keys are looked for in order: existing keys, then mapped keys, and only when
            // mapping finds none, the identity column. The existence check runs after all of
            // these.
            if (IsActionSupported())
            {
                if (!HasPrimaryKeys())
                {
                    if (!MapPrimaryKeys())
                    {
                        ResolveIdentityColumn();
                    }
                }

                ValidatePrimaryKeyExists();

                if (!CheckUpdateAllowed())
                {
                    // Returning here skips staging columns, the Context settings, every hook and
                    // audit collection.
                    return;
                }
            }

            MergeInputColumns();
            CollectStagingColumns();

            // A zero BatchSizeValue falls back to 10000; for example BatchSizeValue = 0 gives
            // TimeoutSeconds = 10000, while BatchSizeValue = 500 gives 500.
            Context.TimeoutSeconds = BatchSizeValue != 0 ? BatchSizeValue : 10000;
            // Falls back from ConnectionTimeoutSeconds to the connection's ConnectionTimeout, then
            // to 15. For example, 0 with a connection whose timeout is 30 gives 30, and 0 with no
            // connection gives 15.
            Context.RetryCount = ConnectionTimeoutSeconds != 0
                ? ConnectionTimeoutSeconds
                : (ConnectionValue != null ? ConnectionValue.ConnectionTimeout : 15);

            if (HasNoTimeoutOverride)
            {
                Context.RetryCount = 0;
            }

            // The hook receives this instance after the Context values are set, so it sees them.
            if (BulkOperationExecutingValue != null)
            {
                BulkOperationExecutingValue(this);
            }

            var output = Executor.GetSubsetItems();
            Executor.SetSubsetItems(output);

            if (IsAuditDisabled)
            {
                // The audit list is replaced with a fresh copy of AuditBag unless append-only mode
                // is on and a list already exists; in that case the bag's entries are added to the
                // end.
                if (!IsAuditAppendOnly || AuditEntries2 == null)
                {
                    AuditEntries2 = AuditBag.ToList();
                }
                else if (IsAuditAppendOnly && AuditEntries2 != null)
                {
                    AuditEntries2.AddRange(AuditBag.ToList());
                }
            }

            if (BulkOperationExecutedValue != null)
            {
                BulkOperationExecuted(this);
            }

            // This callback runs last, after the executed hook.
            if (AfterExecuteCallback != null)
            {
                AfterExecuteCallback(this);
            }
        }

        private bool HasMappedColumnsAndNotSynchronize()
        {
            // True when the schema provider holds no entries and the action is not Synchronize.
            return Context.SchemaProvider.Count == 0 && !(ActionType == BulkOperationActionType.Synchronize);
        }

        private bool IsMemoryListOfObjects()
        {
            return Context.SchemaProvider.IsMemory && DataSourceValue is IEnumerable<object>;
        }

        private bool IsMemoryDataSource()
        {
            return Context.SchemaProvider.IsMemory;
        }

        private bool IsNotCancelled()
        {
            return !IsCancelled;
        }

        private void ConvertEnumerableToMemoryDataSource()
        {
            bool success = false;
            Exception exception = null;

            try
            {
                if (DataSourceValue is IEnumerable<DataRow>)
                {
                    // DataRow is tested before object because a sequence of DataRow also matches
                    // IEnumerable<object>, which would send rows down the generic object path.
                    Context.SchemaProvider = AccessorIterator.Create(((IEnumerable<DataRow>)DataSourceValue).ToList());
                }
                else if (DataSourceValue is IEnumerable<object>)
                {
                    Context.SchemaProvider = AccessorIterator.Create<object>((IList<object>)((IEnumerable<object>)DataSourceValue).ToList());
                }
                else
                {
                    // This exception is caught below as well, so callers see it as the inner
                    // exception of the wrapping one.
                    throw new Exception("Unsupported DataSource Type. The DataSource cannot be converted to a Memory DataSource.");
                }

                success = true;
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            if (!success)
            {
                throw new Exception("An error occured while converting the IEnumerable DataSource to a List. Enumerable are not supported yet unless it can be converted to a list. See the inner exception for details.", exception);
            }
        }

        private void ConvertDataSourceToMemoryDataSource()
        {
            bool success = false;
            Exception exception = null;

            try
            {
                // Load reads the reader to the end into the DataTable, so the reader is consumed
                // once this branch finishes.
                if (DataSourceValue is IDataReader)
                {
                    DataTable data = new DataTable();
                    data.Load((IDataReader)DataSourceValue);
                    Context.SchemaProvider = new DataTableCursor(data);
                }
                else if (DataSourceValue is IEnumerable<DataRow>)
                {
                    Context.SchemaProvider = AccessorIterator.Create(((IEnumerable<DataRow>)DataSourceValue).ToList());
                }
                else if (DataSourceValue is IEnumerable)
                {
                    // Each element is taken as an object, so non-generic and value-typed
                    // sequences are accepted.
                    Context.SchemaProvider = AccessorIterator.Create<object>((IList<object>)((IEnumerable)DataSourceValue).Cast<object>().ToList());
                }
                else
                {
                    throw new Exception("Unsupported DataSource Type. The DataSource cannot be converted to a Memory DataSource.");
                }

                success = true;
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            if (!success)
            {
                throw new Exception("An error occured while converting the DataSource to a Memory DataSource. A Memory DataSource is required when using parallel operation or limiting the temporary table size. See the inner exception for details.", exception);
            }
        }

        private bool HasOutputColumns()
        {
            // Any pending entry in PendingBatch36 counts as having output columns. It is the
            // condition that turns off name-based auto-mapping during preparation.
            return Context.PendingBatch36.Count > 0;
        }

        private bool IsByIndexerName()
        {
            return AutoMapValue == AutoMapType.ByIndexerName;
        }

        private bool IsByName()
        {
            return AutoMapValue == AutoMapType.ByName;
        }

        private bool IsByOrdinal()
        {
            return AutoMapValue == AutoMapType.ByOrdinal;
        }
    }
}
