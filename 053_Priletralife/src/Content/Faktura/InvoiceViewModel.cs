/*
 * Wraps one invoice entity (Rechnungen) as an observable view model: it copies entity columns into
 * notifying properties, derives display values from them, and writes changed values back. The
 * constructor that takes an entity stores it as OriginalItem and calls ReadValues, which fills
 * every property, the position list and the reference numbers. WriteValues goes the other way and
 * refuses to run while the invoice is read-only or locked. Read-only state combines permissions,
 * an explicit lock, a manual override and the status list in Options, and the setters of those
 * inputs raise change notifications for the derived properties. Reference numbers keep a separate
 * list of ids so that deletions can be marked on the entity at save time.
 */
using System.Collections.ObjectModel;
using System.Windows;
using DevExpress.Utils;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.Miscellaneous;
using Raldero.Infrastructure;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Faktura;

public class InvoiceViewModel : SingleDbDataItemViewModel<Rechnungen>, ISupportLock, ISupportsProductSelection
{
	/// <summary>
	/// Set only by ToggleOverrideIsReadOnly. It can lift the status-based write protection, but it
	/// never overrides PermissionReadOnly or IsLocked, because IsReadOnly checks those first.
	/// </summary>
	private bool IsReadOnlyOverride;

	public InvoiceViewModel()
	{
		// Hides the context kinds whose module is not licensed from the RechnungKontext selection.
		// The list is computed once, at construction.
		EnumItemsSource.AddOrUpdateExcludeItem(typeof(RechnungKontext), NotAvailiableKontextTypes);
		// These start empty so that ReadValues can clear Positions and WriteReferenznummern can
		// query DeletedRefNumberIds before anything else has assigned them.
		TechDaten = new TechDatenType();
		Positions = [];
		DeletedRefNumberIds = [];
	}

	public InvoiceViewModel(Rechnungen DbEntry) : this()
    {
        // The entity is kept as OriginalItem before the values are read from it.
        OriginalItem = DbEntry;
        ReadValues(OriginalItem);
    }

	public override bool SupportsTechDaten => true;

    public bool PermissionReadOnly
    {
        get => GetValue<bool>();
        // IsReadOnly and Editable are computed and have no storage of their own, so they must be
        // re-announced whenever this input changes.
        set => SetValue(value, () =>
        {
            RaisePropertiesChanged(nameof(IsReadOnly), nameof(Editable));
        });
    }
    
	/// <summary>
	/// Shows the warning for any read-only invoice except one of kind Vorgangsmappe.
	/// </summary>
	public bool ShowWarning => IsReadOnly && Art != RechnungArten.Vorgangsmappe;

	/// <summary>
	/// The order of the checks decides the result. Permission and lock win over the override, and
	/// the override wins over the status. For example, a status listed in InvoiceReadOnlyStatus
	/// with the override on gives false, while a lock with the override on gives true.
	/// </summary>
	public bool IsReadOnly
	{
		get
		{
			if (PermissionReadOnly)
				return true;

			if (IsLocked)
				return true;

			if (IsReadOnlyOverride)
				return false;

			return Options.InvoiceReadOnlyStatus.Contains(Status);
		}
	}

	/// <summary>
	/// The checks run in a different order from IsReadOnly. The override message is returned before
	/// the status messages, and LockReason is reached only when the status is neither Storniert nor
	/// Abgeschlossen.
	/// </summary>
	public string ReadOnlyReason
	{
		get
		{
			if (PermissionReadOnly)
				return "Dieser Beleg ist aufgrund der vorhandenen Berechtigungen schreibgeschützt.";

			if (IsReadOnlyOverride)
				return "Dieser Beleg wurde manuell freigegeben und kann deshalb bearbeitet werden.";

			if (Status == RechnungStatus.Storniert)
				return "Dieser Beleg wurde storniert und kann deshalb nicht mehr bearbeitet werden - bis auf die Zahlungen.";

			if (Status == RechnungStatus.Abgeschlossen)
				return "Dieser Beleg wurde bereits verarbeitet und kann deshalb nicht mehr geändert werden - bis auf die Zahlungen.";

			if (IsLocked)
				return LockReason;

			return "Der Beleg ist schreibgeschützt. Der Grund hierfür ist unbekannt.";
		}
	}

	public bool Editable => !IsReadOnly;

	internal void ToggleOverrideIsReadOnly()
	{
		// Each call flips the flag, so two calls restore the status-based behaviour.
		IsReadOnlyOverride = !IsReadOnlyOverride;
		RaisePropertiesChanged(nameof(IsReadOnly), nameof(Editable));
	}

