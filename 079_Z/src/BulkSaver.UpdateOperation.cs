/*
 * Turns a batch of Entity Framework update command trees into one bulk update. The first entry
 * alone defines the columns of a DataTable: its set clauses, its prefixed predicate value pairs,
 * any IS NULL checks found in its predicate, and its store-computed properties. Each entry then
 * fills one row. The columns are mapped as update, matching or output columns before BulkUpdate
 * runs. The method returns the operation's ColumnList together with the reader's
 * ReadGeneratedValues action, which has not yet run. CollectPredicateColumns supplies the IS NULL
 * check names, and RewriteClauseValues separately swaps new constant values into the set clauses
 * of command trees.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Common.CommandTrees.ExpressionBuilder;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Hierarchy;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Spatial;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Transactions;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

internal partial class BulkSaver
{
    #region BulkDeleteUpdate

    /// <summary>Executes the update commands as a single bulk update.</summary>
    /// <param name="entries">The update commands.</param>
    /// <param name="index">The index used to build the operation suffix.</param>
    /// <param name="results">The results.</param>
    /// <param name="outputs">The outputs.</param>
    /// <param name="includePredicateColumns">Whether null checks of the predicate add columns.</param>
    /// <returns>The operation results and the action that reads the generated values.</returns>
    public Tuple<List<BulkContext>, Action> BuildBulkUpdateOperation(List<ModificationEntry> entries, int index, object results, Dictionary<int, object> outputs, bool includePredicateColumns)
    {
        // The reader holds the entries, results, outputs and lookup maps built here, so the
        // returned ReadGeneratedValues action can use them after this method has finished.
        var reader = new GeneratedValueReader();
        reader.Entries = entries;
        reader.Results = results;
        reader.Outputs = outputs;
        reader.GeneratedKeys = new Dictionary<string, int>();
        reader.ColumnTypes = new Dictionary<string, Type>();

        // The prefix keeps predicate columns apart from set-clause columns that have the same
        // property name. For example, Price could be both set and matched, giving the columns
        // Price and prefix plus Price. Substring(prefix.Length) strips the prefix again when the
        // destination column name is mapped.
        var predicatePrefix = "DRALAVELPredicate_";

        reader.Ordinals = new Dictionary<string, int>();
        var nullCheckColumns = new List<string>();
        // Only the first entry shapes the table, so an empty list throws here. Later rows write by
        // column name, and the DataRow indexer throws for a name the first entry did not produce.
        reader.Entry = reader.Entries[0];
        reader.Table = new DataTable();

        var setClauses = ((DbUpdateCommandTree)reader.Entry.CommandTree).SetClauses;

        // Set clauses are turned into properties through the selector, which falls back to
        // GetPropertyByClause when none is assigned.
        if (reader.PropertySelector == null)
        {
            reader.PropertySelector = reader.GetPropertyByClause;
        }

        foreach (var property in setClauses.Select(reader.PropertySelector))
        {
            var clrType = TypeResolver.ResolveClrType(property.TypeName, property.PrimitiveType);

            // The real spatial or hierarchy type is recorded in ColumnTypes so the row loops can
            // pick a converter, while the column itself is typed object to hold the converted
            // text.
            if (clrType == typeof(DbGeography) || clrType == typeof(DbGeometry) || clrType == typeof(HierarchyId))
            {
                reader.ColumnTypes.Add(property.Name, clrType);

                // Force GeographyWKT, GeometryWKT and HierarchyIdString to string
                clrType = typeof(object);
            }

            reader.Table.Columns.Add(property.Name, clrType);
        }

        // This is a deferred LINQ query, so GetPropertyByPair runs again each time it is
        // enumerated, including inside the All call in the computed-property loop.
        var predicateProperties = reader.Entry.ValuePairs.Select(reader.GetPropertyByPair);

        foreach (var property in predicateProperties)
        {
            var clrType = TypeResolver.ResolveClrType(property.TypeName, property.PrimitiveType);

            // Ordinals receives only the predicate properties that concurrencyFilter rejects,
            // keyed by prefixed name and storing the index in the entry's property list. Being
            // present in Ordinals later makes the column a concurrency column rather than a key.
            if (!concurrencyFilter(property))
            {
                reader.Ordinals.Add(predicatePrefix + property.Name, reader.Entry.Properties.IndexOf(property));
            }

            if (clrType == typeof(DbGeography) || clrType == typeof(DbGeometry) || clrType == typeof(HierarchyId))
            {
                reader.ColumnTypes.Add(predicatePrefix + property.Name, clrType);

                // Force GeographyWKT, GeometryWKT and HierarchyIdString to string
                clrType = typeof(object);
            }

            reader.Table.Columns.Add(predicatePrefix + property.Name, clrType);
        }

        var updateCommandColumn = "dralavel_UpdateCommand";

        // Columns are added only for IS NULL checks in the predicate that do not already exist as
        // predicate columns. Each row leaves them null, and they are mapped as concurrency
        // columns. The result is empty unless includePredicateColumns is true and the predicate is
        // an AND.
        foreach (var key in CollectPredicateColumns(((DbUpdateCommandTree)reader.Entry.CommandTree).Predicate, includePredicateColumns))
        {
            if (!reader.Table.Columns.Contains(predicatePrefix + key))
            {
                reader.Table.Columns.Add(predicatePrefix + key, typeof(object));
                nullCheckColumns.Add(predicatePrefix + key);
            }
        }

        // Column holding the key of each update command
        reader.Table.Columns.Add(updateCommandColumn, typeof(object));

        foreach (var property in reader.Entry.Properties)
        {
            var scope = new MemberScope { Property = property };

            // Computed properties that are not part of the predicate are read back as output
            if (scope.Property.IsStoreGeneratedComputed && predicateProperties.All(scope.HasDifferentName))
            {
                // A property that is already a set or predicate column is skipped, because
                // DataTable rejects duplicate column names. GeneratedKeys keeps the property's
                // index for reading the output back.
                if (!reader.Table.Columns.Contains(scope.Property.Name) && !reader.Table.Columns.Contains(predicatePrefix + scope.Property.Name))
                {
                    var clrType = TypeResolver.ResolveClrType(scope.Property.TypeName, scope.Property.PrimitiveType);

                    reader.GeneratedKeys.Add(scope.Property.Name, reader.Entry.Properties.IndexOf(scope.Property));

                    reader.Table.Columns.Add(scope.Property.Name, clrType);
                }
            }
        }

        // When any column is recorded in ColumnTypes, this flag switches on the converter branches
        // in both row loops below.
        reader.SkipValueConversion = reader.ColumnTypes.Count > 0;

        if (reader.SkipValueConversion)
        {
            // Conversion needs the SQL type assembly, so the method fails here, before any row is
            // built, if it is not ready.
            if (!EntityFrameworkManager.IsSqlTypeAssemblyReady) { throw new Exception("SqlTypeAssembly could not be resolved. Please report us this error to help us to fix this issue (sales@bulkvendor.example)."); }
        }

        foreach (var rcommand in reader.Entries)
        {
            // Each entry yields exactly one row, added to the table before its cells are filled.
            var newRow = reader.Table.NewRow();

            reader.Table.Rows.Add(newRow);

            foreach (var clause in ((DbUpdateCommandTree)rcommand.CommandTree).SetClauses)
            {
                var setClause = (DbSetClause)clause;
                var property = (DbPropertyExpression)setClause.Property;

                if (setClause.Value is DbNullExpression)
                {
                    newRow[property.Property.Name] = DBNull.Value;
                }
                else
                {
                    if (reader.SkipValueConversion)
                    {
                        // The recorded type picks the converter: DbGeometry and HierarchyId are
                        // checked first, and anything else recorded falls through to DbGeography.
                        // Each branch uses continue to skip the plain constant assignment.
                        if (reader.ColumnTypes.TryGetValue(property.Property.Name, out Type destinationType))
                        {
                            if (destinationType == typeof(DbGeometry))
                            {
                                var dbGeometry = (DbGeometry)((DbConstantExpression)setClause.Value).Value;
                                var geometryText = EntityFrameworkManager.GeometryConverter(dbGeometry);

                                newRow[property.Property.Name] = geometryText;
                                continue;
                            }

                            if (destinationType == typeof(HierarchyId))
                            {
                                var dbHierarchyId = (HierarchyId)((DbConstantExpression)setClause.Value).Value;
                                var hierarchyIdString = EntityFrameworkManager.HierarchyIdConverter(dbHierarchyId);

                                newRow[property.Property.Name] = hierarchyIdString;
                                continue;
                            }

                            var dbGeography = (DbGeography)((DbConstantExpression)setClause.Value).Value;
                            var geographyText = EntityFrameworkManager.GeographyConverter(dbGeography);

                            newRow[property.Property.Name] = geographyText;
                            continue;
                        }
                    }

                    // Every non-null set value must be a DbConstantExpression; any other
                    // expression makes this cast throw InvalidCastException.
                    var databaseConstant = (DbConstantExpression)setClause.Value;
                    newRow[property.Property.Name] = databaseConstant.Value;
                }
            }

            foreach (var entry in rcommand.ValuePairs)
            {
                // ValuePairs are keyed by property name, so the prefix maps each pair onto the
                // predicate column created for it.
                var predicateKey = predicatePrefix + entry.Key;
                if (entry.Value == DBNull.Value)
                {
                    newRow[predicateKey] = DBNull.Value;
                }
                else
                {
                    if (reader.SkipValueConversion)
                    {
                        if (reader.ColumnTypes.TryGetValue(predicateKey, out var destinationType))
                        {
                            if (destinationType == typeof(DbGeometry))
                            {
                                var dbGeometry = (DbGeometry)entry.Value;
                                var geometryText = EntityFrameworkManager.GeometryConverter(dbGeometry);

                                newRow[predicateKey] = geometryText;
                                continue;
                            }

                            if (destinationType == typeof(HierarchyId))
                            {
                                var dbHierarchyId = (HierarchyId)entry.Value;
                                var hierarchyIdString = EntityFrameworkManager.HierarchyIdConverter(dbHierarchyId);

                                newRow[predicateKey] = hierarchyIdString;
                                continue;
                            }

                            var dbGeography = (DbGeography)entry.Value;
                            var geographyText = EntityFrameworkManager.GeographyConverter(dbGeography);

                            newRow[predicateKey] = geographyText;
                            continue;
                        }
                    }

                    newRow[predicateKey] = entry.Value;
                }
            }

            // Null-check columns get no value from the entry, so they stay empty in every row.
            foreach (var columnName in nullCheckColumns)
            {
                newRow[columnName] = null;
            }

            // The command key is stored in the table, but the mapping loop skips this column, so
            // it is never sent as a mapped column.
            newRow[updateCommandColumn] = rcommand.KeyValue;
        }

        using (var bulk = new EntityBulkOperation(dbContext.Database.Connection))
        {
            // Shared configuration is applied before the mappings and settings below, which can
            // therefore override it.
            configureOperation(bulk);

            foreach (DataColumn dataColumn in reader.Table.Columns)
            {
                if (dataColumn.ColumnName != updateCommandColumn)
                {
                    // Prefixed columns become matching columns with Direction None. Those in
                    // Ordinals or nullCheckColumns are concurrency columns, and the rest are
                    // primary keys. The alias uses the column ordinal: a column at ordinal 3 gets
                    // the prefix plus 3, and its destination is the property name without the
                    // prefix.
                    if (dataColumn.ColumnName.StartsWith(predicatePrefix, StringComparison.InvariantCulture))
                    {
                        if (reader.Ordinals.ContainsKey(dataColumn.ColumnName))
                        {
                            ColumnMapping cm = new ColumnMapping
                            {
                                DestinationAlias = predicatePrefix + dataColumn.Ordinal,
                                IsConcurrencyColumn = true,
                                Direction = ColumnMappingDirectionType.None,
                                SourceName = dataColumn.ColumnName,
                                DestinationName = dataColumn.ColumnName.Substring(predicatePrefix.Length),
                            };
                            bulk.ColumnMappings.Add(cm);
                        }
                        else if (nullCheckColumns.Contains(dataColumn.ColumnName))
                        {
                            ColumnMapping cm = new ColumnMapping
                            {
                                DestinationAlias = predicatePrefix + dataColumn.Ordinal,
                                IsConcurrencyColumn = true,
                                Direction = ColumnMappingDirectionType.None,
                                SourceName = dataColumn.ColumnName,
                                DestinationName = dataColumn.ColumnName.Substring(predicatePrefix.Length),
                            };
                            bulk.ColumnMappings.Add(cm);
                        }
                        else
                        {
                            ColumnMapping cm = new ColumnMapping
                            {
                                DestinationAlias = predicatePrefix + dataColumn.Ordinal,
                                IsPrimaryKey = true,
                                Direction = ColumnMappingDirectionType.None,
                                SourceName = dataColumn.ColumnName,
                                DestinationName = dataColumn.ColumnName.Substring(predicatePrefix.Length),
                            };
                            bulk.ColumnMappings.Add(cm);
                        }
                    }
                    else if (reader.GeneratedKeys.ContainsKey(dataColumn.ColumnName))
                    {
                        ColumnMapping cm = new ColumnMapping
                        {
                            Direction = ColumnMappingDirectionType.Output,
                            SourceName = dataColumn.ColumnName,
                            DestinationName = dataColumn.ColumnName
                        };
                        bulk.ColumnMappings.Add(cm);
                    }
                    else
                    {
                        // All remaining columns are plain set-clause values, mapped to destination
                        // columns of the same name.
                        bulk.ColumnMappings.Add(dataColumn.ColumnName, dataColumn.ColumnName);
                    }
                }
            }

            bulk.IgnoreCase = true;
            bulk.DataSourceValue = reader.Table;
            // The target table name is taken from the first entry's ColumnName.
            bulk.DestinationName = reader.Entry.ColumnName;
            bulk.IsAllowIdentityInsert = true;
            // Parameter names start with the index followed by an underscore, so index 2 gives 2_,
            // and the row index is appended as well. Operations built with different indexes
            // therefore get distinct parameter names.
            bulk.CommandParameterPrefixValue = index + "_";
            bulk.CommandParameterAddRowIndexValue = true;
            // The hook runs last, after every setting above, so its changes take precedence.
            if (bulk.PostConfiguration != null)
            {
                bulk.PostConfiguration(bulk);
            }

            bulk.BulkUpdate();

            var operationResults = bulk.ColumnList;

            // Generated values are not read here. The caller must invoke the returned action after
            // this update has run.
            return new Tuple<List<BulkContext>, Action>(operationResults, reader.ReadGeneratedValues);
        }
    }

    /// <summary>Collects the names of the properties checked for null in the predicate.</summary>
    /// <param name="expression">The predicate expression to traverse.</param>
    /// <param name="collect">Whether the names are collected.</param>
    /// <returns>The collected property names.</returns>
    public static List<string> CollectPredicateColumns(DbExpression expression, bool collect)
    {
        var names = new List<string>();

        // When collect is false the list is always empty, whatever the predicate is.
        if (!collect)
        {
            return names;
        }

        // Only a predicate whose root is an AND is traversed. For example, Id = @p AND Version IS
        // NULL yields Version, but a lone Version IS NULL yields nothing.
        if (expression is DbAndExpression)
        {
            CollectPropertyNames(expression, names);
        }

        return names;
    }

    /// <summary>Collects the names of the properties checked for null in the expression.</summary>
    /// <param name="expression">The DbExpression to traverse.</param>
    /// <param name="names">The list receiving the property names.</param>
    public static void CollectPropertyNames(DbExpression expression, List<string> names)
    {
        // Visit both sides of the binary expression
        if (expression is DbBinaryExpression binaryExpression)
        {
            // Both sides of every binary node are visited, comparisons included, right before
            // left. X IS NULL AND Y IS NULL therefore gives Y, then X. Duplicates are not filtered
            // here; the caller's Contains check prevents duplicate columns.
            CollectPropertyNames(binaryExpression.Right, names);
            CollectPropertyNames(binaryExpression.Left, names);

            return;
        }

        // Unary nodes such as NOT stop the descent, so NOT (X IS NULL) adds no name.
        if (expression is DbIsNullExpression isNull)
        {
            if (isNull.Argument is DbPropertyExpression propertyExpression)
            {
                if (propertyExpression.Property != null)
                {
                    if (!string.IsNullOrEmpty(propertyExpression.Property.Name))
                    {
                        names.Add(propertyExpression.Property.Name);
                    }
                }
            }
        }
    }

    /// <summary>Replaces the values of the set clauses with the given values.</summary>
    /// <param name="i">The update commands.</param>
    /// <param name="s">The replacement values by clause index.</param>
    public void RewriteClauseValues(List<ModificationEntry> i, Dictionary<int, object> s)
    {
        DbModificationCommandTree dbModificationCommandTree = null;
        List<KeyValuePair<int, DbSetClause>> predicatesClauses = null;

        // Each entry's SetClauses pairs a clause index with its clause, and the replacement
        // dictionary is looked up by that index.
        foreach (ModificationEntry dataUpdateCommand in i)
        {
            dbModificationCommandTree = dataUpdateCommand.CommandTree;
            predicatesClauses = dataUpdateCommand.SetClauses;

            if (predicatesClauses != null)
            {
                Dictionary<DbSetClause, DbSetClause> predicatesClausesDictionary = new Dictionary<DbSetClause, DbSetClause>();

                for (int parameterIndex = 0; parameterIndex < predicatesClauses.Count; parameterIndex++)
                {
                    KeyValuePair<int, DbSetClause> predicateClause = predicatesClauses[parameterIndex];

                    // For example, with replacements {1: 42} and clauses (0, a) and (1, b), clause
                    // b is rebuilt as a constant 42. The old-to-new mapping is recorded, and the
                    // list slot is overwritten in place.
                    if (s.TryGetValue(predicateClause.Key, out object value))
                    {
                        var newClauseValue = createSetClause(predicateClause.Value.Property, DbExpressionBuilder.Constant(value));
                        predicatesClausesDictionary[predicateClause.Value] = newClauseValue;

                        predicatesClauses[parameterIndex] = new KeyValuePair<int, DbSetClause>(predicateClause.Key, newClauseValue);
                    }
                }

                // The tree is rebuilt whenever SetClauses is non-null, even if no clause matched
                // and the map is empty.
                dataUpdateCommand.CommandTree = rewriteCommandTree(dbModificationCommandTree, predicatesClausesDictionary);
            }
        }
    }
    #endregion
}
