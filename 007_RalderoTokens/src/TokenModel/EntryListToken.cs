/*
 * Exposes the documentation entries linked to one participation as a report token list, and each
 * entry as a single token. EntryListToken.LoadData reads the participation's link rows and its
 * undeleted entries of type TEntity. It then builds one TToken per entry through
 * EntryTokenBase.SetInitialData, handing each token the link rows whose child is that entry.
 * GetValue turns its three string parameters into a 1-based item range and a sort order, sorts
 * through the subclass's SortedList and wraps the slice with CreateInstance. The list members
 * share internalList, which stays null until LoadData runs or a caller assigns it.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Tokens.Enums;
using Raldero.Types.Enums;
using Raldero.Infrastructure;
using Priletra.life.Infrastructure;
using Priletra.life.data.TypedViewClasses;
using System.Diagnostics.CodeAnalysis;
using System.Reflection.Metadata;
using Priletra.Resources.Database.Field;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Keeps the loaded entry tokens in internalList and implements the list members by delegating
    /// to it; subclasses decide the sort order and how a slice is wrapped into a new list token.
    /// </summary>
    [DataType("Inhalte der Dokumentation")]
    public abstract class EntryListToken<TToken, TEntity> : TokenBase, ITokenList<TToken>, IStringParameter3<ITokenList<TToken>> where TToken : EntryTokenBase<TEntity>, new() where TEntity : EntryBase
    {
        /// <summary>
        /// The participation id; GetFilteredEntries filters entries on this field, while LoadData
        /// filters link rows on the key passed to it.
        /// </summary>
        public int? TnId;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

        protected EntryListToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        /// <summary>
        /// Sets TnId and the base PrimaryKey to the same id, since LoadData uses the key for the
        /// link rows and TnId for the entries.
        /// </summary>
        protected EntryListToken(Tokenizer Tokenizer, int TnId) : this(Tokenizer)
        {
            this.TnId = TnId;
            base.PrimaryKey = TnId;
        }

        [DontShowInReport] public override bool SupportsLoadData => true;
        [DontShowInReport] public override string PrimaryTokenname => "EntryList";
        internal string DefaultDelimiter = ", ";
        [DontShowInReport] public override bool IsRootToken { get; } = false;
        /// <summary>
        /// Tracking mode for the entry query in GetFilteredEntries; subclasses can override
        /// NoTracking.
        /// </summary>
        [DontShowInReport] public virtual QueryTrackingBehavior Tracking { get; } = QueryTrackingBehavior.NoTracking;
        [Description("Die Anzahl an Einträgen.")]
        public ZahlToken<int> Anzahl => new ZahlToken<int>(internalList?.Count);

        [Description("Hiermit können Sie die Einträge filtern. Dafür muss ein Filterausdruck als Parameter übergeben werden; z.B. .Filter(\"Thema='Erfolge'\").")]
        public FilterToken<EntryListToken<TToken, TEntity>, TToken> Filter => new FilterToken<EntryListToken<TToken, TEntity>, TToken>(this.Tokenizer, this);

        public override async Task LoadData(object PrimaryKey)
        {
            await using (var Context = Tokenizer.NewDataContext())
            {
                // Link rows are materialised first so each token can be given its own subset in
                // memory; PrimaryKey is unboxed as int, so a key boxed as any other type throws.
                var dbItems = await this.GetEntryLinkFromDatabase(Context, PrimaryKey);
                var x = GetFilteredEntries(Context).ToList();
                // Each token comes from the parameterless constructor and is then filled,
                // receiving only the link rows whose ChildEntryId equals its entry's ID; an entry
                // with no matching rows gets an empty list.
                internalList = x.Select(x => new TToken().SetInitialData<TToken>(this.Tokenizer, x, dbItems.Where(c => c.ChildEntryId == x.ID).ToList())).ToList();
            }
        }
        /// <summary>
        /// The link rows of the participation (TnId); each entry later takes the rows it is the child of.
        /// </summary>
        private Task<List<EntryLinkData>> GetEntryLinkFromDatabase(QlDataContext Context, object PrimaryKey)
            => Context.EntryLinksData.AsNoTracking().Where(x => x.TeilnahmeverlaufId == (int)PrimaryKey).ToListAsync();

        /// <summary>
        /// The undeleted entries of this list's type that are linked to the participation (TnId).
        /// </summary>
        private IQueryable<TEntity> GetFilteredEntries(QlDataContext Context)
        {
            // Left as a query, so the ID check is composed into the entry query rather than loaded
            // separately.
            var ids = Context.EntryLinksData.Where(x => x.TeilnahmeverlaufId == TnId).Select(x => x.ChildEntryId);
            return Context.Set<TEntity>().AsTracking(Tracking).Where(x => !x.TechDaten.Geloescht && ids.Contains(x.ID));
        }

        public IEnumerator<TToken> GetEnumerator() => this.internalList.GetEnumerator();
        /// <summary>
        /// All three parameters are null here, so the range is 1 to Count and the whole list is
        /// returned.
        /// </summary>
        object? IStringParameter0.GetValue() => this.GetValue(null, null, null);

        /// <param name="Delimiter">
        /// Die Vorgabe für Delimiter ist ", ". Alternativ löst die Vergabe eines Enums die Sortierung aus (siehe Macro).
        /// </param>
        /// <param name="ListNumber">
        /// Die Eingabe von "1-5" löst eine Listeauswahl aus. "min" bei 1, "max" für die letztmögliche Zahl.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public ITokenList<TToken>? GetValue(string? Delimiter, string? ListNumber, string? Sortierung)
        {
            // A null or empty list returns an empty list instance without parsing the parameters.
            if (internalList?.Any()!=true)
                return CreateInstance(Tokenizer, new List<TToken>(), base.PrimaryKey);

            // Each nonblank parameter is tried as a range; text without a number or 'max', such as
            // " / ", yields (null, null), as does a blank parameter.
            var klRange = !string.IsNullOrWhiteSpace(Delimiter) ? ParseListRange(Delimiter) : default;
            var nrRange = !string.IsNullOrWhiteSpace(ListNumber) ? ParseListRange(ListNumber) : default;
            var srRange = !string.IsNullOrWhiteSpace(Sortierung) ? ParseListRange(Sortierung) : default;

            // ã--- Sortierung auslesen: explizit als enum vorgegeben (sort: ) oder mittels enumIndex von Delimiter

            var sortKlDelimiter = klRange.Start != null || klRange.End != null ? DokuEinträgeSortierung.Standard : EnumHelper<DokuEinträgeSortierung>.TryParse(string.IsNullOrWhiteSpace(Delimiter) ? "0" : Delimiter!);
            var sortKlNumnr = nrRange.Start != null || nrRange.End != null ? DokuEinträgeSortierung.Standard : EnumHelper<DokuEinträgeSortierung>.TryParse(string.IsNullOrWhiteSpace(ListNumber) ? "0" : ListNumber!);
            var sortKlSort = srRange.Start != null || srRange.End != null ? DokuEinträgeSortierung.Standard : EnumHelper<DokuEinträgeSortierung>.TryParse(string.IsNullOrWhiteSpace(Sortierung) ? "0" : Sortierung!);

            // The first parameter that parsed as a range wins, in the order Delimiter, ListNumber,
            // Sortierung; with none, the whole list (1, Count) is used. Likewise, the first
            // non-Standard sort wins.
            var defaultRange = klRange.Start != null || klRange.End != null ? klRange : nrRange.Start != null || nrRange.End != null ? nrRange : srRange.Start != null || srRange.End != null ? srRange : ParseListRange(null);
            var defaultSort = sortKlDelimiter != DokuEinträgeSortierung.Standard ? sortKlDelimiter : sortKlNumnr != DokuEinträgeSortierung.Standard ? sortKlNumnr : sortKlSort;

            // ã--- Das Reset des Delimiters ist nur notwendig, wenn das Macro als erstes die Sortierung bis ','-Delimiter setzen soll.
            if (klRange.Start != null || klRange.End != null || sortKlDelimiter != DokuEinträgeSortierung.Standard)
            {
                // A Delimiter that was consumed as a range or sort is replaced by DefaultDelimiter
                // before it goes to the tokenizer.
                if (!string.IsNullOrWhiteSpace(Delimiter))
                    Delimiter = DefaultDelimiter;
            }

            // Passed by ref; this method does not read Delimiter afterwards.
            Tokenizer.ReconfigureDelimiter(ref Delimiter);
            // ã---/ Sortierung auslesen: Standard, oder 'Delimiter' als Sortierung umfunktionalisieren


            if (defaultRange.Start == null && defaultRange.End == null)
            {
                if (Tokenizer?.SuppressExceptions == true)
                    return null;
                throw new ArgumentOutOfRangeException("Index", ListNumber, "Der Listeneintrag existiert nicht.");
            }

            // Converts the 1-based range to Skip/Take: "3" gives (3,3), i = 2, range = 1, the
            // third item; "2-4" gives i = 1, range = 3; "2-" has no End, so it runs to Count;
            // "max" gives the last item.
            var i = (defaultRange.Start! - 1 ?? 0);
            var range = (defaultRange.End! ?? internalList.Count) - i;

            var list = SortedList(defaultSort).ToList();

            // A Start past the end yields an empty slice, and a reversed range such as "5-2" gives
            // a negative count, which Take treats as zero.
            var result = list.Skip(i).Take(range).ToArray();
            // The slice keeps this list's PrimaryKey.
            return CreateInstance(Tokenizer, result, base.PrimaryKey);
        }

        public override string ToString() => $"Anzahl: {this.internalList?.Count}";

        internal (int? Start, int? End) ParseListRange(string? listNumber)
        {
            // Blank input means the whole list, 1 to Count.
            if (string.IsNullOrWhiteSpace(listNumber))
                return (1, this.internalList.Count());

            // Only the first and last parts are used, so "1-3-5" reads as 1 to 5, and a single
            // number gives a Start equal to its End.
            var splitted = listNumber.Split('-');
            return (
                Start: ParseListValue(splitted.FirstOrDefault()),
                End: ParseListValue(splitted.LastOrDefault())
                );
        }

        private int? ParseListValue(string? Value)
        {
            // "max" is compared case-sensitively after trimming and stands for Count.
            var isMax = string.CompareOrdinal("max", Value!.Trim()) == 0;
            if (isMax)
                return this.internalList.Count();

            // Numbers of zero or less clamp to 1; anything that is not an integer gives null,
            // which GetValue treats as an open bound when the other bound is set.
            return int.TryParse(Value, out var intValue) ? intValue <= 0 ? 1 : intValue : null;
        }


        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.internalList.GetEnumerator();
        public void Add(TToken item) => this.internalList.Add(item);
        public void Clear() => this.internalList.Clear();
        public bool Contains(TToken item) => this.internalList.Contains(item);
        public void CopyTo(TToken[] array, int arrayIndex) => this.internalList.CopyTo(array, arrayIndex);
        public bool Remove(TToken item) => this.internalList.Remove(item);
        [DirectoryVisibility] public int Count => this.internalList.Count;
        [DirectoryVisibility] public bool IsReadOnly => this.internalList.IsReadOnly;
        public int IndexOf(TToken item) => this.internalList.IndexOf(item);
        public void Insert(int index, TToken item) => this.internalList.Insert(index, item);
        public void RemoveAt(int index) => this.internalList.RemoveAt(index);
        [Description("Liste der Einträge")] public TToken this[int index] { get => this.internalList[index]; set => this.internalList[index] = value; }
        /// <summary>
        /// Public and null until LoadData fills it or a caller assigns it; the collection members
        /// above all delegate to it.
        /// </summary>
        public IList<TToken> internalList;

        /// <summary>
        /// Implemented by subclasses; GetValue calls it on each request to order the entries before
        /// slicing.
        /// </summary>
        public abstract IEnumerable<TToken> SortedList(DokuEinträgeSortierung SortOrder);
        /// <summary>
        /// Wraps a list of tokens in a new list of the concrete type; GetValue uses it for both
        /// empty and sliced results.
        /// </summary>
        public abstract ITokenList<TToken> CreateInstance(Tokenizer tokenizer, IList<TToken> data, object primaryKey = default);
    }


    /// <summary>
    /// Base for a single entry token; a list fills it after construction through SetInitialData, or
    /// it loads its own entry by PrimaryKey.
    /// </summary>
    [DataType("Basis für einen Eintrag in der Dokumentation")]
    public abstract class EntryTokenBase<TEntity> : EntityTokenBase<TEntity> where TEntity : EntryBase
    {
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.DokuEintrag;

        protected EntryTokenBase()
        {
        }

        protected EntryTokenBase(Tokenizer tokenizer, TEntity Entry = default)
        : base(tokenizer, Entry)
        {
        }

        private List<EntryLinkData>? LinkData;

        /// <summary>
        /// Fills a token made by the parameterless constructor, which leaves Entry, Tokenizer and
        /// the link rows unset; the primary key comes from the subclass's RequestPrimaryKey.
        /// </summary>
        public TToken SetInitialData<TToken>(Tokenizer Tokenizer, TEntity Entry, List<EntryLinkData>? linkData) where TToken : EntryTokenBase<TEntity>
        {
            this.Entry = Entry;
            this.Tokenizer = Tokenizer;
            this.LinkData = linkData;
            this.PrimaryKey = RequestPrimaryKey(Entry);

            // The cast through object fails at runtime if TToken is not this instance's type.
            return (TToken)(object)this;
        }

        public abstract long RequestPrimaryKey(TEntity Entry);

        [Description("Die Markierungen, standardmäßig Komma-separiert.")]
        public ListToken<MarkierungToken> Mark => new ListToken<MarkierungToken>(
            Tokenizer,
            this.Entry?
            .Categories
            .Select(x => new MarkierungToken(this.Tokenizer, x.Category))
            .ToArray()
            );

        [Description("Gibt an, ob es sich um einen normalen oder internen Eintrag handelt. Als 'Privat' markierte Einträge werden nicht ausgegeben.")]
        public EnumToken<Sichtbarkeit> Schutzstufe => new EnumToken<Sichtbarkeit>((Sichtbarkeit?)this.Entry?.Sichtbarkeit);

        [Description("Die interne Identifikationsnummer des Eintrags.")]
        [DirectoryVisibility]
        public ZahlToken<long> EintragId => new ZahlToken<long>(this.Entry?.ID);
        [Description("Diese Id darf nicht verwendet werden. Sie ist aus technischen Gründen aufgelistet.")]
        [DirectoryVisibility]
        public override ZahlToken<int> Id => null;

        [Description("Der Fortschritt in Prozent.")]
        [DirectoryVisibility(typeof(FeinzielToken), typeof(PlanungTnToken))]
        public ZahlToken<double> Fortschritt => new ZahlToken<double>(this.Entry?.ErledigungProzent, "P0");

        [Description("Ein Anzeigename des Doku-Eintrags. Wird bisher nicht überall verwendet.")]
        [DirectoryVisibility(typeof(FeinzielToken), typeof(PlanungTnToken))]
        public virtual TextToken Name => new TextToken(this.Entry?.Name);

        [Description("Die Liste der Zielzuordnungen.")]
        public ListToken<EntryLinkToken> Zuordnungen => new ListToken<EntryLinkToken>(
            Tokenizer,
            this.LinkData?.Select(x => new EntryLinkToken(this.Tokenizer, x)).ToArray()
            );

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility]
        public override TechDatenToken DsInfo => new TechDatenToken(this.Entry?.TechDaten);

        /// <summary>
        /// Ignores its argument and loads by PrimaryKeyInt; only an undeleted entry of type TEntity
        /// matches. Entry becomes null if none matches, and SingleOrDefault throws if several do.
        /// </summary>
        public override async Task LoadData(object UnusedPrimaryKey)
        {
            await using (var Context = Tokenizer.NewDataContext())
            {
                var z = Context.EntryBase
                    .OfType<TEntity>()
                    .AsNoTracking()
                    .SingleOrDefaultAsync(x => x.ID == (long)this.PrimaryKeyInt && x.TechDaten.Geloescht == false);

                this.Entry = await z;
            }
        }

        public override string ToString() => $"Eintrag {this.Entry?.ID}";
    }
}
