/*
 * Editable view model for one planned lesson that maps a Unterrichtsplanung entity to bindable
 * properties and back. ReadValues copies the scalar fields, wraps the overall time span and each
 * weekday slot in child view models, and then recomputes GesamteUe; the weekday children receive
 * this object as parent. WriteValues writes scalars back only where they differ and lets each
 * child write its own part. OnUeChanged sums the teaching units of all seven weekdays and is
 * public, and each weekday slot is handed this object as parent.
 */
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using System.ComponentModel.DataAnnotations;
using Raldero.Components.ActionMenu;
using Raldero.Components.UI;
using Raldero.Enums;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.Content.Doku.UnterrichtsorganisationDokumentationen.ViewModels;
using Priletra.life.Content.Infrastructure.MasterData;
using Priletra.life.Content.Lebensfelder.Entries;
using Priletra.life.Content.Lebensfelder.Entries.Zieldokumentationen;
using Priletra.life.Content.ViewModels;
using Priletra.life.Resources;

namespace Priletra.life.Content.Doku.Unterrichte;

public class GeplanterUnterrichtViewModel : EntryBaseDataItemViewModel<Unterrichtsplanung>, IUnterrichtszeitTypeParent, ISupportsTeilnahmeverlaufId, IZuordnungableItem
{
    public override bool SupportsTechDaten { get; } = true;
    /// <summary>The controller that loaded this entry.</summary>
    internal GeplanteUnterrichteDataController DataController { get; set; }

    /// <summary>
    /// Adds no setup of its own. isReadOnly and isVorgängerTn default to false.
    /// </summary>
    public GeplanterUnterrichtViewModel(Unterrichtsplanung dbItem, EntryCategories[] categories, bool isReadOnly = false, bool isVorgängerTn = false) : base(dbItem, categories, isReadOnly, isVorgängerTn)
    {
    }

    public override DokuDataType DataType => DokuDataType.UnterrichteTnGeplant;
    
    public int TeilnahmeverlaufId
    {
        get => GetValue<int>();
        set => SetValue(value);
    }
    
    public EntryType ItemType => EntryType.None;
    public DokuModus DokuMode { get; } = DokuModus.ZielDokumentierenTnAbz;

    /// <summary>
    /// Falls back to Bezeichnung when Name is null. WriteValues sets the entity's Name to
    /// Bezeichnung whenever Bezeichnung changes.
    /// </summary>
    public string DisplayText => Name ?? Bezeichnung;
    public string DetailsText => Lerninhalte;
    
    [ChangeTrackerExclude] public string ParentItemsDisplayText
    {
        get => GetValue<string>();
        set => SetValue(value);
    }
    [ChangeTrackerExclude] public EntryLinkDataViewModel[] DisplayItems
    {
        get => GetValue<EntryLinkDataViewModel[]>();
        set => SetValue(value);
    }
    /// <summary>
    /// Unlike the display and preselection arrays around it, EditedParents carries no
    /// ChangeTrackerExclude attribute.
    /// </summary>
    public (long, EntryType)[] EditedParents
    {
        get => GetValue<(long Id, EntryType Type)[]>();
        set => SetValue(value);
    }
    [ChangeTrackerExclude] public (long, EntryType)[] PreselectedParents
    {
        get => GetValue<(long Id, EntryType Type)[]>();
        set => SetValue(value);
    }

