using System;
using Priletra.life.Managers.Data.AtomicDBValues;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;

namespace Priletra.life.Ziele;

/// <summary>
/// Competence line of a competence group that is ticked (crossed) or not. The tick is stored with
/// the agreement's competence values (ZielvereinbarungenFoerderbedarf, content type CheckBox) as
/// bool.TrueString or bool.FalseString; no entry is no tick given.
/// </summary>
public class ZvKreuzRow(string Text, Zielvereinbarung ParentZv, int? KompetenzId, int? KompetenzEnumId, bool IsReadOnly)
    : ZvRowBase(Text, ParentZv, "SGKreuz", 22, 100)
{
    private readonly AtomicDBValue<string> Stored = AtomicDBValue<string>.CreateAtomicValue(AtomicDBTable.ZielvereinbarungenFoerderbedarf,
        new Tuple<int, int?, int, int?>(ParentZv.ID, KompetenzId, (int)LuvInhaltTypen.CheckBox, KompetenzEnumId), nameof(data.EntityClasses.ZielvereinbarungenFoerderbedarf.Inhalt));

    public string Text { get; } = Text;

    public int? KompetenzEnumId { get; } = KompetenzEnumId;

    public bool IsReadOnly { get; } = IsReadOnly;

    public bool? Value
    {
        get => GetValue<bool?>();
        set => SetValue(value, () => DelayedSave.Start());
    }

    public override object InternValue
    {
        get => Value;
        set => Value = (bool?)value;
    }

    protected override void LoadIntern()
    {
        using (var dc = ConnectionManager.NewDataContext())
            Stored.Load(dc);
        Value = bool.TryParse(Stored.CurrentValue, out var ticked) ? ticked : null;
    }

    protected override bool ValueHasChanged => Stored.CurrentValue != Value?.ToString();

    /// <summary>
    /// A tick taken back to none deletes the entry.
    /// </summary>
    protected override void SaveIntern()
    {
        Stored.CurrentValue = Value?.ToString();
        using var dc = ConnectionManager.NewDataContext();
        if (Value == null)
            Stored.DeleteEntry(dc, MainModule.ActUser?.Acronym);
        else
            Stored.Save(dc, MainModule.ActUser?.Acronym);
    }

    public override string TokenFieldName => "Kreuz" + KompetenzEnumId;

    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        => createToken(new TextToken(Value == true ? "X" : string.Empty), Text);
}

/// <summary>
/// Read-only info row under a competence line; Value is what the line's tick should be.
/// </summary>
public class ZvKreuzAnzeigeRow(string Text, ZvKreuzRow KreuzRow, bool Value, object Icon)
    : ZvRowBase(Text, KreuzRow.Zv, "SGKreuz", 22, 100)
{
    public ZvKreuzRow KreuzRow { get; } = KreuzRow;

    public bool Value { get; } = Value;

    public object Icon { get; } = Icon;

    /// <summary>
    /// True when the line's tick differs from the expected value.
    /// </summary>
    public bool Differs => KreuzRow.Value != Value;

    protected override void LoadIntern() { }

    protected override void SaveIntern() { }

    public override string TokenFieldName => KreuzRow.TokenFieldName + "Info";

    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer) => null;
}

/// <summary>
/// Builds the competence lines of a group.
/// </summary>
internal static class KompetenzZeileHelper
{
    /// <summary>
    /// Only the current agreement's lines can be edited.
    /// </summary>
    internal static ZvKreuzRow CreateTitelKreuzRow(KompetenzPrintModel Kompetenz, int SgbNumber, Auftragstyp MnType, Zielvereinbarung Zv, bool IsFirst, bool IsLast, bool IsCurrent)
        => new(Kompetenz.GetKompetenzText(), Zv, Kompetenz.ID > 0 ? Kompetenz.ID : null, Kompetenz.EnumID, !IsCurrent);
}
