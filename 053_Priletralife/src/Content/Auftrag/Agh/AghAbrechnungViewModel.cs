/*
 * View model for one monthly AGH billing record (AghAbrechnungen). ReadValues copies entity fields
 * into observable properties, loads the billing profiles for the order and builds the event
 * history, and WriteValues copies them back, touching only fields that differ. The stored totals
 * (SummeFk, SummeMae, SummeMkp, SummeTnt, SummeTnStunden, SummeGesamt) sit beside totals
 * recomputed from the entries in Einträge, and the Delta properties expose the gap between the
 * two. Setting any money part recomputes SummeGesamt and notifies the matching Delta property, so
 * the order in which ReadValues assigns the totals matters.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Raldero.Components.Extensions;
using Raldero.Types.Enums;
using Priletra.emaw.Core.emaw218;
using Priletra.life.Components;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Images;
using Priletra.life.Infrastructure;
using Priletra.life.Interfaces;
using Priletra.life.Managers;
using Priletra.life.Types;
using Priletra.Navigator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Raldero.Infrastructure.Extensions;

#nullable enable

namespace Priletra.life.Content.Auftrag.Agh;

public partial class AghAbrechnungViewModel : SingleDbDataItemViewModel<AghAbrechnungen>
{
    /// <summary>
    /// Builds the OK and Cancel buttons for the edit dialog; the underscore in each caption marks
    /// the access key in the button text.
    /// </summary>
    public AghAbrechnungViewModel()
    {
        // Confirmation dialog buttons
        EditOkDialogCommand = new UICommand
        {
            Id = MessageResult.OK,
            Caption = "Spei_chern & schließen",
            IsCancel = false,
            IsDefault = true,
        };

        EditCancelDialogCommand = new UICommand
        {
            Id = MessageResult.Cancel,
            Caption = "Abbre_chen",
            IsCancel = true,
            IsDefault = false,
        };
    }

    /// <summary>
    /// Passes the entity straight to the base class and does not chain to the parameterless
    /// constructor, so EditOkDialogCommand and EditCancelDialogCommand are not assigned on this
    /// path.
    /// </summary>
    public AghAbrechnungViewModel(AghAbrechnungen DbEntry)
        : base(DbEntry)
    {
    }

    /// <summary>
    /// Chains to the parameterless constructor so the dialog commands exist, then records which
    /// billing record is meant.
    /// </summary>
    public AghAbrechnungViewModel(int AbrechnungId)
        : this()
    {
        this.AbrechnungId = AbrechnungId;
    }

    public AghAbrechnungEnhancedProperties Eigenschaften { get => GetValue<AghAbrechnungEnhancedProperties>(); set => SetValue(value); }

    public int? VorgängerId { get => GetValue<int?>(); set => SetValue(value); }

    public IList<AghAbrechnungenTnViewModel> Einträge { get => GetValue<IList<AghAbrechnungenTnViewModel>>(); set => SetValue(value); }

    public AghAbrechnungenTnViewModel SelectedEintrag { get => GetValue<AghAbrechnungenTnViewModel>(); set => SetValue(value); }

    public ObservableCollection<AghAbrechnungenTnViewModel> SelectedEinträge { get; } = new();

    public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

    public int? SummeTnt
    {
        get => GetValue<int?>();
        // Only notifies DeltaSummeTnt; participant days are not part of SummeGesamt.
        set => SetValue(value, () => RaisePropertyChanged(nameof(DeltaSummeTnt)));
    }

    public double? SummeTnStunden
    {
        get => GetValue<double?>();
        set => SetValue(value, () => RaisePropertyChanged(nameof(DeltaSummeTnStunden)));
    }

    public decimal? SummeMkp
    {
        get => GetValue<decimal?>();
        // Each money part recomputes SummeGesamt as well as its own delta, so SummeGesamt follows
        // every change to SummeFk, SummeMae or SummeMkp.
        set => SetValue(value, () =>
        {
            RaisePropertyChanged(nameof(DeltaSummeMkp));
            CalSummeGesamt();
        });
    }

    public decimal? SummeMae
    {
        get => GetValue<decimal?>();
        set => SetValue(value, () =>
        {
            RaisePropertyChanged(nameof(DeltaSummeMae));
            CalSummeGesamt();
        });
    }

    public decimal? SummeFk
    {
        get => GetValue<decimal?>();
        set => SetValue(value, () =>
        {
            RaisePropertyChanged(nameof(DeltaSummeFk));
            CalSummeGesamt();
        });
    }

    /// <summary>
    /// Uses lifted nullable addition, so one empty part makes the total null: SummeFk 10, SummeMae
    /// 20 and SummeMkp null give SummeGesamt null, not 30.
    /// </summary>
    private void CalSummeGesamt()
    {
        var h = SummeFk + SummeMae;
        SummeGesamt = h + SummeMkp;
    }

    public decimal? SummeGesamt
    {
        get => GetValue<decimal?>();
        set => SetValue(value, () => RaisePropertyChanged(nameof(DeltaSummeGesamt)));
    }

    public AghEreignisHistoryViewModel[] EreignisHistory { get => GetValue<AghEreignisHistoryViewModel[]>(); set => SetValue(value); }

    public bool HasAblehnung { get => GetValue<bool>(); set => SetValue(value); }

    public AghAbrechnungenEreignisse LastAblehnung { get => GetValue<AghAbrechnungenEreignisse>(); set => SetValue(value); }

    /// <summary>
    /// Every status change also refreshes StatusText and StatusVisibility.
    /// </summary>
    public AGHMonatsabrechnungStatus Status { get => GetValue<AGHMonatsabrechnungStatus>(); set => SetValue(value, StatusChanged); }

    private void StatusChanged() => RaisePropertiesChanged(nameof(StatusText), nameof(StatusVisibility));

    /// <summary>
    /// Any status value not listed here makes the getter throw ArgumentOutOfRangeException, so a
    /// new enum member needs its own text.
    /// </summary>
    public string StatusText => Status switch
    {
        AGHMonatsabrechnungStatus.AutomatischKorrigiert => "Schreibgeschützt",
        AGHMonatsabrechnungStatus.ZurKorrekturFreigegeben => "Änderbar",
        AGHMonatsabrechnungStatus.AkzeptiertUnbeanstandetErstattet => "Monatsabrechnung wurde ohne Beanstandung akzeptiert",
        AGHMonatsabrechnungStatus.ErstattungserzeugendAkzeptiert => "Auszahlungsinformation erhalten - Abrechnung abgeschlossen",
        AGHMonatsabrechnungStatus.In => "Monatsabrechnung wurde von der gE angefordert",
        AGHMonatsabrechnungStatus.Erstellt => "Monatsabrechnung wurde erstellt",
        AGHMonatsabrechnungStatus.GEvorbereitet => "Monatsabrechnung wurde an die gE übermittelt",
        AGHMonatsabrechnungStatus.Beanstandet => "Monatsabrechnung wurde von der gE beanstandet",
        AGHMonatsabrechnungStatus.Zurueckgewiesen => "Korrektur der Monatsabrechnung wurde angelegt",
        AGHMonatsabrechnungStatus.Angefordert => "Monatsabrechnung wurde von gE angefordert (Erinnerung)",
        AGHMonatsabrechnungStatus.Beauftragt => "Monatsabrechnung wurde von BA angefordert (Nachmeldung)",
        _ => throw new ArgumentOutOfRangeException()
    };

    /// <summary>
    /// Depends only on IsEmawAbrechnung, yet it is refreshed through the Status setter.
    /// </summary>
    public Visibility StatusVisibility => IsEmaw.ToVisibility();

    public bool HasEmawAbrechnung { get; set; }

    public bool IsFirstUpdateTn { get; set; }

    public int Monat
    {
        get => GetValue<int>();
        set => SetValue(value, OnDatumChanged);
    }

    public int Jahr
    {
        get => GetValue<int>();
        set => SetValue(value, OnDatumChanged);
    }

    /// <summary>
    /// Spans the first through the last day of the month given by Jahr and Monat.
    /// </summary>
    public ZeitraumType Zeitraum => new(Raldero.Infrastructure.DateTimeHelper.FirstDayInMonth(Jahr, Monat), Raldero.Infrastructure.DateTimeHelper.LastDayInMonth(Jahr, Monat));

    public decimal? Mkp
    {
        get => GetValue<decimal?>();
        set => SetValue(value);
    }

    public bool IsEmawAbrechnung { get => GetValue<bool>(); set => SetValue(value); }

    public int AuftragId { get => GetValue<int>(); set => SetValue(value); }

    public int Id { get => GetValue<int>(); set => SetValue(value); }

    public string Bemerkungen { get => GetValue<string>(); set => SetValue(value); }

    public string MonthYear => $"{Monat}/{Jahr}";

    /// <summary>
    /// Appends the profile name in parentheses only when a profile is set and is not the default;
    /// Monat 3 gives "3/" followed by Jahr and nothing more for the default profile.
    /// </summary>
    public string Bezeichnung => $"{Monat:#0}/{Jahr}" + ((Eigenschaften.Profile?.IsDefaultProfile ?? true) ? string.Empty : $" ({Eigenschaften.Profile.FieldName})");

    public DateTime Datum
    {
        // The DateTime constructor throws if Monat is outside 1 to 12 or Jahr outside 1 to 9999,
        // so this getter fails until both are set.
        get => new(Jahr, Monat, 1);
        set
        {
            // Both setters already raise the Datum notification, so one assignment here notifies
            // Datum three times.
            Jahr = value.Year;
            Monat = value.Month;
            OnDatumChanged();
        }
    }

    private void OnDatumChanged() => RaisePropertyChanged(nameof(Datum));

    public bool AutoAddTn { get => _AutoAddTn; set { _AutoAddTn = value; Changed(nameof(AutoAddTn)); } }

    public bool CanAutoAddTn
    {
        get => _CanAutoAddTn;
        set
        {
            _CanAutoAddTn = value;
            Changed(nameof(CanAutoAddTn));
            // AutoAddTnVisibility is derived from this flag, so it is notified as well.
            Changed(nameof(AutoAddTnVisibility));
        }
    }

    public bool CanMonthChange { get => _CanMonthChange; set { _CanMonthChange = value; Changed(nameof(CanMonthChange)); } }

    private bool _AutoAddTn = true;

    private bool _CanAutoAddTn = true;

    private bool _CanMonthChange;

    public Visibility AutoAddTnVisibility => CanAutoAddTn.ToVisibility();

    public bool IsReadOnly
    {
        // Read-only means exactly the AutomatischKorrigiert status.
        get => Status == AGHMonatsabrechnungStatus.AutomatischKorrigiert;
        set
        {
            // Setting false replaces any status, including a final one, with
            // ZurKorrekturFreigegeben.
            Status = value ? AGHMonatsabrechnungStatus.AutomatischKorrigiert : AGHMonatsabrechnungStatus.ZurKorrekturFreigegeben;
            Changed(nameof(IsReadOnly));
            // IsEmawAndIsReadOnly is notified only here; a change to IsEmawAbrechnung alone does
            // not refresh it.
            Changed(nameof(IsEmawAndIsReadOnly));
        }
    }

    public bool IsEmawAndIsReadOnly => IsReadOnly && IsEmawAbrechnung;

    public bool IsEmaw => IsEmawAbrechnung;

    public bool IsLoading { get => _IsLoading; set { _IsLoading = value; Changed(nameof(IsLoading)); } }

    public bool IsContentLoading { get => _IsContentLoading; set { _IsContentLoading = value; Changed(nameof(IsContentLoading)); } }

    public bool HasContentError { get => _HasContentError; set { _HasContentError = value; Changed(nameof(HasContentError)); } }

    public IList<AghBillingProfileViewModel> Profiles { get => GetValue<IList<AghBillingProfileViewModel>>(); set => SetValue(value); }

    public string CaptionAbrechnungsprofile
    {
        get
        {
            // Singular only when exactly one profile is being edited; zero or several give the
            // plural caption.
            return Profiles.Count(x => x.IsEditingProfile) == 1
                ? "Abrechnungsprofil:"
                : "Abrechnungsprofile:";
        }
    }

    private bool _IsLoading;

    private bool _IsContentLoading;

    private bool _HasContentError;

    public List<string> Programmtypen =>
    typeof(AGHProgrammTyp).GetEnumValues().Cast<int>().Select(p => $"{p}").ToList();

    /// <summary>
    /// The intern sums skip entries marked IsIgnored or whose value is null, and give zero when
    /// Einträge is null.
    /// </summary>
    public decimal InternSummeFk => Einträge is null
        ? decimal.Zero
        : Einträge.Where(x => x.FahrkostenMonatlich.HasValue && !x.IsIgnored).Sum(x => x.FahrkostenMonatlich!.Value);

    public decimal InternSummeMkp => Einträge is null
    ? decimal.Zero
    : Einträge.Where(x => x.MkpGesamt.HasValue && !x.IsIgnored).Sum(x => x.MkpGesamt!.Value);

    public decimal InternSummeMae => Einträge is null
    ? decimal.Zero
    : (decimal)Einträge.Where(x => x.TnStundenMonatlich.HasValue && !x.IsIgnored).Sum(x => Math.Round((double)x.MaeProStunde * x.TnStundenMonatlich!.Value, 2, MidpointRounding.AwayFromZero));

    public int InternSummeTnt => Einträge is null
    ? 0
    : Einträge.Where(x => x.TntBerechnung.HasValue && !x.IsIgnored).Sum(x => x.TntBerechnung!.Value);

    public double InternSummeTnStunden => Einträge is null
    ? 0d
    : Einträge.Where(x => x.TnStundenMonatlich.HasValue && !x.IsIgnored).Sum(x => x.TnStundenMonatlich!.Value);

    public decimal InternSummeGesamt => InternSummeFk + InternSummeMae + InternSummeMkp;

    /// <summary>
    /// Unlike the other deltas, an empty SummeFk counts as zero, so with InternSummeFk 40 the delta
    /// is -40 instead of null.
    /// </summary>
    public decimal? DeltaSummeFk => (SummeFk ?? 0m) - InternSummeFk;

    /// <summary>
    /// The remaining deltas are null whenever the stored total is null.
    /// </summary>
    public decimal? DeltaSummeMkp => SummeMkp.HasValue ? SummeMkp.Value - InternSummeMkp : null;

    public decimal? DeltaSummeMae => SummeMae.HasValue ? SummeMae.Value - InternSummeMae : null;

    public int? DeltaSummeTnt => SummeTnt.HasValue ? SummeTnt.Value - InternSummeTnt : null;

    public double? DeltaSummeTnStunden => SummeTnStunden.HasValue ? SummeTnStunden.Value - InternSummeTnStunden : null;

    public decimal? DeltaSummeGesamt => SummeGesamt.HasValue ? SummeGesamt.Value - InternSummeGesamt : null;

    public override void ReadValues(AghAbrechnungen Item)
    {
        // The exception carries no parameter name.
        if (Item is null)
            throw new ArgumentNullException();

        Id = Item.ID;
        VorgängerId = Item.VorgängerID;

        AuftragId = Item.AuftragID;
        Bemerkungen = Item.Bemerkungen;

        IsEmawAbrechnung = Item.IsEmawAbrechnung;
        Jahr = Item.Jahr;

        Mkp = Item.MKP;
        Monat = Item.Monat;
        // Status is stored as an integer and cast to the enum without a range check; an unknown
        // value makes StatusText throw.
        Status = (AGHMonatsabrechnungStatus)Item.Status;

        SummeFk = Item.SummeFK;
        SummeMae = Item.SummeMAE;
        SummeMkp = Item.SummeMKP;
        // SummeGesamt is read after the parts, whose setters recompute it, so the stored total
        // is kept even when it differs from the sum of the parts or a part is empty.
        SummeGesamt = Item.SummeGesamt;
        SummeTnStunden = Item.SummeTnStunden;
        SummeTnt = Item.SummeTNT;

        TechDaten = new TechDatenType(Item.TechDaten);
        Eigenschaften = Item.EnhancedProps;

        // Profiles come from the order's enhanced properties and are all marked as edited; the
        // null-conditional yields null when the order has none.
        Profiles = AufträgeManager.GetEnhancedProperties(AuftragId).AghBillingProfiles?
            .Select(x => new AghBillingProfileViewModel(null, x) { IsEditingProfile = true })
            .ToArray();

        // Without stored profiles, a single profile named "Abrechnungsprofil" is built from the
        // order data with the extra includes switched off.
        if (Profiles == null)
            Profiles = new AghBillingProfileViewModel[] { new AghBillingProfileViewModel(null, AufträgeManager.LoadAuftragData(AuftragId, x => { x.IncludeAghSettings = false; x.IncludeIngeSettings = false; x.IncludeProdukt = false; x.IncludeStandort = false; x.EnhancedProperties = false; }), null, "Abrechnungsprofil") { IsEditingProfile = true } };

        // Subscribes to each profile so that toggling IsEditingProfile refreshes the caption.
        Profiles.ForEach(x => x.PropertyChanged += ProfileSelectionChanged);
        EreignisHistory = ReadAghEreignisHistory().ToArray();
        // Reads the events from OriginalItem, not from the Item argument, and takes the latest by
        // EreignisDatum.
        AghAbrechnungenEreignisse lastAblehnung = OriginalItem.Ereignisse.OrderByDescending(x => x.Ereignis.EreignisDatum).FirstOrDefault();
        // Only the newest event counts, compared case-insensitively; an older rejection followed
        // by any other event leaves HasAblehnung false.
        HasAblehnung = lastAblehnung?.Ereignis?.EreignisArt?.ToLower() == EreignisArtTyp.AblehnungNachVollpruefung.ToString().ToLower();
        // LastAblehnung is only assigned when true, so a previous value stays if a reload finds no
        // rejection.
        if (HasAblehnung)
            LastAblehnung = lastAblehnung;

        // Raised explicitly because assigning Profiles does not notify the caption.
        RaisePropertyChanged(nameof(CaptionAbrechnungsprofile));
    }

    /// <summary>
    /// Numbers the events per display name in ID order: events A, B, A yield "1. A", "1. B", "2.
    /// A". The iterator is lazy, so ReadValues forces it with ToArray.
    /// </summary>
    private IEnumerable<AghEreignisHistoryViewModel> ReadAghEreignisHistory()
    {
        var ereignisse = OriginalItem.Ereignisse.OrderBy(x => x.ID).ToArray();
        var artCountDictionary = new Dictionary<string, int>();

        foreach (var ereignis in ereignisse)
        {
            string artDisplayName = AghEreignisHistoryViewModel.GetUserFriendlyDisplayName(ereignis.Ereignis.EreignisArt);

            // A display name seen for the first time starts at zero and is incremented to one on
            // the next line.
            if (!artCountDictionary.ContainsKey(artDisplayName))
                artCountDictionary.Add(artDisplayName, default);

            artCountDictionary[artDisplayName]++;

            yield return new AghEreignisHistoryViewModel(ereignis.Ereignis.EreignisDatum, $"{artCountDictionary[artDisplayName]}. {artDisplayName}");
        }
    }

    private void ProfileSelectionChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only IsEditingProfile affects the caption; other profile property changes are ignored.
        if (e.PropertyName == nameof(AghBillingProfileViewModel.IsEditingProfile))
            RaisePropertyChanged(nameof(CaptionAbrechnungsprofile));
    }

    public override void WriteValues(AghAbrechnungen Item)
    {
        if (Item is null)
            throw new ArgumentNullException();

        // Each field is assigned only when its value differs from the entity, so unchanged fields
        // are not written.
        if (!Equals(VorgängerId, Item.VorgängerID))
            Item.VorgängerID = VorgängerId;

        if (!Equals(AuftragId, Item.AuftragID))
            Item.AuftragID = AuftragId;

        // Ordinal comparison is case-sensitive, so a change in letter case alone is written.
        if (string.CompareOrdinal(Bemerkungen, Item.Bemerkungen) != 0)
            Item.Bemerkungen = Bemerkungen;

        if (!Equals(IsEmawAbrechnung, Item.IsEmawAbrechnung))
            Item.IsEmawAbrechnung = IsEmawAbrechnung;

        if (!Equals(Jahr, Item.Jahr))
            Item.Jahr = Jahr;

        if (!Equals(Mkp, Item.MKP))
            Item.MKP = Mkp;

        if (!Equals(Monat, Item.Monat))
            Item.Monat = Monat;

        // Compared as the enum and stored back as its integer value.
        if (!Equals(Status, (AGHMonatsabrechnungStatus)Item.Status))
            Item.Status = (int)Status;

        if (!Equals(SummeFk, Item.SummeFK))
            Item.SummeFK = SummeFk;

        if (!Equals(SummeGesamt, Item.SummeGesamt))
            Item.SummeGesamt = SummeGesamt;

        if (!Equals(SummeMae, Item.SummeMAE))
            Item.SummeMAE = SummeMae;

        if (!Equals(SummeMkp, Item.SummeMKP))
            Item.SummeMKP = SummeMkp;

        if (!Equals(SummeTnStunden, Item.SummeTnStunden))
            Item.SummeTnStunden = SummeTnStunden;

        if (!Equals(SummeTnt, Item.SummeTNT))
            Item.SummeTNT = SummeTnt;

        // TechDaten and Eigenschaften are written on every call, without the difference checks
        // used above.
        WriteTechDaten(Item.TechDaten, TechDaten);

        PropertyManager.SetPropertyString(Item, Eigenschaften);
    }

    public override bool SupportsTechDaten => true;

    internal DevExpress.Mvvm.UICommand EditOkDialogCommand;

    internal DevExpress.Mvvm.UICommand EditCancelDialogCommand;

    /// <summary>
    /// Set by the AbrechnungId constructor; the internal setter keeps other assemblies from
    /// changing it.
    /// </summary>
    public int AbrechnungId { get; internal set; }

    private string[] AghZahlungMerkmalNamen = new string[] { "zahlungsweise", "aghzahlungsweise", "agh-zahlungsweise" };

    public List<AghAbrechnungenTnViewModel.AnwesenheitDiscrepancyHelper> AnwesenheitDiscrepancies = new();

    private Priletra.life.data.QlDataContext db;
}
