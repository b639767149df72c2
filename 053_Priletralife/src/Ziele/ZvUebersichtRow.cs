using System;
using System.Threading.Tasks;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;

namespace Priletra.life.Ziele;

/// <summary>
/// Row listing agreements of one kind (Art) as an overview to choose the previous agreement from;
/// the items come from the loader at each load, and Value is the chosen agreement's number, kept
/// as the predecessor in the agreement's LuV settings.
/// </summary>
public class ZvUebersichtRow(string Header, string Art, Zielvereinbarung ParentZv, string FieldName, int MinHeight, int MaxHeight,
    Func<Zielvereinbarung, Task<(int? Id, string Überschrift)[]>> LoadItems)
    : ZvRowBase(Header, ParentZv, string.Concat("SG", Header.GetHashCode().ToString().Replace("-", "M")), MinHeight, MaxHeight)
{
    public string Art { get; } = Art;

    public string Value
    {
        get => GetValue<string>();
        set => SetValue(value, () => DelayedSave.Start());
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

    protected override void LoadIntern()
    {
        Zv.LuvSettings.Load();
        Value = Zv.LuvSettings.Vorgänger?.ToString();
        Items = LoadItems(Zv).GetAwaiter().GetResult();
    }

    protected override bool ValueHasChanged => Value != Zv.LuvSettings.Vorgänger?.ToString();

    /// <summary>
    /// A choice that is no agreement's number clears the predecessor; either way it counts as set.
    /// </summary>
    protected override void SaveIntern()
    {
        Zv.LuvSettings.Settings.VorgängerID = int.TryParse(Value, out var id) ? id : null;
        Zv.LuvSettings.Settings.VorgängerIDSet = true;
        Zv.LuvSettings.Save();
    }

    public override string TokenFieldName => FieldName;

    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        => createToken(new TextToken(Value));
}
