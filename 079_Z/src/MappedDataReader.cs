/*
 * Presents the rows of a DataTableCursor as an IDataReader whose fields come from a list of
 * PropertyAccessor mappings instead of the table's own columns. The constructor encodes each
 * mapping into ColumnMap: a table ordinal for a DataColumnAccessor, -1 for the EmptyAccessor slot,
 * or an index into ConstantValues or ComputedValues packed into negative bands below -1000000 and
 * -2000000. GetValue and GetFieldType decode that map to pick a source for each field. Read
 * advances the shared cursor, and GetValue reads its current row, so Read must be called before
 * fields are read. Most other IDataReader members throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Data;

internal class MappedDataReader : IDataReader
{
    /// <summary>
    /// One entry per mapping: zero or more is a table ordinal, -1 marks the expando slot, -1000000
    /// down to -1999999 encodes a ConstantValues index, and -2000000 or lower encodes a
    /// ComputedValues index.
    /// </summary>
    public int[]              ColumnMap;
    public DataTable          SchemaTable;
    public DataTableCursor    Source;
    public bool               HasMappedColumns;
    /// <summary>
    /// Non-null only at positions whose DataColumnAccessor reports IsString, so GetValue can find
    /// the MaxLength to apply.
    /// </summary>
    public PropertyAccessor[] MappedProperties;
    /// <summary>
    /// Stays -1 when no EmptyAccessor is mapped; if there are several, the last one wins.
    /// </summary>
    public int                ExpandoColumnIndex = -1;
    public List<object>       ConstantValues = new List<object>();
    public List<object>       ComputedValues = new List<object>();

    public MappedDataReader(DataTableCursor source, List<PropertyAccessor> columnMappingList)
    {
        this.Source = source;
        this.SchemaTable = source.Table;

        this.ColumnMap = new int[columnMappingList.Count];
        this.MappedProperties = new PropertyAccessor[columnMappingList.Count];

        int i = 0;
        for (; i < columnMappingList.Count; i++)
        {
            PropertyAccessor columnMapping = columnMappingList[i];

            DataColumnAccessor dataColumnAccessor = columnMapping as DataColumnAccessor;

            if (dataColumnAccessor != null)
            {
                // The resolved ordinal is used to index both the DataRow and SchemaTable.Columns.
                this.ColumnMap[i] = dataColumnAccessor.ResolveTableOrdinal(this.SchemaTable);

                if (columnMapping.IsString)
                {
                    this.HasMappedColumns = true;
                    this.MappedProperties[i] = columnMapping;
                }
            }
            else if (columnMapping is EmptyAccessor)
            {
                this.ColumnMap[i] = -1;
                this.ExpandoColumnIndex = i;
            }
            else if (columnMapping is ConstantAccessor)
            {
                // The offset encodes the list index before the add; the third constant (Count 2)
                // gets -1000002, which GetValue decodes as 1000002 - 1000000 = 2.
                this.ColumnMap[i] = -1000000 - this.ConstantValues.Count;
                this.ConstantValues.Add(((ConstantAccessor)columnMapping).ConstantValue);
            }
            else if (columnMapping is ConstantAccessor2)
            {
                // The first computed mapping gets -2000000, the second -2000001.
                this.ColumnMap[i] = -2000000 - this.ComputedValues.Count;
                this.ComputedValues.Add(columnMapping);
            }
            else
            {
                // Any other accessor type rejects the whole mapping list.
                throw new Exception("Invalid Column");
            }
        }
    }

    public object GetValue(int i)
    {
        // Checked before ColumnMap because the expando slot holds -1, which is not a usable row
        // index; the field's value is the cursor's position.
        if (i == this.ExpandoColumnIndex)
        {
            return this.Source.position;
        }

        int ordinal = this.ColumnMap[i];

        // The computed band must be tested first, since its values also satisfy the constant test
        // below.
        if (ordinal <= -2000000)
        {
            int computedIndex = -ordinal - 2000000;
            return ((ConstantAccessor2)this.ComputedValues[computedIndex]).GetValue((DataRow)this.Source.current);
        }

        if (ordinal <= -1000000)
        {
            int constantIndex = -ordinal - 1000000;
            return this.ConstantValues[constantIndex];
        }

        // For a string-mapped column with MaxLength 5, "abcdefg" becomes "abcde"; null, DBNull or
        // a MaxLength of zero or less returns the raw value, and other values are returned as
        // their ToString text.
        if (this.HasMappedColumns && this.MappedProperties[i] != null && this.MappedProperties[i].IsString)
        {
            PropertyAccessor property = this.MappedProperties[i];
            object value = ((DataRow)this.Source.current)[this.ColumnMap[i]];

            if (value != null && value != DBNull.Value && property.MaxLength > 0)
            {
                string text = value.ToString();
                return text.Substring(0, Math.Min(text.Length, property.MaxLength));
            }

            return value;
        }

        return ((DataRow)this.Source.current)[this.ColumnMap[i]];
    }

    public void               Close() { }
    public int                Depth { get { throw new NotImplementedException(); } }
    public DataTable          GetSchemaTable() { throw new NotImplementedException(); }
    public bool               IsClosed { get { throw new NotImplementedException(); } }
    public bool               NextResult() { throw new NotImplementedException(); }
    /// <summary>
    /// Moves the shared cursor, which changes what GetValue and the expando position return.
    /// </summary>
    public bool               Read() { return this.Source.ReadNext(); }
    public int                RecordsAffected { get { throw new NotImplementedException(); } }

    /// <summary>
    /// After this, GetValue and GetFieldType fail with a NullReferenceException because Source and
    /// SchemaTable are gone.
    /// </summary>
    public void Dispose()
    {
        this.Source = null;
        this.SchemaTable = null;
    }

    /// <summary>
    /// Counts every mapping, including the expando, constant and computed slots.
    /// </summary>
    public int                FieldCount { get { return this.ColumnMap.Length; } }
    public bool               GetBoolean(int i) { throw new NotImplementedException(); }
    public byte               GetByte(int i) { throw new NotImplementedException(); }
    public long               GetBytes(int i, long l, byte[] bytes, int i1, int i2) { throw new NotImplementedException(); }
    public char               GetChar(int i) { throw new NotImplementedException(); }
    public long               GetChars(int i, long l, char[] chars, int i1, int i2) { throw new NotImplementedException(); }
    public IDataReader        GetData(int i) { throw new NotImplementedException(); }
    public string             GetDataTypeName(int i) { throw new NotImplementedException(); }
    public DateTime           GetDateTime(int i) { throw new NotImplementedException(); }
    public decimal            GetDecimal(int i) { throw new NotImplementedException(); }
    public double             GetDouble(int i) { throw new NotImplementedException(); }

    /// <summary>
    /// Constant columns report the type of their value (object when null) and computed columns
    /// object, since their negative ordinals have no table column.
    /// </summary>
    public Type GetFieldType(int i)
    {
        // Tested first for the same reason as in GetValue: the -1 in ColumnMap is not a column
        // index.
        if (i == this.ExpandoColumnIndex)
        {
            return typeof(int);
        }

        int ordinal = this.ColumnMap[i];

        if (ordinal <= -1000000)
        {
            // The computed band yields null, so it reports object; a constant at -1000001 reads
            // ConstantValues[1].
            object value = ordinal > -2000000 ? this.ConstantValues[-ordinal - 1000000] : null;
            return value == null || value == DBNull.Value ? typeof(object) : value.GetType();
        }

        return this.SchemaTable.Columns[ordinal].DataType;
    }

    public float              GetFloat(int i) { throw new NotImplementedException(); }
    public Guid               GetGuid(int i) { throw new NotImplementedException(); }
    public short              GetInt16(int i) { throw new NotImplementedException(); }
    public int                GetInt32(int i) { throw new NotImplementedException(); }
    public long               GetInt64(int i) { throw new NotImplementedException(); }
    public string             GetName(int i) { throw new NotImplementedException(); }
    public int                GetOrdinal(string s) { throw new NotImplementedException(); }
    public string             GetString(int i) { throw new NotImplementedException(); }
    public int                GetValues(object[] objects) { throw new NotImplementedException(); }
    public bool               IsDBNull(int i) { throw new NotImplementedException(); }
    public object             this[string name] { get { throw new NotImplementedException(); } }
    public object             this[int i] { get { throw new NotImplementedException(); } }
}
