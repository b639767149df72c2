/*
 * Yes/no combo box row that stores bool.TrueString or bool.FalseString and shows "Ja" or "Nein".
 */
using Raldero.Types.Enums;
using System;

namespace Priletra.life.Ziele;

public class ZvInhaltYesNoRow : ZvInhaltComboBoxRow
{
    public ZvInhaltYesNoRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art, int MinHeight = 22, int MaxHeight = 100)
        : base(Header, ParentZv, Art, [new Tuple<string, string>("Ja", bool.TrueString), new Tuple<string, string>("Nein", bool.FalseString)], MinHeight, MaxHeight)
    {
    }

    public override string Value
    {
        // When nothing is stored, the value reads as bool.FalseString, so the row shows "Nein".
        get => base.Value ?? bool.FalseString;
        set => base.Value = value;
    }
}
