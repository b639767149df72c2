/*
 * Maps a RechnungsvorlageGruppen entity to bindable properties and back. GroupViewModel loads the
 * entity in ReadValues and copies changes back in WriteValues. GroupEditViewModel only forwards
 * both constructors to it. The entity keeps Vorgangsart as an int, so it is cast to the enum on
 * read and back to int on write.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Raldero.Infrastructure;

namespace Priletra.life.Content.Faktura;

public class GroupEditViewModel : GroupViewModel
{
    public GroupEditViewModel() { }
    public GroupEditViewModel(RechnungsvorlageGruppen DbItem) : base(DbItem) { }
}

public class GroupViewModel : SingleDbDataItemViewModel<RechnungsvorlageGruppen>
{
    public GroupViewModel() 
    { 
        // TechDaten is created here, so ReadValues always has an object to copy technical data
        // into.
        this.TechDaten = new TechDatenType();
    }
    
    /// <summary>
    /// Chaining to this() creates TechDaten before ReadValues fills it.
    /// </summary>
    public GroupViewModel(RechnungsvorlageGruppen DbItem) : this()
    {
        this.OriginalItem = DbItem;
        ReadValues(DbItem);
    }

    public int Id { get => GetValue<int>(); set => SetValue(value); }
    public int MandantId { get => GetValue<int>(); set => SetValue(value); }
    public string Bezeichnung { get => GetValue<string>(); set => SetValue(value); }
    public string Bemerkungen { get => GetValue<string>(); set => SetValue(value); }
    public RechnungVorlageArten Vorgangsart { get => GetValue<RechnungVorlageArten>(); set => SetValue(value); }
    /// <summary>
    /// This text is derived from Vorgangsart on each read and is never stored.
    /// </summary>
    public string VorgangsartText => EnumHelper<RechnungVorlageArten>.GetGroupName(Vorgangsart);
    public DateTime? LetzteAusführung { get => GetValue<DateTime?>(); set => SetValue(value); }
    public string Serientyp { get => GetValue<string>(); set => SetValue(value); }
    public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }
    public override bool SupportsTechDaten => true;

    public override void ReadValues(RechnungsvorlageGruppen Item)
    {
        // A null entity leaves all properties at their defaults.
        if (Item == null) return;

        Id = Item.ID;
        MandantId = Item.MandantID;
        Bezeichnung = Item.Bezeichnung;
        Bemerkungen = Item.Bemerkungen;
        // The cast has no range check, so any stored number becomes an enum value.
        Vorgangsart = (RechnungVorlageArten)Item.Vorgangsart;
        LetzteAusführung = Item.LetzteAusführung;
        Serientyp = Item.Serientyp;
        // Copies the entity's technical data into the view model's TechDaten object.
        WriteTechDaten(TechDaten, Item.TechDaten);
    }

    public override void WriteValues(RechnungsvorlageGruppen Item)
    {
        // Each field is assigned only when it differs, so entity setters run only for real
        // changes.
        if (!Equals(Id, Item.ID))
        {
            Item.ID = Id;
        }

        if (!Equals(MandantId, Item.MandantID))
        {
            Item.MandantID = MandantId;
        }

        if (!Equals(Bezeichnung, Item.Bezeichnung))
        {
            Item.Bezeichnung = Bezeichnung;
        }

        if (!Equals(Bemerkungen, Item.Bemerkungen))
        {
            Item.Bemerkungen = Bemerkungen;
        }

        // The comparison is done as int, because the entity holds the numeric value.
        if (!Equals((int)Vorgangsart, Item.Vorgangsart))
        {
            Item.Vorgangsart = (int)Vorgangsart;
        }

        if (!Equals(LetzteAusführung, Item.LetzteAusführung))
        {
            Item.LetzteAusführung = LetzteAusführung;
        }

        if (!Equals(Serientyp, Item.Serientyp))
        {
            Item.Serientyp = Serientyp;
        }

        // The arguments are in the opposite order from ReadValues, so technical data flows from
        // the view model into the entity.
        WriteTechDaten(Item.TechDaten, TechDaten);

    }

}
