/*
 * Exposes a progress-and-success-control entry to reports. Besides the shared base properties it
 * adds Wertung, passed on as an integer token that is null while no entry is set or loaded. The
 * inherited LoadData narrows its query to EintraegeVerlaufsErfolgskontrolle.
 */
using Priletra.life.data;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Raldero.Tokens.TokenModel;


[DataType("Verlaufs- und Erfolgskontrolle")]
public class EintragVeToken : EintragTokenBase<EintraegeVerlaufsErfolgskontrolle>
{
    #region Konstruktoren

    public EintragVeToken()
    {
    }


    public EintragVeToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public EintragVeToken(Tokenizer Tokenizer, long EintragId) : this(Tokenizer)
    {
        PrimaryKey = EintragId;

    }
    /// <summary>
    /// Sets the key and Entry from the given entity, so its values can be read without calling
    /// LoadData.
    /// </summary>
    public EintragVeToken(Tokenizer Tokenizer, EintraegeVerlaufsErfolgskontrolle Data) : this(Tokenizer)
    {
        PrimaryKey = Data.ID;

        this.Entry = Data;
    }
    #endregion Konstruktoren

    #region Token-Properties

    [DontShowInReport]
    public override string PrimaryTokenname => "DokuVE";


    [Description("Gibt an, ob es sich um einen normalen, internen oder privaten Eintrag handelt.")]
    public ZahlToken<int> Wertung => new ZahlToken<int>(Entry?.Wertung);
    #endregion Token-Properties
}
