/*
 * Mirrors one VerträgeBedingungen record for editing. ReadValues fills the property store from the
 * entity and gives TechDaten a new TechDatenType before passing both tech data objects to
 * WriteTechDaten. The two WriteValues methods copy the edited values back, assigning a field only
 * when it differs. The overload with a callback also reports each changed field as a German
 * message tagged with Id.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.ViewModels;
using Priletra.life.Types;

using Priletra.emaw.Core;

namespace Priletra.life.Content.Seltania.Verträge.ViewModels;

public class VertragsBedingungViewModel : SingleDbDataItemViewModel<VerträgeBedingungen>
{
    public VertragsBedingungViewModel() : base()
    {
    }

    public VertragsBedingungViewModel(VerträgeBedingungen item) : base(item)
    {
    }

    public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

    public ZeitraumType Gültigkeitszeitraum { get => GetValue<ZeitraumType>(); set => SetValue(value); }

    public string Beschreibung { get => GetValue<string>(); set => SetValue(value); }

    public int VertragsNr { get => GetValue<int>(); set => SetValue(value); }

    public int Id { get => GetValue<int>(); set => SetValue(value); }

    public int VertragVersion { get => GetValue<int>(); set => SetValue(value); }

    public string Eigenschaften { get => GetValue<string>(); set => SetValue(value); }

    /// <summary>
    /// Uses the same change checks as the override below, plus one log message per changed field; a
    /// null addLogEntry only skips the messages. Tech data is handled last and never produces a
    /// message, even when it differs.
    /// </summary>
    public void WriteValues(VerträgeBedingungen Item, System.Action<string> addLogEntry)
    {
        // The static Equals counts two nulls as equal and compares the boxed ints by value, so an
        // unchanged field is neither assigned nor logged.
        if (!Equals(Item.Eigenschaften, Eigenschaften))
        {
            Item.Eigenschaften = Eigenschaften;
            addLogEntry?.Invoke($"Vertragsbedingung ID: {Id}: Die Eigenschaften wurden geändert.");
        }

        if (!Equals(Item.VertragVersion, VertragVersion))
        {
            Item.VertragVersion = VertragVersion;
            addLogEntry?.Invoke($"Vertragsbedingung ID: {Id}: Die Vertragsversion wurde geändert.");
        }

        if (!Equals(Item.VertragsNr, VertragsNr))
        {
            Item.VertragsNr = VertragsNr;
            addLogEntry?.Invoke($"Vertragsbedingung ID: {Id}: Die Vertragsnummer wurde geändert.");
        }

        if (!Equals(Item.Beschreibung, Beschreibung))
        {
            Item.Beschreibung = Beschreibung;
            addLogEntry?.Invoke($"Vertragsbedingung ID: {Id}: Die Beschreibung wurde geändert.");
        }

        if (!Equals(Item.Gültigkeitszeitraum, Gültigkeitszeitraum))
        {
            Item.Gültigkeitszeitraum = Gültigkeitszeitraum;
            addLogEntry?.Invoke($"Vertragsbedingung ID: {Id}: Der Gültigkeitszeitraum wurde geändert.");
        }

        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    public override void ReadValues(VerträgeBedingungen Item)
    {
        Eigenschaften = Item.Eigenschaften;
        VertragVersion = Item.VertragVersion;
        VertragsNr = Item.VertragsNr;
        Beschreibung = Item.Beschreibung;
        Gültigkeitszeitraum = Item.Gültigkeitszeitraum;

        // Id is only read here. Neither WriteValues method assigns it, so editing through this
        // view model never changes the entity's ID.
        Id = Item.ID;

        // TechDaten gets its own new instance here, not the entity's reference. WriteTechDaten
        // then takes it as the first argument, the reverse of the order in both write methods.
        TechDaten = new TechDatenType();
        WriteTechDaten(TechDaten, Item.TechDaten);
    }

    public override void WriteValues(VerträgeBedingungen Item)
    {
        if (!Equals(Item.Eigenschaften, Eigenschaften)) Item.Eigenschaften = Eigenschaften;
        if (!Equals(Item.VertragVersion, VertragVersion)) Item.VertragVersion = VertragVersion;
        if (!Equals(Item.VertragsNr, VertragsNr)) Item.VertragsNr = VertragsNr;
        if (!Equals(Item.Beschreibung, Beschreibung)) Item.Beschreibung = Beschreibung;
        if (!Equals(Item.Gültigkeitszeitraum, Gültigkeitszeitraum)) Item.Gültigkeitszeitraum = Gültigkeitszeitraum;

        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    public override bool SupportsTechDaten => true;
}
