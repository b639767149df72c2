/*
 * Sorts the configured column mappings into the many column lists held on Context, then derives
 * further lists from them. ResolveColumnMappings wraps each mapping in one ColumnMappingState. It
 * files that same instance into lists by source kind, destination kind, audit mode, direction, key
 * flag and two case-sensitivity outcomes, so later reference checks see one object across several
 * lists. The other methods read those lists: some filter PendingBatch11, some merge lists while
 * skipping entries already present, and the audit builders create fresh states with suffixed
 * names. MergeInputColumns and ResolveColumnStagingFormulas read lists that ResolveColumnMappings
 * fills, and BuildMatchingColumns copies the list CollectStagingColumns fills, so those fillers
 * must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

namespace Z.BulkOperations
{
    public partial class BulkOperation
    {
        /// <summary>
        /// Throws before any work when a PendingBatch11 column is flagged by one of the
        /// AttributeFilter predicates. Because &amp;&amp; binds tighter than ||,
        /// HasNullDefaultError and HasNullUnknownDefaultError apply whatever DefaultValueResolution
        /// is; only HasDefaultValueError and HasUnknownDefaultError depend on the Null setting.
        /// </summary>
        void ValidateDefaultValueResolution()
        {
            if ((DefaultValueResolution == DefaultValueResolutionType.Null && Context.PendingBatch11.Any(AttributeFilter.Instance.HasDefaultValueError))
                || Context.PendingBatch11.Any(AttributeFilter.Instance.HasNullDefaultError))
            {
                throw new Exception(@"Oops! You have enabled default value resolution, but the current user doesn't have the right to view database default value. The minimum security required is ""GRANT VIEW DEFINITION"" to the SQL User.");
            }

            // Runs only after the permission check passes, so a column flagged by both checks gets
            // the first message.
            if ((DefaultValueResolution == DefaultValueResolutionType.Null && Context.PendingBatch11.Any(AttributeFilter.Instance.HasUnknownDefaultError))
                || Context.PendingBatch11.Any(AttributeFilter.Instance.HasNullUnknownDefaultError))
            {
                throw new Exception("Oops! You have enabled default value resolution, but it's currently impossible for the library to determine if the table have default value or not. It might be caused by security access.");
            }
        }

        /// <summary>
        /// Copies every PendingBatch11 entry into PendingBatch13, and into PendingBatch12 only when
        /// neither the schema column nor the mapping state is marked identity. For example, inputs
        /// A (schema identity) and B (plain) give PendingBatch13 = [A, B] and PendingBatch12 = [B].
        /// SchemaColumn is read without a null test, so each input must have one.
        /// </summary>
        void CollectInputColumns()
        {
            foreach (var columnInput in Context.PendingBatch11)
            {
                if (!columnInput.SchemaColumn.IsIdentity)
                {
                    if (!columnInput.IsIdentity)
                    {
                        Context.PendingBatch12.Add(columnInput);
                    }
                }
                Context.PendingBatch13.Add(columnInput);
            }
        }

        /// <summary>
        /// Builds one ColumnMappingState per entry in Context.ColumnMappings and adds that instance
        /// to every list it qualifies for. Lists are only appended to, never cleared here. Any
        /// exception inside the loop is caught and rethrown as a new Exception that carries it as
        /// InnerException.
        /// </summary>
        void ResolveColumnMappings()
        {
            ColumnMappingState columnInput = null;
            // success becomes true only after the whole loop finishes; the test after the catch
            // turns a captured exception into the wrapped one.
            var success = false;
            Exception exception = null;
            try
            {
                foreach (var columnMapping in Context.ColumnMappings)
                {
                    bool leftResult;
                    bool rightResult;

                    columnInput = new ColumnMappingState
                    {
                        Mapping = columnMapping,
                        Direction = columnMapping.Direction,
                        IsPrimaryKey = columnMapping.IsPrimaryKey,
                        IsIndexed = columnMapping.IsOptional,
                        ColumnName = columnMapping.DefaultValueSql
                    };
                    // Every state is added here unconditionally; ResolveColumnStagingFormulas
                    // later searches this list by Name and by SchemaColumn.
                    Context.PendingBatch36.Add(columnInput);

                    // A concurrency-flagged mapping sets Context.HasPrimaryKey and joins
                    // PendingBatch37. If it is also Input, it goes to PendingBatch10 and, unless
                    // read-only, to PendingBatch14. The direction branch below also adds it to
                    // PendingBatch11, so it can sit in PendingBatch10 and PendingBatch11 together.
                    if (columnMapping.IsConcurrencyFlag)
                    {
                        Context.HasPrimaryKey = true;
                        Context.PendingBatch37.Add(columnInput);

                        if (columnMapping.DirectionValue == ColumnMappingDirectionType.Input)
                        {
                            Context.PendingBatch10.Add(columnInput);

                            if (!columnMapping.IsReadOnly)
                            {
                                Context.PendingBatch14.Add(columnInput);
                            }
                        }
                    }

                    // Source kinds are tested in priority order and only the first match files the
                    // state: a non-empty name, then an ordinal other than -1, then lambda,
                    // constant and factory. A mapping with name "Id" and ordinal 0 goes to
                    // PendingBatch28 only. A mapping with none of these lands in no source list.
                    if (!string.IsNullOrEmpty(columnMapping.SourceNameValue))
                    {
                        Context.PendingBatch28.Add(columnInput);
                    }
                    else if (columnMapping.SourceOrdinalValue != -1)
                    {
                        Context.PendingBatch29.Add(columnInput);
                    }
                    else if (columnMapping.SourceLambda != null)
                    {
                        Context.PendingBatch27.Add(columnInput);
                    }
                    else if (columnMapping.SourceConstant != null)
                    {
                        Context.PendingBatch30.Add(columnInput);
                    }
                    else if (columnMapping.SourceFactory != null)
                    {
                        Context.PendingBatch31.Add(columnInput);
                    }

                    // Destination kind follows the same first-match priority with name, ordinal
                    // and lambda; -1 marks an unset ordinal.
                    if (!string.IsNullOrEmpty(columnMapping.DestinationNameValue))
                    {
                        Context.PendingBatch08.Add(columnInput);
                    }
                    else if (columnMapping.DestinationOrdinalValue != -1)
                    {
                        Context.PendingBatch09.Add(columnInput);
                    }
                    else if (columnMapping.DestinationLambda != null)
                    {
                        Context.PendingBatch07.Add(columnInput);
                    }

                    // Audit modes other than Exclude and Include add the state to neither list.
                    if (columnMapping.AuditModeValue == ColumnMappingAuditModeType.Exclude)
                    {
                        Context.PendingBatch03.Add(columnInput);
                    }
                    else if (columnMapping.AuditModeValue == ColumnMappingAuditModeType.Include)
                    {
                        Context.PendingBatch04.Add(columnInput);
                    }

                    // InputOutput and FormulaOutput each land in two lists. A direction matching
                    // none of the five branches is left out of all of them, including
                    // PendingBatch11, which the input-based methods read.
                    if (columnMapping.DirectionValue == ColumnMappingDirectionType.Input)
                    {
                        Context.PendingBatch11.Add(columnInput);
                    }
                    else if (columnMapping.DirectionValue == ColumnMappingDirectionType.Output)
                    {
                        Context.PendingBatch14.Add(columnInput);
                    }
                    else if (columnMapping.DirectionValue == ColumnMappingDirectionType.InputOutput)
                    {
                        Context.PendingBatch11.Add(columnInput);
                        Context.PendingBatch14.Add(columnInput);
                    }
                    else if (columnMapping.DirectionValue == ColumnMappingDirectionType.Formula)
                    {
                        Context.PendingBatch10.Add(columnInput);
                    }
                    else if (columnMapping.DirectionValue == ColumnMappingDirectionType.FormulaOutput)
                    {
                        Context.PendingBatch10.Add(columnInput);
                        Context.PendingBatch14.Add(columnInput);
                    }

                    if (columnMapping.CoalesceOnMergeUpdateFlag)
                    {
                        columnInput.IsFlagged = true;
                    }

                    if (columnMapping.CoalesceDestinationOnMergeUpdateFlag)
                    {
                        columnInput.IsDestinationFlagged = true;
                    }

                    if (columnMapping.IsPrimaryKeyFlag)
                    {
                        Context.PendingBatch23.Add(columnInput);
                    }

                    if (columnMapping.IsIdentityFlag)
                    {
                        columnInput.IsIdentity = true;
                    }

                    // Both outcomes start from Context.IsCompleted and Context.KeepIdentity and
                    // are replaced only for a non-Default CaseSensitive value. Sensitive makes
                    // both true, DestinationInsensitive only leftResult, SourceInsensitive only
                    // rightResult, and any other non-Default value makes both false.
                    leftResult = Context.IsCompleted;
                    rightResult = Context.KeepIdentity;

                    if (columnMapping.CaseSensitive != ColumnMappingCaseSensitiveType.Default)
                    {
                        leftResult = columnMapping.CaseSensitive == ColumnMappingCaseSensitiveType.Sensitive || columnMapping.CaseSensitive == ColumnMappingCaseSensitiveType.DestinationInsensitive;
                        rightResult = columnMapping.CaseSensitive == ColumnMappingCaseSensitiveType.Sensitive || columnMapping.CaseSensitive == ColumnMappingCaseSensitiveType.SourceInsensitive;
                    }

                    // The outcomes are kept on IsUnique and IsComputed, and each also places the
                    // state in one of a pair of lists: 26 or 25 for leftResult, 06 or 05 for
                    // rightResult.
                    columnInput.IsUnique = leftResult;
                    columnInput.IsComputed = rightResult;

                    if (leftResult)
                    {
                        Context.PendingBatch26.Add(columnInput);
                    }
                    else
                    {
                        Context.PendingBatch25.Add(columnInput);
                    }

                    if (rightResult)
                    {
                        Context.PendingBatch06.Add(columnInput);
                    }
                    else
                    {
                        Context.PendingBatch05.Add(columnInput);
                    }
                }
                success = true;
            }
            catch (Exception exc)
            {
                exception = exc;
            }

            if (!success)
            {
                throw new Exception(
                    "An error occured while resolving column mapping. See the inner exception for details.",
                    exception);
            }
        }

        /// <summary>
        /// Fills PendingBatch01 with new states whose TableName is built from the column name plus
        /// "_zzzdeleted". With IsAuditDisabled and IncludeAll, every target-table column not
        /// matched by name in PendingBatch03 gets an entry and the method returns. In all other
        /// cases only PendingBatch04 entries are copied.
        /// </summary>
        void BuildDeleteColumnMappings()
        {
            if (IsAuditDisabled)
            {
                if (AuditModeValue == AuditModeType.IncludeAll)
                {
                    foreach (var columnInformation in Context.TargetTable.Columns)
                    {
                        var columnInformation1 = columnInformation;
                        // Names are compared with ==, which is ordinal and case-sensitive: an
                        // excluded "Name" does not remove a table column "NAME".
                        if (!Context.PendingBatch03.Exists(p => p.SchemaColumn.Name == columnInformation1.Name))
                        {
                            Context.PendingBatch01.Add(new ColumnMappingState
                            {
                                SchemaColumn = columnInformation1,
                                DefaultValue = columnInformation1.Name,
                                DataType = columnInformation1.EscapedName,
                                Direction = ColumnMappingDirectionType.None,
                                TableName = Executor.BuildSubsetName(columnInformation1.Name + "_zzzdeleted"),
                                SchemaName = columnInformation1.FullTypeName
                            });
                        }
                    }
                    return;
                }
            }

            // Each copy keeps the included state's DefaultValue, DataType and SchemaName but
            // forces Direction to None; the states in PendingBatch04 themselves are not changed.
            foreach (var auditInclusion in Context.PendingBatch04)
            {
                Context.PendingBatch01.Add(new ColumnMappingState
                {
                    SchemaColumn = auditInclusion.SchemaColumn,
                    DefaultValue = auditInclusion.DefaultValue,
                    DataType = auditInclusion.DataType,
                    Direction = ColumnMappingDirectionType.None,
                    TableName = Executor.BuildSubsetName(auditInclusion.SchemaColumn.Name + "_zzzdeleted"),
                    SchemaName = auditInclusion.SchemaName
                });
            }
        }

        /// <summary>
        /// Same shape as the delete builder, but fills PendingBatch02 with "_zzzinserted" names
        /// and, in two of its paths, sets HasCheck from the primary-key flag. It has three exits:
        /// the IncludeAll table scan, a name-merged union when audit is disabled with another mode,
        /// and the PendingBatch14 copy when audit is enabled.
        /// </summary>
        void BuildInsertColumnMappings()
        {
            if (IsAuditDisabled)
            {
                if (AuditModeValue == AuditModeType.IncludeAll)
                {
                    foreach (var columnInformation in Context.TargetTable.Columns)
                    {
                        var columnInformation1 = columnInformation;
                        if (!Context.PendingBatch03.Exists(p => p.SchemaColumn.Name == columnInformation1.Name))
                        {
                            Context.PendingBatch02.Add(new ColumnMappingState
                            {
                                SchemaColumn = columnInformation1,
                                DefaultValue = columnInformation1.Name,
                                DataType = columnInformation1.EscapedName,
                                Direction = ColumnMappingDirectionType.None,
                                TableName = Executor.BuildSubsetName(columnInformation1.Name + "_zzzinserted"),
                                HasCheck = columnInformation1.IsPrimaryKey
                            });
                        }
                    }
                    return;
                }
            }

            // Reached only when IsAuditDisabled holds but the mode is not IncludeAll.
            if (IsAuditDisabled)
            {
                // Union drops duplicates under the type's default equality, and the second pass
                // removes repeated Names. First then takes the earliest match in union order,
                // which puts PendingBatch04 ahead of PendingBatch14. If A is in 04 and a different
                // state also named A is in 14, one entry results, with the 04 state's
                // SchemaColumn. Entries built here leave HasCheck unset.
                var listUnion = Context.PendingBatch04.Union(Context.PendingBatch14).Distinct().ToList();
                var listDistinctByName = listUnion.Select(p => p.Name).Distinct().ToList();

                foreach (var name in listDistinctByName)
                {
                    Context.PendingBatch02.Add(new ColumnMappingState
                    {
                        SchemaColumn = listUnion.First(p => p.Name == name).SchemaColumn,
                        DefaultValue = name,
                        DataType = Executor.BuildSubsetName(name),
                        Direction = ColumnMappingDirectionType.None,
                        TableName = Executor.BuildSubsetName(name + "_zzzinserted")
                    });
                }
                return;
            }

            // Reached when audit is enabled: each PendingBatch14 output becomes one entry named
            // from its SchemaColumn, so every output state needs one.
            foreach (var columnOutput in Context.PendingBatch14)
            {
                Context.PendingBatch02.Add(new ColumnMappingState
                {
                    SchemaColumn = columnOutput.SchemaColumn,
                    DefaultValue = columnOutput.SchemaColumn.Name,
                    DataType = Executor.BuildSubsetName(columnOutput.SchemaColumn.Name),
                    Direction = ColumnMappingDirectionType.None,
                    TableName = Executor.BuildSubsetName(columnOutput.SchemaColumn.Name + "_zzzinserted"),
                    HasCheck = columnOutput.IsPrimaryKey
                });
            }
        }

        /// <summary>
        /// The order is inputs, then primary keys, then formula columns. Primary keys are skipped
        /// when they are already inputs. Formula columns are skipped when they are already present.
        /// </summary>
        void MergeInputColumns()
        {
            // Inputs are appended without a duplicate test, and PendingBatch32 is not cleared
            // first, so it grows on each call.
            foreach (var columnInput in Context.PendingBatch11)
            {
                Context.PendingBatch32.Add(columnInput);
            }

            foreach (var columnInput in Context.PendingBatch23)
            {
                if (!Context.PendingBatch32.Contains(columnInput))
                {
                    Context.PendingBatch32.Add(columnInput);
                }
            }

            foreach (var columnInput in Context.PendingBatch10)
            {
                if (!Context.PendingBatch32.Contains(columnInput))
                {
                    Context.PendingBatch32.Add(columnInput);
                }
            }
        }

        /// <summary>
        /// Sets PendingBatch34 to a fresh copy of PendingBatch33 followed by extra columns not
        /// already present. When PendingBatch19, PendingBatch20 and PendingBatch10 are all empty
        /// and none of the three delete formula strings is set, it returns and leaves
        /// PendingBatch34 untouched. If any formula is set, PendingBatch11 inputs are appended
        /// instead. In every other case 19, 20 and 10 are appended in that order.
        /// </summary>
        void BuildMatchingColumns()
        {
            if (Context.PendingBatch19.Count <= 0)
            {
                if (Context.PendingBatch20.Count <= 0)
                {
                    if (Context.PendingBatch10.Count <= 0)
                    {
                        if (string.IsNullOrEmpty(DeleteMatchedAndFormula))
                        {
                            if (string.IsNullOrEmpty(DeleteStagingTableFilterFormula))
                            {
                                if (string.IsNullOrEmpty(DeletePrimaryKeyAndFormula)) return;
                            }
                        }

                        // For example, PendingBatch33 = [Id] and PendingBatch11 = [Id, Name], with
                        // DeleteMatchedAndFormula set, give PendingBatch34 = [Id, Name].
                        Context.PendingBatch34 = new List<ColumnMappingState>(Context.PendingBatch33);

                        foreach (var columnInput in Context.PendingBatch11)
                        {
                            if (!Context.PendingBatch34.Contains(columnInput))
                            {
                                Context.PendingBatch34.Add(columnInput);
                            }
                        }

                        return;
                    }
                }
            }

            // Copying into a new list keeps PendingBatch33 unchanged by the appends that follow.
            Context.PendingBatch34 = new List<ColumnMappingState>(Context.PendingBatch33);

            foreach (var columnInput in Context.PendingBatch19)
            {
                if (!Context.PendingBatch34.Contains(columnInput))
                {
                    Context.PendingBatch34.Add(columnInput);
                }
            }

            foreach (var columnInput in Context.PendingBatch20)
            {
                if (!Context.PendingBatch34.Contains(columnInput))
                {
                    Context.PendingBatch34.Add(columnInput);
                }
            }

            foreach (var columnInput in Context.PendingBatch10)
            {
                if (!Context.PendingBatch34.Contains(columnInput))
                {
                    Context.PendingBatch34.Add(columnInput);
                }
            }
        }

        /// <summary>
        /// Appends PendingBatch23 then PendingBatch37 to PendingBatch33 with no duplicate test, so
        /// a state in both appears twice. BuildMatchingColumns starts from a copy of
        /// PendingBatch33, so this must run before it for these columns to count.
        /// </summary>
        void CollectStagingColumns()
        {
            foreach (var columnPrimaryKey in Context.PendingBatch23)
            {
                Context.PendingBatch33.Add(columnPrimaryKey);
            }

            foreach (var columnInput in Context.PendingBatch37)
            {
                Context.PendingBatch33.Add(columnInput);
            }
        }

        /// <summary>
        /// Acts only when AutoTruncate is explicitly true; null and false both leave every input as
        /// is. Each PendingBatch11 state gets IsForeignKey set even without Metadata or
        /// SchemaColumn. Only the four character types then get Metadata.AutoTruncate and a
        /// MaxLength taken from SchemaColumn.Size.
        /// </summary>
        void ApplyAutoTruncate()
        {
            if (AutoTruncate.HasValue)
            {
                if (AutoTruncate.Value)
                {
                    foreach (var columnInput in Context.PendingBatch11)
                    {
                        columnInput.IsForeignKey = true;

                        if (columnInput.Metadata != null)
                        {
                            if (columnInput.SchemaColumn != null)
                            {
                                // The stored DbType is read as a SqlDbType value; any type outside
                                // the four character cases matches nothing and leaves Metadata
                                // unchanged.
                                var dbType = (System.Data.SqlDbType)columnInput.SchemaColumn.DbType;

                                switch (dbType)
                                {
                                    case System.Data.SqlDbType.Char:
                                    case System.Data.SqlDbType.VarChar:
                                        columnInput.Metadata.AutoTruncate = true;
                                        columnInput.Metadata.MaxLength = columnInput.SchemaColumn.Size;
                                        break;

                                    // Unicode types get the same settings: MaxLength is Size
                                    // exactly as stored, with no conversion between bytes and
                                    // characters here.
                                    case System.Data.SqlDbType.NChar:
                                    case System.Data.SqlDbType.NVarChar:
                                        columnInput.Metadata.AutoTruncate = true;
                                        columnInput.Metadata.MaxLength = columnInput.SchemaColumn.Size;
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores in Context.IsCancelled whether default-value handling applies. It is true when
        /// resolution is Null, and otherwise true if any mapping in ColumnMappings has a non-null
        /// DefaultValueSql. An empty DefaultValueSql still counts, since only null is tested. For
        /// example, resolution not Null and one mapping with DefaultValueSql "0" give true.
        /// </summary>
        void ResolveDefaultValueFlag()
        {
            var insertIfNotExists = DefaultValueResolutionValue == DefaultValueResolutionType.Null;

            if (insertIfNotExists == false)
            {
                if (ColumnMappings.Any(p => p.DefaultValueSql != null))
                {
                    insertIfNotExists = true;
                }
            }

            Context.IsCancelled = insertIfNotExists;
        }

        /// <summary>
        /// Fills PendingBatch35 from PendingBatch11 with inputs that are neither schema identity
        /// nor mapping identity; primary-key inputs are kept only when IsPartitioned is true. For
        /// example, key Id (not identity) and column Name give [Name] normally and [Id, Name] when
        /// partitioned.
        /// </summary>
        void CollectIdentityFreeColumns()
        {
            foreach (var columnInput in Context.PendingBatch11)
            {
                if (columnInput.IsPrimaryKey)
                {
                    if (!IsPartitioned)
                    {
                        continue;
                    }
                }
                if (!columnInput.SchemaColumn.IsIdentity)
                {
                    if (!columnInput.IsIdentity)
                    {
                        Context.PendingBatch35.Add(columnInput);
                    }
                }
            }
        }

        /// <summary>
        /// The Has* helpers return true only for a non-null collection with at least one item, so
        /// null and empty collections are treated alike.
        /// </summary>
        bool HasCoalesceDestinationNames()
        {
            if (CoalesceDestinationOnSynchronizeUpdateNames != null)
            {
                if (CoalesceDestinationOnSynchronizeUpdateNames.Count > 0) return true;
            }

            return false;
        }

        /// <summary>
        /// Same null-or-empty test, applied to CoalesceOnSynchronizeUpdateNames.
        /// </summary>
        bool HasCoalesceNames()
        {
            if (CoalesceOnSynchronizeUpdateNames != null)
            {
                if (CoalesceOnSynchronizeUpdateNames.Count > 0) return true;
            }

            return false;
        }

        /// <summary>
        /// Same null-or-empty test, applied to IgnoreColumnOutputNames.
        /// </summary>
        bool HasIgnoreColumnOutputNames()
        {
            if (IgnoreColumnOutputNames != null)
            {
                if (IgnoreColumnOutputNames.Count > 0) return true;
            }

            return false;
        }

        /// <summary>
        /// For each name in ColumnStagingTableFormulaNames, mappings already in PendingBatch36 with
        /// that Name are added to PendingBatch10. Otherwise the column is resolved from the table
        /// and a new Input state is created. The name is remapped through ColumnNameMap only for
        /// the lookup; the unmapped name is used for the metadata and the PendingBatch36 Name test.
        /// Any failure is rethrown wrapped with a generic message.
        /// </summary>
        void ResolveColumnStagingFormulas()
        {
            Column columnInformation = null;
            var success = false;
            Exception exception = null;
            try
            {
                foreach (var columnStagingTableFormulaName in ColumnStagingTableFormulaNames)
                {
                    if (!Context.PendingBatch36.Any(p => p.Name == columnStagingTableFormulaName))
                    {
                        var name = columnStagingTableFormulaName;

                        if (ColumnNameMap != null)
                        {
                            if (ColumnNameMap.ContainsKey(name))
                            {
                                name = ColumnNameMap[name];
                            }
                        }
                        // ResolveColumn receives Context.KeepIdentity and IgnoreCase. In batch
                        // mode a failure for this name is swallowed and the loop moves on;
                        // otherwise it reaches the outer wrapper.
                        try
                        {
                            columnInformation = ResolveColumn(name, Context.KeepIdentity, IgnoreCase, false);
                            var columnInput = new ColumnMappingState
                            {
                                Metadata = Context.SchemaProvider.CreateMetadata(columnStagingTableFormulaName),
                                SchemaColumn = columnInformation,
                                Direction = ColumnMappingDirectionType.Input
                            };
                            // Set after construction because each field depends on SchemaColumn
                            // from the initializer; TableName reuses the escaped name just stored
                            // in DataType.
                            columnInput.DefaultValue = columnInput.SchemaColumn.Name;
                            columnInput.DataType = columnInput.SchemaColumn.EscapedName;
                            columnInput.TableName = columnInput.DataType;
                            columnInput.SchemaName = columnInput.SchemaColumn.FullTypeName;

                            // Compares SchemaColumn by reference. When another state already maps
                            // the same resolved column, for example because ColumnNameMap
                            // redirected the name, the new state is dropped and nothing reaches
                            // PendingBatch10.
                            if (!Context.PendingBatch36.Any(p => p.SchemaColumn == columnInput.SchemaColumn))
                            {
                                Context.PendingBatch36.Add(columnInput);
                                Context.PendingBatch10.Add(columnInput);
                            }
                        }
                        catch
                        {
                            if (!IsBatchMode) throw;
                        }
                    }
                    else
                    {
                        // Every state sharing the name is added, without checking whether
                        // PendingBatch10 already holds it.
                        foreach (var columnInput in Context.PendingBatch36.Where(p => p.Name == columnStagingTableFormulaName))
                        {
                            Context.PendingBatch10.Add(columnInput);
                        }
                    }
                }
                success = true;
            }
            catch (Exception exc)
            {
                exception = exc;
            }

            if (!success)
            {
                throw new Exception(
                    "An error occured while resolving ColumnInput expression or name. See the inner exception for details.",
                    exception);
            }
        }

        /// <summary>
        /// Same null-or-empty test, applied to ColumnStagingTableFormulaNames.
        /// </summary>
        bool HasColumnStagingFormulaNames()
        {
            if (ColumnStagingTableFormulaNames != null)
            {
                if (ColumnStagingTableFormulaNames.Count > 0) return true;
            }

            return false;
        }

        /// <summary>
        /// Same null-or-empty test, applied to IgnoreOnDeleteMatchedAndConditionNames.
        /// </summary>
        bool HasIgnoreOnDeleteMatchedAndConditionNames()
        {
            if (IgnoreOnDeleteMatchedAndConditionNames != null)
            {
                if (IgnoreOnDeleteMatchedAndConditionNames.Count > 0) return true;
            }

            return false;
        }

        /// <summary>
        /// Same null-or-empty test, applied to IgnoreOnDeleteMatchedAndOneNotConditionNames.
        /// </summary>
        bool HasIgnoreOnDeleteMatchedAndOneNotConditionNames()
        {
            if (IgnoreOnDeleteMatchedAndOneNotConditionNames != null)
            {
                if (IgnoreOnDeleteMatchedAndOneNotConditionNames.Count > 0) return true;
            }

            return false;
        }
    }
}