	public RechnungenEnhancedProperties Properties { get => GetValue<RechnungenEnhancedProperties>(); set => SetValue(value); }
	public int ID { get => GetValue<int>(); set => SetValue(value); }
	public string? Titel { get => GetValue<string?>(); set => SetValue(value); }
	public string? Rechnungstext { get => GetValue<string?>(); set => SetValue(value); }
	public string? Fußtext { get => GetValue<string?>(); set => SetValue(value, () => FußtextChanged()); }
	/// <summary>
	/// IsElectronicInvoice is derived from the footer text, so it is re-announced on every change
	/// of that text.
	/// </summary>
	private void FußtextChanged() => Changed(nameof(IsElectronicInvoice));
	public RechnungenSchnittstellenArt SchnittstellenArt { get => GetValue<RechnungenSchnittstellenArt>(); set => SetValue(value, () => SchnittstellenArtChanged()); }
	/// <summary>
	/// Only warns when both the XRechnung and ZUGFeRD flags are set. The value itself is kept.
	/// Because ReadValues assigns this property, loading such an entry also shows the warning. The
	/// id is zero-padded to five digits, so 42 prints as 00042.
	/// </summary>
	private void SchnittstellenArtChanged()
	{
		if (SchnittstellenArt.HasFlag(RechnungenSchnittstellenArt.XRechnung) && SchnittstellenArt.HasFlag(RechnungenSchnittstellenArt.ZUGFeRD))
		{
			Msg.Show("Rechnungsmanager", "Fehlerhafte Einstellung Endverarbeitung",
				$"Bei Beleg mit der Id {ID:D5} wurde die Endverarbeitung auf XRechnung <u>und</u> ZUGFeRD eingestellt. Es ist jedoch nur eine von beiden Endverarbeitungsarten zulässig.<br/><br/>Korrigieren Sie den Eintrag im Feld \"Endverarbeitung\" der Vorgangsdaten.",
				MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
		}
	}
	public string? SchnittstellenVersion { get => GetValue<string?>(); set => SetValue(value); }
	public AdressenType Anschrift { get => GetValue<AdressenType>(); set => SetValue(value); }
	public RechnungArten Art { get => GetValue<RechnungArten>(); set => SetValue(value, () => OnArtChanged()); }

    public bool IsVorlage => Art == RechnungArten.Vorlage;

    /// <summary>
    /// TypeName and IsVorlage are both computed from Art, so both are refreshed here.
    /// </summary>
    private void OnArtChanged()
    {
        RaisePropertyChanged(nameof(TypeName));
        RaisePropertyChanged(nameof(IsVorlage));
    }

    public string? TypeName => EnumHelper<RechnungArten>.GetDisplayName(Art);

    public int? DebitorNr { get => GetValue<int?>(); set => SetValue(value); }
	public RechnungDruckStatus DruckStatus { get => GetValue<RechnungDruckStatus>(); set => SetValue(value); }

    /// <summary>
    /// Picks the first usable text. A template shows its non-blank TemplateName. Otherwise the
    /// company name is used, joined with a space, if it is not empty. Otherwise the person name is
    /// used in first-name-last-name form. The value is not announced automatically, so ReadValues
    /// raises it explicitly.
    /// </summary>
    public string? DebitorDisplayText
    {
        get
        {
            string? templateName = null;
            if (IsVorlage && !string.IsNullOrWhiteSpace(Properties.TemplateName))
                templateName = Properties.TemplateName;

            return templateName ??
                (!string.IsNullOrEmpty(Firmenname.ToString(" ")) ?
                    Firmenname.ToString(" ") :
                    Personname.ToString(NameType.NameFormat.VornameNachname));
        }
    }

    public FirmennameType Firmenname { get => GetValue<FirmennameType>(); set => SetValue<FirmennameType>(value); }
    public int? FirmaID { get => GetValue<int?>(); set => SetValue(value); }
    public int KreditorAdresseID { get => GetValue<int>(); set => SetValue(value); }
	public int? DebitorAdresseID { get => GetValue<int?>(); set => SetValue(value); }
	public BankkontoTypeViewModel LsKonto { get => GetValue<BankkontoTypeViewModel>(); set => SetValue(value); }
    public int MandantID { get => GetValue<int>(); set => SetValue(value); }
    public NameType Personname { get => GetValue<NameType>(); set => SetValue(value); }
    public int? PersonID { get => GetValue<int?>(); set => SetValue(value); }
    public RechnungStatus Status { get => GetValue<RechnungStatus>(); set => SetValue(value); }

    public string? SteuerNr { get => GetValue<string?>(); set => SetValue(value); } // [OBSOLETE]
    /// <summary>
    /// The legacy field wins when it is not empty. Otherwise the value of the first reference
    /// number of kind Steuernummer is used. The result is null when there is no such entry or
    /// Referenznummern is null.
    /// </summary>
    public string? SteuerNrDisplay => 
		!string.IsNullOrEmpty(this.SteuerNr) ? 
			this.SteuerNr : 
			this.Referenznummern?
				.Where(x => x.Kind.Kind == RefNrArten.Steuernummer)
				.Select(x => x.Value)
				.FirstOrDefault();

	public Kalkulationsmodi Kalkulationsmodus { get => GetValue<Kalkulationsmodi>(); set => SetValue(value); }
	public string? UStIdNr { get => GetValue<string?>(); set => SetValue(value); } // [OBSOLETE]
    /// <summary>
    /// Follows the same fallback as SteuerNrDisplay, but uses reference numbers of kind UStIdNr.
    /// </summary>
    public string? UStIdNrDisplay => 
		!string.IsNullOrEmpty(this.UStIdNr) ? 
			this.UStIdNr : 
			this.Referenznummern?
				.Where(x => x.Kind.Kind == RefNrArten.UStIdNr)
				.Select(x => x.Value)
				.FirstOrDefault();
	
	public RechnungVersandarten Versandart { get => GetValue<RechnungVersandarten>(); set => SetValue(value); }
    public int? VorlageGruppeID { get => GetValue<int?>(); set => SetValue(value); }
    public int ZahlungsbedingungID { get => GetValue<int>(); set => SetValue(value); }
    public Zahlarten? Zahlart { get => GetValue<Zahlarten?>(); set => SetValue(value); }
    public DateTime? DatumRe { get => GetValue<DateTime?>(); set => SetValue(value); }

	public ZeitraumType? Leistungszeitraum { get => GetValue<ZeitraumType?>(); set => SetValue(value); }
	public string? Empfängeradresse { get => GetValue<string?>(); set => SetValue(value); }
    public CashExportarten? Export { get => GetValue<CashExportarten?>(); set => SetValue(value); }
    public DateTime? Fälligkeitsdatum { get => GetValue<DateTime?>(); set => SetValue(value); }
	public decimal GesamtbetragBrutto { get => GetValue<decimal>(); set => SetValue(value, () => OnGesamtbetragBruttoChanged()); }
    /// <summary>
    /// Both amount setters announce MwSt because MwSt is their difference.
    /// </summary>
    private void OnGesamtbetragBruttoChanged() => RaisePropertyChanged(nameof(MwSt));
    public decimal GesamtbetragNetto { get => GetValue<decimal>(); set => SetValue(value, () => OnGesamtbetragNettoChanged()); }
    private void OnGesamtbetragNettoChanged() => RaisePropertyChanged(nameof(MwSt));
    /// <summary>
    /// For example, a gross amount of 119.00 and a net amount of 100.00 give 19.00.
    /// </summary>
    public decimal MwSt => GesamtbetragBrutto - GesamtbetragNetto;

	public RechnungKontext? KontextArt { get => GetValue<RechnungKontext?>(); set => SetValue(value, () => OnKontextArtChanged()); }
    /// <summary>
    /// An id only has meaning for its own context kind, so any change of kind clears KontextId.
    /// ApplyKontextDataAsync therefore sets the kind before the id.
    /// </summary>
    private void OnKontextArtChanged()
    {
		RaisePropertyChanged(nameof(KontextVisibility));
		KontextId = null;
    }

    public Visibility KontextVisibility => KontextArt.HasValue.ToVisibility();
	/// <summary>
	/// Returns Auftrag when the club module is unlicensed and AuftragAIS when the fact module is
	/// unlicensed. When both modules are licensed the array is empty.
	/// </summary>
	public object[] NotAvailiableKontextTypes
	{
		get
		{
			var values = new List<object>();

			if (!Licensing.IsLicensed(Licensing.Modules.club)) values.Add(RechnungKontext.Auftrag);
			if (!Licensing.IsLicensed(Licensing.Modules.fact)) values.Add(RechnungKontext.AuftragAIS);

			return values.ToArray();
		}
	}
	public int? KontextId { get => GetValue<int?>(); set => SetValue(value); }
    public string? KontextDisplayText { get => GetValue<string?>(); set => SetValue(value); }
    public int? KontextDependantId { get => GetValue<int?>(); set => SetValue(value); }
    
	/// <summary>
	/// Single throws unless exactly one order type has the short code "AGH".
	/// </summary>
	public AuftraegeTypen AghOrderTypFilter => Enumerations.Listings.Auftragstypen.Single(x => x.Kürzel == "AGH").OriginalItem;

	public int? ReNr { get => GetValue<int?>(); set => SetValue(value); }
    public int? VertragsNr { get => GetValue<int?>(); set => SetValue(value); }
    public int? VertragVersion { get => GetValue<int?>(); set => SetValue(value); }
    /// <summary>
    /// For example, number 1234 at version 3 shows "1234-Ä2". Version 1 or a null version shows
    /// just the number, because a null compared with &gt; 1 is false.
    /// </summary>
    public string VertragVersionDisplayText => VertragVersion > 1 ? $"{VertragsNr}-Ä{(VertragVersion - 1)}" : $"{VertragsNr}";
    public int? VorgängerReID { get => GetValue<int?>(); set => SetValue(value); }
    public RechnungZahlStatus? ZahlStatus { get => GetValue<RechnungZahlStatus?>(); set => SetValue(value, () => OnZahlStatusChanged()); }

    private void OnZahlStatusChanged()
    {
        // ReadValues replaces null with Unbezahlt, so the early return only matters when null is
        // set from elsewhere.
        if (ZahlStatus == null) return;

        DetermineZahlStatusDetails();
    }
    /// <summary>
    /// The icon template is looked up by the resource key from the enum attribute, and FindResource
    /// throws if that key is missing. When the attribute has no key, ZahlStatusIcon keeps its
    /// previous template. The name is read from Display2Attribute without a null check, so each
    /// status value reaching this method needs that attribute.
    /// </summary>
    private void DetermineZahlStatusDetails()
    {
        var icon = EnumHelper.GetAttribute<EnumIconAttribute>(ZahlStatus!.Value)?.TemplateRessourceKey;
        if (!string.IsNullOrEmpty(icon))
            ZahlStatusIcon = (DataTemplate)Application.Current.FindResource(icon);

        ZahlStatusName = EnumHelper.GetAttribute<Display2Attribute>(ZahlStatus!.Value).Name;
    }

    public DataTemplate ZahlStatusIcon { get => GetValue<DataTemplate>(); set => SetValue(value); }
    public string? ZahlStatusName { get => GetValue<string?>(); set => SetValue(value); }

    public ObservableCollection<PositionViewModel> Positions { get => GetValue<ObservableCollection<PositionViewModel>>(); private set => SetValue(value); }
    public ObservableCollection<ReferenznummerViewModel>? Referenznummern { get => GetValue<ObservableCollection<ReferenznummerViewModel>?>(); set => SetValue(value); }
    /// <summary>
    /// Ids listed here are soft-deleted on the entity by WriteReferenznummern.
    /// </summary>
    public List<long> DeletedRefNumberIds { get => GetValue<List<long>>(); set => SetValue(value); }

    public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }
	public bool IsLocked { get => GetValue<bool>(); set => SetValue(value, () => IsLockChanged()); }

