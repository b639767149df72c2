/*
 * Numeric content row. The number is stored as text in the Wert column of
 * ZielvereinbarungenInhalte under the agreement ID and the content type. NumberValue parses and
 * formats that text. Each change of Value also announces NumberValue. A null text deletes the
 * stored entry, and the token carries the parsed number.
 */
using System;
using Raldero.Components.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using Priletra.life.Managers;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Data.AtomicDBValues;
using Priletra.life.Managers.ExecutionManagers;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;
using Priletra.life.ViewModels.ManualAuftrag;

namespace Priletra.life.Ziele;

public class ZvNumberInhaltRow : ZvDbRow<string>
{
    /// <summary>
    /// Default number provider. It is used only on the first load and only when the stored text is
    /// null.
    /// </summary>
    public Func<double?> FillWithEmptyValue;

    public LuvInhaltTypen Art { get; }

    public ZvNumberInhaltRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art, int MinHeight = 22, int MaxHeight = 100)
        : this(Header, ParentZv, Art, string.Concat("SG", Header.GetHashCode().ToString().Replace("-", "M")), MinHeight, MaxHeight)
    {
    }

    public ZvNumberInhaltRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art, string SharedSizeGroup, int MinHeight = 22, int MaxHeight = 100)
        : base(Header, ParentZv, AtomicDBValue<string>.CreateAtomicValueUniqe(AtomicDBTable.ZielvereinbarungenInhalte, new Tuple<int, int>(ParentZv.ID, (int)Art), "Wert"), SharedSizeGroup, MinHeight, MaxHeight)
    {
        this.Art = Art;
    }

    public bool IsReadOnly { get; set; }

    protected override void LoadIntern()
    {
        base.LoadIntern();
        // Only null counts as missing here. Unlike the text rows, an empty string does not trigger
        // the default.
        if (FirstLoad && FillWithEmptyValue != null && Value == null)
        {
            // A null result from the provider sets Value to null, which a later save turns into a
            // deletion.
            NumberValue = FillWithEmptyValue();
        }
    }

    protected override void ValueChanged()
    {
        base.ValueChanged();
        Changed(() => NumberValue);
    }

    public double? NumberValue
    {
        // Parsing and formatting both use the current culture. Text that does not parse, such as
        // "abc", or a null text reads as null.
        get => double.TryParse(Value, out double result) ? result : null;
        // Setting null stores a null text, which SaveIntern then deletes.
        set => Value = value.HasValue ? value.Value.ToString() : null;
    }

    protected override void SaveIntern()
    {
        if (Value == null)
        {
            using (var ct = ConnectionManager.NewDataContext())
            {
                AtomicValue?.DeleteEntry(ct, MainModule.ActUser?.Acronym);
            }
        }
        else
        {
            base.SaveIntern();
        }
    }

    public override string TokenFieldName => Art.ToString();

    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        => createToken(new ZahlToken<double>(NumberValue));
}
