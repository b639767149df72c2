/*
 * Walks a sequence of items one at a time for the bulk reader, in one of two modes fixed by the
 * constructor: list mode indexes into Items up to count, while streaming mode advances an
 * enumerator and can only go forward. ReadNext serves both modes, but MoveLast, MoveAt and the
 * position-based SetValue read Items and so only work in list mode.
 */
using System;
using System.Collections.Generic;
using Z.BulkOperations;

internal class ListCursor<T> : AccessorIterator, ICursor<T>, BulkReaderSource, IDisposable
{
    internal IEnumerator<T> Enumerator;
    internal IEnumerable<T> Source2;
    internal IList<T> Items;

    internal ListCursor()
    {
    }

    /// <summary>Constructor.</summary>
    /// <param name="list">The list.</param>
    public ListCursor(IList<T> list)
    {
        source = list;
        Items = list;
        isStreaming = false;
        hasElement = list.Count > 0;
        count = list.Count;
    }

    public ListCursor(IEnumerable<T> list)
    {
        source = list;
        isStreaming = true;
        Enumerator = list.GetEnumerator();
    }

    public ListCursor(IEnumerator<T> list)
    {
        source = list;
        isStreaming = true;
        Enumerator = list;
    }

    public virtual void SetValue(int position, PropertyAccessor accessor, object value)
    {
        var obj = this.Items[position];
        accessor.SetValue(obj, value);
    }

    public override bool ReadNext()
    {
        // The first call does not advance; it only reports whether current already holds an item.
        if (isFirstRead)
        {
            isFirstRead = false;
            return current != null;
        }

        if (Enumerator != null)
        {
            var result = Enumerator.MoveNext();

            if (result)
            {
                current = Enumerator.Current;
                position++;
            }

            return result;
        }

        // In list mode with count 3, position 1 moves to 2 and returns true, while position 2
        // returns false.
        if (position + 1 < count)
        {
            position++;
            current = this.Items[position];
            return true;
        }

        return false;
    }

    public override bool MoveLast()
    {
        // Throws whenever an enumerator is set, so stepping back only runs in list mode.
        if (Enumerator != null) throw new Exception($"MoveLast require a not null enumerator. {ExceptionMessage.GeneralException}");

        if (position > 0)
        {
            position--;
            current = this.Items[position];
            return true;
        }

        return false;
    }

    public override bool MoveAt(int index)
    {
        if (Enumerator != null) throw new Exception($"MoveAt require a not null enumerator. {ExceptionMessage.GeneralException}");

        // An index outside 0 to count - 1 returns false and leaves position and current unchanged.
        if (index >= 0 && index < count)
        {
            current = this.Items[index];
            position = index;
            return true;
        }

        return false;
    }

    public override void Dispose()
    {
        Enumerator?.Dispose();

        this.Enumerator = null;
        this.Items = null;
    }
}
