/*
 * Fills a bulk operation's column mappings and name map from the context's mapping metadata, and
 * returns true only when it built the mappings itself. If the caller already gave mappings or
 * input columns, only the name map is filled, plus the root type's key columns as extra columns
 * when no key was given. If there are no mappings and no input columns, every mapped column is
 * added, and concurrency, identity and key flags are then set from the schema entity. Computed
 * columns are then added or flagged unless any input or output column selection was given.
 */
using System.Linq;
using Z.BulkOperations;

internal class BulkColumnMappingHelper {
	/// <summary>
	/// The operation is changed in place, so a second call sees the mappings added by the first and
	/// no longer auto-maps.
	/// </summary>
	internal static bool ConfigureColumnMappings<T0>(Z.BulkOperations.BulkOperation<T0> operation, System.Data.Entity.DbContext context, Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType schemaEntity, string connectionString, bool isBulkMerge = false, bool forceInsert = false) where T0 : class {
		var useAutoMapping = false;
		
		if (operation.ColumnMappings.Count != 0
		 || operation.ColumnInputExpression != null
		 || operation.ColumnInputOutputExpression != null
		 || (operation.ColumnInputNames != null && operation.ColumnInputNames.Count != 0)
		 || (operation.ColumnInputOutputNames != null && operation.ColumnInputOutputNames.Count != 0))
		{
			var bulkCopyColumnMapping = BulkMappingExtensions.GetBulkColumnMappings(context, connectionString);
			// Keyed by source column, so two mappings with the same source column make
			// ToDictionary throw.
			operation.ColumnNameMap = bulkCopyColumnMapping.ToList().ToDictionary(i => i.SourceColumn, i => i.DestinationColumn);

			// Auto detect PK
			if (operation.ColumnPrimaryKeyExpression == null
			    && (operation.ColumnPrimaryKeyNames == null || operation.ColumnPrimaryKeyNames.Count == 0)
			    && (operation.ColumnInputExpression != null
			        || operation.ColumnInputOutputExpression != null
			        || (operation.ColumnInputNames != null && operation.ColumnInputNames.Count > 0)
			        || (operation.ColumnInputOutputNames != null && operation.ColumnInputOutputNames.Count > 0))
			    && (forceInsert == false || operation.InsertIfNotExists == true))
			{
				// Ensure we use the most based type since we need the property with IsPrimaryKey = true
				var entity = schemaEntity;
				// Walks up to the root type, because key properties are looked up there.
				while (entity.BaseType != null)
					entity = entity.BaseType;

				// Runs only when input columns were chosen and no key was set, and for a forced
				// insert only with InsertIfNotExists on.
				operation.ExtraColumns = (from p in entity.Properties
				                          where p.IsPrimaryKey
				                          select p.Name).ToList();
			}

		}

		if (operation.ColumnMappings.Count == 0)
		{
			if (operation.ColumnInputExpression == null
			    && operation.ColumnInputOutputExpression == null
			    && (operation.ColumnInputNames == null || operation.ColumnInputNames.Count == 0)
			    && (operation.ColumnInputOutputNames == null || operation.ColumnInputOutputNames.Count == 0))
			{
				useAutoMapping = true;

				// These are the same mappings as in the first branch, but here each one is also
				// added to ColumnMappings.
				var bulkCopyColumnMapping = BulkMappingExtensions.GetBulkColumnMappings(context, connectionString).ToList();
				bulkCopyColumnMapping.ForEach(i => operation.ColumnMappings.Add(i.SourceColumn, i.DestinationColumn));
				operation.ColumnNameMap = bulkCopyColumnMapping.ToDictionary(i => i.SourceColumn, i => i.DestinationColumn);

				// Auto Map Concurrency
				if (operation.AllowConcurrency)
				{
					// Accessors with mvd set are concurrency columns. A mapping with the same
					// column name is flagged, and if it is input only it is widened to
					// input-output.
					foreach (var i in schemaEntity.EntityTypeMapping.MappingFragment.ScalarAccessors.Where(p => p.mvd == true))
					{
						var destination = operation.ColumnMappings.FirstOrDefault(p => p.DestinationName == i.ColumnName);
						if (destination != null)
						{
							destination.IsConcurrencyColumn = true;
							if (destination.Direction == Z.BulkOperations.ColumnMappingDirectionType.Input)
							{
								destination.Direction = Z.BulkOperations.ColumnMappingDirectionType.InputOutput;
							}
						}
						else
						{

							// A column that has no mapping yet is added with direction None and
							// flagged for concurrency.
							operation.ColumnMappings.Add(new Z.BulkOperations.ColumnMapping<T0>(i.AccessorPath, i.ColumnName, Z.BulkOperations.ColumnMappingDirectionType.None) { IsConcurrencyColumn = true });

						}
					}
				}

				// Entered for a non-forced call, a TPT derived type, or a type outside TPC and TPH
				// whose key has no Identity property. For example, a forced insert of a TPH entity
				// skips identity and key marking.
				if (forceInsert == false
				    || (schemaEntity.IsTPT == true && schemaEntity.BaseType != null)
				    || (schemaEntity.IsTPC == false && schemaEntity.IsTPH == false
				        && (schemaEntity.Key == null || !schemaEntity.Key.PropertyRefs.Any(p => p.Property.StoreGeneratedPattern == "Identity"))))
				{
					// A TPT type with a base type skips identity marking but still gets key
					// marking below.
					if (schemaEntity.IsTPT == false || schemaEntity.BaseType == null)
					{
						foreach (var i in schemaEntity.EntityTypeMapping.MappingFragment.ScalarAccessors.Where(p => p.IsIdentity))
						{
							var destination = operation.ColumnMappings.Find((p) => p.SourceName == i.AccessorPath);
							if (destination != null)
							{
								destination.IsIdentity = true;

								if (operation.AutoMapOutputDirection == true)
								{
									// Output is chosen for a forced insert without
									// InsertKeepIdentity set to true, or for a non-merge,
									// non-forced call with MergeKeepIdentity false. For example,
									// forceInsert true with InsertKeepIdentity null gives Output.
									if (((operation.InsertKeepIdentity != true && forceInsert == true) || operation.MergeKeepIdentity == false && forceInsert == false && isBulkMerge == false))
									{
										destination.Direction = Z.BulkOperations.ColumnMappingDirectionType.Output;
									}
								}
							}
						}

					}
					if (operation.ColumnPrimaryKeyExpression == null && (operation.ColumnPrimaryKeyNames == null || operation.ColumnPrimaryKeyNames.Count == 0))
					{
						// Ensure we use the most based type since we need the property with IsPrimaryKey = true
						var entity = schemaEntity;
						while (entity.BaseType != null)
							entity = entity.BaseType;

						// Keys are flagged only when every key property has a mapping with that
						// source name, so Find below can't return null.
						if (entity.Properties.Where(p => p.IsPrimaryKey).All(item => operation.ColumnMappings.Exists(col => col.SourceName == item.Name)))
						{
							foreach (var p in (entity.Properties.Where(p => p.IsPrimaryKey)))
							{
								operation.ColumnMappings.Find((i) => i.SourceName == p.Name).IsPrimaryKey = true;
							}
						}
					}


				}

			}

			// Auto Map Output
			if (operation.ColumnInputExpression == null
			    && operation.ColumnOutputExpression == null
			    && operation.ColumnInputOutputExpression == null
			    && (operation.ColumnInputNames == null || operation.ColumnInputNames.Count == 0)
			    && (operation.ColumnOutputNames == null || operation.ColumnOutputNames.Count == 0)
			    && (operation.ColumnInputOutputNames == null || operation.ColumnInputOutputNames.Count == 0))
			{
				// Runs whenever ColumnMappings was empty on entry, including after auto-mapping.
				// Matched computed columns are flagged and widened to input-output; unmatched ones
				// are added as output only.
				foreach (var i in schemaEntity.EntityTypeMapping.MappingFragment.ScalarAccessors.Where(p => p.IsComputed))
				{
					var destination = operation.ColumnMappings.FirstOrDefault(item => item.DestinationName == i.ColumnName);
					if (destination != null)
					{
						destination.IsConcurrencyColumn = true;
						if (destination.Direction == Z.BulkOperations.ColumnMappingDirectionType.Input)
						{
							destination.Direction = Z.BulkOperations.ColumnMappingDirectionType.InputOutput;
						}
					}
					else
					{
						operation.ColumnMappings.Add(new Z.BulkOperations.ColumnMapping<T0>(i.AccessorPath, i.ColumnName, Z.BulkOperations.ColumnMappingDirectionType.Output));
					}

				}

			}
		}

		return useAutoMapping;
	}
}
