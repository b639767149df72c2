/*
 * Mirrors one payment-terms database row as bindable properties, so dialogs can edit the values
 * without touching the entity. ReadValues copies an entity into the properties and WriteValues
 * copies them back. The enum properties are stored in the entity as ints, so both directions cast.
 * The list view model calls WriteValues before saving and ReadValues afterwards to pick up the
 * stored values. Changing ZahlungszielArt to anything other than OffeneTage clears
 * ZahlungszielTage.
 */
using System.ComponentModel.DataAnnotations;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Raldero.Types.Enums;

namespace Priletra.life.Options;

public class ZahlungsbedingungViewModel : SingleDbDataItemViewModel<RechnungenZahlungsbedingungen>
{
    public override bool SupportsTechDaten { get; } = true;

    /// <summary>
    /// Creates the TechDaten holder up front because ReadValues and WriteValues copy into and out
    /// of it rather than replacing it.
    /// </summary>
    public ZahlungsbedingungViewModel()
    {
        TechDaten = new TechDatenType();
    }

    public ZahlungsbedingungViewModel(RechnungenZahlungsbedingungen Item) : this()
    {
        OriginalItem = Item;
        ReadValues(Item);
    }

    /// <summary>
    /// A null entity is ignored and leaves the current values in place. ZahlungszielArt is assigned
    /// before ZahlungszielTage, so the stored day count is read last and is not cleared by the
    /// art's change handler.
    /// </summary>
    public override void ReadValues(RechnungenZahlungsbedingungen Item)
    {
        if (Item == null) return;

        ID = Item.ID;
        Bezeichnung = Item.Bezeichnung;
        Rechnungstext = Item.Rechnungstext;
        Skonto = Item.Skonto;
        SkontoTage = Item.SkontoTage;
        Zahlungsweise = (Zahlarten)Item.Zahlungsweise;
        ZahlungszielArt = (RechnungFälligkeitsarten)Item.ZahlungszielArt;
        ZahlungszielTage = Item.ZahlungszielTage;
        Modus = (ZahlungsbedingungModus)Item.Modus;

        WriteTechDaten(TechDaten, Item.TechDaten);
    }

    /// <summary>
    /// Assigns only the fields whose value differs, so an entity loaded for update stays unmodified
    /// when nothing was edited. Enums are compared as their int values, matching the entity
    /// columns.
    /// </summary>
    public override void WriteValues(RechnungenZahlungsbedingungen Item)
    {
        if (!object.Equals(Item.ID, ID)) Item.ID = ID;
        if (!object.Equals(Item.Bezeichnung, Bezeichnung)) Item.Bezeichnung = Bezeichnung;
        if (!object.Equals(Item.Rechnungstext, Rechnungstext)) Item.Rechnungstext = Rechnungstext;
        if (!object.Equals(Item.Skonto, Skonto)) Item.Skonto = Skonto;
        if (!object.Equals(Item.SkontoTage, SkontoTage)) Item.SkontoTage = SkontoTage;
        if (!object.Equals(Item.Zahlungsweise, (int)Zahlungsweise)) Item.Zahlungsweise = (int)Zahlungsweise;
        if (!object.Equals(Item.ZahlungszielArt, (int)ZahlungszielArt)) Item.ZahlungszielArt = (int)ZahlungszielArt;
        if (!object.Equals(Item.ZahlungszielTage, ZahlungszielTage)) Item.ZahlungszielTage = ZahlungszielTage;
        if (!object.Equals(Item.Modus, (int)Modus)) Item.Modus = (int)Modus;

        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    #region Properties for the view ************************************************************************************

    public int ID
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    [Required(ErrorMessage = "Geben Sie eine Bezeichnung ein, bevor Sie fortfahren.")]
    public string Bezeichnung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Rechnungstext
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public double Skonto
    {
        get => GetValue<double>();
        set => SetValue(value);
    }

    public int SkontoTage
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public Zahlarten Zahlungsweise
    {
        get => GetValue<Zahlarten>();
        set => SetValue(value);
    }

    public RechnungFälligkeitsarten ZahlungszielArt
    {
        get => GetValue<RechnungFälligkeitsarten>();
        set => SetValue(value, OnZahlungszielArtChanged);
    }

    /// <summary>
    /// Example: switching from OffeneTage with 14 days to any other art sets ZahlungszielTage to
    /// null, so no day count remains for arts that do not use it.
    /// </summary>
    private void OnZahlungszielArtChanged()
    {
        if (ZahlungszielArt != RechnungFälligkeitsarten.OffeneTage)
            ZahlungszielTage = null;
    }

    public int? ZahlungszielTage
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    public ZahlungsbedingungModus Modus
    {
        get => GetValue<ZahlungsbedingungModus>();
        set => SetValue(value);
    }

    public TechDatenType TechDaten
    {
        get => GetValue<TechDatenType>();
        set => SetValue(value);
    }

    #endregion
}