	/// <summary>
	/// Also announces ReadOnlyReason, because the lock changes both the read-only state and its
	/// explanation.
	/// </summary>
	private void IsLockChanged() => RaisePropertiesChanged(nameof(IsReadOnly), nameof(Editable), nameof(ReadOnlyReason));
	public string? LockReason { get => GetValue<string?>(); set => SetValue(value); }
	/// <summary>
	/// Hides the base Lock. The reason is assigned before IsLocked so that the notifications raised
	/// by the IsLocked setter already see the new reason.
	/// </summary>
	public new void Lock(string Reason)
	{
		LockReason = Reason;
		IsLocked = true;
	}

	/// <summary>
	/// A null entity is ignored. Positions are cleared first so that reading again replaces the
	/// list instead of appending to it. Integer columns are cast to their enums as they are copied.
	/// </summary>
	public override async void ReadValues(Rechnungen Item)
	{
		if (Item is null) return;
		
		Positions.Clear();

        ID = Item.ID;
        Titel = Item.Titel;
        Rechnungstext = Item.Rechnungstext;
        Fußtext = Item.Fußtext;
        Anschrift = new AdressenType(Item.Anschrift);
        Art = (RechnungArten)Item.Art;
        DebitorNr = Item.DebitorNr;
        DruckStatus = (RechnungDruckStatus)Item.DruckStatus;
        Firmenname = new FirmennameType(Item.Firmenname);
        FirmaID = Item.FirmaID;
        KreditorAdresseID = Item.KreditorAdresseID;
		DebitorAdresseID = Item.DebitorAdresseID;
		LsKonto = new BankkontoTypeViewModel(Item.LsKonto);
        MandantID = Item.MandantID;
        Personname = new NameType(Item.Personname);
        PersonID = Item.PersonID;
        Status = (RechnungStatus)Item.Status;
        SteuerNr = Item.SteuerNr;
		Kalkulationsmodus = (Kalkulationsmodi)Item.Kalkulationsmodus;
		UStIdNr = Item.UStIdNr;
        Versandart = (RechnungVersandarten)Item.Versandart;
        VorlageGruppeID = Item.VorlageGruppeID;
        ZahlungsbedingungID = Item.ZahlungsbedingungID;
		// Raised by hand because DebitorDisplayText depends on Firmenname, Personname and Art, and
		// none of their setters announce it.
		RaisePropertyChanged(nameof(DebitorDisplayText));
		// Zahlart is taken from the payment terms only when they are loaded. Otherwise the
		// previous Zahlart stays.
		if (Item.Zahlungsbedingung != null) Zahlart = (Zahlarten)Item.Zahlungsbedingung.Zahlungsweise;

		DatumRe = Item.DatumRe;
		Leistungszeitraum = new ZeitraumType(Item.Leistungszeitraum);
		Empfängeradresse = Item.Empfängeradresse;
		Export = (CashExportarten?)Item.Export;
		Fälligkeitsdatum = Item.Fälligkeitsdatum;
		GesamtbetragBrutto = Item.GesamtbetragBrutto;
		GesamtbetragNetto = Item.GesamtbetragNetto;
        // When the lookup does not complete synchronously, control returns to the caller here.
        // Every assignment below, including positions, reference numbers and tech data, happens
        // only after the query finishes.
        await ApplyKontextDataAsync((RechnungKontext?)Item.KontextArt, Item.KontextId);
		ReNr = Item.ReNr;
		SchnittstellenArt = (RechnungenSchnittstellenArt)Item.SchnittstellenArt;
		SchnittstellenVersion = Item.SchnittstellenVersion;
        VertragsNr = Item.VertragsNr;
        VertragVersion = Item.VertragVersion;
		VorgängerReID = Item.VorgängerReID;
		// A null payment status becomes Unbezahlt, which also fills ZahlStatusIcon and
		// ZahlStatusName through OnZahlStatusChanged.
		ZahlStatus = (RechnungZahlStatus?)Item.ZahlStatus ?? RechnungZahlStatus.Unbezahlt;

		// Soft-deleted positions are skipped, and the rest are shown in their stored order.
		foreach (var pos in Item.Positionen.Where(x => x.TechDaten.Geloescht == false).OrderBy(x => x.Reihenfolge))
			Positions.Add(new PositionViewModel(pos));

		ReadReferenznummern(Item.Referenznummern);
		Properties = Item.EnhancedProps;

        // The destination comes first, so this copies the entity's tech data into the view model.
        // WriteValues uses the reverse order.
        WriteTechDaten(TechDaten, Item.TechDaten);
    }

