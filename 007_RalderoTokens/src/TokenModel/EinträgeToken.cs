/*
 * Exposes one participant's documentation entries of a chosen entity type as a token list.
 * LoadData takes an integer participant key, reads that participant's entry links and non-deleted
 * entries, and wraps each entry in a TToken together with its own links. GetValue reads three
 * optional string arguments, each of which may hold a range such as "2-4" or a sort name; the
 * first range found picks the slice and the first non-Standard sort orders the list before
 * slicing. The result is a new EinträgeToken over that slice, and the list members all delegate to
 * the same backing list. EntryLinkToken wraps one link record and exposes its fields as tokens.
 */
#pragma warning disable CS0612
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedViewClasses;
using Raldero.Infrastructure;
using Raldero.Tokens.Enums;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{
    [Description("Bietet Zugriff Dokumentationseinträge. Private Einträge werden grundsätzlich nicht ausgegeben.")]
    [DataType("Inhalte der Dokumentation")]
    public class EinträgeToken<TToken, TEntity> : TokenBase, ITokenList<TToken>
    where TToken: EintragTokenBase<TEntity>, new()
    where TEntity : EintraegeBase
    {
        /// <summary>
        /// Replaces the Delimiter argument when that argument was used as a range or a sort, so its
        /// text never becomes the separator.
        /// </summary>
        internal string DefaultDelimiter = ", ";

        /// <summary>
        /// Defaults to Teilnahme because LoadData treats the primary key as a participant ID.
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType
        {
            get;
            set;
        } = ReferenceType.Teilnahme;

        /// <summary>
        /// Backing store for every list member. The three-argument constructor stores the caller's
        /// list itself, not a copy.
        /// </summary>
        private IList<TToken> internalList = new List<TToken>();

        public EinträgeToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }
        /// <summary>
        /// Only records the participant ID; entries are not loaded until LoadData is called with a
        /// key.
        /// </summary>
        public EinträgeToken(Tokenizer Tokenizer, int TnId) : this(Tokenizer)
        {
            this.PrimaryKey = TnId;
        }

        public EinträgeToken(Tokenizer tokenizer, IList<TToken> data, object primaryKey) : base(tokenizer)
        {
            internalList = data;
            PrimaryKey = primaryKey;
        }

        [DontShowInReport]
        public override bool SupportsLoadData
        {
            get { return true; }
        }

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get { return "DokuList"; }
        }

        [DontShowInReport]
        public override bool IsRootToken => false;

        [Description("Die Anzahl an Einträgen.")]
        public ZahlToken<int> Anzahl
        {
            // A null backing list gives a null count rather than zero.
            get { return new ZahlToken<int>(internalList?.Count); }
        }

        [Description("Hiermit können Sie die Einträge filtern. Dafür muss ein Filterausdruck als Parameter übergeben werden; z.B. .Filter(\"Thema='Erfolge'\").")]
        public FilterToken<EinträgeToken<TToken, TEntity>, TToken> Filter
        {
            get { return new FilterToken<EinträgeToken<TToken, TEntity>, TToken>(this.Tokenizer, this); }
        }

        public override async Task LoadData(object PrimaryKey)
        {
            var dbItems = new List<EntryLinkData>();
            // Any key that is not an int leaves the current list untouched.
            if (!(PrimaryKey is int id))
                return;

            await using (var DB = Tokenizer.NewDataContext())
            {
                // All goal links for the participant are read in one query, and the connection is
                // disposed after the entries are loaded.
                dbItems = await DB.EntryLinksData.AsNoTracking()
                    .Where(l => DB.Teilnahmeverlauf.Any(t => t.ID == l.TeilnahmeverlaufId && t.TeilnehmerID == id)).ToListAsync().ConfigureAwait(false);

            // Entries come in date order, and this order is what Standard sorting returns. Each
            // entry receives only the links whose ChildEntryId equals its own ID; an entry with
            // no matching links gets an empty list.
            internalList = (await DB.Set<TEntity>().AsNoTracking()
                    .Where(e => e.Teilnahmeverlauf.TeilnehmerID == id && !e.TechDaten.Geloescht)
                    .OrderBy(e => e.Datum).ToListAsync().ConfigureAwait(false))
                .Select(x => new TToken().SetInitialData<TToken>(this.Tokenizer, x,
                    dbItems.Where(c => c.ChildEntryId == x.ID).ToList())).ToList();
            }
        }

        public IEnumerator<TToken> GetEnumerator()
        {
            return internalList.GetEnumerator();
        }

        object IStringParameter0.GetValue()
        {
            // Without parameters the whole list is returned in stored order.
            return GetValue(null, null, null);
        }

        public ITokenList<TToken> GetValue(string Delimiter, string ListNumber, string Sortierung)
        {
            // An empty or null list yields null rather than an empty token list.
            if (!(internalList?.Any() ?? false)) return null;

            // Each argument is first tried as a range. Text with no number and no "max", such as a
            // sort name, parses to (null, null) and is then tried as a sort.
            var delimiter = !string.IsNullOrWhiteSpace(Delimiter) ? this.ParseListRange(Delimiter) : (null, null);
            var listParameter = !string.IsNullOrWhiteSpace(ListNumber) ? this.ParseListRange(ListNumber) : (null, null);
            var sortierungParameter = !string.IsNullOrWhiteSpace(Sortierung) ? this.ParseListRange(Sortierung) : (null, null);

            // An argument that parsed as a range counts as Standard here, so one argument is never
            // used both as a range and as a sort.
            var delimiterSortierung = delimiter.min != null || delimiter.max != null ? DokuEinträgeSortierung.Standard : EnumHelper<DokuEinträgeSortierung>.TryParse(string.IsNullOrWhiteSpace(Delimiter) ? "0" : Delimiter);
            var listSortierung = listParameter.min != null || listParameter.max != null ? DokuEinträgeSortierung.Standard : EnumHelper<DokuEinträgeSortierung>.TryParse(string.IsNullOrWhiteSpace(ListNumber) ? "0" : ListNumber);
            var sortSortierung = sortierungParameter.min != null || sortierungParameter.max != null ? DokuEinträgeSortierung.Standard : EnumHelper<DokuEinträgeSortierung>.TryParse(string.IsNullOrWhiteSpace(Sortierung) ? "0" : Sortierung);

            // The first argument that is a range wins. With none, the whole list (1, Count) is
            // used.
            var subListParameter =
                delimiter.min != null || delimiter.max != null ? delimiter :
                listParameter.min != null || listParameter.max != null ? listParameter :
                sortierungParameter.min != null || sortierungParameter.max != null ? sortierungParameter :
                ParseListRange(null);

            var sortierung =
                delimiterSortierung != DokuEinträgeSortierung.Standard ? delimiterSortierung :
                listSortierung != DokuEinträgeSortierung.Standard ? listSortierung :
                sortSortierung != DokuEinträgeSortierung.Standard ? sortSortierung :
                DokuEinträgeSortierung.Standard;

            // Only a non-blank Delimiter that was taken as a range or a sort is swapped for the
            // default.
            if ((delimiter.min != null || delimiter.max != null || delimiterSortierung != DokuEinträgeSortierung.Standard) && !string.IsNullOrWhiteSpace(Delimiter))
            {
                Delimiter = this.DefaultDelimiter;
            }

            Tokenizer.ReconfigureDelimiter(ref Delimiter);

            if (subListParameter.min == null && subListParameter.max == null)
            {
                // With exceptions suppressed, a missing range gives null instead of throwing.
                if (this.Tokenizer?.SuppressExceptions == true)
                    return null;

                throw new ArgumentOutOfRangeException("Index", ListNumber, "Der Listeneintrag existiert nicht.");
            }

            // Ranges are 1-based and inclusive. "2-4" gives skip 1 and take 3, so items 2, 3 and 4
            // are returned. "3" gives skip 2 and take 1. For "5-2", take is -2, and Take then
            // returns nothing.
            var skip = (subListParameter.min ?? 1) - 1;
            var take = (subListParameter.max ?? internalList.Count) - skip;
            IEnumerable<TToken> sorted;

            // Sorting runs before slicing, so "1-2" with DatumAb returns the two newest entries.
            switch (sortierung)
            {
                case DokuEinträgeSortierung.Standard:
                    sorted = internalList;
                    break;
                case DokuEinträgeSortierung.Auf:
                    // Sorts by the entry's numeric ID rather than by date.
                    sorted = internalList.OrderBy(x => x.Id.Number).AsEnumerable();
                    break;
                case DokuEinträgeSortierung.Ab:
                    sorted = internalList.OrderByDescending(x => x.Id.Number).AsEnumerable();
                    break;
                case DokuEinträgeSortierung.DatumAuf:
                    // Compares only the date part. OrderBy is stable, so entries on the same day
                    // keep their loaded order.
                    sorted = internalList.OrderBy(x => x.Datum.Date).AsEnumerable();
                    break;
                case DokuEinträgeSortierung.DatumAb:
                    sorted = internalList.OrderByDescending(x => x.Datum.Date).AsEnumerable();
                    break;
                case DokuEinträgeSortierung.ZeitraumAuf:
                    // Uses the same key as DatumAuf.
                    sorted = internalList.OrderBy(x => x.Datum.Date).AsEnumerable();
                    break;
                case DokuEinträgeSortierung.ZeitraumAb:
                    // Uses the same key as DatumAb.
                    sorted = internalList.OrderByDescending(x => x.Datum.Date).AsEnumerable();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(Sortierung), Sortierung, null);
            }

            // The slice is copied into an array, so the returned token wraps a fixed-size list.
            var data = sorted.Skip(skip).Take(take).ToArray();

            return CreateInstance(this.Tokenizer, data, this.PrimaryKey);
        }

        /// <summary>
        /// Builds a new list token that shares the given data and key, without loading anything.
        /// </summary>
        public ITokenList<TToken> CreateInstance(Tokenizer tokenizer, IList<TToken> data, object primaryKey = null)
        {
            return new EinträgeToken<TToken, TEntity>(tokenizer, data, primaryKey);
        }

        public override string ToString()
        {
            return $"Anzahl: {(internalList?.Count)}";
        }
