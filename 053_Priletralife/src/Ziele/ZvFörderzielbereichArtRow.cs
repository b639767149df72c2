/*
 * UI selector for the mode of the support goal areas. The mode is stored as the number of a
 * FörderzielbereicheArt member, written as text in ZielvereinbarungenInhalte under the agreement
 * ID and Förderzielbereiche_Modus. DataValue converts between that text and the enum, and falls
 * back to Erweitert. The row supplies no token for export.
 */
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Data.AtomicDBValues;
using Priletra.life.Managers.ExecutionManagers;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;
using Priletra.life.ViewModels.ManualAuftrag;
using System;

namespace Priletra.life.Ziele;

public class ZvFörderzielbereichArtRow : ZvDbRow<string>
{
    /// <summary>
    /// Optional default provider. It is called only on the first load when the stored text is null
    /// or empty.
    /// </summary>
    public Func<string> FillWithEmptyValue;

    public ZvFörderzielbereichArtRow(Zielvereinbarung ParentZv, int MinHeight = 22, int MaxHeight = 100)
        : this("Förderzielbereichsart", ParentZv, LuvInhaltTypen.Förderzielbereiche_Modus, "SG_FZBART", MinHeight, MaxHeight)
    { }

    public ZvFörderzielbereichArtRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art, string SharedSizeGroup, int MinHeight = 22, int MaxHeight = 100)
        : base(Header, ParentZv, AtomicDBValue<string>.CreateAtomicValueUniqe(AtomicDBTable.ZielvereinbarungenInhalte, new Tuple<int, int>(ParentZv.ID, (int)Art), "Wert"), SharedSizeGroup, MinHeight, MaxHeight)
    { }

    public Pages.Qualifizierung.ZieleKompetenzen.Enums.FörderzielbereicheArt DataValue
    {
        // Empty or non-numeric text gives Erweitert. Text such as "1" is cast to the enum without
        // a check that a member with that number exists.
        get => string.IsNullOrEmpty(Value) || !int.TryParse(Value, out int tmpR)
            ? Pages.Qualifizierung.ZieleKompetenzen.Enums.FörderzielbereicheArt.Erweitert
            : (Pages.Qualifizierung.ZieleKompetenzen.Enums.FörderzielbereicheArt)tmpR;
        set => Value = ((int)value).ToString();
    }

    public override string Value
    {
        get => base.Value;
        set
        {
            base.Value = value;
            // Bindings to DataValue are notified on every assignment to Value, including those
            // made through DataValue itself.
            RaisePropertyChanged(() => DataValue);
        }
    }

    protected override void LoadIntern()
    {
        base.LoadIntern();
        if (FirstLoad && FillWithEmptyValue != null && string.IsNullOrEmpty(Value))
        {
            Value = FillWithEmptyValue();
        }

        // Raised after every load so that bindings to DataValue pick up the freshly loaded text.
        RaisePropertyChanged(() => DataValue);
    }

    protected override void SaveIntern()
    {
        // A null value deletes the stored entry instead of saving it. An empty string is still
        // saved.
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

    public override string TokenFieldName => "Dient als UI-Element und ist für die Daten irrelevant.";

    /// <summary>
    /// Returns no token, so this row contributes nothing to token export.
    /// </summary>
    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        => null;
}
