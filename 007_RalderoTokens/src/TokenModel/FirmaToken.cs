/*
 * Declares the "Firma" token for company and contact master data as a non-root FirmenTokenBase;
 * both constructors only pass the tokenizer, and optionally a company record, to the base class.
 */
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using Priletra.life.Types.Attributes;
using Priletra.life.Types.Tokens;
using Priletra.life.Types.Tokens.Attributes;
using Priletra.life.Types.Tokens.TokenInfoModel;
using Priletra.life.Types.Tokens.TokenModel;
using Priletra.life.data.Model;

namespace Raldero.Tokens.TokenModel;

[DataType("Unternehmensstammdaten")]
[Description("Bietet Zugriff auf Stammdaten von Firmen/Kontakten")]
public class FirmaToken : FirmenTokenBase
{
    [DontShowInReport]
    public override string PrimaryTokenname => "Firma";

    [DontShowInReport]
    public override bool IsRootToken => false;

    public FirmaToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }
    /// <summary>
    /// Hands an already available FirmenBase record to the base class along with the tokenizer.
    /// </summary>
    public FirmaToken(Tokenizer tokenizer, FirmenBase Firma) : base(tokenizer, Firma)
    {
    }
}
