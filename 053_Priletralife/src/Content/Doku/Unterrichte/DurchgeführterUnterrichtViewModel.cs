/*
 * Represents one carried-out lesson as a bindable row that wraps an Unterrichtsdurchführung
 * entity. ReadValues copies the entity into observable properties and derives IsSynchronised from
 * KursbuchId. WriteValues writes back only the values that differ, copies Thema into Name as well,
 * and hands the lesson time to the Ue view model. The class also acts as the source for a linked
 * service: PrepareLeistung and PrepareLeistungVm prefill it from the lesson, and
 * LeistungIsReadOnly locks it once a KursbuchId exists. The remaining members give fixed type
 * information and display texts to the documentation interfaces.
 */
using System.Collections.Generic;
using System.Windows;
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.Enums;
using Raldero.Types.Enums;
using Priletra.life.Aw;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Content.Doku.Shared;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Verwaltung;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Resources;
using Raldero.Components.UI;
using Priletra.life.Content.ViewModels.Komponenten;

namespace Priletra.life.Content.Doku.Unterrichte
{
  public class DurchgeführterUnterrichtViewModel : EntryBaseDataItemViewModel<Unterrichtsdurchführung>, IZuordnungableItem, IUnterrichtszeitTypeParent, ISupportsAwSync, ISupportsLinkedLeistung, IDokuDataItem, ISupportTechDaten, ISupportsTeilnahmeverlaufId
  {
    public override bool SupportsTechDaten { get; } = true;


    public DurchgeführterUnterrichtViewModel(Unterrichtsdurchführung dbItem, EntryCategories[] categories, bool isReadOnly = false, bool isVorgängerTn = false)
        : base(dbItem, categories, isReadOnly, isVorgängerTn)
    {
    }

    public override DokuDataType DataType => DokuDataType.UnterrichteTn;

    /// <summary>
    /// A fixed text; nothing in this class ties it to a condition.
    /// </summary>
    public string IsReadOnlyReason => "Der Unterricht ist schreibgeschützt, da dieser synchronisiert wurde.";
    public long? PlanungVorlageId { get; set; }

    public int TeilnahmeverlaufId
    {
      get => GetValue<int>();
      set => SetValue(value);
    }

    /// <summary>
    /// Reads through Ue, so Ue must already be set by ReadValues; the setter throws.
    /// </summary>
    public ZeitraumTypeViewModel Zeitraum
    {
      get => Ue.Zeitraum;
      set => throw new NotSupportedException();
    }

    public string Bemerkung
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public int? KursbuchId
    {
      get => GetValue<int?>();
      set => SetValue(value);
    }

    public int? LehrkraftId
    {
      get => GetValue<int?>();
      set => SetValue(value);
    }

    public string Lehrkraft
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string LehrkraftQL5
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string Lerninhalte
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string Methoden
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string Thema
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public UnterrichtszeitTypeViewModel Ue
    {
      get => GetValue<UnterrichtszeitTypeViewModel>();
      set => SetValue(value);
    }

    public int? UnterrichteInhaltId
    {
      get => GetValue<int?>();
      set => SetValue(value);
    }

    public int? UnterrichtId
    {
      get => GetValue<int?>();
      set => SetValue(value);
    }

    public PersonenBase OriginalLehrkraft
    {
      get => GetValue<PersonenBase>();
      set => SetValue(value);
    }

    public bool IsSynchronised
    {
      get => GetValue<bool>();
      set => SetValue(value);
    }

    public string KurskategorieBezeichnung
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string KursBezeichnung
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string BezugAblaufplanBezeichnung
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public override void ReadValues(Unterrichtsdurchführung item)
    {
      base.ReadValues(item);
      TeilnahmeverlaufId = item.TeilnahmeverlaufID;
      Bemerkung = item.Bemerkung;
      KursbuchId = item.KursbuchID;
      // Derived only while reading; a later change to KursbuchId does not update IsSynchronised.
      IsSynchronised = KursbuchId.HasValue;
      LehrkraftId = item.LehrkraftID;
      LehrkraftQL5 = item.LehrkraftQL5;
      Lerninhalte = item.Lerninhalte;
      Methoden = item.Methoden;
      Thema = item.Thema;
      // A new time view model is built on each read, with this item as its parent; OnUeChanged,
      // which the parent provides, does nothing.
      Ue = new UnterrichtszeitTypeViewModel(item.UE, this);
      UnterrichteInhaltId = item.UnterrichteInhaltID;
      UnterrichtId = item.UnterrichtID;
    }

