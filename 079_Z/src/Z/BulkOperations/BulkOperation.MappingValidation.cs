/*
 * Resolves and validates the column mappings of a bulk operation before any data moves.
 * CollectColumnMappings gathers every user mapping into Context.ColumnMappings. The resolvers then
 * walk the Context.PendingBatch collections and attach to each shared mapping group an accessor
 * (Metadata) that reads its source value by expression, name, ordinal, constant or factory, or
 * fill in destination schema details for ordinal destinations. The validators read the fields
 * those resolvers set: ValidateDestinationResolved checks SchemaColumn and
 * ValidateSourceNameMappings checks Metadata, so each resolver must run before the check that
 * depends on it. Most resolvers and range checks catch any failure and rethrow a wrapper that
 * keeps the original as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Z.BulkOperations.Internal;

namespace Z.BulkOperations;

public partial class BulkOperation : IDisposable
{
    #region ValidateMapping

    /// <summary>
    /// For each group in PendingBatch09, looks up the target table column at the mapping's
    /// DestinationOrdinal. It copies that column's Name into DefaultValue, its EscapedName into
    /// DataType and its FullTypeName into SchemaName. Any failure, including an ordinal with no
    /// column, is rethrown as an InvalidOperationException with the original as inner.
    /// </summary>
    private void ResolveOrdinalMappings()
    {
        // The flag becomes true only after the whole loop finishes, so any throw leaves it false
        // and triggers the wrapping throw below; the other methods here use the same pattern.
        var success = false;
        Exception innerException = null;
        try
        {
            foreach (var columnMappingGroup in Context.PendingBatch09)
            {
                columnMappingGroup.SchemaColumn = Context.TargetTable.Columns[columnMappingGroup.Mapping.DestinationOrdinal];
                columnMappingGroup.DefaultValue = columnMappingGroup.SchemaColumn.Name;
                columnMappingGroup.DataType = columnMappingGroup.SchemaColumn.EscapedName;
                // The alias wins only when it is non-empty. For example, an alias of "" or null
                // falls back to the escaped name already stored in DataType, which is why DataType
                // must be set first.
                columnMappingGroup.TableName = string.IsNullOrEmpty(columnMappingGroup.Mapping.DestinationAliasValue) ? columnMappingGroup.DataType : columnMappingGroup.Mapping.DestinationAliasValue;
                columnMappingGroup.SchemaName = columnMappingGroup.SchemaColumn.FullTypeName;
            }
            success = true;
        }
        catch (Exception ex)
        {
            innerException = ex;
        }

        if (!success)
        {
            throw new InvalidOperationException("An error occured while resolving mapping by ordinal. See the inner exception for details.", innerException);
        }
    }

    /// <summary>
    /// Rejects two groups in PendingBatch36 that write to the same DefaultValue when each has an
    /// Input, InputOutput or Formula direction. Groups with any other direction are not recorded,
    /// so they may share a destination. The HashSet uses the default case-sensitive comparer, so
    /// "Id" and "ID" both pass.
    /// </summary>
    private void ValidateDestinationMappings()
    {
        var success = false;
        var hasMapping = false;

        Exception innerException = null;
        try
        {
            var checkDict = new HashSet<string>();
            foreach (var columnMappingGroup in Context.PendingBatch36)
            {
                // This is overwritten on every iteration, so after a failure it reflects the group
                // that threw. It only decides whether "; Mapping=" is appended to the outer
                // message.
                hasMapping = columnMappingGroup.Mapping is not null && columnMappingGroup.Mapping.IsComputed;

                if (columnMappingGroup.Direction == ColumnMappingDirectionType.Input ||
                    columnMappingGroup.Direction == ColumnMappingDirectionType.InputOutput ||
                    columnMappingGroup.Direction == ColumnMappingDirectionType.Formula)
                {
                    if (checkDict.Contains(columnMappingGroup.DefaultValue))
                    {
                        throw new Exception($"The following destination column is mapped more than once: '{columnMappingGroup.DefaultValue}'.");
                    }

                    checkDict.Add(columnMappingGroup.DefaultValue);
                }
            }

            success = true;
        }
        catch (Exception ex)
        {
            innerException = ex;
        }

        if (!success)
        {
            throw new Exception("One of your column have a destination mapped more than once. See the inner exception for details." + (hasMapping ? "; Mapping=" : ""), innerException);
        }
    }

    /// <summary>
    /// Every non-Formula group in PendingBatch36 must have a SchemaColumn. The method stops at the
    /// first group without one and throws with no inner exception, so the message does not say
    /// which column failed.
    /// </summary>
    private void ValidateDestinationResolved()
    {
        var success = true;

        foreach (var columnMappingGroup in Context.PendingBatch36)
        {
            if (columnMappingGroup.Direction != ColumnMappingDirectionType.Formula &&
                columnMappingGroup.SchemaColumn is null)
            {
                success = false;
                break;
            }
        }

        if (!success)
        {
            throw new Exception("An error occured while resolving the destination column mapping.");
        }
    }

    /// <summary>
    /// Each destination ordinal in PendingBatch09 must lie between 0 and the target column count
    /// minus one. For example, with 5 target columns, ordinal 5 or -1 throws and the message gives
    /// the upper bound as 4. This checks DestinationOrdinalValue, while ResolveOrdinalMappings
    /// indexes by DestinationOrdinal.
    /// </summary>
    private void ValidateDestinationOrdinals()
    {
        var success = false;
        Exception innerException = null;

        try
        {
            // When the target table has no columns, valueMax is 0 and every ordinal fails one of
            // the two checks.
            var valueMax = Context.TargetTable.Columns.Count;

            foreach (var columnMappingGroup in Context.PendingBatch09)
            {
                if (columnMappingGroup.Mapping.DestinationOrdinalValue >= valueMax)
                {
                    throw new Exception($"The destination ordinal: '{columnMappingGroup.Mapping.DestinationOrdinalValue}' is out of range. The ordinal value must be between 0 and '{valueMax - 1}.");
                }

                if (columnMappingGroup.Mapping.DestinationOrdinalValue < 0)
                {
                    throw new Exception($"The destination ordinal: '{columnMappingGroup.Mapping.DestinationOrdinalValue}' is out of range. The ordinal value must be between 0 and '{valueMax - 1}.");
                }
            }

            success = true;
        }
        catch (Exception ex)
        {
            innerException = ex;
        }

        if (!success)
        {
            throw new Exception("A destination column ordinal is out of range. See the inner exception for details.", innerException);
        }
    }

    /// <summary>
    /// The five Has…Mappings checks each test one pending batch for a count above zero. The batches
    /// are names (28), expressions (27), ordinals (29), constants (30) and value factories (31),
    /// the same ones the matching resolvers below walk.
    /// </summary>
    private bool HasNameMappings()
    {
        return Context.PendingBatch28.Count > 0;
    }

    private bool HasExpressionMappings()
    {
        return Context.PendingBatch27.Count > 0;
    }

    private bool HasOrdinalMappings()
    {
        return Context.PendingBatch29.Count > 0;
    }

    private bool HasConstantMappings()
    {
        return Context.PendingBatch30.Count > 0;
    }

    private bool HasValueFactoryMappings()
    {
        return Context.PendingBatch31.Count > 0;
    }

    /// <summary>
    /// Returns true for a DataTableCursor or ReaderCursor source. A RowListCursor qualifies only
    /// when it is not empty, and any other schema provider returns false.
    /// </summary>
    private bool ShouldResolveSourceNames()
    {
        if (Context.SchemaProvider is not DataTableCursor &&
            Context.SchemaProvider is not ReaderCursor)
        {
            return Context.SchemaProvider is RowListCursor && !Context.SchemaProvider.IsEmpty;
        }

        return true;
    }

    /// <summary>
    /// Lists the source column names in schema order. They come from the DataTable's columns, from
    /// the table of the first row of a RowListCursor, or from GetName on each reader field. An
    /// empty row list or any other provider yields an empty list, which ResolveColumnNames treats
    /// as no known schema.
    /// </summary>
    private List<string> GetSourceColumnNames2()
    {
        var sourcesColumnNames = new List<string>();
        var source = Context.SchemaProvider;

        if (source is DataTableCursor dataTableCursor)
        {
            var dt = dataTableCursor.Table;

            for (var i = 0; i < dt.Columns.Count; i++)
            {
                sourcesColumnNames.Add(dt.Columns[i].ColumnName);
            }
        }
        else if (source is RowListCursor rowListCursor)
        {
            // Only the first row's table is read; the names of any later rows' tables are not
            // compared.
            var firstRow = rowListCursor.Rows.FirstOrDefault();

            if (firstRow != null)
            {
                var dt = firstRow.Table;

                for (var i = 0; i < dt.Columns.Count; i++)
                {
                    sourcesColumnNames.Add(dt.Columns[i].ColumnName);
                }
            }
        }
        else if (source is ReaderCursor readerCursor)
        {
            var dataReader = readerCursor.Reader;

            for (var i = 0; i < dataReader.FieldCount; i++)
            {
                sourcesColumnNames.Add(dataReader.GetName(i));
            }
        }

        return sourcesColumnNames;
    }

    /// <summary>
    /// For each group in PendingBatch27, turns the mapping's SourceLambda into a member accessor
    /// through ExpressionEvaluator and stores the schema provider's wrapped form as the group's
    /// Metadata.
    /// </summary>
    private void ResolveExpressionColumns()
    {
        var success = false;
        Exception innerException = null;
        try
        {
            foreach (var columnMappingGroup in Context.PendingBatch27)
            {
                var accessor = ExpressionEvaluator.GetMemberAccessor(columnMappingGroup.Mapping.SourceLambda);
                columnMappingGroup.Metadata = Context.SchemaProvider.WrapAccessor(accessor);
            }

            success = true;
        }
        catch (Exception ex)
        {
            innerException = ex;
        }

        if (!success)
        {
            throw new Exception("An error occured while resolving a column expression. See the inner exception for details.", innerException);
        }
    }

    /// <summary>
    /// Maps each group in PendingBatch28 to an accessor for a source column. IsUnique groups need
    /// an exact-case match that appears only once among the exact spellings. Other groups match
    /// ignoring case, must be the only case-insensitive spelling, and resolve to the first spelling
    /// seen in the source.
    /// </summary>
    private void ResolveColumnNames()
    {
        var success = false;
        Exception innerException = null;
        // Declared outside the try so the name of the mapping that failed can be put into the
        // error message below.
        string pattern = null;

        // Called before the try, so a failure while reading names is not wrapped, and the same
        // list is reused to list valid names on error.
        var sourcesColumnNames = GetSourceColumnNames2();

        try
        {
            // The duplicate sets are named opposite to their comparers. checkDupDict ignores case
            // and collects names repeated in any casing, while checkDupDictInsensitive uses the
            // default comparer and collects exact repeats. For source ["Name","NAME"],
            // checkDupDict gets "NAME" and checkDupDictInsensitive stays empty.
            var checkKeyDict = new Dictionary<string, string>();
            var checkKeyDictInsensitive = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var checkDupDict = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var checkDupDictInsensitive = new HashSet<string>();

            foreach (var sourceName in sourcesColumnNames)
            {
                if (checkKeyDictInsensitive.ContainsKey(sourceName))
                {
                    checkDupDict.Add(sourceName);
                }
                else
                {
                    checkKeyDictInsensitive.Add(sourceName, sourceName);
                }

                if (checkKeyDict.ContainsKey(sourceName))
                {
                    checkDupDictInsensitive.Add(sourceName);
                }
                else
                {
                    checkKeyDict.Add(sourceName, sourceName);
                }
            }

            // BY COLUMN NAME
            foreach (var columnMappingGroup in Context.PendingBatch28)
            {
                pattern = columnMappingGroup.Mapping.SourceNameValue;

                // A name beginning with "(?" skips every lookup and duplicate check and is stored
                // as a MemberAccessor built from the raw text.
                if (pattern.StartsWith_InvariantCulture_Core("(?"))
                {
                    columnMappingGroup.Metadata = new MemberAccessor(columnMappingGroup.Mapping.SourceNameValue);
                    continue;
                }

                var key = pattern;

                // With no known source names, nothing can be validated. The raw name goes straight
                // to CreatePathAccessor, prefixed with "(?i:)" for non-unique groups.
                if (sourcesColumnNames.Count == 0)
                {
                    columnMappingGroup.Metadata = columnMappingGroup.IsUnique
                        ? Context.SchemaProvider.CreatePathAccessor(key)
                        : Context.SchemaProvider.CreatePathAccessor("(?i:)" + key);
                }
                else
                {
                    if (columnMappingGroup.IsUnique)
                    {
                        if (checkKeyDict.ContainsKey(key))
                        {
                            // Tracing the ["Name","NAME"] example, an IsUnique mapping "NAME" is
                            // found in checkKeyDict and is not an exact repeat, so it resolves
                            // here.
                            if (checkDupDictInsensitive.Contains(key))
                            {
                                throw new Exception("Duplicate Name");
                            }

                            columnMappingGroup.Metadata = Context.SchemaProvider.CreatePathAccessor(key);
                        }
                        else
                        {
                            throw new Exception("Column not found");
                        }
                    }
                    else
                    {
                        if (checkKeyDictInsensitive.ContainsKey(key))
                        {
                            // Tracing the same example, a non-unique mapping "name" is found, but
                            // checkDupDict holds "NAME" under the case-insensitive comparer, so it
                            // throws "Duplicate Name".
                            if (checkDupDict.Contains(key))
                            {
                                throw new Exception("Duplicate Name");
                            }

                            // Resolves to the source's own spelling. For example, mapping "name"
                            // against source column "Name" builds the accessor for "Name".
                            columnMappingGroup.Metadata = Context.SchemaProvider.CreatePathAccessor(checkKeyDictInsensitive[key]);
                        }
                        else
                        {
                            throw new Exception("Column not found.");
                        }
                    }
                }
            }

            success = true;
        }
        catch (Exception ex)
        {
            innerException = ex;
        }

        // Builds three levels of exception: the generic outer message, a middle one naming the
        // failing pattern and listing all source names joined by commas, and the original cause.
        if (!success)
        {
            var validNames = string.Join(",", sourcesColumnNames);

            var ex = new Exception($"Column Name: '{pattern}', Valid Value: \"{validNames}\"", innerException);

            throw new Exception("An error occured while resolving a column name. See the inner exception for details.", ex);
        }
    }

    /// <summary>
    /// Builds an index accessor for each SourceOrdinal in PendingBatch29. Range checking is done
    /// separately by ValidateSourceOrdinals.
    /// </summary>
    private void ResolveSourceOrdinals()
    {
        var success = false;
        Exception innerException = null;
        try
        {
            foreach (var columnMappingGroup in Context.PendingBatch29)
            {
                columnMappingGroup.Metadata = Context.SchemaProvider.CreateIndexAccessor(columnMappingGroup.Mapping.SourceOrdinal);
            }

            success = true;
        }
        catch (Exception ex)
        {
            innerException = ex;
        }

        if (!success)
        {
            throw new Exception("An error occured while resolving a column ordinal. See the inner exception for details.", innerException);
        }
    }

    /// <summary>
    /// Wraps each SourceConstant in PendingBatch30 in a ConstantAccessor, so the group supplies the
    /// same value for every row.
    /// </summary>
    private void ResolveConstantValues()
    {
        var success = false;
        Exception innerException = null;
        try
        {
            foreach (var columnMappingGroup in Context.PendingBatch30)
            {
                columnMappingGroup.Metadata = new ConstantAccessor(columnMappingGroup.Mapping.SourceConstant);
            }

            success = true;
        }
        catch (Exception ex)
        {
            innerException = ex;
        }

        if (!success)
        {
            throw new Exception("An error occured while resolving a column constant value. See the inner exception for details.", innerException);
        }
    }

    /// <summary>
    /// Wraps each SourceFactory in PendingBatch31 in a ConstantAccessor2 and stores it as the
    /// group's Metadata.
    /// </summary>
    private void ResolveValueFactories()
    {
        var success = false;
        Exception innerException = null;
        try
        {
            foreach (var columnMappingGroup in Context.PendingBatch31)
            {
                columnMappingGroup.Metadata = new ConstantAccessor2(columnMappingGroup.Mapping.SourceFactory);
            }

            success = true;
        }
        catch (Exception ex)
        {
            innerException = ex;
        }

        if (!success)
        {
            throw new Exception("An error occured while resolving a column value factory. See the inner exception for details.", innerException);
        }
    }

    /// <summary>
    /// A group in PendingBatch11 fails only when it has no Metadata and no SourceConstant,
    /// SourceFactory or FormulaInsertValue; any one of these is enough. The method throws at the
    /// first failure with no inner exception.
    /// </summary>
    private void ValidateSourceNameMappings()
    {
        var success = true;

        foreach (var columnMappingGroup in Context.PendingBatch11)
        {
            if (columnMappingGroup.Metadata is null &&
                columnMappingGroup.Mapping.SourceConstant is null &&
                columnMappingGroup.Mapping.SourceFactory is null &&
                columnMappingGroup.Mapping.FormulaInsertValue is null)
            {
                success = false;
                break;
            }
        }

        if (!success)
        {
            throw new Exception("An error occured while resolving the source name mapping of one of your columns.");
        }
    }

    private void ValidateSourceOrdinals()
    {
        var success = false;
        Exception innerException = null;

        try
        {
            // An unrecognized provider gives -1. Every ordinal is then at least -1 or below 0, so
            // every ordinal mapping is rejected.
            var sourceColumnCount = Context.SchemaProvider is DataTableCursor dataTableCursor ? dataTableCursor.Table.Columns.Count :
                                    Context.SchemaProvider is ReaderCursor readerCursor ? readerCursor.Reader.FieldCount :
                                    Context.SchemaProvider is RowListCursor rowListCursor ? rowListCursor.Items[0].Table.Columns.Count :
                                    -1;

            // For example, with 3 source columns, ordinal 3 throws and the message gives the upper
            // bound as 2. The upper-bound check runs before the negative check.
            foreach (var columnMappingGroup in Context.PendingBatch29)
            {
                if (columnMappingGroup.Mapping.SourceOrdinal >= sourceColumnCount)
                {
                    throw new Exception($"The source ordinal: '{columnMappingGroup.Mapping.SourceOrdinal}' is out of range. The ordinal value must be between 0 and '{sourceColumnCount - 1}.");
                }

                if (columnMappingGroup.Mapping.SourceOrdinal < 0)
                {
                    throw new Exception($"The source ordinal: '{columnMappingGroup.Mapping.SourceOrdinal}' is out of range. The ordinal value must be between 0 and '{sourceColumnCount - 1}.");
                }
            }

            success = true;
        }
        catch (Exception ex)
        {
            innerException = ex;
        }

        if (!success)
        {
            throw new Exception("A source column ordinal is out of range. See the inner exception for details.", innerException);
        }
    }

    /// <summary>
    /// Becomes true once CollectColumnMappings has added any entry to Context.ColumnMappings.
    /// </summary>
    private bool HasMappings()
    {
        return Context.ColumnMappings.Count > 0;
    }

    /// <summary>
    /// Adds one synthetic index column to PendingBatch32 and PendingBatch33. It has an
    /// EmptyAccessor, so no source value is read, and HasDefault is set. Oracle providers get an
    /// upper-case name, a double-quoted escaped name and NUMBER(38). The SQL Server family gets a
    /// bracketed name and "[INT] NOT NULL". Every other provider uses the block at the end.
    /// </summary>
    private void AddIndexColumn()
    {
        // Oracle providers are tested against Provider, while the SQL Server and PostgreSQL
        // branches below test ProviderValue.
        if (Provider == ProviderType.Oracle ||
            Provider == ProviderType.OracleManaged ||
            Provider == ProviderType.OracleDevArt ||
            Provider == ProviderType.HibernatingRhinosAppenderOracle ||
            Provider == ProviderType.HibernatingRhinosAppenderOracleDevArt ||
            Provider == ProviderType.HibernatingRhinosAppenderOracleManaged)
        {
            // Only this Oracle form sets SchemaName and FullTypeName. Its DbType is 19 for
            // OracleDevArt and 107 for the other Oracle providers.
            var columnMapping = new ColumnMappingState
            {
                Metadata = new EmptyAccessor(),
                DefaultValue = "DRALAVEL_INDEX",
                TableName = "DRALAVEL_INDEX",
                DataType = "\"DRALAVEL_INDEX\"",
                SchemaName = "DRALAVEL_INDEX",
                SchemaColumn = new Z.BulkOperations.Internal.InformationSchema.Column
                {
                    FullTypeName = "DRALAVEL_INDEX",
                    Name = "DRALAVEL_INDEX",
                    SqlTypeName = "NUMBER(38)",
                    DbType = Provider == ProviderType.OracleDevArt ? 19 : 107
                },
                HasDefault = true
            };

            // Returning here keeps the Oracle column from also being added by the branches below.
            Context.PendingBatch32.Add(columnMapping);
            Context.PendingBatch33.Add(columnMapping);

            return;
        }

        if (ProviderValue == ProviderType.SqlServer ||
            ProviderValue == ProviderType.GlimpseSqlServer ||
            ProviderValue == ProviderType.HibernatingRhinosAppenderSqlServer ||
            ProviderValue == ProviderType.MiniProfilerSqlServer)
        {
            // The enum value is boxed into object because the Column's DbType also takes plain
            // integers for other providers.
            object dbType = System.Data.SqlDbType.Int;

            var columnMapping = new ColumnMappingState
            {
                Metadata = new EmptyAccessor(),
                DefaultValue = "DRALAVEL_Index",
                TableName = "DRALAVEL_Index",
                DataType = "[DRALAVEL_Index]",
                SchemaColumn = new Z.BulkOperations.Internal.InformationSchema.Column
                {
                    Name = "DRALAVEL_Index",
                    SqlTypeName = "[INT] NOT NULL",
                    DbType = dbType
                },
                HasDefault = true
            };

            Context.PendingBatch32.Add(columnMapping);
            Context.PendingBatch33.Add(columnMapping);
            return;
        }

        {
            // Fallback for every provider not matched above, PostgreSQL included. The type name is
            // "int" and DbType starts as SqlDbType.Int, replaced by 9 for PostgreSql or 23 for
            // PostgreSqlDevArt.
            object dbType = System.Data.SqlDbType.Int;

            if (ProviderValue == ProviderType.PostgreSql)
            {
                dbType = 9; // NpgsqlDbType.Integer;
            }
            else if (ProviderValue == ProviderType.PostgreSqlDevArt)
            {
                dbType = 23;
            }

            var columnMapping = new ColumnMappingState
            {
                Metadata = new EmptyAccessor(),
                DefaultValue = "DRALAVEL_Index",
                TableName = "DRALAVEL_Index",
                DataType = "[DRALAVEL_Index]",
                SchemaColumn = new Z.BulkOperations.Internal.InformationSchema.Column
                {
                    Name = "DRALAVEL_Index",
                    SqlTypeName = "int",
                    DbType = dbType
                },
                HasDefault = true
            };

            Context.PendingBatch32.Add(columnMapping);
            Context.PendingBatch33.Add(columnMapping);
        }
    }

    /// <summary>
    /// Appends to Context.ColumnMappings in a fixed order: ColumnMappingList through
    /// IdentityMapping, then ObjectMappings cast to ColumnMapping, then BasicMappings and
    /// ColumnAssignments converted by their AttributeFilter functions. Entries are added to
    /// whatever the list already holds, and null optional sources are skipped.
    /// </summary>
    private void CollectColumnMappings()
    {
        var success = false;
        Exception innerException = null;

        try
        {
            Context.ColumnMappings.AddRange(
                ColumnMappingList.Select<ColumnMapping, ColumnMapping>(AttributeFilter.Instance.IdentityMapping));

            if (ObjectMappings is not null)
            {
                // The Cast is enumerated by AddRange inside the try, so an element that is not a
                // ColumnMapping fails here and is wrapped below.
                Context.ColumnMappings.AddRange(ObjectMappings.Cast<ColumnMapping>());
            }

            if (BasicMappings is not null)
            {
                Context.ColumnMappings.AddRange(
                    BasicMappings.Select<BasicColumnMapping, ColumnMapping>(AttributeFilter.Instance.BasicToMapping));
            }

            if (ColumnAssignments is not null)
            {
                Context.ColumnMappings.AddRange(
                    ColumnAssignments.Select<ColumnAssignment, ColumnMapping>(AttributeFilter.Instance.InternalToMapping));
            }

            success = true;
        }
        catch (Exception ex)
        {
            innerException = ex;
        }

        if (!success)
        {
            throw new Exception("An error occured while resolving column mapping. See the inner exception for details.", innerException);
        }
    }

    #endregion
}
