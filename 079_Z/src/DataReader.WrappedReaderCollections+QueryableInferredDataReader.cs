using System.Collections.Generic;
using System.Data;
using Z.BulkOperations;

/// <summary>
/// Cursor over DataRows; column access always goes through DataColumnAccessor, by name or by
/// ordinal.
/// </summary>
internal class RowListCursor : ListCursor<DataRow>
{
    public IEnumerable<DataRow> Rows;

    /// <summary>Constructor.</summary>
    /// <param name="list">The list.</param>
    public RowListCursor(IList<DataRow> list) : base(list)
    {
        Rows = list;
        this.source = list;
        this.Items = list;
        isStreaming = false;
        count = list.Count;
        hasElement = (list.Count > 0);
    }

    /// <summary>
    /// Streaming mode; count stays unset, so moving back or jumping to an index is rejected while
    /// the enumerator is alive.
    /// </summary>
    public RowListCursor(IEnumerable<DataRow> list)
    {
        Rows = list;

        this.source = list;
        this.Source2 = list;
        isStreaming = true;
        this.Enumerator = list.GetEnumerator();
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

        // Reads from the current row; this is null before the first successful ReadNext.
        return accessor.GetValue(current);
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
}