	private void ReadReferenznummern(List<Referenznummern> referenznummern)
	{
		// Builds a fresh collection each time, leaves out soft-deleted entries and marks each
		// wrapper as owned by an invoice.
		Referenznummern = new ObservableCollection<ReferenznummerViewModel>(referenznummern.Where(y => y.TechDaten.Geloescht == false).Select(x => new ReferenznummerViewModel(x, RefNumOwnerType.Invoice)));
	}

	/// <summary>
	/// Queries the database only when both the kind and the id are present. For AghAbrechnung it
	/// loads the AuftragID of that settlement, and SingleAsync throws if the row does not exist.
	/// For other kinds KontextDependantId is left unchanged. The data context is disposed when the
	/// block ends.
	/// </summary>
	private async Task ApplyKontextDataAsync(RechnungKontext? KontextArt, int? KontextId)
	{
		if (KontextArt.HasValue && KontextId.HasValue)
		{
			await using var db = ConnectionManager.NewDataContext("InvoiceViewModel::ApplyKontextDataAsync");

			if (KontextArt == RechnungKontext.AghAbrechnung)
				KontextDependantId = await db.AghAbrechnungen.Where(x => x.ID == KontextId.Value).Select(x => x.AuftragID).SingleAsync();
		}

		// Setting the kind clears KontextId through OnKontextArtChanged, so the id must be
		// assigned afterwards or it would be lost.
		this.KontextArt = KontextArt;
		this.KontextId = KontextId;
	}

