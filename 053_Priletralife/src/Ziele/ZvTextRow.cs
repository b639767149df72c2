using Raldero.Tokens;
using Raldero.Tokens.TokenModel;

namespace Priletra.life.Ziele;

/// <summary>
/// Text row of the agreement's heading (ZvSettings.Überschrift, kept in its LuV settings); its
/// creator gives the value shown until the row is loaded. FieldName names its token field.
/// </summary>
public class ZvTextRow(string Header, Zielvereinbarung ParentZv, string FieldName, int MaxHeight = 100)
    : ZvRowBase(Header, ParentZv, string.Concat("SG", Header.GetHashCode().ToString().Replace("-", "M")), 22, MaxHeight)
{
    public string Value
    {
        get => GetValue<string>();
        set => SetValue(value, () => DelayedSave.Start());
    }

    public bool IsReadOnly { get; set; }

    public override object InternValue
    {
        get => Value;
        set => Value = (string)value;
    }

    protected override void LoadIntern()
    {
        Zv.LuvSettings.Load();
        Value = Zv.LuvSettings.Überschrift;
    }

    protected override bool ValueHasChanged => Value != Zv.LuvSettings.Überschrift;

    protected override void SaveIntern()
    {
        Zv.LuvSettings.Settings.Bezeichnung = Value;
        Zv.LuvSettings.Save();
    }

    public override string TokenFieldName => FieldName;

    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        => createToken(new TextToken(Value));
}
