/*
 * Routes Entity Framework 6 bulk delete, insert, merge, synchronize and update requests through a
 * shared BulkOperation<T>, splitting a mixed list of entities by inheritance mapping before each
 * database call. Each operation has a dispatcher that takes the DbContext first. It resolves the
 * conceptual entity type and groups the entities: per table for TPT through GroupEntitiesByType,
 * and per mapped entity type otherwise. It then calls a per-group overload that takes the
 * operation first. That overload sets up the operation (entity type, data source, column mappings,
 * destination table, timeout, connection), runs it, then restores the data source and clears any
 * mappings or table name it generated, so the same operation object can serve the next group. The
 * public operation-first wrappers only forward to the dispatchers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Z.BulkOperations;
using Z.EntityFramework.Extensions.Core.Infrastructure;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

/// <summary>
/// Holds only static methods. Every method receives the BulkOperation&lt;T&gt; and DbContext as
/// arguments and changes the operation's settings in place, group after group, so settings left on
/// the operation carry over to later calls.
/// </summary>
internal class BulkExecutor2
{
	/// <summary>
	/// Dispatcher for bulk delete. Entities that soft delete recognises are sent to a bulk update
	/// instead. The rest are split by inheritance mapping, and each group is deleted through the
	/// per-group overload with isManager set to true.
	/// </summary>
	internal static void BulkDelete<T>(DbContext @this, BulkOperation<T> bulkOperation, IEnumerable<object> entities2) where T : class
	{
		BulkOperation<T> operation = bulkOperation;
		DbContext context = @this;
		// Materializes the input once, because the list is counted, indexed, passed to soft-delete
		// detection and filtered several times below. An empty input returns before any model
		// lookup or database work.
		List<object> entities = entities2.ToList(0);
		if (entities.Count == 0)
		{
			return;
		}
		Type type;
		// With IgnoreHierarchicalEntities, the generic T decides the entity type; otherwise the
		// runtime type of the first entity decides it. GetObjectType maps an EF proxy type back to
		// its entity class, so a lazy-loading proxy still resolves to the mapped class name.
		if (operation.IgnoreHierarchicalEntities)
		{
			type = ObjectContext.GetObjectType(typeof(T));
		}
		else
		{
			type = ObjectContext.GetObjectType(entities[0].GetType());
		}
		// The conceptual type is looked up by the short CLR name (Type.Name), not by the
		// namespace-qualified name.
		SchemaEntityType schemaEntityType = DbContextModelExtensions.FindConceptualEntityType(context, type.Name);
		// When soft delete is enabled, the entities it detects are taken out of the delete list
		// and written with BulkUpdate on the same operation object. If nothing is left after that,
		// no delete runs. Except compares with the entities' default equality, so an overridden
		// Equals affects which entities are removed.
		if (context.Configuration.SoftDelete.IsEnabled)
		{
			List<object> list = context.Configuration.SoftDelete.DetectSoftBulkDelete<object>(context, entities);
			if (list.Count > 0)
			{
				entities = entities.Except(list).ToList(0);
				BulkUpdate<T>(context, operation, list);
				if (entities.Count == 0)
				{
					return;
				}
			}
		}
		// Untyped mode (IgnoreHierarchicalEntities) supports no inheritance mapping, so TPC, TPH
		// and TPT types are rejected with an exception.
		if (operation.IgnoreHierarchicalEntities && (schemaEntityType.IsTPC || schemaEntityType.IsTPH || schemaEntityType.IsTPT))
		{
			throw new Exception(ExceptionMessages.UntypedMultipleInheritanceTpcMessage);
		}
		// TPT: each table in the hierarchy gets its own pass. GroupEntitiesByType lists base types
		// first, so reversing the list deletes derived rows before base rows. For example,
		// [Animal, Dog, Cat] becomes [Cat, Dog, Animal]. Each pass takes every entity assignable
		// to its type, so the Animal pass includes all Dogs and Cats. Only the type name is
		// passed, which leaves type null in the callee.
		if (schemaEntityType.IsTPT)
		{
			List<Tuple<Type, SchemaEntityType>> hierarchy = GroupEntitiesByType<object>(context, entities);
			hierarchy.Reverse();
			foreach (Tuple<Type, SchemaEntityType> entry in hierarchy)
			{
				List<object> list2 = entities.Where(o => entry.Item1.IsAssignableFrom(ObjectContext.GetObjectType(o.GetType()))).ToList(entities.Capacity);
				BulkDelete<T>(operation, context, list2, true, null, entry.Item1.Name);
			}
			return;
		}
		// Non-TPT: climbs to the root type, whose entity set mapping lists every entity type
		// mapped to that set.
		while (schemaEntityType.BaseType != null)
		{
			schemaEntityType = schemaEntityType.BaseType;
		}
		// Untyped mode needs exactly one mapped entity type whose name matches T's name. Zero or
		// several matches throw.
		if (operation.IgnoreHierarchicalEntities)
		{
			if (schemaEntityType.EntitySet.EntitySetMapping.MappedEntityTypes.Where(i => typeof(T).Name == i.Name).Count() == 1)
			{
				List<object> list3 = entities.ToList(entities.Capacity);
				BulkDelete<T>(operation, context, list3, true, null, null);
			}
			else
			{
				throw new Exception(ExceptionMessages.UntypedMultipleInheritanceMessage);
			}
		}
		else
		{
			// One pass per mapped entity type. Each pass takes the entities whose runtime type
			// name matches exactly; assignability is not used here, so a base-type pass does not
			// include derived entities. Types with no matching entities produce empty lists, which
			// the per-group overload returns from at once.
			schemaEntityType.EntitySet.EntitySetMapping.MappedEntityTypes.ForEach(entityType =>
			{
				List<object> list4 = entities.Where(o => ObjectContext.GetObjectType(o.GetType()).Name == entityType.Name).ToList(entities.Capacity);
				BulkDelete<T>(operation, context, list4, true, null, null);
			});
		}
	}

	/// <summary>
	/// Operation-first entry point that forwards to the dispatcher with the arguments swapped.
	/// </summary>
	internal static void BulkDelete<T>(BulkOperation<T> @this, DbContext context, IEnumerable<object> entities) where T : class
	{
		BulkDelete<T>(context, @this, entities);
	}

	/// <summary>
	/// Deletes one group of entities of the same type. Either type or typeName identifies the
	/// entity. If both are null, the first element's runtime type is used, and typeName defaults to
	/// type.Name. When only typeName is given (the TPT path), type stays null and the name-based
	/// data builders are chosen below.
	/// </summary>
	internal static void BulkDelete<T>(BulkOperation<T> @this, DbContext context, List<object> list, bool isManager, Type type = null, string typeName = null) where T : class
	{
		if (list.Count == 0)
		{
			return;
		}
		List<string> columnNames = null;
		// Untyped mode replaces any passed type with T and asks the operation which column names
		// to read from the objects; those names feed the data reader.
		if (@this.IgnoreHierarchicalEntities)
		{
			type = typeof(T);
			columnNames = BulkOperationExtensions.GetColumnNames<T>(@this, list);
		}
		bool openedConnection = false;
		if (type == null && typeName == null)
		{
			type = ObjectContext.GetObjectType(list[0].GetType());
		}
		if (typeName == null)
		{
			typeName = type.Name;
		}
		// Set on the shared operation for every group, so EntityType always refers to the group
		// being written at the moment.
		@this.EntityType = type;
		// Exact name match over all conceptual entity types. A name missing from the model throws
		// before any connection is opened.
		SchemaEntityType schemaEntityType = context.GetModel().ConceptualModel.EntityTypes.Find((SchemaEntityType i) => i.Name == typeName);
		if (schemaEntityType == null)
		{
			throw new Exception("Entity not found in model.");
		}
		// If the model maps a delete stored procedure, FunctionBulkWriter writes the group by
		// calling it, and the method returns before the connection, data source or mappings are
		// touched. DisableStoredProcedure forces the bulk path instead. Untyped mode cannot use
		// procedures and throws.
		if (!@this.DisableStoredProcedure)
		{
			if (schemaEntityType.FunctionMapping != null && schemaEntityType.FunctionMapping.DeleteFunction != null && !string.IsNullOrEmpty(schemaEntityType.FunctionMapping.Delete.StoreFunctionName))
			{
				if (@this.IgnoreHierarchicalEntities)
				{
					throw new Exception(ExceptionMessages.UntypedFunctionMappingMessage);
				}
				FunctionBulkWriter.ExecuteDeleteFunction<T>(@this, context, list, type);
				return;
			}
		}
		// Opens the connection only when it is closed, and records that it did, so a connection
		// the caller had already opened stays open afterwards.
		if (@this.Connection.State == ConnectionState.Closed)
		{
			openedConnection = true;
			DbContextExtensions.OpenIfContextConnection(@this.Connection, context);
		}
		object data;
		// Parallel mode materializes a DataTable; otherwise a data reader streams the entities.
		// Parallel is not supported in untyped mode and throws. The type-based builders are used
		// when a CLR type is known, and the name-based ones when only typeName is.
		if (@this.UseParallel)
		{
			if (@this.IgnoreHierarchicalEntities)
			{
				throw new Exception(ExceptionMessages.UntypedParallelMessage);
			}
			data = ((type != null) ? DataExportExtensions.ToDataTableByType<object>(context, list, type, true, true) : DataExportExtensions.ToDataTableByName<object>(context, list, typeName, true, true));
		}
		else
		{
			data = ((type != null) ? DataExportExtensions.BuildDataReader<object>(context, list, type, null, true, true, columnNames, false) : DataExportExtensions.BuildNamedDataReader<object>(context, list, typeName, null, true, true, columnNames, false));
		}
		bool generatedMappings = false;
		bool filledTableName = false;
		// Builds mappings from the model only when the caller configured none: no explicit
		// ColumnMappings and no input or input-output expressions or name lists. generatedMappings
		// records this, so the generated mappings are cleared after the run and do not leak into
		// the next group or call.
		if (@this.ColumnMappings.Count == 0 && @this.ColumnInputExpression == null && @this.ColumnInputOutputExpression == null && (@this.ColumnInputNames == null || @this.ColumnInputNames.Count == 0) && (@this.ColumnInputOutputNames == null || @this.ColumnInputOutputNames.Count == 0))
		{
			generatedMappings = true;
			// Each model mapping pairs a property (source) with a store column (destination).
			// ColumnNameMap keeps the same pairs for name translation. ToDictionary throws if two
			// mappings share a source column.
			List<SqlBulkCopyColumnMapping> source = BulkMappingExtensions.GetBulkColumnMappings(context, typeName).ToList<SqlBulkCopyColumnMapping>();
			source.ForEach(delegate(SqlBulkCopyColumnMapping i)
			{
				@this.ColumnMappings.Add(i.SourceColumn, i.DestinationColumn);
			});
			@this.ColumnNameMap = source.ToDictionary((SqlBulkCopyColumnMapping i) => i.SourceColumn, (SqlBulkCopyColumnMapping i) => i.DestinationColumn);
			// With AllowConcurrency, each accessor flagged HasMarkerValue becomes a concurrency
			// column. An existing mapping with direction Input is promoted to InputOutput. A
			// column with no mapping is added with direction None and flagged only as a
			// concurrency column.
			if (@this.AllowConcurrency)
			{
				foreach (ScalarAccessorMapping accessor in schemaEntityType.EntityTypeMapping.MappingFragment.ScalarAccessors.Where(c => c.HasMarkerValue))
				{
					ColumnMapping<T> columnMapping = @this.ColumnMappings.FirstOrDefault((ColumnMapping<T> i) => i.DestinationName == accessor.ColumnName);
					if (columnMapping != null)
					{
						columnMapping.IsConcurrencyColumn = true;
						if (columnMapping.Direction == ColumnMappingDirectionType.Input)
						{
							columnMapping.Direction = ColumnMappingDirectionType.InputOutput;
						}
					}
					else
					{
						@this.ColumnMappings.Add(new ColumnMapping<T>(accessor.AccessorPath, accessor.ColumnName, ColumnMappingDirectionType.None)
						{
							IsConcurrencyColumn = true
						});
					}
				}
			}
			// Identity flags are set only when the type is not TPT, or when it is the root of a
			// TPT hierarchy (no BaseType). Derived TPT types skip this step.
			if (!schemaEntityType.IsTPT || schemaEntityType.BaseType == null)
			{
				foreach (ScalarAccessorMapping scalarAccessorMapping in schemaEntityType.EntityTypeMapping.MappingFragment.ScalarAccessors.Where(c => c.IsIdentity))
				{
					ColumnMapping<T> columnMapping2 = @this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == scalarAccessorMapping.AccessorPath);
					if (columnMapping2 != null)
					{
						columnMapping2.IsIdentity = true;
					}
				}
			}
			// Primary keys are inferred only when the caller named none. They come from the root
			// type, and are marked only if every key property of the root has a mapping. For
			// example, a composite key (OrderId, LineNo) with only OrderId mapped marks neither
			// column. Inside the loop, Find cannot return null, because the All check has already
			// proved that each key is mapped.
			if (@this.ColumnPrimaryKeyExpression == null && (@this.ColumnPrimaryKeyNames == null || @this.ColumnPrimaryKeyNames.Count == 0))
			{
				SchemaEntityType schemaEntityType2 = schemaEntityType;
				while (schemaEntityType2.BaseType != null)
				{
					schemaEntityType2 = schemaEntityType2.BaseType;
				}
				if (schemaEntityType2.Properties.Where((Property i) => i.IsPrimaryKey).All((Property i) => @this.ColumnMappings.Exists((ColumnMapping<T> c) => c.SourceName == i.Name)))
				{
					foreach (Property property in schemaEntityType2.Properties.Where((Property i) => i.IsPrimaryKey))
					{
						@this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == property.Name).IsPrimaryKey = true;
					}
				}
			}
		}
		else
		{
			// Caller-supplied mappings are kept as they are; only the property-to-column name map
			// is rebuilt from the model.
			IEnumerable<SqlBulkCopyColumnMapping> sqlBulkCopyColumnMappings = BulkMappingExtensions.GetBulkColumnMappings(context, typeName);
			@this.ColumnNameMap = sqlBulkCopyColumnMappings.ToList<SqlBulkCopyColumnMapping>().ToDictionary((SqlBulkCopyColumnMapping i) => i.SourceColumn, (SqlBulkCopyColumnMapping i) => i.DestinationColumn);
		}
		// The table name is derived from the store entity set only when none is set.
		// filledTableName resets it to empty after the run, so the next group, which may be
		// another TPT table, derives its own.
		if (string.IsNullOrEmpty(@this.DestinationTableName))
		{
			filledTableName = true;
			@this.DestinationTableName = schemaEntityType.EntityTypeMapping.MappingFragment.StoreEntitySet.GetDestinationTableName(context, null, null);
		}
		// Derivation when BatchTimeout is 0. With a CommandTimeout of 30 and a connection timeout
		// of 15: Max(120, 30) = 120, then Max(120, 15) = 120. With 300 and 600 the result is 600.
		// A CommandTimeout of 0 sets HasNoTimeoutOverride instead, and a null CommandTimeout
		// leaves BatchTimeout at 0. Once set, the value stays on the operation for later groups.
		if (@this.BatchTimeout == 0)
		{
			int? commandTimeout = context.Database.CommandTimeout;
			if (commandTimeout != null)
			{
				commandTimeout = context.Database.CommandTimeout;
				if (commandTimeout.Value != 0)
				{
					@this.BatchTimeout = Math.Max(120, context.Database.CommandTimeout.Value);
					@this.BatchTimeout = Math.Max(@this.BatchTimeout, context.Database.Connection.ConnectionTimeout);
				}
				else
				{
					@this.HasNoTimeoutOverride = true;
				}
			}
		}
		// The caller's DataSource is saved, replaced by the generated data and restored after the
		// run. ExpandNestedProperties and IgnoreCase are forced on and are not restored.
		object dataSource = @this.DataSource;
		@this.DataSource = data;
		@this.ExpandNestedProperties = true;
		@this.IgnoreCase = true;
		DbContextExtensions.AttachLogger(@this, context);
		// Post-configuration runs after the model-derived mappings, table name and timeout are in
		// place. In untyped mode, the mappings are then adjusted to the objects' columns.
		BulkOperationContext.ApplyPostConfiguration<T>(@this);
		if (@this.IgnoreHierarchicalEntities)
		{
			BulkOperationExtensions.ConfigureColumnMappings<T>(@this, list);
		}
		// Cleanup below undoes only the setup this call did: the data source swap, a connection it
		// opened, mappings it generated and a table name it derived.
		@this.BulkDelete();
		@this.DataSource = dataSource;
		if (openedConnection)
		{
			DbContextExtensions.CloseIfContextConnection(@this.Connection, context);
		}
		if (generatedMappings)
		{
			@this.ColumnMappings.Clear();
		}
		if (filledTableName)
		{
			@this.DestinationTableName = "";
		}
	}

	/// <summary>
	/// Dispatcher for bulk insert. entitiesToUpdate is passed unchanged to every group and on to
	/// the data builders. There is no soft-delete step.
	/// </summary>
	internal static void BulkInsert<T>(DbContext @this, BulkOperation<T> bulkOperation, IEnumerable<object> entities2, List<object> entitiesToUpdate = null) where T : class
	{
		BulkOperation<T> operation = bulkOperation;
		DbContext context = @this;
		List<object> entities = entities2.ToList(0);
		if (entities.Count == 0)
		{
			return;
		}
		Type type;
		if (operation.IgnoreHierarchicalEntities)
		{
			type = ObjectContext.GetObjectType(typeof(T));
		}
		else
		{
			type = ObjectContext.GetObjectType(entities[0].GetType());
		}
		SchemaEntityType schemaEntityType = DbContextModelExtensions.FindConceptualEntityType(context, type.Name);
		if (operation.IgnoreHierarchicalEntities && (schemaEntityType.IsTPC || schemaEntityType.IsTPH || schemaEntityType.IsTPT))
		{
			throw new Exception(ExceptionMessages.UntypedMultipleInheritanceTpcMessage);
		}
		// TPT insert visits types in GroupEntitiesByType order without reversing it, so base-type
		// groups are inserted before derived-type groups. Each pass passes the CLR type itself
		// rather than a name, so the type-based builders are used.
		if (schemaEntityType.IsTPT)
		{
			foreach (Tuple<Type, SchemaEntityType> entry in GroupEntitiesByType<object>(context, entities))
			{
				List<object> list = entities.Where(o => entry.Item1.IsAssignableFrom(ObjectContext.GetObjectType(o.GetType()))).ToList(entities.Capacity);
				BulkInsert<T>(operation, context, list, true, entitiesToUpdate, entry.Item1, null);
			}
			return;
		}
		while (schemaEntityType.BaseType != null)
		{
			schemaEntityType = schemaEntityType.BaseType;
		}
		if (operation.IgnoreHierarchicalEntities)
		{
			// Untyped mode: the whole list is inserted as a single group, provided exactly one
			// mapped type carries T's name.
			if (schemaEntityType.EntitySet.EntitySetMapping.MappedEntityTypes.Where(i => typeof(T).Name == i.Name).Count() == 1)
			{
				List<object> list2 = entities.ToList(entities.Capacity);
				BulkInsert<T>(operation, context, list2, true, entitiesToUpdate, null, null);
			}
			else
			{
				throw new Exception(ExceptionMessages.UntypedMultipleInheritanceMessage);
			}
		}
		else
		{
			// Same split per mapped type as delete, by exact runtime type name; entitiesToUpdate
			// goes with each group.
			schemaEntityType.EntitySet.EntitySetMapping.MappedEntityTypes.ForEach(entityType =>
			{
				List<object> list3 = entities.Where(o => ObjectContext.GetObjectType(o.GetType()).Name == entityType.Name).ToList(entities.Capacity);
				BulkInsert<T>(operation, context, list3, true, entitiesToUpdate, null, null);
			});
		}
	}

	/// <summary>
	/// Public operation-first entry point that forwards to the dispatcher.
	/// </summary>
	public static void BulkInsert<T>(BulkOperation<T> @this, DbContext context, IEnumerable<object> entities, List<object> entitiesToUpdate = null) where T : class
	{
		BulkInsert<T>(context, @this, entities, entitiesToUpdate);
	}

	/// <summary>
	/// Inserts one group of entities of the same type. Type resolution, the untyped override and
	/// the early return on empty work as in the delete overload.
	/// </summary>
	internal static void BulkInsert<T>(BulkOperation<T> @this, DbContext context, List<object> list, bool isManager, List<object> entitiesToUpdate = null, Type type = null, string typeName = null) where T : class
	{
		if (list.Count == 0)
		{
			return;
		}
		List<string> columnNames = null;
		if (@this.IgnoreHierarchicalEntities)
		{
			type = typeof(T);
			columnNames = BulkOperationExtensions.GetColumnNames<T>(@this, list);
		}
		bool openedConnection = false;
		if (type == null && typeName == null)
		{
			type = ObjectContext.GetObjectType(list[0].GetType());
		}
		if (typeName == null)
		{
			typeName = type.Name;
		}
		@this.EntityType = type;
		// With an include-graph builder, a group whose type differs from T is sent again through
		// the public BulkInsertCast method. Reflection makes that method generic over the group's
		// actual type and passes it the same arguments in the same order, and this call then
		// returns. The builder runs on this operation only when the type equals T. Exceptions from
		// the re-dispatched call arrive wrapped in TargetInvocationException.
		if (@this.IncludeGraphOperationBuilder != null)
		{
			if (type != typeof(T))
			{
				typeof(Z.EntityFramework.Extensions.PublicInternalBulkOperationManager).GetMethod("BulkInsertCast", BindingFlags.Static | BindingFlags.Public).MakeGenericMethod(new Type[]
				{
					type
				}).Invoke(null, new object[]
				{
					@this,
					context,
					list,
					isManager,
					entitiesToUpdate,
					type,
					typeName
				});
				return;
			}
			@this.IncludeGraphOperationBuilder(@this);
		}
		// Exact name lookup as in delete; an unknown name throws.
		SchemaEntityType schemaEntityType = context.GetModel().ConceptualModel.EntityTypes.Find((SchemaEntityType i) => i.Name == typeName);
		if (schemaEntityType == null)
		{
			throw new Exception("Entity not found in model.");
		}
		// A mapped insert stored procedure takes over the whole group and returns early, as in
		// delete.
		if (!@this.DisableStoredProcedure)
		{
			if (schemaEntityType.FunctionMapping != null && schemaEntityType.FunctionMapping.InsertFunction != null && !string.IsNullOrEmpty(schemaEntityType.FunctionMapping.Insert.StoreFunctionName))
			{
				if (@this.IgnoreHierarchicalEntities)
				{
					throw new Exception(ExceptionMessages.UntypedFunctionMappingMessage);
				}
				FunctionBulkWriter.ExecuteInsertFunction<T>(@this, context, list, type);
				return;
			}
		}
		if (@this.Connection.State == ConnectionState.Closed)
		{
			openedConnection = true;
			DbContextExtensions.OpenIfContextConnection(@this.Connection, context);
		}
		object data;
		// The data builders also receive entitiesToUpdate. The reader also receives the
		// operation's SkipInsertForInternalFeatures internal option.
		if (@this.UseParallel)
		{
			if (@this.IgnoreHierarchicalEntities)
			{
				throw new Exception(ExceptionMessages.UntypedParallelMessage);
			}
			data = ((type != null) ? DataExportExtensions.BuildDataTable<object>(context, list, type, entitiesToUpdate, false, true) : DataExportExtensions.BuildDataTableByName<object>(context, list, typeName, entitiesToUpdate, false, true));
		}
		else
		{
			data = ((type != null) ? DataExportExtensions.BuildDataReader<object>(context, list, type, entitiesToUpdate, false, true, columnNames, @this.InternalOptions.SkipInsertForInternalFeatures) : DataExportExtensions.BuildNamedDataReader<object>(context, list, typeName, entitiesToUpdate, false, true, columnNames, @this.InternalOptions.SkipInsertForInternalFeatures));
		}
		bool filledTableName = false;
		// The shared helper builds or keeps the column mappings. It returns whether it generated
		// them, which decides whether they are cleared after the run.
		bool generatedMappings = BulkColumnMappingHelper.ConfigureColumnMappings<T>(@this, context, schemaEntityType, typeName, false, true);
		// Chooses the directions used for key columns. With AutoMapOutputDirection on, ordinary
		// keys get InputOutput and identity keys Output, so store-generated values can flow back.
		// With it off, they get Input and None.
		ColumnMappingDirectionType columnMappingDirectionType = ColumnMappingDirectionType.InputOutput;
		ColumnMappingDirectionType direction = ColumnMappingDirectionType.Output;
		if (!@this.AutoMapOutputDirection)
		{
			columnMappingDirectionType = ColumnMappingDirectionType.Input;
			direction = ColumnMappingDirectionType.None;
		}
		// Key mappings are adjusted only for non-TPT types or the TPT root, and only when the type
		// is TPC or TPH or has a key property with StoreGeneratedPattern "Identity".
		if (!schemaEntityType.IsTPT || schemaEntityType.BaseType == null)
		{
			if (schemaEntityType.IsTPC || schemaEntityType.IsTPH || (schemaEntityType.Key != null && schemaEntityType.Key.PropertyRefs.Any((PropertyRefElement i) => i.Property.StoreGeneratedPattern == "Identity")))
			{
				// Case of a type that declares its own Key. Every key property gets the key
				// direction, and a key with no mapping is added as a computed column whose
				// destination name comes from GetMappedName. Then each mapped property with the
				// Identity pattern is flagged as identity.
				if (schemaEntityType.Key != null)
				{
					foreach (PropertyRefElement propertyRefElement in schemaEntityType.Key.PropertyRefs)
					{
						ColumnMapping<T> columnMapping = @this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == propertyRefElement.Name);
						if (columnMapping != null)
						{
							columnMapping.Direction = columnMappingDirectionType;
						}
						else
						{
							@this.ColumnMappings.Add(new ColumnMapping<T>(propertyRefElement.Name, propertyRefElement.Property.Name.GetMappedName(@this), columnMappingDirectionType)
							{
								IsComputed = true
							});
						}
					}
					if (!schemaEntityType.IsTPT || schemaEntityType.BaseType == null)
					{
						foreach (Property property in schemaEntityType.Properties)
						{
							if (property.StoreGeneratedPattern == "Identity")
							{
								ColumnMapping<T> columnMapping3 = @this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == property.Name);
								if (columnMapping3 != null)
								{
									columnMapping3.IsIdentity = true;
								}
							}
						}
					}
					// Same all-or-nothing primary-key inference as delete, but only when the
					// helper generated the mappings.
					if (generatedMappings && @this.ColumnPrimaryKeyExpression == null && (@this.ColumnPrimaryKeyNames == null || @this.ColumnPrimaryKeyNames.Count == 0))
					{
						SchemaEntityType rootType = schemaEntityType;
						while (rootType.BaseType != null)
						{
							rootType = rootType.BaseType;
						}
						if (rootType.Properties.Where((Property i) => i.IsPrimaryKey).All((Property i) => @this.ColumnMappings.Exists((ColumnMapping<T> c) => c.SourceName == i.Name)))
						{
							foreach (Property keyProperty in rootType.Properties.Where((Property i) => i.IsPrimaryKey))
							{
								@this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == keyProperty.Name).IsPrimaryKey = true;
							}
						}
					}
				}
				else
				{
					// A type without its own Key takes the key from the root of its hierarchy.
					// Identity key properties get the output-only direction (Output or None), and
					// the other keys get the key direction. For example, with
					// AutoMapOutputDirection on, an identity Id gets Output while a non-identity
					// Code key gets InputOutput.
					SchemaEntityType baseType = schemaEntityType.BaseType;
					while (baseType.BaseType != null)
					{
						baseType = baseType.BaseType;
					}
					foreach (PropertyRefElement propertyRefElement in baseType.Key.PropertyRefs)
					{
						ColumnMapping<T> columnMapping2 = @this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == propertyRefElement.Name);
						if (columnMapping2 != null)
						{
							columnMapping2.Direction = ((propertyRefElement.Property.StoreGeneratedPattern != "Identity") ? columnMappingDirectionType : direction);
						}
						else
						{
							@this.ColumnMappings.Add(new ColumnMapping<T>(propertyRefElement.Name, propertyRefElement.Property.Name.GetMappedName(@this), (propertyRefElement.Property.StoreGeneratedPattern != "Identity") ? columnMappingDirectionType : direction)
							{
								IsComputed = true
							});
						}
					}
					// Flags identity on the root's store-generated properties that already have a
					// mapping; unmapped ones are left alone.
					foreach (Property property in baseType.Properties)
					{
						if (property.StoreGeneratedPattern == "Identity")
						{
							ColumnMapping<T> columnMapping3 = @this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == property.Name);
							if (columnMapping3 != null)
							{
								columnMapping3.IsIdentity = true;
							}
						}
					}
					if (generatedMappings && @this.ColumnPrimaryKeyExpression == null && (@this.ColumnPrimaryKeyNames == null || @this.ColumnPrimaryKeyNames.Count == 0))
					{
						if (baseType.Properties.Where((Property i) => i.IsPrimaryKey).All((Property i) => @this.ColumnMappings.Exists((ColumnMapping<T> c) => c.SourceName == i.Name)))
						{
							foreach (Property keyProperty in baseType.Properties.Where((Property i) => i.IsPrimaryKey))
							{
								@this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == keyProperty.Name).IsPrimaryKey = true;
							}
						}
					}
				}
			}
		}
		// Same table-name derivation and reset flag as delete.
		if (string.IsNullOrEmpty(@this.DestinationTableName))
		{
			filledTableName = true;
			@this.DestinationTableName = schemaEntityType.EntityTypeMapping.MappingFragment.StoreEntitySet.GetDestinationTableName(context, null, null);
		}
		// Same timeout derivation as delete: at least 120, raised to the command or connection
		// timeout when either is larger.
		if (@this.BatchTimeout == 0)
		{
			int? commandTimeout = context.Database.CommandTimeout;
			if (commandTimeout != null)
			{
				commandTimeout = context.Database.CommandTimeout;
				if (commandTimeout.Value != 0)
				{
					@this.BatchTimeout = Math.Max(120, context.Database.CommandTimeout.Value);
					@this.BatchTimeout = Math.Max(@this.BatchTimeout, context.Database.Connection.ConnectionTimeout);
				}
				else
				{
					@this.HasNoTimeoutOverride = true;
				}
			}
		}
		// Same data source swap and forced settings as delete; the original source is put back
		// after the insert.
		object dataSource = @this.DataSource;
		@this.DataSource = data;
		@this.ExpandNestedProperties = true;
		@this.IgnoreCase = true;
		DbContextExtensions.AttachLogger(@this, context);
		BulkOperationContext.ApplyPostConfiguration<T>(@this);
		if (@this.IgnoreHierarchicalEntities)
		{
			BulkOperationExtensions.ConfigureColumnMappings<T>(@this, list);
		}
		// When the caller named no primary key columns but ExtraColumns has entries, those entries
		// become the key names, ExtraColumns is cleared and EscapeNames is turned on. These
		// changes stay on the operation after the call.
		if (@this.ColumnPrimaryKeyNames == null || @this.ColumnPrimaryKeyNames.Count == 0)
		{
			if (@this.ExtraColumns != null && @this.ExtraColumns.Count > 0)
			{
				@this.ColumnPrimaryKeyNames = new List<string>();
				@this.ColumnPrimaryKeyNames.AddRange(@this.ExtraColumns);
				@this.ExtraColumns = null;
				@this.EscapeNames = true;
			}
		}
		@this.BulkInsert();
		@this.DataSource = dataSource;
		if (openedConnection)
		{
			DbContextExtensions.CloseIfContextConnection(@this.Connection, context);
		}
		// Parallel copy-back. For each Output or InputOutput mapping, the value in row n of the
		// DataTable is written into list[n] through reflection, public or not. This relies on the
		// table rows staying in list order: row 0's Id goes to the first entity, row 1's to the
		// second.
		if (@this.UseParallel)
		{
			DataTable dataTable2 = (DataTable)data;
			foreach (ColumnMapping<T> columnMapping4 in @this.ColumnMappings)
			{
				if (columnMapping4.Direction == ColumnMappingDirectionType.Output || columnMapping4.Direction == ColumnMappingDirectionType.InputOutput)
				{
					PropertyInfo propertyInfo = type.GetProperty(columnMapping4.SourceName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
					for (int num = 0; num < dataTable2.Rows.Count; num++)
					{
						propertyInfo.SetValue(list[num], dataTable2.Rows[num][columnMapping4.SourceName], null);
					}
				}
			}
		}
		// Removes mappings and table names generated here, so the next group starts from the
		// caller's own configuration.
		if (generatedMappings)
		{
			@this.ColumnMappings.Clear();
		}
		if (filledTableName)
		{
			@this.DestinationTableName = "";
		}
	}

	/// <summary>
	/// Dispatcher for bulk merge. Grouping works as for insert, with TPT types visited base first.
	/// There is no soft-delete or entitiesToUpdate handling.
	/// </summary>
	internal static void BulkMerge<T>(DbContext @this, BulkOperation<T> bulkOperation, IEnumerable<object> entities2) where T : class
	{
		BulkOperation<T> operation = bulkOperation;
		DbContext context = @this;
		List<object> entities = entities2.ToList(0);
		if (entities.Count == 0)
		{
			return;
		}
		Type type;
		if (operation.IgnoreHierarchicalEntities)
		{
			type = ObjectContext.GetObjectType(typeof(T));
		}
		else
		{
			type = ObjectContext.GetObjectType(entities[0].GetType());
		}
		SchemaEntityType schemaEntityType = DbContextModelExtensions.FindConceptualEntityType(context, type.Name);
		if (operation.IgnoreHierarchicalEntities && (schemaEntityType.IsTPC || schemaEntityType.IsTPH || schemaEntityType.IsTPT))
		{
			throw new Exception(ExceptionMessages.UntypedMultipleInheritanceTpcMessage);
		}
		if (schemaEntityType.IsTPT)
		{
			foreach (Tuple<Type, SchemaEntityType> entry in GroupEntitiesByType<object>(context, entities))
			{
				List<object> list = entities.Where(o => entry.Item1.IsAssignableFrom(ObjectContext.GetObjectType(o.GetType()))).ToList(entities.Capacity);
				// Each TPT pass passes the CLR type, so the type-based builders serve merge as
				// well.
				BulkMerge<T>(operation, context, list, true, entry.Item1, null);
			}
			return;
		}
		while (schemaEntityType.BaseType != null)
		{
			schemaEntityType = schemaEntityType.BaseType;
		}
		if (operation.IgnoreHierarchicalEntities)
		{
			if (schemaEntityType.EntitySet.EntitySetMapping.MappedEntityTypes.Where(i => typeof(T).Name == i.Name).Count() == 1)
			{
				List<object> list2 = entities.ToList(entities.Capacity);
				BulkMerge<T>(operation, context, list2, true, null, null);
			}
			else
			{
				throw new Exception(ExceptionMessages.UntypedMultipleInheritanceMessage);
			}
		}
		else
		{
			// Split per mapped type by exact runtime type name, as in the other dispatchers.
			schemaEntityType.EntitySet.EntitySetMapping.MappedEntityTypes.ForEach(entityType =>
			{
				List<object> list3 = entities.Where(o => ObjectContext.GetObjectType(o.GetType()).Name == entityType.Name).ToList(entities.Capacity);
				BulkMerge<T>(operation, context, list3, true, null, null);
			});
		}
	}

	/// <summary>
	/// Public operation-first entry point that forwards to the merge dispatcher.
	/// </summary>
	public static void BulkMerge<T>(BulkOperation<T> @this, DbContext context, IEnumerable<object> entities) where T : class
	{
		BulkMerge<T>(context, @this, entities);
	}

	/// <summary>
	/// Merges one group. There is no stored-procedure branch, so merge always goes through the bulk
	/// path.
	/// </summary>
	internal static void BulkMerge<T>(BulkOperation<T> @this, DbContext context, List<object> list, bool isManager, Type type = null, string typeName = null) where T : class
	{
		if (list.Count == 0)
		{
			return;
		}
		List<string> columnNames = null;
		if (@this.IgnoreHierarchicalEntities)
		{
			type = typeof(T);
			columnNames = BulkOperationExtensions.GetColumnNames<T>(@this, list);
		}
		bool openedConnection = false;
		if (type == null && typeName == null)
		{
			type = ObjectContext.GetObjectType(list[0].GetType());
		}
		if (typeName == null)
		{
			typeName = type.Name;
		}
		@this.EntityType = type;
		// Include-graph re-dispatch through BulkMergeCast, as in insert but without
		// entitiesToUpdate in the argument array.
		if (@this.IncludeGraphOperationBuilder != null)
		{
			if (type != typeof(T))
			{
				typeof(Z.EntityFramework.Extensions.PublicInternalBulkOperationManager).GetMethod("BulkMergeCast", BindingFlags.Static | BindingFlags.Public).MakeGenericMethod(new Type[]
				{
					type
				}).Invoke(null, new object[]
				{
					@this,
					context,
					list,
					isManager,
					type,
					typeName
				});
				return;
			}
			@this.IncludeGraphOperationBuilder(@this);
		}
		SchemaEntityType schemaEntityType = context.GetModel().ConceptualModel.EntityTypes.Find((SchemaEntityType i) => i.Name == typeName);
		if (schemaEntityType == null)
		{
			throw new Exception("Entity not found in model.");
		}
		if (@this.Connection.State == ConnectionState.Closed)
		{
			openedConnection = true;
			DbContextExtensions.OpenIfContextConnection(@this.Connection, context);
		}
		object data;
		if (@this.UseParallel)
		{
			if (@this.IgnoreHierarchicalEntities)
			{
				throw new Exception(ExceptionMessages.UntypedParallelMessage);
			}
			data = ((type != null) ? DataExportExtensions.ToDataTableByType<object>(context, list, type, false, true) : DataExportExtensions.ToDataTableByName<object>(context, list, typeName, false, true));
		}
		else
		{
			data = ((type != null) ? DataExportExtensions.BuildDataReader<object>(context, list, type, null, false, true, columnNames, false) : DataExportExtensions.BuildNamedDataReader<object>(context, list, typeName, null, false, true, columnNames, false));
		}
		bool generatedMappings = false;
		bool filledTableName = false;
		// The shared helper is called with different flags than for insert. When the caller
		// restricts input columns on a TPT type, the operation is switched to batch mode.
		generatedMappings = BulkColumnMappingHelper.ConfigureColumnMappings<T>(@this, context, schemaEntityType, typeName, false, false);
		if ((@this.ColumnInputExpression != null || (@this.ColumnInputNames != null && @this.ColumnInputNames.Count > 0)) && schemaEntityType.IsTPT)
		{
			@this.IsBatchMode = true;
		}
		ColumnMappingDirectionType columnMappingDirectionType = ColumnMappingDirectionType.InputOutput;
		ColumnMappingDirectionType direction = ColumnMappingDirectionType.Output;
		if (!@this.AutoMapOutputDirection)
		{
			columnMappingDirectionType = ColumnMappingDirectionType.Input;
			direction = ColumnMappingDirectionType.None;
		}
		// Key directions for merge. For a type with its own Key, identity key properties get the
		// output-only direction unless MergeKeepIdentity is set; in that case they use the key
		// direction like other keys. Keys without a mapping are not added on this path.
		if (!schemaEntityType.IsTPT || schemaEntityType.BaseType == null)
		{
			if (schemaEntityType.IsTPC || schemaEntityType.IsTPH || schemaEntityType.Key.PropertyRefs.Any((PropertyRefElement i) => i.Property.StoreGeneratedPattern == "Identity"))
			{
				if (schemaEntityType.Key != null)
				{
					foreach (PropertyRefElement propertyRefElement in schemaEntityType.Key.PropertyRefs)
					{
						ColumnMapping<T> columnMapping = @this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == propertyRefElement.Name);
						if (columnMapping != null)
						{
							columnMapping.Direction = ((!@this.MergeKeepIdentity && propertyRefElement.Property.StoreGeneratedPattern == "Identity") ? direction : columnMappingDirectionType);
						}
					}
				}
				else
				{
					// Without its own Key, every key property of the root gets the key direction,
					// and missing ones are added as computed mappings named with GetMappedName.
					SchemaEntityType baseType = schemaEntityType.BaseType;
					while (baseType.BaseType != null)
					{
						baseType = baseType.BaseType;
					}
					foreach (PropertyRefElement propertyRefElement in baseType.Key.PropertyRefs)
					{
						ColumnMapping<T> columnMapping2 = @this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == propertyRefElement.Name);
						if (columnMapping2 != null)
						{
							columnMapping2.Direction = columnMappingDirectionType;
						}
						else
						{
							@this.ColumnMappings.Add(new ColumnMapping<T>(propertyRefElement.Name, propertyRefElement.Property.Name.GetMappedName(@this), columnMappingDirectionType)
							{
								IsComputed = true
							});
						}
					}
				}
			}
		}
		// Table name, timeout and data source handling are the same as in insert.
		if (string.IsNullOrEmpty(@this.DestinationTableName))
		{
			filledTableName = true;
			@this.DestinationTableName = schemaEntityType.EntityTypeMapping.MappingFragment.StoreEntitySet.GetDestinationTableName(context, null, null);
		}
		if (@this.BatchTimeout == 0)
		{
			int? commandTimeout = context.Database.CommandTimeout;
			if (commandTimeout != null)
			{
				commandTimeout = context.Database.CommandTimeout;
				if (commandTimeout.Value != 0)
				{
					@this.BatchTimeout = Math.Max(120, context.Database.CommandTimeout.Value);
					@this.BatchTimeout = Math.Max(@this.BatchTimeout, context.Database.Connection.ConnectionTimeout);
				}
				else
				{
					@this.HasNoTimeoutOverride = true;
				}
			}
		}
		object dataSource = @this.DataSource;
		@this.DataSource = data;
		@this.ExpandNestedProperties = true;
		@this.IgnoreCase = true;
		DbContextExtensions.AttachLogger(@this, context);
		BulkOperationContext.ApplyPostConfiguration<T>(@this);
		if (@this.IgnoreHierarchicalEntities)
		{
			BulkOperationExtensions.ConfigureColumnMappings<T>(@this, list);
		}
		// Promotes ExtraColumns to key names as in insert, when no key names were given.
		if (@this.ColumnPrimaryKeyNames == null || @this.ColumnPrimaryKeyNames.Count == 0)
		{
			if (@this.ExtraColumns != null && @this.ExtraColumns.Count > 0)
			{
				@this.ColumnPrimaryKeyNames = new List<string>();
				@this.ColumnPrimaryKeyNames.AddRange(@this.ExtraColumns);
				@this.ExtraColumns = null;
				@this.EscapeNames = true;
			}
		}
		@this.BulkMerge();
		@this.DataSource = dataSource;
		if (openedConnection)
		{
			DbContextExtensions.CloseIfContextConnection(@this.Connection, context);
		}
		// Parallel copy-back as in insert: output columns flow from row n into list[n].
		if (@this.UseParallel)
		{
			DataTable dataTable2 = (DataTable)data;
			foreach (ColumnMapping<T> columnMapping3 in @this.ColumnMappings)
			{
				if (columnMapping3.Direction == ColumnMappingDirectionType.Output || columnMapping3.Direction == ColumnMappingDirectionType.InputOutput)
				{
					PropertyInfo property = type.GetProperty(columnMapping3.SourceName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
					for (int num = 0; num < dataTable2.Rows.Count; num++)
					{
						property.SetValue(list[num], dataTable2.Rows[num][columnMapping3.SourceName], null);
					}
				}
			}
		}
		if (generatedMappings)
		{
			@this.ColumnMappings.Clear();
		}
		if (filledTableName)
		{
			@this.DestinationTableName = "";
		}
	}

	/// <summary>
	/// Dispatcher for bulk synchronize. Grouping works as for merge, with TPT types visited base
	/// first.
	/// </summary>
	internal static void BulkSynchronize<T>(DbContext @this, BulkOperation<T> bulkOperation, IEnumerable<object> entities2) where T : class
	{
		BulkOperation<T> operation = bulkOperation;
		DbContext context = @this;
		List<object> entities = entities2.ToList(0);
		if (entities.Count == 0)
		{
			return;
		}
		Type type;
		if (operation.IgnoreHierarchicalEntities)
		{
			type = ObjectContext.GetObjectType(typeof(T));
		}
		else
		{
			type = ObjectContext.GetObjectType(entities[0].GetType());
		}
		SchemaEntityType schemaEntityType = DbContextModelExtensions.FindConceptualEntityType(context, type.Name);
		if (operation.IgnoreHierarchicalEntities && (schemaEntityType.IsTPC || schemaEntityType.IsTPH || schemaEntityType.IsTPT))
		{
			throw new Exception(ExceptionMessages.UntypedMultipleInheritanceTpcMessage);
		}
		if (schemaEntityType.IsTPT)
		{
			foreach (Tuple<Type, SchemaEntityType> entry in GroupEntitiesByType<object>(context, entities))
			{
				List<object> list = entities.Where(o => entry.Item1.IsAssignableFrom(ObjectContext.GetObjectType(o.GetType()))).ToList(entities.Capacity);
				BulkSynchronize<T>(operation, context, list, true, entry.Item1, null);
			}
			return;
		}
		while (schemaEntityType.BaseType != null)
		{
			schemaEntityType = schemaEntityType.BaseType;
		}
		if (operation.IgnoreHierarchicalEntities)
		{
			if (schemaEntityType.EntitySet.EntitySetMapping.MappedEntityTypes.Where(i => typeof(T).Name == i.Name).Count() == 1)
			{
				List<object> list2 = entities.ToList(entities.Capacity);
				BulkSynchronize<T>(operation, context, list2, true, null, null);
			}
			else
			{
				throw new Exception(ExceptionMessages.UntypedMultipleInheritanceMessage);
			}
		}
		else
		{
			schemaEntityType.EntitySet.EntitySetMapping.MappedEntityTypes.ForEach(entityType =>
			{
				List<object> list3 = entities.Where(o => ObjectContext.GetObjectType(o.GetType()).Name == entityType.Name).ToList(entities.Capacity);
				BulkSynchronize<T>(operation, context, list3, true, null, null);
			});
		}
	}

	/// <summary>
	/// Public operation-first entry point that forwards to the synchronize dispatcher.
	/// </summary>
	public static void BulkSynchronize<T>(BulkOperation<T> @this, DbContext context, IEnumerable<object> entities) where T : class
	{
		BulkSynchronize<T>(context, @this, entities);
	}

	/// <summary>
	/// Synchronizes one group. There is no include-graph or stored-procedure handling; mapping
	/// generation is inline, as in delete.
	/// </summary>
	internal static void BulkSynchronize<T>(BulkOperation<T> @this, DbContext context, List<object> list, bool isManager, Type type = null, string typeName = null) where T : class
	{
		if (list.Count == 0)
		{
			return;
		}
		List<string> columnNames = null;
		if (@this.IgnoreHierarchicalEntities)
		{
			type = typeof(T);
			columnNames = BulkOperationExtensions.GetColumnNames<T>(@this, list);
		}
		bool openedConnection = false;
		if (type == null && typeName == null)
		{
			type = ObjectContext.GetObjectType(list[0].GetType());
		}
		if (typeName == null)
		{
			typeName = type.Name;
		}
		@this.EntityType = type;
		SchemaEntityType schemaEntityType = context.GetModel().ConceptualModel.EntityTypes.Find((SchemaEntityType i) => i.Name == typeName);
		if (schemaEntityType == null)
		{
			throw new Exception("Entity not found in model.");
		}
		if (@this.Connection.State == ConnectionState.Closed)
		{
			openedConnection = true;
			DbContextExtensions.OpenIfContextConnection(@this.Connection, context);
		}
		object data;
		if (@this.UseParallel)
		{
			if (@this.IgnoreHierarchicalEntities)
			{
				throw new Exception(ExceptionMessages.UntypedParallelMessage);
			}
			data = ((type != null) ? DataExportExtensions.ToDataTableByType<object>(context, list, type, false, true) : DataExportExtensions.ToDataTableByName<object>(context, list, typeName, false, true));
		}
		else
		{
			data = ((type != null) ? DataExportExtensions.BuildDataReader<object>(context, list, type, null, false, true, columnNames, false) : DataExportExtensions.BuildNamedDataReader<object>(context, list, typeName, null, false, true, columnNames, false));
		}
		bool generatedMappings = false;
		bool filledTableName = false;
		// Generates mappings from the model only when the caller configured none, and records that
		// so they are cleared after the run.
		if (@this.ColumnMappings.Count == 0 && @this.ColumnInputExpression == null && @this.ColumnInputOutputExpression == null && (@this.ColumnInputNames == null || @this.ColumnInputNames.Count == 0) && (@this.ColumnInputOutputNames == null || @this.ColumnInputOutputNames.Count == 0))
		{
			generatedMappings = true;
			List<SqlBulkCopyColumnMapping> source = BulkMappingExtensions.GetBulkColumnMappings(context, typeName).ToList<SqlBulkCopyColumnMapping>();
			source.ForEach(delegate(SqlBulkCopyColumnMapping i)
			{
				@this.ColumnMappings.Add(i.SourceColumn, i.DestinationColumn);
			});
			@this.ColumnNameMap = source.ToDictionary((SqlBulkCopyColumnMapping i) => i.SourceColumn, (SqlBulkCopyColumnMapping i) => i.DestinationColumn);
			// With AllowConcurrency, each marker-value accessor is added as a new concurrency
			// mapping with direction None.
			if (@this.AllowConcurrency)
			{
				foreach (ScalarAccessorMapping scalarAccessorMapping in schemaEntityType.EntityTypeMapping.MappingFragment.ScalarAccessors.Where(c => c.HasMarkerValue))
				{
					@this.ColumnMappings.Add(new ColumnMapping<T>(scalarAccessorMapping.AccessorPath, scalarAccessorMapping.ColumnName, ColumnMappingDirectionType.None)
					{
						IsConcurrencyColumn = true
					});
				}
			}
			if (!schemaEntityType.IsTPT || schemaEntityType.BaseType == null)
			{
				// Identity mappings are flagged. With AutoMapOutputDirection on and
				// SynchronizeKeepidentity off, they also become Output, so the generated values
				// come back instead of being sent.
				foreach (ScalarAccessorMapping identityAccessor in schemaEntityType.EntityTypeMapping.MappingFragment.ScalarAccessors.Where(c => c.IsIdentity))
				{
					ColumnMapping<T> columnMapping = @this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == identityAccessor.AccessorPath);
					if (columnMapping != null)
					{
						columnMapping.IsIdentity = true;
						if (@this.AutoMapOutputDirection && !@this.SynchronizeKeepidentity)
						{
							columnMapping.Direction = ColumnMappingDirectionType.Output;
						}
					}
				}
			}
			// Primary keys are inferred from the root type, all or nothing, as in delete.
			if (@this.ColumnPrimaryKeyExpression == null && (@this.ColumnPrimaryKeyNames == null || @this.ColumnPrimaryKeyNames.Count == 0))
			{
				SchemaEntityType schemaEntityType2 = schemaEntityType;
				while (schemaEntityType2.BaseType != null)
				{
					schemaEntityType2 = schemaEntityType2.BaseType;
				}
				if (schemaEntityType2.Properties.Where((Property i) => i.IsPrimaryKey).All((Property i) => @this.ColumnMappings.Exists((ColumnMapping<T> c) => c.SourceName == i.Name)))
				{
					foreach (Property property in schemaEntityType2.Properties.Where((Property i) => i.IsPrimaryKey))
					{
						@this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == property.Name).IsPrimaryKey = true;
					}
				}
			}
		}
		else
		{
			// Caller-supplied mappings stay; only the name map is rebuilt.
			IEnumerable<SqlBulkCopyColumnMapping> sqlBulkCopyColumnMappings = BulkMappingExtensions.GetBulkColumnMappings(context, typeName);
			@this.ColumnNameMap = sqlBulkCopyColumnMappings.ToList<SqlBulkCopyColumnMapping>().ToDictionary((SqlBulkCopyColumnMapping i) => i.SourceColumn, (SqlBulkCopyColumnMapping i) => i.DestinationColumn);
		}
		// Key-direction pass as in merge, with SynchronizeKeepidentity in place of
		// MergeKeepIdentity. It runs for caller-supplied mappings as well as generated ones.
		ColumnMappingDirectionType columnMappingDirectionType = ColumnMappingDirectionType.InputOutput;
		ColumnMappingDirectionType direction = ColumnMappingDirectionType.Output;
		if (!@this.AutoMapOutputDirection)
		{
			columnMappingDirectionType = ColumnMappingDirectionType.Input;
			direction = ColumnMappingDirectionType.None;
		}
		if (!schemaEntityType.IsTPT || schemaEntityType.BaseType == null)
		{
			if (schemaEntityType.IsTPC || schemaEntityType.IsTPH || schemaEntityType.Key.PropertyRefs.Any((PropertyRefElement i) => i.Property.StoreGeneratedPattern == "Identity"))
			{
				if (schemaEntityType.Key != null)
				{
					foreach (PropertyRefElement propertyRefElement in schemaEntityType.Key.PropertyRefs)
					{
						ColumnMapping<T> columnMapping2 = @this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == propertyRefElement.Name);
						if (columnMapping2 != null)
						{
							columnMapping2.Direction = ((!@this.SynchronizeKeepidentity && propertyRefElement.Property.StoreGeneratedPattern == "Identity") ? direction : columnMappingDirectionType);
						}
					}
				}
				else
				{
					SchemaEntityType baseType = schemaEntityType.BaseType;
					while (baseType.BaseType != null)
					{
						baseType = baseType.BaseType;
					}
					foreach (PropertyRefElement propertyRefElement in baseType.Key.PropertyRefs)
					{
						ColumnMapping<T> columnMapping3 = @this.ColumnMappings.Find((ColumnMapping<T> i) => i.SourceName == propertyRefElement.Name);
						if (columnMapping3 != null)
						{
							columnMapping3.Direction = columnMappingDirectionType;
						}
						else
						{
							@this.ColumnMappings.Add(new ColumnMapping<T>(propertyRefElement.Name, propertyRefElement.Property.Name.GetMappedName(@this), columnMappingDirectionType)
							{
								IsComputed = true
							});
						}
					}
				}
			}
		}
		// Table name, timeout and data source handling are the same as in the other overloads.
		if (string.IsNullOrEmpty(@this.DestinationTableName))
		{
			filledTableName = true;
			@this.DestinationTableName = schemaEntityType.EntityTypeMapping.MappingFragment.StoreEntitySet.GetDestinationTableName(context, null, null);
		}
		if (@this.BatchTimeout == 0)
		{
			int? commandTimeout = context.Database.CommandTimeout;
			if (commandTimeout != null)
			{
				commandTimeout = context.Database.CommandTimeout;
				if (commandTimeout.Value != 0)
				{
					@this.BatchTimeout = Math.Max(120, context.Database.CommandTimeout.Value);
					@this.BatchTimeout = Math.Max(@this.BatchTimeout, context.Database.Connection.ConnectionTimeout);
				}
				else
				{
					@this.HasNoTimeoutOverride = true;
				}
			}
		}
		object dataSource = @this.DataSource;
		@this.DataSource = data;
		@this.ExpandNestedProperties = true;
		@this.IgnoreCase = true;
		DbContextExtensions.AttachLogger(@this, context);
		BulkOperationContext.ApplyPostConfiguration<T>(@this);
		if (@this.IgnoreHierarchicalEntities)
		{
			BulkOperationExtensions.ConfigureColumnMappings<T>(@this, list);
		}
		@this.BulkSynchronize();
		@this.DataSource = dataSource;
		if (openedConnection)
		{
			DbContextExtensions.CloseIfContextConnection(@this.Connection, context);
		}
		// Parallel copy-back of output columns into the entities, row n to list[n].
		if (@this.UseParallel)
		{
			DataTable dataTable2 = (DataTable)data;
			foreach (ColumnMapping<T> columnMapping4 in @this.ColumnMappings)
			{
				if (columnMapping4.Direction == ColumnMappingDirectionType.Output || columnMapping4.Direction == ColumnMappingDirectionType.InputOutput)
				{
					PropertyInfo propertyInfo = type.GetProperty(columnMapping4.SourceName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
					for (int num = 0; num < dataTable2.Rows.Count; num++)
					{
						propertyInfo.SetValue(list[num], dataTable2.Rows[num][columnMapping4.SourceName], null);
					}
				}
			}
		}
		if (generatedMappings)
		{
			@this.ColumnMappings.Clear();
		}
		if (filledTableName)
		{
			@this.DestinationTableName = "";
		}
	}

	/// <summary>
	/// Dispatcher for bulk update. The delete dispatcher also calls it for soft-deleted entities.
	/// Grouping works as for insert, with TPT types visited base first.
	/// </summary>
	internal static void BulkUpdate<T>(DbContext @this, BulkOperation<T> bulkOperation, IEnumerable<object> entities2) where T : class
	{
		BulkOperation<T> operation = bulkOperation;
		DbContext context = @this;
		List<object> entities = entities2.ToList(0);
		if (entities.Count == 0)
		{
			return;
		}
		Type type;
		if (operation.IgnoreHierarchicalEntities)
		{
			type = ObjectContext.GetObjectType(typeof(T));
		}
		else
		{
			type = ObjectContext.GetObjectType(entities[0].GetType());
		}
		SchemaEntityType schemaEntityType = DbContextModelExtensions.FindConceptualEntityType(context, type.Name);
		if (operation.IgnoreHierarchicalEntities && (schemaEntityType.IsTPC || schemaEntityType.IsTPH || schemaEntityType.IsTPT))
		{
			throw new Exception(ExceptionMessages.UntypedMultipleInheritanceTpcMessage);
		}
		if (schemaEntityType.IsTPT)
		{
			foreach (Tuple<Type, SchemaEntityType> entry in GroupEntitiesByType<object>(context, entities))
			{
				List<object> list = entities.Where(o => entry.Item1.IsAssignableFrom(ObjectContext.GetObjectType(o.GetType()))).ToList(entities.Capacity);
				BulkUpdate<T>(operation, context, list, true, entry.Item1, null);
			}
			return;
		}
		while (schemaEntityType.BaseType != null)
		{
			schemaEntityType = schemaEntityType.BaseType;
		}
		if (operation.IgnoreHierarchicalEntities)
		{
			if (schemaEntityType.EntitySet.EntitySetMapping.MappedEntityTypes.Where(i => typeof(T).Name == i.Name).Count() == 1)
			{
				List<object> list2 = entities.ToList(entities.Capacity);
				BulkUpdate<T>(operation, context, list2, true, null, null);
			}
			else
			{
				throw new Exception(ExceptionMessages.UntypedMultipleInheritanceMessage);
			}
		}
		else
		{
			schemaEntityType.EntitySet.EntitySetMapping.MappedEntityTypes.ForEach(entityType =>
			{
				List<object> list3 = entities.Where(o => ObjectContext.GetObjectType(o.GetType()).Name == entityType.Name).ToList(entities.Capacity);
				BulkUpdate<T>(operation, context, list3, true, null, null);
			});
		}
	}

	/// <summary>
	/// Public operation-first entry point that forwards to the update dispatcher.
	/// </summary>
	public static void BulkUpdate<T>(BulkOperation<T> @this, DbContext context, IEnumerable<object> entities) where T : class
	{
		BulkUpdate<T>(context, @this, entities);
	}

	/// <summary>
	/// Updates one group, with the same type resolution, include-graph re-dispatch (through
	/// BulkUpdateCast) and stored-procedure branch as insert.
	/// </summary>
	internal static void BulkUpdate<T>(BulkOperation<T> @this, DbContext context, List<object> list, bool isManager, Type type = null, string typeName = null) where T : class
	{
		if (list.Count == 0)
		{
			return;
		}
		List<string> columnNames = null;
		if (@this.IgnoreHierarchicalEntities)
		{
			type = typeof(T);
			columnNames = BulkOperationExtensions.GetColumnNames<T>(@this, list);
		}
		bool openedConnection = false;
		if (type == null && typeName == null)
		{
			type = ObjectContext.GetObjectType(list[0].GetType());
		}
		if (typeName == null)
		{
			typeName = type.Name;
		}
		@this.EntityType = type;
		if (@this.IncludeGraphOperationBuilder != null)
		{
			if (type != typeof(T))
			{
				typeof(Z.EntityFramework.Extensions.PublicInternalBulkOperationManager).GetMethod("BulkUpdateCast", BindingFlags.Static | BindingFlags.Public).MakeGenericMethod(new Type[]
				{
					type
				}).Invoke(null, new object[]
				{
					@this,
					context,
					list,
					isManager,
					type,
					typeName
				});
				return;
			}
			@this.IncludeGraphOperationBuilder(@this);
		}
		SchemaEntityType schemaEntityType = context.GetModel().ConceptualModel.EntityTypes.Find((SchemaEntityType i) => i.Name == typeName);
		if (schemaEntityType == null)
		{
			throw new Exception("Entity not found in model.");
		}
		// A mapped update stored procedure takes over the whole group; untyped mode throws here.
		if (!@this.DisableStoredProcedure)
		{
			if (schemaEntityType.FunctionMapping != null && schemaEntityType.FunctionMapping.UpdateFunction != null && !string.IsNullOrEmpty(schemaEntityType.FunctionMapping.Update.StoreFunctionName))
			{
				if (@this.IgnoreHierarchicalEntities)
				{
					throw new Exception(ExceptionMessages.UntypedFunctionMappingMessage);
				}
				FunctionBulkWriter.ExecuteUpdateFunction<T>(@this, context, list, type);
				return;
			}
		}
		if (@this.Connection.State == ConnectionState.Closed)
		{
			openedConnection = true;
			DbContextExtensions.OpenIfContextConnection(@this.Connection, context);
		}
		bool generatedMappings = false;
		bool filledTableName = false;
		object data;
		if (@this.UseParallel)
		{
			if (@this.IgnoreHierarchicalEntities)
			{
				throw new Exception(ExceptionMessages.UntypedParallelMessage);
			}
			data = ((type != null) ? DataExportExtensions.ToDataTableByType<object>(context, list, type, false, true) : DataExportExtensions.ToDataTableByName<object>(context, list, typeName, false, true));
		}
		else
		{
			data = ((type != null) ? DataExportExtensions.BuildDataReader<object>(context, list, type, null, false, true, columnNames, false) : DataExportExtensions.BuildNamedDataReader<object>(context, list, typeName, null, false, true, columnNames, false));
		}
		// The helper's flags differ from insert and merge. As in merge, input columns restricted
		// on a TPT type switch the operation to batch mode.
		generatedMappings = BulkColumnMappingHelper.ConfigureColumnMappings<T>(@this, context, schemaEntityType, typeName, true, false);
		if ((@this.ColumnInputExpression != null || (@this.ColumnInputNames != null && @this.ColumnInputNames.Count > 0)) && schemaEntityType.IsTPT)
		{
			@this.IsBatchMode = true;
		}
		// Columns whose accessor has UseIsNullColumn get the UpdateIfNotNull formula. Accessors
		// without a matching destination mapping are skipped.
		foreach (ScalarAccessorMapping scalarAccessorMapping in schemaEntityType.EntityTypeMapping.MappingFragment.ScalarAccessors.Where(c => c.UseIsNullColumn))
		{
			ColumnMapping<T> columnMapping = @this.ColumnMappings.Find((ColumnMapping<T> i) => i.DestinationName == scalarAccessorMapping.ColumnName);
			if (columnMapping != null)
			{
				columnMapping.FormulaType = ColumnMappingFormulaType.UpdateIfNotNull;
			}
		}
		if (string.IsNullOrEmpty(@this.DestinationTableName))
		{
			filledTableName = true;
			@this.DestinationTableName = schemaEntityType.EntityTypeMapping.MappingFragment.StoreEntitySet.GetDestinationTableName(context, null, null);
		}
		if (@this.BatchTimeout == 0)
		{
			int? commandTimeout = context.Database.CommandTimeout;
			if (commandTimeout != null)
			{
				commandTimeout = context.Database.CommandTimeout;
				if (commandTimeout.Value != 0)
				{
					@this.BatchTimeout = Math.Max(120, context.Database.CommandTimeout.Value);
					@this.BatchTimeout = Math.Max(@this.BatchTimeout, context.Database.Connection.ConnectionTimeout);
				}
				else
				{
					@this.HasNoTimeoutOverride = true;
				}
			}
		}
		object dataSource = @this.DataSource;
		@this.DataSource = data;
		@this.ExpandNestedProperties = true;
		@this.IgnoreCase = true;
		DbContextExtensions.AttachLogger(@this, context);
		BulkOperationContext.ApplyPostConfiguration<T>(@this);
		if (@this.IgnoreHierarchicalEntities)
		{
			BulkOperationExtensions.ConfigureColumnMappings<T>(@this, list);
		}
		// Promotes ExtraColumns to key names as in insert and merge.
		if (@this.ColumnPrimaryKeyNames == null || @this.ColumnPrimaryKeyNames.Count == 0)
		{
			if (@this.ExtraColumns != null && @this.ExtraColumns.Count > 0)
			{
				@this.ColumnPrimaryKeyNames = new List<string>();
				@this.ColumnPrimaryKeyNames.AddRange(@this.ExtraColumns);
				@this.ExtraColumns = null;
				@this.EscapeNames = true;
			}
		}
		@this.BulkUpdate();
		@this.DataSource = dataSource;
		if (openedConnection)
		{
			DbContextExtensions.CloseIfContextConnection(@this.Connection, context);
		}
		if (generatedMappings)
		{
			@this.ColumnMappings.Clear();
		}
		if (filledTableName)
		{
			@this.DestinationTableName = "";
		}
		if (@this.UseParallel)
		{
			DataTable dataTable2 = (DataTable)data;
			foreach (ColumnMapping<T> columnMapping2 in @this.ColumnMappings)
			{
				if (columnMapping2.Direction == ColumnMappingDirectionType.Output || columnMapping2.Direction == ColumnMappingDirectionType.InputOutput)
				{
					PropertyInfo property = type.GetProperty(columnMapping2.SourceName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
					for (int num = 0; num < dataTable2.Rows.Count; num++)
					{
						property.SetValue(list[num], dataTable2.Rows[num][columnMapping2.SourceName], null);
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the ordered list of model types involved in a mixed list. For each distinct runtime
	/// type, it walks the CLR base chain up to object, keeps the types whose short name exists in
	/// the conceptual model, and reverses the result so the root comes first. A HashSet stops a
	/// shared base from being listed twice. For example, Dog and Cat, both deriving from Animal,
	/// give [Animal, Dog, Cat].
	/// </summary>
	internal static List<Tuple<Type, SchemaEntityType>> GroupEntitiesByType<T>(DbContext @this, List<T> i) where T : class
	{
		// Collects the distinct runtime types, with proxies first mapped back to their entity
		// types.
		List<Type> list = i.Select(o => ObjectContext.GetObjectType(o.GetType())).Distinct<Type>().ToList(i.Capacity);
		DbModel model = @this.GetModel();
		List<Tuple<Type, SchemaEntityType>> list2 = new List<Tuple<Type, SchemaEntityType>>();
		HashSet<Type> hashSet = new HashSet<Type>();
		foreach (Type entityType in list)
		{
			Type nextType = entityType;
			List<Tuple<Type, SchemaEntityType>> list3 = new List<Tuple<Type, SchemaEntityType>>();
			do
			{
				// Types outside the model, such as object or a base class that is not an entity,
				// are skipped, but the walk goes on past them.
				if (@this.GetModel().ConceptualModel.EntityTypesByName.ContainsKey(nextType.Name))
				{
					list3.Add(new Tuple<Type, SchemaEntityType>(nextType, model.ConceptualModel.EntityTypesByName[nextType.Name]));
				}
				nextType = nextType.BaseType;
			}
			while (nextType != null);
			// Reversed to put the root first, so callers get base types before derived ones.
			list3.Reverse();
			foreach (Tuple<Type, SchemaEntityType> item in list3)
			{
				// Only the first occurrence is kept. For example, Animal, reached through Dog and
				// then through Cat, is added once, in its place after the Dog chain.
				if (!hashSet.Contains(item.Item1))
				{
					hashSet.Add(item.Item1);
					list2.Add(item);
				}
			}
		}
		return list2;
	}
}
