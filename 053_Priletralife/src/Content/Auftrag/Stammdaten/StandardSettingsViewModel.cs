/*
 * Edits an order's standard settings: its product, the account and cost fields copied from that
 * product, its debtors and its billing profiles. LoadData fetches the order through
 * AufträgeManager and passes it to ReadValues, which fills the bound properties, rebuilds
 * BillingProfiles and starts a background lookup of the client's latest fiscal year. Setting
 * ProduktId reloads or clears the account fields asynchronously. SaveData depends on ReadValues
 * having run: it reloads the entity by the remembered ID, lets WriteValues copy product and
 * profiles back, stores the enhanced properties and saves, all in one data context.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Extensions;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class StandardSettingsViewModel : NavigationAwareDataViewModelBase
    {
        #region Member variables

        /// <summary>
        /// Entity last passed to ReadValues; SaveData uses only its ID to fetch a fresh row, and it
        /// skips saving while this is null.
        /// </summary>
        private Auftraege OriginalItem;

        #endregion // Member variables

        /// <summary>
        /// Set the given auftrag as the current element. Will be done
        /// by the parent element AghSettingsViewModel in the load process.
        /// </summary>
        internal void SetActualAuftrag(AuftragViewModel Item)
        {
            this.Parent = Item;
        }

        public AuftragViewModel Parent 
        { 
            get { return GetValue<AuftragViewModel>(); }
            set { SetValue<AuftragViewModel>(value); }
        }

        public AuftraegeBearbeitenPageViewModel ParentPageModel
        {
            get { return GetValue<AuftraegeBearbeitenPageViewModel>(); }
            set { SetValue<AuftraegeBearbeitenPageViewModel>(value); }
        }

        public AuftraegeEnhancedProperties? Properties
        {
            get { return GetValue<AuftraegeEnhancedProperties?>();  }
            private set { SetValue<AuftraegeEnhancedProperties?>(value, OnProduktIdChanged); }
        }

        public int? WirtschaftsjahrID
        {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value); }
        }

        public int? ProduktId 
        { 
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value, OnProduktIdChanged); }
        }

        public int? Erlöskonto 
        { 
            get { return GetValue<int?>();}
            set { SetValue<int?>(value); }
        }

        public int? Kostenkonto 
        { 
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value); }
        }

        public string Kostenstelle 
        { 
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string Kostenträger 
        { 
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public DebitorViewModel[] Debitoren { get; private set; }
        public ObservableCollection<StandardBillingProfileViewModel> BillingProfiles { get; } = new ();

        #region Change callbacks

        /// <summary>
        /// Runs after ProduktId is set: a value starts an asynchronous product lookup, while null
        /// clears all four account fields at once.
        /// </summary>
        private void OnProduktIdChanged()
        {
            if (ProduktId.HasValue)
                LoadProductAsync(ProduktId.Value);
            else
                ClearProductData();
        }

        #endregion // Change callbacks

        #region Private methods

        /// <summary>
        /// Because this is async void, callers carry on before the query finishes, and the account
        /// fields fill in later. The product must match the ID and not be deleted; if none matches,
        /// the fields keep their previous values, so switching to a deleted product leaves the old
        /// accounts showing.
        /// </summary>
        private async void LoadProductAsync(int ProductId)
        {
            await using var db = ConnectionManager.NewDataContext("AghSettingsViewModel::LoadProductAsync");
            var product = await db.Produkte
                .SingleOrDefaultAsync(x => x.ID == ProductId && x.TechDaten.Geloescht == false);
            if (product != null) {
                ApplyProductData(product);
            }
        }

        private void ApplyProductData(Produkte Product)
        {
            Erlöskonto = Product.Erlöskonto;
            Kostenkonto = Product.Kostenkonto;
            Kostenstelle = Product.Kostenstelle;
            Kostenträger = Product.Kostentraeger;
        }

        private void ClearProductData()
        {
            Erlöskonto = null;
            Kostenkonto = null;
            Kostenstelle = null;
            Kostenträger = null;
        }

        /// <summary>
        /// Picks the current client's non-deleted fiscal year with the latest Zeitraum.Von. If the
        /// client has none, WirtschaftsjahrID keeps whatever value it had.
        /// </summary>
        private async void DetermineCurrentFiscalYearAsync()
        {
            await using (var db = ConnectionManager.NewDataContext("AghSettingsViewModel::DetermineCurrentFiscalYearAsync"))
            {
                var fiscalYear = await db.Wirtschaftsjahre
                    .Where(x=> x.MandantID == IdentityManager.ClientId && x.TechDaten.Geloescht == false )
                    .OrderByDescending(x => x.Zeitraum.Von)
                    .FirstOrDefaultAsync();
                if (fiscalYear != null)
                    WirtschaftsjahrID = fiscalYear.ID;
            }
        }

        private void ValidateKonto(int? NewValue, IEnumerable<int?> CheckValues)
        {
            if (CheckValues.Where(x=>x.HasValue).Contains(NewValue))
            {
                Msg.Show("Buchhaltung", "Konflikt mit anderen Konten", $"Das Konto \"{NewValue:d4}\" wurde bereits bei einer anderen Kontoart angegeben. Beachten Sie, dass die Konten für die Generierung unterschiedlich sein müssen.");
                return;
            }
        }

        #endregion // Private methods

        #region Public methods

        /// <summary>
        /// A null item returns without touching any state, so OriginalItem stays set and SaveData
        /// still saves the order loaded earlier.
        /// </summary>
        public void ReadValues(Auftraege? Item)
        {
            if (Item is null)
                return;

            OriginalItem = Item;
            // Setting ProduktId here triggers the product lookup, so the account fields come from
            // the product's data, not from the order.
            ProduktId = Item.ProdukteID;
            Debitoren = Item.Debitoren.Select(x=> new DebitorViewModel(x)).ToArray();

            Properties = AufträgeManager.GetEnhancedProperties(Item);
            // Monatsprofil(e)
            BillingProfiles.Clear();
            // Hier sind 2 Situationen möglich
            // Situation 1: Es existiert nur der Default - Profil, dann wird dieses angezeigt
            // Situation 2: Es existiert zusätzlich mindestens ein erstelltes Monatsprofil. Dann wird der Default ausgeblendet.
            //              per Button lässt sich aber zu jeder Zeit ein neues Monatsprofil erstellen.

            bool existsOtherProfiles = Properties.StandardBillingProfiles?.Any(x => x.IsDefaultProfile == false) == true;
            // SingleOrDefault throws if more than one profile is flagged as default; with none
            // flagged, null is passed on and the default view model gets no source profile.
            AuftraegeEnhancedProperties.StandardBillingProfile? DefaultBillingProfile = Properties.StandardBillingProfiles?.SingleOrDefault(x => x.IsDefaultProfile == true);
            // The default entry always comes first. Stored profiles [default, M1, M2] give three
            // entries in that order; stored [M1] alone gives a default built from null, followed
            // by M1.
            BillingProfiles.Add(new StandardBillingProfileViewModel(this, Item, DefaultBillingProfile, "Abrechnungsprofil"));
            if (existsOtherProfiles)
            {
                foreach (var profile in Properties.StandardBillingProfiles!.Where(x => x.IsDefaultProfile == false))
                    BillingProfiles.Add(new StandardBillingProfileViewModel(this, profile));
            }
            // Damit die Monthviews nach dem RecreateView() die aktuelle Auswahl kennen, muss die Aktuelle des Wirtschaftsjahres ermittelt werden.
            DetermineCurrentFiscalYearAsync();
        }

        public void WriteValues(Auftraege? Item)
        {
            // Assigns only when the values differ, so an unchanged product leaves the entity
            // property alone; object.Equals handles null on either side.
            if (!object.Equals(Item.ProdukteID, ProduktId))
                Item.ProdukteID = ProduktId;

            // Alle Monatsprofile rausschreiben
            Properties!.StandardBillingProfiles = BillingProfiles.Select(x => x.Profile).ToArray();
        }

        /// <summary>
        /// As an async void override, the load handler returns before the data arrives. The options
        /// request enhanced properties and debtors with details but leave out the Agh settings,
        /// which matches what ReadValues reads.
        /// </summary>
        public async override void LoadData(LoadEventMessage data)
        {
            var item = await AufträgeManager.LoadAuftragDataAsync(ParentPageModel.ActAuftrag?.OriginalItem?.ID, x =>
            {
                x.IncludeAghSettings = false;
                x.EnhancedProperties = true;
                x.IncludeDebitoren = true;
                x.IncludeDebitorDetails = true;
            });
            ReadValues(item);
        }

        /// <summary>
        /// Load and save requests are always accepted.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data) => true;
        public override bool SaveDataRequested(SaveEventMessage data) => true;
        public override bool SaveData(SaveEventMessage data)
        {
            // OriginalItem is assigned in ReadValues, so without loaded values this returns before
            // saving.
            if (OriginalItem is null)
                return true;

            // The splash screen appears before any database work, and the finally block hides it
            // even if Single or SaveChanges throws.
            MainModule.ActivateSplashScreen("Speichern...", true, true, SplashScreenPosition.CenterPage);
            try
            {
                using var db = ConnectionManager.NewDataContext("SaveData");
                // Single throws if the order row no longer exists.
                var Entyty = db.Auftraege.Single(x => x.ID == OriginalItem.ID);
                WriteValues(Entyty);
                // Has to follow WriteValues, because it stores Properties, whose profile list
                // WriteValues has just replaced.
                AufträgeManager.SetEnhancedProperties(Entyty, Properties);
                // The change stamp is set only when the context reports pending changes, so saving
                // unchanged data leaves TechDaten as it was.
                if (db.HasChanges(false))
                    Entyty.TechDaten.ChangedNow();
                db.SaveChanges();
                return true;
            }
            finally
            {
                MainModule.DeactivateSplashScreen();
            }
        }
        #endregion // Public methods
    }
}
