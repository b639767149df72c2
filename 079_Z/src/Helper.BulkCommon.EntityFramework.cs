/*
 * Writes Entity Framework relationship (association) rows straight to their mapped store tables
 * with BulkOperation, one bulk command per association set. The three bulk methods take
 * association sets from a list on the context's model and keep only those whose name matches a
 * group of state entries. For each such set they build a DataTable through TableBuilder and map
 * the scalar accessors of both ends to store columns. Save merges, inserts or skips, delete
 * deletes, and update takes one of two paths chosen by flags on the set. Unless removeReference is
 * true, handled entries are accepted. MarkRelatedEntriesAdded and the validation step of
 * BulkUpdateWithNavigation instead move entities at either end of a link to Modified.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Z.BulkOperations;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

/// <summary>
/// Holds only static helpers and keeps no state between calls; everything comes from the
/// DbContext's model and the entries passed in.
/// </summary>
internal class BulkEntityWriter
{
    #region BulkSave

    /// <summary>
    /// Expects the caller to have grouped entries by EntitySet.Name, the key that is matched
    /// against each association set name. Sets with no matching group, or not flagged IsGenerated,
    /// are passed over and their entries are not touched.
    /// </summary>
    internal static void BulkSaveByEntitySet(DbContext context, Dictionary<string, IGrouping<string, ObjectStateEntry>> entriesByEntitySet, List<ObjectStateEntry> entries, Action<BulkOperation> setup, bool removeReference)
    {
        foreach (EntityContainerAssociationSet associationSet in context.GetModel().Edm.AssociationSetsToSave)
        {
            if (entriesByEntitySet.ContainsKey(associationSet.Name))
            {
                // ToList copies the group once, so the same entries feed AddRows and the later
                // AcceptChanges.
                List<ObjectStateEntry> subEntries = entriesByEntitySet[associationSet.Name].ToList();

                if (associationSet.IsGenerated)
                {
                    DataTable dataTable = new DataTable();
                    // SetupColumns must run before AddRows so the rows have columns to fill; both
                    // calls take the same association set.
                    TableBuilder.SetupColumns(dataTable, associationSet);
                    TableBuilder.AddRows(dataTable, associationSet, subEntries);

                    using (var bulk = new BulkOperation())
                    {
                        // The caller's setup runs before the code below. Column mappings it adds
                        // are kept and added to, while DestinationTableName, DataSource,
                        // ExpandNestedProperties and IgnoreCase are overwritten.
                        if (setup != null)
                            setup(bulk);

                        // Each scalar accessor of the first end maps its accessor path straight to
                        // its store column.
                        foreach (ScalarAccessorMapping scalarAccessor in associationSet.Ends[0].AssociationEndMapping.ScalarAccessors)
                        {
                            bulk.ColumnMappings.Add(scalarAccessor.AccessorPath, scalarAccessor.ColumnName);
                        }

                        foreach (ScalarAccessorMapping scalarAccessor in associationSet.Ends[1].AssociationEndMapping.ScalarAccessors)
                        {
                            // When the second end reuses a source path already mapped by the first
                            // end, its mapping takes the end name as prefix. For example, two ends
                            // both keyed on Id with the second end named Student give the sources
                            // "Id" and "Student.Id", so the two columns stay apart.
                            if (!bulk.ColumnMappings.Exists((x) => x.SourceName == scalarAccessor.AccessorPath))
                            {
                                bulk.ColumnMappings.Add(scalarAccessor.AccessorPath, scalarAccessor.ColumnName);
                            }
                            else
                            {
                                bulk.ColumnMappings.Add(associationSet.Ends[1].AssociationEndMapping.Name + "." + scalarAccessor.AccessorPath,
                                    scalarAccessor.ColumnName);
                            }
                        }

                        // Rows go to the store table mapped for the association set itself, not to
                        // the table of either end's entity.
                        bulk.DestinationTableName = associationSet.AssociationSetMapping.StoreEntitySet
                            .GetDestinationTableName(context, null, null);

                        bulk.DataSource = dataTable;
                        bulk.ExpandNestedProperties = true;
                        bulk.IgnoreCase = true;

                        // IsSerializable selects a merge. Otherwise an insert runs unless
                        // IsSnapshot is set, in which case no command is sent for this set.
                        if (bulk.IsSerializable)
                        {
                            bulk.BulkMerge();
                        }
                        else if (!bulk.IsSnapshot)
                        {
                            bulk.BulkInsert();
                        }
                    }

                    // Acceptance follows whichever branch above was taken, including when no
                    // command was sent. With removeReference true, the entries keep their pending
                    // state.
                    if (!removeReference)
                        subEntries.ForEach(x => x.AcceptChanges());
                }
            }
        }
    }

    /// <summary>
    /// Despite the method's name, the linked entities are moved to Modified, not Added. An empty
    /// entries list returns at once. Only entries of sets flagged IsMarked are processed.
    /// </summary>
    internal static void MarkRelatedEntriesAdded(DbContext context, List<ObjectStateEntry> entries, Action<BulkOperation> setup)
    {
        if (entries.Count > 0)
        {
            var associationSets = context.GetModel().Edm.AssociationSetsToMark;
            // GroupBy yields one group per set name, so ToDictionary never meets a duplicate key.
            var entriesByEntitySet = entries.GroupBy(x => x.EntitySet.Name).ToDictionary(x => x.Key);

            foreach (var associationSet in associationSets)
            {
                if (entriesByEntitySet.ContainsKey(associationSet.Name))
                {
                    List<ObjectStateEntry> subEntries = entriesByEntitySet[associationSet.Name].ToList();

                    if (associationSet.IsMarked)
                    {
                        foreach (var subEntry in subEntries)
                        {
                            // Ordinals 0 and 1 of a relationship entry hold the keys of its two
                            // ends.
                            object item1 = subEntry.CurrentValues.GetValue(0);
                            object item2 = subEntry.CurrentValues.GetValue(1);

                            // With dynamic binding the key members are read without a cast; a
                            // value lacking them fails at run time with a binder exception.
                            dynamic entityKey1 = item1;
                            dynamic containerName1 = entityKey1.EntityContainerName;
                            dynamic setName1 = entityKey1.EntitySetName;
                            EntityKeyMember[] keyValues1 = entityKey1.EntityKeyValues;

                            // An end whose key values are null, such as a temporary key of an
                            // unsaved entity, is skipped.
                            if (keyValues1 != null)
                            {
                                // The qualified set name is the container and set joined by a dot,
                                // e.g. "Ctx.Students".
                                EntityKey relatedKey1 = new EntityKey(containerName1 + "." + setName1, keyValues1);
                                // GetObjectStateEntry throws when no entry with this key is
                                // tracked, so the linked entity must be in the same state manager.
                                ObjectStateEntry objectStateEntry1 = subEntry.ObjectStateManager.GetObjectStateEntry(relatedKey1);
                                // Entries for which IsKeyEntry is true are left as they are; any
                                // other linked entry becomes Modified.
                                if (!ObjectStateEntryExtensions.IsKeyEntry(objectStateEntry1))
                                    objectStateEntry1.ChangeState(EntityState.Modified);
                            }

                            // The second end is handled the same way, independently of whether the
                            // first end was skipped.
                            dynamic entityKey2 = item2;
                            dynamic containerName2 = entityKey2.EntityContainerName;
                            dynamic setName2 = entityKey2.EntitySetName;
                            EntityKeyMember[] keyValues2 = entityKey2.EntityKeyValues;

                            if (keyValues2 != null)
                            {
                                EntityKey relatedKey2 = new EntityKey(containerName2 + "." + setName2, keyValues2);
                                ObjectStateEntry objectStateEntry2 = subEntry.ObjectStateManager.GetObjectStateEntry(relatedKey2);
                                if (!ObjectStateEntryExtensions.IsKeyEntry(objectStateEntry2))
                                    objectStateEntry2.ChangeState(EntityState.Modified);
                            }
                        }
                    }
                }
            }
        }
    }

    #endregion

    #region BulkDelete

    /// <summary>
    /// Deletes the link rows of each association set flagged IsMappingLoaded, then takes the
    /// handled entries out of the caller's entries list. Afterwards the list holds only entries
    /// this method did not handle.
    /// </summary>
    internal static void BulkDeleteByEntitySet(DbContext context, List<ObjectStateEntry> entries, Action<BulkOperation> setup, bool removeReference)
    {
        if (entries.Count > 0)
        {
            var associationSets = context.GetModel().Edm.AssociationSetsToDelete;
            // GroupBy reads the whole list when ToDictionary runs, so the groups are fixed before
            // the loop and removing items from entries below does not change them.
            var entriesByEntitySet = entries.GroupBy(x => x.EntitySet.Name).ToDictionary(x => x.Key);

            foreach (var associationSet in associationSets)
            {
                if (entriesByEntitySet.ContainsKey(associationSet.Name))
                {
                    List<ObjectStateEntry> subEntries = entriesByEntitySet[associationSet.Name].ToList();

                    if (associationSet.IsMappingLoaded)
                    {
                        DataTable dataTable = new DataTable();
                        // Table build and column mapping follow the same steps as in
                        // BulkSaveByEntitySet.
                        TableBuilder.SetupColumns(dataTable, associationSet);
                        TableBuilder.AddRows(dataTable, associationSet, subEntries);

                        using (var bulk = new BulkOperation())
                        {
                            if (setup != null)
                                setup(bulk);

                            foreach (ScalarAccessorMapping scalarAccessor in associationSet.Ends[0].AssociationEndMapping.ScalarAccessors)
                            {
                                bulk.ColumnMappings.Add(scalarAccessor.AccessorPath, scalarAccessor.ColumnName);
                            }

                            foreach (ScalarAccessorMapping scalarAccessor in associationSet.Ends[1].AssociationEndMapping.ScalarAccessors)
                            {
                                if (!bulk.ColumnMappings.Exists((x) => x.SourceName == scalarAccessor.AccessorPath))
                                {
                                    bulk.ColumnMappings.Add(scalarAccessor.AccessorPath, scalarAccessor.ColumnName);
                                }
                                else
                                {
                                    bulk.ColumnMappings.Add(associationSet.Ends[1].AssociationEndMapping.Name + "." + scalarAccessor.AccessorPath,
                                        scalarAccessor.ColumnName);
                                }
                            }

                            bulk.DestinationTableName = associationSet.AssociationSetMapping.StoreEntitySet
                                .GetDestinationTableName(context, null, null);

                            bulk.DataSource = dataTable;
                            bulk.ExpandNestedProperties = true;
                            bulk.IgnoreCase = true;

                            bulk.BulkDelete();
                        }

                        // Removal happens only after BulkDelete returns. If the delete throws,
                        // this set's entries stay in the list, while sets handled earlier in the
                        // loop remain removed.
                        subEntries.ForEach(x => entries.Remove(x));

                        if (!removeReference)
                            subEntries.ForEach(x => x.AcceptChanges());
                    }
                }
            }
        }
    }

    #endregion

    #region BulkUpdate

    /// <summary>
    /// For each matching association set, a write step runs first. IsMappingLoaded selects a
    /// BulkDelete call, and otherwise IsEndsResolved selects a BulkUpdate. A separate IsValidated
    /// step then marks the linked entities Modified. Only the first write path removes entries from
    /// the caller's list.
    /// </summary>
    internal static void BulkUpdateWithNavigation(DbContext context, List<ObjectStateEntry> entries, Action<BulkOperation> setup, bool removeReference)
    {
        if (entries.Count > 0)
        {
            // The model is held in a local because the validation step also reads its conceptual
            // entity sets.
            var model = context.GetModel();
            var associationSets = model.Edm.AssociationSetsToUpdate;
            var entriesByEntitySet = entries.GroupBy(x => x.EntitySet.Name).ToDictionary(x => x.Key);

            foreach (var associationSet in associationSets)
            {
                if (entriesByEntitySet.ContainsKey(associationSet.Name))
                {
                    List<ObjectStateEntry> subEntries = entriesByEntitySet[associationSet.Name].ToList();

                    if (associationSet.IsMappingLoaded)
                    {
                        // Builds the table and mappings the same way as BulkDeleteByEntitySet.
                        DataTable dataTable = new DataTable();
                        TableBuilder.SetupColumns(dataTable, associationSet);
                        TableBuilder.AddRows(dataTable, associationSet, subEntries);

                        using (var bulk = new BulkOperation())
                        {
                            if (setup != null)
                                setup(bulk);

                            foreach (ScalarAccessorMapping scalarAccessor in associationSet.Ends[0].AssociationEndMapping.ScalarAccessors)
                            {
                                bulk.ColumnMappings.Add(scalarAccessor.AccessorPath, scalarAccessor.ColumnName);
                            }

                            foreach (ScalarAccessorMapping scalarAccessor in associationSet.Ends[1].AssociationEndMapping.ScalarAccessors)
                            {
                                if (!bulk.ColumnMappings.Exists((x) => x.SourceName == scalarAccessor.AccessorPath))
                                {
                                    bulk.ColumnMappings.Add(scalarAccessor.AccessorPath, scalarAccessor.ColumnName);
                                }
                                else
                                {
                                    bulk.ColumnMappings.Add(associationSet.Ends[1].AssociationEndMapping.Name + "." + scalarAccessor.AccessorPath,
                                        scalarAccessor.ColumnName);
                                }
                            }

                            bulk.DestinationTableName = associationSet.AssociationSetMapping.StoreEntitySet
                                .GetDestinationTableName(context, null, null);

                            bulk.DataSource = dataTable;
                            bulk.ExpandNestedProperties = true;
                            bulk.IgnoreCase = true;

                            bulk.BulkDelete((object)setup);
                        }

                        // As in BulkDeleteByEntitySet, handled entries leave the caller's list
                        // only after the bulk call returns.
                        subEntries.ForEach(x => entries.Remove(x));

                        if (!removeReference)
                            subEntries.ForEach(x => x.AcceptChanges());
                    }
                    else if (associationSet.IsEndsResolved)
                    {
                        // Builds the same DataTable, but the second end's mapping below is chosen
                        // differently.
                        DataTable dataTable = new DataTable();
                        TableBuilder.SetupColumns(dataTable, associationSet);
                        TableBuilder.AddRows(dataTable, associationSet, subEntries);

                        using (var bulk = new BulkOperation())
                        {
                            if (setup != null)
                                setup(bulk);

                            foreach (ScalarAccessorMapping scalarAccessor in associationSet.Ends[0].AssociationEndMapping.ScalarAccessors)
                            {
                                bulk.ColumnMappings.Add(scalarAccessor.AccessorPath, scalarAccessor.ColumnName);
                            }

                            foreach (ScalarAccessorMapping scalarAccessor in associationSet.Ends[1].AssociationEndMapping.ScalarAccessors)
                            {
                                // This path checks whether the DataTable has a column with the
                                // prefixed name, e.g. "Student.Id", rather than looking at earlier
                                // mappings; if no such column exists, the plain accessor path is
                                // used.
                                if (dataTable.Columns.Contains(associationSet.Ends[1].AssociationEndMapping.Name + "." + scalarAccessor.AccessorPath))
                                {
                                    bulk.ColumnMappings.Add(associationSet.Ends[1].AssociationEndMapping.Name + "." + scalarAccessor.AccessorPath,
                                    scalarAccessor.ColumnName);
                                }
                                else
                                {
                                    bulk.ColumnMappings.Add(scalarAccessor.AccessorPath, scalarAccessor.ColumnName);
                                }
                            }

                            bulk.DestinationTableName = associationSet.AssociationSetMapping.StoreEntitySet
                                .GetDestinationTableName(context, null, null);

                            bulk.DataSource = dataTable;
                            bulk.ExpandNestedProperties = true;
                            bulk.IgnoreCase = true;

                            // On this path the entries stay in the caller's list; only their
                            // acceptance follows.
                            bulk.BulkUpdate();
                        }

                        if (!removeReference)
                            subEntries.ForEach(x => x.AcceptChanges());
                    }

                    // Runs after and apart from the write steps, so it also applies when neither
                    // IsMappingLoaded nor IsEndsResolved is set, and it still sees entries already
                    // removed from the list above.
                    if (associationSet.IsValidated)
                    {
                        foreach (var subEntry in subEntries)
                        {
                            // Original values are read, so the ends found are the entities that
                            // were linked before the change.
                            dynamic originalKey1 = subEntry.OriginalValues.GetValue(0);
                            dynamic originalKey2 = subEntry.OriginalValues.GetValue(1);

                            // First throws InvalidOperationException if no conceptual entity set
                            // has the key's set name.
                            EntityContainerEntitySet entitySet1 = model.ConceptualModel.EntityContainer.EntitySets.First(x => x.Name == originalKey1.EntitySetName);
                            EntityContainerEntitySet entitySet2 = model.ConceptualModel.EntityContainer.EntitySets.First(x => x.Name == originalKey2.EntitySetName);

                            // Find returns null when the entity type has no navigation for this
                            // association; such an end is then skipped below.
                            NavigationProperty navigation1 = entitySet1.EntityType.NavigationProperties.Find(x => x.Association == associationSet.Association);
                            NavigationProperty navigation2 = entitySet2.EntityType.NavigationProperties.Find(x => x.Association == associationSet.Association);

                            // Only an end whose navigation for this association reports
                            // IsForeignKey has its entity touched.
                            if (navigation1 != null && navigation1.IsForeignKey)
                            {
                                // GetObjectByKey returns the tracked entity or loads it from the
                                // store, and throws ObjectNotFoundException when neither has it.
                                dynamic entity1 = DataExportExtensions.GetObjectContext(context).GetObjectByKey(originalKey1);
                                DbEntityEntry entityEntry1 = context.Entry(entity1);
                                // Only Unchanged entities are moved to Modified; Added, Deleted or
                                // already Modified ones keep their state.
                                if (entityEntry1 != null && entityEntry1.State == EntityState.Unchanged)
                                    entityEntry1.State = EntityState.Modified;
                            }

                            if (navigation2 != null && navigation2.IsForeignKey)
                            {
                                dynamic entity2 = DataExportExtensions.GetObjectContext(context).GetObjectByKey(originalKey2);
                                DbEntityEntry entityEntry2 = context.Entry(entity2);
                                // The second end is checked the same way, even when the first end
                                // was skipped.
                                if (entityEntry2 != null && entityEntry2.State == EntityState.Unchanged)
                                    entityEntry2.State = EntityState.Modified;
                            }
                        }
                    }
                }
            }
        }
    }

    #endregion
}
