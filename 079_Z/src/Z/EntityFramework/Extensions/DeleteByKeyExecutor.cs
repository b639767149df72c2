/*
 * Deletes rows of an Entity Framework entity on SQL Server by primary key, given entities, objects
 * carrying key properties, or raw key values. The constructor only stores the set and inputs, so
 * Prepare must run before anything else. Prepare turns each input into a key object with
 * ToKeyValue and builds the delete in one of two ways: a parameterized DELETE with one OR-joined
 * group per row, or, for large inputs, a temporary-table command, a SqlBulkCopy and a DELETE
 * joined to that table. For TPT or TPC mappings it emits one DELETE per mapped table, in the order
 * CollectEntityMappings gives, sometimes inside a transaction. Execute or ExecuteAsync then runs
 * the prepared commands in order on one connection and returns the delete's affected-row count.
 */
namespace Z.EntityFramework.Extensions
{
    #region using

    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Data.Common;
    using global::System.Data.Entity;
    using global::System.Data.SqlClient;
    using global::System.Dynamic;
    using global::System.Linq;
    using global::System.Reflection;
    using global::System.Text;
    using global::System.Threading;
    using global::System.Threading.Tasks;
    using global::Z.BulkOperations;
    using global::Z.EntityFramework.Classic.Enterprise;
    using global::Z.EntityFramework.Extensions.Core.Infrastructure;
    using global::Z.EntityFramework.Extensions.Core.Mapping;
    using global::Z.EntityFramework.Extensions.Core.SchemaObjectModel;

    #endregion

