/*
 * Builds the column layout and the per-entity row values for a mapped data reader used in bulk
 * operations on EF6 entities. CollectMappedColumns, or CollectAssociationColumns for association
 * sets, registers columns on the reader. BuildEntityRow then fills one row by walking the same
 * scalar accessors with the same property filter and foreign-key rules, so the keys it writes line
 * up with the registered column names. Foreign-key values come from the entity's related end in
 * the context's object state manager and go under "ZZZ_Association_" plus the database column
 * name. Once a row is filled, spatial and hierarchy columns and string-held boolean columns are
 * converted in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Hierarchy;
using System.Data.Entity.Spatial;
using System.Linq;
using System.Transactions;
using Z.BulkOperations;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

/// <summary>
/// Has no state; every member is static and works only on the reader and row passed in.
/// </summary>
internal class BulkMappingHelper
{
    /// <summary>
    /// Adds one column per scalar accessor of the entity's mapping fragment. A null propertyNames
    /// means every accessor is a candidate; the option parameter is not read here.
    /// </summary>
    public static void CollectMappedColumns(MappedDataReader3 reader, SchemaEntityType entityType, bool option, System.Collections.Generic.List<string> propertyNames = null, bool excludeForeignKeys = false)
    {
        if (propertyNames != null)
        {
            // An empty filter list is an error, not a request for zero columns.
            if (propertyNames.Count == 0)
            {
                throw new Exception("Oops! No properties has been found to map, EF6." + ExceptionMessage.PleaseReportTheIssue24());
            }
        }

        foreach (var accessor in entityType.EntityTypeMapping.MappingFragment.ScalarAccessors)
        {
            {
                // Without a filter, each foreign key gets a prefixed column named after its
                // database column, e.g. column CustomerId becomes "ZZZ_Association_CustomerId",
                // unless excludeForeignKeys drops it.
                if (accessor.IsFromForeignKey)
                {
                    if (propertyNames == null)
                    {
                        if (excludeForeignKeys)
                        {
                            continue;
                        }

                        reader.Columns.Add(new ColumnDefinition("ZZZ_Association_" + accessor.ColumnName, accessor.Type));
                        continue;
                    }
                }

                // With a filter, only accessors whose AccessorPath is listed are kept; a foreign
                // key that passes is added under its plain path, not the prefixed name.
                if (propertyNames != null)
                {
                    if (propertyNames.Any(name => name == accessor.AccessorPath) != true)
                    {
                        continue;
                    }
                }

                // excludeForeignKeys also removes foreign keys that got through the filter.
                if (accessor.IsFromForeignKey & excludeForeignKeys)
                {
                    continue;
                }

                {
                    reader.Columns.Add(new ColumnDefinition(accessor.AccessorPath, accessor.Type));
                }
            }
        }
    }

    /// <summary>
    /// Adds the scalar columns of both association ends, end 0 first, and assumes ends 0 and 1
    /// exist. If an end 1 path is already in columnsByName, it is qualified with that end's mapping
    /// name: two "Id" accessors give "Id" and "EndName.Id".
    /// </summary>
    public static void CollectAssociationColumns(MappedDataReader3 reader, EntityContainerAssociationSet associationSet)
    {
        foreach (var accessor in associationSet.Ends[0].AssociationEndMapping.ScalarAccessors)
        {
            {
                reader.Columns.Add(new ColumnDefinition(accessor.AccessorPath, accessor.Type));
            }
        }

        foreach (var accessor in associationSet.Ends[1].AssociationEndMapping.ScalarAccessors)
        {
            {
                if (reader.columnsByName.ContainsKey(accessor.AccessorPath))
                {
                    reader.Columns.Add(new ColumnDefinition(associationSet.Ends[1].AssociationEndMapping.Name + "." + accessor.AccessorPath, accessor.Type));
                }
                else
                {
                    reader.Columns.Add(new ColumnDefinition(accessor.AccessorPath, accessor.Type));
                }
            }
        }
    }

    /// <summary>
    /// Fills a new row for entities[index], so index must be in range. Entities whose external key
    /// holds a default value are added to invalidEntities when that list is given. With
    /// ignoreErrors, a failing accessor is skipped and its column keeps whatever CreateRow gave it.
    /// </summary>
    public static RowValues BuildEntityRow<T>(DbContext @this, System.Collections.Generic.List<T> entities, MappedDataReader3 reader, SchemaEntityType entityType, int index, System.Collections.Generic.List<object> invalidEntities = null, bool ignoreErrors = false, System.Collections.Generic.List<string> propertyNames = null, bool excludeForeignKeys = false)
    {
        System.Data.Entity.Core.Objects.DataClasses.IRelatedEnd relatedEnd = default;
        EntityKey entityKey = default;
        // When the reader has a "zzz_entity" column, the entity object itself is stored there.
        bool hasEntityColumn = reader.columnsByName.ContainsKey("zzz_entity");
        T entity = entities[index];
        var row = reader.CreateRow();
        if (hasEntityColumn)
        {
            row["zzz_entity"] = entity;
        }

        // The set is local to this call, so it only stops the same entity being listed twice for
        // one row, e.g. when two keys are default. It does not stop duplicates across calls.
        var addedEntities = new HashSet<T>();
        foreach (var accessor in entityType.EntityTypeMapping.MappingFragment.ScalarAccessors)
        {
            {
                try
                {
                    if (accessor.IsFromForeignKey)
                    {
                        if (propertyNames == null)
                        {
                            if (!excludeForeignKeys)
                            {
                                // Needs the entity to have an entry in the context's
                                // ObjectStateManager; if GetObjectStateEntry fails, the outer
                                // catch rethrows unless ignoreErrors.
                                relatedEnd = DataExportExtensions.GetObjectContext(@this).ObjectStateManager.GetObjectStateEntry(entity).RelationshipManager.GetRelatedEnd(accessor.RelationshipName, accessor.ToEnd);
                                // The EntityKey is read by reflection from the related end's
                                // runtime type, and it is null when no key is set.
                                entityKey = (System.Data.Entity.Core.EntityKey)relatedEnd.GetType().GetProperty("EntityKey").GetValue(relatedEnd, null);
                                object keyValue;
                                if (entityKey != null)
                                {
                                    // Takes the key value named like the accessor path; if none
                                    // matches, it takes the first value of the key.
                                    if (entityKey.EntityKeyValues.Any(e => e.Key == accessor.AccessorPath))
                                    {
                                        keyValue = entityKey.EntityKeyValues.Single(e => e.Key == accessor.AccessorPath).Value;
                                    }
                                    else
                                    {
                                        keyValue = entityKey.EntityKeyValues[0].Value;
                                    }
                                }
                                else
                                {
                                    keyValue = null;
                                }

                                // For an external key, a default value (0, 0L, Guid.Empty or "")
                                // counts as unset. An int key of 0 is written as DBNull and the
                                // entity is marked invalid.
                                if (keyValue != null && accessor.IsExternalKey && (accessor.Type == typeof(int) && (int)keyValue == 0 || accessor.Type == typeof(long) && (long)keyValue == 0L || accessor.Type == typeof(Guid) && (Guid)keyValue == Guid.Empty || accessor.Type == typeof(string) && (string)keyValue == string.Empty))
                                {
                                    // The plain path is used when a column with that name is
                                    // registered; otherwise the prefixed association column is
                                    // used.
                                    if (row.reader.Columns.Items.Any(e => e.ColumnName == accessor.AccessorPath))
                                    {
                                        row[accessor.AccessorPath] = System.DBNull.Value;
                                    }
                                    else
                                    {
                                        row["ZZZ_Association_" + accessor.ColumnName] = System.DBNull.Value;
                                    }

                                    if (!(invalidEntities == null) & !addedEntities.Contains(entity))
                                    {
                                        invalidEntities.Add(entity);
                                        addedEntities.Add(entity);
                                    }
                                }
                                else
                                {
                                    // A missing key, where the EntityKey or its value is null,
                                    // becomes DBNull in the prefixed column.
                                    row["ZZZ_Association_" + accessor.ColumnName] = keyValue ?? DBNull.Value;
                                }

                                // Foreign keys handled here skip the generic value read below.
                                continue;
                            }
                        }
                    }

                    // Same filter as CollectMappedColumns, so unlisted accessors get no value.
                    if (propertyNames != null)
                    {
                        if (propertyNames.Any(name => name == accessor.AccessorPath) != true)
                        {
                            continue;
                        }
                    }

                    if (accessor.IsFromForeignKey & excludeForeignKeys)
                    {
                        continue;
                    }

                    object value = null;
                    try
                    {
                        // Dictionary entities are read by key, so a missing key throws and is
                        // handled by the catches below.
                        if (entity is System.Collections.Generic.IDictionary<string, object> dictionary)
                        {
                            value = dictionary[accessor.AccessorPath];
                        }
                        else
                        {
                            var canRead = false;
                            try
                            {
                                // For TPH mappings, an exception here is swallowed and canRead
                                // stays false; for other mappings it is rethrown.
                                canRead = accessor.CanReadValue(entity);
                            }
                            catch (Exception)
                            {
                                if (entityType.IsTPH)
                                {
                                }
                                else
                                {
                                    throw;
                                }
                            }

                            if (canRead)
                            {
                                value = accessor.GetValue(entity);
                            }
                            else if (!accessor.IsExternalKey && !ignoreErrors)
                            {
                                if (accessor.AccessorPath.Contains(".") && accessor.UseIsNullColumn)
                                {
                                    value = null;
                                }
                                else
                                {
                                    throw new Exception(ExceptionMessage.GeneralException);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Read failures on external keys are swallowed and value stays null. For
                        // other accessors the failure goes to the outer catch.
                        if (accessor.IsExternalKey)
                        {
                        }
                        else
                        {
                            throw;
                        }
                    }

                    // Applies the same default-key rule as the foreign-key branch, but writes
                    // DBNull under the plain accessor path.
                    if (value != null && accessor.IsExternalKey && (accessor.Type == typeof(int) && (int)value == 0 || accessor.Type == typeof(long) && (long)value == 0L || accessor.Type == typeof(Guid) && (Guid)value == Guid.Empty || accessor.Type == typeof(string) && (string)value == string.Empty))
                    {
                        row[accessor.AccessorPath] = DBNull.Value;
                        if (!(invalidEntities == null) & !addedEntities.Contains(entity))
                        {
                            invalidEntities.Add(entity);
                            addedEntities.Add(entity);
                        }

                        continue;
                    }

                    // A null value is stored as DBNull, never as a C# null.
                    row[accessor.AccessorPath] = value ?? DBNull.Value;
                }
                catch (Exception)
                {
                    // With ignoreErrors, any failure for this accessor is dropped and the loop
                    // moves on to the next one.
                    if (!ignoreErrors)
                    {
                        throw;
                    }
                }
            }
        }

        // Spatial conversion runs only when the reader has such columns.
        if (reader.extraColumns.Count > 0)
        {
            ConvertSpatialValues(reader, row);
        }

        if (reader.stringColumns.Count > 0)
        {
            ConvertBooleanValues(reader, row);
        }

        return row;
    }


    /// <summary>
    /// Replaces each non-DBNull extra column value with the converted value from
    /// EntityFrameworkManager. It picks the converter by the column's DataType name: "DbGeometry",
    /// "HierarchyId", and any other name is cast as DbGeography.
    /// </summary>
    public static void ConvertSpatialValues(MappedDataReader3 reader, RowValues row)
    {
        object value;
        // Checked once before the loop, so nothing in the row is converted if the SQL type
        // assembly is not ready.
        if (!Z.EntityFramework.Extensions.EntityFrameworkManager.IsSqlTypeAssemblyReady)
        {
            throw new Exception("SqlTypeAssembly could not be resolved. Please report us error to help us to fix this issue (support@vendor.example).");
        }

        foreach (var column in reader.extraColumns)
        {
            value = row[column];
            if (value == DBNull.Value)
            {
                continue;
            }

            if (column.DataType.Name == "DbGeometry")
            {
                var geometry = (DbGeometry) value;
                row[column] = Z.EntityFramework.Extensions.EntityFrameworkManager.GeometryConverter(geometry);
            }
            else
            {
                if (column.DataType.Name == "HierarchyId")
                {
                    var hierarchyId = (HierarchyId) value;
                    row[column] = Z.EntityFramework.Extensions.EntityFrameworkManager.HierarchyIdConverter(hierarchyId);
                }
                else
                {
                    var geography = (DbGeography) value;
                    row[column] = Z.EntityFramework.Extensions.EntityFrameworkManager.GeographyConverter(geography);
                }
            }
        }
    }

    /// <summary>
    /// Turns string-held values in stringColumns into booleans. Integer text goes through
    /// Convert.ToBoolean(int), so "2" gives true and "0" gives false. The literal "null" becomes
    /// DBNull. Other text must be "True" or "False" in any case, or Convert.ToBoolean throws.
    /// </summary>
    public static void ConvertBooleanValues(MappedDataReader3 reader, RowValues row)
    {
        string text;
        int number;
        foreach (var column in reader.stringColumns)
        {
            {
                // The text is taken before the DBNull check; DBNull converts to an empty string,
                // and the loop then skips it.
                text = row[column].ToString();
                if (row[column] == DBNull.Value)
                {
                    continue;
                }

                if (int.TryParse(text, out number))
                {
                    row[column] = Convert.ToBoolean(number);
                }
                else
                {
                    if (text == "null")
                    {
                        row[column] = DBNull.Value;
                    }
                    else
                    {
                        row[column] = Convert.ToBoolean(text);
                    }
                }
            }
        }
    }
}