#nullable enable
        /// <summary>
        /// Splits on '-' and parses the first and last parts. "2-4" gives (2, 4), "3" gives (3, 3),
        /// and "2-max" gives (2, Count). Blank input means the whole list. "-2" splits into "" and
        /// "2" and gives (null, 2).
        /// </summary>
        internal (int? min, int? max)  ParseListRange(string? listNumber)
        {
	        if (string.IsNullOrWhiteSpace(listNumber))
	        {
		        return (1, internalList.Count());
	        }

	        var indexes = listNumber!.Split('-');

	        return (this.ParseListValue(indexes.FirstOrDefault()),
		        this.ParseListValue(indexes.LastOrDefault()));
        }

        /// <summary>
        /// Numbers at or below zero are raised to 1. Any other text that is not a number gives
        /// null, which later falls back to 1 for the start or to Count for the end.
        /// </summary>
        private int? ParseListValue(string? Value)
        {
	        // Matches only the exact lowercase word "max", ignoring surrounding spaces.
	        var isMax = string.CompareOrdinal("max", Value!.Trim()) == 0;
	        if (isMax)
	        {
		        return internalList.Count;
	        }

	        // The default int.TryParse allows leading and trailing spaces, so " 3" parses as 3.
	        if (int.TryParse(Value, out int index))
	        {
		        return index <= 0 ? 1 : index;
			}

	        return null;
        }
