/*
 * Wraps a list of tokens so that a template can print it joined by a delimiter or pick a slice by
 * 1-based position, and also exposes it as an ordinary mutable IList<T>. GetValue takes the two
 * string parameters and decides which one holds the range. It parses that range through
 * ParseListRange and ParseListValue and returns a new list token over the selected items. ToString
 * runs the same path with the default delimiter and joins each item's display text. Most
 * collection members forward to the shared Data list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Helpers;
using Raldero.Types;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Auflistung", "Auflistungen")]
    [Description(
        "Parameter: Trennzeichen; Eintragbereich\nEintragbereich: z.B. Liste(1) = erster Eintrag, Liste(1-3) = die ersten 3 Einträge, Liste(max) = der letzte Eintrag"
    )]
    public class ListToken<T> : ListToken, System.Collections.IList, ITokenList<T>, IList<T>, IStringParameter2<ListToken<T>>, IStringParameter0, ISupportsListToken
        where T : TokenBase, ISupportsListToken
    {
        /// <summary>
        /// Separator used when no delimiter parameter is given; ToString also joins with it.
        /// </summary>
        internal string DefaultDelimiter;

        /// <summary>
        /// Backing list; it is null when a tokenizer constructor gets no items, and GetData and
        /// GetEnumerator then treat it as empty.
        /// </summary>
        protected internal List<T> Data;

        public ListToken(T[] DataList) : this(DataList, ", ")
        {
        }

        public ListToken(T[] DataList, string DefaultDelimiter)
        {
            // ToList copies the array, so later Add or Remove calls change this token's list and
            // not the caller's array.
            Data = DataList.ToList();
            this.DefaultDelimiter = DefaultDelimiter;
        }

        public ListToken(Tokenizer Tokenizer) : this(Tokenizer, null)
        {
        }

        public ListToken(Tokenizer Tokenizer, T[] DataList) : this(Tokenizer, DataList, ", ")
        {
        }

        public ListToken(Tokenizer Tokenizer, T[] DataList, string DefaultDelimiter) : base(Tokenizer)
        {
            Data = DataList?.ToList();
            this.DefaultDelimiter = DefaultDelimiter;
        }

        [Description("Die Anzahl an Einträgen in dieser Liste.")]
        public ZahlToken<int> Anzahl => new( Data?.Count );

        [Description(
            "Hiermit können Sie die Einträge filtern. Dafür muss ein Filterausdruck als Parameter übergeben werden; z.B. .Filter(\"Thema='Erfolge'\")."
        )]
        public FilterToken<ListToken<T>, T> Filter => new(Tokenizer, this);

        object IStringParameter0.GetValue()
        {
            // With both parameters null the whole list is returned with the default delimiter.
            return GetValue(null, null);
        }

        /// <summary>
        /// The first parameter may hold either a delimiter or a range. If it parses as a range and
        /// no second parameter is given, it is used as the range and the default delimiter applies;
        /// otherwise it is the delimiter (the default when empty) and the second parameter is the
        /// range. For example, GetValue("2", null) selects item 2 with the default delimiter, and
        /// GetValue("; ", "1-3") selects the first three items joined by "; ".
        /// </summary>
        public ListToken<T> GetValue(string Delimiter, string ListNumber)
        {
            T[] Data = GetData();

            if( !Data.Any() )
            {
                // An empty source returns before any range parsing, so an unknown index on an
                // empty list gives an empty list instead of an error.
                return new ListToken<T>(Tokenizer, Data);
            }

            (int? ListStart, int? ListEnd) = ParseListRange(Delimiter);

            if( !(ListStart != null && ListEnd != null && string.IsNullOrWhiteSpace(ListNumber)) )
            {
                if( string.IsNullOrEmpty(Delimiter) )
                {
                    Delimiter = DefaultDelimiter;
                }

                // Passed by reference so that the tokenizer can replace the delimiter text before
                // it is stored on the result.
                Tokenizer.ReconfigureDelimiter( ref Delimiter );

                (ListStart, ListEnd) = ParseListRange(ListNumber);
            }
            else
            {
                Delimiter = DefaultDelimiter;
            }

            // Both bounds are null only when neither end parsed as a number or "max", e.g. "abc".
            if( ListStart == null && ListEnd == null )
            {
                if( Tokenizer?.SuppressExceptions == true )
                {
                    return null;
                }

                throw new ArgumentOutOfRangeException("Index", ListNumber, "Der Listeneintrag existiert nicht.");
            }

            // Converts 1-based inclusive bounds to a skip count and a length, with a missing end
            // defaulting to the first or last item. With five items, "2-4" gives start 1 and
            // length 3 (items 2 to 4), "-3" gives start 0 and length 3, and "4-2" gives a negative
            // length and so no items.
            int start = ListStart.GetValueOrDefault( 1 ) - 1;
            int length = ListEnd.GetValueOrDefault( Data.Length ) - start;

            // Skipping past the end yields an empty array, so an index above the count returns an
            // empty list rather than throwing.
            T[] data = Data.Skip( start ).Take( length ).ToArray();

            return new ListToken<T>(Tokenizer, data, Delimiter);
        }

        /// <summary>
        /// Returns a snapshot array, empty when Data is null; derived lists can override it to
        /// supply items.
        /// </summary>
        internal virtual T[] GetData()
        {
            return Data?.ToArray() ?? Array.Empty<T>();
        }

        /// <summary>
        /// A blank value means the whole list. Otherwise the text is split at '-' and the first and
        /// last pieces are parsed, so a single value like "3" yields (3, 3).
        /// </summary>
        internal virtual (int? ListStart, int? ListEnd) ParseListRange(string listNumber)
        {
            T[] Data = GetData();

            if( string.IsNullOrWhiteSpace(listNumber) )
            {
                return (1, Data.Length);
            }

            string[] range = listNumber.Split('-');
            return (ParseListValue(range.FirstOrDefault()), ParseListValue(range.LastOrDefault()));
        }

        /// <summary>
        /// Accepts "max" (after trimming) as the item count and clamps numbers of zero or below to
        /// 1. Anything else, including the empty first piece of "-3", gives null.
        /// </summary>
        private int? ParseListValue(string Value)
        {
            if( string.CompareOrdinal("max", Value.Trim()) == 0 )
            {
                return Data.Count();
            }

            if( int.TryParse(Value, out int parsedValue) )
            {
                return parsedValue <= 0 ? 1 : parsedValue;
            }

            return null;
        }

        #region IList Implementation

        public IEnumerator<T> GetEnumerator() { return Data?.GetEnumerator() ?? Enumerable.Empty<T>().GetEnumerator(); }

        public ITokenList<T> CreateInstance(Tokenizer tokenizer, IList<T> data, object primaryKey = null)
        {
            // The new instance uses the ", " default delimiter and carries the given primary key.
            return new ListToken<T>(Tokenizer, data.ToArray()) { PrimaryKey = primaryKey };
        }

        /// <summary>
        /// Joins with DefaultDelimiter, not the delimiter GetValue may have reconfigured. Null
        /// items and items with empty display text are skipped, so no doubled separators appear.
        /// Returns null when GetValue does so under suppressed exceptions.
        /// </summary>
        public override string ToString()
        {
            var _ = GetValue(DefaultDelimiter, null);
            if( _ == null )
            {
                return null;
            }

            var __ = string.Join(DefaultDelimiter,

                                 (_).Where( x => x != null )
                                    .Select( x => x.GetListItemDisplayText() )
                                    .Where( x => !string.IsNullOrEmpty(x) ));
            return __;
        }

        /// <summary>
        /// Lets a list nested inside another list print as its own joined text.
        /// </summary>
        public string GetListItemDisplayText() => ToString();

        #endregion

        #region Explicit Interface Implementation von ICollection

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        #endregion

        #region Explicit Interface Implementation von IList

        public void Add(T item) => Data.Add(item);
        public int Add(object value) => ((System.Collections.IList)Data).Add(value);

        public void Clear() => Data.Clear();
        public bool Contains(object value) => ((System.Collections.IList)Data).Contains(value);

        public int IndexOf(object value) => ((System.Collections.IList)Data).IndexOf(value);

        public void Insert(int index, object value) => ((System.Collections.IList)Data).Insert(index, value);

        public void Remove(object value) => ((System.Collections.IList)Data).Remove(value);

        #endregion

        #region Explicit Interface Implementation von ICollection<T>

        public bool Contains(T item) => Data.Contains(item);

        public void CopyTo(T[] array, int arrayIndex) { Data.CopyTo(array, arrayIndex); }

        public bool Remove(T item) => Data.Remove(item);

        public void CopyTo(System.Array array, int index) => ((System.Collections.ICollection)Data).CopyTo(array, index);

        public int Count
        {
            get => Data.Count;
            // The setter exists only to throw; change the size through Add, Remove or Clear.
            set => throw new NotSupportedException();
        }

        public bool IsSynchronized => ((System.Collections.ICollection)Data).IsSynchronized;

        public object SyncRoot => ((System.Collections.ICollection)Data).SyncRoot;

        public bool IsReadOnly { get => false; set => throw new NotSupportedException(); }

        #endregion

        #region Explicit Interface Implementation von IList

        object System.Collections.IList.this[int index]
        {
            get => ((System.Collections.IList)Data)[index];
            set => ((System.Collections.IList)Data)[index] = value;
        }

        public int IndexOf(T item) => Data.IndexOf(item);

        public void Insert(int index, T item) => Data.Insert(index, item);

        public void RemoveAt(int index) => Data.RemoveAt(index);

        public bool IsFixedSize => ((System.Collections.IList)Data).IsFixedSize;

        public T this[int index] { get => Data[index]; set => Data[index] = value; }
        #endregion
    }
}
