/*
 * Defines a reader that loads a list of ColumnMappingState columns, gets and sets values through
 * PropertyAccessor handles, and reads column values by index.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using Core.ExpressionVisitors;
using System.Linq.Expressions;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.Driver.Sql;

#pragma warning disable 1591, 0219, 0168

internal interface IAccessorReader
{
    void SetValue(int position, PropertyAccessor accessor, object value);
    object GetValue(PropertyAccessor accessor);
    void LoadColumns(List<ColumnMappingState> columns);
    object GetColumnValue(int index);
}
