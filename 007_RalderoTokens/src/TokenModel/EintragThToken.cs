/*
 * Exposes a therapeutic-care entry to reports with two extra free-text values, Zeitraum and
 * Auswertung. Each is built anew from Entry on access and is null while no entry is present.
 */
using Priletra.life.data;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Raldero.Tokens.TokenModel;


[DataType("Therapeutische Betreuung")]
public class EintragThToken : EintragTokenBase<MedDatTBetreuung>
{
    #region Konstruktoren

    public EintragThToken()
    {
    }


    public EintragThToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    /// <summary>
    /// Stores the key only; the inherited LoadData then queries non-deleted entries of type
    /// MedDatTBetreuung.
    /// </summary>
    public EintragThToken(Tokenizer Tokenizer, long EintragId) : this(Tokenizer)
    {
        PrimaryKey = EintragId;

    }
    public EintragThToken(Tokenizer Tokenizer, MedDatTBetreuung Data) : this(Tokenizer)
    {
        PrimaryKey = Data.ID;

        this.Entry = Data;
    }
    #endregion Konstruktoren

    #region Token-Properties

    [DontShowInReport]
    public override string PrimaryTokenname => "DokuTH";


    [Description("Ein freier Eintrag zum Zeitraum des Eintrags.")]
    public TextToken Zeitraum => new TextToken(Entry?.Zeitraum);


    [Description("Die Auswertung.")]
    public TextToken Auswertung => new TextToken(Entry?.Auswertung);
    #endregion Token-Properties
}
