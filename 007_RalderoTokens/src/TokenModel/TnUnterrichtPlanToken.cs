/*
 * Exposes one planned lesson entry (Unterrichtsplanung) to reports as tokens. Plain fields are
 * wrapped in fresh tokens on every access. The teacher and location are loaded on demand into
 * cached tokens. A cached token is reused only while its key still matches the entry's current ID.
 * The token itself cannot be printed and must be expanded to one of its members.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using DevExpress.Xpo;
using JetBrains.Annotations;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

[DataType("Geplanter Unterricht", "Geplante Unterrichte")]
[Description("Hiermit können Daten zu geplanten Unterrichten abgerufen werden.")]
public class TnUnterrichtPlanToken : EntryTokenBase<Unterrichtsplanung>
{
    public TnUnterrichtPlanToken()
    {
    }

    public TnUnterrichtPlanToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }

    public TnUnterrichtPlanToken(Tokenizer tokenizer, Unterrichtsplanung DbEntry) : base(tokenizer, DbEntry)
    {
    }

    [DontShowInReport] public override string PrimaryTokenname => "TnUPlan";

    /// <summary>
    /// The key reported for an entry is its TeilnahmeverlaufID, not an ID of the planning row
    /// itself, so every planned lesson of one Teilnahmeverlauf yields the same key.
    /// </summary>
    public override long RequestPrimaryKey(Unterrichtsplanung Entry)
    {
        return Entry.TeilnahmeverlaufID;
    }

    [DontShowInReport] public override ReferenceType PrimaryKeyType { [UsedImplicitly] get; [UsedImplicitly(ImplicitUseKindFlags.Access)] set; }

    [DontShowInReport] public override bool SupportsLoadData => false;

    [DontShowInReport] public override bool IsRootToken => false;

    [Description("Der Name des Unterrichts")]
    public TextToken Bezeichnung => new(Entry?.Bezeichnung);

    [Description("Der geplante Durchführungszeitraum des Unterrichts")]
    public ZeitraumToken Zeitraum => new(Entry?.Zeitraum, "d");

    [Description("Gibt Infos zur Lehrkraft aus.")]
    [LazyLoading]
    public PersonenToken Lehrkraft
    {
        // Returns null when there is no entry or no teacher ID. Otherwise the cached token is
        // reused if its PrimaryKeyInt equals the entry's LehrkraftID. If not, a new token replaces
        // the cache and its async load runs on a thread-pool thread while this getter blocks until
        // it finishes, so callers get a loaded token synchronously. A failed load surfaces as an
        // AggregateException from Wait.
        get
        {
            if (Entry?.LehrkraftID == null) return null;

            if (lehrkraft != null && lehrkraft.PrimaryKeyInt == Entry.LehrkraftID)
                return lehrkraft;

            lehrkraft = new PersonenToken(Tokenizer);
            Task.Run(async () => await lehrkraft.LoadData(Entry.LehrkraftID.Value)).Wait();
            return lehrkraft;
        }
    }

    [Description("Die vermittelten Lerninhalte.")]
    public TextToken Lerninhalte => new(Entry?.Lerninhalte);

    [Description("Die Unterrichtsmethode(n).")]
    public TextToken Methode => new(Entry?.Methoden);

    [Description("Beinhaltet Angaben zum Ort des geplanten Unterrichts.")]
    [LazyLoading]
    public AdresseToken Standort
    {
        // Same pattern as Lehrkraft: null without a StandortID, cached while the IDs match,
        // otherwise replaced and loaded synchronously through Task.Run(...).Wait().
        get
        {
            if (Entry?.StandortID == null) return null;

            if (standort != null && standort.PrimaryKeyInt == Entry.StandortID)
                return standort;

            standort = new AdresseToken(Tokenizer);
            Task.Run(async () => await standort.LoadData(Entry.StandortID.Value)).Wait();
            return standort;
        }
    }

    [Description("Beinhaltet Bemerkungen zur Unterrichtsdurchführung.")]
    public TextToken Bemerkung => new(Entry?.Bemerkung);

    /// <summary>
    /// Each weekday property wraps the entry's matching day field in a new token; with no entry,
    /// the token wraps null.
    /// </summary>
    [Description("Die Unterrichtszeit, die montags geplant ist.")]
    public UnterrichtszeitTypToken ZeitMo => new(Tokenizer, Entry?.Mo);

    [Description("Die Unterrichtszeit, die dienstags geplant ist.")]
    public UnterrichtszeitTypToken ZeitDi => new(Tokenizer, Entry?.Di);

    [Description("Die Unterrichtszeit, die mittwochs geplant ist.")]
    public UnterrichtszeitTypToken ZeitMi => new(Tokenizer, Entry?.Mi);

    [Description("Die Unterrichtszeit, die donnerstags geplant ist.")]
    public UnterrichtszeitTypToken ZeitDo => new(Tokenizer, Entry?.Do);

    [Description("Die Unterrichtszeit, die freitags geplant ist.")]
    public UnterrichtszeitTypToken ZeitFr => new(Tokenizer, Entry?.Fr);

    [Description("Die Unterrichtszeit, die samstags geplant ist.")]
    public UnterrichtszeitTypToken ZeitSa => new(Tokenizer, Entry?.Sa);

    [Description("Die Unterrichtszeit, die sonntags geplant ist.")]
    public UnterrichtszeitTypToken ZeitSo => new(Tokenizer, Entry?.So);

    /// <summary>
    /// Returns null only when the tokenizer suppresses exceptions. Otherwise it throws, because a
    /// lesson has no text form of its own and must be accessed through a member.
    /// </summary>
    public override string ToString()
    {
        if (Tokenizer?.SuppressExceptions ?? false) return null;
        throw new ArgumentException("Der Unterricht-Platzhalter muss erweitert werden, z.B. mit .Ziel.");
    }
    #region LazyLoading

    /// <summary>
    /// Cache for the Lehrkraft getter, replaced whenever the entry's LehrkraftID differs from the
    /// cached token's key.
    /// </summary>
    private PersonenToken lehrkraft = null;
    /// <summary>
    /// Requires lehrkraft to be created and LehrkraftID to be set first; the null-forgiving
    /// operators perform no check.
    /// </summary>
    private async Task DoLoadLehrkraft()
    {
        await lehrkraft.LoadData(Entry!.LehrkraftID!.Value);
    }

    /// <summary>
    /// Cache for the Standort getter, compared against StandortID on each access.
    /// </summary>
    private AdresseToken standort = null;
    private async Task DoLoadStandort()
    {
        await standort.LoadData(Entry!.StandortID!.Value);
    }
    #endregion
}
