/*
 * Wraps another DbDataReader and forwards each member to it unchanged, with one exception. Each
 * time Read moves to a row, it appends the Int32 in the column named ZZZ_Recursion to
 * RecursionValues. That column's ordinal is found once, in the constructor. Callers iterate with
 * Read and then use the collected values.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

internal class RecursionDataReader : DbDataReader
{
    /// <summary>
    /// Gains one entry per row read, in row order. This class never clears it.
    /// </summary>
    public List<int> RecursionValues { get; set; } = new List<int>();
    public int RecursionOrdinal { get; set; }

    public DbDataReader InnerReader { get; set; }

    public RecursionDataReader(DbDataReader reader)
    {
        InnerReader = reader;
        // GetOrdinal throws when the name is not found, so the inner reader must expose this
        // column.
        RecursionOrdinal = InnerReader.GetOrdinal("ZZZ_Recursion");
    }
    /// <summary>
    /// The members from here on only forward to InnerReader.
    /// </summary>
    public override int Depth => InnerReader.Depth;

    public override bool IsClosed => InnerReader.IsClosed;

    public override int RecordsAffected => InnerReader.RecordsAffected;

    public override int FieldCount => InnerReader.FieldCount;

    public override object this[int ordinal] => InnerReader[ordinal];

    public override object this[string name] => InnerReader[name];

    public override bool HasRows => InnerReader.HasRows;

    public override void Close()
    {
        // Closing the wrapper closes the inner reader; RecursionValues stays available.
        InnerReader.Close();
    }

    public override DataTable GetSchemaTable()
    {
        return InnerReader.GetSchemaTable();
    }
    public override bool NextResult()
    {
        // Moving to the next result set does not reset RecursionValues or look up RecursionOrdinal
        // again.
        return InnerReader.NextResult();
    }
    public override bool Read()
    {
        var result = InnerReader.Read();
        // Only a true result has a current row, so reading three rows gives three entries and the
        // final false adds none.
        if (result)
        {
            // The value is captured before the caller sees the row, even if the caller never reads
            // that column.
            var id = InnerReader.GetInt32(RecursionOrdinal);
            RecursionValues.Add(id);
        }
        return result;
    }
    public override bool GetBoolean(int i)
    {
        return InnerReader.GetBoolean(i);
    }

    public override byte GetByte(int i)
    {
        return InnerReader.GetByte(i);
    }

    public override long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
    {
        return InnerReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
    }

    public override char GetChar(int i)
    {
        return InnerReader.GetChar(i);
    }

    public override long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
    {
        return InnerReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
    }

    public override System.Guid GetGuid(int i)
    {
        return InnerReader.GetGuid(i);
    }

    public override short GetInt16(int i)
    {
        return InnerReader.GetInt16(i);
    }

    public override int GetInt32(int i)
    {
        return InnerReader.GetInt32(i);
    }

    public override long GetInt64(int i)
    {
        return InnerReader.GetInt64(i);
    }

    public override System.DateTime GetDateTime(int i)
    {
        return InnerReader.GetDateTime(i);
    }

    public override string GetString(int i)
    {
        return InnerReader.GetString(i);
    }

    public override decimal GetDecimal(int i)
    {
        return InnerReader.GetDecimal(i);
    }

    public override double GetDouble(int i)
    {
        return InnerReader.GetDouble(i);
    }

    public override float GetFloat(int i)
    {
        return InnerReader.GetFloat(i);
    }

    public override string GetName(int i)
    {
        return InnerReader.GetName(i);
    }

    public override int GetValues(object[] values)
    {
        return InnerReader.GetValues(values);
    }

    public override bool IsDBNull(int i)
    {
        return InnerReader.IsDBNull(i);
    }

    public override int GetOrdinal(string name)
    {
        return InnerReader.GetOrdinal(name);
    }

    public override string GetDataTypeName(int i)
    {
        return InnerReader.GetDataTypeName(i);
    }

    public override System.Type GetFieldType(int i)
    {
        return InnerReader.GetFieldType(i);
    }

    public override object GetValue(int ordinal)
    {
        return InnerReader.GetValue(ordinal);
    }

    public override System.Collections.IEnumerator GetEnumerator()
    {
        // Rows advanced through the inner reader's own enumerator do not pass through Read above,
        // so they are not recorded.
        return InnerReader.GetEnumerator();
    }
}
