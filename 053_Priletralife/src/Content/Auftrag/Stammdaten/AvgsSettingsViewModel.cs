/*
 * Lets the user edit an order's product assignment and its billing profiles. LoadData takes the
 * order from Parent, reloads it with enhanced properties and debtors, and hands it to ReadValues.
 * ReadValues sets the product, builds the debtor and profile rows, and starts an unawaited lookup
 * of the latest fiscal year. Each change to ProduktId either copies the account and cost fields
 * from the product in the background or clears them. SaveData fetches the order again in a new
 * data context, applies WriteValues and the enhanced properties, and saves. Parent must be set
 * through SetActualAuftrag before LoadData, because LoadData dereferences it.
 */
using System.Collections.ObjectModel;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public class AvgsSettingsViewModel : NavigationAwareDataViewModelBase
{
    /// <summary>
    /// Set from Parent in LoadData. SaveData uses its ID to fetch a fresh copy of the order and
    /// does nothing while it is still null.
    /// </summary>
    private Auftraege OriginalItem = null!;

    internal void SetActualAuftrag (AuftragViewModel Item)
    {
        this.Parent = Item;
    }

    #region Properties
    public AuftragViewModel? Parent
    {
        get => base.GetValue<AuftragViewModel?>();
        set => base.SetValue(value);
    }

    public AuftraegeBearbeitenPageViewModel? ParentPageModel
    {
        get => base.GetValue<AuftraegeBearbeitenPageViewModel?>();
        set => base.SetValue(value);
    }

    public AuftraegeEnhancedProperties Properties
    {
        get => base.GetValue<AuftraegeEnhancedProperties>()!;
        // Assigning Properties passes OnProduktIdChanged as its change callback, just as ProduktId
        // does, so the product fields can be loaded or cleared again here.
        private set => base.SetValue(value, OnProduktIdChanged);
    }

    public int? WirtschaftsjahrID
    {
        get => base.GetValue<int?>();
        set => base.SetValue(value);
    }

    #region inherited from Auftraege

    public int? ProduktId
    {
        get => base.GetValue<int?>();
        set => base.SetValue(value, OnProduktIdChanged!);
    }
    public int? Erlöskonto
    {
        get => base.GetValue<int?>();
        set => base.SetValue(value);
    }

    public int? Kostenkonto
    {
        get => base.GetValue<int?>();
        set => base.SetValue(value);
    }
    public string? Kostenstelle
    {
        get => base.GetValue<string?>();
        set => base.SetValue(value);
    }
    public string? Kostenträger
    {
        get => base.GetValue<string?>();
        set => base.SetValue(value);
    }

    #endregion
    #endregion

    #region Event Handling
    /// <summary>
    /// Rebuilt by ReadValues, with one view model for each debtor of the loaded order.
    /// </summary>
    public DebitorViewModel[] Debitoren { get; private set; } = default!;
    private void OnProduktIdChanged()
    {
        // A value starts an asynchronous product load, while null clears the four account and cost
        // fields at once.
        if (ProduktId.HasValue)
            LoadProductAsync(ProduktId.Value);
        else ClearProductData();
    }

    /// <summary>
    /// Opens its own data context and matches only products that are not deleted. If no product
    /// matches, the fields keep their current values rather than being cleared.
    /// </summary>
    private async void LoadProductAsync(int ProductId)
    {
        await using var db = ConnectionManager.NewDataContext("AghSettingsViewModel::LoadProductAsync");
        var Product = await db.Produkte.SingleOrDefaultAsync(x => x.ID == ProductId && x.TechDaten.Geloescht == false);
        if (Product != null)
            ApplyProductData(Product);
    }

    private void ApplyProductData(Produkte Product)
    {
        this.Erlöskonto = Product.Erlöskonto;
        this.Kostenkonto = Product.Kostenkonto;
        this.Kostenstelle = Product.Kostenstelle;
        this.Kostenträger = Product.Kostentraeger;
    }

    private void ClearProductData()
    {
        this.Erlöskonto = null;
        this.Kostenkonto = null;
        this.Kostenstelle = null;
        this.Kostenträger = null;
    }

    /// <summary>
    /// Chooses the client's non-deleted fiscal year with the latest period start. If there is none,
    /// WirtschaftsjahrID is left as it was.
    /// </summary>
    private async void DetermineCurrentFiscalYearAsync()
    {
        await using var db = ConnectionManager.NewDataContext("AghSettingsViewModel::DetermineCurrentFiscalYearAsync");
        var CurrentFiscalYear = await db.Wirtschaftsjahre
            .Where(x => x.MandantID == IdentityManager.ClientId && x.TechDaten.Geloescht == false)
            .OrderByDescending(x => x.Zeitraum.Von)
            .FirstOrDefaultAsync();

        if (CurrentFiscalYear != null)
            this.WirtschaftsjahrID = CurrentFiscalYear.ID;
    }

    /// <summary>
    /// Only warns and never rejects the value. A null NewValue never triggers the warning, because
    /// nulls are filtered out of CheckValues first. For example, 42 equal to another account
    /// appears as "0042" through the d4 format.
    /// </summary>
    private void ValidateKonto(int? NewValue, IEnumerable<int?> CheckValues)
    {
        if (CheckValues.Where(x => x.HasValue).Contains(NewValue))
            Msg.Show("Buchhaltung", "Konflikt mit anderen Konten",
                $"Das Konto \"{NewValue:d4}\" wurde bereits bei einer anderen Kontoart angegeben. Beachten Sie, dass die Konten für die Generierung unterschiedlich sein müssen.",
                MsgButtons.OK, MsgIcons.Exclamation);
    }
    #endregion

    #region Read / Write Data
    public void ReadValues(Auftraege Item)
    {
        // A null item leaves all previously read state in place.
        if (Item == null)
            return;

        this.ProduktId = Item.ProdukteID;
        this.Debitoren = Item.Debitoren.Select(x => new DebitorViewModel(x)).ToArray();
        this.Properties = AufträgeManager.GetEnhancedProperties(Item);

        // Cleared first so that reading again does not duplicate rows.
        BillingProfiles.Clear();

        // Comparing with true makes a null profile array count as having no custom profiles.
        bool HasCustomProfiles = this.Properties.AvgsBillingProfiles?.Any(x => !x.IsDefaultProfile) == true;
        // SingleOrDefault throws if more than one stored profile is marked as default.
        var DefaultProfile = this.Properties.AvgsBillingProfiles?.SingleOrDefault(x => x.IsDefaultProfile);

        // The default-profile row is always added first, even when DefaultProfile is null.
        this.BillingProfiles.Add(new AvgsBillingProfileViewModel(this, Item, DefaultProfile, "Abrechnungsprofil"));

        if (HasCustomProfiles)
            foreach (var Profile in this.Properties.AvgsBillingProfiles!.Where(x => !x.IsDefaultProfile))
                this.BillingProfiles.Add(new AvgsBillingProfileViewModel(this, Profile));

        // Not awaited, so WirtschaftsjahrID may be set after ReadValues has already returned.
        DetermineCurrentFiscalYearAsync();
    }

    public void WriteValues(Auftraege Item)
    {
        if (!object.Equals(Item.ProdukteID, ProduktId))
            Item.ProdukteID = ProduktId;

        // Replaces the stored profile array with the rows' profiles, in the collection's current
        // order.
        Properties.AvgsBillingProfiles = BillingProfiles.Select(x => x.Profile).ToArray();
    }
    #endregion

    #region Commands
    public override async void LoadData(LoadEventMessage data)
    {
        // The order of the parent's view model, loaded anew with what ReadValues needs.
        this.OriginalItem = Parent!.OriginalItem;
        // A null result reaches ReadValues, which then returns without changing anything.
        ReadValues((await AufträgeManager.LoadAuftragDataAsync(this.OriginalItem?.ID, d =>
        {
            d.IncludeAghSettings = false;
            d.EnhancedProperties = true;
            d.IncludeDebitoren = true;
            d.IncludeDebitorDetails = true;
        }))!);
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return true;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        // Nothing is written before an order has been loaded.
        if (OriginalItem == null)
            return true;

        MainModule.ActivateSplashScreen("Speichern...", true, true, SplashScreenPosition.CenterPage);

        // Changes go onto a newly queried entity, not onto OriginalItem. Single throws if the
        // order no longer exists.
        using var db = ConnectionManager.NewDataContext();
        var NewItem = db.Auftraege.Single(x => x.ID == OriginalItem.ID);

        WriteValues(NewItem);
        AufträgeManager.SetEnhancedProperties(NewItem, Properties);

        // The modification stamp is set only when WriteValues or SetEnhancedProperties actually
        // changed tracked data.
        if (db.HasChanges())
            NewItem.TechDaten.ChangedNow();

        db.SaveChanges();

        MainModule.DeactivateSplashScreen();
        return true;
    }
    #endregion

    /// <summary>
    /// The rows shown to the user. WriteValues reads each row's Profile in this order.
    /// </summary>
    public ObservableCollection<AvgsBillingProfileViewModel> BillingProfiles { get; } = new();
}
