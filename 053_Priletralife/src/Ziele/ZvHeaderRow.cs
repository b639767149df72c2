/*
 * Row that only shows a heading. Its load and save do nothing, and it creates no token. It takes a
 * size group either derived from the header hash or passed in directly.
 */
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Priletra.life.ViewModels.ManualAuftrag;
using System;

namespace Priletra.life.Ziele;

public class ZvHeaderRow : ZvRowBase
{
    /// <summary>
    /// The size group name comes from the header hash with "-" replaced by "M".
    /// </summary>
    public ZvHeaderRow(string Header, Zielvereinbarung ParentZv, int MinHeight = 22, int MaxHeight = 100)
        : base(Header, ParentZv, string.Concat("SG", Header.GetHashCode().ToString().Replace("-", "M")), MinHeight, MaxHeight)
    {
    }

    public ZvHeaderRow(string Header, string SharedGroup, Zielvereinbarung ParentZv, int MinHeight = 22, int MaxHeight = 100)
        : base(Header, ParentZv, SharedGroup, MinHeight, MaxHeight)
    {
    }

    protected override void LoadIntern()
    { }

    protected override void SaveIntern()
    { }

    public override string TokenFieldName => "Überschrift";

    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        => null;
}
