/*
 * Wraps one bank-connection entity for display and editing. The entity constructor keeps the
 * entity as OriginalItem and copies its validity period, use flags and tech data into observable
 * properties. It also builds a DisplayText of one or two lines from the name, the formatted IBAN
 * and the period. WriteValues copies only the period and the use flags back, so it never writes
 * DisplayText or TechDaten.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Faktura;

public class AccountViewModel : SingleDbDataItemViewModel<Bankverbindungen>
{
    public AccountViewModel()
    {
        // TechDaten must exist before ReadValues passes it to WriteTechDaten, and the entity
        // constructor chains to this one first.
        TechDaten = new();
    }

    public AccountViewModel(Bankverbindungen DbEntry): this()
    {
        OriginalItem = DbEntry;
        ReadValues(OriginalItem);
    }

    public string DisplayText
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public BankverbindungNutzungsart? Nutzungsart
    {
        get => GetValue<BankverbindungNutzungsart?>();
        set => SetValue(value);
    }

    public ZeitraumType Gültigkeit
    {
        get => GetValue<ZeitraumType>();
        set => SetValue(value);
    }

    public TechDatenType TechDaten
    {
        get => GetValue<TechDatenType>();
        set => SetValue(value);
    }

    public override bool SupportsTechDaten => true;

    public override void ReadValues(Bankverbindungen Item)
    {
        if (Item==null)
            return;
        
        // A new ZeitraumType is built, so this property is never the entity's own period instance.
        Gültigkeit = new ZeitraumType(Item.Gültigkeit);
        // The cast maps the numeric ID onto the nullable flags enum, and a null ID stays null.
        Nutzungsart = (BankverbindungNutzungsart?)Item.NutzungsartID;

        DetermineDisplayText(Item);

        WriteTechDaten(TechDaten, Item.TechDaten);
    }

    /// <summary>The account's validity and use go back to the entity, as ReadValues took them.</summary>
    public override void WriteValues(Bankverbindungen Item)
    {
        if (Item == null)
            return;

        Item.Gültigkeit = new ZeitraumType(Gültigkeit);
        Item.NutzungsartID = (int?)Nutzungsart;
    }

    private void DetermineDisplayText(Bankverbindungen Item)
    {
        // Example: name "Giro" with an IBAN gives "Giro - " plus the formatted IBAN, and without
        // an IBAN it gives just "Giro". When either end of the period is set, the period text goes
        // on a second line.
        if (!string.IsNullOrEmpty(Item.Konto.IBAN))
            DisplayText = Item.Bezeichnung + " - " + Item.Konto.IBAN.ToFormattedIBAN();
        else
            DisplayText = Item.Bezeichnung;
        
        if (Item.Gültigkeit.Von != null || Item.Gültigkeit.Bis != null)
        {
            DisplayText += System.Environment.NewLine + Item.Gültigkeit.ToString(false);
        }
    }
}