    /// <summary>
    /// A class that represent the operation DeleteByKey.
    /// </summary>
    /// <typeparam name="TEntity">The type that represent the entity.</typeparam>
    public class DeleteByKeyExecutor<TEntity>
        where TEntity : class
    {
        /// <summary>
        /// Target rows are aliased A; Prepare fills {TableName} and fills {PrimaryKeys} with
        /// OR-joined parameter groups.
        /// </summary>
        internal const string DeleteTemplate = "\r\nDELETE\tA \r\nFROM\t{TableName} AS A\r\nWHERE   {PrimaryKeys}";

        /// <summary>
        /// Used when keys go through the temporary table: B is that table, and {PrimaryKey} becomes
        /// column equalities such as B.[Id] = A.[Id] joined by AND.
        /// </summary>
        internal const string DeleteJoinTemplate = "\r\nDELETE\tA \r\nFROM\t{TableName} AS A\r\nINNER JOIN {TemporaryTableName} AS B ON {PrimaryKey}\r\n";

        /// <summary>
        /// SELECT TOP 0 ... INTO copies no rows but creates the temporary table with the listed key
        /// columns and their types taken from the target table.
        /// </summary>
        internal const string CreateTempTableTemplate = "SELECT TOP 0 @(Model.TemporaryTableColumns) INTO @(Model.TemporaryTableName) " +
                                                        "FROM @(Model.TableName);";

        /// <summary>
        /// Set in Prepare from key count times entity count; Execute reads it to decide whether the
        /// temporary table and bulk copy run.
        /// </summary>
        private bool useTemporaryTable;
        /// <summary>
        /// The bulk copy, temporary-table command and data table are only built when
        /// useTemporaryTable is true; otherwise they stay null.
        /// </summary>
        private SqlBulkCopy bulkCopy;
        private DbCommand temporaryTableCommand;
        private DbCommand deleteCommand;
        private DataTable temporaryDataTable;
        private DbSet<TEntity> entitySet;
        private DbContext context;
        /// <summary>
        /// Inputs as given to the constructor; each may be an entity, an object with key
        /// properties, a single key value or an array of key values.
        /// </summary>
        private IEnumerable<object> entities;
        /// <summary>
        /// ToKeyValue result for each input, in input order; parameter numbering and data table
        /// rows both follow this order.
        /// </summary>
        private List<object> mappedKeys;

        internal bool UseTemporaryTable
        {
            get { return useTemporaryTable; }
            set { useTemporaryTable = value; }
        }

        internal SqlBulkCopy BulkCopy
        {
            get { return bulkCopy; }
            set { bulkCopy = value; }
        }

        internal DbCommand TemporaryTableCommand
        {
            get { return temporaryTableCommand; }
            set { temporaryTableCommand = value; }
        }

        internal DbCommand DeleteCommand
        {
            get { return deleteCommand; }
            set { deleteCommand = value; }
        }

        internal DataTable TemporaryDataTable
        {
            get { return temporaryDataTable; }
            set { temporaryDataTable = value; }
        }

        internal DbSet<TEntity> EntitySet
        {
            get { return entitySet; }
            set { entitySet = value; }
        }

        internal DbContext Context
        {
            get { return context; }
            set { context = value; }
        }

        internal IEnumerable<object> Entities
        {
            get { return entities; }
            set { entities = value; }
        }

        internal List<object> MappedKeys
        {
            get { return mappedKeys; }
            set { mappedKeys = value; }
        }

        /// <summary>
        /// Constructor for the BulkOperation execution.
        /// </summary>
        /// <param name="dbSet">The DbSet instance.</param>
        /// <param name="entitiesEnumerable">The entities list.</param>
        public DeleteByKeyExecutor(DbSet<TEntity> dbSet, IEnumerable<object> entitiesEnumerable)
        {
            // Only stores the inputs; the context and all commands are resolved in Prepare, which
            // Execute depends on.
            this.entitySet = dbSet;
            this.entities = entitiesEnumerable;
        }

        /// <summary>
        /// Prepare the bulk operation.
        /// </summary>
        /// <exception cref="Exception">If an error occur during the initialization method.</exception>
        public void Prepare()
        {
            context = EfQueryExtensions.GetDbContext<TEntity>(entitySet);
            DbModel dbModel = DbContextExtensions.GetModel(context);
            SchemaEntityType<TEntity> entityInfo = dbModel.Entity<TEntity>();
            DbConnection dbConnection = context.Database.Connection;
            IPolyProvider polyProvider = PolyProvider.GetBaseProvider(dbConnection);

            EntityTypeMapping entityTypeMapping = entityInfo.Info.EntityTypeMapping;
            MappingFragment mappingFragment = entityTypeMapping.MappingFragment;
            EntityContainerEntitySet storeEntitySet = mappingFragment.StoreEntitySet;
            SchemaEntityType rootSchemaEntityType = entityInfo.Info;

            // Walks to the topmost base type and takes its key refs, so every type in a hierarchy
            // uses the same key list.
            while (rootSchemaEntityType.BaseType != null)
            {
                rootSchemaEntityType = rootSchemaEntityType.BaseType;
            }

            List<PropertyRefElement> keys = rootSchemaEntityType.Key.PropertyRefs;
            SchemaEntityType<TEntity> objectModelSchemaEntityType = dbModel.Entity<TEntity>();

            // Table of this entity type's own mapping fragment; the TPT/TPC branch below names
            // each statement's table separately.
            string tableName = storeEntitySet.GetDestinationTableName(context, null, null);
            // The # prefix makes this a SQL Server local temporary table, visible only to this
            // connection's session; a new Guid with dashes replaced by underscores keeps the name
            // unique and a plain identifier.
            string temporaryTableName = "#DRALAVELProjects_" + Guid.NewGuid().ToString().Replace("-", "_");

            // Any provider other than SQL Server is rejected before any command is built.
            bool isSqlServer = polyProvider is SqlPolyProvider;
            if (!(isSqlServer))
            {
                throw new Exception(@"Oops! The following provider '" + dbConnection.GetType().FullName +
                                " is not yet supported by the method DeleteByKey and DeleteRangeByKey." +
                                ExceptionMessage.PleaseReportTheIssue22());
            }

            // The input is materialized once with ToList, then each item is normalized by
            // ToKeyValue.
            mappedKeys = entities.ToList().Select(i => ToKeyValue(objectModelSchemaEntityType, i)).ToList();
            // The inline path creates one parameter per key per entity, so this product is the
            // parameter count. For example, 1 key × 2,099 entities = 2,099 switches to the
            // temporary table, while 2 keys × 1,000 = 2,000 stays inline.
            useTemporaryTable = keys.Count*mappedKeys.Count > 2098;
            // Its Transaction is checked below: when one is already set, no transaction block is
            // emitted.
            deleteCommand = EfQueryExtensions.CreateCommand(DataExportExtensions.GetObjectContext(context));

            // Inheritance mapped to several tables needs one DELETE per table instead of a single
            // statement.
            if (entityInfo.Info.IsTPT || entityInfo.Info.IsTPC)
            {
                StringBuilder sb = new StringBuilder();
                // A derived type may have no EntitySet of its own; in that case the root type's
                // entity set supplies the type mappings.
                List<EntityTypeMapping> objectModelEntityTypeMappings = entityInfo.Info.EntitySet == null
                    ? rootSchemaEntityType.EntitySet.EntitySetMapping.ElementTypeMappings.Select(
                        i => i.EntityTypeMapping).ToList()
                    : entityInfo.Info.EntitySet.EntitySetMapping.ElementTypeMappings.Select(
                        i => i.EntityTypeMapping).ToList();

                List<EntityTypeMapping> finalEntityTypeMappings = new List<EntityTypeMapping>();

                // CollectEntityMappings yields the most derived mappings first and base ones last,
                // so derived-type rows are deleted before their base rows.
                CollectEntityMappings(finalEntityTypeMappings, objectModelEntityTypeMappings, objectModelSchemaEntityType.Info);
                // When there are several statements and no existing transaction, they are wrapped
                // in TRY and TRANSACTION so a failure on a later table rolls back the earlier
                // deletes.
                bool useTransaction = finalEntityTypeMappings.Count > 1 && deleteCommand.Transaction == null;

                if (useTransaction)
                {
                    sb.AppendLine("BEGIN TRY");
                    sb.AppendLine("BEGIN TRANSACTION");
                }

                foreach (EntityTypeMapping finalEntityTypeMapping in finalEntityTypeMappings)
                {
                    string destinationTableName =
                        finalEntityTypeMapping.MappingFragment.StoreEntitySet.GetDestinationTableName(context, null, null);

                    // Only {TableName} is filled here. The other placeholders are replaced across
                    // the whole text after this branch, so every statement gets the same key
                    // clause or join.
                    string deleteFunctionCurrent = useTemporaryTable
                        ? DeleteJoinTemplate
                        : DeleteTemplate;

                    deleteFunctionCurrent = deleteFunctionCurrent.Replace("{TableName}", destinationTableName);

                    sb.AppendLine(deleteFunctionCurrent);
                }

                if (useTransaction)
                {
                    sb.AppendLine("COMMIT");
                    sb.AppendLine("END TRY");
                    sb.AppendLine("BEGIN CATCH");
                    sb.AppendLine("IF @@TRANCOUNT > 0 ROLLBACK TRANSACTION;");
                    // THROW re-raises the original error after the rollback, so the caller still
                    // sees the failure.
                    sb.AppendLine("THROW;");
                    sb.AppendLine("END CATCH");
                }

                deleteCommand.CommandText = sb.ToString();
            }
            else
            {
                //not TPT or TPC
                deleteCommand.CommandText = useTemporaryTable
                    ? DeleteJoinTemplate
                    : DeleteTemplate;
                deleteCommand.CommandText = deleteCommand.CommandText.Replace("{TableName}", tableName);
            }

            if (useTemporaryTable)
            {
                // 2-STEP DELETE FROM TEMPORARY TABLE

                List<string> primaryKeyColumnsName = new List<string>();

                // Single throws if a key property has no scalar mapping in this fragment, or more
                // than one.
                keys.ForEach(key =>
                {
                    ScalarPropertyMapping mapping =
                        mappingFragment.ScalarProperties.Single(i => i.Name == key.Property.Name);
                    primaryKeyColumnsName.Add(mapping.ColumnName);
                });

                /////////////////
                // CREATE TABLE
                /////////////////

                temporaryDataTable = new DataTable();

                // Columns are added in key order with the CLR property type, which matches the
                // value order of each row added below.
                keys.ForEach(key =>
                {
                    ScalarPropertyMapping mapping =
                        mappingFragment.ScalarProperties.Single(i => i.Name == key.Property.Name);
                    temporaryDataTable.Columns.Add(mapping.ColumnName, key.Property.Type);
                });

                Dictionary<PropertyRefElement, MemberAccessor> tableAccessors = new Dictionary<PropertyRefElement, MemberAccessor>();
                // Accessors are built once per key and reused for every row.
                keys.ForEach(i => tableAccessors.Add(i, new MemberAccessor(i.Property.Name)));

                mappedKeys.ForEach(i =>
                {
                    // Values are read in key order so they line up with the DataTable columns.
                    object[] temp = keys.Select(key2 => tableAccessors[key2].GetValue(i)).ToArray();
                    temporaryDataTable.Rows.Add(temp);
                });

                string deleteFunctionCreateTemporaryTable = CreateTempTableTemplate
                    .Replace("@(Model.TemporaryTableName)", temporaryTableName)
                    .Replace("@(Model.TableName)", tableName);
                string temporaryTableColumns = "@(Model.TemporaryTableColumns)";
                string primaryKeysSeparator = ", ";
                // For keys Id and Code this yields SELECT TOP 0 [Id], [Code] INTO the temporary
                // name FROM the target table.
                string createTemporaryTable =
                    deleteFunctionCreateTemporaryTable.Replace(temporaryTableColumns,
                                                               String.Join(primaryKeysSeparator,
                                                                           primaryKeyColumnsName.Select(name => "[" + name + "]")));

                /////////////////
                // BULK COPY
                /////////////////

                temporaryTableCommand = EfQueryExtensions.CreateCommand(DataExportExtensions.GetObjectContext(context));
                temporaryTableCommand.CommandText = createTemporaryTable;
                // The bulk copy uses the context's connection and the command's transaction so it
                // writes into this session's temporary table. KeepIdentity keeps the supplied key
                // values in a column that SELECT INTO may create as an identity.
                bulkCopy = new SqlBulkCopy((SqlConnection)context.Database.Connection, SqlBulkCopyOptions.KeepIdentity | SqlBulkCopyOptions.TableLock, (SqlTransaction)temporaryTableCommand.Transaction);
                bulkCopy.BatchSize = 50000;
                bulkCopy.DestinationTableName = temporaryTableName;

                // Source and destination columns share the key column names, so the mappings pair
                // them by name.
                primaryKeyColumnsName.ForEach(name => bulkCopy.ColumnMappings.Add(name, name));

                List<string> primaryKeyColumnNames = new List<string>();

                keys.ForEach(key =>
                {
                    ScalarPropertyMapping mapping =
                        mappingFragment.ScalarProperties.Single(i => i.Name == key.Property.Name);
                    // Builds equalities like B.[Id] = A.[Id]; for a composite key they are joined
                    // with AND below.
                    primaryKeyColumnNames.Add("B.[" + mapping.ColumnName + "] = A.[" + mapping.ColumnName + "]");
                });

                primaryKeysSeparator = " AND ";

                deleteCommand.CommandText =
                    deleteCommand.CommandText.Replace("{TemporaryTableName}", temporaryTableName)
                                 .Replace("{PrimaryKey}", string.Join(primaryKeysSeparator, primaryKeyColumnNames));
            }
            else
            {
                int idClause = 0;
                // idClause is captured and pre-incremented on every key, so numbering continues
                // across rows. With keys Id and Code, row one uses @DRALAVEL_1 and @DRALAVEL_2,
                // and row two uses @DRALAVEL_3 and @DRALAVEL_4.
                Func<PropertyRefElement, string> select = i => "A." + "[" + mappingFragment.ScalarProperties.Single(i2 => i2.Name == i.Property.Name).ColumnName + "]" + " = " + "@DRALAVEL_" + ++idClause;
                // Builds one parenthesized AND group per row, joined by OR. For two rows with key
                // Id this gives (A.[Id] = @DRALAVEL_1) OR (A.[Id] = @DRALAVEL_2).
                IEnumerable<string> keyClauses = mappedKeys.Select(entity => "(" + String.Join(" AND ", keys.Select(select)) + ")");
                // keyClauses is lazy, so the numbers are assigned when this Join enumerates it.
                // Replace fills every {PrimaryKeys} occurrence, including each statement of a
                // TPT/TPC batch.
                string primaryKeys = String.Join(" OR ", keyClauses);
                deleteCommand.CommandText = deleteCommand.CommandText.Replace("{PrimaryKeys}", primaryKeys);

                ////////////////////
                // Add Parameters
                ////////////////////
                int idParameters = 0;
                Dictionary<PropertyRefElement, MemberAccessor> dynamicDictionary = new Dictionary<PropertyRefElement, MemberAccessor>();
                keys.ForEach(i => dynamicDictionary.Add(i, new MemberAccessor(i.Property.Name)));
                // The entity-then-key loop order mirrors the clause numbering above, so
                // @DRALAVEL_n receives the n-th value. Changing only one of the two orders would
                // bind values to the wrong columns.
                foreach (object entityInfo2 in mappedKeys)
                {
                    foreach (PropertyRefElement key in keys)
                    {
                        object value = dynamicDictionary[key].GetValue(entityInfo2);
                        string parameterName = "@DRALAVEL_" + ++idParameters;
                        DbParameter parameter = deleteCommand.CreateParameter();
                        parameter.ParameterName = parameterName;
                        parameter.Value = value;
                        deleteCommand.Parameters.Add(parameter);
                    }
                }
            }
        }

        /// <summary>
        /// Execute the bulk operation.
        /// </summary>
        /// <exception cref="Exception">If an error occur during the execution method.</exception>
        /// <returns>Returns the number of rows affected.</returns>
        public int Execute()
        {
            // Records whether this call opened the connection, so that only then is it closed
            // afterwards.
            bool autoClose = false;

            try
            {
                if (context.Database.Connection.State != ConnectionState.Open)
                {
                    autoClose = true;
                    DbContextExtensions.OpenIfContextConnection(context.Database.Connection, context);
                }

                // Creating the temporary table, bulk copying and deleting must run in this order
                // on one open connection, because a local temporary table ends with its session.
                if (useTemporaryTable)
                {
                    DataExportExtensions.ExecuteNonQuery(context, temporaryTableCommand);
                    bulkCopy.WriteToServer(temporaryDataTable);
                }

                // Returns the count reported for the delete command; the temporary-table steps are
                // not counted.
                return DataExportExtensions.ExecuteNonQuery(context, deleteCommand);
            }
            finally
            {
                // A connection the caller already had open is left open.
                if (autoClose)
                {
                    if (context.Database.Connection.State != ConnectionState.Closed)
                    {
                        DbContextExtensions.CloseIfContextConnection(context.Database.Connection, context);
                    }
                }
            }
        }

        /// <summary>
        /// Execute the bulk operation.
        /// </summary>
        /// <exception cref="Exception">If an error occur during the execution method.</exception>
        /// <returns>Returns the number of rows affected.</returns>
        /// <param name="cancellationToken">The cancellation token to cancel the async operation if needed.</param>
        public async Task<int> ExecuteAsync(CancellationToken cancellationToken)
        {
            // Same sequence as Execute, with the token passed to opening, to each command and to
            // the bulk copy; closing stays synchronous.
            bool autoClose = false;

            try
            {
                if (context.Database.Connection.State != ConnectionState.Open)
                {
                    autoClose = true;
                    await DbContextExtensions.OpenIfContextConnectionAsync(context.Database.Connection, context, cancellationToken).ConfigureAwait(false);
                }

                if (useTemporaryTable)
                {
                    await DataExportExtensions.ExecuteNonQueryAsync(context, temporaryTableCommand, cancellationToken).ConfigureAwait(false);
                    await bulkCopy.WriteToServerAsync(temporaryDataTable, cancellationToken).ConfigureAwait(false);
                }

                return await DataExportExtensions.ExecuteNonQueryAsync(context, deleteCommand, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                if (autoClose)
                {
                    if (context.Database.Connection.State != ConnectionState.Closed)
                    {
                        DbContextExtensions.CloseIfContextConnection(context.Database.Connection, context);
                    }
                }
            }
        }

        /// <summary>
        /// Turns one input into an object exposing the root type's key properties by name, trying
        /// each case in order.
        /// </summary>
        internal static object ToKeyValue(SchemaEntityType<TEntity> entityTypeMapping, object entity)
        {
            SchemaEntityType rootSchemaEntityType = entityTypeMapping.Info;

            while (rootSchemaEntityType.BaseType != null)
            {
                rootSchemaEntityType = rootSchemaEntityType.BaseType;
            }

            List<PropertyRefElement> primaryKeys = rootSchemaEntityType.Key.PropertyRefs;
            IDictionary<string, object> objectValues;
            dynamic dynamicEntity = entity;
            Type entityType = entity.GetType();

            // An actual TEntity instance is returned unchanged.
            if (typeof(TEntity) == entityType && typeof(TEntity).IsAssignableFrom(entityType))
            {
                return entity;
            }

            // A class instance whose public properties cover every key name, such as new { Id = 5
            // }, is used as is.
            if (!entityType.IsArray && entityType.IsClass)
            {
                PropertyInfo[] properties = entityType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);

                if (primaryKeys.All(i => properties.Any(i2 => i2.Name == i.Name)))
                {
                    return entity;
                }

                // Otherwise, with a single-key mapping the class instance is the key value itself:
                // a string "ABC" for key Code becomes { Code = "ABC" }.
                if (primaryKeys.Count == 1)
                {
                    objectValues = new ExpandoObject();
                    objectValues.Add(primaryKeys[0].Property.Name, entity);

                    return objectValues;
                }
            }

            // A value type such as int 5 for key Id becomes an ExpandoObject { Id = 5 }.
            if (!entityType.IsArray && !entityType.IsClass && primaryKeys.Count == 1)
            {
                objectValues = new ExpandoObject();
                objectValues.Add(primaryKeys[0].Property.Name, entity);

                return objectValues;
            }

            // A one-element array holding an object with all key properties unwraps to that
            // object.
            if (entityType.IsArray && dynamicEntity.Length == 1)
            {
                dynamic anyEntity = dynamicEntity[0];
                Type anyEntityType = anyEntity.GetType();

                if (anyEntityType.IsClass)
                {
                    PropertyInfo[] primaryKeyProperies = anyEntityType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);

                    if (primaryKeys.All(i => primaryKeyProperies.Any(i2 => i2.Name == i.Name)))
                    {
                        return anyEntity;
                    }
                }
            }

            // The remaining case reads the input as key values in key order, so a length different
            // from the key count throws.
            if (!(primaryKeys.Count == dynamicEntity.Length))
            {
                throw new Exception(String.Format(
                    @"Oops! The number of key ({0}) in the mapping doesn't match the number of key ({1}) passed in parameters", primaryKeys.Count,
                    dynamicEntity.Length));
            }

            objectValues = new ExpandoObject();

            // new object[] { 1, "A" } for keys Id and Code gives { Id = 1, Code = "A" }.
            for (int i = 0; i < primaryKeys.Count; i++)
            {
                objectValues.Add(primaryKeys[i].Property.Name, dynamicEntity[i]);
            }

            return objectValues;
        }

