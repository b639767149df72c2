/*
 * Exposes a psychological-care entry to reports. Beyond the shared base fields it adds the
 * free-text values Zeitraum and Auswertung, each read from Entry on every access and null when no
 * entry has been set or loaded.
 */
using Priletra.life.data;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Raldero.Tokens.TokenModel;


[DataType("Psychologische Betreuung")]
public class EintragPsToken : EintragTokenBase<MedDatPBetreuung>
{
    #region Konstruktoren

    public EintragPsToken()
    {
    }


    public EintragPsToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    /// <summary>
    /// Stores the key only; the inherited LoadData later fetches the non-deleted entry of type
    /// MedDatPBetreuung.
    /// </summary>
    public EintragPsToken(Tokenizer Tokenizer, long EintragId) : this(Tokenizer)
    {
        PrimaryKey = EintragId;

    }
    public EintragPsToken(Tokenizer Tokenizer, MedDatPBetreuung Data) : this(Tokenizer)
    {
        PrimaryKey = Data.ID;

        this.Entry = Data;
    }
    #endregion Konstruktoren

    #region Token-Properties

    [DontShowInReport]
    public override string PrimaryTokenname => "DokuPS";


    [Description("Ein freier Eintrag zum Zeitraum des Eintrags.")]
    public TextToken Zeitraum => new TextToken(Entry?.Zeitraum);


    [Description("Die Auswertung.")]
    public TextToken Auswertung => new TextToken(Entry?.Auswertung);
    #endregion Token-Properties
}
