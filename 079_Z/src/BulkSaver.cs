/*
 * Turns a batch of Entity Framework modification entries into a DataTable and runs one bulk delete
 * or one bulk insert for the whole batch through EntityBulkOperation on the DbContext's own
 * connection. For deletes, each entry's ValuePairs fill the rows, and some columns are mapped only
 * for matching: those rejected by the concurrency filter and those found in the delete tree's
 * predicate. For inserts, each entry's DbInsertCommandTree set clauses fill the rows, and
 * store-generated columns are mapped as output. After the insert, their values are read back,
 * paired with each entry through static delegates, and added to the caller's collections.
 * Geography, geometry and HierarchyId values are converted on the way in and parsed on the way
 * out. Both methods read list[0] and call configureOperation, so the list must be non-empty and
 * that delegate must be set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Hierarchy;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.Spatial;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

internal partial class BulkSaver
{
    private readonly Action<BulkOperation> ConfigureOperation;
    private readonly DbContext dbContext;
    private readonly ObjectContext objectContext;
    /// <summary>
    /// Both bulk methods call this on each new operation before any column mappings or data source
    /// are assigned.
    /// </summary>
    private Action<BulkOperation> configureOperation;
    private ObjectStateManager stateManager;
    private object adapterHandle;
    private object _internalContext;
    private BulkOperation currentOperation;
    private static bool reflectionReady;
    private static bool delegatesReady;
    private static Func<IObjectContextAdapter, ObjectStateManager> ObjectStateManagerResolver;
    private static Func<IObjectContextAdapter, object> ObjectContextResolver;
    private static Func<object, object> AdapterObjectResolver;
    private static Func<StructuralType, object> propertiesGetter;
    private static Func<object, StructuralType> structuralTypeUnwrapper;
    private static Action<object, EntityConnection> ConnectionSetter;
    private static Action<ObjectStateManager> DetectChangesAction;
    private static Func<object, object> rowUnwrapper;
    private static Func<object, EntitySet> entitySetGetter;
    private static Func<object, byte> precisionGetter;
    private static Func<object, object> valueGetter;
    private static Func<object, object> columnGetter;
    private static Func<object, DbModificationCommandTree> commandTreeGetter;
    /// <summary>
    /// In BulkDeleteRows, a property for which this returns false becomes a concurrency column,
    /// used only for matching.
    /// </summary>
    private static Func<EdmProperty, bool> concurrencyFilter;
    /// <summary>
    /// Combines a row key from buildRowKey with a value read back after the insert; the result is
    /// added to the caller's results list.
    /// </summary>
    private static Func<object, object, object> combineRowValue;
    /// <summary>
    /// Builds a key from an entry's Function and the property's position in the first entry's
    /// Properties.
    /// </summary>
    private static Func<object, int, object> buildRowKey;
    private static Func<object> ObjectCollectionFactory;
    /// <summary>
    /// Gives the ordinal for a row key; -1 means the value is not recorded in generatedValues.
    /// </summary>
    private static Func<object, int> getRowIndex;
    private static Action<object, object> ValueApplier;
    private static Action<object> ChangesFinalizer;
    private static Func<object, List<KeyValuePair<int, DbSetClause>>> setClauseListGetter;
    private static Func<DbModificationCommandTree, Dictionary<DbSetClause, DbSetClause>, DbModificationCommandTree> rewriteCommandTree;
    private static Func<DbExpression, DbExpression, DbSetClause> createSetClause;
    private static Action<object, bool> ProxyCreationSetter;
    private static Type entityType;
    private static Action<object, Dictionary<int, object>, object> ColumnValueSetter;
    private static Action<object> commandCleaner;
    private static Action<object> commandCompleter;
    private static Action<object> commandResetter;
    private static Action<object> commandFinalizer;
    private static Func<object, IEnumerable<object>> memberEnumerator;
    private static Func<object, IEnumerable<object>> keyEnumerator;
    private static Func<object, IEnumerable, IEnumerable, object> joinCombiner;
    private static Func<object, object> resultGetter;
    private static Func<object, object> edgesGetter;
    private static Func<object, object> inDegreesGetter;
    private static MethodInfo setValueMethod;
    private static Func<object, IEnumerable, Exception> cycleExceptionFactory;
    private static MethodInfo readValueMethod;
    internal static Func<DbCommand, DbInterceptionContext, DbDispatchers, DbCommand> commandInterceptor;
    private static Action<object, long, object> rowCountSetter;
    private static Func<object, Dictionary<int, object>, object, long> rowCountGetter;
    private static Func<object, Dictionary<int, object>, DbCommand> commandBuilder;
    private static Func<object, object> storeGetter;
    private static Func<object, EntityConnection> connectionExtractor;
    private static Func<object, int?> nullableIntGetter;
    private static Func<object, DbModificationCommandTree> treeGetter;
    private static Func<object, object> wrapperUnwrapper;
    private static Func<EntityConnection, EntityTransaction> transactionStarter;
    private static Func<EntityTransaction, DbTransaction> transactionConverter;
    private static Func<DbModificationCommandTree, bool> treeFilter;
    private static Func<object, DbCommand> dbCommandGetter;
    private static Func<object, MetadataWorkspace> workspaceGetter;
    private static Func<EdmType, object> edmTypeWrapper;
    private static Func<TypeUsage, bool> typeUsageFilter;
    private static Func<MetadataWorkspace, DbDataReader, TypeUsage, int, object> valueReader;
    private static Func<MetadataWorkspace, DbDataReader, TypeUsage, int, CancellationToken, Task<object>> valueReaderAsync;
    private static Func<object, StructuralType> structuralTypeGetter;
    private static Func<object, int, object> ordinalValueGetter;
    private static Action<object, object, object> valueAssigner;
    private static Func<object, int> intGetter;
    private static Func<int> intFactory;
    internal static Func<object, DbInterceptionContext> contextGetter;
    internal static Func<object, DbDispatchers> dispatcherGetter;
    internal static Action<object, object> interceptorNotifier;
    internal static Func<object, int> indexGetter;
    internal static Func<object, object, object> contextCombiner;
    private static Func<object, Dictionary<int, object>, object, CancellationToken, Task<long>> asyncRowCounter;
    private static Action<ObjectContext> contextSaveHandler;

    /// <summary>
    /// Columns come from the first entry only, so every entry is expected to target the same table
    /// with the same properties. An empty list throws on list[0]. collectAll is passed straight to
    /// CollectPredicateColumns.
    /// </summary>
    public void BulkDeleteRows(List<ModificationEntry> list, bool collectAll)
    {
        Dictionary<string, Type> specialTypes = new Dictionary<string, Type>();
        List<string> concurrencyColumns = new List<string>();
        List<string> predicateColumns = new List<string>();
        DataTable dataTable1 = new DataTable();
        OperationState state = new OperationState();
        state.entry = list[0];

        #region dt

        // SelectProperty maps each value pair of the first entry to its EdmProperty, giving one
        // typed column per pair.
        foreach (EdmProperty property in state.entry.ValuePairs.Select(state.SelectProperty))
        {
            Type type = TypeResolver.GetClrType(property.TypeName, property.PrimitiveType);

            if (!BulkSaver.concurrencyFilter(property))
            {
                concurrencyColumns.Add(property.Name);
            }

            // These three types are stored in an object column because the rows hold the
            // converters' output rather than the EF value; specialTypes keeps the original type so
            // each value can be converted correctly.
            if (type == typeof(DbGeography) || type == typeof(DbGeometry) || type == typeof(HierarchyId))
            {
                specialTypes.Add(property.Name, type);
                type = typeof(object);
            }

            dataTable1.Columns.Add(property.Name, type);
        }

        DbDeleteCommandTree dbDeleteCommandTree = state.entry.CommandTree as DbDeleteCommandTree;
        if (dbDeleteCommandTree != null)
        {
            // Predicate columns missing from the table are added as object columns and remembered;
            // the Contains check matters because DataTable.Columns.Add throws on a duplicate name.
            foreach (string columnName in this.CollectPredicateColumns(dbDeleteCommandTree.Predicate, collectAll))
            {
                if (!dataTable1.Columns.Contains(columnName))
                {
                    dataTable1.Columns.Add(columnName, typeof(object));
                    predicateColumns.Add(columnName);
                }
            }
        }

        // Each row's entry KeyValue goes in this extra column, which is skipped when mappings are
        // built.
        dataTable1.Columns.Add("zzz_UpdateCommand", typeof(object));

        #endregion dt

        bool hasSpecialTypes = specialTypes.Count > 0;
        // This check runs before any row is filled, so a batch with spatial or hierarchy columns
        // fails without converting anything.
        if (hasSpecialTypes && !EntityFrameworkManager.IsSqlTypeAssemblyReady)
        {
            throw new Exception("SqlTypeAssembly could not be resolved. Please report us this error to help us to fix this issue (support@vendor.example).");
        }

        #region types

        foreach (ModificationEntry item in list)
        {
            DataRow dataRow = dataTable1.NewRow();
            dataTable1.Rows.Add(dataRow);

            foreach (KeyValuePair<string, object> pair in item.ValuePairs)
            {
                string name = pair.Key;

                // DBNull passes through as-is, so the casts to the special types below only ever
                // see real values.
                if (pair.Value == DBNull.Value)
                {
                    dataRow[name] = DBNull.Value;
                    continue;
                }

                Type specialType;
                // The hasSpecialTypes test skips the dictionary lookup when no column needs
                // conversion.
                if (hasSpecialTypes && specialTypes.TryGetValue(name, out specialType))
                {
                    if (specialType == typeof(DbGeometry))
                    {
                        dataRow[name] = EntityFrameworkManager.GeometryConverter((DbGeometry)pair.Value);
                    }
                    else if (specialType == typeof(HierarchyId))
                    {
                        dataRow[name] = EntityFrameworkManager.HierarchyIdConverter((HierarchyId)pair.Value);
                    }
                    else
                    {
                        // Only three types are ever recorded, so anything that is neither geometry
                        // nor HierarchyId is geography here.
                        dataRow[name] = EntityFrameworkManager.GeographyConverter((DbGeography)pair.Value);
                    }
                    continue;
                }

                dataRow[name] = pair.Value;
            }

            // Predicate-only columns have no entry in ValuePairs, so every row gets null in them.
            foreach (string columnName in predicateColumns)
            {
                dataRow[columnName] = null;
            }

            dataRow["zzz_UpdateCommand"] = item.KeyValue;
        }

        #endregion types

        // The operation shares the DbContext's connection and is disposed when the delete
        // finishes.
        using (EntityBulkOperation entityBulkOperation = new EntityBulkOperation(this.dbContext.Database.Connection))
        {
            this.configureOperation(entityBulkOperation);

            foreach (DataColumn dataColumn in dataTable1.Columns)
            {
                if (dataColumn.ColumnName == "zzz_UpdateCommand")
                {
                    continue;
                }

                // Concurrency and predicate columns take direction None with IsConcurrencyColumn,
                // so they are used to match rows but are neither written nor read back.
                if (concurrencyColumns.Contains(dataColumn.ColumnName) || predicateColumns.Contains(dataColumn.ColumnName))
                {
                    entityBulkOperation.ColumnMappings.Add(new ColumnMapping
                    {
                        IsConcurrencyColumn = true,
                        Direction = ColumnMappingDirectionType.None,
                        SourceName = dataColumn.ColumnName,
                        DestinationName = dataColumn.ColumnName
                    });
                }
                else
                {
                    // Every other column is passed true, the same flag BulkInsertRows sets only
                    // for key members, so these columns act as the match key.
                    ColumnMappingExtensions.Add(entityBulkOperation.ColumnMappings, dataColumn.ColumnName, true);
                }
            }

            // Column names are matched without regard to case.
            entityBulkOperation.IgnoreCase = true;

            // A global hook may replace the table with another data source; otherwise the table
            // itself is used.
            if (EntityFrameworkManager.SetDataSourceDeletedAction != null)
            {
                entityBulkOperation.DataSourceValue = EntityFrameworkManager.SetDataSourceDeletedAction(dataTable1);
            }
            else
            {
                entityBulkOperation.DataSourceValue = dataTable1;
            }

            // The first entry's ColumnName gives the destination for the whole batch.
            entityBulkOperation.DestinationName = state.entry.ColumnName;

            // PostConfiguration runs after all other settings, so it can override any of them just
            // before the delete.
            var postConfiguration = entityBulkOperation.PostConfiguration;
            if (postConfiguration != null)
                postConfiguration(entityBulkOperation);

            entityBulkOperation.BulkDelete();
        }
    }

    /// <summary>
    /// results must implement IList because of the cast below. generatedValues collects
    /// ordinal-to-value pairs, and Dictionary.Add throws if an ordinal repeats.
    /// </summary>
    public void BulkInsertRows(List<ModificationEntry> list, object results, Dictionary<int, object> generatedValues)
    {
        Dictionary<string, int> generatedColumns = new Dictionary<string, int>();
        Dictionary<string, int> keyColumns = new Dictionary<string, int>();
        Dictionary<string, Type> specialTypes = new Dictionary<string, Type>();
        ModificationEntry firstEntry = list[0];
        DataTable dataTable1 = new DataTable();

        #region dt

        // The index is the property's position in the first entry; it is stored with generated and
        // key columns and later passed to buildRowKey.
        for (int index = 0; index < firstEntry.Properties.Count; index++)
        {
            EdmProperty property = firstEntry.Properties[index];
            Type type = TypeResolver.GetClrType(property.TypeName, property.PrimitiveType);

            // Identity and computed columns become output mappings, so their values are filled in
            // by the database.
            if (property.IsStoreGeneratedIdentity || property.IsStoreGeneratedComputed)
            {
                generatedColumns.Add(property.Name, index);
            }

            // Only properties of an EntityType can be keys; any other declaring type leaves the
            // property out of keyColumns.
            EntityType declaringType = property.DeclaringType as EntityType;
            if (declaringType != null && declaringType.KeyMembers.Contains(property))
            {
                keyColumns.Add(property.Name, index);
            }

            if (type == typeof(DbGeography) || type == typeof(DbGeometry) || type == typeof(HierarchyId))
            {
                specialTypes.Add(property.Name, type);
                type = typeof(object);
            }

            dataTable1.Columns.Add(property.Name, type);
        }

        #endregion dt

        bool hasSpecialTypes = specialTypes.Count > 0;
        if (hasSpecialTypes && !EntityFrameworkManager.IsSqlTypeAssemblyReady)
        {
            throw new Exception("SqlTypeAssembly could not be resolved. Please report us this error to help us to fix this issue (support@vendor.example).");
        }

        #region types

        // Rows are added in list order, so row i matches list[i] when generated values are read
        // back.
        foreach (ModificationEntry item in list)
        {
            DataRow dataRow = dataTable1.NewRow();
            dataTable1.Rows.Add(dataRow);

            // Each entry must hold an insert tree whose set clauses target DbPropertyExpression
            // and whose values are DbConstantExpression or DbNullExpression; any other shape makes
            // one of the casts throw. Columns with no set clause keep the new row's DBNull.
            DbInsertCommandTree dbInsertCommandTree = (DbInsertCommandTree)item.CommandTree;

            foreach (DbSetClause dbSetClause1 in dbInsertCommandTree.SetClauses)
            {
                DbPropertyExpression dbPropertyExpression = (DbPropertyExpression)dbSetClause1.Property;
                string name = dbPropertyExpression.Property.Name;

                if (dbSetClause1.Value is DbNullExpression)
                {
                    dataRow[name] = DBNull.Value;
                    continue;
                }

                Type specialType;
                if (hasSpecialTypes && specialTypes.TryGetValue(name, out specialType))
                {
                    // The constant holds the EF value, which the matching converter turns into the
                    // value stored in the row.
                    object constantValue = ((DbConstantExpression)dbSetClause1.Value).Value;

                    if (specialType == typeof(DbGeometry))
                    {
                        dataRow[name] = EntityFrameworkManager.GeometryConverter((DbGeometry)constantValue);
                    }
                    else if (specialType == typeof(HierarchyId))
                    {
                        dataRow[name] = EntityFrameworkManager.HierarchyIdConverter((HierarchyId)constantValue);
                    }
                    else
                    {
                        dataRow[name] = EntityFrameworkManager.GeographyConverter((DbGeography)constantValue);
                    }
                    continue;
                }

                dataRow[name] = ((DbConstantExpression)dbSetClause1.Value).Value;
            }
        }

        #endregion types

        using (EntityBulkOperation entityBulkOperation = new EntityBulkOperation(this.dbContext.Database.Connection))
        {
            this.configureOperation(entityBulkOperation);

            foreach (DataColumn dataColumn in dataTable1.Columns)
            {
                // The third argument marks key members, and the direction sends store-generated
                // columns back as output while the rest are input only.
                ColumnMappingExtensions.Add(
                    entityBulkOperation.ColumnMappings,
                    dataColumn.ColumnName,
                    keyColumns.ContainsKey(dataColumn.ColumnName),
                    generatedColumns.ContainsKey(dataColumn.ColumnName) ? ColumnMappingDirectionType.Output : ColumnMappingDirectionType.Input);
            }

            entityBulkOperation.IgnoreCase = true;

            // The insert hook may replace the data source, just as the delete hook does.
            if (EntityFrameworkManager.SetDataSourceAddedAction != null)
            {
                entityBulkOperation.DataSourceValue = EntityFrameworkManager.SetDataSourceAddedAction(dataTable1);
            }
            else
            {
                entityBulkOperation.DataSourceValue = dataTable1;
            }

            entityBulkOperation.DestinationName = firstEntry.ColumnName;

            var postConfiguration = entityBulkOperation.PostConfiguration;
            if (postConfiguration != null)
                postConfiguration(entityBulkOperation);

            // The loop below reads generated values from dataTable1's rows after this call.
            entityBulkOperation.BulkInsert();
        }

        // The outer loop runs over generated columns and the inner loop over rows. For example, 2
        // generated columns and 3 entries add 6 items to results, grouped by column.
        foreach (KeyValuePair<string, int> generatedColumn in generatedColumns)
        {
            for (int rowIndex = 0; rowIndex < dataTable1.Rows.Count; rowIndex++)
            {
                DataRow dataRow = dataTable1.Rows[rowIndex];
                ModificationEntry item = list[rowIndex];
                object rowKey = BulkSaver.buildRowKey(item.Function, generatedColumn.Value);
                object value = dataRow[generatedColumn.Key];

                Type specialType;
                // Non-null special values come back in text form and are parsed into the EF type
                // through ToString; DBNull is passed on unchanged.
                if (hasSpecialTypes && value != DBNull.Value && specialTypes.TryGetValue(generatedColumn.Key, out specialType))
                {
                    if (specialType == typeof(DbGeometry))
                    {
                        value = DbGeometry.FromText(value.ToString());
                    }
                    else if (specialType == typeof(HierarchyId))
                    {
                        value = HierarchyId.Parse(value.ToString());
                    }
                    else
                    {
                        value = DbGeography.FromText(value.ToString());
                    }
                }

                object combined = BulkSaver.combineRowValue(rowKey, value);
                ((IList)results).Add(combined);

                // Only rows with an ordinal other than -1 are recorded, keyed by that ordinal.
                int ordinal = BulkSaver.getRowIndex(rowKey);
                if (ordinal != -1)
                {
                    generatedValues.Add(ordinal, value);
                }
            }
        }
    }
}
