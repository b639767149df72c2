namespace Raldero.Tokens.TokenModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Attributes;
    using Enums;
    using Microsoft.EntityFrameworkCore;
    using Priletra.life.data;
    using EntityClasses=Priletra.life.data.EntityClasses;

    /// <summary>
    /// Ein Bereich einer Sozialanalyse eines Teilnehmers
    /// </summary>
    [DataType("Sozialanalysebereich", "Sozialanalysebereiche")]
    [Description("Hiermit können Daten zum Bereich in einer Sozialanalyse abgerufen werden.")]
    public class SozialanalyseTnBereichToken : EntityTokenBase<EntityClasses.SozialanalyseprofileBereiche>
    {
        /// <summary>
        /// Antworten zu den Indikatoren dieses Bereichs
        /// </summary>
        private readonly EntityClasses.SozialanalyseTnProfileAntworten[] Data;

        /// <summary>
        /// Default constructor
        /// Only for technical use.
        /// </summary>
        public SozialanalyseTnBereichToken()
        {
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SozialanalyseTnBereichToken(Tokenizer Tokenizer)
            : base(Tokenizer)
        {
        }

        /// <summary>
        /// The answers are already filtered by the parent, so this token needs no database access
        /// of its own.
        /// </summary>
        public SozialanalyseTnBereichToken(Tokenizer tokenizer, EntityClasses.SozialanalyseprofileBereiche bereich, EntityClasses.SozialanalyseTnProfileAntworten[] daten)
            : base(tokenizer, bereich)
        {
            // Data may be null through the other constructors; Antworten then passes null to the
            // list token.
            Data = daten;
        }

        // ReSharper disable once MemberCanBeMadeStatic.Global
        [DontShowInReport]
        public override string PrimaryTokenname=> "SozialanalyseTnBereich";

        /// <summary>
        /// Bestimmt auf welche IDs sich die Platzhalter beziehen
        /// </summary>
        [DontShowInReport]
        public override  ReferenceType PrimaryKeyType { get; set; }

        /// <summary>
        /// Gibt eine Auskunft darüber ob der Token das einladen der Daten aus der DB unterstützt.
        /// Die Suche kann sich auch nur auf Strukturen abstützen die paarweise vorgegeben wurden.
        /// </summary>
        /// <returns>
        ///   <c>true</c> Der Token kann die Daten anhand der übergebenen Strukturen finden.
        ///   <c>false</c> Der Token benötigt schon die PrimaryToekn
        /// </returns>
        [DontShowInReport]
        public override bool SupportsLoadData =>false;

        /// <summary>
        /// Gibt eine Aussage darüber ob es sich beim Entry um den ersten Vorfahren handelt.
        /// An diesem Punkt erfolgt also ein einladen der Daten.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> Wenn der Eintrag keinen Vorfahren hat.
        /// 	<c>false</c> Wenn der Eintrag einen Vorfahren hat.
        /// </returns>
        [DontShowInReport]
        public override bool IsRootToken => false;

        /// <summary>
        /// Beinhaltet die Bezeichnung für den Analysebereich
        /// </summary>
        [Description("Beinhaltet die Bezeichnung für den Analysebereich.")]
        // ReSharper disable once InconsistentNaming
        public TextToken Bezeichnung => new(Entry?.Bezeichnung);

        /// <summary>
        /// Beinhaltet die Liste der Antworten für diesen Bereich.
        /// </summary>
        [Description("Beinhaltet die Liste der Indikatoren und dazugehörigen Antworten. Es werden nur Indikatoren ausgegeben, bei denen die Antwort nicht leer ist.")]
        public ListToken<SozialanalyseTnAntwortToken> Antworten =>
                new(Tokenizer, Data?.Where(x => !string.IsNullOrWhiteSpace(x.Antwort)).Select(x => new SozialanalyseTnAntwortToken(Tokenizer, x)).ToArray());


        /// <summary>
        /// ID des Datensatzes innerhalb der DB
        /// </summary>
        [Description("Die interne ID des Datensatzes.")]
        [DirectoryVisibility(false)]
        public override ZahlToken<int> Id => new(Entry.ID);

        /// <summary>
        /// Entry is used without a null check here and in Id, so this throws on a token built
        /// without a record.
        /// </summary>
        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false)]
        public override TechDatenToken DsInfo => new(Entry.TechDaten);

        /// <summary>
        /// Überschreibt die Methode aus der Basisklasse, tut hier aber nichts.
        /// Die Daten werden bereits beim Erzeugen übergeben.
        /// </summary>
        /// <param name="PrimaryKey"></param>
        public override Task LoadData(object PrimaryKey)
        {
            // Nothing to load, since the data arrives through the constructor; SupportsLoadData is
            // false to match.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Kann nicht ausgewertet werden und gibt <c>null</c>zurück.
        /// </summary>
        /// <returns>
        /// Eine <see cref="T:System.String"/>, die diese Instanz repräsentiert.
        /// </returns>
        public override string ToString()
        {
            // A bare placeholder has no text of its own. When the tokenizer suppresses exceptions
            // it prints nothing; otherwise the template author is told to pick a member.
            if (Tokenizer?.SuppressExceptions ?? false) return null;
            throw new ArgumentException("Der Profiling-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
        }
    }


    /// <summary>
    /// Eine Sozialanalyse eines Teilnehmers
    /// </summary>
    [DataType("Sozialanalyse", "Sozialanalysen")]
    [Description("Hiermit können Daten zu Sozialanalysen abgerufen werden.")]
    public class SozialanalyseTnToken : EntryTokenBase<EntityClasses.SozialanalyseTnProfile>
    {
        /// <summary>
        /// Never assigned in the shown code, so the cache check on it never hits.
        /// </summary>
        private ListToken<SozialanalyseTnAntwortToken> antworten = null;

        private ListToken<SozialanalyseTnBereichToken> bereiche = null;
        
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.SozialanalyseTn;

        /// <summary>
        /// Default constructor
        /// Only for technical use.
        /// </summary>
        public SozialanalyseTnToken()
        {
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SozialanalyseTnToken(Tokenizer tokenizer)
            : base(tokenizer)
        {
        }

        public SozialanalyseTnToken(Tokenizer tokenizer, EntityClasses.SozialanalyseTnProfile Data)
            : base(tokenizer, Data)
        {
            // A token built from a loaded record takes its key from that record, so the cache
            // checks and IndicatorFilter compare against the right ID.
            PrimaryKey = Data.ID;
        }

        public SozialanalyseTnToken(Tokenizer tokenizer, long FormId)
            : base(tokenizer)
        {
            // Only the key is set here; Entry stays null until LoadData runs, and until then
            // Antworten and Bereiche return null.
            PrimaryKey = FormId;
        }

        // ReSharper disable once MemberCanBeMadeStatic.Global
        [DontShowInReport]
        public override string PrimaryTokenname=> "SozialanalyseTn";

        /// <summary>
        /// Fordert aus einem Datensatz dessen ID innerhalb der von diesem Token unterstützten Struktur ab.
        /// </summary>
        /// <param name="Entry">Der Datensatz.</param>
        /// <returns>Die ID des Datensatzes.</returns>
        public override long RequestPrimaryKey(EntityClasses.SozialanalyseTnProfile Entry)
        {
            return Entry.ID;
        }

        /// <summary>
        /// Gibt eine Auskunft darüber ob der Token das einladen der Daten aus der DB unterstützt.
        /// Die Suche kann sich auch nur auf Strukturen abstützen die paarweise vorgegeben wurden.
        /// </summary>
        /// <returns>
        ///   <c>true</c> Der Token kann die Daten anhand der übergebenen Strukturen finden.
        ///   <c>false</c> Der Token benötigt schon die PrimaryToekn
        /// </returns>
        [DontShowInReport]
        public override bool SupportsLoadData => true;

        /// <summary>
        /// Gibt eine Aussage darüber ob es sich beim Entry um den ersten Vorfahren handelt.
        /// An diesem Punkt erfolgt also ein einladen der Daten.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> Wenn der Eintrag keinen Vorfahren hat.
        /// 	<c>false</c> Wenn der Eintrag einen Vorfahren hat.
        /// </returns>
        [DontShowInReport]
        public override bool IsRootToken => false;

        /// <summary>
        /// Der Name der Sozialanalyse.
        /// </summary>
        [Description("Beinhaltet den Namen der Sozialanalyse.")]
        // ReSharper disable once InconsistentNaming
        public TextToken Bezeichnung => new(Entry?.Bezeichnung);

        /// <summary>
        /// Das zugrundeliegende Profil der Sozialanalyse
        /// </summary>
        [Description("Beinhaltet das Profil, auf dem diese Sozialanalyse basiert.")]
        public SozialanalyseProfilToken Profil => new (Tokenizer, Entry?.Profil);

        /// <summary>
        /// Beinhaltet die Liste der Antworten.
        /// </summary>
        [Description("Beinhaltet die Liste der Indikatoren und dazugehörigen Antworten. Es werden nur Indikatoren ausgegeben, bei denen die Antwort nicht leer ist.")]
        public ListToken<SozialanalyseTnAntwortToken> Antworten
        {
            get
            {
                // Without a loaded record there is nothing to list, so templates get null rather
                // than an empty list.
                if (Entry == null) return null;
                // The cache is reused only while its key still matches this token's key; after the
                // key changes a fresh list is built. The field is never assigned here, so every
                // read builds a new list.
                if (antworten != null && antworten.PrimaryKeyLong == PrimaryKeyLong) return antworten;
                // ReSharper disable once AssignNullToNotNullAttribute
                return new ListToken<SozialanalyseTnAntwortToken>(Tokenizer, Entry?.SozialanalyseTnProfileAntworten.Where(x => !string.IsNullOrWhiteSpace(x.Antwort)).Select(x => new SozialanalyseTnAntwortToken(Tokenizer, x)).ToArray());
            }
        }

        /// <summary>
        /// Wie die Antworten, liefert diese Liste aber mehr Informationen hinzu, wie z.B. die Gruppen der Indikatoren.
        /// </summary>
        [Description("Beinhaltet die Liste der Analysebereiche. Diese enthalten die Indikatoren und dazugehörigen Antworten.")]
        // ReSharper disable once InconsistentNaming
        public ListToken<SozialanalyseTnBereichToken> Bereiche
        {
            get
            {
                // Bereiche reads Entry.Profil without a null check, so this guard keeps an
                // unloaded token from throwing.
                if (Entry == null) return null;
                // Same rule as for the answers: the cached list is used only for a matching key,
                // and it is never assigned here.
                if (bereiche != null && bereiche.PrimaryKeyLong == PrimaryKeyLong) return bereiche;
                // ReSharper disable once AssignNullToNotNullAttribute
                return new ListToken<SozialanalyseTnBereichToken>(Tokenizer, Entry.Profil.Bereiche.Where(x => x.Indikatoren.Any(IndicatorFilter)).OrderBy(x => x.Reihenfolge).Select(x => new SozialanalyseTnBereichToken(Tokenizer, x, x.Indikatoren.Where(IndicatorFilter).SelectMany(i => i.SozialanalyseTnProfileAntworten).Where(a => a.ProfilID == PrimaryKeyLong && !string.IsNullOrWhiteSpace(a.Antwort)).ToArray())).ToArray());
            }
        }

        private bool IndicatorFilter(EntityClasses.SozialanalyseprofileIndikatoren indicator)
        {
            // An indicator counts only when this profile holds a non-blank answer for it, matched
            // on ProfilID equal to this token's key. Whitespace-only answers are treated as empty.
            return Entry?.SozialanalyseTnProfileAntworten.Any(a => a.ProfilID == PrimaryKeyLong && a.IndikatorID == indicator.ID && !string.IsNullOrWhiteSpace(a.Antwort)) ?? false;
        }

        /// <summary>
        /// Lädt die Sozialanalyse anhand des PrimaryKey
        /// </summary>
        /// <param name="UnusedPrimaryKey"></param>
        public override async Task LoadData(object UnusedPrimaryKey)
        {
            // The context lives only for this load, so anything not included above cannot be
            // loaded later.
            await using var db = Tokenizer.NewDataContext();

            // The include chain must cover Profil, Bereiche and Indikatoren, because Bereiche and
            // IndicatorFilter walk those navigations after the context is disposed. Split queries
            // avoid one wide join over several collections.
            Entry = await db.EntryBase.OfType<EntityClasses.SozialanalyseTnProfile>().AsSplitQuery()
                .Include(x => x.Profil)
                .ThenInclude(x => x.Bereiche)
                .ThenInclude(x => x.Indikatoren)
                .Include(x => x.Categories)
                .ThenInclude(x => x.Category)
                .Include(x => x.SozialanalyseTnProfileAntworten)
                .ThenInclude(x => x.Indikator)
                .ThenInclude(x => x.Bereich)
                .SingleOrDefaultAsync(
                    x => x.ID == PrimaryKeyLong
                         && x.TechDaten.Geloescht == false);
        }

        /// <summary>
        /// Kann nicht ausgewertet werden und gibt <c>null</c>zurück.
        /// </summary>
        /// <returns>
        /// Eine <see cref="T:System.String"/>, die diese Instanz repräsentiert.
        /// </returns>
        public override string ToString()
        {
            // Same rule as for the area token: the bare placeholder is an error unless exceptions
            // are suppressed.
            if (Tokenizer?.SuppressExceptions ?? false) return null;
            throw new ArgumentException("Der Sozialanalyse-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
        }
    }


    /// <summary>
    /// Alle Sozialanalysen, die ein Teilnehmer durchgeführt hat.
    /// </summary>
    [DataType("Liste der Sozialanalysen", "Sozialanalysen", "Sozialanalyse")]
    public class SozialanalyseToken : EntryListToken<SozialanalyseTnToken, EntityClasses.SozialanalyseTnProfile>
    {
        public SozialanalyseToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        /// <summary>
        /// TnId is the participant whose analyses the base class loads.
        /// </summary>
        public SozialanalyseToken(Tokenizer Tokenizer, int TnId) : base(Tokenizer, TnId)
        {
        }

        /// <summary>
        /// Private so that lists holding given data are only made through CreateInstance.
        /// </summary>
        private SozialanalyseToken(Tokenizer tokenizer, IList<SozialanalyseTnToken> data, object primaryKey) : base(tokenizer)
        {
            // The list is taken over as given and not loaded again.
            internalList = data;
            PrimaryKey = primaryKey;
        }

        // ReSharper disable once MemberCanBeMadeStatic.Global
        [DontShowInReport]
        public override string PrimaryTokenname=> "Sozialanalyse";

        /// <summary>
        /// Tracking is switched on for this list, unlike the default of the base class.
        /// </summary>
        [DontShowInReport]
        public override QueryTrackingBehavior Tracking => QueryTrackingBehavior.TrackAll;


        public override IEnumerable<SozialanalyseTnToken> SortedList(DokuEinträgeSortierung SortOrder)
        {
            // Social analyses carry no date or period, so those sort orders throw instead of
            // silently falling back to id order.
            return SortOrder switch
            {
                DokuEinträgeSortierung.Standard    => internalList,
                DokuEinträgeSortierung.Auf         => internalList.OrderBy(x => x.EintragId.Number),
                DokuEinträgeSortierung.Ab          => internalList.OrderByDescending(x => x.EintragId.Number),
                DokuEinträgeSortierung.DatumAuf    => throw new NotSupportedException("Die Sortierung nach Datum wird hier nicht unterstützt."),
                DokuEinträgeSortierung.DatumAb     => throw new NotSupportedException("Die Sortierung nach Datum wird hier nicht unterstützt."),
                DokuEinträgeSortierung.ZeitraumAuf => throw new NotSupportedException("Die Sortierung nach Zeitraum wird hier nicht unterstützt."),
                DokuEinträgeSortierung.ZeitraumAb  => throw new NotSupportedException("Die Sortierung nach Zeitraum wird hier nicht unterstützt."),
                _                                  => throw new ArgumentOutOfRangeException(nameof(SortOrder), SortOrder, null)
            };
        }

        /// <summary>
        /// Used by the base class to wrap a filtered or reordered list in a new token of the same
        /// type, keeping the key.
        /// </summary>
        public override ITokenList<SozialanalyseTnToken> CreateInstance(Tokenizer tokenizer, IList<SozialanalyseTnToken> data, object primaryKey = null) => new SozialanalyseToken(tokenizer, data, primaryKey);
    }

    /// <summary>
    /// Liste aller Testergebnisse eines Teilnehmers
    /// </summary>
    [DataType("Liste der Testergebnisse", "Testergebnisse", "Testergebnis")]
    public class TestergebnisseToken : EntryListToken<TestergebnisToken, EntityClasses.Testergebnisse>
    {
        public TestergebnisseToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        /// <summary>
        /// TnId is the participant whose test results the base class loads.
        /// </summary>
        public TestergebnisseToken(Tokenizer Tokenizer, int TnId) : base(Tokenizer, TnId)
        {
        }

        private TestergebnisseToken(Tokenizer tokenizer, IList<TestergebnisToken> data, object primaryKey) : base(tokenizer)
        {
            internalList = data;
            PrimaryKey = primaryKey;
        }

        // ReSharper disable once MemberCanBeMadeStatic.Global
        [DontShowInReport]
        public override string PrimaryTokenname=> "Tests";

        public override IEnumerable<TestergebnisToken> SortedList(DokuEinträgeSortierung SortOrder)
        {
            // Tests have only a single date, so the period sort orders use that date as well.
            return SortOrder switch
            {
                DokuEinträgeSortierung.Standard    => internalList,
                DokuEinträgeSortierung.Auf         => internalList.OrderBy(x => x.Id.Number),
                DokuEinträgeSortierung.Ab          => internalList.OrderByDescending(x => x.Id.Number),
                DokuEinträgeSortierung.DatumAuf    => internalList.OrderBy(x    => x.Datum.Date),
                DokuEinträgeSortierung.DatumAb     => internalList.OrderByDescending(x => x.Datum.Date),
                DokuEinträgeSortierung.ZeitraumAuf => internalList.OrderBy(x    => x.Datum.Date),
                DokuEinträgeSortierung.ZeitraumAb  => internalList.OrderByDescending(x => x.Datum.Date),
                _                                  => throw new ArgumentOutOfRangeException(nameof(SortOrder), SortOrder, null)
            };
        }

        /// <summary>
        /// Same pattern as for the social analyses: the base class creates derived lists through
        /// this.
        /// </summary>
        public override ITokenList<TestergebnisToken> CreateInstance(Tokenizer tokenizer, IList<TestergebnisToken> data, object primaryKey = null) => new TestergebnisseToken(tokenizer, data, primaryKey);
    }

    /// <summary>
    /// Ein Testergebnis eines Teilnehmers
    /// </summary>
    [DataType("Testergebnis", "Testergebnisse")]
    [Description("Hiermit können Daten zu Testergebnissen abgerufen werden.")]
    public class TestergebnisToken : EntryTokenBase<EntityClasses.Testergebnisse>
    {
        /// <summary>
        /// Default constructor
        /// Only for technical use.
        /// </summary>
        public TestergebnisToken()
        {
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public TestergebnisToken(Tokenizer tokenizer)
            : base(tokenizer)
        {
        }

        public TestergebnisToken(Tokenizer tokenizer, EntityClasses.Testergebnisse Data)
                : base(tokenizer, Data)
        {
        }

        // ReSharper disable once MemberCanBeMadeStatic.Global
        [DontShowInReport]
        public override string PrimaryTokenname=> "Testergebnis";

        /// <summary>
        /// Fordert aus einem Datensatz dessen ID innerhalb der von diesem Token unterstützten Struktur ab.
        /// </summary>
        /// <param name="Entry">Der Datensatz.</param>
        /// <returns>Die ID des Datensatzes.</returns>
        public override long RequestPrimaryKey(EntityClasses.Testergebnisse Entry)
        {
            // The key is the TeilnahmeverlaufID, not the record's own ID, so results are grouped
            // under the enrolment history they belong to.
            return Entry.TeilnahmeverlaufID;
        }

        /// <summary>
        /// Bestimmt auf welche IDs sich die Platzhalter beziehen
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }


        /// <summary>
        /// Gibt eine Auskunft darüber ob der Token das einladen der Daten aus der DB unterstützt.
        /// Die Suche kann sich auch nur auf Strukturen abstützen die paarweise vorgegeben wurden.
        /// </summary>
        /// <returns>
        ///   <c>true</c> Der Token kann die Daten anhand der übergebenen Strukturen finden.
        ///   <c>false</c> Der Token benötigt schon die PrimaryToekn
        /// </returns>
        [DontShowInReport]
        public override bool SupportsLoadData => false;

        /// <summary>
        /// Gibt eine Aussage darüber ob es sich beim Entry um den ersten Vorfahren handelt.
        /// An diesem Punkt erfolgt also ein einladen der Daten.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> Wenn der Eintrag keinen Vorfahren hat.
        /// 	<c>false</c> Wenn der Eintrag einen Vorfahren hat.
        /// </returns>
        [DontShowInReport]
        public override bool IsRootToken => false;

        /// <summary>
        /// Der Name des Tests.
        /// </summary>
        [Description("Beinhaltet den Namen des Tests.")]
        // ReSharper disable once InconsistentNaming
        public TextToken Bezeichnung => new(Entry?.Bezeichnung);

        /// <summary>
        /// Das Datum des Testergebnisses
        /// </summary>
        [Description("Gibt den Tag an, an dem der Test stattgefunden hat.")]
        public DatumToken Datum => new(Tokenizer, Entry?.Datum);

        /// <summary>
        /// Kategorie is free text taken straight from the record.
        /// </summary>
        [Description("Eine Kategorisierung der Tests.")]
        // ReSharper disable once InconsistentNaming
        public TextToken Kategorie=>new(Entry?.Kategorie);
        /// <summary>
        /// Die Beurteilung des Testergebnisses
        /// </summary>
        [Description("Die Beurteilung des Testergebnisses.")]
        // ReSharper disable once InconsistentNaming
        public TextToken Testurteil => new(Entry?.Testurteil);
        /// <summary>
        /// Die numerische Beurteilung des Testergebnisses
        /// </summary>
        [Description("Der numerische Beurteilung des Testergebnisses.")]
        // ReSharper disable once InconsistentNaming
        public ZahlToken<double> Testwert => new(Entry?.Testwert);

     
        /// <summary>
        /// Kann nicht ausgewertet werden und gibt <c>null</c>zurück.
        /// </summary>
        /// <returns>
        /// Eine <see cref="T:System.String"/>, die diese Instanz repräsentiert.
        /// </returns>
        public override string ToString()
        {
            // Same rule: a bare test placeholder yields null only when exceptions are suppressed,
            // otherwise it throws.
            if (Tokenizer?.SuppressExceptions ?? false) return null;
            throw new ArgumentException("Der Test-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
        }
    }
}
