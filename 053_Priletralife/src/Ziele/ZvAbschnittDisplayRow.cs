using Priletra.life.Managers.Data.AtomicDBValues;
using System;
using System.Linq;

namespace Priletra.life.Ziele;

public class ZvAbschnittDisplayRow : ZvDbRow<string>
{
    public ZvAbschnittDisplayRow(Zielvereinbarung ParentZv, int MinHeight = 22, int MaxHeight = 100) : this("Abschnitt", ParentZv, Raldero.Types.Enums.LuvInhaltTypen.ZvAbschnitt, "SG" + ("Abschnitt".GetHashCode().ToString().Replace("-", "M")), MinHeight, MaxHeight) { }

    public ZvAbschnittDisplayRow(string Header, Zielvereinbarung ParentZv, Raldero.Types.Enums.LuvInhaltTypen Art, string SharedSizeGroup, int MinHeight = 22, int MaxHeight = 100) : base(Header, ParentZv, AtomicDBValue<string>.CreateAtomicValueUniqe(AtomicDBTable.ZielvereinbarungenInhalte, new Tuple<int, int>(ParentZv.ID, (int)Art), "Wert"), SharedSizeGroup, MinHeight, MaxHeight) 
    {
        // The section list is copied once, so sections added to the page later are not selectable
        // in this row.
        Abschnitte = ParentZv._pageViewModel.AssociatedAbschnitte?.ToArray();
    }


    AbschnittModel[] Abschnitte;
    public AbschnittModel Abschnitt { get => GetValue<AbschnittModel>(); set => SetValue(value); }

    protected override void LoadIntern()
    {
        base.LoadIntern();

        // The default is filled in only on the first load, so a value the user has since cleared
        // stays empty on later reloads.
        if (FirstLoad && FillWithEmptyValue != null && string.IsNullOrEmpty(Value))
            Value = FillWithEmptyValue().ToString();

        // A non-empty Value must parse as an int and match exactly one entry in Abschnitte. An empty
        // Value leaves no selection; an ID that is missing or duplicated throws here.
        Abschnitt = string.IsNullOrEmpty(Value) ? null : Abschnitte.Single(x => x.ID == int.Parse(Value));
    }
    protected override void SaveIntern()
    {
        // An empty selection deletes the stored entry instead of saving an empty string.
        if (string.IsNullOrEmpty(Value))
        {
            using var db = ConnectionManager.NewDataContext(nameof(SaveIntern));
            AtomicValue?.DeleteEntry(db, MainModule.ActUser?.Acronym);
        }
        else
            base.SaveIntern();
    }
    public override string TokenFieldName => "Abschnitt";
    public Func<int> FillWithEmptyValue;

    public override Raldero.Tokens.TokenModel.DynamicPropertyToken CreateToken(Raldero.Tokens.Tokenizer Tokenizer)
    {
        // Abschnitt is set only by LoadIntern, so this needs a prior load; an empty selection gives
        // an empty text.
        return createToken<Raldero.Tokens.TokenModel.TextToken>(new Raldero.Tokens.TokenModel.TextToken(Abschnitt?.DisplayText));
    }
}
