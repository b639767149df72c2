using System;
using System.Threading.Tasks;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;

namespace Priletra.life.Ziele;

/// <summary>
/// Row listing agreements of one kind (Art) as an overview; the items come from the loader at
/// each load, and Value is the shown text.
/// </summary>
public class ZvUebersichtRow(string Header, string Art, Zielvereinbarung ParentZv, string FieldName, int MinHeight, int MaxHeight,
    Func<Zielvereinbarung, Task<(int? Id, string Überschrift)[]>> LoadItems)
    : ZvRowBase(Header, ParentZv, string.Concat("SG", Header.GetHashCode().ToString().Replace("-", "M")), MinHeight, MaxHeight)
{
    public string Art { get; } = Art;

    public string Value
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public (int? Id, string Überschrift)[] Items
    {
        get => GetValue<(int? Id, string Überschrift)[]>();
        private set => SetValue(value);
    }

    public override object InternValue
    {
        get => Value;
        set => Value = (string)value;
    }

    protected override void LoadIntern() => Items = LoadItems(Zv).GetAwaiter().GetResult();

    protected override void SaveIntern() { }

    public override string TokenFieldName => FieldName;

    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        => createToken(new TextToken(Value));
}
