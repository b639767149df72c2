/*
 * Builds the column mappings for a bulk operation by pairing source members or plain names with
 * resolved table columns and staging each pairing in lists on the shared Context. Every path picks
 * a destination name, calls ResolveColumn, fills a ColumnMappingState from the resolved column,
 * and appends it to PendingBatch36 plus PendingBatch11 for input mappings or PendingBatch14 for
 * output mappings. Destination names come from a ColumnNameMap entry first, then, for members, a
 * column name read from the member, then the member path itself. When resolution throws, the
 * member-based methods can expand a class-typed property into its child properties; otherwise the
 * error is rethrown, or swallowed in batch mode. Each method returns true whenever it does not
 * throw.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Z.BulkOperations.Internal;

namespace Z.BulkOperations;

public partial class BulkOperation
{
    /// <summary>
    /// Adds one input mapping per member accessor, or one per matching child property when the
    /// member itself cannot be resolved and ExpandNestedProperties allows expansion.
    /// </summary>
    private bool AddMemberMappings(IEnumerable<MemberAccessor> memberAccessInformations)
    {
        foreach (var memberAccessInformation in memberAccessInformations)
        {
            var memberName = memberAccessInformation.ToString();
            // Last() runs outside the try, so an empty Members sequence throws here and the
            // batch-mode handler below never sees that exception.
            var member = memberAccessInformation.Members.Last();

            string propertyOrFieldSourceName = null;

            // A ColumnNameMap entry keyed by the full member path wins and is used without a
            // TryResolveColumn check, so a mapped name that does not resolve only fails when
            // ResolveColumn runs inside the try.
            if (ColumnNameMap != null && ColumnNameMap.ContainsKey(memberName))
            {
                propertyOrFieldSourceName = ColumnNameMap[memberName];
            }
            else if (!TryGetColumnName(member, out propertyOrFieldSourceName)
                     || !TryResolveColumn(propertyOrFieldSourceName, Context.KeepIdentity, IgnoreCase, false)
                    )
            {
                // A column name read from the member is kept only if TryResolveColumn accepts it;
                // otherwise the member path string is used. For example, a member whose path
                // prints as "Name" and that yields no column name resolves against the column
                // "Name".
                propertyOrFieldSourceName = memberName;
            }

            try
            {
                var dbColumn = ResolveColumn(propertyOrFieldSourceName, Context.KeepIdentity, IgnoreCase, false);

                var columnMapping = new ColumnMappingState
                {
                    Metadata = Context.SchemaProvider.__n216a6bbd2653609466e44d1a(memberAccessInformation),
                    SchemaColumn = dbColumn,
                    Direction = ColumnMappingDirectionType.Input
                };

                // Copies details from the resolved column: the name into DefaultValue, the escaped
                // name into DataType, the full type name into SchemaName. TableName copies
                // DataType, so it must be assigned after DataType.
                columnMapping.DefaultValue = columnMapping.SchemaColumn.Name;
                columnMapping.DataType = columnMapping.SchemaColumn.EscapedName;
                columnMapping.TableName = columnMapping.DataType;
                columnMapping.SchemaName = columnMapping.SchemaColumn.FullTypeName;

                // An equal mapping already in PendingBatch11 blocks the add to both lists, so the
                // two lists gain entries together and a member mapped twice appears once.
                if (!Context.PendingBatch11.Any(dcm2 => dcm2.__naf4b9ae6ad05b2deaf732e6400db14f3(columnMapping)))
                {
                    Context.PendingBatch36.Add(columnMapping);
                    Context.PendingBatch11.Add(columnMapping);
                }
            }
            catch
            {
                // Reached only when something in the try threw. Expansion applies only when the
                // last member is a property whose type passes IsClassCore and is not string.
                if (ExpandNestedProperties)
                {
                    if (memberAccessInformation.Members != null
                        && memberAccessInformation.Members.Length > 0
                        && memberAccessInformation.Members.Last() is PropertyInfo
                        && ((PropertyInfo)memberAccessInformation.Members.Last()).PropertyType.IsClassCore()
                        && ((PropertyInfo)memberAccessInformation.Members.Last()).PropertyType !=
                        typeof(string)
                       )
                    {
                        var properties = ((PropertyInfo)memberAccessInformation.Members.Last()).PropertyType
                            .GetProperties();
                        for (var i = 0; i < properties.Length; i++)
                        {
                            var propInfo = properties[i];

                            // Child properties for which HasSingleCustomAttribute returns true are
                            // skipped without a mapping.
                            if (!HasSingleCustomAttribute(propInfo))
                            {
                                var propertyOrFieldName2 = "";
                                // The child path joins the accessor's text and the property name,
                                // so an accessor printing "Address" with a child "City" gives
                                // "Address.City"; this path is the ColumnNameMap key and the
                                // metadata source.
                                var newMemberName = memberAccessInformation + "." + propInfo.Name;

                                if (ColumnNameMap != null && ColumnNameMap.ContainsKey(newMemberName))
                                {
                                    propertyOrFieldName2 = ColumnNameMap[newMemberName];
                                }
                                else if (!TryGetColumnName(propInfo, out propertyOrFieldName2)
                                         || !TryResolveColumn(propertyOrFieldName2, Context.KeepIdentity,
                                             IgnoreCase, false)
                                        )
                                {
                                    // When neither a map entry nor the child's own column name
                                    // resolves, the dotted path is tried; if that fails too, the
                                    // child is skipped instead of raising an error.
                                    propertyOrFieldName2 = memberAccessInformation + "." + propInfo.Name;

                                    if (!TryResolveColumn(propertyOrFieldName2, Context.KeepIdentity,
                                            IgnoreCase, false))
                                    {
                                        continue;
                                    }
                                }

                                // ResolveColumn here runs inside the catch block, so an exception
                                // from it leaves the method directly, whatever IsBatchMode is.
                                var columnMapping = new ColumnMappingState
                                {
                                    Metadata = Context.SchemaProvider.__n216a6bbd2653609466e44d1a(newMemberName),
                                    SchemaColumn = ResolveColumn(propertyOrFieldName2, Context.KeepIdentity,
                                        IgnoreCase, false),
                                    Direction = ColumnMappingDirectionType.Input
                                };

                                columnMapping.DefaultValue = columnMapping.SchemaColumn.Name;
                                columnMapping.DataType = columnMapping.SchemaColumn.EscapedName;
                                columnMapping.TableName = columnMapping.DataType;
                                columnMapping.SchemaName = columnMapping.SchemaColumn.FullTypeName;

                                if (!Context.PendingBatch11.Any(dcm2 => dcm2.__naf4b9ae6ad05b2deaf732e6400db14f3(columnMapping)))
                                {
                                    Context.PendingBatch36.Add(columnMapping);
                                    Context.PendingBatch11.Add(columnMapping);
                                }
                            }
                        }

                        // Once expansion is attempted, the original exception is dropped and the
                        // loop moves on, even if no child produced a mapping.
                        continue;
                    }
                }

                // Without expansion, the exception is rethrown unless in batch mode; in batch mode
                // the member is simply left without a mapping.
                if (!IsBatchMode)
                {
                    throw;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Adds one output mapping per plain name. Metadata is built from the original name while the
    /// column is resolved from the mapped name, so with a ColumnNameMap of "Id" to "CustomerId",
    /// metadata comes from "Id" and the column from "CustomerId".
    /// </summary>
    private bool AddColumnMappings(IEnumerable<string> names)
    {
        foreach (var name in names)
        {
            var origName = name;
            if (ColumnNameMap != null)
            {
                if (ColumnNameMap.ContainsKey(origName))
                {
                    origName = ColumnNameMap[origName];
                }
            }

            try
            {
                var dbColumn = ResolveColumn(origName, Context.KeepIdentity, IgnoreCase, false);

                var columnMapping = new ColumnMappingState
                {
                    Metadata = Context.SchemaProvider.__n216a6bbd2653609466e44d1a(name),
                    SchemaColumn = dbColumn,
                    Direction = ColumnMappingDirectionType.Output
                };

                columnMapping.DefaultValue = columnMapping.SchemaColumn.Name;
                columnMapping.DataType = columnMapping.SchemaColumn.EscapedName;
                columnMapping.TableName = columnMapping.DataType;
                columnMapping.SchemaName = columnMapping.SchemaColumn.FullTypeName;

                // Added with no duplicate check, so a name passed twice yields two entries in both
                // PendingBatch36 and PendingBatch14.
                Context.PendingBatch36.Add(columnMapping);
                Context.PendingBatch14.Add(columnMapping);
            }
            catch
            {
                // In batch mode a name that fails to resolve is skipped; otherwise the exception
                // propagates.
                if (!IsBatchMode)
                {
                    throw;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Output counterpart of AddMemberMappings with the same name resolution and nested expansion,
    /// but mappings go to PendingBatch14 without a duplicate check.
    /// </summary>
    private bool AddOutputMemberMappings(IEnumerable<MemberAccessor> memberAccessInformations)
    {
        foreach (var memberAccessInformation in memberAccessInformations)
        {
            var memberName = memberAccessInformation.ToString();
            var member = memberAccessInformation.Members.Last();

            string propertyOrFieldSourceName = null;

            if (ColumnNameMap != null && ColumnNameMap.ContainsKey(memberName))
            {
                propertyOrFieldSourceName = ColumnNameMap[memberName];
            }
            else if (!TryGetColumnName(member, out propertyOrFieldSourceName)
                     || !TryResolveColumn(propertyOrFieldSourceName, Context.KeepIdentity, IgnoreCase, false)
                    )
            {
                // Same fallback as the input path: a member column name is kept only if it
                // resolves, otherwise the member path string is tried.
                propertyOrFieldSourceName = memberName;
            }

            try
            {
                var dbColumn = ResolveColumn(propertyOrFieldSourceName, Context.KeepIdentity, IgnoreCase, false);


                var columnMapping = new ColumnMappingState
                {
                    Metadata = Context.SchemaProvider.__n216a6bbd2653609466e44d1a(memberAccessInformation),
                    SchemaColumn = dbColumn,
                    Direction = ColumnMappingDirectionType.Output
                };

                columnMapping.DefaultValue = columnMapping.SchemaColumn.Name;
                columnMapping.DataType = columnMapping.SchemaColumn.EscapedName;
                columnMapping.TableName = columnMapping.DataType;
                columnMapping.SchemaName = columnMapping.SchemaColumn.FullTypeName;

                // Unlike the input path, nothing stops a member added twice from producing two
                // entries.
                Context.PendingBatch36.Add(columnMapping);
                Context.PendingBatch14.Add(columnMapping);
            }
            catch
            {
                if (ExpandNestedProperties)
                {
                    if (memberAccessInformation.Members != null
                        && memberAccessInformation.Members.Length > 0
                        && memberAccessInformation.Members.Last() is PropertyInfo
                        && ((PropertyInfo)memberAccessInformation.Members.Last()).PropertyType.IsClassCore()
                        && ((PropertyInfo)memberAccessInformation.Members.Last()).PropertyType !=
                        typeof(string)
                       )
                    {
                        var properties = ((PropertyInfo)memberAccessInformation.Members.Last()).PropertyType
                            .GetProperties();
                        for (var i = 0; i < properties.Length; i++)
                        {
                            var propInfo = properties[i];

                            if (!HasSingleCustomAttribute(propInfo))
                            {
                                var propertyOrFieldName2 = "";
                                var newMemberName = memberAccessInformation + "." + propInfo.Name;

                                if (ColumnNameMap != null && ColumnNameMap.ContainsKey(newMemberName))
                                {
                                    propertyOrFieldName2 = ColumnNameMap[newMemberName];
                                }
                                else if (!TryGetColumnName(propInfo, out propertyOrFieldName2)
                                         || !TryResolveColumn(propertyOrFieldName2, Context.KeepIdentity,
                                             IgnoreCase, false)
                                        )
                                {
                                    // Dotted child path used as a last resort; children that still
                                    // do not resolve are skipped.
                                    propertyOrFieldName2 = memberAccessInformation + "." + propInfo.Name;

                                    if (!TryResolveColumn(propertyOrFieldName2, Context.KeepIdentity,
                                            IgnoreCase, false))
                                    {
                                        continue;
                                    }
                                }

                                var columnMapping = new ColumnMappingState
                                {
                                    Metadata = Context.SchemaProvider.__n216a6bbd2653609466e44d1a(newMemberName),
                                    SchemaColumn = ResolveColumn(propertyOrFieldName2, Context.KeepIdentity,
                                        IgnoreCase, false),
                                    Direction = ColumnMappingDirectionType.Output
                                };

                                columnMapping.DefaultValue = columnMapping.SchemaColumn.Name;
                                columnMapping.DataType = columnMapping.SchemaColumn.EscapedName;
                                columnMapping.TableName = columnMapping.DataType;
                                columnMapping.SchemaName = columnMapping.SchemaColumn.FullTypeName;

                                Context.PendingBatch36.Add(columnMapping);
                                Context.PendingBatch14.Add(columnMapping);
                            }
                        }

                        // A successful expansion attempt swallows the original exception and
                        // continues with the next member.
                        continue;
                    }
                }

                // This method rethrows even in batch mode when no expansion applies, so one
                // unresolved output member stops the whole loop.
                throw;
            }
        }

        return true;
    }

    /// <summary>
    /// Adds input key mappings from plain names, with metadata from the original name and the
    /// column from the mapped name. Because it checks PendingBatch11, which AddMemberMappings also
    /// fills, a key already mapped as a member is not added again.
    /// </summary>
    private bool AddInputKeyMappings(IEnumerable<string> names)
    {
        foreach (var name in names)
        {
            var destinationName = name;
            if (ColumnNameMap != null)
            {
                if (ColumnNameMap.ContainsKey(destinationName))
                {
                    destinationName = ColumnNameMap[destinationName];
                }
            }

            try
            {
                var dbColumn = ResolveColumn(destinationName, Context.KeepIdentity, IgnoreCase, false);

                var columnMapping = new ColumnMappingState
                {
                    Metadata = Context.SchemaProvider.__n216a6bbd2653609466e44d1a(name),
                    SchemaColumn = dbColumn,
                    Direction = ColumnMappingDirectionType.Input
                };

                columnMapping.DefaultValue = columnMapping.SchemaColumn.Name;
                columnMapping.DataType = columnMapping.SchemaColumn.EscapedName;
                columnMapping.TableName = columnMapping.DataType;
                columnMapping.SchemaName = columnMapping.SchemaColumn.FullTypeName;

                // Duplicate check uses the same comparison as the member path, keeping
                // PendingBatch36 and PendingBatch11 in step.
                if (!Context.PendingBatch11.Any(dcm2 => dcm2.__naf4b9ae6ad05b2deaf732e6400db14f3(columnMapping)))
                {
                    Context.PendingBatch36.Add(columnMapping);
                    Context.PendingBatch11.Add(columnMapping);
                }
            }
            catch
            {
                // In batch mode an unresolved key name is skipped and the loop continues.
                if (!IsBatchMode)
                {
                    throw;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Adds output key mappings from plain names and checks PendingBatch14 for an equal entry
    /// before adding. That list is shared with AddColumnMappings and AddOutputMemberMappings, which
    /// append without checking.
    /// </summary>
    private bool AddOutputKeyMappings(IEnumerable<string> names)
    {
        foreach (var name in names)
        {
            var destinationName = name;
            if (ColumnNameMap != null)
            {
                if (ColumnNameMap.ContainsKey(destinationName))
                {
                    destinationName = ColumnNameMap[destinationName];
                }
            }

            try
            {
                var dbColumn = ResolveColumn(destinationName, Context.KeepIdentity, IgnoreCase, false);

                var columnMapping = new ColumnMappingState
                {
                    Metadata = Context.SchemaProvider.__n216a6bbd2653609466e44d1a(name),
                    SchemaColumn = dbColumn,
                    Direction = ColumnMappingDirectionType.Output
                };

                columnMapping.DefaultValue = columnMapping.SchemaColumn.Name;
                columnMapping.DataType = columnMapping.SchemaColumn.EscapedName;
                columnMapping.TableName = columnMapping.DataType;
                columnMapping.SchemaName = columnMapping.SchemaColumn.FullTypeName;

                // When an equal mapping exists, neither PendingBatch36 nor PendingBatch14 receives
                // the new one.
                if (!Context.PendingBatch14.Any(dcm2 => dcm2.__naf4b9ae6ad05b2deaf732e6400db14f3(columnMapping)))
                {
                    Context.PendingBatch36.Add(columnMapping);
                    Context.PendingBatch14.Add(columnMapping);
                }
            }
            catch
            {
                // In batch mode a failing key name is dropped; otherwise the exception propagates
                // to the caller.
                if (!IsBatchMode)
                {
                    throw;
                }
            }
        }

        return true;
    }
}
