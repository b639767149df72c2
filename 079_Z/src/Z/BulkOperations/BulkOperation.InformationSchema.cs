/*
 * Builds the input and output column mappings that pair members with resolved table columns, and
 * loads the target table's schema information either from a shared in-memory cache or through the
 * executor. The two mapping builders each collect into their own pending list and also into the
 * shared PendingBatch36, and can expand a class-typed property one level when its own name
 * resolves to no column. The schema methods share state on Context: ErrorMessage is the cache key,
 * QuotedName holds a mapped table name, HasMappedName is switched around executor calls, and
 * TargetTable receives the result. ResetSchemaState replaces Context and keeps only three of its
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

namespace Z.BulkOperations
{
    public partial class BulkOperation : IDisposable
    {
        /// <summary>
        /// Resolves a column name for each member and records an Input mapping. A ColumnNameMap
        /// entry wins, then a name from TryGetColumnName if it resolves, then the member's own
        /// text. If ResolveColumn throws, the member may be expanded into its nested properties;
        /// otherwise the exception propagates. Returns true whenever it does not throw.
        /// </summary>
        private bool AddInputColumnMappings(IEnumerable<MemberAccessor> members)
        {
            foreach (var item in members)
            {
                var memberName = item.ToString();
                var member = item.Members.Last();

                string columnName = null;
                // The mapped name is used without a resolve check here. If it names no column,
                // ResolveColumn below throws and control goes to the catch.
                if (ColumnNameMap != null && ColumnNameMap.ContainsKey(memberName))
                {
                    columnName = ColumnNameMap[memberName];
                }
                else if (TryGetColumnName(member, out columnName) == false || TryResolveColumn(columnName, Context.KeepIdentity, IgnoreCase, false) == false)
                {
                    columnName = memberName;
                }

                // The bare catch covers the whole block, so a failure in GetPropertyName also
                // leads to nested expansion or a rethrow, not just a missing column.
                try
                {
                    var column = ResolveColumn(columnName, Context.KeepIdentity, IgnoreCase, false);

                    var mapping = new ColumnMappingState { Metadata = Context.SchemaProvider.GetPropertyName(item), SchemaColumn = column, Direction = ColumnMappingDirectionType.Input };
                    mapping.DefaultValue = mapping.SchemaColumn.Name;
                    mapping.DataType = mapping.SchemaColumn.EscapedName;
                    mapping.TableName = mapping.DataType;
                    mapping.SchemaName = mapping.SchemaColumn.FullTypeName;

                    // Deduplication compares DataType, which holds the column's EscapedName. A
                    // second member that resolves to the same column is dropped, and only the
                    // first one's mapping is kept.
                    if (Context.PendingBatch11.Any(x => x.DataType == mapping.DataType) == false)
                    {
                        // PendingBatch36 is shared with AddOutputColumnMappings and deduplicated
                        // only through each method's own list. A column mapped both ways is
                        // therefore added to it twice, once per Direction.
                        Context.PendingBatch36.Add(mapping);
                        Context.PendingBatch11.Add(mapping);
                    }
                }
                catch
                {
                    // Expansion happens only when enabled and when the last member is a property
                    // whose type passes IsClassCore and is not string. Any other failure is
                    // rethrown unchanged.
                    if (ExpandNestedProperties && item.Members != null && item.Members.Length > 0 && item.Members.Last() is PropertyInfo && CoreExtensions.IsClassCore(((PropertyInfo)item.Members.Last()).PropertyType) && ((PropertyInfo)item.Members.Last()).PropertyType != typeof(string))
                    {
                        // Only the public properties of that one type are examined. Their own
                        // nested types are not expanded further.
                        var properties = ((PropertyInfo)item.Members.Last()).PropertyType.GetProperties();

                        for (int i = 0; i < properties.Length; i++)
                        {
                            var property = properties[i];

                            if (HasSingleCustomAttribute(property))
                            {
                                continue;
                            }

                            // Nested names are tried in order: the ColumnNameMap entry for
                            // "Parent.Child", then the property's own column name if it resolves,
                            // then the dotted text "Parent.Child" itself. If the dotted text does
                            // not resolve, the property is skipped silently, unlike a top-level
                            // member.
                            var nestedColumnName = "";
                            var nestedMemberName = item + "." + property.Name;
                            if (ColumnNameMap != null && ColumnNameMap.ContainsKey(nestedMemberName))
                            {
                                nestedColumnName = ColumnNameMap[nestedMemberName];
                            }
                            else if (TryGetColumnName(property, out nestedColumnName) == false || TryResolveColumn(nestedColumnName, Context.KeepIdentity, IgnoreCase, false) == false)
                            {
                                nestedColumnName = item + "." + property.Name;
                                if (TryResolveColumn(nestedColumnName, Context.KeepIdentity, IgnoreCase, false) == false)
                                {
                                    continue;
                                }
                            }

                            // A ColumnNameMap name is still unchecked here. This call runs inside
                            // the catch block, so if it throws, the exception leaves the method.
                            var nestedMapping = new ColumnMappingState { Metadata = Context.SchemaProvider.GetPropertyName(nestedMemberName), SchemaColumn = ResolveColumn(nestedColumnName, Context.KeepIdentity, IgnoreCase, false), Direction = ColumnMappingDirectionType.Input };
                            nestedMapping.DefaultValue = nestedMapping.SchemaColumn.Name;
                            nestedMapping.DataType = nestedMapping.SchemaColumn.EscapedName;
                            nestedMapping.TableName = nestedMapping.DataType;
                            nestedMapping.SchemaName = nestedMapping.SchemaColumn.FullTypeName;

                            if (Context.PendingBatch11.Any(x => x.DataType == nestedMapping.DataType) == false)
                            {
                                Context.PendingBatch36.Add(nestedMapping);
                                Context.PendingBatch11.Add(nestedMapping);
                            }
                        }
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Mirrors AddInputColumnMappings but tags mappings as Output. It deduplicates against
        /// PendingBatch14 instead of PendingBatch11 and still adds each new mapping to
        /// PendingBatch36.
        /// </summary>
        private bool AddOutputColumnMappings(IEnumerable<MemberAccessor> members)
        {
            foreach (var item in members)
            {
                var memberName = item.ToString();
                var member = item.Members.Last();

                string columnName = null;
                if (ColumnNameMap != null && ColumnNameMap.ContainsKey(memberName))
                {
                    columnName = ColumnNameMap[memberName];
                }
                else if (TryGetColumnName(member, out columnName) == false || TryResolveColumn(columnName, Context.KeepIdentity, IgnoreCase, false) == false)
                {
                    columnName = memberName;
                }

                try
                {
                    var column = ResolveColumn(columnName, Context.KeepIdentity, IgnoreCase, false);

                    var mapping = new ColumnMappingState { Metadata = Context.SchemaProvider.GetPropertyName(item), SchemaColumn = column, Direction = ColumnMappingDirectionType.Output };
                    mapping.DefaultValue = mapping.SchemaColumn.Name;
                    mapping.DataType = mapping.SchemaColumn.EscapedName;
                    mapping.TableName = mapping.DataType;
                    mapping.SchemaName = mapping.SchemaColumn.FullTypeName;

                    if (Context.PendingBatch14.Any(x => x.DataType == mapping.DataType) == false)
                    {
                        Context.PendingBatch36.Add(mapping);
                        Context.PendingBatch14.Add(mapping);
                    }
                }
                catch
                {
                    // Same expansion rule as for input: only a class-typed, non-string last
                    // property is expanded, and anything else is rethrown.
                    if (ExpandNestedProperties && item.Members != null && item.Members.Length > 0 && item.Members.Last() is PropertyInfo && CoreExtensions.IsClassCore(((PropertyInfo)item.Members.Last()).PropertyType) && ((PropertyInfo)item.Members.Last()).PropertyType != typeof(string))
                    {
                        var properties = ((PropertyInfo)item.Members.Last()).PropertyType.GetProperties();

                        for (int i = 0; i < properties.Length; i++)
                        {
                            var property = properties[i];

                            if (HasSingleCustomAttribute(property))
                            {
                                continue;
                            }

                            var nestedColumnName = "";
                            var nestedMemberName = item + "." + property.Name;
                            if (ColumnNameMap != null && ColumnNameMap.ContainsKey(nestedMemberName))
                            {
                                nestedColumnName = ColumnNameMap[nestedMemberName];
                            }
                            else if (TryGetColumnName(property, out nestedColumnName) == false || TryResolveColumn(nestedColumnName, Context.KeepIdentity, IgnoreCase, false) == false)
                            {
                                nestedColumnName = item + "." + property.Name;
                                if (TryResolveColumn(nestedColumnName, Context.KeepIdentity, IgnoreCase, false) == false)
                                {
                                    continue;
                                }
                            }

                            var nestedMapping = new ColumnMappingState { Metadata = Context.SchemaProvider.GetPropertyName(nestedMemberName), SchemaColumn = ResolveColumn(nestedColumnName, Context.KeepIdentity, IgnoreCase, false), Direction = ColumnMappingDirectionType.Output };
                            nestedMapping.DefaultValue = nestedMapping.SchemaColumn.Name;
                            nestedMapping.DataType = nestedMapping.SchemaColumn.EscapedName;
                            nestedMapping.TableName = nestedMapping.DataType;
                            nestedMapping.SchemaName = nestedMapping.SchemaColumn.FullTypeName;

                            if (Context.PendingBatch14.Any(x => x.DataType == nestedMapping.DataType) == false)
                            {
                                Context.PendingBatch36.Add(nestedMapping);
                                Context.PendingBatch14.Add(nestedMapping);
                            }
                        }
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true as soon as any column-input source is configured. Null name lists and empty
        /// name lists both count as not configured. It is virtual, so derived operations can change
        /// the rule.
        /// </summary>
        internal virtual bool NeedsColumnInputs()
        {
            if (ColumnMappings.Count > 0)
            {
                return true;
            }

            if (ColumnInputExpression != null)
            {
                return true;
            }

            if (ColumnInputNames != null && ColumnInputNames.Count > 0)
            {
                return true;
            }

            if (ColumnInputOutputExpression != null)
            {
                return true;
            }

            if (ColumnInputOutputNames != null && ColumnInputOutputNames.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each action type reads only its own flag. Insert and Merge are true only when their flag
        /// is set, Synchronize returns its flag directly, and every other action type gives false.
        /// </summary>
        internal bool IsKeepIdentityFor(BulkOperationActionType actionType)
        {
            if (actionType == BulkOperationActionType.Insert && InsertKeepIdentity)
            {
                return true;
            }

            if (actionType == BulkOperationActionType.Merge && MergeKeepIdentity)
            {
                return true;
            }

            if (actionType == BulkOperationActionType.Synchronize)
            {
                return SynchronizeKeepidentity;
            }

            return false;
        }

        /// <summary>
        /// Reports whether schema information is cached under the current key. On a miss with
        /// ApplyNameReplace, it computes the table name with HasMappedName set and stores it in
        /// QuotedName. If that name is cached, it switches the key to it. With
        /// DisableInformationSchemaCache set, it returns false without any lookup.
        /// </summary>
        private bool LoadInformationSchemaTable()
        {
            var isCached = !DisableInformationSchemaCache && InformationSchemaManager.Cache.ContainsKey(Context.ErrorMessage);
            if (DisableInformationSchemaCache == false && isCached == false && Context.ApplyNameReplace)
            {
                var isSuccess = false;
                // Failures are swallowed because this is only an extra cache probe. The finally
                // block clears HasMappedName even when GetTableName throws.
                try
                {
                    Context.HasMappedName = true;
                    Context.QuotedName = Executor.GetTableName();

                    isSuccess = true;
                }
                catch (Exception)
                {
                }
                finally
                {
                    Context.HasMappedName = false;
                }

                // On a hit, HasMappedName stays true and ErrorMessage becomes the mapped name, so
                // later steps use the mapped key. On a miss, QuotedName is kept but the flag stays
                // false.
                if (isSuccess)
                {
                    isCached = InformationSchemaManager.Cache.ContainsKey(Context.QuotedName);
                    if (isCached)
                    {
                        Context.HasMappedName = true;
                        Context.ErrorMessage = Context.QuotedName;
                    }
                }
            }

            return isCached;
        }

        /// <summary>
        /// Stores TargetTable under ErrorMessage unless the cache is disabled, no table was loaded,
        /// or the table has IsCacheDisabled set. Skipping the store still counts as success. Any
        /// exception is rethrown wrapped, with the original as the inner exception.
        /// </summary>
        private void CacheInformationSchemaTable()
        {
            var isSuccess = false;
            System.Exception exception = null;
            try
            {
                if (DisableInformationSchemaCache == false && Context.TargetTable != null)
                {
                    if (Context.TargetTable.IsCacheDisabled == false)
                    {
                        InformationSchemaManager.Cache.GetOrAdd(Context.ErrorMessage, Context.TargetTable);
                    }
                }
                isSuccess = true;
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            if (isSuccess == false)
            {
                throw new Exception("An error occured while adding the InformationSchemaTable to the Memory Dictionary. See the inner exception for details.", exception);
            }
        }

        /// <summary>
        /// Loads TargetTable through the executor. On failure with ApplyNameReplace, it retries
        /// once with HasMappedName set.
        /// </summary>
        private void FetchInformationSchemaTable()
        {
            var isSuccess = false;
            System.Exception exception = null;
            try
            {
                Context.TargetTable = Executor.GetInformationSchemaTable();
                isSuccess = true;
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            // The retry's own exception is discarded. If the retry also fails, the wrapped
            // exception carries the first failure.
            if (isSuccess == false)
            {
                if (Context.ApplyNameReplace)
                {
                    var isRetrySuccess = false;
                    try
                    {
                        Context.HasMappedName = true;
                        Context.TargetTable = Executor.GetInformationSchemaTable();

                        isRetrySuccess = true;
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        Context.HasMappedName = false;
                    }

                    // After a successful retry, HasMappedName is set to true again so later steps
                    // keep using the mapped name. The cache key becomes QuotedName if a name was
                    // computed earlier; otherwise it is recomputed by FetchInformationSchemaKey
                    // while the flag is true.
                    if (isRetrySuccess)
                    {
                        Context.HasMappedName = true;
                        if (string.IsNullOrEmpty(Context.QuotedName))
                        {
                            FetchInformationSchemaKey();
                        }
                        else
                        {
                            Context.ErrorMessage = Context.QuotedName;
                        }
                    }
                    else
                    {
                        throw new Exception("An error occured while retrieving the InformationSchemaTable information. See the inner exception for details.", exception);
                    }
                }
                else
                {
                    throw new Exception("An error occured while retrieving the InformationSchemaTable information. See the inner exception for details.", exception);
                }
            }
        }

        /// <summary>
        /// Reads the entry under ErrorMessage, so it fails unless that key is already cached. The
        /// lookup error is wrapped in an InvalidOperationException.
        /// </summary>
        private void GetCachedInformationSchemaTable()
        {
            var isSuccess = false;
            System.Exception exception = null;
            try
            {
                Context.TargetTable = InformationSchemaManager.Cache[Context.ErrorMessage];
                isSuccess = true;
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            if (isSuccess == false)
            {
                throw new InvalidOperationException("An error occured while retrieving the InformationSchemaTable from the Memory Dictionary. See the inner exception for details.", exception);
            }
        }

        /// <summary>
        /// Sets the cache key from Executor.GetTableName, so the key depends on the HasMappedName
        /// value at the time of the call. Failures are wrapped with the cause as the inner
        /// exception.
        /// </summary>
        private void FetchInformationSchemaKey()
        {
            var isSuccess = false;
            System.Exception exception = null;
            try
            {
                Context.ErrorMessage = Executor.GetTableName();
                isSuccess = true;
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            if (isSuccess == false)
            {
                throw new InvalidOperationException("An error occured while retrieving the InformationSchemaTable Key. See the inner exception for details.", exception);
            }
        }

        /// <summary>
        /// Replaces Context with a fresh one built from Collation and DestinationName. Only
        /// RequiresConnection, IsSuccessful and SkipDefaults are copied from the old one, so the
        /// cache key, the table, the mapped-name state and the pending lists are not copied from
        /// the previous context.
        /// </summary>
        private void ResetSchemaState()
        {
            var previousContext = Context;
            Context = new BulkOperationContext()
            {
                TargetSchema = Collation,
                EffectiveName = DestinationName,
            };

            if (previousContext != null)
            {
                Context.RequiresConnection = previousContext.RequiresConnection;
                Context.IsSuccessful = previousContext.IsSuccessful;
                Context.SkipDefaults = previousContext.SkipDefaults;
            }

            // Both flags come from CaseSensitiveValue: "Insensitive" sets both, while each one-sided
            // setting sets only one of them.
            Context.IsCompleted = CaseSensitiveValue == CaseSensitiveType.DestinationInsensitive || CaseSensitiveValue == CaseSensitiveType.Insensitive;
            Context.KeepIdentity = CaseSensitiveValue == CaseSensitiveType.SourceInsensitive || CaseSensitiveValue == CaseSensitiveType.Insensitive;
        }

        /// <summary>
        /// Any configured logging (LogValue, UseLogDumpValue or LogCallback) turns SQL timing on.
        /// Without logging, the result follows UseStopwatchForSqlExecutingTime.
        /// </summary>
        internal bool ShouldTrackSqlTime()
        {
            if (LogValue == null && UseLogDumpValue == false && LogCallback == null)
            {
                return UseStopwatchForSqlExecutingTime;
            }

            return true;
        }
    }
}
