/*
 * Wraps an IDataReader as a forward-only cursor and splits it into batch cursors that all read
 * from the same underlying reader. The row count is taken from RecordsAffected when it is
 * positive, and a count of -1 means unknown. That choice decides which accessor type is created
 * and whether ReadNext stops at count or at ReadLimit. ReadBatch hands out child cursors one after
 * another, so each batch must be read before the next one is requested, because every child
 * advances the shared reader. Readers that implement IAccessorReader receive value lookups, writes
 * and item fetches directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Z.BulkOperations;
using Z.BulkOperations.Internal;

internal class ReaderCursor : AccessorIterator
{
    public bool IsCompleted;
    public IDataReader Reader;
    public IAccessorReader ValueSource;
    public bool HasRow = true;
    public int ReadLimit = -1;
    public int TakenCount = -1;
    private ReaderCursor lastBatch;

    public ReaderCursor(IDataReader reader)
    {
        this.Reader = reader;
        isStreaming = true;
        if (reader is DbDataReader)
        {
            try
            {
                // A failure while reading HasRows or RecordsAffected marks the count as unknown
                // instead of failing construction.
                if ((reader as DbDataReader).HasRows && reader.RecordsAffected > 0) count = reader.RecordsAffected;
            }
            catch (Exception)
            {
                count = -1;
            }
        }
        else
        {
            if (reader != null)
            {
                try
                {
                    if (reader.RecordsAffected > 0) count = reader.RecordsAffected;
                }
                catch (Exception)
                {
                    count = -1;
                }
            }
        }

        ValueSource = reader as IAccessorReader;
    }

    public override object GetValue(PropertyAccessor accessor)
    {
        if (accessor.isOrdinal)
        {
            // An ordinal EmptyAccessor yields the current row index rather than a column value.
            if (accessor is EmptyAccessor)
            {
                return position;
            }
        }
        else
        {
            // Named accessors go to an IAccessorReader first and then to a DataReaderAccessor;
            // ordinal accessors other than EmptyAccessor fall through to the last line.
            if (ValueSource != null)
            {
                return ValueSource.GetValue(accessor);
            }

            if (accessor is DataReaderAccessor)
            {
                return ((DataReaderAccessor)accessor).GetValue(Reader);
            }
        }

        return accessor.GetValue(Reader);
    }

    public object GetValue(int i)
    {
        return Reader.GetValue(i);
    }

    /// <summary>Creates an accessor for the column.</summary>
    /// <param name="columnName">Name of the column.</param>
    /// <returns>The column accessor.</returns>
    public override PropertyAccessor CreatePathAccessor(string columnName)
    {
        return CreateKeyAccessor(columnName);
    }

    /// <summary>Creates an accessor for the column.</summary>
    /// <param name="ordinal">The Ordinal.</param>
    /// <returns>The column accessor.</returns>
    public override PropertyAccessor CreateIndexAccessor(int ordinal)
    {
        PropertyAccessor accessor;
        // With a known count the column is read through a DataReaderAccessor; with count -1 a
        // DataColumnAccessor is used instead.
        if (count != -1)
        {
            accessor = new DataReaderAccessor(ordinal);
            return accessor;
        }
        else
        {
            accessor = new DataColumnAccessor(ordinal);
            return accessor;
        }
    }

    /// <summary>Creates an accessor for the column.</summary>
    /// <param name="columnName">Name of the column.</param>
    /// <returns>The column accessor.</returns>
    public override PropertyAccessor WrapAccessor(MemberAccessor columnName)
    {
        return CreateKeyAccessor(columnName.ToString());
    }

    /// <summary>Creates an accessor for the column.</summary>
    /// <param name="columnName">Name of the column.</param>
    /// <returns>The column accessor.</returns>
    public override PropertyAccessor CreateKeyAccessor(string columnName)
    {
        PropertyAccessor accessor;
        if (count != -1)
        {
            accessor = new DataReaderAccessor(columnName);
            return accessor;
        }
        else
        {
            accessor = new DataColumnAccessor(columnName);
            return accessor;
        }
    }

    public override bool ReadNext()
    {
        if (isFirstRead)
        {
            isFirstRead = false;
            return current != null;
        }

        if (HasRow == false) return false;
        if (count != -1)
        {
            // Stops before calling Reader.Read once the batch size is used up: with count 3,
            // position 2 gives false, so the shared reader is not moved into the next batch's
            // rows.
            HasRow = position < count - 1;
            if (HasRow)
            {
                HasRow = Reader.Read();
                if (HasRow) position++;
                else IsCompleted = true;
            }

            return HasRow;
        }
        else
        {
            // A ReadLimit of -1 means no limit; with ReadLimit 100, reading stops when position
            // reaches 99.
            if (ReadLimit == -1 || position < ReadLimit - 1)
            {
                HasRow = Reader.Read();
                if (HasRow) position++;
                else IsCompleted = true;
                return HasRow;
            }
            else
            {
                HasRow = false;
                return HasRow;
            }
        }
    }

    public override BulkReaderSource ReadBatch(int batchSize)
    {
        // A batch that reached the end of the reader, or a known count fully handed out, ends
        // batching, and null is returned.
        if (lastBatch != null && lastBatch.IsCompleted) HasRow = false;
        if (count != -1 && TakenCount >= count) HasRow = false;
        if(HasRow == false)
        {
            return null;
        }

        if (TakenCount == -1) TakenCount = 0;

        if (count == -1)
        {
            var supportedBatchSize = batchSize;
            ReaderCursor newReader = new ReaderCursor(Reader);
            newReader.ReadLimit = supportedBatchSize;
            // TakenCount grows by the full batch size even if the reader has fewer rows left; the
            // end is found instead through IsCompleted on the last batch.
            TakenCount += supportedBatchSize;
            lastBatch = newReader;
            return newReader;
        }
        else
        {
            var remainingRows = count - TakenCount;
            // With count 250 and batchSize 100, the batches hold 100, 100 and 50 rows, after which
            // TakenCount 250 stops further batches.
            var supportedBatchSize = Math.Min(batchSize, remainingRows);
            ReaderCursor newReader = new ReaderCursor(Reader);
            newReader.count = supportedBatchSize;
            TakenCount += supportedBatchSize;
            lastBatch = newReader;
            return newReader;
        }
    }

    /// <summary>
    /// Copies up to numberToRead rows into a new DataTable whose columns come from the schema
    /// table's ColumnName and DataType entries. Rows are read through ReadNext, so batch limits
    /// apply. The rows come back as a list-mode RowListCursor, which is empty when no row is left.
    /// </summary>
    public RowListCursor ReadDataTable(int numberToRead)
    {
        DataTable dtSchema = new DataTable();

        foreach (DataRow schemaRow in Reader.GetSchemaTable_Core().Rows)
        {
            DataColumn column = new DataColumn();
            column.ColumnName = schemaRow["ColumnName"].ToString();
            column.DataType = Type.GetType(schemaRow["DataType"].ToString());
            dtSchema.Columns.Add(column);
        }

        for (int i = 0; i < numberToRead; i++)
        {
            if (!ReadNext()) break;

            object[] rowValues = new object[Reader.FieldCount];
            Reader.GetValues(rowValues);
            dtSchema.Rows.Add(rowValues);
        }

        return new RowListCursor(dtSchema.AsEnumerableCore().ToList());
    }

    public override IDataReader ToDataReaderWith(IEnumerable<PropertyAccessor> mappedColumns)
    {
        return new MappedDataReader2(this, mappedColumns.ToList());
    }

    public override void SetValue(PropertyAccessor accessor, object value)
    {
        // Readers implementing IAccessorReader store the value at the current position; otherwise
        // the current object is changed in place.
        IAccessorReader dr = Reader as IAccessorReader;
        if (dr != null)
        {
            dr.SetValue(position, accessor, value);
        }
        else if (current != null)
        {
            accessor.SetValue(current, value);
        }
        else
        {
            throw new Exception($"Value cannot be set on null object. {ExceptionMessage.GeneralException}");
        }
    }

    public override void SetValue(int position, PropertyAccessor accessor, object value)
    {
        IAccessorReader dr = Reader as IAccessorReader;
        if (dr != null)
        {
            dr.SetValue(position, accessor, value);
        }
        else
        {
            // Without an IAccessorReader, the object comes from the base list at the given index.
            object obj = list[position];
            if (obj != null)
            {
                accessor.SetValue(obj, value);
            }
            else
            {
                throw new Exception($"Value cannot be set on null object. {ExceptionMessage.GeneralException}");
            }
        }
    }

    public override object GetItem(int index)
    {
        IAccessorReader dr = Reader as IAccessorReader;
        if (dr != null)
        {
            return dr.GetItem(index);
        }
        else
        {
            return base.GetItem(index);
        }
    }
}