    public override void WriteValues(Rechnungen Item)
    {
        // IsReadOnly already includes IsLocked. Any protected state makes the save throw before
        // any field is touched.
        if (IsReadOnly || IsLocked)
            throw new InvalidOperationException($"Der Beleg {Item.ID} ist schreibgeschützt.");

        // Each field is assigned only when it differs. object.Equals boxes both sides, so an int
        // and an int? with the same value compare equal, and two nulls compare equal. Enum
        // properties are cast to int to match the integer columns.
        if (!object.Equals(ID, Item.ID)) Item.ID = ID;
        if (!object.Equals(Titel, Item.Titel)) Item.Titel = Titel;
        if (!object.Equals(Rechnungstext, Item.Rechnungstext)) Item.Rechnungstext = Rechnungstext;
        if (!object.Equals(Fußtext, Item.Fußtext)) Item.Fußtext = Fußtext;
        if (!object.Equals((int)SchnittstellenArt, Item.SchnittstellenArt)) Item.SchnittstellenArt = (int)SchnittstellenArt;
        if (!object.Equals(SchnittstellenVersion, Item.SchnittstellenVersion)) Item.SchnittstellenVersion = SchnittstellenVersion;
        if (!object.Equals(Anschrift.HausNr, Item.Anschrift.HausNr)) Item.Anschrift.HausNr = Anschrift.HausNr;
        if (!object.Equals(Anschrift.Ort, Item.Anschrift.Ort)) Item.Anschrift.Ort = Anschrift.Ort;
        if (!object.Equals(Anschrift.Plz, Item.Anschrift.Plz)) Item.Anschrift.Plz = Anschrift.Plz;
        if (!object.Equals(Anschrift.Postfach, Item.Anschrift.Postfach)) Item.Anschrift.Postfach = Anschrift.Postfach;
        if (!object.Equals(Anschrift.Strasse, Item.Anschrift.Strasse)) Item.Anschrift.Strasse = Anschrift.Strasse;
        // Both street properties are compared and copied independently.
        if (!object.Equals(Anschrift.Straße, Item.Anschrift.Straße)) Item.Anschrift.Straße = Anschrift.Straße;
        if (!object.Equals(Anschrift.Zustellzusatz, Item.Anschrift.Zustellzusatz)) Item.Anschrift.Zustellzusatz = Anschrift.Zustellzusatz;
        if (!object.Equals((int)Art, Item.Art)) Item.Art = (int)Art;
        if (!object.Equals(DebitorNr, Item.DebitorNr)) Item.DebitorNr = DebitorNr;
        if (!object.Equals((int)DruckStatus, Item.DruckStatus)) Item.DruckStatus = (int)DruckStatus;
        if (!object.Equals(Firmenname.Name1, Item.Firmenname.Name1)) Item.Firmenname.Name1 = Firmenname.Name1;
        if (!object.Equals(Firmenname.Name2, Item.Firmenname.Name2)) Item.Firmenname.Name2 = Firmenname.Name2;
        if (!object.Equals(FirmaID, Item.FirmaID)) Item.FirmaID = FirmaID;
        if (!object.Equals(KreditorAdresseID, Item.KreditorAdresseID)) Item.KreditorAdresseID = KreditorAdresseID;
        if (!object.Equals(DebitorAdresseID, Item.DebitorAdresseID)) Item.DebitorAdresseID = DebitorAdresseID;
        if (!object.Equals((int?)LsKonto.Ausführungsmodalität, Item.LsKonto.Ausführungsmodalität)) Item.LsKonto.Ausführungsmodalität = (int?)LsKonto.Ausführungsmodalität;
        if (!object.Equals(LsKonto.Bankleitzahl, Item.LsKonto.Bankleitzahl)) Item.LsKonto.Bankleitzahl = LsKonto.Bankleitzahl;
        if (!object.Equals(LsKonto.Bemerkungen, Item.LsKonto.Bemerkungen)) Item.LsKonto.Bemerkungen = LsKonto.Bemerkungen;
        if (!object.Equals(LsKonto.GläubigerID, Item.LsKonto.GläubigerID)) Item.LsKonto.GläubigerID = LsKonto.GläubigerID;
        if (!object.Equals(LsKonto.Gültigkeit.Von, Item.LsKonto.Gültigkeit.Von)) Item.LsKonto.Gültigkeit.Von = LsKonto.Gültigkeit.Von;
        if (!object.Equals(LsKonto.Gültigkeit.Bis, Item.LsKonto.Gültigkeit.Bis)) Item.LsKonto.Gültigkeit.Bis = LsKonto.Gültigkeit.Bis;
        if (!object.Equals(LsKonto.IBAN, Item.LsKonto.IBAN)) Item.LsKonto.IBAN = LsKonto.IBAN;
        if (!object.Equals(LsKonto.Inhaber, Item.LsKonto.Inhaber)) Item.LsKonto.Inhaber = LsKonto.Inhaber;
        if (!object.Equals(LsKonto.Institut, Item.LsKonto.Institut)) Item.LsKonto.Institut = LsKonto.Institut;
        if (!object.Equals((int)LsKonto.Kontoklasse, Item.LsKonto.Kontoklasse)) Item.LsKonto.Kontoklasse = (int)LsKonto.Kontoklasse;
        if (!object.Equals((int?)LsKonto.Mandatsart, Item.LsKonto.Mandatsart)) Item.LsKonto.Mandatsart = (int?)LsKonto.Mandatsart;
        if (!object.Equals(LsKonto.Nummer, Item.LsKonto.Nummer)) Item.LsKonto.Nummer = LsKonto.Nummer;
        if (!object.Equals(LsKonto.SepaLastschriftmandat, Item.LsKonto.SepaLastschriftmandat)) Item.LsKonto.SepaLastschriftmandat = LsKonto.SepaLastschriftmandat;
        if (!object.Equals(LsKonto.SepaLastschriftmandatDatum, Item.LsKonto.SepaLastschriftmandatDatum)) Item.LsKonto.SepaLastschriftmandatDatum = LsKonto.SepaLastschriftmandatDatum;
        if (!object.Equals(LsKonto.SWIFT, Item.LsKonto.SWIFT)) Item.LsKonto.SWIFT = LsKonto.SWIFT;
        if (!object.Equals(MandantID, Item.MandantID)) Item.MandantID = MandantID;
        if (!object.Equals(Personname.Anrede, Item.Personname.Anrede)) Item.Personname.Anrede = Personname.Anrede;
        if (!object.Equals(Personname.Titel, Item.Personname.Titel)) Item.Personname.Titel = Personname.Titel;
        if (!object.Equals(Personname.Nachname, Item.Personname.Nachname)) Item.Personname.Nachname = Personname.Nachname;
        if (!object.Equals(Personname.Vorname, Item.Personname.Vorname)) Item.Personname.Vorname = Personname.Vorname;
        if (!object.Equals(PersonID, Item.PersonID)) Item.PersonID = PersonID;
        if (!object.Equals((int)Status, Item.Status)) Item.Status = (int)Status;
        if (!object.Equals(SteuerNr, Item.SteuerNr)) Item.SteuerNr = SteuerNr;
        if (!object.Equals((int)Kalkulationsmodus, Item.Kalkulationsmodus)) Item.Kalkulationsmodus = (int)Kalkulationsmodus;
        if (!object.Equals(UStIdNr, Item.UStIdNr)) Item.UStIdNr = UStIdNr;
        if (!object.Equals((int)Versandart, Item.Versandart)) Item.Versandart = (int)Versandart;
        if (!object.Equals(VorlageGruppeID, Item.VorlageGruppeID)) Item.VorlageGruppeID = VorlageGruppeID;
        if (!object.Equals(ZahlungsbedingungID, Item.ZahlungsbedingungID)) Item.ZahlungsbedingungID = ZahlungsbedingungID;
        if (!object.Equals(DatumRe, Item.DatumRe)) Item.DatumRe = DatumRe;
        if (!object.Equals(Leistungszeitraum.Von, Item.Leistungszeitraum.Von)) Item.Leistungszeitraum.Von = Leistungszeitraum.Von;
        if (!object.Equals(Leistungszeitraum.Bis, Item.Leistungszeitraum.Bis)) Item.Leistungszeitraum.Bis = Leistungszeitraum.Bis;
        if (!object.Equals(Empfängeradresse, Item.Empfängeradresse)) Item.Empfängeradresse = Empfängeradresse;
        if (!object.Equals((int?)Export, Item.Export)) Item.Export = (int?)Export;
        if (!object.Equals(Fälligkeitsdatum, Item.Fälligkeitsdatum)) Item.Fälligkeitsdatum = Fälligkeitsdatum;
        if (!object.Equals(GesamtbetragBrutto, Item.GesamtbetragBrutto)) Item.GesamtbetragBrutto = (decimal)GesamtbetragBrutto;
        if (!object.Equals(GesamtbetragNetto, Item.GesamtbetragNetto)) Item.GesamtbetragNetto = (decimal)GesamtbetragNetto;
        if (!object.Equals((int?)KontextArt, Item.KontextArt)) Item.KontextArt = (int?)KontextArt;
        if (!object.Equals(KontextId, Item.KontextId)) Item.KontextId = KontextId;
        if (!object.Equals(ReNr, Item.ReNr)) Item.ReNr = ReNr;
        if (!object.Equals(VertragsNr, Item.VertragsNr)) Item.VertragsNr = VertragsNr;
        if (!object.Equals(VertragVersion, Item.VertragVersion)) Item.VertragVersion = VertragVersion;
        if (!object.Equals(VorgängerReID, Item.VorgängerReID)) Item.VorgängerReID = VorgängerReID;
        if (!object.Equals((int?)ZahlStatus, Item.ZahlStatus)) Item.ZahlStatus = (int?)ZahlStatus;

        // Reference numbers, then the enhanced properties, then tech data are written after the
        // scalar fields.
        WriteReferenznummern(Item.Referenznummern);

        // Stores the enhanced Properties object on the entity through PropertyManager.
        PropertyManager.SetPropertyString(Item, Properties);

        WriteTechDaten(Item.TechDaten, TechDaten);
    }

