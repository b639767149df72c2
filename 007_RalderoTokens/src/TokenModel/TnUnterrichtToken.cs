/*
 * Exposes one held lesson entry (Unterrichtsdurchführung) to reports as tokens. Topic, content,
 * method, time and remark are wrapped in fresh tokens on each access. The teacher, the parent
 * lesson and the parent content section are loaded on demand into cached tokens. Each cached token
 * is kept only while its key matches the entry's current ID, and loading blocks the calling getter
 * until it completes.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using DevExpress.Xpo;
using JetBrains.Annotations;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

[DataType("Durchgeführter Unterricht", "Durchgeführte Unterrichte")]
[Description("Hiermit können Daten zu durchgeführter Unterrichten abgerufen werden.")]
public class TnUnterrichtToken : EntryTokenBase<Unterrichtsdurchführung>
{
    public TnUnterrichtToken()
    {
    }

    public TnUnterrichtToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }

    public TnUnterrichtToken(Tokenizer tokenizer, Unterrichtsdurchführung Feinziel) : base(tokenizer, Feinziel)
    {
    }

    [DontShowInReport] public override string PrimaryTokenname => "TnU";

    /// <summary>
    /// All held lessons of one Teilnahmeverlauf report the same key, because the TeilnahmeverlaufID
    /// is returned rather than a per-row ID.
    /// </summary>
    public override long RequestPrimaryKey(Unterrichtsdurchführung Entry)
    {
        return Entry.TeilnahmeverlaufID;
    }

    [DontShowInReport] public override ReferenceType PrimaryKeyType { [UsedImplicitly] get; [UsedImplicitly(ImplicitUseKindFlags.Access)] set; }

    [DontShowInReport] public override bool SupportsLoadData => false;

    [DontShowInReport] public override bool IsRootToken => false;

    [Description("Das Thema des Unterrichts")]
    public TextToken Thema => new(Entry?.Thema);

    [Description("Gibt Infos zur Lehrkraft aus.")]
    [LazyLoading]
    public PersonenToken Lehrkraft
    {
        // Null without an entry or a teacher ID. A matching cached token is reused. Otherwise a
        // new one is created and loaded synchronously by waiting on Task.Run; load failures arrive
        // wrapped in an AggregateException.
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

    [Description("Beinhaltet Angaben zum verbundenen, übergeordneten Unterricht.")]
    [LazyLoading]
    public UnterrichtToken Unterricht
    {
        // Resolves the parent lesson by UnterrichtID with the same cache-or-load rule as
        // Lehrkraft.
        get
        {
            if (Entry?.UnterrichtID == null) return null;
            if (unterricht != null && unterricht.PrimaryKeyInt == Entry.UnterrichtID)
                return unterricht;
            unterricht = new UnterrichtToken(Tokenizer);
            Task.Run(async () => await unterricht.LoadData(Entry.UnterrichtID.Value)).Wait();
            return unterricht;
        }
    }

    [Description("Beinhaltet Angaben zum verbundenen, übergeordneten Unterrichtsabschnitt.")]
    [LazyLoading]
    public UnterrichteInhaltToken UInhalt
    {
        // Resolves the content section by UnterrichteInhaltID. UnterrichteInhaltToken.LoadData
        // casts the key to int and also loads its Kompetenz.
        get
        {
            if (Entry?.UnterrichteInhaltID == null) return null;

            if (uInhalt != null && uInhalt.PrimaryKeyInt == Entry.UnterrichteInhaltID)
                return uInhalt;

            uInhalt = new UnterrichteInhaltToken(Tokenizer);
            Task.Run(async () => await uInhalt.LoadData(Entry.UnterrichteInhaltID.Value)).Wait();
            return uInhalt;
        }
    }

    /// <summary>
    /// Wraps the entry's UE value. TnUnterrichteToken sorts by this token's Zeitraum.
    /// </summary>
    [Description("Beinhaltet Angaben zur Unterrichtszeit.")]
    public UnterrichtszeitTypToken Zeit => new(Tokenizer, Entry?.UE);

    [Description("Beinhaltet Bemerkungen zur Unterrichtsdurchführung.")]
    public TextToken Bemerkung => new(Entry?.Bemerkung);

    /// <summary>
    /// Null when the tokenizer suppresses exceptions; otherwise throws, since the lesson must be
    /// expanded to a member to produce text.
    /// </summary>
    public override string ToString()
    {
        if (Tokenizer?.SuppressExceptions ?? false) return null;
        throw new ArgumentException("Der Unterricht-Platzhalter muss erweitert werden, z.B. mit .Ziel.");
    }
    #region LazyLoading
    
    private PersonenToken lehrkraft = null;
    /// <summary>
    /// Needs lehrkraft already assigned and LehrkraftID present; neither is checked here.
    /// </summary>
    private async Task DoLoadLehrkraft()
    {
        await lehrkraft.LoadData(Entry!.LehrkraftID!.Value);
    }

    private UnterrichtToken unterricht = null;
    /// <summary>
    /// Loads into the existing unterricht field; that field and UnterrichtID must both be set
    /// first.
    /// </summary>
    private async Task DoLoadUnterricht()
    {
        await unterricht.LoadData(Entry!.UnterrichtID!.Value);
    }

    private UnterrichteInhaltToken uInhalt = null;
    /// <summary>
    /// Loads into the existing uInhalt field; that field and UnterrichteInhaltID must both be set
    /// first.
    /// </summary>
    private async Task DoLoadUInhalt()
    {
        await uInhalt.LoadData(Entry!.UnterrichteInhaltID!.Value);
    }
    #endregion
}