        /// <summary>
        /// Recursively peels leaf mappings off the hierarchy and adds those on the same inheritance
        /// line as entityType, so result runs from most derived to base; entityTypeMappings is
        /// modified. Example with Base, Derived : Base, Leaf : Derived and Other : Base, deleting
        /// Derived: round one finds leaves Leaf and Other and adds only Leaf; round two adds
        /// Derived; then only Base is left and is added.
        /// </summary>
        internal static void CollectEntityMappings(List<EntityTypeMapping> result, List<EntityTypeMapping> entityTypeMappings,
            SchemaEntityType entityType)
        {
            // When one mapping is left it is added without the relation check, which is how the
            // root's table ends the list.
            if (entityTypeMappings.Count == 1)
            {
                result.AddRange(entityTypeMappings);
                return;
            }

            // A leaf is a mapping whose type is not the BaseType of any remaining mapping.
            List<EntityTypeMapping> leafEntityTypeMappings = entityTypeMappings.Where(i => entityTypeMappings.All(i2 => i2.EntityType.BaseType != i.EntityType)).ToList();

            IEnumerable<EntityTypeMapping> subtypes = leafEntityTypeMappings.Where(i => IsSubtypeOf(i.EntityType, entityType));
            result.AddRange(subtypes);

            // Every leaf is removed, whether it matched or not, so the next round sees the next
            // level up.
            leafEntityTypeMappings.ForEach(i => { entityTypeMappings.Remove(i); });

            CollectEntityMappings(result, entityTypeMappings, entityType);
        }

        /// <summary>
        /// Returns true when the types are equal or either one appears in the other's BaseType
        /// chain, so it tests relation in both directions.
        /// </summary>
        internal static bool IsSubtypeOf(SchemaEntityType subtype, SchemaEntityType supertype)
        {
            bool isSubytpeOf = subtype == supertype;

            if (!(isSubytpeOf))
            {
                SchemaEntityType parentType = subtype.BaseType;
                while (parentType != null)
                {
                    if (parentType == supertype)
                    {
                        isSubytpeOf = true;
                        break;
                    }

                    parentType = parentType.BaseType;
                }
            }

            // The reverse walk lets a base type count as related, which keeps base-table mappings
            // in the CollectEntityMappings result.
            if (!(isSubytpeOf))
            {
                SchemaEntityType parentType = supertype.BaseType;
                while (parentType != null)
                {
                    if (parentType == subtype)
                    {
                        isSubytpeOf = true;
                        break;
                    }

                    parentType = parentType.BaseType;
                }
            }

            return isSubytpeOf;
        }
    }
}
