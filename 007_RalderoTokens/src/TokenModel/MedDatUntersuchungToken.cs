/*
 * Exposes one medical examination entry as placeholders: date, examiner, kind, fitness result,
 * findings and recommendation. The entry is handed to the EntryTokenBase constructor, and LoadData
 * only records the key. The examiner is loaded on demand as a KontaktToken and cached in
 * arztToken, and the token itself cannot be printed without a member.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.Resources.Library21042015;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Raldero.Types.Helper;
using System;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel;

/// <summary>
///     Token-Klasse für medizinische Untersuchungen
/// </summary>
[DataType("Medizinische Untersuchung")]
[Description("Enthält Angaben zu einzelnen Untersuchungen.")]
public class MedDatUntersuchungToken : EntryTokenBase<MedDatUntersuchungen>
{
    private KontaktToken arztToken;

    public MedDatUntersuchungToken(Tokenizer Tokenizer) : this(Tokenizer, null)
    {
    }

    [DontShowInReport] public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

    public MedDatUntersuchungToken(Tokenizer Tokenizer, MedDatUntersuchungen data) : base(Tokenizer, data)
    {
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "MedDatU";

    [DontShowInReport] public override bool SupportsLoadData => false;
    [DontShowInReport] public override bool IsRootToken => false;

    public override long RequestPrimaryKey(MedDatUntersuchungen Entry)
    {
        // The key is the entry's MedDatTeilnehmerID, or 0 when that is null. Entry itself must not
        // be null here.
        return Entry.MedDatTeilnehmerID ?? 0;
    }

    [Description("Der Tag der Untersuchung.")]
    public DatumToken Datum
        => new(Tokenizer, Entry?.Datum);

    [Description("Das untersuchende medizinische Personal.")]
    [LazyLoading]
    [IgnoreProperties(true)]
    public KontaktToken Arzt
    {
        get
        {
            if (Entry?.ArztID == null)
                return null;

            if (arztToken != null)
                if (arztToken.PrimaryKeyInt == Entry.ArztID.Value)
                    return arztToken;

            arztToken = new KontaktToken(Tokenizer);
            // Loads the examiner by blocking on the async load. Later reads with the same ArztID
            // return the cached token.
            Task.Run(async () => { await arztToken.LoadData(Entry.ArztID.Value); }).Wait();

            return arztToken;
        }
    }

    [Description("Die Art der Untersuchung.")]
    public EnumToken<UntersuchungsartenEnum> Art => new(Entry?.Art);

    [Description("Das Ergebnis \"Tauglichkeit\" der Untersuchung.")]
    public BoolToken Tauglich => new(GetTauglichkeit(Entry?.Tauglichkeit));

    [Description("Das Ergebnis \"Befund\" der Untersuchung.")]
    public TextToken Befund => new(Entry?.Befund);

    [Description("Das Ergebnis \"Empfehlung\" der Untersuchung.")]
    public TextToken Empfehlung => new(Entry?.Empfehlung);

    private bool? GetTauglichkeit(int? Tauglichkeit)
    {
        // Maps the stored int to a tri-state value: 0 gives false and 1 gives true, while null or
        // any other number, such as 2, gives null.
        return Tauglichkeit switch
        {
            0 => false,
            1 => true,
            _ => null
        };
    }

    public override Task LoadData(object PrimaryKey)
    {
        this.PrimaryKey = PrimaryKey;

        return Task.CompletedTask;
    }

    public override string ToString()
    {
        // Using the placeholder on its own is an error. When exceptions are suppressed, it renders
        // as null instead of throwing.
        if (Tokenizer?.SuppressExceptions == true) return null;
        throw
            new ArgumentException("Der Platzhalter 'Untersuchung' muss erweitert werden, z.B. mit .Arzt oder .Befund");
    }
}
