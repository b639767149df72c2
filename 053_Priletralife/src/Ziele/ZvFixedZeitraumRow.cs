/*
 * Binds a period with Von and Bis dates to a column of the goal agreement table through an atomic
 * database value. The Value getter moves its PropertyChanged subscription to the period object it
 * currently returns. Because of this, editing Von or Bis inside that object marks the row changed
 * and starts the delayed save, just as assigning a new period does.
 */
using System.ComponentModel;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Data.AtomicDBValues;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;
using Priletra.life.ViewModels.ManualAuftrag;

namespace Priletra.life.Ziele;

public class ZvFixedZeitraumRow : ZvDbRow<ZeitraumType>
{
    private ZeitraumType? currentZeitraumValue;

    /// <summary>
    /// The size group name comes from the header's hash code, with the minus sign replaced by "M".
    /// For example, a hash of -123 gives "SGM123".
    /// </summary>
    public ZvFixedZeitraumRow(string Header, Zielvereinbarung ParentZv, string Columname, int MinHeight = 22, int MaxHeight = 100)
        : this(Header, ParentZv, Columname, string.Concat("SG", Header.GetHashCode().ToString().Replace("-", "M")), MinHeight, MaxHeight)
    {
    }

    public ZvFixedZeitraumRow(string Header, Zielvereinbarung ParentZv, string Columname, string SharedSizeGroup, int MinHeight = 22, int MaxHeight = 100)
        : base(Header, ParentZv, AtomicDBZeitraum.CreateAtomicValue(AtomicDBTable.Zielvereinbarungen, ParentZv.ID, Columname), SharedSizeGroup, MinHeight, MaxHeight)
    {
    }

    public override ZeitraumType Value
    {
        get
        {
            // The handler is detached from the previous object before it is attached to the
            // current one. This way each read leaves at most one subscription from this row.
            if (currentZeitraumValue != null)
                currentZeitraumValue.PropertyChanged -= OnZeitraumValuesChanged;

            currentZeitraumValue = AtomicValue?.CurrentValue;

            if (currentZeitraumValue != null)
                currentZeitraumValue.PropertyChanged += OnZeitraumValuesChanged;

            return currentZeitraumValue;
        }
        set
        {
            // Assignments are ignored when no atomic value exists, so nothing is marked changed or
            // saved.
            if (AtomicValue != null)
            {
                AtomicValue.CurrentValue = value;
                ValueChanged();
                DelayedSave.Start();
            }
        }
    }

    private void OnZeitraumValuesChanged(object sender, PropertyChangedEventArgs e)
    {
        // Changes to any property other than Von and Bis neither mark the row changed nor save it.
        if (e.PropertyName is not (nameof(ZeitraumType.Von) or nameof(ZeitraumType.Bis)))
            return;

        ValueChanged();
        DelayedSave.Start();
    }

    public override string TokenFieldName => "Zeitraum";

    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        => createToken(new ZeitraumToken(Value, "d"), Header);
}
