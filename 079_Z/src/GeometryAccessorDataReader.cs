/*
 * Extends AccessorDataReader so values whose runtime type lives in the NetTopologySuite.Geometries
 * namespace become SQL Server serialized bytes, with the accessor's IsGeography flag passed to the
 * converter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;

internal class GeometryAccessorDataReader : AccessorDataReader
{
    public GeometryAccessorDataReader(BulkReaderSource iterator)
        : base(iterator)
    {
    }
    public GeometryAccessorDataReader(BulkReaderSource iterator, IEnumerable<PropertyAccessor> accessors)
        : base(iterator, accessors)
    {
    }

    public override object GetValue(int i)
    {
        var value = _iterator.GetValue(_accessors[i]);

        if (value != null)
        {
            if (value.GetType().FullName.StartsWith("NetTopologySuite.Geometries."))
            {
                value = SqlServerBytesConverter.ToSqlServerBytes(value, _accessors[i].IsGeography);
            }
        }

        if (value != null)
        {
            // A SqlBytes result is unwrapped to its byte array; one with a null Buffer is returned
            // as is.
            if (value is SqlBytes sqlBytes)
            {
                if (sqlBytes.Buffer != null)
                {
                    value = sqlBytes.Buffer;
                }
            }
        }
        return value;
    }
}
