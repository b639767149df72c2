/*
 * Turns a batch of pending EF modification entries into one DataTable and runs it as a single bulk
 * delete or bulk insert through an EntityBulkOperation on the context's connection. Both methods
 * take their column schema from the first entry, fill one row per entry and convert spatial and
 * HierarchyId values before handing them over. They then map columns, apply a parameter prefix
 * built from the batch index and run the operation. DeleteRows returns the operation's ColumnList.
 * InsertRows also returns an uninvoked ReadRows action that shares the InsertState it filled, so
 * the caller decides when to run it.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Hierarchy;
using System.Data.Entity.Spatial;
using System;
using System.Linq;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

internal partial class BulkSaver
{
    public List<BulkContext> DeleteRows(List<ModificationEntry> pendingOperationList, int index, bool useRowNumber)
    {
        var deleteState = new DeleteState();
        var dicSpatialTypes = new Dictionary<string, Type>();
        var insertedProperties = new List<string>();
        var propertyNameWithoutStoreGeneratedList = new List<string>();

        var table = new DataTable();

        // The schema comes from the first entry only, so every entry in the list must carry the
        // same value-pair keys; a key with no matching column makes the DataRow indexer throw.
        var pendingOperation = pendingOperationList[0];
        deleteState.entry = pendingOperation;

        // The state was just created, so the selector falls back to the state's own
        // SelectEntryProperty unless the constructor already supplied one.
        if (deleteState.propertySelector == null)
        {
            deleteState.propertySelector = deleteState.SelectEntryProperty;
        }

        // CREATE COLUMNS
        foreach (var property in pendingOperation.ValuePairs.Select(deleteState.propertySelector))
        {
            var type = TypeResolver.GetType(property.TypeName, property.PrimitiveType);

            // Properties the concurrency filter rejects are remembered here and later mapped as
            // concurrency columns with direction None instead of ordinary columns.
            if (!concurrencyFilter(property))
            {
                insertedProperties.Add(((EdmMember)property).Name);
            }

            // Spatial and HierarchyId columns are typed object because the cell will hold the
            // converter's output, not the EF type itself; the original type is kept in
            // dicSpatialTypes so the fill loop knows which converter to use.
            if (type == typeof(DbGeography) || type == typeof(DbGeometry) || type == typeof(HierarchyId))
            {
                dicSpatialTypes.Add(((EdmMember) property).Name, type);
                type = typeof(object);
            }

            table.Columns.Add(((EdmMember) property).Name, type);
        }

        // ADD COLUMN IS CONCURRENCY COLUMN
        if (pendingOperation.CommandTree is DbDeleteCommandTree deleteCommand)
        {
            // Predicate columns that no value pair supplies are added as object columns, filled
            // with null in every row and mapped as concurrency columns below.
            foreach (var property in CollectPredicateColumns(deleteCommand.Predicate, useRowNumber))
            {
                if (!table.Columns.Contains(property))
                {
                    table.Columns.Add(property, typeof(object));
                    propertyNameWithoutStoreGeneratedList.Add(property);
                }
            }
        }

        // Extra per-row column holding the entry's KeyValue; it is filled for each row but skipped
        // when mappings are built.
        table.Columns.Add("zzz_UpdateCommand", typeof(object));

        // SPATIAL
        bool isSpatial = dicSpatialTypes.Count > 0;

        // Fails before any row is filled when a spatial column exists but the converter assembly
        // is not ready.
        if (isSpatial && !EntityFrameworkManager.IsSqlTypeAssemblyReady)
        {
            throw new Exception("SqlTypeAssembly could not be resolved. Please report us this error to help us to fix this issue (sales@vendor.example).");
        }

        //POOLING
        foreach (var item in pendingOperationList)
        {
            var dataRow = table.NewRow();
            table.Rows.Add(dataRow);

            foreach (var keyValue in item.ValuePairs)
            {
                var propertyName = keyValue.Key;

                // DBNull is copied through as is, so a null spatial value never reaches a
                // converter cast.
                if (keyValue.Value == DBNull.Value)
                {
                    dataRow[propertyName] = DBNull.Value;
                }
                else if (isSpatial && dicSpatialTypes.TryGetValue(propertyName, out var propertyType))
                {
                    if (propertyType == typeof(DbGeometry))
                    {
                        var geometry = (DbGeometry) keyValue.Value;
                        var fixedGeometry = EntityFrameworkManager.GeometryConverter(geometry);
                        dataRow[propertyName] = fixedGeometry;
                    }
                    else if (propertyType == typeof(HierarchyId))
                    {
                        var hierarchyId = (HierarchyId) keyValue.Value;
                        var fixedHierarchyId = EntityFrameworkManager.HierarchyIdConverter(hierarchyId);
                        dataRow[propertyName] = fixedHierarchyId;
                    }
                    else
                    {
                        var geography = (DbGeography)keyValue.Value;
                        var fixedGeography = EntityFrameworkManager.GeographyConverter(geography);
                        dataRow[propertyName] = fixedGeography;
                    }
                }
                else
                {
                    dataRow[propertyName] = keyValue.Value;
                }
            }

            // Runs after the value pairs, so these predicate-only columns end up null even if a
            // value pair had touched them.
            foreach (var propertyName in propertyNameWithoutStoreGeneratedList)
            {
                dataRow[propertyName] = null;
            }

            dataRow["zzz_UpdateCommand"] = item.KeyValue;
        }

        // The operation is disposed when the using block ends, after BulkDelete has run and
        // ColumnList has been read.
        using (var op = new EntityBulkOperation(dbContext.Database.Connection))
        {
            configureOperation(op);

            foreach (DataColumn dataColumn in table.Columns)
            {
                if (dataColumn.ColumnName != "zzz_UpdateCommand")
                {
                    if (insertedProperties.Contains(dataColumn.ColumnName))
                    {
                        op.ColumnMappings.Add(new ColumnMapping { IsConcurrencyColumn = true, Direction = ColumnMappingDirectionType.None, SourceName = dataColumn.ColumnName, DestinationName = dataColumn.ColumnName });
                    }
                    else if (propertyNameWithoutStoreGeneratedList.Contains(dataColumn.ColumnName))
                    {
                        op.ColumnMappings.Add(new ColumnMapping { IsConcurrencyColumn = true, Direction = ColumnMappingDirectionType.None, SourceName = dataColumn.ColumnName, DestinationName = dataColumn.ColumnName });
                    }
                    else
                    {
                        // Remaining columns are added with the flag set to true, the same flag
                        // InsertRows sets only for key members.
                        op.ColumnMappings.Add(dataColumn.ColumnName, true);
                    }
                }
            }

            op.IgnoreCase = true;
            op.DataSourceValue = table;
            op.DestinationName = pendingOperation.ColumnName;
            op.IsAllowIdentityInsert = true;
            // Gives each batch distinct parameter names, e.g. index 3 yields the prefix "3_", with
            // row indexes appended as well.
            op.CommandParameterPrefixValue = index.ToString() + "_";
            op.CommandParameterAddRowIndexValue = true;
            // Runs last among the settings, so a post-configuration hook can override anything set
            // above before the delete executes.
            op?.PostConfiguration?.Invoke(op);
            op.BulkDelete();

            return op.ColumnList;
        }
    }

    public Tuple<List<BulkContext>, Action> InsertRows(List<ModificationEntry> pendingOperationList, int index, object cancellationToken, Dictionary<int, object> pendingOperationTaskResult)
    {
        var insertState = new InsertState();
        insertState.Entries = pendingOperationList;
        // The token argument is stored under Results and the task-result dictionary under Outputs;
        // ReadRows works from this state later.
        insertState.Results = cancellationToken;
        insertState.Outputs = pendingOperationTaskResult;

        // Key member names mapped to their property ordinal; only the key test is used when
        // building mappings.
        var insertedProperties = new Dictionary<string, int>();
        var dicSpecialTypeLength = new Dictionary<string, int>();
        insertState.ColumnOrdinals = dicSpecialTypeLength;
        var dicSpatialTypes = new Dictionary<string, Type>();
        insertState.ColumnTypes = dicSpatialTypes;

        var table = new DataTable();
        insertState.Table = table;
        var pendingOperation = pendingOperationList[0];

        // CREATE COLUMNS
        for (var i = 0; i < pendingOperation.Properties.Count; i++)
        {
            var property = (EdmProperty)pendingOperation.Properties[i];
            var type = TypeResolver.GetType(property.TypeName, property.PrimitiveType);

            // Identity and computed columns are recorded with their ordinal, also exposed as
            // ColumnOrdinals, and become Output mappings. For example, with properties [Id
            // (identity, key), Name], this map holds {Id: 0}, the key map holds {Id: 0}, Id is
            // mapped as key plus Output and Name as non-key Input.
            var generatedProperty = property.IsStoreGeneratedIdentity || property.IsStoreGeneratedComputed;

            if (generatedProperty)
            {
                dicSpecialTypeLength.Add(property.Name, i);
            }

            if (property.DeclaringType is EntityType entityType && entityType.KeyMembers.Contains(property))
            {
                insertedProperties.Add(property.Name, i);
            }

            if (type == typeof(DbGeography) || type == typeof(DbGeometry) || type == typeof(HierarchyId))
            {
                dicSpatialTypes.Add(property.Name, type);
                type = typeof(object);
            }

            table.Columns.Add(property.Name, type);
        }

        // SPATIAL
        var isSpatial = dicSpatialTypes.Count > 0;
        // Value conversion is skipped whenever any spatial column exists, because those cells
        // already hold converted values.
        insertState.SkipValueConversion = isSpatial;

        if (isSpatial && !EntityFrameworkManager.IsSqlTypeAssemblyReady)
        {
            throw new Exception("SqlTypeAssembly could not be resolved. Please report us this error to help us to fix this issue (sales@vendor.example).");
        }

        //POOLING
        foreach (var item in pendingOperationList)
        {
            var dataRow = table.NewRow();
            table.Rows.Add(dataRow);

            // Every entry must carry an insert command tree; any other tree type throws
            // InvalidCastException here.
            var dbInserCommandTree = (DbInsertCommandTree)item.CommandTree;
            // Only columns named in the set clauses are written; any other column in the row keeps
            // the DataTable default, DBNull.
            foreach (var clause in dbInserCommandTree.SetClauses)
            {
                var setClause = (DbSetClause)clause;
                var pe = (DbPropertyExpression)setClause.Property;

                // A null expression becomes DBNull; every other value is expected to be a
                // DbConstantExpression, and any other expression kind fails the cast.
                if (setClause.Value is DbNullExpression)
                {
                    dataRow[pe.Property.Name] = DBNull.Value;
                }
                else if (isSpatial && dicSpatialTypes.TryGetValue(pe.Property.Name, out var type))
                {
                    if (type == typeof(DbGeometry))
                    {
                        var geometry = (DbGeometry)((DbConstantExpression)setClause.Value).Value;
                        var fixedGeometry = EntityFrameworkManager.GeometryConverter(geometry);
                        dataRow[pe.Property.Name] = fixedGeometry;
                    }
                    else if (type == typeof(HierarchyId))
                    {
                        var hierarchyId = (HierarchyId)((DbConstantExpression)setClause.Value).Value;
                        var fixedHierarchyId = EntityFrameworkManager.HierarchyIdConverter(hierarchyId);
                        dataRow[pe.Property.Name] = fixedHierarchyId;
                    }
                    else
                    {
                        var geography = (DbGeography)((DbConstantExpression)setClause.Value).Value;
                        var fixedGeography = EntityFrameworkManager.GeographyConverter(geography);
                        dataRow[pe.Property.Name] = fixedGeography;
                    }
                }
                else
                {
                    var dce = (DbConstantExpression)setClause.Value;
                    dataRow[pe.Property.Name] = dce.Value;
                }
            }
        }

        using (var op = new EntityBulkOperation(dbContext.Database.Connection))
        {
            configureOperation(op);

            foreach (DataColumn column in table.Columns)
            {
                // The second argument marks key members, and store-generated columns get Output
                // direction so the database can send their values back.
                op.ColumnMappings.Add(column.ColumnName, insertedProperties.ContainsKey(column.ColumnName), dicSpecialTypeLength.ContainsKey(column.ColumnName) ? ColumnMappingDirectionType.Output : ColumnMappingDirectionType.Input);
            }

            op.IgnoreCase = true;
            op.DataSourceValue = table;
            op.DestinationName = pendingOperation.ColumnName;
            op.IsAllowIdentityInsert = true;
            op.CommandParameterPrefixValue = index.ToString() + "_";
            op.CommandParameterAddRowIndexValue = true;
            op?.PostConfiguration?.Invoke(op);

            // The insert runs here, but ReadRows is not called in this method.
            op.BulkInsert();

            // The action is bound to insertState, so it sees the same table, entries, ordinals and
            // outputs dictionary that were filled above.
            Action action = insertState.ReadRows;

            return new Tuple<List<BulkContext>, Action>(op.ColumnList, action);
        }
    }
}
