/*
 * Wraps one Mandanten entity for editing. The entity constructor keeps the entity as OriginalItem
 * and copies its fields into properties stored through GetValue and SetValue. WriteValues copies
 * those properties back onto a given entity. Name is held as a NameType built from the entity's
 * name, and TechDaten is transferred through WriteTechDaten in both directions.
 */
using Raldero.Infrastructure;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
  public class MandantViewModel:SingleDbDataItemViewModel<Mandanten>
  {
    /// <summary>
    /// TechDaten starts as a new object so that ReadValues has a target when it calls
    /// WriteTechDaten.
    /// </summary>
    public MandantViewModel():base()
    {
      TechDaten= new();
    }
    /// <summary>
    /// Chains to the parameterless constructor first, so TechDaten exists before ReadValues fills
    /// it.
    /// </summary>
    public MandantViewModel(Mandanten DbItem): this()
    {
      OriginalItem = DbItem;
      ReadValues(OriginalItem);
    }

    public override bool SupportsTechDaten => true;
    public string Anzeigename { get => GetValue<string>(); set => SetValue(value); }
    public int ID { get => GetValue<int>(); set => SetValue(value); }
    public bool IstBg { get => GetValue<bool>(); set => SetValue(value); }
    public NameType Name { get => GetValue<NameType>(); set => SetValue(value); }
    public string Bemerkungen { get => GetValue<string>(); set => SetValue(value); }
    public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

    /// <summary>
    /// A null entity returns at once and leaves every property unchanged.
    /// </summary>
    public override void ReadValues(Mandanten? Item)
    {
      if (Item is null)
        return;
      Anzeigename = Item.Anzeigename;
      ID = Item.ID;
      IstBg = Item.IstBg;
      Name = new(Item.Name);
      Bemerkungen = Item.Bemerkungen;
      WriteTechDaten(TechDaten, Item.TechDaten);
    }

    /// <summary>
    /// Each field is assigned only when it differs from the entity's current value, so unchanged
    /// fields are not written; TechDaten is copied in the direction opposite to ReadValues.
    /// </summary>
    public override void WriteValues(Mandanten Item)
    {
      if (!Equals(Anzeigename, Item.Anzeigename))
        Item.Anzeigename = Anzeigename;
      if (!Equals(ID, Item.ID))
        Item.ID = ID;
      if (!Equals(IstBg, Item.IstBg))
        Item.IstBg = IstBg;
      if (!Equals(Name, Item.Anzeigename))
        Item.Anzeigename = Anzeigename;
      // The name parts are compared and set one by one on the entity's existing Name object
      // instead of replacing that object.
      if (!Equals(Name.Anrede, Item.Name.Anrede))
        Item.Name.Anrede = Name.Anrede;
      if (!Equals(Name.Titel, Item.Name.Titel))
        Item.Name.Titel = Name.Titel;
      if (!Equals(Name.Nachname, Item.Name.Nachname))
        Item.Name.Nachname = Name.Nachname;
      if (!Equals(Name.Vorname, Item.Name.Vorname))
        Item.Name.Vorname = Name.Vorname;
      if (!Equals(Bemerkungen, Item.Bemerkungen))
        Item.Bemerkungen = Bemerkungen;
      WriteTechDaten(Item.TechDaten, TechDaten);
    }
  }
}
