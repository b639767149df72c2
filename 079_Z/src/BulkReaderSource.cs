/*
 * Defines a disposable, cursor-style row source. Callers resolve columns to PropertyAccessor
 * handles by name, by index or by members, and move with MoveNext or by setting CurrentRow. They
 * then read or write values through those handles and can expose the rows as an IDataReader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;

internal interface BulkReaderSource : IDisposable
{
    bool IsOpen { get; }
    bool IsClosed { get; }
    int Count { get; }
    int CurrentRow { get; set; }
    object Current { get; }

    PropertyAccessor GetColumn(string name);
    PropertyAccessor GetColumn(params MemberInfo[] members);
    PropertyAccessor GetColumn(MemberAccessor column);
    PropertyAccessor FindColumn(int index);
    PropertyAccessor FindColumn(string name);

    object GetValue(PropertyAccessor accessor);
    Type GetColumnType(PropertyAccessor accessor);
    void SetValue(PropertyAccessor accessor, object value);
    /// <summary>
    /// This overload also takes an int position next to the accessor, the same shape
    /// IAccessorReader declares.
    /// </summary>
    void SetValue(int position, PropertyAccessor accessor, object value);

    bool MoveNext();
    bool HasNextResult();
    bool IsNull(int index);
    BulkReaderSource Select(int index);
    object GetRawValue(int index);
    IDataReader ToDataReader();
    IDataReader ToDataReader(IEnumerable<PropertyAccessor> columns);
    IDataReader ToDataReader(IEnumerable<PropertyAccessor> columns, bool ignoreDestinationPosition);
}
