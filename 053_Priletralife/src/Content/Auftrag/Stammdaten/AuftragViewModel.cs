/*
 * Binds an order entity to editable properties and writes them back. ReadValues copies the
 * entity's fields and resolves its type. It then builds the enhanced properties, the settings
 * child, the InGe data, the reference numbers and the sections, and resets the change tracker
 * last. WriteValues runs in a fixed order. Settings first updates the shared Properties. Scalar
 * fields are then copied back only where they differ, Properties is serialized into Eigenschaften,
 * and reference numbers, sections and tech data follow. When a Parent is set, changes to TypID and
 * ProdukteID pass through PermissionManager.ProtectCommand. The shown type text comes from Typ and
 * Anzeigename.
 */
using System.Collections.ObjectModel;
using System.Windows;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Auftrag.InGe.ViewModels;
using Raldero.bamf.inge;
using Raldero.Components.Attributes;
using Raldero.Components.BaseClasses;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Types.Enums;
using Priletra.Resources;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public class AuftragViewModel : SingleDbDataItemViewModel<Priletra.life.data.EntityClasses.Auftraege>, ISupportsProductSelection
{
    /// <summary>
    /// Zeitraum and TechDaten are created before ReadValues because it writes into them rather than
    /// replacing them. DeletedRefNumberIds collects IDs that WriteReferenznummern later marks as
    /// deleted.
    /// </summary>
    public AuftragViewModel(Priletra.life.data.EntityClasses.Auftraege Auftrag, ISupportViewPermission Parent)
    {
        this.Parent     = Parent;
        OriginalItem    = Auftrag;
        Zeitraum        = new ZeitraumType();
        TechDaten       = new TechDatenType();
        DeletedRefNumberIds = [];
        ReadValues(OriginalItem);
    }

    public ISupportViewPermission Parent { get; set; }

    public int ID
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public double? AnzahlTnMax
    {
        get => GetValue<double?>();
        set => SetValue(value);
    }

    public double? AnzahlTnMin
    {
        get => GetValue<double?>();
        set => SetValue(value);
    }

    public string? Anzeigename
    {
        get => GetValue<string?>();
        set => SetValue(value, OnAnzeigenameChanged);
    }

    private void OnAnzeigenameChanged()
        => ApplyTypeDisplayText();

    public DateTime Auftragsdatum
    {
        get => GetValue<DateTime>();
        set => SetValue(value);
    }

    public string? GesetzlicheGrundlage
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }

    public string? Leistungsbeschreibung
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }

    public string? Leistungstitel
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }

    public int? ProdukteID
    {
        get => GetValue<int?>();
        set
        {
            // Without a Parent the value is stored directly. Otherwise the assignment is handed to
            // ProtectCommand as a callback, and that call decides whether it runs.
            if (Parent == null)
            {
                SetValue(value);
                return;
            }
            PermissionManager.ProtectCommand("49525CB9-44F1-4F79-B93D-C39DE3E375D7", Parent, () => SetValue(value));
        }
    }

    public bool? Schulferien
    {
        get => GetValue<bool?>();
        set => SetValue(value);
    }

    public int? StandortID
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    public int? TypID
    {
        get => GetValue<int?>();
        set
        {
            if (Parent == null)
            {
                SetValue(value, OnTypeIdChanged);
                return;
            }
            // Same gate as ProdukteID, but the stored value also triggers OnTypeIdChanged to keep
            // Typ and the shown text in step.
            PermissionManager.ProtectCommand("F40A98EC-1B64-4900-AC8E-E0A39536D5AB", Parent, () => SetValue(value, OnTypeIdChanged));
        }
    }

    private async void OnTypeIdChanged()
    {
        // Typ is reloaded only when it no longer matches TypID. Example: Typ.ID is 3 and TypID is
        // set to 5, so type 5 is loaded. If TypID becomes null, Typ becomes null.
        // ApplyTypeDisplayText runs only after the awaited load completes.
        if (Typ == null ? TypID.HasValue : Typ.ID != TypID)
            Typ = TypID.HasValue ? await LoadContractTypeAsync(TypID.Value) : null;

        ApplyTypeDisplayText();
    }

    /// <summary>
    /// Synchronous load used while reading an entity, on a short-lived context without tracking.
    /// Single throws if no row has this ID.
    /// </summary>
    private AuftraegeTypen LoadContractType(int typeId)
    {
        using var db = ConnectionManager.NewDataContext();
        return db.AuftraegeTypen.AsNoTracking().Single(x => x.ID == typeId);
    }

    private async Task<AuftraegeTypen> LoadContractTypeAsync(int typeId)
    {
        await using var db = ConnectionManager.NewDataContext();

        return await db.AuftraegeTypen
            .AsNoTracking()
            .SingleAsync(x => x.ID == typeId);
    }

    private void ApplyTypeDisplayText()
    {
        // Example: with no type, or a type whose Kuerzel equals the name of Auftragstyp.Auftrag,
        // the user's Anzeigename is shown. Any other type shows its KürzelAnzeige. Changes to both
        // the name and the type call this.
        TypeDisplayText = (Typ == null || Typ.Kuerzel == Auftragstyp.Auftrag.ToString())
            ? Anzeigename
            : Typ.KürzelAnzeige;
    }

    public string? TypeDisplayText
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }

    public AuftraegeTypen? Typ
    {
        get => GetValue<AuftraegeTypen>();
        set => SetValue(value);
    }

    public bool VerwendetStufen
    {
        get => GetValue<bool>();
        set => SetValue(value, OnVerwendetStufenChanged);
    }

    /// <summary>
    /// VerwendetAbschnitteVisibility is derived from VerwendetStufen, so its change must be raised
    /// by hand.
    /// </summary>
    private void OnVerwendetStufenChanged() 
        => RaisePropertyChanged(nameof(VerwendetAbschnitteVisibility));

    public Visibility VerwendetAbschnitteVisibility => VerwendetStufen.ToVisibility();

    public ZeitraumType Zeitraum
    {
        get => GetValue<ZeitraumType>();
        set => SetValue(value);
    }

    public int ActualTnCount
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public int ActualActiveTnCount
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public TechDatenType TechDaten
    {
        get => GetValue<TechDatenType>();
        set => SetValue(value);
    }

    public string? Stufenbezeichnung
    {
        get
        {
            // Computed on each read from OriginalItem, not from edited values, and only for types
            // with InGe support.
            return OriginalItem?.Typ?.InGeUnterstuetzung == true ? AufträgeManager.GetInGeTitle(OriginalItem) : null;
        }
    }

    public AuftragInGeDatenViewModel InGeDaten
    {
        get => GetValue<AuftragInGeDatenViewModel>();
        set => SetValue(value);
    }

    public AuftraegeEnhancedProperties Properties
    {
        get => GetValue<AuftraegeEnhancedProperties>();
        private set => SetValue(value);
    }

    public AuftragSettingsViewModel Settings
    {
        get => GetValue<AuftragSettingsViewModel>();
        set => SetValue(value);
    }

    public ObservableCollection<ReferenznummerViewModel> Referenznummern
    {
        get => GetValue<ObservableCollection<ReferenznummerViewModel>>();
        set => SetValue(value);
    }

    public ObservableCollection<AuftraegeStufenEntryViewModel> Abschnitte
    {
        get => GetValue<ObservableCollection<AuftraegeStufenEntryViewModel>>();
        set => SetValue(value);
    }

    public List<long> DeletedRefNumberIds
    {
        get => GetValue<List<long>>();
        set => SetValue(value);
    }
    
    internal void UpdateTnCount(int ActualTnCount, int ActualActiveTnCount)
    {
        this.ActualTnCount          = ActualTnCount;
        this.ActualActiveTnCount    = ActualActiveTnCount;
    }

    public override bool SupportsTechDaten => true;

    /// <summary>
    /// Returns without change for a null entity.
    /// </summary>
    public sealed override void ReadValues(Priletra.life.data.EntityClasses.Auftraege? Item)
    {
        if(Item == null)
            return;
        ID                          = Item.ID;
        AnzahlTnMax                 = Item.AnzahlTnMax;
        AnzahlTnMin                 = Item.AnzahlTnMin;
        Anzeigename                 = Item.Anzeigename;
        Auftragsdatum               = Item.Auftragsdatum;
        GesetzlicheGrundlage        = Item.GesetzlicheGrundlage;
        Leistungsbeschreibung       = Item.Leistungsbeschreibung;
        Leistungstitel              = Item.Leistungstitel;
        Schulferien                 = Item.Schulferien;
        StandortID                  = Item.StandortID;
        VerwendetStufen             = Item.VerwendetStufen;
        Zeitraum.Von                = Item.Zeitraum.Von;
        Zeitraum.Bis                = Item.Zeitraum.Bis;
        // Uses the loaded navigation when present, otherwise queries by TypID. This happens before
        // TypID is stored, so both agree.
        Typ = Item.Typ ?? (Item.TypID.HasValue ? LoadContractType(Item.TypID.Value) : null);
        // Writing through SetValue with the property name skips the TypID and ProdukteID setters.
        // Loading therefore neither checks permissions nor fires OnTypeIdChanged.
        SetValue(Item.TypID, nameof(TypID));
        SetValue(Item.ProdukteID, nameof(ProdukteID));
        Properties = AufträgeManager.GetEnhancedProperties(Item);
        // Created after Properties is set, because the settings constructor takes this object's
        // Properties.
        Settings                      = new AuftragSettingsViewModel(this);
        InGeDaten                  = new AuftragInGeDatenViewModel(OriginalItem.InGeDaten);                                                
        ReadReferenznummern(Item.Referenznummern);
        ReadAbschnitte(Item.Stufen);
        WriteTechDaten(TechDaten, Item.TechDaten);
        ApplyTypeDisplayText();
        // Runs last, so everything loaded above counts as unchanged.
        ResetChangeTracker();
    }

    private void ReadAbschnitte(List<AuftraegeStufen> abschnitte)
    {
        // Soft-deleted sections are left out, and the rest are listed by start date.
        Abschnitte = [.. abschnitte
                    .Where(y => !y.TechDaten.Geloescht)
                    .OrderBy(s => s.Zeitraum.Von)
                    .Select(x => new AuftraegeStufenEntryViewModel(x))];
    }

    private void ReadReferenznummern(List<Referenznummern> referenznummern)
    {
        Referenznummern = [.. referenznummern
                            .Where(y => !y.TechDaten.Geloescht)
                            .Select(x => new ReferenznummerViewModel(x, RefNumOwnerType.Auftrag))];
    }

    public override void WriteValues(Priletra.life.data.EntityClasses.Auftraege? Item )
    {
        // Must come first: it rebuilds the accessibility and childcare values in the shared
        // Properties that are serialized below.
        Settings.WriteValues(this);
        // Each field is assigned only when it differs from the entity's value, so unchanged fields
        // are left untouched.
        if (!Equals(Item.AnzahlTnMax, AnzahlTnMax))
            Item.AnzahlTnMax = AnzahlTnMax;
        if (!Equals(Item.AnzahlTnMin, AnzahlTnMin))
            Item.AnzahlTnMin = AnzahlTnMin;
        if (!Equals(Item.Anzeigename, Anzeigename))
            Item.Anzeigename = Anzeigename;
        if (!Equals(Item.Auftragsdatum, Auftragsdatum))
            Item.Auftragsdatum = Auftragsdatum;
        if (!Equals(Item.GesetzlicheGrundlage, GesetzlicheGrundlage))
            Item.GesetzlicheGrundlage = GesetzlicheGrundlage;
        if (!Equals(Item.Leistungsbeschreibung, Leistungsbeschreibung))
            Item.Leistungsbeschreibung = Leistungsbeschreibung;
        if (!Equals(Item.Leistungstitel, Leistungstitel))
            Item.Leistungstitel = Leistungstitel;
        if (!Equals(Item.ProdukteID, ProdukteID))
            Item.ProdukteID = ProdukteID;
        if (!Equals(Item.Schulferien, Schulferien))
            Item.Schulferien = Schulferien;
        if (!Equals(Item.TypID, TypID))
            Item.TypID = TypID;
        if (!Equals(Item.VerwendetStufen, VerwendetStufen))
            Item.VerwendetStufen = VerwendetStufen;
        if (!Equals(Item.Zeitraum.Von, Zeitraum.Von))
            Item.Zeitraum.Von = Zeitraum.Von;
        if (!Equals(Item.Zeitraum.Bis, Zeitraum.Bis))
            Item.Zeitraum.Bis = Zeitraum.Bis;
        // Turns Properties into the stored string, which is compared and assigned like the other
        // fields.
        string eigenschaften = AufträgeManager.GetEnhancedProperties(Properties);
        if (!Equals(Item.Eigenschaften, eigenschaften))
            Item.Eigenschaften = eigenschaften;
        WriteReferenznummern(Item.Referenznummern);
        WriteAbschnitte(Item.Stufen);
        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    private void WriteAbschnitte(List<AuftraegeStufen> abschnitte)
    {
        foreach (var _abschnitt in Abschnitte.ToArray())
        {
            bool	AddEntry    = _abschnitt.ID == 0;
            // An ID of 0 means a new section: its own DbEntry is reused, or a fresh entity is
            // created. Existing sections are looked up by ID, and Single throws if none or several
            // match.
            AuftraegeStufen	dbEntry     = AddEntry ? _abschnitt.DbEntry ?? new() : abschnitte.Single(x => x.ID == _abschnitt.ID);
            _abschnitt.ApplyViewModelValues();
            if (AddEntry)
                abschnitte.Add(dbEntry);
        }
    }

    private void WriteReferenznummern(List<Referenznummern> referenznummern)
    {
        foreach (var _refNum in Referenznummern
                        .Where(x => x.ID == 0 || x.ID != 0 && x.HasChanges).ToArray())
        {
            bool	AddEntry    = _refNum.ID == 0;
            Referenznummern	dbEntry     = AddEntry ? new() : referenznummern.Single(x => x.ID == _refNum.ID);
            _refNum.WriteValues(dbEntry);
            // Points the row at the entity it was written to and resets its tracker, so a later
            // save treats it as unchanged.
            _refNum.OriginalItem = dbEntry;
            if (AddEntry)
                referenznummern.Add(dbEntry);
            _refNum.ResetChangeTracker();
        }
        foreach (var refNummer in referenznummern
                            .Where(x => DeletedRefNumberIds.Contains(x.ID)).ToArray())
        {
            // Deleted rows stay in the entity list and are only flagged through their tech data.
            refNummer.TechDaten.DeletedNow();
        }
    }

    /// <summary>
    /// The first available of start date, end date, then order date. Example: no start and an end
    /// date set gives the end date.
    /// </summary>
    public DateTime? PredefinedReferenceDate => Zeitraum?.Von ?? Zeitraum?.Bis ?? Auftragsdatum;

}