	private void WriteReferenznummern(List<Referenznummern> referenznummern)
	{
		// The condition reduces to "new or changed". An entry with ID 0 is always taken, and an
		// existing entry is taken only when HasChanges is true.
		var refNumbersToUpdate = Referenznummern
			.Where(x => x.ID == 0 || (x.ID != 0 && x.HasChanges))
			.ToArray();

		foreach (var wrapper in refNumbersToUpdate)
		{
			var isNew = wrapper.ID == 0;
			// A new entry without a value is not created on the entity.
			if (isNew && wrapper.Value == null) continue;

			// Single throws unless exactly one entity entry carries the wrapper's id.
			var target = isNew ? new Referenznummern() : referenznummern.Single(x => x.ID == wrapper.ID);

			wrapper.WriteValues(target);
			// The wrapper is pointed at the entity it just wrote, and its change tracker is reset
			// so that the same edits are not picked up as changes again.
			wrapper.OriginalItem = target;

			if (isNew) referenznummern.Add(target);

			wrapper.ResetChangeTracker();
		}

		// Deletion is a soft delete through TechDaten. The entries stay in the entity list, and
		// ReadReferenznummern later filters them out.
		foreach (var refNumber in referenznummern.Where(x => this.DeletedRefNumberIds.Contains(x.ID)).ToArray())
		{
			refNumber.TechDaten.DeletedNow();
		}
	}

