/*
 * Wraps a non-generic IList as a forward-only row source for bulk operations, and its static
 * Create methods choose a cursor type for other sources such as DataTable, DataRow sequences,
 * generic sequences, data readers and enumerators. Values are read through PropertyAccessor
 * objects against the current item: an EmptyAccessor yields the item's position, and accessors
 * with a maximum length shorten the value's string form. ReadNext advances the enumerator and the
 * position. GetValueType may load the first item early, and it sets isFirstMoveNext so the next
 * ReadNext reports that item instead of skipping it. ToDataReaderWith and ToDataReaderWithMode
 * expose the iterator as an IDataReader over a given accessor list.
 */
using Z.BulkOperations.Internal.Accessors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

internal class AccessorIterator : BulkReaderSource, IDisposable
{
    /// <summary>
    /// Item loaded by the last successful ReadNext or by GetValueType's early read; GetValue and
    /// the positionless SetValue act on it, and it stays null until the first read.
    /// </summary>
    internal object current;
    internal IEnumerator enumerator;

    internal bool hasElement;
    internal bool isStreaming;
    internal object source;
    internal IList list;

    /// <summary>
    /// Set once GetValueType has pulled the first item, so the following ReadNext hands back that
    /// item rather than moving past it.
    /// </summary>
    internal bool isFirstMoveNext;

    #region Create

    /// <summary>
    /// Branch order decides the cursor: DataTable comes first, and IList&lt;DataRow&gt; is tested
    /// before IEnumerable&lt;DataRow&gt;, so a DataRow array or list gets the list constructor;
    /// anything matching no branch throws.
    /// </summary>
    public static BulkReaderSource Create(object source)
    {
        if (source is DataTable)
        {
            return new DataTableCursor((DataTable)source);
        }
        else if (source is IList<DataRow>)
        {
            return new RowListCursor((IList<DataRow>)source);
        }
        else if (source is IEnumerable<DataRow>)
        {
            return new RowListCursor((IEnumerable<DataRow>)source);
        }
        else if (source is IList)
        {
            return new AccessorIterator((IList)source);
        }
        else if (source is IEnumerable<object>)
        {
            return new ListCursor<object>((IEnumerable<object>)source);
        }
        else if (source is IDataReader)
        {
            return new ReaderCursor((IDataReader)source);
        }
        else if (source is IEnumerator<object>)
        {
            return new ListCursor<object>((IEnumerator<object>)source);
        }
        else
        {
            throw new Exception("Unsupported Source");
        }
    }

    public static BulkReaderSource Create(List<DataRow> list)
    {
        return new RowListCursor((IList<DataRow>)list);
    }

    public static BulkReaderSource Create<T>(IList<T> list) where T : class
    {
        return new ListCursor<T>(list);
    }

    public static BulkReaderSource Create<T>(IEnumerable<T> list) where T : class
    {
        return new ListCursor<T>(list);
    }

    public static BulkReaderSource Create(DataTable dt)
    {
        return new DataTableCursor(dt);
    }

    #endregion

    public virtual PropertyAccessor CreatePathAccessor(string expression)
    {
        return new MemberAccessor(expression);
    }

    public virtual PropertyAccessor CreateMemberAccessor(params System.Reflection.MemberInfo[] expression)
    {
        return new MemberAccessor(expression);
    }

    public virtual PropertyAccessor WrapAccessor(MemberAccessor expression)
    {
        return expression;
    }

    public virtual PropertyAccessor CreateIndexAccessor(int ordinal)
    {
        // Both helpers build bracketed path text for the same MemberAccessor constructor used by
        // CreatePathAccessor; ordinal 2 becomes "[2]" and key Name becomes "[Name]".
        return new MemberAccessor("[" + ordinal + "]");
    }

    public virtual PropertyAccessor CreateKeyAccessor(string propertyName)
    {
        return new MemberAccessor("[" + propertyName + "]");
    }

    public virtual object GetValue(PropertyAccessor accessor)
    {
        // A generated EmptyAccessor returns the current zero-based position instead of reading a
        // member; other generated accessors fall through to the normal read.
        if (accessor.IsGenerated)
        {
            if (accessor is EmptyAccessor)
            {
                return position;
            }
        }

        if (current != null)
        {
            // Truncation works on the string form: with MaximumLength 5, "abcdefgh" becomes
            // "abcde", and the number 123456 with MaximumLength 3 becomes the string "123"; null,
            // DBNull or a MaximumLength of zero or less returns the value unchanged.
            if (accessor.HasMaximumLength)
            {
                var value = accessor.GetValue(current);
                if (value != null && value != DBNull.Value && accessor.MaximumLength > 0)
                {
                    var stringValue = value.ToString();
                    return stringValue.Substring(0, Math.Min(stringValue.Length, accessor.MaximumLength));
                }
                return value;
            }

            return accessor.GetValue(current);
        }
        throw new Exception(string.Format("The item at position {0} is null. The DataSource cannot contains null DataRow/Entity (AccessorIterator.GetValue)." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue16(), Position));
    }

