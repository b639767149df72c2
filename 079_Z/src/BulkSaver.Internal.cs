/*
 * Saves a DbContext's pending changes through bulk operations rather than the context's own save.
 * The constructors capture the context and its ObjectContext, and the first construction in the
 * process builds the static reflection accessors under double-checked locks. Execute resolves the
 * state manager and detects changes. It then groups the pending entries into dependency-ordered
 * batches and chooses a path from the connection's type text. After running every batch it applies
 * generated values and accepts changes, committing any transaction the configurer opened. The
 * nested state classes pair an entry with selectors that map keys or modification clauses to EDM
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

internal partial class BulkSaver
{
    /// <summary>
    /// Chains to the context-only constructor so the accessors exist before the default save
    /// options are replaced.
    /// </summary>
    public BulkSaver(DbContext context, SaveOptions saveOptions)
        : this(context)
    {
        this.saveOptions = saveOptions;
    }

    /// <summary>
    /// Holds DetectChangesBeforeSave unless the SaveOptions constructor assigns another value.
    /// </summary>
    private SaveOptions saveOptions = SaveOptions.DetectChangesBeforeSave;

    public BulkSaver(DbContext context)
    {
        dbContext = context;
        objectContext = ((IObjectContextAdapter)context).ObjectContext;

        // The unlocked test skips the lock once the accessors are built. The second test inside
        // the lock stops two threads that both saw false from building twice. The flag is set only
        // after BuildAccessors returns.
        if (!reflectionReady)
        {
            lock (typesLock)
            {
                if (!reflectionReady)
                {
                    BuildAccessors();
                    reflectionReady = true;
                }
            }
        }

        // A separate flag and lock let the second accessor set be built independently of the
        // first, with the same double-checked pattern.
        if (!delegatesReady)
        {
            lock (proxyLock)
            {
                if (!delegatesReady)
                {
                    BuildAccessors2();
                    delegatesReady = true;
                }
            }
        }
    }

    /// <summary>
    /// This constructor builds both accessor sets through the context-only constructor.
    /// </summary>
    public BulkSaver(DbContext context, Action<BulkOperation> action)
        : this(context)
    {
        dbContext = context;
        objectContext = ((IObjectContextAdapter)context).ObjectContext;
        ConfigureOperation = action;

        if (!reflectionReady)
        {
            lock (typesLock)
            {
                if (!reflectionReady)
                {
                    BuildAccessors();
                    reflectionReady = true;
                }
            }
        }
    }

    /// <summary>
    /// Static, like the ready flags, so every instance in the process shares one lock per accessor
    /// set.
    /// </summary>
    private static object typesLock = new object();
    private static object proxyLock = new object();

    /// <summary>
    /// Runs the whole save. It returns without work when no state manager resolves or no entry is
    /// added, deleted or modified. Otherwise it runs the batches and finalizes state, and it rolls
    /// back any owned transaction on failure.
    /// </summary>
    public void Execute()
    {
        var configurer = new BulkOperationConfigurer();
        configurer.Owner = this;

        stateManager = ObjectStateManagerResolver((IObjectContextAdapter)objectContext);

        if (stateManager != null)
        {
            var adapter = ObjectContextResolver((IObjectContextAdapter)objectContext);

            // The adapter is pointed at the context's entity connection and proxy creation is
            // switched off. The handle is then taken, and ValueApplier and ChangesFinalizer use it
            // after the batches run.
            ConnectionSetter(adapter, DatabaseExtensions2.GetEntityConnection(dbContext.Database));
            ProxyCreationSetter(adapter, false);
            adapterHandle = AdapterObjectResolver(adapter);
        }

        if (stateManager == null)
            return;

        // Walks up to DbContext itself because _internalContext is private to that class, and
        // GetField on a derived type does not return private fields declared on its bases. The
        // value is kept for wrapping concurrency failures in the catch block.
        var defactoType = dbContext.GetType();
        while (defactoType.FullName != "System.Data.Entity.DbContext")
        {
            defactoType = defactoType.BaseType;
        }
        var internalContextField = defactoType.GetField("_internalContext", BindingFlags.NonPublic | BindingFlags.Instance);
        _internalContext = internalContextField.GetValue(dbContext);

        // Change detection runs only when the context has automatic detection on, so the state
        // entries queried below match the current property values.
        if (dbContext.Configuration.AutoDetectChangesEnabled)
        {
            DetectChangesAction(stateManager);
        }

        if (dbContext.Configuration.SoftDelete.IsEnabled)
        {
            dbContext.Configuration.SoftDelete.DetectSoftDelete(objectContext);
        }

        // With nothing added, deleted or modified, the method returns before any operation,
        // connection or transaction is created.
        if (!stateManager.GetObjectStateEntries(EntityState.Added | EntityState.Deleted | EntityState.Modified).Any())
            return;

        // Set before the try so the finally block reads defined values even if the try fails on
        // its first step.
        configurer.ConnectionOpened = false;
        configurer.OwnedTransaction = null;

        // This lower-case field holds the configurer's method and is applied to every
        // EntityBulkOperation created below. It is distinct from ConfigureOperation, the caller's
        // action from the constructor.
        configureOperation = configurer.ConfigureOperation;

        try
        {
            // The global builder runs first and the caller's action second, so per-call settings
            // override global ones. SkipPropagationAndAcceptChanges is read only after both have
            // run.
            currentOperation = new BulkOperation();
            if (EntityFrameworkManager.BulkOperationBuilder != null)
            {
                EntityFrameworkManager.BulkOperationBuilder(currentOperation);
            }
            if (ConfigureOperation != null)
            {
                ConfigureOperation(currentOperation);
            }

            // The provider is detected by lower-casing the connection's ToString with the
            // invariant culture and matching substrings. For example, text containing
            // "system.data.sqlclient.sqlconnection" sets isMicrosoft.
            string connection = dbContext.Database.Connection.ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture);

            bool skipAcceptChanges = currentOperation.SkipPropagationAndAcceptChanges;
            string connectionTypeName = dbContext.Database.Connection.GetType().FullName;

            bool isOracle = false;
            bool isOracleManaged = false;
            bool isOracleDevart = false;

            bool isEnterpriseLibrary = false;
            bool isMiniProfiler = false;
            bool isHibernatingRhinos = false;
            bool isMicrosoft = false;
            bool isSQLite = false;
            bool isNpgsql = false;
            bool isMySql = false;
            bool isDataDirectOracle = false;
            bool isDevartOracle = false;
            bool isDevartManagedOracle = false;
            bool isEffort = false;

            // A custom provider replaces detection entirely, and only the three Oracle flags can
            // become true. With any other provider type every flag stays false, and the
            // unsupported-provider exception is thrown.
            if (EntityFrameworkManager.CustomProvider != null)
            {
                isOracle = EntityFrameworkManager.CustomProvider.Type == ProviderType.Oracle;
                isOracleManaged = EntityFrameworkManager.CustomProvider.Type == ProviderType.OracleManaged;
                isOracleDevart = EntityFrameworkManager.CustomProvider.Type == ProviderType.OracleDevArt;
            }
            else
            {
                // These wrapped connections count only when the connection unwrapped from them is
                // a System.Data.SqlClient SqlConnection.
                isEnterpriseLibrary = connection.Contains("stackexchange.profiling.data.profileddbconnection")
                    && ConnectionFactory.UnwrapWrappedConnection(dbContext.Database.Connection) is System.Data.SqlClient.SqlConnection;

                isMiniProfiler = connection.Contains("glimpsedbconnection")
                    && ConnectionFactory.UnwrapInnerConnection(dbContext.Database.Connection) is System.Data.SqlClient.SqlConnection;

                isHibernatingRhinos = connectionTypeName.StartsWith("HibernatingRhinos.Profiler.Appender", StringComparison.InvariantCulture)
                    && ConnectionFactory.UnwrapInnerConnectionOrInner(dbContext.Database.Connection) is System.Data.SqlClient.SqlConnection;

                isMicrosoft = connection.Contains("system.data.sqlclient.sqlconnection")
                            || connection.Contains("microsoft.data.sqlclient.sqlconnection");

                isSQLite = connection.Contains("sqliteconnection");

                isNpgsql = connection.Contains("npgsql");

                isMySql = connection.Contains("mysql.data") || connection.Contains("devart.data.mysql");

                isOracleDevart = connection.Contains("devart.data.oracle.oracleconnection");

                isOracle = connection.Contains("oracle.dataaccess.client.oracleconnection");

                isOracleManaged = connection.Contains("oracle.manageddataaccess.client.oracleconnection");

                isDataDirectOracle = connectionTypeName.StartsWith("HibernatingRhinos.Profiler.Appender", StringComparison.InvariantCulture) && ConnectionFactory.UnwrapInnerConnectionOrInner(dbContext.Database.Connection).ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("devart.data.oracle.oracleconnection");

                isDevartOracle = connectionTypeName.StartsWith("HibernatingRhinos.Profiler.Appender", StringComparison.InvariantCulture) && ConnectionFactory.UnwrapInnerConnectionOrInner(dbContext.Database.Connection).ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("oracle.dataaccess");

                isDevartManagedOracle = connectionTypeName.StartsWith("HibernatingRhinos.Profiler.Appender", StringComparison.InvariantCulture) && ConnectionFactory.UnwrapInnerConnectionOrInner(dbContext.Database.Connection).ToString().ToLower(System.Globalization.CultureInfo.InvariantCulture).Contains("oracle.manageddataaccess");

                isEffort = connection.Contains("effort.provider.effortconnection");
            }

            // normalProvider is passed to the update and delete methods. specialProvider only
            // decides the ForceUpdateUnmodifiedValues default below.
            var normalProvider = isMicrosoft || isMiniProfiler || isHibernatingRhinos || isEnterpriseLibrary;
            var specialProvider = isOracle || isOracleDevart || isOracleManaged || isDataDirectOracle || isDevartOracle || isDevartManagedOracle;

            // For these providers an unset ForceUpdateUnmodifiedValues becomes false, while an
            // explicit true or false from configuration is kept.
            if (specialProvider)
            {
                if (currentOperation.ForceUpdateUnmodifiedValues == null)
                {
                    currentOperation.ForceUpdateUnmodifiedValues = false;
                }
            }

            // Yields groups of entry lists in dependency order. Each inner list is run as one
            // batch, and its first entry decides the batch kind.
            var ordersByDepends = SortIntoBatches();

            // Keyed by int and passed to every rewrite and execution call, so it builds up across
            // all batches in the order they run.
            var entitiesProcessed = new Dictionary<int, object>();

            var collection = ObjectCollectionFactory();

            // The SqlClient path runs on the unwrapped connection, so the profiling wrappers are
            // bypassed for the bulk commands.
            if (isMicrosoft || isMiniProfiler || isEnterpriseLibrary || isHibernatingRhinos)
            {
                DbConnection connectionDb = null;
                if (isMicrosoft)
                {
                    connectionDb = dbContext.Database.Connection;
                }
                else if (isMiniProfiler)
                {
                    connectionDb = ConnectionFactory.UnwrapInnerConnection(dbContext.Database.Connection);
                }
                else if (isEnterpriseLibrary)
                {
                    connectionDb = ConnectionFactory.UnwrapWrappedConnection(dbContext.Database.Connection);
                }
                else if (isHibernatingRhinos)
                {
                    connectionDb = ConnectionFactory.UnwrapInnerConnectionOrInner(dbContext.Database.Connection);
                }

                // Distinct table names from every batch are loaded in one schema pass. The cached
                // schema then decides whether the combined batching below can be used.
                var tableNames = ordersByDepends.SelectMany<List<List<ModificationEntry>>, string>(DelegateCache.Instance.SelectAllNames).Distinct().ToArray();

                bool forceSelectOutput;
                bool forceTriggerResolution;
                using (var bulk = new EntityBulkOperation(connectionDb))
                {
                    configureOperation(bulk);
                    var schemaProvider = new SqlServerSchemaProvider { CurrentOperation = bulk };
                    schemaProvider.LoadTables(true, tableNames);

                    forceSelectOutput = bulk.ForceSelectOutput;
                    forceTriggerResolution = bulk.ForceTriggerResolution;
                    // Trigger resolution is forced as soon as any loaded table is temporary, has
                    // an identity or is a view. Tables missing from the cache are skipped. For
                    // example, with tables A and B where B has an identity, the flag becomes true
                    // at B and the loop stops.
                    if (!forceTriggerResolution)
                    {
                        foreach (var tableName in tableNames)
                        {
                            if (!InformationSchemaManager.InformationSchemaCacheUnsafe.TryGetValue(schemaProvider.BuildCacheKey(tableName), out var schemaTable))
                            {
                                continue;
                            }

                            if (schemaTable.IsTemporary
                                || schemaTable.HasIdentity
                                || schemaTable.IsView)
                            {
                                forceTriggerResolution = true;
                                break;
                            }
                        }
                    }
                }

                // If any of these flags is set, each batch executes on its own, in order.
                // Otherwise the commands of a whole group are combined into one bulk execution.
                if (EntityFrameworkManager.PreserveCommandOrder || EntityFrameworkManager.DisableBulkCommandBatch || EntityFrameworkManager.ForceSelectOutput || forceSelectOutput || forceTriggerResolution)
                {
                    foreach (var pkdItem in ordersByDepends)
                    {
                        foreach (var itemList in pkdItem)
                        {
                            RewriteClauseValues(itemList, entitiesProcessed);

                            // Each batch list must be non-empty, because its first entry decides
                            // the kind.
                            var info = itemList[0];

                            if (info.Kind == InternalOperation.Insert)
                            {
                                ExecuteBulkUpdate(itemList, collection, entitiesProcessed, normalProvider);
                            }
                            else if (info.Kind == InternalOperation.Update)
                            {
                                BulkDeleteRows(itemList, normalProvider);
                            }
                            else if (info.Kind == InternalOperation.Delete)
                            {
                                BulkInsertRows(itemList, collection, entitiesProcessed);
                            }
                        }
                    }
                }
                else
                {
                    foreach (var pkdItem in ordersByDepends)
                    {
                        // actions collects the commands of every batch in the group for one
                        // combined execution. actionCreateCommands holds callbacks that run only
                        // after that execution.
                        var actions = new List<BulkContext>();
                        var actionCreateCommands = new List<Action>();
                        // The index of the list within its group is passed to the builders. It
                        // increments for every list, including SaveGraphType and unmatched kinds.
                        int listNumber = 0;

                        foreach (var itemList in pkdItem)
                        {
                            RewriteClauseValues(itemList, entitiesProcessed);

                            var info = itemList[0];

                            if (info.Kind == InternalOperation.Insert)
                            {
                                var commands = BuildBulkUpdateOperation(itemList, listNumber, collection, entitiesProcessed, normalProvider);

                                actions.AddRange(commands.Item1);
                                actionCreateCommands.Add(commands.Item2);
                            }
                            else if (info.Kind == InternalOperation.Update)
                            {
                                actions.AddRange(DeleteRows(itemList, listNumber, normalProvider));
                            }
                            else if (info.Kind == InternalOperation.Delete)
                            {
                                var commands = InsertRows(itemList, listNumber, collection, entitiesProcessed);

                                actions.AddRange(commands.Item1);
                                actionCreateCommands.Add(commands.Item2);
                            }
                            else if (info.Kind == InternalOperation.SaveGraphType)
                            {
                                ApplyColumnValues(itemList, collection, entitiesProcessed);
                            }

                            listNumber++;
                        }

                        // A group that produced no commands, such as one with only SaveGraphType
                        // lists, opens no EntityBulkOperation, but its callbacks still run.
                        if (actions.Count > 0)
                        {
                            using (var bulk = new EntityBulkOperation(connectionDb))
                            {
                                configureOperation(bulk);

                                var bulkBase = new BulkCopyProvider();
                                // BulkExecutor.IsEnabled selects one of two three-step sequences,
                                // and each sequence receives the same actions list.
                                if (BulkExecutor.IsEnabled)
                                {
                                    bulkBase.ExecuteOperations(bulk.Connection, bulk.Transaction, actions);
                                    bulkBase.ExecuteGroupedBatches(bulk.Connection, bulk.Transaction, actions);
                                    bulkBase.ExecuteAuxiliary(bulk.Connection, bulk.Transaction, actions);
                                }
                                else
                                {
                                    bulkBase.ExecuteSqlCommandSets(bulk.Connection, bulk.Transaction, actions);
                                    bulkBase.ExecuteDirectly(bulk.Connection, bulk.Transaction, actions);
                                    bulkBase.ExecuteCommandList(bulk.Connection, bulk.Transaction, actions);
                                }
                            }
                        }

                        // The callbacks run after the group's commands have executed and before
                        // the next group starts.
                        actionCreateCommands.ForEach(c => c());
                    }
                }
            }
            else if (isSQLite || isNpgsql || isOracleDevart || isOracle || isOracleManaged || isDataDirectOracle || isDevartOracle || isDevartManagedOracle || isMySql || isEffort)
            {
                // For these providers every batch executes separately, in dependency order, with
                // no combined execution.
                foreach (var pkdItem in ordersByDepends)
                {
                    foreach (var itemList in pkdItem)
                    {
                        RewriteClauseValues(itemList, entitiesProcessed);

                        var info = itemList[0];

                        if (isMySql || isSQLite || isOracleDevart || isOracle || isOracleManaged || isDataDirectOracle || isDevartOracle || isDevartManagedOracle)
                        {
                            // A leading "dbo." is removed for the MySQL, SQLite and Oracle flags.
                            // For example, "dbo.Orders" becomes "Orders". Npgsql and Effort keep
                            // the name unchanged.
                            if (info.ColumnName.ToLower().StartsWith("dbo.", StringComparison.InvariantCulture))
                            {
                                info.ColumnName = info.ColumnName.Substring(4);
                            }
                        }

                        if (info.Kind == InternalOperation.Insert)
                        {
                            ExecuteBulkUpdate(itemList, collection, entitiesProcessed, normalProvider);
                        }
                        else if (info.Kind == InternalOperation.Update)
                        {
                            BulkDeleteRows(itemList, normalProvider);
                        }
                        else if (info.Kind == InternalOperation.Delete)
                        {
                            BulkInsertRows(itemList, collection, entitiesProcessed);
                        }
                    }
                }
            }
            else
            {
                // Reached when no provider flag was set, including a custom provider whose type is
                // not one of the Oracle values.
                throw new Exception("Unsupported provider.");
            }

            // Generated values are pushed back and the changes finalized before any owned commit,
            // while AcceptAllChanges runs after the commit. Skipping them leaves the context's
            // state entries as they were.
            if (!skipAcceptChanges)
            {
                ValueApplier(adapterHandle, collection);
                ChangesFinalizer(adapterHandle);
            }

            if (configurer.OwnedTransaction != null)
            {
                configurer.OwnedTransaction.Commit();
            }

            if (!skipAcceptChanges)
                objectContext.AcceptAllChanges();
        }
        catch (DbBulkOperationConcurrencyException concurrencyException)
        {
            // The internal context's WrapUpdateException is invoked through reflection with the
            // failing entities. Rollback errors are swallowed so that this wrapped exception is
            // the one thrown.
            var updateException = (Exception)_internalContext.GetType().GetMethod("WrapUpdateException").Invoke(_internalContext, new object[] { concurrencyException.Entities });
            if (configurer.OwnedTransaction != null)
            {
                try
                {
                    configurer.OwnedTransaction.Rollback();
                }
                catch
                {
                }
            }

            throw updateException;
        }
        catch (Exception ex)
        {
            if (configurer.OwnedTransaction != null)
            {
                try
                {
                    configurer.OwnedTransaction.Rollback();
                }
                catch
                {
                }
            }

            // Two SqlException numbers are rethrown with the explanatory messages given here,
            // wrapped in the update-entries message and keeping the original as the inner
            // exception.
            var sqlException = ex as System.Data.SqlClient.SqlException;
            if (sqlException != null)
            {
                if (sqlException.Number == 8672)
                {
                    throw new Exception(ExceptionMessages.UpdateEntriesErrorMessage, new Exception("An error occured because the primary key specified is not unique, you can set the property 'AllowDuplicateKeys' to true to allow duplicate key. See the inner exception for details.", ex));
                }
                else if (sqlException.Number == 4186)
                {
                    throw new Exception(ExceptionMessages.UpdateEntriesErrorMessage, new Exception("An error occurred because the OUTPUT clause cannot reference a column with a function (https://msdn.microsoft.com/en-us/library/cc645595.aspx). You can fix this issue by enabling the following option: BulkOperationManager.ForceSelectOutput = true;".Replace("BulkOperationManager", "EntityFrameworkManager"), ex));
                }
            }

            Exception newException = null;
            if (ex.Message != null)
            {
                // An exception whose message already contains the report-the-issue text is
                // rethrown as is, and any other exception is wrapped once in the update-entries
                // message.
                if (ex.Message.Contains(Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue14()))
                {
                    newException = ex;
                }
            }
            if (newException == null)
            {
                newException = new Exception(ExceptionMessages.UpdateEntriesErrorMessage, ex);
            }

            throw newException;
        }
        finally
        {
            // Runs on success and on failure. The owned transaction is disposed, and the
            // connection is closed only when the configurer records that it opened it.
            if (configurer.OwnedTransaction != null)
            {
                configurer.OwnedTransaction.Dispose();
            }
            if (configurer.ConnectionOpened)
            {
                DbContextExtensions.CloseIfContextConnection(dbContext.Database.Connection, dbContext);
            }
        }
    }

    /// <summary>
    /// Sets column values for every entry of a SaveGraphType batch through ColumnValueSetter, using
    /// entitiesProcessed and the shared collection. The configured BulkOperation is disposed in
    /// finally even if a setter throws.
    /// </summary>
    public void ApplyColumnValues(List<ModificationEntry> infos, object collection, Dictionary<int, object> entitiesProcessed)
    {
        var bulkOperation = new BulkOperation(dbContext.Database.Connection);
        try
        {
            configureOperation(bulkOperation);

            foreach (var info in infos)
            {
                ColumnValueSetter(info.KeyValue, entitiesProcessed, collection);
            }
        }
        finally
        {
            if (bulkOperation != null)
                ((IDisposable)bulkOperation).Dispose();
        }
    }

    /// <summary>
    /// Pairs one entry with a selector that looks up an EdmProperty by key name in that entry's
    /// PropertyMap.
    /// </summary>
    private sealed class OperationState
    {
        public ModificationEntry entry;
        public Func<KeyValuePair<string, object>, EdmProperty> propertySelector;

        internal EdmProperty SelectProperty(KeyValuePair<string, object> pair)
        {
            return entry.PropertyMap[pair.Key];
        }
    }

    private sealed class ModificationClosure
    {
        public ModificationEntry entry;
        public Func<DbModificationClause, EdmProperty> clauseSelector;

        internal EdmProperty SelectClauseProperty(DbModificationClause clause)
        {
            // The clause must be a DbSetClause whose Property is a DbPropertyExpression, or the
            // casts throw. The property name is then looked up in the entry's PropertyMap.
            return entry.PropertyMap[((DbPropertyExpression)((DbSetClause)clause).Property).Property.Name];
        }

        internal EdmProperty SelectPairProperty(KeyValuePair<string, object> pair)
        {
            return entry.PropertyMap[pair.Key];
        }
    }

    private sealed class ColumnState
    {
        public EdmProperty targetProperty;

        /// <summary>
        /// True for every property whose name differs from the target's, which lets callers exclude
        /// the target property from a property list.
        /// </summary>
        internal bool IsDifferentName(EdmProperty property)
        {
            return property.Name != targetProperty.Name;
        }
    }

    /// <summary>
    /// Same shape as OperationState, holding the entry and property selector used for deletes.
    /// </summary>
    private sealed class DeleteState
    {
        public ModificationEntry entry;
        public Func<KeyValuePair<string, object>, EdmProperty> propertySelector;

        internal EdmProperty SelectEntryProperty(KeyValuePair<string, object> pair)
        {
            return entry.PropertyMap[pair.Key];
        }
    }

    private sealed partial class InsertState
    {
        /// <summary>
        /// Maps column names to their ordinal positions in Table, with ColumnTypes giving each
        /// column's type, for the entries being inserted.
        /// </summary>
        public Dictionary<string, int> ColumnOrdinals;
        public DataTable Table;
        public List<ModificationEntry> Entries;
        public bool SkipValueConversion;
        public Dictionary<string, Type> ColumnTypes;
        public object Results;
        public Dictionary<int, object> Outputs;
    }
}
