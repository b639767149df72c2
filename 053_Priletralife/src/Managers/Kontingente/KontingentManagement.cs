/*
 * Loads contingent records and their products from the database for orders, and fills in missing
 * ASA product settings in an order's enhanced properties by inferring them from those contingents.
 * KontingentManager is reached through its lazily created Instance, and each query method opens
 * its own data context and disposes it when it ends. CorrectAsaProductSettingsAsync builds on
 * LoadAsaContingentsByOrderIdsAsync, which in turn narrows the general LoadContingentsAsync.
 * ContingentDetailViewModel holds quota figures for display and derives minimum and maximum
 * contingents from quota fractions once, at construction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.Managers.Kontingente
{
    public class KontingentManager
    {
        private static KontingentManager _Instance;

        /// <summary>
        /// Public, but once Instance has created the shared object, any further direct construction
        /// throws; an object made before that is not stored.
        /// </summary>
        public KontingentManager()
        {
            if (_Instance != null)
                throw new InvalidOperationException("This class is singleton.");
        }

        internal static KontingentManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new KontingentManager();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Reads the matching contingents without tracking, highest product ID first, then fetches
        /// all referenced products in one query and pairs each contingent with its product.
        /// Contingents without a product ID, or whose product is not found, get null; the ID array
        /// becomes an IN filter inside the query.
        /// </summary>
        private async Task<KontingentViewModel[]> LoadContingentsAsync(Expression<Func<Priletra.life.data.EntityClasses.Kontingente, bool>> wherePredicate)
        {
            await using var db = ConnectionManager.NewDataContext("LoadContingentsAsync");

            var dbKontingente = await db.Kontingente.AsNoTracking()
                .Where(wherePredicate)
                .OrderByDescending(x => x.ProduktID).ToArrayAsync();

            var productIds = dbKontingente.Where(x => x.ProduktID.HasValue).Select(x => x.ProduktID.Value).ToArray();

            var products = await db.Produkte.AsNoTracking()
                .Where(x => productIds.Contains(x.ID))
                .ToArrayAsync();

            // SingleOrDefault throws if two loaded products share the contingent's product ID.
            return dbKontingente.Select(x =>
                new KontingentViewModel(x, 45, products.SingleOrDefault(y => y.ID == x.ProduktID)
                )).ToArray();
        }

        /// <summary>
        /// Static entry point that forwards to the shared instance.
        /// </summary>
        internal static Task<KontingentViewModel[]> GetAsaContingentsByOrderIdsAsync(params int[] orderIds)
        {
            return Instance.LoadAsaContingentsByOrderIdsAsync(orderIds);
        }

        private async Task<KontingentViewModel[]> LoadAsaContingentsByOrderIdsAsync(params int[] orderIds)
        {
            await using var db = ConnectionManager.NewDataContext("LoadAsaContingentsByOrderIdsAsync");

            var projects = (await db.Auftraege
                .Where(x => x.TypID.HasValue)
                .Where(x => orderIds.Contains(x.ID))
                .ToArrayAsync())
                .Where(x => AufträgeManager.GetAuftragstyp(x.Typ) == Raldero.Types.Enums.Auftragstyp.AsaProjekt);

            // Keeps contingents of the given orders that are not bound to a section or
            // participation, where null or -1 both count as unbound. Their Eigenschaften text must
            // also contain a comma followed by the numeric value of AsaFlachBerechnung.
            var contingents = await LoadContingentsAsync(x =>
                orderIds.Contains(x.AuftragID.Value)
                && (x.AbschnittID == null || x.AbschnittID == -1)
                && (x.TeilnahmeID == null || x.TeilnahmeID == -1)
                && Microsoft.EntityFrameworkCore.EF.Functions.Like(x.Eigenschaften, "%," + (int)Raldero.Types.Enums.KontingentMetaData.AsaFlachBerechnung + "%")
            );

            return contingents.ToArray();

        }

        internal async Task<ProductVersion[]> GetKontingentProductsByOrderId(int orderId)
        {
            await using var db = ConnectionManager.NewDataContext("GetKontingentProductsByOrderId");

            // SingleAsync throws when no order, or more than one, has this ID.
            var orders = await db.Auftraege.AsNoTracking()
                .SingleAsync(x => x.ID == orderId);

            var enhancedProperties = orders.EnhancedProps;

            // Returns the non-deleted products whose ID equals the SBB or SUF product setting; an
            // unset setting matches nothing.
            var products = await db.Produkte.AsNoTracking()
                .Where(x => (x.ID == enhancedProperties.AsaProductSbb || x.ID == enhancedProperties.AsaProductSuf)
                            && !x.TechDaten.Geloescht
                )
                .ToArrayAsync();

            return products.Select(x =>
            {
                return new ProductVersion(x);
            }).ToArray();
        }

        internal async Task<AuftraegeEnhancedProperties> CorrectAsaProductSettingsAsync(int projectId)
        {
            await using var db = ConnectionManager.NewDataContext("CorrectAsaProductSettingsAsync");

            var project = await db.Auftraege.AsNoTracking()
                .SingleAsync(x => x.ID == projectId);

            var enhancedProperties = AufträgeManager.GetEnhancedProperties(project);

            // Correction runs only if it has not been done before and at least one of the two
            // product settings is missing. Example: Corrected false, Sbb 12 and Suf null give
            // true, while Corrected false with both settings present gives false.
            var doCorrectProduct = !enhancedProperties.AsaProductsCorrected;
            doCorrectProduct = doCorrectProduct ? !enhancedProperties.AsaProductSuf.HasValue || !enhancedProperties.AsaProductSbb.HasValue : false;

            if (!doCorrectProduct)
            {
                return enhancedProperties;
            }

            //laod contingents
            var productVersions = await LoadAsaContingentsByOrderIdsAsync(projectId);

            // Delta contingents are ignored, and the remaining product versions are grouped by
            // product ID.
            var groups = productVersions.Where(x => !x.Properties.IsDelta).GroupBy(x => x.ProduktId, x => x.GetProductVersion())
                .ToArray();

            // A product qualifies when exactly one of its versions has SBB (or SUF) enabled;
            // SingleOrDefault returns null if none qualifies and throws if several do.
            var groupSbb = groups.SingleOrDefault(x => x.Count(y => y.IsSbbEnabled) == 1);
            var groupSuf = groups.SingleOrDefault(x => x.Count(y => y.IsSufEnabled) == 1);

            // Only missing settings are filled, so an existing choice is never replaced.
            if (groupSbb != null && !enhancedProperties.AsaProductSbb.HasValue) enhancedProperties.AsaProductSbb = groupSbb.Key;
            if (groupSuf != null && !enhancedProperties.AsaProductSuf.HasValue) enhancedProperties.AsaProductSuf = groupSuf.Key;

            // Marked as corrected even when no group was found, so later calls return early
            // instead of searching again.
            enhancedProperties.AsaProductsCorrected = true;

            // The first read was untracked, so the project is loaded again with tracking to let
            // SaveChangesAsync persist the new properties.
            project = await db.Auftraege.SingleAsync(x => x.ID == projectId);

            AufträgeManager.SetEnhancedProperties(project, enhancedProperties);

            await db.SaveChangesAsync();

            return enhancedProperties;
        }
    }

    public class ContingentDetailViewModel : Raldero.Components.UI.ViewModelBase
    {
        public ContingentDetailViewModel(
            decimal contingent, decimal contingentSbb, decimal contingentSuf, 
            decimal minQuotaPercent, decimal maxQuotaPercent
            )
        {
            Contingent = contingent;
            ContingentSbb = contingentSbb;
            ContingentSuf = contingentSuf;

            MinQuotaPercent = minQuotaPercent;
            MaxQuotaPercent = maxQuotaPercent;

            // Min and max values are derived only here, so changing the inputs later does not
            // update them.
            Calculate();
        }

        public decimal Contingent { get { return GetValue<decimal>(); } set { SetValue(value); } }
        public decimal ContingentSbb { get { return GetValue<decimal>(); } set { SetValue(value); } }
        public decimal ContingentSuf { get { return GetValue<decimal>(); } set { SetValue(value); } }

        public decimal MinContingent { get { return GetValue<decimal>(); } set { SetValue(value); } }
        public decimal MinContingentSbb { get { return GetValue<decimal>(); } set { SetValue(value); } }
        public decimal MinContingentSuf { get { return GetValue<decimal>(); } set { SetValue(value); } }

        public decimal MaxContingent { get { return GetValue<decimal>(); } set { SetValue(value); } }
        public decimal MaxContingentSbb { get { return GetValue<decimal>(); } set { SetValue(value); } }
        public decimal MaxContingentSuf { get { return GetValue<decimal>(); } set { SetValue(value); } }

        /// <summary>
        /// Reads the stored nullable value and, when it is null, falls back to UsedContingentSbb +
        /// UsedContingentSuf. For example, 3 and 4 give 7 until a value is set directly.
        /// </summary>
        public decimal UsedContingent { get { return GetValue<decimal?>().GetValueOrDefault(UsedContingentSbb + UsedContingentSuf); } set { SetValue(value); } }
        /// <summary>
        /// Raising a change for UsedContingent keeps bindings on the computed sum current when a
        /// part changes.
        /// </summary>
        public decimal UsedContingentSbb { get { return GetValue<decimal>(); } set { SetValue(value, () => RaisePropertyChanged("UsedContingent")); } }
        public decimal UsedContingentSuf { get { return GetValue<decimal>(); } set { SetValue(value, () => RaisePropertyChanged("UsedContingent")); } }

        public decimal MinQuotaPercent { get { return GetValue<decimal>(); } set { SetValue(value); } }
        public decimal MaxQuotaPercent { get { return GetValue<decimal>(); } set { SetValue(value); } }

        /// <summary>
        /// The quota percents act as fractions, and results round up to whole units. Contingent 10
        /// with MinQuotaPercent 0.85 gives 8.5, rounded up to 9; with MaxQuotaPercent 1.1 it gives
        /// 11.
        /// </summary>
        private void Calculate()
        {
            MinContingent = Math.Ceiling(Contingent * MinQuotaPercent);
            MinContingentSbb = Math.Ceiling(ContingentSbb * MinQuotaPercent);
            MinContingentSuf = Math.Ceiling(ContingentSuf * MinQuotaPercent);

            MaxContingent = Math.Ceiling(Contingent * MaxQuotaPercent);
            MaxContingentSbb = Math.Ceiling(ContingentSbb * MaxQuotaPercent);
            MaxContingentSuf = Math.Ceiling(ContingentSuf * MaxQuotaPercent);
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
