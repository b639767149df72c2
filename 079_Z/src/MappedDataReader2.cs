/*
 * Exposes the reader behind a ReaderCursor as a new IDataReader, where field i is described by one
 * accessor and resolved through ordinals[i]. The constructor encodes each accessor as an ordinal:
 * a resolved reader ordinal for column and reader accessors, -1 plus selfOrdinal for an
 * EmptyAccessor that yields the cursor position, -1000000 minus k for the k-th constant value, and
 * -2000000 minus k for the k-th ConstantAccessor2, which is evaluated against the reader. GetValue
 * decodes these ranges and shortens values for accessors with a maximum length. Read advances the
 * cursor, and most typed getters and metadata members throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;

internal class MappedDataReader2 : IDataReader
{
    /// <summary>
    /// One entry per field; negative bands mark slots not read directly from the reader, as decoded
    /// in GetValue.
    /// </summary>
    public int[] ordinals;
    public IDataReader reader;
    public ReaderCursor iterator;
    public bool hasRecordAccessors;
    /// <summary>
    /// Holds only accessors that have a maximum length; other entries stay null.
    /// </summary>
    public PropertyAccessor[] accessors;
    /// <summary>
    /// Index of the EmptyAccessor field; -1 when there is none.
    /// </summary>
    public int selfOrdinal = -1;
    public List<object> nestedObjects = new List<object>();
    public List<object> constantValues = new List<object>();

    public MappedDataReader2(ReaderCursor iterator, List<PropertyAccessor> accessors)
    {
        this.iterator = iterator;
        reader = iterator.Reader;

        ordinals = new int[accessors.Count];
        this.accessors = new PropertyAccessor[accessors.Count];

        for (var i = 0; i < accessors.Count; i++)
        {
            var accessor = accessors[i];
            if (accessor is DataColumnAccessor accessorWithPropertyName)
            {
                ordinals[i] = accessorWithPropertyName.ResolveReaderOrdinal(reader);
            }
            else if (accessor is EmptyAccessor)
            {
                ordinals[i] = -1;
                selfOrdinal = i;
            }
            else if (accessor is ConstantAccessor)
            {
                // Each constant gets the next slot: the first maps to -1000000 and the second to
                // -1000001, which GetValue turns back into index 1 as -(-1000001) - 1000000.
                ordinals[i] = -1000000 - constantValues.Count;
                constantValues.Add((accessor as ConstantAccessor).ConstantValue);
            }
            else if (accessor is ConstantAccessor2)
            {
                ordinals[i] = -2000000 - nestedObjects.Count;
                nestedObjects.Add(accessor);
            }
            else if (accessor is DataReaderAccessor accessorBase)
            {
                ordinals[i] = accessorBase.ResolveOrdinal(reader);
            }
            else
            {
                throw new Exception("Invalid accessor");
            }

            // Keeping only maximum-length accessors lets GetValue skip the array entirely when
            // hasRecordAccessors is false.
            if (accessor.HasMaximumLength)
            {
                hasRecordAccessors = true;
                this.accessors[i] = accessor;
            }
        }
    }

    public object GetValue(int i)
    {
        if (i == selfOrdinal)
            return iterator.position;

        var ordinal = ordinals[i];
        // The -2000000 band must be tested first because those values are also at most -1000000;
        // tested the other way, nested slot 0 would be read as constant index 1000000.
        if (ordinal <= -2000000)
        {
            var constant = -ordinal - 2000000;
            var accessor = (ConstantAccessor2)nestedObjects[constant];

            return accessor.GetValue(reader);
        }

        if (ordinal <= -1000000)
        {
            var scope = -ordinal - 1000000;
            return constantValues[scope];
        }

        // Truncation mirrors AccessorIterator.GetValue: a MaximumLength of 10 cuts a 25-character
        // value to 10 characters, and null, DBNull or a MaximumLength of zero or less pass through
        // unchanged.
        if (hasRecordAccessors)
        {
            if (accessors[i] != null)
            {
                if (accessors[i].HasMaximumLength)
                {
                    var accessor = accessors[i];
                    var value = reader.GetValue(ordinals[i]);

                    if (value != null && value != DBNull.Value && accessor.MaximumLength > 0)
                    {
                        var stringValue = value.ToString();
                        return stringValue.Substring(0, Math.Min(stringValue.Length, accessor.MaximumLength));
                    }
                    return value;
                }
            }
        }

        return reader.GetValue(ordinals[i]);
    }

    public void Close()
    {
    }

    public int Depth => throw new NotImplementedException();

    public System.Data.DataTable GetSchemaTable()
    {
        throw new NotImplementedException();
    }

    public bool IsClosed => throw new NotImplementedException();

    public bool NextResult()
    {
        throw new NotImplementedException();
    }

    public bool Read()
    {
        return iterator.ReadNext();
    }

    public int RecordsAffected => throw new NotImplementedException();

    /// <summary>
    /// Close does nothing and Dispose only clears this wrapper's references, so the underlying
    /// reader is left open for its owner.
    /// </summary>
    public void Dispose()
    {
        iterator = null;
        reader = null;
    }

    public int FieldCount => ordinals.Length;

    public bool GetBoolean(int i)
    {
        throw new NotImplementedException();
    }

    public byte GetByte(int i)
    {
        throw new NotImplementedException();
    }

    public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
    {
        throw new NotImplementedException();
    }

    public char GetChar(int i)
    {
        throw new NotImplementedException();
    }

    public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
    {
        throw new NotImplementedException();
    }

    public IDataReader GetData(int i)
    {
        throw new NotImplementedException();
    }

    public string GetDataTypeName(int i)
    {
        throw new NotImplementedException();
    }

    public DateTime GetDateTime(int i)
    {
        throw new NotImplementedException();
    }

    public decimal GetDecimal(int i)
    {
        throw new NotImplementedException();
    }

    public double GetDouble(int i)
    {
        throw new NotImplementedException();
    }

    public Type GetFieldType(int i)
    {
        if (i == selfOrdinal)
        {
            return typeof(int);
        }
        var ordinal = ordinals[i];
        if (ordinal <= -1000000)
        {
            // Nested ConstantAccessor2 slots have no stored value, so they report typeof(object),
            // as do null or DBNull constants.
            var value = ordinal > -2000000 ? constantValues[-ordinal - 1000000] : null;
            return value == null || value == DBNull.Value ? typeof(object) : value.GetType();
        }
        // Constant slots are answered above, so only reader ordinals reach this line.
        return reader.GetFieldType(ordinal);
    }

    public float GetFloat(int i)
    {
        throw new NotImplementedException();
    }

    public Guid GetGuid(int i)
    {
        throw new NotImplementedException();
    }

    public short GetInt16(int i)
    {
        throw new NotImplementedException();
    }

    public int GetInt32(int i)
    {
        throw new NotImplementedException();
    }

    public long GetInt64(int i)
    {
        throw new NotImplementedException();
    }

    public string GetName(int i)
    {
        throw new NotImplementedException();
    }

    public int GetOrdinal(string name)
    {
        throw new NotImplementedException();
    }

    public string GetString(int i)
    {
        throw new NotImplementedException();
    }

    public int GetValues(object[] values)
    {
        throw new NotImplementedException();
    }

    public bool IsDBNull(int i)
    {
        throw new NotImplementedException();
    }

    public object this[string name] => throw new NotImplementedException();

    public object this[int i] => throw new NotImplementedException();
}
