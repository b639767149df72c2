/*
 * Wraps one resource database record for editing. The constructor copies the record into bindable
 * properties through ReadValues, and WriteValues copies edits back into an entity. The resource is
 * tied to two parties, the Kreditor side and the Debitor side. Each side stores a company id or a
 * person id, and its Trägerart decides which one is live. That choice drives the ids, the display
 * texts, the picker modes and the visibilities. Display names, occupancy and the product are
 * either passed in preloaded through the internal constructor or fetched afterwards by
 * UpdateDisplayValuesAsync.
 */
using System.ComponentModel.DataAnnotations;
using DevExpress.Mvvm.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Allgemein.Merkmale.Interfaces;
using Priletra.life.Content.Orga.Ressourcen.Managers;
using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Ressourcen;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Raldero.Components.Extensions;
using Raldero.Components.Helpers;
using Raldero.Infrastructure;
using Raldero.Types;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels;

/// <summary>
/// Holds the scalar fields of the record, its availabilities and attribute values, and derived
/// state such as occupancy rate and server status. Changes are announced through GetValue/SetValue
/// property notification.
/// </summary>
public class ResourceViewModel : SingleDbDataItemViewModel<data.EntityClasses.Ressourcen>, 
    ISupportsAttributeColumns, 
    Allgemein.Merkmale.Interfaces.ISupportsAttributes
{
    #region Constructor
    /// <summary>
    /// Availabilities is set to an empty collection before ReadValues runs, because ReadValues
    /// returns early on a null entry and later code enumerates the collection. The entry is also
    /// kept as OriginalItem, which UpdateDisplayValuesAsync reads ids from.
    /// </summary>
    public ResourceViewModel(ResourceTypeViewModel resourceType, data.EntityClasses.Ressourcen dbEntry)
    {
        Type = resourceType;
        Availabilities = [];
        OriginalItem = dbEntry;

        ReadValues(dbEntry);
    }

    /// <summary>
    /// Takes lookups that the caller has already loaded, so a list of resources can be filled
    /// without a database query per item. The display texts are resolved with whatever Trägerart
    /// values the properties hold at this point, since ReadValues does not set them.
    /// </summary>
    internal ResourceViewModel(ResourceTypeViewModel resourceType, data.EntityClasses.Ressourcen DbEntry, Dictionary<int, string> companyDisplayValues, Dictionary<int, string> personDisplayTextValues, ResourceOccupancyInfoModel occupancyInfo, ProduktViewModel product)
        : this(resourceType, DbEntry)
    {
        this.ApplyDisplayValues(companyDisplayValues, personDisplayTextValues);
        this.ApplyOccupancyInfo(occupancyInfo);
        this.ApplyProduct(product);
    }

    internal void ApplyProduct(ProduktViewModel product)
    {
        Produkt = product;
    }

    /// <summary>
    /// A null info leaves AvailableSlots and OccupiedSlots unchanged. Each assignment triggers
    /// CalculateOccupancyRate.
    /// </summary>
    internal void ApplyOccupancyInfo(ResourceOccupancyInfoModel occupancyInfo)
    {
        if (occupancyInfo is not null)
        {
            AvailableSlots = occupancyInfo.AvailableSlots;
            OccupiedSlots = occupancyInfo.BookedSlots;
            // With the setting on, reservations count as occupied: 4 booked plus 2 reserved gives
            // OccupiedSlots 6.
            if (App.Settings.ResourceOccupancyCountReservedAsBooked)
            {
                OccupiedSlots += occupancyInfo.ReservedSlots;
            }
        }
    }
    #endregion

    public bool IsSelected { get => GetValue<bool>(); set => SetValue(value); }

    public int Id { get => GetValue<int>(); set => SetValue(value); }
    /// <summary>
    /// Visible only when Id is non-zero.
    /// </summary>
    public Visibility IsEditVisibility => (Id != 0).ToVisibility();

    public int? ElternRessourceId { get => GetValue<int?>(); set => SetValue(value); }

    public ResourceViewModel? ParentResource { get => GetValue<ResourceViewModel?>(); set => SetValue(value); }

    public ResourceTypeViewModel Type { get => GetValue<ResourceTypeViewModel>(); set => SetValue(value); }

    public string? Bezeichnung { get => GetValue<string?>(); set => SetValue(value); }
    public string? Kürzel { get => GetValue<string?>(); set => SetValue(value); }
    /// <summary>
    /// Prefixes the Kürzel when it is present: Kürzel "R1" and Bezeichnung "Hall" give "R1 Hall".
    /// Without a Kürzel it is just Bezeichnung.
    /// </summary>
    public string? DisplayText => !string.IsNullOrEmpty(Kürzel) ? Kürzel + " " + Bezeichnung : Bezeichnung;
    public string? BeschreibungKurz { get => GetValue<string?>(); set => SetValue(value); }
    public string? BeschreibungLang { get => GetValue<string?>(); set => SetValue(value); }

    public int? ProduktId { get => GetValue<int?>(); set => SetValue(value); }
    public ProduktViewModel? Produkt { get => GetValue<ProduktViewModel?>(); set => SetValue(value); }

    /// <summary>
    /// The Kreditor picker is hidden for Intern, where the id is fixed to the client company by
    /// OnTrägerartChanged.
    /// </summary>
    public Visibility KreditorVisibility =>
        Trägerart == RessourcenTrägerarten.Intern ? Visibility.Collapsed : Visibility.Visible;

    public RessourcenTrägerarten Trägerart { get => GetValue<RessourcenTrägerarten>(); set => SetValue(value, OnTrägerartChanged); }
    /// <summary>
    /// Runs only when Trägerart is set through its property setter. Intern fills KreditorId with
    /// the client id. Every other kind clears it. Going through KreditorId also clears the Kreditor
    /// contact person. The computed properties that depend on Trägerart are then re-announced.
    /// </summary>
    void OnTrägerartChanged()
    {
        switch (Trägerart)
        {
            case RessourcenTrägerarten.Intern:
                KreditorId = IdentityManager.ClientId;
                break;
            default:
                KreditorId = null;
                break;
        }

        RaisePropertiesChanged([nameof(KreditorContentMode), nameof(KreditorAPContentMode), nameof(AnsprechpartnerVisibility), nameof(KreditorVisibility)]);
    }

    /// <summary>
    /// Derives both Trägerart values from the stored ids. It calls SetValue with the property name
    /// instead of the setters, so OnTrägerartChanged and OnDebitorTrägerartChanged do not run and
    /// the loaded ids and contacts are not overwritten. Because of that, every dependent property
    /// is raised by hand afterwards.
    /// </summary>
    internal async Task DetermineTrägerart()
    {
        SetValue(await DetermineTrägerart(KreditorFirmaId, KreditorPersonId), nameof(Trägerart));
        SetValue(await DetermineTrägerart(DebitorFirmaId, DebitorPersonId), nameof(DebitorTrägerart));

        RaisePropertiesChanged([
            nameof(Trägerart), nameof(KreditorContentMode), nameof(KreditorAPContentMode), nameof(KreditorId), nameof(AnsprechpartnerVisibility), nameof(KreditorVisibility), nameof(KreditorDisplayText), nameof(KreditorAnsprechpartnerDisplayText),
            nameof(DebitorTrägerart), nameof(DebitorContentMode), nameof(DebitorAPContentMode), nameof(DebitorId), nameof(DebitorVisibility), nameof(DebitorAnsprechpartnerVisibility), nameof(DebitorDisplayText), nameof(DebitorAnsprechpartnerDisplayText)
            ]);
    }
    /// <summary>
    /// A company id takes precedence over a person id. It is Intern when it equals
    /// IdentityManager.ClientId and Extern otherwise. A person id alone loads the person base row
    /// and maps its runtime subtype. With neither id set, the result is Extern.
    /// </summary>
    async Task<RessourcenTrägerarten> DetermineTrägerart(int? companyId, int? personId)
    {
        if (companyId.HasValue)
        {
            if (companyId.Value == IdentityManager.ClientId)
            {
                return RessourcenTrägerarten.Intern;
            }
            else
            {
                return RessourcenTrägerarten.Extern;
            }
        }
        else if (personId.HasValue)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(DetermineTrägerart));
            // SingleAsync throws when no row has this id. A subtype outside the four listed ones
            // throws NotImplementedException.
            var personenBase = await db.PersonenBase.AsNoTracking().SingleAsync(x => x.ID == personId.Value);

            switch (personenBase)
            {
                case Teilnehmer _:
                    return RessourcenTrägerarten.Teilnehmer;
                case Mitarbeiter _:
                    return RessourcenTrägerarten.Mitarbeiter;
                case Fälle _:
                    return RessourcenTrägerarten.Fall;
                case Mitglieder _:
                    return RessourcenTrägerarten.Mitglieder;
                default:
                    throw new NotImplementedException();
            }
        }
        else
        {
            return RessourcenTrägerarten.Extern;
        }
    }

    /// <summary>
    /// Picks the chooser mode for the Kreditor field. Intern has no arm here and falls to Unknown,
    /// which matches the field being collapsed for Intern.
    /// </summary>
    public TextboxWithChoosing.ContentModes KreditorContentMode =>
            Trägerart switch
            {
                RessourcenTrägerarten.Extern => TextboxWithChoosing.ContentModes.Kontakt,
                RessourcenTrägerarten.Mitarbeiter => TextboxWithChoosing.ContentModes.Mitarbeiter,
                RessourcenTrägerarten.Fall => TextboxWithChoosing.ContentModes.Fall,
                RessourcenTrägerarten.Teilnehmer => TextboxWithChoosing.ContentModes.Teilnehmer,
                RessourcenTrägerarten.Mitglieder => TextboxWithChoosing.ContentModes.Mitglieder,
                _ => TextboxWithChoosing.ContentModes.Unknown,
            };

    /// <summary>
    /// The contact picker lists employees for Intern and contact persons of a contact for every
    /// other kind. It is only shown for Intern and Extern; see AnsprechpartnerVisibility.
    /// </summary>
    public TextboxWithChoosing.ContentModes KreditorAPContentMode =>
            Trägerart == RessourcenTrägerarten.Intern ?
                TextboxWithChoosing.ContentModes.Mitarbeiter :
                TextboxWithChoosing.ContentModes.KontakteAnsprechpartner;

    /// <summary>
    /// Single view of the Kreditor party over two backing ids. Intern and Extern use
    /// KreditorFirmaId, and the person-based kinds use KreditorPersonId. Any other Trägerart value
    /// throws in both the getter and the setter.
    /// </summary>
    public int? KreditorId
    {
        get
        {
            switch (Trägerart)
            {
                case RessourcenTrägerarten.Intern:
                case RessourcenTrägerarten.Extern:
                    return KreditorFirmaId;
                case RessourcenTrägerarten.Mitarbeiter:
                case RessourcenTrägerarten.Fall:
                case RessourcenTrägerarten.Teilnehmer:
                case RessourcenTrägerarten.Mitglieder:
                    return KreditorPersonId;

                default:
                    throw new NotImplementedException();
            }
        }
        // Writing one backing id clears the other, so at most one of them is set after this
        // setter. The contact person is cleared because it belongs to the previous party.
        set
        {
            switch (Trägerart)
            {
                case RessourcenTrägerarten.Intern:
                case RessourcenTrägerarten.Extern:
                    KreditorPersonId = null;
                    KreditorFirmaId = value;
                    break;
                case RessourcenTrägerarten.Mitarbeiter:
                case RessourcenTrägerarten.Fall:
                case RessourcenTrägerarten.Teilnehmer:
                case RessourcenTrägerarten.Mitglieder:
                    KreditorFirmaId = null;
                    KreditorPersonId = value;
                    break;

                default:
                    throw new NotImplementedException();
            }

            RaisePropertyChanged(nameof(KreditorId));
            this.KreditorAnsprechpartnerId = null;
        }
    }

    public string? KreditorDisplayText { get => GetValue<string?>(); set => SetValue(value); }

    public int? KreditorFirmaId { get => GetValue<int?>(); set => SetValue(value); }

    public int? KreditorPersonId { get => GetValue<int?>(); set => SetValue(value); }

    public int? KreditorAnsprechpartnerId { get => GetValue<int?>(); set => SetValue(value); }
    public string? KreditorAnsprechpartnerDisplayText { get => GetValue<string?>(); set => SetValue(value); }

    /// <summary>
    /// Contact persons are offered only for company parties, that is Intern or Extern.
    /// </summary>
    public Visibility AnsprechpartnerVisibility =>
        (Trägerart == RessourcenTrägerarten.Extern || Trägerart == RessourcenTrägerarten.Intern).ToVisibility();

    public Visibility DebitorAnsprechpartnerVisibility =>
        (DebitorTrägerart == RessourcenTrägerarten.Extern || DebitorTrägerart == RessourcenTrägerarten.Intern).ToVisibility();

    public Visibility DebitorVisibility =>
        (DebitorTrägerart != RessourcenTrägerarten.Intern).ToVisibility();

    public RessourcenTrägerarten DebitorTrägerart { get => GetValue<RessourcenTrägerarten>(); set => SetValue(value, OnDebitorTrägerartChanged); }
    /// <summary>
    /// Mirrors OnTrägerartChanged for the Debitor side: Intern sets the client id, anything else
    /// clears DebitorId and with it the Debitor contact.
    /// </summary>
    void OnDebitorTrägerartChanged()
    {
        switch (DebitorTrägerart)
        {
            case RessourcenTrägerarten.Intern:
                DebitorId = IdentityManager.ClientId;
                break;
            default:
                DebitorId = null;
                break;
        }

        RaisePropertiesChanged([nameof(DebitorContentMode), nameof(DebitorAPContentMode), nameof(DebitorAnsprechpartnerVisibility), nameof(DebitorVisibility)]);
    }

    /// <summary>
    /// Unlike the Kreditor side, Intern maps to Kontakt here, since a Debitor of kind Intern still
    /// resolves to a company id.
    /// </summary>
    public TextboxWithChoosing.ContentModes DebitorContentMode =>
            DebitorTrägerart switch
            {
                RessourcenTrägerarten.Intern or
                RessourcenTrägerarten.Extern => TextboxWithChoosing.ContentModes.Kontakt,
                RessourcenTrägerarten.Mitarbeiter => TextboxWithChoosing.ContentModes.Mitarbeiter,
                RessourcenTrägerarten.Fall => TextboxWithChoosing.ContentModes.Fall,
                RessourcenTrägerarten.Teilnehmer => TextboxWithChoosing.ContentModes.Teilnehmer,
                RessourcenTrägerarten.Mitglieder => TextboxWithChoosing.ContentModes.Mitglieder,
                _ => TextboxWithChoosing.ContentModes.Unknown,
            };

    public TextboxWithChoosing.ContentModes DebitorAPContentMode =>
        DebitorTrägerart == RessourcenTrägerarten.Intern ?
                TextboxWithChoosing.ContentModes.Mitarbeiter :
                TextboxWithChoosing.ContentModes.KontakteAnsprechpartner;

    /// <summary>
    /// Same routing as KreditorId, driven by DebitorTrägerart: company id for Intern and Extern,
    /// person id for the person kinds, and an exception otherwise.
    /// </summary>
    public int? DebitorId
    {
        get
        {
            switch (DebitorTrägerart)
            {
                case RessourcenTrägerarten.Intern:
                case RessourcenTrägerarten.Extern:
                    return DebitorFirmaId;
                case RessourcenTrägerarten.Mitarbeiter:
                case RessourcenTrägerarten.Fall:
                case RessourcenTrägerarten.Teilnehmer:
                case RessourcenTrägerarten.Mitglieder:
                    return DebitorPersonId;

                default:
                    throw new NotImplementedException();
            }
        }
        // Clears the unused backing id and the Debitor contact person, in the same way as the
        // KreditorId setter.
        set
        {
            switch (DebitorTrägerart)
            {
                case RessourcenTrägerarten.Intern:
                case RessourcenTrägerarten.Extern:
                    DebitorPersonId = null;
                    DebitorFirmaId = value;
                    break;
                case RessourcenTrägerarten.Mitarbeiter:
                case RessourcenTrägerarten.Fall:
                case RessourcenTrägerarten.Teilnehmer:
                case RessourcenTrägerarten.Mitglieder:
                    DebitorFirmaId = null;
                    DebitorPersonId = value;
                    break;

                default:
                    throw new NotImplementedException();
            }

            RaisePropertyChanged(nameof(DebitorId));
            this.DebitorAnsprechpartnerId = null;
        }
    }

    public string? DebitorDisplayText { get => GetValue<string?>(); set => SetValue(value); }

    public string? DebitorAnsprechpartnerDisplayText { get => GetValue<string?>(); set => SetValue(value); }

    public int? DebitorFirmaId { get => GetValue<int?>(); set => SetValue(value); }

    public int? DebitorPersonId { get => GetValue<int?>(); set => SetValue(value); }

    public int? DebitorAnsprechpartnerId { get => GetValue<int?>(); set => SetValue(value); }

    public ResourceAvailabilityMode VerfügbarkeitsmodusStandard { get => GetValue<ResourceAvailabilityMode>(); set => SetValue(value); }

    public int AnzahlStandard { get => GetValue<int>(); set => SetValue(value); }

    public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

    public ObservableCollection<ResourceAvailabilityViewModel> Availabilities { get => GetValue<ObservableCollection<ResourceAvailabilityViewModel>>(); private set => SetValue(value); }

    public IList<ResourceAttributeValue> AttributeFields { get => GetValue<IList<ResourceAttributeValue>>(); private set => SetValue(value); }
    public IList<FilterfelderRessourcenEinträge> AttributeDataFields { get => GetValue<IList<FilterfelderRessourcenEinträge>>(); private set => SetValue(value); }

    /// <summary>
    /// ServerInfo reads through Properties, so replacing Properties also announces a ServerInfo
    /// change.
    /// </summary>
    public ResourceEnhancedProperties Properties { get => GetValue<ResourceEnhancedProperties>(); private set => SetValue(value, () => RaisePropertyChanged(nameof(ServerInfo))); }
    public ResourceServerState ServerState { get => GetValue<ResourceServerState>(); set => SetValue(value); }
    /// <summary>
    /// The getter yields null when Properties is null. The setter writes into the current
    /// Properties object.
    /// </summary>
    public string? ServerInfo { get => Properties?.ServerInfo; set { Properties.ServerInfo = value; RaisePropertyChanged(nameof(ServerInfo)); } }
    public string? ServerInfoCaption { get => GetValue<string?>(); set => SetValue(value); }

    /// <summary>
    /// Folds the availabilities into one state. The later checks overwrite the earlier ones, so
    /// Updating beats Error, Error beats Running, and Unknown remains only when none match. For
    /// example, one Running and one Error availability give Error. An Unknown result also sets the
    /// explanatory ServerInfo text.
    /// </summary>
    private void DetermineServerInfoCaption()
    {
        ServerState = ResourceServerState.Unknown;
        if (Availabilities.Any(x => x.ServerStatus == ResourceServerState.Running))
        {
            ServerState = ResourceServerState.Running;
        }
        if (Availabilities.Any(x => x.ServerStatus == ResourceServerState.Error))
        {
            ServerState = ResourceServerState.Error;
        }
        if (Availabilities.Any(x => x.ServerStatus == ResourceServerState.Updating))
        {
            ServerState = ResourceServerState.Updating;
        }
        ServerInfoCaption = EnumHelper<ResourceServerState>.GetDisplayName(ServerState);
        if (ServerState == ResourceServerState.Unknown)
        {
            ServerInfo = "Die Integrität der Verfügbarkeit wurde noch nicht überprüft, dies passiert nach Abschluss der Bearbeitung.";
        }
    }

    public override bool SupportsTechDaten => true;

    [Display(AutoGenerateField = false)]
    public string? OccupancyRateDisplayText { get => GetValue<string?>(); set => SetValue(value, OnOccupancyRateChanged); }

    public double? OccupancyRate { get => GetValue<double?>(); set => SetValue(value, OnOccupancyRateChanged); }

    private void OnOccupancyRateChanged()
    {
        // nix
    }

    /// <summary>
    /// Each change recalculates OccupancyRate.
    /// </summary>
    public int AvailableSlots { get => GetValue<int>(); set => SetValue(value, OnAvailableSlotsChanged); }

    private void OnAvailableSlotsChanged()
    {
        CalculateOccupancyRate();
    }

    /// <summary>
    /// A double, so the rate division in CalculateOccupancyRate is floating point.
    /// </summary>
    public double OccupiedSlots { get => GetValue<double>(); set => SetValue(value, OnOccupiedSlotsChanged); }

    private void OnOccupiedSlotsChanged()
    {
        CalculateOccupancyRate();
    }

    /// <summary>
    /// Both counts at zero mean there is nothing to show, and the rate becomes null. Otherwise the
    /// divisor is at least 1, so there is no division by zero. 4 occupied of 10 gives 0.4, and 3
    /// occupied with 0 available gives 3.0.
    /// </summary>
    private void CalculateOccupancyRate()
    {
        if (AvailableSlots == 0 && OccupiedSlots == 0)
        {
            OccupancyRate = null;
            return;
        }
        OccupancyRate = OccupiedSlots / Math.Max(AvailableSlots, 1);
    }

    /// <summary>
    /// Collects the non-null person ids and company ids from OriginalItem, so the lookups follow
    /// the stored record, not unsaved edits. It then resolves the texts through ApplyDisplayValues,
    /// which chooses by the current Trägerart and ids. Occupancy is reloaded only when requested
    /// and enabled in the settings. The product is reloaded whenever ProduktId is set.
    /// </summary>
    internal async Task UpdateDisplayValuesAsync(bool checkOccupancy, DateTime? occupancyReferenceDate = null)
    {
        var personIds =
            new int?[] { OriginalItem.KreditorPersonID, OriginalItem.DebitorPersonID, OriginalItem.KreditorAnsprechpartnerID, OriginalItem.DebitorAnsprechpartnerID }
                .Where(x => x.HasValue)
                .Select(x => x.Value)
                .ToArray();
        var companyIds =
            new int?[] { OriginalItem.KreditorFirmaID, OriginalItem.DebitorFirmaID }
                .Where(x => x.HasValue)
                .Select(x => x.Value)
                .ToArray();

        var loadedPersonNames = await ResourceManager.Instance.LoadPersonDisplayValues(personIds);
        var companyDisplayValues = await ResourceManager.Instance.LoadCompanyDisplayValues(companyIds);

        ApplyDisplayValues(companyDisplayValues, loadedPersonNames);

        if (checkOccupancy && App.Settings.IsResourceOccupancyCalcActivated)
        {
            // Expects exactly one result for the single resource passed, because Single throws
            // otherwise. The reference date is cast directly, so callers must supply it whenever
            // checkOccupancy is true.
            var results = await ResourceManager.Instance.LoadOccupanciesAsync([OriginalItem], (DateTime)occupancyReferenceDate);
            ApplyOccupancyInfo(results.Single());
        }

        if (ProduktId.HasValue)
        {
            var results = await ResourceManager.Instance.LoadProductsAsync([ProduktId.Value]);
            // SingleOrDefault leaves Produkt null when nothing is returned for the id.
            Produkt = results.SingleOrDefault();
        }
    }

    /// <summary>
    /// Fills the four display texts. Each party is looked up in the company or the person
    /// dictionary depending on its Trägerart. Contact persons are always looked up among persons.
    /// </summary>
    internal void ApplyDisplayValues(Dictionary<int, string> companyDisplayValues, Dictionary<int, string> personDisplayTextValues)
    {
        ApplyDisplayText(companyDisplayValues, personDisplayTextValues, Trägerart, KreditorId, x => KreditorDisplayText = x);
        ApplyDisplayText(personDisplayTextValues, KreditorAnsprechpartnerId, x => KreditorAnsprechpartnerDisplayText = x);

        ApplyDisplayText(companyDisplayValues, personDisplayTextValues, DebitorTrägerart, DebitorId, x => DebitorDisplayText = x);
        ApplyDisplayText(personDisplayTextValues, DebitorAnsprechpartnerId, x => DebitorAnsprechpartnerDisplayText = x);
    }

    /// <summary>
    /// A missing id or a dictionary miss both produce null, so a stale text never survives a party
    /// change. Intern and Extern look up companyDisplayValues, the four person kinds look up
    /// personDisplayTextValues, and any other kind throws.
    /// </summary>
    private void ApplyDisplayText(Dictionary<int, string> companyDisplayValues, Dictionary<int, string> personDisplayTextValues, RessourcenTrägerarten trägerart, int? Id, Action<string?> actionDelegate)
    {
        if (!Id.HasValue)
        {
            actionDelegate(null);
            return;
        }

        var dict = trägerart switch
        {
            RessourcenTrägerarten.Intern or
            RessourcenTrägerarten.Extern => companyDisplayValues,
            RessourcenTrägerarten.Mitarbeiter or
            RessourcenTrägerarten.Fall or
            RessourcenTrägerarten.Teilnehmer or
            RessourcenTrägerarten.Mitglieder => personDisplayTextValues,
            _ => throw new NotImplementedException(),
        };

        if (dict.TryGetValue(Id.Value, out string? value))
        {
            actionDelegate(value);
        }
        else
        {
            actionDelegate(null);
        }
    }

    /// <summary>
    /// Person-only variant for contact persons. It returns null on a missing id or an unknown id,
    /// like the overload above.
    /// </summary>
    private void ApplyDisplayText(Dictionary<int, string> personDisplayTextValues, int? Id, Action<string?> actionDelegate)
    {
        if (!Id.HasValue)
        {
            actionDelegate(null);
            return;
        }


        if (personDisplayTextValues.TryGetValue(Id.Value, out string? value))
        {
            actionDelegate(value);
        }
        else
        {
            actionDelegate(null);
        }
    }

    /// <summary>
    /// Aligns AttributeFields with the fields of the resource type. A field of the type that has no
    /// value gets a fresh empty entry tied to the type id. A value whose field no longer belongs to
    /// the type is removed. Running it twice changes nothing further.
    /// </summary>
    public void SyncResourceTypeFields()
    {
        foreach (var field in Type.Fields)
        {
            if (!AttributeFields.Any(x => x.AttributeId == field.ID))
            {
                AttributeFields.Add(new ResourceAttributeValue(new FilterfelderRessourcenEinträge()
                {
                    RessourcenartEintragFilterfeldID = field.ID,
                    RessourcenartEintragRessourcenartID = Type.Id,
                    Eintrag = field.Eintrag,
                }));
            }
        }
        // Iterates a copy because the loop removes from AttributeFields.
        foreach (var field in AttributeFields.ToArray())
        {
            if (!Type.Fields.Any(x => x.ID == field.AttributeId))
            {
                AttributeFields.Remove(field);
            }
        }
    }

    #region Mapping

    /// <summary>
    /// Does nothing for a null entry. The party ids are assigned to their backing properties
    /// directly, not through KreditorId or DebitorId, so loading never clears the contact persons.
    /// Trägerart is not read here; DetermineTrägerart derives it from these ids.
    /// </summary>
    public sealed override void ReadValues(data.EntityClasses.Ressourcen Item)
    {
        if (Item is null) return;

        Id = Item.ID;
        AnzahlStandard = Item.AnzahlStandard;
        BeschreibungKurz = Item.BeschreibungKurz;
        BeschreibungLang = Item.BeschreibungLang;
        Bezeichnung = Item.Bezeichnung;
        DebitorAnsprechpartnerId = Item.DebitorAnsprechpartnerID;
        DebitorFirmaId = Item.DebitorFirmaID;
        DebitorPersonId = Item.DebitorPersonID;
        ElternRessourceId = Item.ElternRessourceID;
        KreditorAnsprechpartnerId = Item.KreditorAnsprechpartnerID;
        KreditorFirmaId = Item.KreditorFirmaID;
        KreditorPersonId = Item.KreditorPersonID;
        Kürzel = Item.Kürzel;
        VerfügbarkeitsmodusStandard = (ResourceAvailabilityMode)Item.VerfügbarkeitsmodusStandard;
        ProduktId = Item.ProduktId;

        // Availabilities flagged as deleted in TechDaten are left out of the collection.
        ApplyAvailabilities(Item.Verfügbarkeiten.Where(x => !x.TechDaten.Geloescht).ToArray());
        ApplyAttributes(Item.FilterfelderEinträge.ToArray());
        Properties = Item.EnhancedProps;

        TechDaten = new TechDatenType();
        WriteTechDaten(TechDaten, Item.TechDaten);

        // Runs last because it inspects the availabilities and can write ServerInfo into the
        // Properties assigned just above.
        DetermineServerInfoCaption();
    }

    internal void ApplyAvailabilities(RessourcenVerfügbarkeiten[] availabilities)
    {
        Availabilities = new ObservableCollection<ResourceAvailabilityViewModel>(availabilities.Select(x => new ResourceAvailabilityViewModel(x)));
    }

    /// <summary>
    /// AttributeDataFields is built after the sync, so entries created by SyncResourceTypeFields
    /// are included and can be written back by WriteValues.
    /// </summary>
    internal void ApplyAttributes(FilterfelderRessourcenEinträge[] attributeEntries)
    {
        AttributeFields = attributeEntries.Select(x => new ResourceAttributeValue(x)).ToList();
        SyncResourceTypeFields();

        AttributeDataFields = AttributeFields.Select(x => x.OriginalItem).ToList();
    }

    /// <summary>
    /// Copies each field only when it differs from the entity, so matching values are left as they
    /// are. Attribute entries are merged by filter field id. An existing entry is updated only with
    /// a non-null differing value, so null never erases stored text. A missing entry is added only
    /// when its text is non-empty. The order of the last steps matters: ApplyWorkingState can
    /// change ServerInfo after Properties has already been serialized into the entity.
    /// </summary>
    public override void WriteValues(data.EntityClasses.Ressourcen Item)
    {
        if (!Equals(Id, Item.ID))
        {
            Item.ID = Id;
        }

        if (!Equals(AnzahlStandard, Item.AnzahlStandard))
        {
            Item.AnzahlStandard = AnzahlStandard;
        }

        if (!Equals(BeschreibungKurz, Item.BeschreibungKurz))
        {
            Item.BeschreibungKurz = BeschreibungKurz;
        }

        if (!Equals(BeschreibungLang, Item.BeschreibungLang))
        {
            Item.BeschreibungLang = BeschreibungLang;
        }

        if (!Equals(Bezeichnung, Item.Bezeichnung))
        {
            Item.Bezeichnung = Bezeichnung;
        }

        if (!Equals(DebitorAnsprechpartnerId, Item.DebitorAnsprechpartnerID))
        {
            Item.DebitorAnsprechpartnerID = DebitorAnsprechpartnerId;
        }

        if (!Equals(DebitorFirmaId, Item.DebitorFirmaID))
        {
            Item.DebitorFirmaID = DebitorFirmaId;
        }

        if (!Equals(DebitorPersonId, Item.DebitorPersonID))
        {
            Item.DebitorPersonID = DebitorPersonId;
        }

        if (!Equals(ElternRessourceId, Item.ElternRessourceID))
        {
            Item.ElternRessourceID = ElternRessourceId;
        }

        if (!Equals(KreditorAnsprechpartnerId, Item.KreditorAnsprechpartnerID))
        {
            Item.KreditorAnsprechpartnerID = KreditorAnsprechpartnerId;
        }

        if (!Equals(KreditorFirmaId, Item.KreditorFirmaID))
        {
            Item.KreditorFirmaID = KreditorFirmaId;
        }

        if (!Equals(KreditorPersonId, Item.KreditorPersonID))
        {
            Item.KreditorPersonID = KreditorPersonId;
        }

        if (!Equals(Kürzel, Item.Kürzel))
        {
            Item.Kürzel = Kürzel;
        }

        if (!Equals((int)VerfügbarkeitsmodusStandard, Item.VerfügbarkeitsmodusStandard))
        {
            Item.VerfügbarkeitsmodusStandard = (int)VerfügbarkeitsmodusStandard;
        }

        if (!Equals(ProduktId, Item.ProduktId))
        {
            Item.ProduktId = ProduktId;
        }

        foreach (var field in AttributeDataFields)
        {
            // SingleOrDefault throws if the entity holds two entries for the same filter field.
            var ExistingField = Item.FilterfelderEinträge.SingleOrDefault(x => x.RessourcenartEintragFilterfeldID == field.RessourcenartEintragFilterfeldID);
            if (ExistingField != null)
            {
                if (!Equals(ExistingField.Eintrag, field.Eintrag) && field.Eintrag != null)
                {
                    ExistingField.Eintrag = field.Eintrag;
                }
            }
            else if (!string.IsNullOrEmpty(field.Eintrag)) // only add new item if a entry field is filled
            {
                Item.FilterfelderEinträge.Add(field);
            }
        }
        PropertyManager.SetPropertyString(Item, Properties);
        ApplyWorkingState();
        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    /// <summary>
    /// Every availability whose StatusState is not Unknown is reset to Unknown and marked Running
    /// on the server. When at least one was reset, ServerInfo explains that an integrity check is
    /// in progress.
    /// </summary>
    private void ApplyWorkingState()
    {
        var working = Availabilities.Where(x => x.StatusState != ResourceStatusState.Unknown).ToArray();
        foreach (var availability in working)
        {
            availability.StatusState = ResourceStatusState.Unknown;
            availability.ServerStatus = ResourceServerState.Running;
        }
        // The message appears when an availability was reset to the working state.
        if (working.Any())
        {
            ServerInfo = "Die Integritätsprüfung wird gerade durchgeführt und die entsprechenden Verfügbarkeiten bzw. Ausnahmen sind schreibgeschützt. Dieser Vorgang kann mehrere Minuten in Anspruch nehmen.";
        }
    }
    #endregion

    #region IResourceFilterFieldAttributes Implementation

    /// <summary>
    /// Returns null when no value exists for the id. SingleOrDefault throws if two values share one
    /// attribute id.
    /// </summary>
    public string? GetAttributeValue(int attributeId)
    {
        return AttributeFields.SingleOrDefault(x => x.AttributeId == attributeId)?.DisplayText;
    }

    public void SetAttributeValue<T>(int attributeId, T value)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Looks the text up by the column id and lets the column convert it into its own value form.
    /// </summary>
    public object? GetAttributeValue(FilterFeldColumn column)
    {
        var value = GetAttributeValue(column.ID);
        return column.GetValue(value);
    }

    public void SetAttributeValue<T>(FilterFeldColumn column, T value)
    {
        throw new NotImplementedException();
    }
    #endregion
}