    public virtual Type GetValueType(PropertyAccessor accessor)
    {
        if (accessor.IsGenerated)
        {
            if (accessor is EmptyAccessor)
            {
                return typeof(int);
            }
        }

        // Before the first read there is no item to inspect, so the first one is loaded here and
        // flagged, keeping the next ReadNext from advancing past it.
        if (current == null)
        {
            ReadNext();
            isFirstMoveNext = true;
        }

        if (current != null)
        {
            return accessor.GetValue(current).GetType();
        }

        throw new Exception(string.Format("The item at position {0} is null. The DataSource cannot contains null DataRow/Entity (AccessorIterator.GetValueType)." + Z.BulkOperations.ExceptionMessage.PleaseReportTheIssue16(), Position));
    }

    public virtual void SetValue(PropertyAccessor accessor, object value)
    {
        if (current != null)
        {
            accessor.SetValue(current, value);
            return;
        }
        throw new Exception("Value cannot be set on null object. " + Z.BulkOperations.ExceptionMessage.GeneralException);
    }

    public virtual void SetValue(int position, PropertyAccessor accessor, object value)
    {
        // Indexes the list directly without touching the enumerator or position, so it needs list
        // to be set, as the IList constructor does.
        var obj = list[position];
        if (obj != null)
        {
            accessor.SetValue(obj, value);
            return;
        }

        throw new Exception("Value cannot be set on null object. " + Z.BulkOperations.ExceptionMessage.GeneralException);
    }

    public virtual IDataReader ToDataReader()
    {
        throw new Exception("ToDataReader require accessors. " + Z.BulkOperations.ExceptionMessage.GeneralException);
    }

    public virtual IDataReader ToDataReaderWith(IEnumerable<PropertyAccessor> accessors)
    {
        return new AccessorDataReader(this, accessors);
    }

    public virtual IDataReader ToDataReaderWithMode(IEnumerable<PropertyAccessor> accessors, bool isIteratorAccessor)
    {
        if (isIteratorAccessor)
            return new GeometryAccessorDataReader(this, accessors);
        return new AccessorDataReader(this, accessors);
    }

    /// <summary>
    /// A count of -1 means the length is unknown; position starts at -1 so the first successful
    /// ReadNext makes it 0.
    /// </summary>
    internal int count = -1;
    internal int position = -1;

    internal AccessorIterator()
    {
    }

    public AccessorIterator(IList list)
    {
        isStreaming = false;
        source = list;
        this.list = list;

        // The enumerator, count and hasElement are taken from the list here; an empty list gives
        // Count 0 and HasElement false.
        enumerator = list.GetEnumerator();
        hasElement = list.Count > 0;
        count = list.Count;
    }

    public virtual object Source
    {
        get { return source; }
    }

    public virtual bool ReadNext()
    {
        // The early read already moved the enumerator and counted the position, so this branch
        // only clears the flag and reports whether that item was non-null.
        if (isFirstMoveNext)
        {
            isFirstMoveNext = false;
            return current != null;
        }
        else
        {
            var result = enumerator.MoveNext();
            if (result)
            {
                current = enumerator.Current;
                position++;
            }
            return result;
        }
    }

    public virtual bool MoveLast()
    {
        throw new Exception("MoveLast is unsupported. " + Z.BulkOperations.ExceptionMessage.GeneralException);
    }

    public virtual bool MoveAt(int index)
    {
        throw new Exception("MoveAt is unsupported. " + Z.BulkOperations.ExceptionMessage.GeneralException);
    }

    public virtual void Dispose()
    {
    }

    public virtual bool IsStreaming
    {
        get
        {
            return isStreaming;
        }
    }

    public virtual bool HasElement
    {
        get
        {
            // Throws only for a streaming source of unknown length; this class's IList constructor
            // sets isStreaming false, so that path returns hasElement.
            if (isStreaming && count == -1)
            {
                throw new Exception("HasElement is unsupported in streaming iterator. " + Z.BulkOperations.ExceptionMessage.GeneralException);
            }

            return hasElement;
        }
    }

    public virtual int Count
    {
        get { return count; }
    }

    public virtual int Position
    {
        get { return position; }
        // Setting Position goes through MoveAt, which throws in this class.
        set { MoveAt(value); }
    }

    /// <summary>
    /// Copies up to count items into a new ListCursor and advances this iterator by the same
    /// amount; asking for 3 with 5 items left copies 3, and a count of zero or less gives an empty
    /// cursor. The parameter hides the count field.
    /// </summary>
    public virtual BulkReaderSource ReadBatch(int count)
    {
        var list = new List<object>();
        var index = 0;
        while (index < count)
        {
            if (!ReadNext())
            {
                break;
            }

            list.Add(current);
            index++;
        }

        return new ListCursor<object>((IList<object>)list);
    }

    public virtual object GetItem(int i)
    {
        // Random access needs the backing list; without it the call throws
        // NotImplementedException.
        if (list != null)
        {
            return list[i];
        }

        throw new NotImplementedException();
    }
}
