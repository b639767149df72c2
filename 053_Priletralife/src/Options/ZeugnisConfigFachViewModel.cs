/*
 * Mirrors one report-subject database row as bindable properties, plus an IsSelected flag used for
 * picking subjects in dialogs. ReadValues copies an entity in, and WriteValues copies the
 * properties back only where they differ.
 */
using System.ComponentModel.DataAnnotations;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Options;

internal class ZeugnisConfigFachViewModel(ZeugnisseFaecher item) : SingleDbDataItemViewModel<ZeugnisseFaecher>(item)
{
    public int Id
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    [Required(AllowEmptyStrings = false, ErrorMessage = "Die Bezeichnung darf nicht leer sein.")]
    public string Bezeichnung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Gruppierung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public TechDatenType TechDaten
    {
        get => GetValue<TechDatenType>();
        set => SetValue(value);
    }

    public override void ReadValues(ZeugnisseFaecher Item)
    {
        Id = Item.ID;
        Bezeichnung = Item.Bezeichnung;
        Gruppierung = Item.Gruppierung;
        // Each read creates a new TechDaten instance for this view model before WriteTechDaten
        // fills it.
        TechDaten = new TechDatenType();
        WriteTechDaten(TechDaten, Item.TechDaten);
    }

    public override void WriteValues(ZeugnisseFaecher Item)
    {
        if (!Id.Equals(Item.ID)) Item.ID = Id;
        if (!Bezeichnung.Equals(Item.Bezeichnung)) Item.Bezeichnung = Bezeichnung;

        // A null grouping is assigned directly, since calling Equals on null would throw.
        if (Gruppierung == null)
            Item.Gruppierung = Gruppierung;
        else if (!Gruppierung.Equals(Item.Gruppierung))
            Item.Gruppierung = Gruppierung;

        // When the technical data differ, the entity gets a new TechDatenType filled from this one
        // instead of having its existing instance changed.
        if (!TechDaten.Equals(Item.TechDaten))
        {
            Item.TechDaten = new TechDatenType();
            WriteTechDaten(Item.TechDaten, TechDaten);
        }
    }

    public override bool SupportsTechDaten => true;

    public bool IsSelected
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
}