    public string Bemerkung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }
    public string Bezeichnung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }
    public int? LehrkraftId
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }
    public string LehrkraftName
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
    public int? StandortId
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }
    public ZeitraumTypeViewModel Zeitraum
    {
        get => GetValue<ZeitraumTypeViewModel>();
        set => SetValue(value);
    }
    public UnterrichtszeitTypeViewModel So
    {
        get => GetValue<UnterrichtszeitTypeViewModel>();
        set => SetValue(value);
    }
    public UnterrichtszeitTypeViewModel Mo
    {
        get => GetValue<UnterrichtszeitTypeViewModel>();
        set => SetValue(value);
    }
    public UnterrichtszeitTypeViewModel Di
    {
        get => GetValue<UnterrichtszeitTypeViewModel>();
        set => SetValue(value);
    }
    public UnterrichtszeitTypeViewModel Mi
    {
        get => GetValue<UnterrichtszeitTypeViewModel>();
        set => SetValue(value);
    }
    public UnterrichtszeitTypeViewModel Do
    {
        get => GetValue<UnterrichtszeitTypeViewModel>();
        set => SetValue(value);
    }
    public UnterrichtszeitTypeViewModel Fr
    {
        get => GetValue<UnterrichtszeitTypeViewModel>();
        set => SetValue(value);
    }
    public UnterrichtszeitTypeViewModel Sa
    {
        get => GetValue<UnterrichtszeitTypeViewModel>();
        set => SetValue(value);
    }

    public double GesamteUe
    {
        get => GetValue<double>();
        set => SetValue(value);
    }

    /// <summary>
    /// Kept next to LehrkraftId. ApplyLehrkraft sets it together with the display name.
    /// </summary>
    public PersonenBase OriginalLehrkraft
    {
        get => GetValue<PersonenBase>();
        set => SetValue(value);
    }

    /// <summary>
    /// A null item clears OriginalLehrkraft and sets LehrkraftName to an empty string. LehrkraftId
    /// is left unchanged here.
    /// </summary>
    public void ApplyLehrkraft(PersonenBase item)
    {
        OriginalLehrkraft = item;
        LehrkraftName = item?.Name.ToString() ?? string.Empty;
    }
    
    /// <summary>
    /// Base values are read first. The time span and all seven weekday slots become new view models
    /// on every call, replacing any earlier instances.
    /// </summary>
    public override void ReadValues(Unterrichtsplanung item)
    {
        base.ReadValues(item);
        
        TeilnahmeverlaufId = item.TeilnahmeverlaufID;
        Bemerkung = item.Bemerkung;
        Bezeichnung = item.Bezeichnung;
        LehrkraftId = item.LehrkraftID;
        LehrkraftQL5 = item.LehrkraftQL5;
        Lerninhalte = item.Lerninhalte;
        Methoden = item.Methoden;
        StandortId = item.StandortID;
        Zeitraum = new ZeitraumTypeViewModel(item.Zeitraum);
        So = new UnterrichtszeitTypeViewModel(item.So, this);
        Mo = new UnterrichtszeitTypeViewModel(item.Mo, this);
        Di = new UnterrichtszeitTypeViewModel(item.Di, this);
        Mi = new UnterrichtszeitTypeViewModel(item.Mi, this);
        Do = new UnterrichtszeitTypeViewModel(item.Do, this);
        Fr = new UnterrichtszeitTypeViewModel(item.Fr, this);
        Sa = new UnterrichtszeitTypeViewModel(item.Sa, this);

        // Recomputed once after all seven slots exist, so the total matches the entity that was
        // just read.
        OnUeChanged();
    }

    public override void WriteValues(Unterrichtsplanung item)
    {
        base.WriteValues(item);

        // Each scalar is assigned only when it differs, so unchanged fields on the entity are not
        // touched.
        if (!Equals(TeilnahmeverlaufId, item.TeilnahmeverlaufID))
        {
            item.TeilnahmeverlaufID = TeilnahmeverlaufId;
        }
        
        if (!Equals(Bemerkung, item.Bemerkung))
        {
            item.Bemerkung = Bemerkung;
        }
        
        if (!Equals(Bezeichnung, item.Bezeichnung))
        {
            item.Bezeichnung = Bezeichnung;
            // Name follows Bezeichnung only when Bezeichnung changed; otherwise the entity keeps
            // its current Name.
            item.Name = Bezeichnung;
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
        
        if (!Equals(StandortId, item.StandortID))
        {
            item.StandortID = StandortId;
        }

        // The child view models write without a difference check. Zeitraum and all slots must
        // already be set, as ReadValues does.
        Zeitraum.WriteValues(item.Zeitraum);
        So.WriteValues(item.So);
        Mo.WriteValues(item.Mo);
        Di.WriteValues(item.Di);
        Mi.WriteValues(item.Mi);
        Do.WriteValues(item.Do);
        Fr.WriteValues(item.Fr);
        Sa.WriteValues(item.Sa);
    }
    
    public bool IsPlanung => true;

    public int GetTnvId() => TeilnahmeverlaufId;

    /// <summary>
    /// A missing slot counts as 0. Example: Mo 2, Mi 1.5 and the rest 0 give a GesamteUe of 3.5.
    /// </summary>
    public void OnUeChanged()
    {
        GesamteUe = (Mo?.Ue ?? 0) + (Di?.Ue ?? 0) + (Mi?.Ue ?? 0) + (Do?.Ue ?? 0) + (Fr?.Ue ?? 0) + (Sa?.Ue ?? 0) + (So?.Ue ?? 0);
    }

    /// <summary>
    /// Offers only the Handlungsbedarf and Markierungen dialogs.
    /// </summary>
    public override IEnumerable<ContentUiCommand> GetDialogCommands()
    {
        return [HandlungsbedarfDialogCommand, MarkierungenDialogCommand];
    }
}
