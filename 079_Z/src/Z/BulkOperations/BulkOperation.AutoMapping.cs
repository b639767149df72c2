/*
 * Builds the column mappings between a data source and the target table, either by column name, by
 * names read from the source's own schema, or by position, and sorts each mapping into the
 * `PendingBatchNN` lists on `Context`. Each mapping is a `ColumnMappingState` that holds a value
 * accessor for the source and the resolved target schema column. `Context` is the only shared
 * state: every `AutoMap` method reads `SchemaProvider` and `TargetTable` and adds to the same
 * lists. When `AutoMapColumnBuilder` is set, `AutoMapByName` passes each new mapping to
 * `ApplyColumnMapping`, which routes it into more lists by source kind, destination kind, audit
 * mode, direction, flags and case sensitivity. The file also holds range checks for the batch
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Z.BulkOperations.Internal.InformationSchema;

// ReSharper disable once CheckNamespace
namespace Z.BulkOperations
{
    /// <summary>
    ///     A base object allowing to interact and configure a bulk operation.
    /// </summary>
    public partial class BulkOperation : IDisposable
    {
        #region Internal Method

        /// <summary>
        /// Only `DataTableCursor`, `RowListCursor` and `ReaderCursor` sources give names. Any other
        /// provider, or a row list with no rows, returns an empty list.
        /// </summary>
        private List<string> GetSourceColumnNames()
        {
            List<string> list = new List<string>();
            var source = Context.SchemaProvider;

            if (source is DataTableCursor)
            {
                var table = ((DataTableCursor)source).Table;

                for (var i = 0; i < table.Columns.Count; i++)
                {
                    list.Add(table.Columns[i].ColumnName);
                }
            }
            else if (source is RowListCursor)
            {
                // Column names come from the table of the first row, so every row in the list is
                // read through that table's column set.
                var firstRow = ((RowListCursor)source).Rows.FirstOrDefault();

                if (firstRow != null)
                {
                    var table = firstRow.Table;

                    for (var i = 0; i < table.Columns.Count; i++)
                    {
                        list.Add(table.Columns[i].ColumnName);
                    }
                }
            }
            else if (source is ReaderCursor)
            {
                var data = ((ReaderCursor)source).Reader;

                for (var i = 0; i < data.FieldCount; i++)
                {
                    list.Add(data.GetName(i));
                }
            }

            return list;
        }

        /// <summary>
        /// Walks `PendingBatch36` in order, filtered by `AttributeFilter.Instance.IsFlagSet`, and
        /// picks the first mapping that is an identity either by its own flag or by its schema
        /// column. It adds only that one to `PendingBatch14`, and only if it isn't there yet. If
        /// nothing matches, nothing is added.
        /// </summary>
        private void AddFirstIdentityColumn()
        {
            foreach (var mapping in Context.PendingBatch36.Where(AttributeFilter.Instance.IsFlagSet))
            {
                if (!mapping.IsIdentity && (mapping.SchemaColumn == null || !mapping.SchemaColumn.IsIdentity))
                {
                    continue;
                }

                if (!Context.PendingBatch14.Contains(mapping))
                {
                    Context.PendingBatch14.Add(mapping);
                }

                break;
            }
        }

        /// <summary>
        /// AutoMapIdentityNameValue wins over IdentityColumnExpression when both are set. Names are
        /// split on ";" with empty entries dropped, so "Id;;Code;" yields ["Id", "Code"].
        /// </summary>
        private List<string> GetIdentityColumnNames()
        {
            var identityNames = new List<string>();

            if (!String.IsNullOrEmpty(AutoMapIdentityNameValue))
            {
                identityNames = AutoMapIdentityNameValue.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            else if (IdentityColumnExpression != null)
            {
                // Each member named in the expression gives one column name, in the order
                // `GetMembers` returns them.
                var splits = ExpressionEvaluator.GetMembers(IdentityColumnExpression);
                identityNames = splits.Select(s => s.Name).ToList();
            }
            return identityNames;
        }

        /// <summary>
        /// Matches the names read from the source schema against the target table. Each match gets
        /// a key accessor and goes into both `PendingBatch36` and `PendingBatch11`, with no key or
        /// identity detection. An empty source name list leaves `success` false, so the method
        /// throws with a null inner exception.
        /// </summary>
        private void AutoMapByIndexerName()
        {
            var success = false;
            Exception innerException = null;

            try
            {
                var sourceNames = GetSourceColumnNames();

                // `UseNameMatching` picks which dictionary a source name must be a key of. A name
                // missing from the chosen one is skipped without error.
                var columnLookup = UseNameMatching ? Context.TargetTable.ByQuoted : Context.TargetTable.ByUnquoted;
                if (sourceNames.Count > 0)
                {
                    foreach (string sourceName in sourceNames)
                    {
                        if (columnLookup.ContainsKey(sourceName))
                        {
                            // The column is resolved with `Context.KeepIdentity`, `IgnoreCase` and
                            // false. A failure here lands in the catch and is wrapped below.
                            var column = ResolveColumn(sourceName, Context.KeepIdentity, IgnoreCase, false);

                            var columnMapping = new ColumnMappingState
                            {
                                Metadata = Context.SchemaProvider.CreateKeyAccessor(sourceName),
                                SchemaColumn = column,
                                DefaultValue = column.Name,
                                DataType = column.EscapedName,
                                TableName = column.EscapedName,
                                SchemaName = column.FullTypeName
                            };

                            Context.PendingBatch36.Add(columnMapping);
                            Context.PendingBatch11.Add(columnMapping);
                        }
                    }

                    success = true;
                }
            }
            catch (Exception exception)
            {
                innerException = exception;
            }

            // Whether the cause was an exception or an empty list, the caller sees one wrapped
            // exception.
            if (!success)
            {
                throw new Exception("An error occured while resolving AutoMap.ByIndexerName. See the inner exception for details.", innerException);
            }
        }

        /// <summary>
        /// AutoMapKeyNameValue wins over MatchColumnExpression when both are set, split the same way
        /// as the identity names.
        /// </summary>
        private List<string> GetMatchColumnNames()
        {
            var matchNames = new List<string>();

            if (!String.IsNullOrEmpty(AutoMapKeyNameValue))
            {
                matchNames = AutoMapKeyNameValue.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            else if (MatchColumnExpression != null)
            {
                var splits = ExpressionEvaluator.GetMembers(MatchColumnExpression);
                matchNames = splits.Select(s => s.Name).ToList();
            }
            return matchNames;
        }

        /// <summary>
        /// Fills a new `ColumnMapping` for the column through `AutoMapColumnBuilder`, stores it on
        /// the state, then routes the state into lists by what the builder set.
        /// </summary>
        private void ApplyColumnMapping(string column, ColumnMappingState mapping)
        {
            var columnMapping = new ColumnMapping(column);

            AutoMapColumnBuilder(column, columnMapping);

            // Pass information to mapping
            mapping.Mapping = columnMapping;

            // A concurrency column also marks `Context.HasPrimaryKey`. For Input direction it
            // joins `PendingBatch10`, and it joins `PendingBatch14` unless it is read-only or
            // already in `PendingBatch31`.
            if (columnMapping.IsConcurrencyFlag)
            {
                Context.HasPrimaryKey = true;
                Context.PendingBatch37.Add(mapping);

                if (columnMapping.DirectionValue == ColumnMappingDirectionType.Input)
                {
                    Context.PendingBatch10.Add(mapping);

                    if (!columnMapping.IsReadOnly && !Context.PendingBatch31.Contains(mapping))
                    {
                        Context.PendingBatch14.Add(mapping);
                    }
                }
            }

            // Only the first source kind that is set counts, in this order: name, ordinal (where
            // -1 means unset), lambda, constant, factory. For example, a builder that sets both a
            // source name and a constant puts the mapping only in `PendingBatch28`.
            if (!String.IsNullOrEmpty(columnMapping.SourceNameValue))
            {
                Context.PendingBatch28.Add(mapping);
            }
            else if (columnMapping.SourceOrdinalValue != -1)
            {
                Context.PendingBatch29.Add(mapping);
            }
            else if (columnMapping.SourceLambda != null)
            {
                Context.PendingBatch27.Add(mapping);
            }
            else if (columnMapping.SourceConstant != null)
            {
                Context.PendingBatch30.Add(mapping);
            }
            else if (columnMapping.SourceFactory != null)
            {
                if (!Context.PendingBatch31.Contains(mapping))
                {
                    Context.PendingBatch31.Add(mapping);
                }
            }

            // Destination works the same way with name, ordinal and lambda. If none of them is
            // set, no destination list gets the mapping.
            if (!String.IsNullOrEmpty(columnMapping.DestinationNameValue))
            {
                Context.PendingBatch08.Add(mapping);
            }
            else if (columnMapping.DestinationOrdinalValue != -1)
            {
                Context.PendingBatch09.Add(mapping);
            }
            else if (columnMapping.DestinationLambda != null)
            {
                Context.PendingBatch07.Add(mapping);
            }

            // Any audit mode other than Exclude or Include adds nothing.
            if (columnMapping.AuditModeValue == ColumnMappingAuditModeType.Exclude)
            {
                Context.PendingBatch03.Add(mapping);
            }
            else if (columnMapping.AuditModeValue == ColumnMappingAuditModeType.Include)
            {
                Context.PendingBatch04.Add(mapping);
            }

            // Destination Direction
            if (columnMapping.DirectionValue == ColumnMappingDirectionType.Output)
            {
                if (!Context.PendingBatch14.Contains(mapping))
                {
                    Context.PendingBatch14.Add(mapping);
                }
            }
            else if (columnMapping.DirectionValue == ColumnMappingDirectionType.InputOutput)
            {
                if (!Context.PendingBatch14.Contains(mapping))
                {
                    Context.PendingBatch14.Add(mapping);
                }
            }
            else if (columnMapping.DirectionValue == ColumnMappingDirectionType.Formula)
            {
                Context.PendingBatch10.Add(mapping);
            }
            else if (columnMapping.DirectionValue == ColumnMappingDirectionType.FormulaOutput)
            {
                Context.PendingBatch10.Add(mapping);
                if (!Context.PendingBatch14.Contains(mapping))
                {
                    Context.PendingBatch14.Add(mapping);
                }
            }

            if (columnMapping.CoalesceOnMergeUpdateFlag)
            {
                mapping.IsFlagged = true;
            }

            if (columnMapping.CoalesceDestinationOnMergeUpdateFlag)
            {
                mapping.IsDestinationFlagged = true;
            }

            if (columnMapping.IsPrimaryKeyFlag)
            {
                Context.PendingBatch23.Add(mapping);
            }

            if (columnMapping.IsIdentityFlag)
            {
                mapping.IsIdentity = true;
            }

            // The defaults come from `Context.IsCompleted` and `Context.KeepIdentity`, and apply
            // only while `CaseSensitive` is None.
            var matchCaseSensitive = Context.IsCompleted;
            var matchIncaseSensitive = Context.KeepIdentity;

            if (columnMapping.CaseSensitive != ColumnMappingCaseSensitiveType.None)
            {
                // Sensitive sets both flags. DestinationInsensitive sets only the first,
                // SourceInsensitive only the second. For example, SourceInsensitive gives false
                // and true, so the mapping goes to `PendingBatch25` and `PendingBatch06`.
                matchCaseSensitive = columnMapping.CaseSensitive == ColumnMappingCaseSensitiveType.Sensitive || columnMapping.CaseSensitive == ColumnMappingCaseSensitiveType.DestinationInsensitive;
                matchIncaseSensitive = columnMapping.CaseSensitive == ColumnMappingCaseSensitiveType.Sensitive || columnMapping.CaseSensitive == ColumnMappingCaseSensitiveType.SourceInsensitive;
            }

            // Each flag is stored on the state and also decides which list of its pair, one or the
            // other, the mapping joins.
            mapping.IsUnique = matchCaseSensitive;
            mapping.IsComputed = matchIncaseSensitive;

            if (matchCaseSensitive)
            {
                Context.PendingBatch26.Add(mapping);
            }
            else
            {
                Context.PendingBatch25.Add(mapping);
            }

            if (matchIncaseSensitive)
            {
                Context.PendingBatch06.Add(mapping);
            }
            else
            {
                Context.PendingBatch05.Add(mapping);
            }
        }

        /// <summary>
        /// Maps each name from `GetColumnNames` that the target lookup contains. It marks key and
        /// identity columns from the configured names, optionally runs the column builder, and
        /// leaves some columns out of `PendingBatch11`. No names, or any exception, ends in the
        /// wrapped exception below.
        /// </summary>
        private void AutoMapByName()
        {
            var success = false;
            Exception innerException = null;

            try
            {
                var columnNames = GetColumnNames();
                var matchNames = GetMatchColumnNames();
                var identityNames = GetIdentityColumnNames();

                var columnLookup = UseNameMatching ? Context.TargetTable.ByQuoted : Context.TargetTable.ByUnquoted;
                if (columnNames.Count > 0)
                {
                    foreach (string columnName in columnNames)
                    {
                        if (columnLookup.ContainsKey(columnName))
                        {
                            var column = ResolveColumn(columnName, Context.KeepIdentity, IgnoreCase, false);

                            var columnInfo = new ColumnMappingState
                            {
                                Metadata = Context.SchemaProvider.CreatePathAccessor(columnName),
                                SchemaColumn = column,
                                DefaultValue = column.Name,
                                DataType = column.EscapedName,
                                TableName = column.EscapedName,
                                SchemaName = column.FullTypeName,
                                IsNullable = true
                            };

                            // With a AutoMapValueFactoryValue the accessor is wrapped so values pass through
                            // the converter, and the mapping joins PendingBatch31.
                            if (AutoMapValueFactoryValue != null)
                            {
                                columnInfo.Metadata = new ConstantAccessor2(columnName, AutoMapValueFactoryValue, columnInfo.Metadata);
                                Context.PendingBatch31.Add(columnInfo);
                            }

                            if (matchNames.Count > 0)
                            {
                                // Source names are always compared. Only when the names came from
                                // `AutoMapKeyNameValue` is the resolved column's `Name` also
                                // checked, against both the split list and the whole unsplit
                                // string. Names taken from `MatchColumnExpression` only match
                                // source names.
                                if (matchNames.Contains(columnName) || (!String.IsNullOrEmpty(AutoMapKeyNameValue) && (matchNames.Contains(column.Name) || AutoMapKeyNameValue == column.Name)))
                                {
                                    columnInfo.IsPrimaryKey = true;
                                }
                            }

                            if (identityNames.Count > 0)
                            {
                                // Identity uses the same two-way test against
                                // `AutoMapIdentityNameValue`.
                                if (identityNames.Contains(columnName) || (!String.IsNullOrEmpty(AutoMapIdentityNameValue) && (identityNames.Contains(column.Name) || AutoMapIdentityNameValue == column.Name)))
                                {
                                    columnInfo.IsIdentity = true;
                                }
                            }

                            if (columnInfo.IsPrimaryKey)
                            {
                                Context.PendingBatch23.Add(columnInfo);
                            }

                            // The mapping joins `PendingBatch36`, and `PendingBatch23` if it is a
                            // key, before the builder runs. Both of those lists also hold the
                            // Timestamp and output-only columns skipped below.
                            Context.PendingBatch36.Add(columnInfo);

                            if (AutoMapColumnBuilder != null)
                            {
                                ApplyColumnMapping(columnName, columnInfo);
                            }

                            // Exclude Timestamp/RowVersion columns
                            if (column.DbType != null && column.DbType.ToString() == "Timestamp" && (this.ProviderValue == ProviderType.GlimpseSqlServer || this.ProviderValue == ProviderType.MiniProfilerSqlServer || this.ProviderValue == ProviderType.HibernatingRhinosAppenderSqlServer || this.ProviderValue == ProviderType.SqlServer))
                            {
                                continue;
                            }

                            // Exclude Column used for Output only
                            if (columnInfo.Direction != ColumnMappingDirectionType.Output && columnInfo.Direction != ColumnMappingDirectionType.Formula)
                            {
                                Context.PendingBatch11.Add(columnInfo);
                            }
                        }
                    }

                    success = true;
                }
            }
            catch (Exception exception)
            {
                innerException = exception;
            }

            if (!success)
            {
                throw new Exception("An error occured while resolving AutoMap.ByName. See the inner exception for details.", innerException);
            }
        }

        /// <summary>
        /// Pairs source field indexes with target columns by position, in target column order.
        /// </summary>
        private void AutoMapByOrdinal()
        {
            var success = false;
            Exception innerException = null;

            try
            {
                var source = Context.SchemaProvider;

                // A row list with no rows makes `First()` throw, and the catch wraps it. An
                // unknown provider gives -1, which leaves `success` false and throws with a null
                // inner exception.
                var columnCount = source is DataTableCursor ? ((DataTableCursor)source).Table.Columns.Count
                    : source is ReaderCursor ? ((ReaderCursor)source).Reader.FieldCount
                    : source is RowListCursor ? ((RowListCursor)source).Rows.First().Table.Columns.Count
                    : source is IDataReader ? ((IDataReader)source).FieldCount
                    : -1;

                if (columnCount != -1)
                {
                    var matchCount = 0;
                    // The loop stops once every source field is paired. Source fields beyond the
                    // number of target columns stay unmapped. A source with zero fields maps
                    // nothing but still succeeds.
                    for (var i = 0; i < Context.TargetTable.Columns.Count; i++)
                    {
                        if (matchCount == columnCount)
                        {
                            break;
                        }

                        var destinationType = Context.TargetTable.Columns[i];

                        // Exclude Identity from Bulk Insert
                        if (ActionType != BulkOperationActionType.Insert || !destinationType.IsIdentity)
                        {
                            var columnInfo = new ColumnMappingState
                            {
                                Metadata = source.CreateIndexAccessor(matchCount),
                                SchemaColumn = destinationType,
                                DefaultValue = destinationType.Name,
                                DataType = destinationType.EscapedName,
                                TableName = destinationType.EscapedName,
                                SchemaName = destinationType.FullTypeName,
                                IsNullable = true
                            };

                            Context.PendingBatch36.Add(columnInfo);
                            Context.PendingBatch11.Add(columnInfo);

                            matchCount++;
                        }
                    }

                    success = true;
                }
            }
            catch (Exception exception)
            {
                innerException = exception;
            }

            if (!success)
            {
                throw new Exception("An error occured while resolving AutoMap.ByOrdinal. See the inner exception for details.", innerException);
            }
        }

        private void ValidateBatchDelayInterval()
        {
            if (BatchDelayIntervalValue < 0)
            {
                throw new Exception("Invalid BatchDelayInterval value. The value must be greater than or equal to Zero.");
            }
        }

        private void ValidateBatchSize()
        {
            // Both ends are inclusive, so 0 and 1000000 pass and 1000001 throws.
            if (BatchSizeValue < 0 || BatchSizeValue > 1000000)
            {
                throw new Exception("Invalid BatchSize value. The value must be greater than or equal to Zero and less or equal to one million.");
            }
        }

        private void ValidateBatchTimeout()
        {
            // The timeout check reads `ConnectionTimeoutSeconds`, and a negative value throws.
            if (ConnectionTimeoutSeconds < 0)
            {
                throw new Exception("Invalid BatchTimeout value. The value must be greater than or equal to Zero.");
            }
        }

        private bool HasIgnoreColumnOutputExpression()
        {
            return IgnoreColumnOutputLambda != null;
        }
        #endregion
    }
}
