/*
 * Edits the product of an ASA order and shows two read-only flags: whether EMAW is active and
 * whether the order is of type ASA FLEX 2024. The order arrives either through SetActualAuftrag or
 * through LoadData, which takes the order ID from the page view model passed as the navigation
 * parameter. Both paths set OriginalItem before calling ReadValues, which needs OriginalItem.Typ.
 * SaveData writes back only the product ID and the enhanced properties.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using System;
using System.Linq;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class AsaSettingsViewModel : NavigationAwareDataViewModelBase, ISupportsProductSelection
    {
        private AuftraegeBearbeitenPageViewModel? ParentPageModel;

        /// <summary>
        /// Must be set before ReadValues runs, because the IsAsaFlex2024 check reads OriginalItem
        /// rather than the Item argument.
        /// </summary>
        public Auftraege OriginalItem { get; private set; }

        #region --- ViewModel Properties ---

        internal void SetActualAuftrag(Auftraege Item)
        {
            OriginalItem = Item;
            ReadValues(OriginalItem);
        }

        public AuftraegeEnhancedProperties Properties
        {
            get { return GetValue<AuftraegeEnhancedProperties>(nameof(Properties)); }
            // Assigning Properties also runs OnProduktIdChanged for the current ProduktId.
            private set { SetValue<AuftraegeEnhancedProperties>(value, OnProduktIdChanged, nameof(Properties)); }
        }

        public int? ProduktId
        {
            get { return GetValue<int?>(nameof(ProduktId)); }
            set { SetValue<int?>(value, OnProduktIdChanged, nameof(ProduktId)); }
        }

        public bool EmawActive
        {
            get { return GetValue<bool>(nameof(EmawActive)); }
            private set { SetValue<bool>(value, nameof(EmawActive)); }
        }

        public bool IsAsaFlex2024
        {
            get { return GetValue<bool>(nameof(IsAsaFlex2024)); }
            private set { SetValue<bool>(value, nameof(IsAsaFlex2024)); }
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

        private async void LoadProductAsync(int ProductId)
        {
            using var db = ConnectionManager.NewDataContext("AsaSettingsViewModel::LoadProductAsync");

            // SingleOrDefaultAsync throws if more than one product matches. A missing or deleted
            // product is ignored.
            var Product = await db.Produkte.SingleOrDefaultAsync(x => x.ID == ProductId && x.TechDaten.Geloescht == false);

            if (Product != null)
            {
                ApplyProductData(Product);
            }
        }

        private void ApplyProductData(Produkte Product)
        {
        }

        private void ClearProductData()
        {
        }

        #endregion

        public void ReadValues(Auftraege Item)
        {
            if (Item == null)
            {
                return;
            }

            ProduktId = Item.ProdukteID;
            Properties = AufträgeManager.GetEnhancedProperties(Item);

            EmawActive = AufträgeManager.GetIsEmawActive(Item.ID);
            // Uses OriginalItem.Typ, so calling ReadValues with an order other than OriginalItem
            // mixes values from two orders.
            IsAsaFlex2024 = Priletra.life.Managers.AufträgeManager.GetAuftragstyp(OriginalItem.Typ) == Auftragstyp.Auftragsart_35_ASA_FLEX_2024;
        }

        public void WriteValues(Auftraege Item)
        {
            if (!Equals(Item.ProdukteID, ProduktId))
            {
                Item.ProdukteID = ProduktId;
            }
        }

        #region --- ISupportsProductSelection ---

        /// <summary>
        /// Uses the start of the order's period if set, otherwise its end, otherwise the order
        /// date. It is null when no order is loaded.
        /// </summary>
        public DateTime? PredefinedReferenceDate => OriginalItem?.Zeitraum?.Von ?? OriginalItem?.Zeitraum?.Bis ?? OriginalItem?.Auftragsdatum;

        #endregion

        #region --- ViewModel Base ---

        public override async void LoadData(LoadEventMessage data)
        {
            // The navigation parameter must be an AuftraegeBearbeitenPageViewModel. Any other type
            // makes the cast throw.
            ParentPageModel = (AuftraegeBearbeitenPageViewModel)NavigationParameter!;

            var Item = await AufträgeManager.LoadAuftragDataAsync(ParentPageModel.ActAuftrag.ID, x =>
            {
                x.IncludeAghSettings = true;
                x.EnhancedProperties = true;
            });

            // Assigned before ReadValues, which reads OriginalItem.Typ.
            OriginalItem = Item;

            ReadValues(Item);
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
            if (OriginalItem == null)
            {
                return true;
            }

            using (var db = ConnectionManager.NewDataContext("SaveData"))
            {
                // Fetches a fresh, tracked copy of the order. Single throws if the order no longer
                // exists.
                var SaveItem = db.Auftraege.Single(x => x.ID == OriginalItem.ID);

                WriteValues(SaveItem);

                AufträgeManager.SetEnhancedProperties(SaveItem, Properties);

                // Only an actual change sets the order's change timestamp.
                if (db.HasChanges(true))
                {
                    SaveItem.TechDaten.ChangedNow();
                }

                db.SaveChanges();

                return true;
            }
        }

        #endregion
    }
}
