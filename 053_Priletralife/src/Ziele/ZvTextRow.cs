using Raldero.Tokens;
using Raldero.Tokens.TokenModel;

namespace Priletra.life.Ziele;

/// <summary>
/// Text row showing the value its creator gives; FieldName names its token field.
/// </summary>
public class ZvTextRow(string Header, Zielvereinbarung ParentZv, string FieldName, int MaxHeight = 100)
    : ZvRowBase(Header, ParentZv, string.Concat("SG", Header.GetHashCode().ToString().Replace("-", "M")), 22, MaxHeight)
{
    public string Value
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public bool IsReadOnly { get; set; }

    public override object InternValue
    {
        get => Value;
        set => Value = (string)value;
    }

    protected override void LoadIntern() { }

    protected override void SaveIntern() { }

    public override string TokenFieldName => FieldName;

    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        => createToken(new TextToken(Value));
}