    public override void WriteValues(Unterrichtsdurchführung item)
    {
      base.WriteValues(item);

      // Each field is assigned only when its value differs, so unchanged values are never written
      // back to the entity.
      if (!Equals(TeilnahmeverlaufId, item.TeilnahmeverlaufID))
      {
        item.TeilnahmeverlaufID = TeilnahmeverlaufId;
      }

      if (!Equals(Bemerkung, item.Bemerkung))
      {
        item.Bemerkung = Bemerkung;
      }

      if (!Equals(KursbuchId, item.KursbuchID))
      {
        item.KursbuchID = KursbuchId;
      }

      if (!Equals(LehrkraftId, item.LehrkraftID))
      {
        item.LehrkraftID = LehrkraftId;
      }

      if (!Equals(LehrkraftQL5, item.LehrkraftQL5))
      {
        item.LehrkraftQL5 = LehrkraftQL5;
      }

      if (!Equals(Lerninhalte, item.Lerninhalte))
      {
        item.Lerninhalte = Lerninhalte;
      }

      if (!Equals(Methoden, item.Methoden))
      {
        item.Methoden = Methoden;
      }

      if (!Equals(Thema, item.Thema))
      {
        item.Thema = Thema;
        // Name follows Thema only when Thema changes.
        item.Name = Thema;
      }

      // The lesson time is always passed on; the Ue view model decides what to write.
      Ue.WriteValues(item.UE);

      if (!Equals(UnterrichteInhaltId, item.UnterrichteInhaltID))
      {
        item.UnterrichteInhaltID = UnterrichteInhaltId;
      }

      if (!Equals(UnterrichtId, item.UnterrichtID))
      {
        item.UnterrichtID = UnterrichtId;
      }
    }

    public void ApplyLehrkraft(PersonenBase dbItem)
    {
      OriginalLehrkraft = dbItem;
      // With no entity the display text falls back to "keine Lehrkraft", and OriginalLehrkraft
      // becomes null.
      Lehrkraft = dbItem?.Name.ToString() ?? "keine Lehrkraft";
    }

    public bool IsPlanung => false;

    public int GetTnvId() => TeilnahmeverlaufId;

    public void OnUeChanged()
    {
    }

    public LeistungserfassungQuellen Leistungsquelle => LeistungserfassungQuellen.Unterrichte;

    public bool LeistungIsReadOnly
    {
      // True as soon as a KursbuchId exists, which is the same condition IsSynchronised is derived
      // from.
      get => KursbuchId is not null;
      set => throw new NotSupportedException();
    }

    public void PrepareLeistung(Leistungen item, bool isAdd)
    {
      item.Bezeichnung = $"Unterricht \"{Thema}\"";
      // The start date is used for both ends, so the service covers a single point at the lesson
      // start.
      item.Zeitraum = new ZeitraumType(Ue.Zeitraum.Von, Ue.Zeitraum.Von);
      item.LbrAnzahl = "1";
      // Falls back to the current user's id when the lesson has no teacher.
      item.PersonID = LehrkraftId ?? MainModule.ActUser.UserId;

      if (!string.IsNullOrEmpty(Lerninhalte))
      {
        item.Bemerkungen = "Lerninhalte: " + Lerninhalte;
      }

      // Example: Lerninhalte "A" and Methoden "B" give "Lerninhalte: A", a new line, then
      // "Methoden: B". With only Methoden, any earlier Bemerkungen are cleared and the result is
      // "Methoden: B". With neither, Bemerkungen is left untouched.
      if (!string.IsNullOrEmpty(Methoden))
      {
        if (!string.IsNullOrEmpty(Lerninhalte))
        {
          item.Bemerkungen += Environment.NewLine;
        }
        else
        {
          item.Bemerkungen = null;
        }

        item.Bemerkungen += "Methoden: " + Methoden;
      }
    }

    public void PrepareLeistungVm(LeistungBaseViewModel item, bool isAdd)
    {
      // The duration is set as the lesson's unit count with an unknown unit, and the group date is
      // the lesson start.
      item.DauerEinheit = AufwandEinheiten.Unknown;
      item.DauerWert = Ue.Ue;
      item.GroupReferenceDate = Ue.Zeitraum.Von;
    }

    public string LinkedLeistungDisplayText
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public int? AuftragId { get; set; }
    public AwHerkunft AwHerkunft => AwHerkunft.Unterrichte;

    public EntryType ItemType => EntryType.Unterricht;

    public DokuModus DokuMode => DokuModus.EditUnterricht;

    /// <summary>
    /// Name takes precedence; Thema is shown only when Name is null.
    /// </summary>
    public string DisplayText => Name ?? Thema;

    public string DetailsText => Lerninhalte;

    [ChangeTrackerExcludeAttribute]
    public string ParentItemsDisplayText
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    [ChangeTrackerExclude()]
    public EntryLinkDataViewModel[] DisplayItems
    {
      get => GetValue<EntryLinkDataViewModel[]>();
      set => SetValue(value);
    }

    /// <summary>
    /// The tuple element names in the GetValue type do not change the type. Unlike
    /// PreselectedParents, this property has no ChangeTrackerExclude attribute.
    /// </summary>
    public (long, EntryType)[] EditedParents
    {
      get => GetValue<(long id, EntryType referenceType)[]>();
      set => SetValue(value);
    }

    [ChangeTrackerExcludeAttribute]
    public (long, EntryType)[] PreselectedParents
    {
      get => GetValue<(long id, EntryType referenceType)[]>();
      set => SetValue(value);
    }

    public override IEnumerable<ContentUiCommand> GetDialogCommands()
    {
      // Only these two dialog commands are offered for a carried-out lesson.
      return [HandlungsbedarfDialogCommand, MarkierungenDialogCommand];
    }
  }
}