#nullable restore

                #region Liste

        /// <summary>
        /// Enumerates the backing list in its stored order: loaded date order, or the sorted slice
        /// order for instances made by GetValue.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return internalList.GetEnumerator();
        }

        /// <summary>
        /// On instances made by GetValue the backing list is an array, so IsReadOnly is true and
        /// changing its size is not supported.
        /// </summary>
        public void Add(TToken item)
        {
            internalList.Add(item);
        }

        public void Clear()
        {
            internalList.Clear();
        }

        public bool Contains(TToken item)
        {
            return internalList.Contains(item);
        }

        public void CopyTo(TToken[] array, int arrayIndex)
        {
            internalList.CopyTo(array, arrayIndex);
        }

        public bool Remove(TToken item)
        {
            return internalList.Remove(item);
        }

        [DirectoryVisibility]
        public int Count
        {
            get { return internalList.Count; }
        }

        [DirectoryVisibility]
        public bool IsReadOnly
        {
            get { return internalList.IsReadOnly; }
        }

        public int IndexOf(TToken item)
        {
            return internalList.IndexOf(item);
        }

        public void Insert(int index, TToken item)
        {
            internalList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            internalList.RemoveAt(index);
        }
        [Description("Liste der Einträge")]
        public TToken this[int index]
        {
            // The index is 0-based, unlike the 1-based ranges taken by GetValue.
            get
            {
                return internalList[index];
            }
            set
            {
                internalList[index] = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Wraps one link record passed in by the caller and never loads data itself.
    /// </summary>
    [Description("Hiermit können die Zielzuordnungen zum Doku-Eintrag abrufen.")]
    [DataType("Zielzuordnung", "Zielzuordnungen")]
    public class EntryLinkToken : TokenBase, ISupportsListToken
    {
        public EntryLinkToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        public EntryLinkToken(Tokenizer tokenizer, EntryLinkData data) : base(tokenizer)
        {
            Data = data;
        }

        public override string PrimaryTokenname => "EntryLink";

        public override ReferenceType PrimaryKeyType { get; set; }
        public override bool SupportsLoadData => false;
        public override bool IsRootToken => false;

        /// <summary>
        /// Matches SupportsLoadData being false, since data only arrives through the constructor.
        /// </summary>
        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Stays null when the single-argument constructor is used; every getter uses null
        /// propagation, so the tokens then wrap null values.
        /// </summary>
        private EntryLinkData Data { get; set; }

        public override string ToString()
        {
            // Returns null when no record is set. The same text serves as the list display text.
            return Data?.Bezeichnung;
        }

        public string GetListItemDisplayText()
        {
            return ToString();
        }

        [Description("Die Bezeichnung der Zuordnung.")]
        public TextToken Bezeichnung
        {
            get { return new TextToken(Data?.Bezeichnung); }
        }
        [Description("Der Zeitraum des zugeordneten Eintrags.")]
        public ZeitraumToken Zeitraum
        {
            // Passes both bounds on, so an open start or end stays null.
            get { return new ZeitraumToken(Data?.Von, Data?.Bis); }
        }
        [Description("Weitere Inhalte aus der Zuordnung. Der genaue Inhalt hängt vom Eintragstyp der Zuordnung ab.")]
        public TextToken Details
        {
            get { return new TextToken(Data?.Details); }
        }

        [Description("Die interne Id des Eintrags der Zuordnung.")]
        [DirectoryVisibility]
        public ZahlToken<long> Id
        {
            get { return new ZahlToken<long>(Data?.Id); }
        }

        [Description("Die interne Id des übergeordneten Eintrags der Zuordnung.")]
        [DirectoryVisibility]
        public ZahlToken<long> ParentEntryId
        {
            get { return new ZahlToken<long>(Data?.ParentEntryId); }
        }

        [Description("Die interne Id des untergeordneten Eintrags.")]
        [DirectoryVisibility]
        public ZahlToken<long> ChildEntryId
        {
            get { return new ZahlToken<long>(Data?.ChildEntryId); }
        }
        [Description("Die interne Typ des übergeordneten Eintrags der Zuordnung.")]
        [DirectoryVisibility]
        public EnumToken<Raldero.Enums.EntryType>
            ChildEntryType
        {
            get { return new EnumToken<Raldero.Enums.EntryType>(Data?.ChildEntryType); }
        }

        [Description("Die interne Typ des untergeordneten Eintrags.")]
        [DirectoryVisibility]
        public EnumToken<Raldero.Enums.EntryType>
            ParentEntryType
        {
            get { return new EnumToken<Raldero.Enums.EntryType>(Data?.ParentEntryType); }
        }

        [Description("Die Bezeichnung der Zuordnung.")]
        [DirectoryVisibility]
        public EnumToken<Raldero.Enums.SpecificEntryType>
            SpecificParentEntryType
        {
            get { return new EnumToken<Raldero.Enums.SpecificEntryType>(Data?.SpecificParentEntryType); }
        }
    }
}
