/*
 * Read-only view model for one link between entries, filled from an EntryLinkData row. ReadValues
 * copies every field and builds Zeitraum from Von and Bis. WriteValues throws, and
 * SupportsTechDaten is false. The display properties derive text from the stored values: a type
 * label and short icon text from SpecificParentEntryType, a display text through
 * EntryLinksController, and a tooltip that joins Bezeichnung and Details.
 */
using System;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.Resources;
using Priletra.life.data.TypedViewClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;

namespace Priletra.life.Content.Doku.Zielzuordnung.ViewModels
{
  public class EntryLinkDataViewModel: SingleDbValueTypeViewModel<EntryLinkData>
  {
    public EntryLinkDataViewModel(EntryLinkData originalItem) : base(originalItem) { }

    public long Id
    {
      get => GetValue<long>();
      set => SetValue(value);
    }
    public EntryType ParentEntryType
    {
      get => GetValue<EntryType>();
      set => SetValue(value);
    }
    
    public SpecificEntryType? SpecificParentEntryType
    {
      get => GetValue<SpecificEntryType?>();
      set => SetValue(value);
    }
    public string TypeDisplayText
    {
      get
      {
        // Only Task, Fine and Agreement have labels; any other value, including null, throws
        // NotImplementedException when the property is read.
        return SpecificParentEntryType switch
        {
          SpecificEntryType.Task => "Planungsschritt",
          SpecificEntryType.Fine => "Feinziel",
          SpecificEntryType.Agreement => "Zielvereinbarung",
          _ => throw new System.NotImplementedException(),
        };
      }
    }

    public long ParentEntryId
    {
      get => GetValue<long>();
      set => SetValue(value);
    }

    public EntryType ChildEntryType
    {
      get => GetValue<EntryType>();
      set => SetValue(value);
    }
    public long ChildEntryId
    {
      get => GetValue<long>();
      set => SetValue(value);
    }
    public string Bezeichnung
    {
      get => GetValue<string>();
      set => SetValue(value);
    }
    public string Details
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public DateTime? Von
    {
      get => GetValue<DateTime?>();
      set => SetValue(value);
    }
    public DateTime? Bis
    {
      get => GetValue<DateTime?>();
      set => SetValue(value);
    }
    public ZeitraumType Zeitraum
    {
      get => GetValue<ZeitraumType>();
      set => SetValue(value);
    }

    public int? TeilnahmeverlaufId
    {
      get => GetValue<int?>();
      set => SetValue(value);
    }

    public string DisplayText => EntryLinksController.GetDisplayText(Bezeichnung, Details);

    /// <summary>
    /// Maps the same three types to short texts, for example Fine gives "FZ"; null or any other
    /// value throws ArgumentOutOfRangeException when read.
    /// </summary>
    public string IconText => SpecificParentEntryType switch
    {
      SpecificEntryType.Task => "P",
      SpecificEntryType.Fine => "FZ",
      SpecificEntryType.Agreement => "ZV",
      _ => throw new System.ArgumentOutOfRangeException()
    };

    /// <summary>
    /// With null or empty Details the tooltip is Bezeichnung alone; otherwise Details follows on a
    /// new line.
    /// </summary>
    public string DisplayTextToolTip => string.IsNullOrEmpty(Details) ? Bezeichnung : Bezeichnung + System.Environment.NewLine + Details;

    /// <summary>
    /// Schreibt die Entity-Werte in die ViewModel-Werte
    /// </summary>
    /// <param name="item">Das Quell-Entity</param>
    public override void ReadValues(EntryLinkData item)
    {
      Id = item.Id;
      ParentEntryType = item.ParentEntryType;
      SpecificParentEntryType = item.SpecificParentEntryType;
      ParentEntryId = item.ParentEntryId;
      ChildEntryType = item.ChildEntryType;
      ChildEntryId = item.ChildEntryId;
      Bezeichnung = item.Bezeichnung;
      Details = item.Details;
      Von = item.Von;
      Bis = item.Bis;
      // Built after Von and Bis are assigned, so it uses the values just read; moving it above
      // them would use the previous values.
      Zeitraum = new ZeitraumType(Von, Bis);
      TeilnahmeverlaufId = item.TeilnahmeverlaufId;
    }

    /// <summary>
    /// This view model only displays links, so writing back to the source row throws
    /// NotSupportedException.
    /// </summary>
    public override void WriteValues(EntryLinkData item) => throw new System.NotSupportedException();
    public override bool SupportsTechDaten => false;
  }
}
