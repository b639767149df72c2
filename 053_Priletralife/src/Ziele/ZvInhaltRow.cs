/*
 * Free-text content row of a goal agreement. It is stored in the Wert column of
 * ZielvereinbarungenInhalte under the agreement ID and the content type Art. On the first load an
 * optional provider can fill an empty value. A null value deletes the stored entry instead of
 * saving it. The token field name is the enum name of Art.
 */
using System;
using Raldero.Components.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.Managers;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Data.AtomicDBValues;
using Priletra.life.Managers.ExecutionManagers;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;
using Priletra.life.ViewModels.ManualAuftrag;

namespace Priletra.life.Ziele;

public class ZvInhaltRow : ZvDbRow<string>
{
    /// <summary>
    /// Default provider. It is consulted only on the first load and only when the loaded text is
    /// null or empty.
    /// </summary>
    public Func<string> FillWithEmptyValue;

    public LuvInhaltTypen Art { get; }

    public ZvInhaltRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art, int MinHeight = 22, int MaxHeight = 100)
        : this(Header, ParentZv, Art, string.Concat("SG", Header.GetHashCode().ToString().Replace("-", "M")), MinHeight, MaxHeight)
    {
    }

    public ZvInhaltRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art, string SharedSizeGroup, int MinHeight = 22, int MaxHeight = 100)
        : base(Header, ParentZv, AtomicDBValue<string>.CreateAtomicValueUniqe(AtomicDBTable.ZielvereinbarungenInhalte, new Tuple<int, int>(ParentZv.ID, (int)Art), "Wert"), SharedSizeGroup, MinHeight, MaxHeight)
    {
        this.Art = Art;
    }

    public bool IsReadOnly { get; set; }

    protected override void LoadIntern()
    {
        base.LoadIntern();
        // FirstLoad is still true here because LoadSync clears it only after LoadIntern returns.
        if (FirstLoad && FillWithEmptyValue != null && string.IsNullOrEmpty(Value))
        {
            Value = FillWithEmptyValue();
        }
    }

    protected override void SaveIntern()
    {
        // A null value deletes the entry for the current user's acronym. An empty string is saved
        // through the base class.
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
        => createToken(new TextToken(Value));
}
