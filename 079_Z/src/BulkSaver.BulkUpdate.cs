/*
 * Turns a batch of Entity Framework update commands that share one shape into a single bulk
 * update. ExecuteBulkUpdate designs a DataTable from the first command only: one column per SET
 * property, one "ZZZPredicate_"-prefixed column per value pair or extra predicate property, a
 * "zzz_UpdateCommand" column, and columns for store-computed properties found nowhere else. It
 * then fills one row per command and maps each column onto an EntityBulkOperation as a key,
 * concurrency, output or plain update column before running it. Afterwards it reads predicate and
 * computed values back from the table into list and updatedValues, pairing row i with command i.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Hierarchy;
using System.Data.Entity.Spatial;
using System.Linq;
using System.Linq.Expressions;
using Z.BulkOperations;
using System.Data.SqlClient;
using System.Collections;
using Z.EntityFramework.Extensions;
#pragma warning disable 1591
internal partial class BulkSaver
{
    /// <summary>
    /// listStorageCommand must hold at least one command, since index 0 is read unguarded. The
    /// table shape comes from that first command alone, so a later command whose SET clause or
    /// value pair names a column the table lacks makes the DataRow indexer throw.
    /// </summary>
    public void ExecuteBulkUpdate(List<ModificationEntry> listStorageCommand, object list, Dictionary<int, object> updatedValues, bool isAnonymousType)
    {
        #region Import Table Design
        // concurrencyColumns maps a computed column name to that property's index in the first
        // command's Properties. predicateColumns does the same for prefixed names. columnTypes
        // keeps the real spatial or hierarchy type of any column stored as object.
        var concurrencyColumns = new Dictionary<string, int>();
        var columnTypes = new Dictionary<string, Type>();
        // The prefix keeps a predicate copy of a property apart from its SET column, so Name and
        // ZZZPredicate_Name can both exist in the same table.
        var prefixPredicate = "ZZZPredicate_";
        var predicateColumns = new Dictionary<string, int>();
        var additionalUpdateColumnNames = new List<string>();
        #endregion

        #region Create Design Table
        var closure = new ModificationClosure();
        closure.entry = listStorageCommand[0];
        var firstStorageCommand = closure.entry;
        // The cast throws InvalidCastException if the first command is not an update tree.
        var updateCommandTree = (DbUpdateCommandTree)firstStorageCommand.CommandTree;

        var destinationTable = new DataTable();

        var setClauses = updateCommandTree.SetClauses;
        foreach (var edmProperty in setClauses.Select(closure.SelectClauseProperty))
        {
            var type = TypeResolver.ResolveClrType(edmProperty.TypeName, edmProperty.PrimitiveType);

            // These types are stored as object columns. Their real type goes into columnTypes so
            // values are converted on the way in and parsed back from text on the way out.
            if (type == typeof(DbGeography) || type == typeof(DbGeometry) || type == typeof(HierarchyId))
            {
                columnTypes.Add(edmProperty.Name, type);
                type = typeof(object);
            }

            destinationTable.Columns.Add(edmProperty.Name, type);
        }

        // The value-pair properties are materialized once into a list, because the list is scanned
        // again in the All check below.
        var concurrencyProperties = firstStorageCommand.ValuePairs.Select(closure.SelectPairProperty);
        var properties = concurrencyProperties.ToList();
        foreach (var edmProperty in properties)
        {
            var type = TypeResolver.ResolveClrType(edmProperty.TypeName, edmProperty.PrimitiveType);

            // Only properties that concurrencyFilter rejects are recorded in predicateColumns,
            // with their index in Properties. The rest still get a prefixed column and are later
            // mapped as primary keys.
            if (!concurrencyFilter(edmProperty))
            {
                predicateColumns.Add(prefixPredicate + edmProperty.Name, firstStorageCommand.Properties.IndexOf(edmProperty));
            }

            if (type == typeof(DbGeography) || type == typeof(DbGeometry) || type == typeof(HierarchyId))
            {
                columnTypes.Add(prefixPredicate + edmProperty.Name, type);
                type = typeof(object);
            }

            destinationTable.Columns.Add(prefixPredicate + edmProperty.Name, type);
        }

        // Predicate properties without a prefixed column yet get an object column. They are
        // remembered so each row writes null into them and the mapping loop treats them as
        // concurrency columns.
        foreach (var propertyName in CollectPredicateColumns(updateCommandTree.Predicate, isAnonymousType))
        {
            if (!destinationTable.Columns.Contains(prefixPredicate + propertyName))
            {
                destinationTable.Columns.Add(prefixPredicate + propertyName, typeof(object));
                additionalUpdateColumnNames.Add(prefixPredicate + propertyName);
            }
        }

        // Holds each command's KeyValue. The mapping loop skips it, so it travels with the row but
        // never reaches the database.
        destinationTable.Columns.Add("zzz_UpdateCommand", typeof(object));

        foreach (var concurrencyProperty in firstStorageCommand.Properties)
        {
            var columnState = new ColumnState();
            columnState.targetProperty = concurrencyProperty;
            // A computed property gets its own column only if no value pair has the same name and
            // neither a plain nor a prefixed column exists for it. This avoids adding the same
            // column twice.
            if (concurrencyProperty.IsStoreGeneratedComputed && properties.All(columnState.IsDifferentName) &&
                !destinationTable.Columns.Contains(concurrencyProperty.Name) && !destinationTable.Columns.Contains(prefixPredicate + concurrencyProperty.Name))
            {
                var type = TypeResolver.ResolveClrType(concurrencyProperty.TypeName, concurrencyProperty.PrimitiveType);
                concurrencyColumns.Add(concurrencyProperty.Name, firstStorageCommand.Properties.IndexOf(concurrencyProperty));
                destinationTable.Columns.Add(concurrencyProperty.Name, type);
            }
        }

        // A single spatial or hierarchy column is enough to require the SQL type converters. The
        // method throws before any row is built if they are not ready.
        var isSqlClientTypeAssemblyReferenced = columnTypes.Count > 0;
        if (isSqlClientTypeAssemblyReferenced)
        {
            if (!EntityFrameworkManager.IsSqlTypeAssemblyReady)
            {
                throw new Exception("SqlTypeAssembly could not be resolved. Please report us this error to help us to fix this issue (sales@vendor.example).");
            }
        }
        #endregion

        #region Import Table Data
        foreach (var storageCommand in listStorageCommand)
        {
            // The row is added before it is filled. Rows therefore follow the order of
            // listStorageCommand, which the read-back loops rely on when they pair row i with
            // command i.
            var newRow = destinationTable.NewRow();
            destinationTable.Rows.Add(newRow);
            foreach (var setClause in ((DbUpdateCommandTree)storageCommand.CommandTree).SetClauses)
            {
                var expression = (DbPropertyExpression)((DbSetClause)setClause).Property;
                // A DbNullExpression becomes DBNull directly, without casting the value to a
                // constant.
                if (((DbSetClause)setClause).Value is DbNullExpression)
                {
                    newRow[expression.Property.Name] = DBNull.Value;
                    continue;
                }

                if (isSqlClientTypeAssemblyReferenced)
                {
                    // Only columns recorded in columnTypes are converted. Geometry and HierarchyId
                    // are tested explicitly, and any other recorded type is treated as
                    // DbGeography.
                    if (columnTypes.TryGetValue(expression.Property.Name, out var type))
                    {
                        if (type == typeof(DbGeometry))
                        {
                            var value = (DbGeometry)((DbConstantExpression)((DbSetClause)setClause).Value).Value;
                            object returnValue = EntityFrameworkManager.GeometryConverter(value);
                            newRow[expression.Property.Name] = returnValue;
                            continue;
                        }

                        if (type == typeof(HierarchyId))
                        {
                            var value = (HierarchyId)((DbConstantExpression)((DbSetClause)setClause).Value).Value;
                            var sqlSpatialHierarchyIdValue = EntityFrameworkManager.HierarchyIdConverter(value);
                            newRow[expression.Property.Name] = sqlSpatialHierarchyIdValue;
                            continue;
                        }

                        var spatialValue = (DbGeography)((DbConstantExpression)((DbSetClause)setClause).Value).Value;
                        var sqlSpatialValue = EntityFrameworkManager.GeographyConverter(spatialValue);
                        newRow[expression.Property.Name] = sqlSpatialValue;

                        continue;
                    }
                }

                // Every other SET value must be a DbConstantExpression, otherwise the cast throws.
                DbConstantExpression property = ((DbConstantExpression)((DbSetClause)setClause).Value);
                newRow[expression.Property.Name] = property.Value;
            }

            foreach (var concurrencyClause in storageCommand.ValuePairs)
            {
                var name = prefixPredicate + concurrencyClause.Key;
                // A reference comparison is enough here, because DBNull.Value is the single DBNull
                // instance.
                if (concurrencyClause.Value == DBNull.Value)
                {
                    newRow[name] = DBNull.Value;
                    continue;
                }

                if (isSqlClientTypeAssemblyReferenced)
                {
                    if (columnTypes.TryGetValue(name, out var type))
                    {
                        if (type == typeof(DbGeometry))
                        {
                            DbGeometry spatialValue = (DbGeometry)concurrencyClause.Value;
                            var sqlSpatialValue = EntityFrameworkManager.GeometryConverter(spatialValue);
                            newRow[name] = sqlSpatialValue;
                            continue;
                        }

                        if (type == typeof(HierarchyId))
                        {
                            var spatialValue = (HierarchyId)concurrencyClause.Value;
                            var sqlSpatialHierarchyIdValue = EntityFrameworkManager.HierarchyIdConverter(spatialValue);
                            newRow[name] = sqlSpatialHierarchyIdValue;
                            continue;
                        }

                        DbGeography value = (DbGeography)concurrencyClause.Value;
                        var sqlValue = EntityFrameworkManager.GeographyConverter(value);
                        newRow[name] = sqlValue;
                        continue;
                    }
                }

                newRow[name] = concurrencyClause.Value;
            }

            foreach (var name in additionalUpdateColumnNames)
            {
                newRow[name] = null;
            }

            newRow["zzz_UpdateCommand"] = storageCommand.KeyValue;
        }
        #endregion

        #region Execute Operation

        var context = dbContext;
        // The operation is disposed in the finally block even when mapping or the update throws.
        var bulk = new EntityBulkOperation(context.Database.Connection);
        try
        {
            // configureOperation runs before the column mappings, data source and destination
            // below are set.
            configureOperation(bulk);

            foreach (DataColumn dataColumn in destinationTable.Columns)
            {
                // Mapping rules: the command column is skipped. Prefixed columns become
                // concurrency or key columns aimed at the unprefixed name. Computed columns become
                // outputs, and everything else maps by name.
                if (dataColumn.ColumnName == "zzz_UpdateCommand")
                {
                    continue;
                }
                else if (dataColumn.ColumnName.StartsWith(prefixPredicate, StringComparison.InvariantCulture))
                {
                    // DestinationName strips the prefix, so ZZZPredicate_Version targets Version.
                    // The alias uses the column ordinal, for example ZZZPredicate_3, so it cannot
                    // clash with the SET mapping of the same property.
                    if (predicateColumns.ContainsKey(dataColumn.ColumnName))
                    {
                        bulk.ColumnMappings.Add(new ColumnMapping()
                        {
                            IsConcurrencyColumn = true,
                            Direction = ColumnMappingDirectionType.None,
                            SourceName = dataColumn.ColumnName,
                            DestinationName = dataColumn.ColumnName.Substring(prefixPredicate.Length),
                            DestinationAlias = prefixPredicate + dataColumn.Ordinal
                        });
                    }
                    else if (additionalUpdateColumnNames.Contains(dataColumn.ColumnName))
                    {
                        bulk.ColumnMappings.Add(new ColumnMapping()
                        {
                            IsConcurrencyColumn = true,
                            Direction = ColumnMappingDirectionType.None,
                            SourceName = dataColumn.ColumnName,
                            DestinationName = dataColumn.ColumnName.Substring(prefixPredicate.Length),
                            DestinationAlias = prefixPredicate + dataColumn.Ordinal
                        });
                    }
                    else
                    {
                        // Prefixed columns from value pairs that concurrencyFilter accepted end up
                        // here and are matched as primary key columns.
                        bulk.ColumnMappings.Add(new ColumnMapping()
                        {
                            IsPrimaryKey = true,
                            Direction = ColumnMappingDirectionType.None,
                            SourceName = dataColumn.ColumnName,
                            DestinationName = dataColumn.ColumnName.Substring(prefixPredicate.Length),
                            DestinationAlias = prefixPredicate + dataColumn.Ordinal
                        });
                    }
                }
                else if (concurrencyColumns.ContainsKey(dataColumn.ColumnName))
                {
                    // Computed columns are marked Output. The final loop reads these same columns
                    // back from destinationTable after the update.
                    bulk.ColumnMappings.Add(new ColumnMapping()
                    {
                        Direction = ColumnMappingDirectionType.Output,
                        SourceName = dataColumn.ColumnName,
                        DestinationName = dataColumn.ColumnName
                    });
                }
                else
                {
                    // The remaining columns are the SET columns, each mapped to the column of the
                    // same name.
                    bulk.ColumnMappings.Add(dataColumn.ColumnName, dataColumn.ColumnName);
                }
            }

            bulk.IgnoreCase = true;

            // The hook may hand the operation a different data source. The read-back loops still
            // read from destinationTable itself.
            if (EntityFrameworkManager.SetDataSourceModifiedAction != null)
            {
                bulk.DataSourceValue = EntityFrameworkManager.SetDataSourceModifiedAction(destinationTable);
            }
            else
            {
                bulk.DataSourceValue = destinationTable;
            }

            bulk.DestinationName = closure.entry.ColumnName;

            // PostConfiguration runs after every setting above, so it sees the finished mappings
            // and data source just before BulkUpdate.
            bulk.PostConfiguration?.Invoke(bulk);

            bulk.BulkUpdate();
        }
        finally
        {
            if (bulk != null)
            {
                ((IDisposable)bulk).Dispose();
            }
        }
        #endregion

        #region Import Concurrency Properties
        // Only predicate columns whose property is store-generated computed are read back. The
        // property is found through the index saved when the column was designed.
        foreach (var concurrency in predicateColumns)
        {
            if (closure.entry.Properties[concurrency.Value].IsStoreGeneratedComputed)
            {
                for (var i = 0; i < destinationTable.Rows.Count; i++)
                {
                    var row = destinationTable.Rows[i];
                    var storageCommand = listStorageCommand[i];

                    // buildRowKey receives the command's Function and the property index. Its
                    // result feeds both combineRowValue and getRowIndex.
                    var updatedValue = buildRowKey(storageCommand.Function, concurrency.Value);
                    var val = row[concurrency.Key];
                    // Spatial and hierarchy values are rebuilt from their text form into the
                    // Entity Framework types. DbGeometry and DbGeography use FromText, and
                    // HierarchyId uses Parse; DBNull is left as is.
                    if (isSqlClientTypeAssemblyReferenced && val != DBNull.Value)
                    {
                        if (columnTypes.TryGetValue(concurrency.Key, out var type))
                        {
                            if (type == typeof(DbGeometry))
                            {
                                val = DbGeometry.FromText(val.ToString());
                            }
                            else if (type == typeof(HierarchyId))
                            {
                                val = HierarchyId.Parse(val.ToString());
                            }
                            else
                            {
                                val = DbGeography.FromText(val.ToString());
                            }
                        }
                    }
                    // The combined value is appended to list, which must implement IList or the
                    // cast throws.
                    var value = combineRowValue(updatedValue, val);

                    ((IList)list).Add(value);

                    var updateValue = getRowIndex(updatedValue);
                    // A result of -1 from getRowIndex means there is no slot to record. When the
                    // key is already present, the first value stored is kept.
                    if (updateValue != -1)
                    {
                        if (!updatedValues.ContainsKey(updateValue))
                        {
                            updatedValues.Add(updateValue, val);
                        }
                    }
                }
            }
        }

        // Same read-back for the computed output columns, taking the values the bulk update left
        // in destinationTable for each row.
        foreach (var concurrency in concurrencyColumns)
        {
            for (var i = 0; i < destinationTable.Rows.Count; i++)
            {
                var row = destinationTable.Rows[i];
                var storageCommand = listStorageCommand[i];

                var updatedValue = buildRowKey(storageCommand.Function, concurrency.Value);
                var val = row[concurrency.Key];
                if (isSqlClientTypeAssemblyReferenced && val != DBNull.Value)
                {
                    if (columnTypes.TryGetValue(concurrency.Key, out var type))
                    {
                        if (type == typeof(DbGeometry))
                        {
                            val = DbGeometry.FromText(val.ToString());
                        }
                        else if (type == typeof(HierarchyId))
                        {
                            val = HierarchyId.Parse(val.ToString());
                        }
                        else
                        {
                            val = DbGeography.FromText(val.ToString());
                        }
                    }
                }
                var value = combineRowValue(updatedValue, val);

                ((IList)list).Add(value);

                var updateValue = getRowIndex(updatedValue);
                if (updateValue != -1)
                {
                    updatedValues.Add(updateValue, val);
                }
            }
        }
        #endregion
    }
}
