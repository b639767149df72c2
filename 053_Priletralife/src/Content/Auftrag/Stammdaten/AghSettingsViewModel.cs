/*
 * Edits the accounting settings of one order: a product, four booking accounts and a list of
 * billing profiles. LoadData fetches the order by the ID of Parent's order. ReadValues then fills
 * the properties, puts the stored default profile first in BillingProfiles with any other profiles
 * after it, and starts a lookup of the client's latest fiscal year. Setting ProduktId loads that
 * product and copies its revenue and cost accounts, cost centre and cost unit, or clears them when
 * ProduktId is null. SaveData loads a fresh copy of the order, WriteValues copies the values and
 * the default profile's IDs onto it, and the copy is saved.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class AghSettingsViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Set by LoadData. SaveData uses only its ID to fetch a fresh copy of the order, and it
        /// treats null as nothing loaded.
        /// </summary>
        private Auftraege OriginalItem;

        #region --- ViewModel Properties ---

        /// <summary>
        /// LoadData reads the order ID from Parent.OriginalItem, so this must be called before
        /// LoadData.
        /// </summary>
        internal void SetActualAuftrag(AuftragViewModel Item)
        {
            Parent = Item;
        }

        public AuftragViewModel? Parent
        {
            get { return GetValue<AuftragViewModel?>(nameof(Parent)); }
            set { SetValue<AuftragViewModel?>(value, nameof(Parent)); }
        }

        public AuftraegeBearbeitenPageViewModel? ParentPageModel
        {
            get { return GetValue<AuftraegeBearbeitenPageViewModel?>(nameof(ParentPageModel)); }
            set { SetValue<AuftraegeBearbeitenPageViewModel?>(value, nameof(ParentPageModel)); }
        }

        public AuftraegeEnhancedProperties Properties
        {
            get { return GetValue<AuftraegeEnhancedProperties>(nameof(Properties)); }
            // Assigning Properties also runs OnProduktIdChanged, so the product's accounts are
            // loaded again, or cleared, for the current ProduktId.
            private set { SetValue<AuftraegeEnhancedProperties>(value, OnProduktIdChanged, nameof(Properties)); }
        }

        /// <summary>
        /// ReadValues always adds the default profile first. WriteValues calls Single on
        /// IsDefaultProfile, so it throws unless exactly one entry is flagged as the default.
        /// </summary>
        public ObservableCollection<AghBillingProfileViewModel> BillingProfiles { get; } = [];

        /// <summary>
        /// Filled asynchronously by DetermineCurrentFiscalYearAsync after ReadValues. It is left
        /// unchanged when no fiscal year is found.
        /// </summary>
        public int? WirtschaftsjahrID
        {
            get { return GetValue<int?>(nameof(WirtschaftsjahrID)); }
            set { SetValue<int?>(value, nameof(WirtschaftsjahrID)); }
        }

        public int? ProduktId
        {
            get { return GetValue<int?>(nameof(ProduktId)); }
            set { SetValue<int?>(value, OnProduktIdChanged, nameof(ProduktId)); }
        }

        public int? Erlöskonto
        {
            get { return GetValue<int?>(nameof(Erlöskonto)); }
            set { SetValue<int?>(value, nameof(Erlöskonto)); }
        }

        public int? Kostenkonto
        {
            get { return GetValue<int?>(nameof(Kostenkonto)); }
            set { SetValue<int?>(value, nameof(Kostenkonto)); }
        }

        public string? Kostenstelle
        {
            get { return GetValue<string?>(nameof(Kostenstelle)); }
            set { SetValue<string?>(value, nameof(Kostenstelle)); }
        }

        public string? Kostenträger
        {
            get { return GetValue<string?>(nameof(Kostenträger)); }
            set { SetValue<string?>(value, nameof(Kostenträger)); }
        }

        public int? KontoMae
        {
            get { return GetValue<int?>(nameof(KontoMae)); }
            // Each of the four account setters runs a duplicate check against the other three
            // accounts. ReadValues sets these values through SetValue with no callback, so loading
            // stored accounts shows no message.
            set { SetValue<int?>(value, OnKontoMaeChanged, nameof(KontoMae)); }
        }

        public int? KontoMkp
        {
            get { return GetValue<int?>(nameof(KontoMkp)); }
            set { SetValue<int?>(value, OnKontoMkpChanged, nameof(KontoMkp)); }
        }

        public int? KontoFahrkosten
        {
            get { return GetValue<int?>(nameof(KontoFahrkosten)); }
            set { SetValue<int?>(value, OnKontoFahrkostenChanged, nameof(KontoFahrkosten)); }
        }

        public int? KontoVz
        {
            get { return GetValue<int?>(nameof(KontoVz)); }
            set { SetValue<int?>(value, OnKontoVzChanged, nameof(KontoVz)); }
        }

        #endregion

        #region --- Events ---

        private void OnProduktIdChanged()
        {
            if (ProduktId.HasValue)
            {
                LoadProductAsync(ProduktId.Value);
            }
            else
            {
                ClearProductData();
            }
        }

        /// <summary>
        /// Opens its own data context on each call. When no product with this ID is found, or the
        /// product is flagged deleted, the four account fields keep their current values.
        /// </summary>
        private async void LoadProductAsync(int ProductId)
        {
            using var db = ConnectionManager.NewDataContext("AghSettingsViewModel::LoadProductAsync");

            // SingleOrDefaultAsync throws if more than one product matches the ID.
            var Product = await db.Produkte.SingleOrDefaultAsync(x => x.ID == ProductId && x.TechDaten.Geloescht == false);

            if (Product != null)
            {
                ApplyProductData(Product);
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

        private async void DetermineCurrentFiscalYearAsync()
        {
            using var db = ConnectionManager.NewDataContext("AghSettingsViewModel::DetermineCurrentFiscalYearAsync");

            // Takes the current client's non-deleted fiscal year with the latest Zeitraum.Von, so
            // a future year wins over the running one if one exists.
            var FiscalYear = await db.Wirtschaftsjahre.Where(x => x.MandantID == IdentityManager.ClientId && x.TechDaten.Geloescht == false).OrderByDescending(x => x.Zeitraum.Von).FirstOrDefaultAsync();

            if (FiscalYear != null)
            {
                WirtschaftsjahrID = FiscalYear.ID;
            }
        }

        private void OnKontoMaeChanged()
        {
            ValidateKonto(KontoMae, [KontoMkp, KontoFahrkosten, KontoVz]);
        }

        private void OnKontoMkpChanged()
        {
            ValidateKonto(KontoMkp, [KontoMae, KontoFahrkosten, KontoVz]);
        }

        private void OnKontoFahrkostenChanged()
        {
            ValidateKonto(KontoFahrkosten, [KontoMkp, KontoMae, KontoVz]);
        }

        private void OnKontoVzChanged()
        {
            ValidateKonto(KontoVz, [KontoMkp, KontoMae, KontoFahrkosten]);
        }

        /// <summary>
        /// Only warns and never rejects the value. Null entries are dropped from the other accounts
        /// first, so a null NewValue never matches. For example, setting KontoMae to 800 while
        /// KontoVz is 800 shows the message with "0800", because d4 pads to four digits.
        /// </summary>
        private void ValidateKonto(int? NewValue, IEnumerable<int?> CheckValues)
        {
            if (CheckValues.Where(x => x.HasValue).Contains(NewValue))
            {
                Msg.Show("Buchhaltung", "Konflikt mit anderen Konten", $"Das Konto \"{NewValue:d4}\" wurde bereits bei einer anderen Kontoart angegeben. Beachten Sie, dass die Konten für die Generierung unterschiedlich sein müssen.", MsgButtons.OK, MsgIcons.None, MsgResult.OK);
            }
        }

        #endregion

        public void ReadValues(Auftraege Item)
        {
            if (Item == null)
            {
                return;
            }

            ProduktId = Item.ProdukteID;
            // These are set without the duplicate-check callbacks, so stored combinations are
            // loaded without warnings.
            SetValue<int?>(Item.AghKontoMaE, nameof(KontoMae));
            SetValue<int?>(Item.AghKontoMkp, nameof(KontoMkp));
            SetValue<int?>(Item.AghKontoFk, nameof(KontoFahrkosten));
            SetValue<int?>(Item.AghKontoVz, nameof(KontoVz));

            // This assignment runs OnProduktIdChanged again, through the Properties setter.
            Properties = AufträgeManager.GetEnhancedProperties(Item);

            BillingProfiles.Clear();

            // The comparison with true treats a null profile list as "no additional profiles".
            var HasAdditionalProfiles = Properties.AghBillingProfiles?.Any(x => !x.IsDefaultProfile) == true;
            // This is null when no profile is flagged as the default or the list is null, and it
            // is passed on as it is. SingleOrDefault throws if two profiles are flagged as the
            // default.
            var DefaultProfile = Properties.AghBillingProfiles?.SingleOrDefault(x => x.IsDefaultProfile);

            // Guarantees that the list is never empty after ReadValues and that the default entry
            // comes first.
            BillingProfiles.Add(new AghBillingProfileViewModel(this, Item, DefaultProfile, "Abrechnungsprofil"));

            // Nur wenn weitere Profile vorhanden sind, werden diese zusätzlich hinzugefügt
            if (HasAdditionalProfiles)
            {
                foreach (var Proile in Properties.AghBillingProfiles.Where(x => !x.IsDefaultProfile))
                {
                    BillingProfiles.Add(new AghBillingProfileViewModel(this, Proile));
                }
            }

            // The call is not awaited, so ReadValues returns before WirtschaftsjahrID is set.
            DetermineCurrentFiscalYearAsync();
        }

        /// <summary>
        /// Copies the edited values onto Item, assigning each field only when it differs from the
        /// value Item already holds. The order-level product IDs and invoice template IDs come only
        /// from the default billing profile.
        /// </summary>
        public void WriteValues(Auftraege Item)
        {
            if (!Equals(Item.ProdukteID, ProduktId))
            {
                Item.ProdukteID = ProduktId;
            }

            if (!Equals(Item.AghKontoMaE, KontoMae))
            {
                Item.AghKontoMaE = KontoMae;
            }

            if (!Equals(Item.AghKontoMkp, KontoMkp))
            {
                Item.AghKontoMkp = KontoMkp;
            }

            if (!Equals(Item.AghKontoFk, KontoFahrkosten))
            {
                Item.AghKontoFk = KontoFahrkosten;
            }

            if (!Equals(Item.AghKontoVz, KontoVz))
            {
                Item.AghKontoVz = KontoVz;
            }

            // Throws if no profile, or more than one profile, is flagged as the default.
            var DefaultProfile = BillingProfiles.Single(x => x.IsDefaultProfile);

            if (!Equals(Item.AghProduktMaeID, DefaultProfile.ProduktMaeId))
            {
                Item.AghProduktMaeID = DefaultProfile.ProduktMaeId;
            }

            if (!Equals(Item.AghProduktMkpID, DefaultProfile.ProduktMkpId))
            {
                Item.AghProduktMkpID = DefaultProfile.ProduktMkpId;
            }

            if (!Equals(Item.AghProduktFkID, DefaultProfile.ProduktFahrkostenId))
            {
                Item.AghProduktFkID = DefaultProfile.ProduktFahrkostenId;
            }

            if (!Equals(Item.AghProduktVzID, DefaultProfile.ProduktVzId))
            {
                Item.AghProduktVzID = DefaultProfile.ProduktVzId;
            }

            if (!Equals(Item.AghReVorlageID, DefaultProfile.SummaryInvoiceTemplateId))
            {
                Item.AghReVorlageID = DefaultProfile.SummaryInvoiceTemplateId;
            }

            if (!Equals(Item.AghReVorlageTnID, DefaultProfile.SingleInvoiceTemplateId))
            {
                Item.AghReVorlageTnID = DefaultProfile.SingleInvoiceTemplateId;
            }

            // Writes the profiles back in their list order, including added ones and without
            // deleted ones. SaveData then stores Properties on the entity.
            Properties.AghBillingProfiles = BillingProfiles.Select(x => x.Profile).ToArray();
        }

        #region --- ViewModel Base ---

        public override async void LoadData(LoadEventMessage data)
        {
            // Requests the AGH settings and the enhanced properties with the order, because
            // ReadValues needs both.
            OriginalItem = await AufträgeManager.LoadAuftragDataAsync(Parent?.OriginalItem?.ID, x =>
            {
                x.IncludeAghSettings = true;
                x.EnhancedProperties = true;
            });

            // ReadValues returns at once if no order was loaded.
            ReadValues(OriginalItem);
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
            // Nothing was loaded, so there is nothing to save and success is reported.
            if (OriginalItem == null)
            {
                return true;
            }

            // The splash screen is deactivated in the finally block, so it is removed on success
            // and when saving throws.
            MainModule.ActivateSplashScreen("Speichern...", true, true, SplashScreenPosition.CenterPage);

            try
            {
                using (var db = ConnectionManager.NewDataContext("SaveData"))
                {
                    // Fetches a fresh, tracked copy of the order. Single throws if the order no
                    // longer exists.
                    var SaveItem = db.Auftraege.Single(x => x.ID == OriginalItem.ID);

                    WriteValues(SaveItem);

                    AufträgeManager.SetEnhancedProperties(SaveItem, Properties);

                    // The change timestamp is set only when something actually changed, so saving
                    // without edits leaves it as it is.
                    if (db.HasChanges(false))
                    {
                        SaveItem.TechDaten.ChangedNow();
                    }

                    db.SaveChanges();

                    return true;
                }
            }
            finally
            {
                MainModule.DeactivateSplashScreen();
            }
        }

        #endregion
    }
}
