/*
 * Editable view model for an EntryLinks entity, which joins a parent entry to a child entry with a
 * status, remarks and technical data. ReadValues turns the entity's nullable ints into typed
 * values. WriteValues casts them back, assigns only the fields that differ and then passes the
 * technical data to WriteTechDaten.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;

namespace Priletra.life.Content.Doku.Zielzuordnung.ViewModels
{
  public class EntryLinkViewModel : SingleDbDataItemViewModel<EntryLinks>
  {
    public long Id
    {
      get => GetValue<long>();
      set => SetValue(value);
    }
    public long ParentEntryId
    {
      get => GetValue<long>();
      set => SetValue(value);
    }
    public EntryType ParentEntryType
    {
      get => GetValue<EntryType>();
      set => SetValue(value);
    }
    public long ChildEntryId
    {
      get => GetValue<long>();
      set => SetValue(value);
    }
    public EntryType ChildEntryType
    {
      get => GetValue<EntryType>();
      set => SetValue(value);
    }
    public EntryLinkStatus Status
    {
      get => GetValue<EntryLinkStatus>();
      set => SetValue(value);
    }
    public string Bemerkungen
    {
      get => GetValue<string>();
      set => SetValue(value);
    }
    public TechDatenType TechDaten
    {
      get => GetValue<TechDatenType>();
      set => SetValue(value);
    }


    public override void ReadValues(EntryLinks item)
    {
      Id = item.Id;
      // A null parent id becomes 0; the child id below is handled the same way.
      ParentEntryId = item.ParentEntryId ?? 0;
      ParentEntryType = (EntryType)item.ParentEntryType;
      ChildEntryId = item.ChildEntryId ?? 0;
      ChildEntryType = (EntryType)item.ChildEntryType;
      Status = (EntryLinkStatus)item.Status;
      Bemerkungen = item.Bemerkungen;
      // A new TechDatenType is filled from the entity's data; WriteValues calls the same helper
      // with the arguments swapped, target first.
      TechDaten = new TechDatenType();
      WriteTechDaten(TechDaten, item.TechDaten);
    }
    public override void WriteValues(EntryLinks item)
    {
      // The entity stores int?, so the long id is cast before comparing. A null parent id read as
      // 0 is not equal to null, so it is written back as 0.
      if (!Equals((int?)ParentEntryId, item.ParentEntryId)) item.ParentEntryId = (int?)ParentEntryId;
      if (!Equals((int)ParentEntryType, item.ParentEntryType)) item.ParentEntryType = (int)ParentEntryType;
      if (!Equals((int?)ChildEntryId, item.ChildEntryId)) item.ChildEntryId = (int?)ChildEntryId;
      if (!Equals((int)ChildEntryType, item.ChildEntryType)) item.ChildEntryType = (int)ChildEntryType;
      if (!Equals((int)Status, item.Status)) item.Status = (int)Status;
      if (!Equals(Bemerkungen, item.Bemerkungen)) item.Bemerkungen = Bemerkungen;
      WriteTechDaten(item.TechDaten, TechDaten);
    }
    /// <summary>
    /// Unlike EntryLinkDataViewModel, this view model reads and writes technical data.
    /// </summary>
    public override bool SupportsTechDaten => true;
  }
}