	/// <summary>
	/// Moves non-empty legacy SteuerNr and UStIdNr values into the matching reference numbers
	/// obtained from InvoiceManager. It then clears the legacy fields so that the display
	/// properties fall back to the reference numbers. An empty string is not moved.
	/// </summary>
	internal void ApplyObsoleteFields()
	{
		if (!string.IsNullOrEmpty(this.SteuerNr))
		{
			InvoiceManager.Instance.GetReferenceNumber(this, RefNrArten.Steuernummer).Value = SteuerNr;
			this.SteuerNr = null;
		}
		if (!string.IsNullOrEmpty(this.UStIdNr))
		{
			InvoiceManager.Instance.GetReferenceNumber(this, RefNrArten.UStIdNr).Value = UStIdNr;
			this.UStIdNr = null;
		}
	}

	/// <summary>
	/// Prefers the start of the service period, then its end, then the invoice date. A period with
	/// only Bis set therefore yields Bis.
	/// </summary>
	public DateTime? PredefinedReferenceDate => this.Leistungszeitraum?.Von ?? this.Leistungszeitraum?.Bis ?? DatumRe;

	/// <summary>
	/// True when the footer text begins with "&lt;?xml", ignoring case. Leading whitespace or a
	/// null footer gives false.
	/// </summary>
	public bool IsElectronicInvoice => Fußtext?.StartsWith("<?xml", StringComparison.InvariantCultureIgnoreCase) ?? false;
}
