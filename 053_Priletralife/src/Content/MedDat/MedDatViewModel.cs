/*
 * Edit model for a person's single medical master record. It copies eight scalar fields and a
 * block of technical data between a MedDat entity and bindable properties. Both reading and
 * writing end by resetting the change tracker, so values just loaded or just written count as
 * unchanged. A write assigns a field only when its value differs. TeilnehmerID is read from
 * PersonId but is never written back.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;

using Raldero.Components.Extensions;
using Raldero.Types.Enums;


namespace Priletra.life.Content.MedDat;

public class MedDatViewModel : SingleDbDataItemViewModel<data.EntityClasses.MedDat>
{
    public override bool SupportsTechDaten => true;

    public int TeilnehmerID
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public string Belastbarkeit
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Bemerkungen
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Besonderheiten
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Blutdruck
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Blutgruppe
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Eigenschaften
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public double? Gewicht
    {
        get => GetValue<double?>();
        set => SetValue(value);
    }

    public double? Größe
    {
        get => GetValue<double?>();
        set => SetValue(value);
    }

    public TechDatenType TechDaten
    {
        get => GetValue<TechDatenType>();
        set => SetValue(value);
    }

    public MedDatViewModel(data.EntityClasses.MedDat Item) : base(Item)
    {
    }

    public override void ReadValues(data.EntityClasses.MedDat Item)
    {
        // With a null entity every property keeps its previous value, and the change tracker is
        // not reset.
        if (Item == null) return;

        this.TeilnehmerID = Item.PersonId;
        this.Belastbarkeit = Item.Belastbarkeit;
        this.Bemerkungen = Item.Bemerkungen;
        this.Besonderheiten = Item.Besonderheiten;
        this.Blutdruck = Item.Blutdruck;
        this.Blutgruppe = Item.Blutgruppe;
        this.Eigenschaften = Item.Eigenschaften;
        this.Gewicht = Item.Gewicht;
        this.Größe = Item.Größe;

        // Each read starts from a fresh TechDatenType, so technical data from an earlier record is
        // not carried over. WriteTechDaten takes the destination first and the source second.
        this.TechDaten = new TechDatenType();

        this.WriteTechDaten(this.TechDaten, Item.TechDaten);

        // The reset comes after all the assignments, so the values just read count as unchanged.
        ResetChangeTracker();
    }

    public override void WriteValues(data.EntityClasses.MedDat Item)
    {
        if (!object.Equals(Item.Belastbarkeit, Belastbarkeit))
            Item.Belastbarkeit = Belastbarkeit;
        if (!object.Equals(Item.Bemerkungen, Bemerkungen))
            Item.Bemerkungen = Bemerkungen;
        if (!object.Equals(Item.Besonderheiten, Besonderheiten))
            Item.Besonderheiten = Besonderheiten;
        if (!object.Equals(Item.Blutdruck, Blutdruck))
            Item.Blutdruck = Blutdruck;
        if (!object.Equals(Item.Blutgruppe, Blutgruppe))
            Item.Blutgruppe = Blutgruppe;
        if (!object.Equals(Item.Eigenschaften, Eigenschaften))
            Item.Eigenschaften = Eigenschaften;
        if (!object.Equals(Item.Gewicht, Gewicht))
            Item.Gewicht = Gewicht;
        if (!object.Equals(Item.Größe, Größe))
            Item.Größe = Größe;

        // The same helper with the arguments swapped copies this view model's technical data into
        // the entity.
        this.WriteTechDaten(Item.TechDaten, TechDaten);

        // After a write the tracker is reset, so the values just written count as unchanged.
        ResetChangeTracker();
    }
}
