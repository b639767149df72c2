/*
 * Turns mapped entity data into rows of an in-memory DataTable. The two column builders lay out
 * the schema: one works from an entity type's scalar accessors and the other from the two ends of
 * an association set. The two writers then fill rows whose cells must match those column names.
 * WriteEntityRows reads each entity's property values or related-end keys and turns zero or empty
 * external keys into DBNull. WriteAssociationRows reads relationship state entries, writes each
 * end's key members and decides from state and multiplicity which ends get DBNull. Columns must
 * exist before the matching writer runs, since rows are indexed by column name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using Z.BulkOperations;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

internal class TableBuilder
{
  /// <summary>
  /// Adds one column per scalar accessor, typed by the accessor's Type. Accessors with mve set get
  /// the name "ZZZ_Association_" plus their ColumnName, which is the name WriteEntityRows later
  /// writes to; the rest use their AccessorPath. The option argument is not read.
  /// </summary>
  public static void AddScalarColumns(DataTable table, SchemaEntityType entityType, bool option)
  {
    foreach (ScalarAccessorMapping accessor in (IEnumerable<ScalarAccessorMapping>) entityType.EntityTypeMapping.MappingFragment.ScalarAccessors)
    {
      if (accessor.mve)
        table.Columns.Add("ZZZ_Association_" + accessor.ColumnName, accessor.Type);
      else
        table.Columns.Add(accessor.AccessorPath, accessor.Type);
    }
  }

  /// <summary>
  /// Adds the key columns of both association ends, first end first, so that a clash between the
  /// two ends can be spotted while the second end is added.
  /// </summary>
  public static void AddAssociationColumns(DataTable table, EntityContainerAssociationSet associationSet)
  {
    List<ScalarAccessorMapping>.Enumerator enumerator = associationSet.Ends[0].AssociationEndMapping.ScalarAccessors.GetEnumerator();
    try
    {
      while (enumerator.MoveNext())
      {
        ScalarAccessorMapping current = enumerator.Current;
        table.Columns.Add(current.AccessorPath, current.Type);
      }
    }
    finally
    {
      enumerator.Dispose();
    }
    enumerator = associationSet.Ends[1].AssociationEndMapping.ScalarAccessors.GetEnumerator();
    try
    {
      while (enumerator.MoveNext())
      {
        ScalarAccessorMapping current = enumerator.Current;
        // When both ends share a column name, as in an association from a set to itself, the
        // second end's column is prefixed with its end mapping Name and a dot. Without this
        // rename, Columns.Add would throw on the duplicate name, and WriteAssociationRows builds
        // the same prefixed name when it meets a repeated key.
        if (table.Columns.Contains(current.AccessorPath))
          table.Columns.Add(associationSet.Ends[1].AssociationEndMapping.Name + "." + current.AccessorPath, current.Type);
        else
          table.Columns.Add(current.AccessorPath, current.Type);
      }
    }
    finally
    {
      enumerator.Dispose();
    }
  }

  /// <summary>
  /// Builds one row per entity in list order and adds it to the table. A failure inside one
  /// accessor is rethrown unless continueOnError is true; in that case the cell keeps the value the
  /// new row started with and the row is still added.
  /// </summary>
  public static void WriteEntityRows<T0>(DbContext context, List<T0> entities, DataTable table, SchemaEntityType entityType, List<object> nullKeyEntities = null, bool continueOnError = false)
  {
    IRelatedEnd relatedEnd = null;
    EntityKey relatedKey = null;
    // The entity object itself is stored only when the table was given a "zzz_entity" column.
    bool hasEntityColumn = table.Columns.Contains("zzz_entity");
    foreach (T0 entity in entities)
    {
      DataRow row = table.NewRow();
      if (hasEntityColumn)
        row["zzz_entity"] = ((object) entity);
      foreach (ScalarAccessorMapping accessor in entityType.EntityTypeMapping.MappingFragment.ScalarAccessors)
      {
        try
        {
          // For mve accessors, the value is the first key value of the related end, found through
          // the context's ObjectStateManager, so the entity must already be tracked by that
          // context. The EntityKey is read by reflection from the related end's runtime type.
          if (accessor.mve)
          {
            relatedEnd = DataExportExtensions.GetObjectContext(context).ObjectStateManager.GetObjectStateEntry((object) entity).RelationshipManager.GetRelatedEnd(accessor.emk, accessor.emm);
            relatedKey = (EntityKey) relatedEnd.GetType().GetProperty("EntityKey").GetValue((object) relatedEnd, (object[]) null);
            object keyValue = relatedKey != (EntityKey) null ? (object) relatedKey.EntityKeyValues[0].Value : (object) null;
            // An external key equal to its type's zero value (0 for int or long, Guid.Empty for
            // Guid) is written as DBNull. When nullKeyEntities is given, the entity is appended to
            // it once per such accessor. A missing related key also gives DBNull.
            if (keyValue != null && accessor.IsExternalKey && (accessor.Type == typeof (int) && (int) keyValue == 0 || accessor.Type == typeof (long) && (long) keyValue == 0L || accessor.Type == typeof (Guid) && (Guid) keyValue == Guid.Empty))
            {
              row["ZZZ_Association_" + accessor.ColumnName] = DBNull.Value;
              if (nullKeyEntities != null)
                nullKeyEntities.Add(((object) entity));
            }
            else
              row["ZZZ_Association_" + accessor.ColumnName] = keyValue != null ? keyValue : (object) DBNull.Value;
          }
          else
          {
            object value = null;
            try
            {
              // The eng check decides whether the value is read at all. When it fails for a
              // non-external key and errors are not tolerated, a general exception is thrown.
              if (accessor.eng(((object) entity)))
                value = accessor.GetValue(((object) entity));
              else if (!accessor.IsExternalKey && !continueOnError)
                throw new Exception(ExceptionMessage.GeneralException);
            }
            catch (Exception)
            {
              // For external keys any read failure is swallowed here, leaving value null so the
              // cell becomes DBNull; for other accessors the exception passes to the outer
              // handler.
              if (!accessor.IsExternalKey)
                throw;
            }
            // Example: an int external key holding 0 becomes DBNull, while a key holding 5 is
            // written as 5.
            if (value != null && accessor.IsExternalKey && (accessor.Type == typeof (int) && (int) value == 0 || accessor.Type == typeof (long) && (long) value == 0L || accessor.Type == typeof (Guid) && (Guid) value == Guid.Empty))
            {
              row[accessor.AccessorPath] = DBNull.Value;
              if (nullKeyEntities != null)
                nullKeyEntities.Add(((object) entity));
            }
            else
              row[accessor.AccessorPath] = value != null ? value : (object) DBNull.Value;
          }
        }
        catch (Exception)
        {
          if (!continueOnError)
            throw;
        }
      }
      table.Rows.Add(row);
    }
  }

  /// <summary>
  /// Writes one row per relationship entry. Every decision about how to read values uses the first
  /// entry's State, so the list is expected to hold entries of a single state. fieldCount, the
  /// number of ends read per entry, also comes from the first entry: current values when it is
  /// Added, original values otherwise.
  /// </summary>
  public static void WriteAssociationRows(DataTable table, EntityContainerAssociationSet associationSet, List<ObjectStateEntry> entries)
  {
    if (entries.Count == 0)
      return;
    ObjectStateEntry firstEntry = entries[0];
    int fieldCount = firstEntry.State == EntityState.Added ? ((DbDataRecord) firstEntry.CurrentValues).FieldCount : firstEntry.OriginalValues.FieldCount;
    bool hasDeletedEnd = false;
    foreach (ObjectStateEntry entry in entries)
    {
      hasDeletedEnd = false;
      DataRow row = table.NewRow();
      // For associations where both ends are 0..1 and the state is not Added, both end entities
      // are looked up in the state manager to learn whether either has been deleted. Both keys are
      // built with the second end's container name.
      if (firstEntry.State != EntityState.Added && associationSet.Ends[0].AssociationEnd.Multiplicity == "0..1" && associationSet.Ends[1].AssociationEnd.Multiplicity == "0..1")
      {
        dynamic firstKey = firstEntry.State == EntityState.Added ? ((DbDataRecord) entry.CurrentValues).GetValue(0) : entry.OriginalValues.GetValue(0);
        dynamic secondKey = firstEntry.State == EntityState.Added ? ((DbDataRecord) entry.CurrentValues).GetValue(1) : entry.OriginalValues.GetValue(1);
        dynamic containerName = secondKey.EntityContainerName;
        dynamic secondSetName = secondKey.EntitySetName;
        dynamic firstSetName = firstKey.EntitySetName;
        EntityKey firstEndKey = new EntityKey(containerName + "." + firstSetName, firstKey.EntityKeyValues);
        EntityKey secondEndKey = new EntityKey(containerName + "." + secondSetName, secondKey.EntityKeyValues);
        ObjectStateEntry firstEndEntry = entry.ObjectStateManager.GetObjectStateEntry(firstEndKey);
        ObjectStateEntry secondEndEntry = entry.ObjectStateManager.GetObjectStateEntry(secondEndKey);
        if (firstEndEntry.State == EntityState.Deleted || secondEndEntry.State == EntityState.Deleted)
          hasDeletedEnd = true;
      }
      // Column names already filled in this row; reset for each row, so a repeated name is
      // detected only within one relationship.
      List<string> usedColumns = new List<string>();
      for (int index = 0; index < fieldCount; ++index)
      {
        dynamic endKey = firstEntry.State == EntityState.Added ? ((DbDataRecord) entry.CurrentValues).GetValue(index) : entry.OriginalValues.GetValue(index);
        dynamic entitySetName = endKey.EntitySetName;
        EntityKeyMember[] keyMembers = endKey.EntityKeyValues;
        foreach (EntityKeyMember keyMember in keyMembers)
        {
          if (firstEntry.State == EntityState.Added)
          {
            // Example: a self-association on set "Nodes" keyed by "Id" writes the first end to
            // "Nodes.Id". The second end hits the same name and goes to the end mapping Name plus
            // ".Nodes.Id", the column AddAssociationColumns created for that clash.
            dynamic columnName = entitySetName + "." + keyMember.Key;
            if (!usedColumns.Contains(columnName))
            {
              usedColumns.Add(columnName);
              row[columnName] = keyMember.Value;
            }
            else
            {
              columnName = associationSet.Ends[1].AssociationEndMapping.Name + "." + entitySetName + "." + keyMember.Key;
              usedColumns.Add(columnName);
              row[columnName] = keyMember.Value;
            }
          }
          else if (firstEntry.State == EntityState.Deleted && associationSet.Ends[0].EntitySetName == associationSet.Ends[1].EntitySetName)
          {
            // For deleted entries of a self-association, the first end keeps its key value and the
            // second end's prefixed column is cleared.
            dynamic columnName = entitySetName + "." + keyMember.Key;
            if (index == 1)
            {
              columnName = associationSet.Ends[1].AssociationEndMapping.Name + "." + columnName;
              row[columnName] = DBNull.Value;
            }
            else
              row[columnName] = (object) keyMember.Value;
          }
          else if (associationSet.Ends[0].AssociationEnd.Multiplicity == "0..1" && associationSet.Ends[1].AssociationEnd.Multiplicity == "0..1")
          {
            // When an end is deleted, only the columns of an end whose entity is deleted are
            // cleared. Otherwise, the columns are cleared for whichever end, checked first then
            // second, has no Identity key property and a set name that matches. If neither
            // applies, the key value is written. The later branches clear the key of whichever
            // single end is 0..1 and write all other keys unchanged.
            if (hasDeletedEnd)
            {
              dynamic containerName = endKey.EntityContainerName;
              EntityKey endEntityKey = new EntityKey(containerName + "." + entitySetName, keyMembers);
              if (entry.ObjectStateManager.GetObjectStateEntry(endEntityKey).State == EntityState.Deleted)
                row[entitySetName + "." + keyMember.Key] = DBNull.Value;
              else
                row[entitySetName + "." + keyMember.Key] = (object) keyMember.Value;
            }
            else if (associationSet.Ends[0].EntitySet.EntityType.Key.PropertyRefs.All((Func<PropertyRefElement, bool>) (propertyRef => propertyRef.Property.StoreGeneratedPattern != "Identity")) && associationSet.Ends[0].EntitySet.Name == entitySetName)
              row[entitySetName + "." + keyMember.Key] = DBNull.Value;
            else if (associationSet.Ends[1].EntitySet.EntityType.Key.PropertyRefs.All((Func<PropertyRefElement, bool>) (propertyRef => propertyRef.Property.StoreGeneratedPattern != "Identity")) && associationSet.Ends[1].EntitySet.Name == entitySetName)
              row[entitySetName + "." + keyMember.Key] = DBNull.Value;
            else
              row[entitySetName + "." + keyMember.Key] = (object) keyMember.Value;
          }
          else if (associationSet.Ends[0].AssociationEnd.Multiplicity == "0..1" && associationSet.Ends[0].EntitySet.Name == entitySetName)
            row[entitySetName + "." + keyMember.Key] = DBNull.Value;
          else if (associationSet.Ends[1].AssociationEnd.Multiplicity == "0..1" && associationSet.Ends[1].EntitySet.Name == entitySetName)
            row[entitySetName + "." + keyMember.Key] = DBNull.Value;
          else
            row[entitySetName + "." + keyMember.Key] = (object) keyMember.Value;
        }
      }
      // Only the columns set above are filled; any other column keeps the value the new row
      // started with.
      table.Rows.Add(row);
    }
  }
}
