/*
 * Content row edited through a combo box. Each item pairs the text shown to the user with the text
 * that is stored. The stored value is translated back to its display text for bindings and for the
 * exported token. The row is never optional.
 */
using Raldero.Components.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;
using Priletra.life.ViewModels.ManualAuftrag;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Ziele;

public class ZvInhaltComboBoxRow : ZvInhaltRow, IZvComboBoxRow<string>
{
    public IEnumerable<Tuple<string, string>> _Items;
    public IEnumerable<Tuple<string, string>> ComboBoxItems => _Items;

    public ZvInhaltComboBoxRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art, IEnumerable<Tuple<string, string>> ComboBoxItems, int MinHeight = 22, int MaxHeight = 100)
    : base(Header, ParentZv, Art, MinHeight, MaxHeight)
    {
        _Items = ComboBoxItems;
    }

    /// <summary>
    /// Finds the first item whose stored text equals Value and returns its display text. Returns
    /// null when no item matches.
    /// </summary>
    public string ValueText => _Items.Where(x => x.Item2 == Value).Select(x => x.Item1).FirstOrDefault();
    protected override void ValueChanged()
    {
        base.ValueChanged();
        // ValueText depends on Value, so it is announced whenever Value changes.
        Changed(() => ValueText);
    }

    public override bool IsComboBox => true;

    public override bool IsOptional
    {
        get => false;
    }

    public override string TokenFieldName => Art.ToString();
    /// <summary>
    /// The token carries the display text, not the stored value.
    /// </summary>
    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        => createToken(new TextToken(ValueText));
}
