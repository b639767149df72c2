/*
 * Exposes a social-pedagogical care entry to reports with only the shared base properties. The
 * class adds just its token name and the entity type that the inherited LoadData narrows its query
 * to.
 */
using Priletra.life.data;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;


[DataType("Sozialpädagogische Betreuung")]
public class EintragSbToken : EintragTokenBase<EintraegeSozpaedBetreuung>
{
    #region Konstruktoren

    public EintragSbToken()
    {
    }


    public EintragSbToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    public EintragSbToken(Tokenizer Tokenizer, long EintragId) : this(Tokenizer)
    {
        PrimaryKey = EintragId;

    }
    /// <summary>
    /// Keeps the passed entity as Entry and its ID as the key; a null Data throws before Entry is
    /// set.
    /// </summary>
    public EintragSbToken(Tokenizer Tokenizer, EintraegeSozpaedBetreuung Data) : this(Tokenizer)
    {
        PrimaryKey = Data.ID;

        this.Entry = Data;
    }
    #endregion Konstruktoren

    #region Token-Properties

    [DontShowInReport]
    public override string PrimaryTokenname => "DokuSB";
    #endregion Token-Properties
}
