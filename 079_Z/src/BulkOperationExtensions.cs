/*
 * Trims a bulk operation's column mappings to fit the first item of the data source, and turns
 * output directions into input ones where values cannot be written back. A string-keyed dictionary
 * item supplies its keys as column names, and any other item supplies its public instance property
 * names, the same split GetSourceColumnNames makes. A mapping with no matching source name is
 * removed from ColumnMappings, ColumnNameMap and ExtraColumns together. Only the first item is
 * examined, and later items are not checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Z.BulkOperations;

internal static class BulkOperationExtensions
{
    internal static void ConfigureColumnMappings<T>(this BulkOperation<T> item, IEnumerable<object> dataSource) where T : class
    {
        // Get item type
        object firstItem = dataSource.First();
        // Both Dictionary<string, object> and ExpandoObject pass this test, so both take the
        // key-based branch.
        var matchExpandoObject = firstItem is IDictionary<string, object>;

        if (matchExpandoObject)
        {
            var columnNames = item.GetSourceColumnNames(firstItem);

            // Remove mappings without a source column
            foreach (var columnMapping in item.ColumnMappings.Where(cm => columnNames.All(x => x != cm.SourceName)).ToList())
            {
                // The ToList in the loop query takes a snapshot of the matches, so removing from
                // ColumnMappings here does not break the enumeration.
                item.ColumnMappings.Remove(columnMapping);

                // Every removed mapping must also have an entry in ColumnNameMap, and a missing
                // entry raises the general exception.
                if (item.ColumnNameMap.Remove(columnMapping.SourceName) == false)
                {
                    throw new Exception(ExceptionMessage.GeneralException);
                }

                if (item.ExtraColumns != null && item.ExtraColumns.Count > 0)
                {
                    item.ExtraColumns.Remove(columnMapping.SourceName);
                }
            }

            // Only dictionaries that are not ExpandoObject have their directions changed. For
            // example, a Dictionary<string, object> key mapped as InputOutput becomes Input, while
            // the same mapping on an ExpandoObject stays InputOutput.
            if (firstItem.GetType() != typeof(System.Dynamic.ExpandoObject))
            {
                foreach (var columnMapping in item.ColumnMappings.Where(cm => columnNames.Any(x => x == cm.SourceName)).ToList())
                {
                    if (columnMapping.Direction == ColumnMappingDirectionType.InputOutput ||
                        columnMapping.Direction == ColumnMappingDirectionType.Output)
                    {
                        columnMapping.Direction = ColumnMappingDirectionType.Input;
                    }
                }

                foreach (var columnMapping in item.ColumnMappings.Where(cm => columnNames.Any(x => x == cm.SourceName)).ToList())
                {
                    if (columnMapping.Direction == ColumnMappingDirectionType.FormulaOutput)
                    {
                        columnMapping.Direction = ColumnMappingDirectionType.Formula;
                    }
                }
            }

            return;
        }

        // For other items the property names act as column names, and they are matched by exact,
        // case-sensitive comparison.
        var properties = firstItem.GetType()
            .GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy)
            .ToList();

        // Remove mappings without a source property
        foreach (var columnMapping in item.ColumnMappings.Where(cm => properties.All(property => property.Name != cm.SourceName)).ToList())
        {
            item.ColumnMappings.Remove(columnMapping);

            if (item.ColumnNameMap.Remove(columnMapping.SourceName) == false)
            {
                throw new Exception(ExceptionMessage.GeneralException);
            }

            if (item.ExtraColumns != null && item.ExtraColumns.Count > 0)
            {
                item.ExtraColumns.Remove(columnMapping.SourceName);
            }
        }

        {
            // A property counts as read-only only when it has no set accessor, with SetMethod null
            // and CanWrite false. A get-only property mapped as Output, for example, becomes
            // Input.
            foreach (var columnMapping in item.ColumnMappings.Where(cm => properties.Any(property => property.Name == cm.SourceName && property.SetMethod == null && !property.CanWrite)).ToList())
            {
                if (columnMapping.Direction == ColumnMappingDirectionType.InputOutput ||
                    columnMapping.Direction == ColumnMappingDirectionType.Output)
                {
                    columnMapping.Direction = ColumnMappingDirectionType.Input;
                }
            }
        }

        {
            foreach (var columnMapping in item.ColumnMappings.Where(cm => properties.Any(property => property.Name == cm.SourceName && property.SetMethod == null && !property.CanWrite)).ToList())
            {
                // FormulaOutput becomes Formula under the same read-only rule as the loop above.
                if (columnMapping.Direction == ColumnMappingDirectionType.FormulaOutput)
                {
                    columnMapping.Direction = ColumnMappingDirectionType.Formula;
                }
            }
        }
    }

    /// <summary>
    /// Retrieve the column names of the first source item.
    /// </summary>
    internal static List<string> GetColumnNames<T>(this BulkOperation<T> valueThis, IEnumerable<object> dataSource) where T : class
    {
        // Like ConfigureColumnMappings, this reads only the first item and throws on an empty
        // source.
        object firstItem = dataSource.First();
        var columnNames = valueThis.GetSourceColumnNames(firstItem);

        return columnNames;
    }

    /// <summary>
    /// Retrieve the column names of the source item.
    /// </summary>
    internal static List<string> GetSourceColumnNames<T>(this BulkOperation<T> valueThis, object firstItem) where T : class
    {
        // Dictionary keys come back in the dictionary's enumeration order.
        if (firstItem is IDictionary<string, object> dic)
        {
            return dic.Keys.ToList();
        }

        var firstItemType = firstItem.GetType();
        var properties = firstItemType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
        return properties.Select(x => x.Name).ToList();
    }
}
