using System.Collections.Generic;
using System.Data;
using System.Linq;
using Z.BulkOperations;
using Z.BulkOperations.Internal;

/// <summary>
/// Snapshot of a DataTable: its rows are copied into Items when the cursor is built, so rows added
/// afterwards are not walked.
/// </summary>
internal class DataTableCursor : ListCursor<DataRow>
{
    internal DataTable Table;

    /// <summary>Constructor.</summary>
    /// <param name="list">The list.</param>
    public DataTableCursor(DataTable list)
    {
        this.source = list;
        this.Table = list;
        this.Items = list.AsEnumerableCore().ToList();
        // Setting Enumerator makes ReadNext stream through it, and it also makes MoveLast and
        // MoveAt throw, even though Items is indexed.
        this.Enumerator = this.Items.GetEnumerator();
        isStreaming = false;
        count = list.Rows.Count;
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
        return new DataColumnAccessor(ordinal);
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
        return new DataColumnAccessor(columnName);
    }

    public override IDataReader ToDataReaderWith(IEnumerable<PropertyAccessor> mappedColumns)
    {
        return new MappedDataReader(this, mappedColumns.ToList());
    }

    /// <summary>
    /// Reads straight from the live table rather than the snapshot, so the index refers to
    /// Table.Rows.
    /// </summary>
    public override object GetItem(int index)
    {
        return Table.Rows[index];
    }

    public override object GetValue(PropertyAccessor accessor)
    {
        if (accessor.isOrdinal)
        {
            if (accessor is EmptyAccessor)
            {
                return position;
            }
        }

        return accessor.GetValue(current);
    }
}
