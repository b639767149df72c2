/*
 * Creates, loads, validates, copies and soft-deletes Leistungen entities, which stand for single
 * services, service groups and contingents, for participations (Teilnahmeverlauf) and orders.
 * Every Create* method ends in CreateLeistung(Leistungsart, ...), which checks the write
 * permission and returns an unsaved entity; the SbB and SuF variants first read the product IDs
 * from the order's enhanced properties through GetSufSbbOrderPropertiesAsync. The contingent
 * loaders share one base query and wrap each row in a view model built with the participation's
 * factor from MerkmaleManager. Deleting runs permission, transmission-status and month-freeze
 * checks, each shown to the user through Msg.Show, before the TechDaten flags are set. Only
 * CopyLeistungenGroups and DeleteAsync call SaveChanges themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Controls;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers.Auftrag;
using Priletra.life.Managers.Klassifizierung;
using Priletra.life.Managers.Permissions;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Managers
{
	using LeistungenPage = Priletra.life.Content.Doku.Leistungserfassung.LeistungenPage;
	/// <summary>
	/// Has no instance fields; the instance members are reached through the lazily created
	/// Instance, and the permission properties are evaluated again on every access.
	/// </summary>
	public class LeistungenManager
	{
        /// <summary>
        /// Reads the entity's enhanced properties through the shared PropertyManager;
        /// SetEnhancedProperties below serializes them back into Eigenschaften.
        /// </summary>
        public static Priletra.life.data.EnhancedProperties.LeistungEnhancedProperties GetEnhancedProperties(Leistungen Leistung)
            => PropertyManager.Instance.Deserialize<Priletra.life.data.EnhancedProperties.LeistungEnhancedProperties>(Leistung);

        // Like AufträgeManager.SetEnhancedProperties: the text is only assigned when it differs.
        public static void SetEnhancedProperties(Leistungen Leistung, Priletra.life.data.EnhancedProperties.LeistungEnhancedProperties Properties)
        {
            var NewValue = PropertyManager.Instance.Serialize(Properties);
            // CompareOrdinal treats two nulls as equal and compares character codes, so the
            // current culture has no effect on whether the assignment happens.
            if (String.CompareOrdinal(Leistung.Eigenschaften, NewValue) != 0)
                Leistung.Eigenschaften = NewValue;
        }

        /// <summary>
        /// The contingents of a participation (no place capacities, not deleted) and, with
        /// includeOrder, those of its order; contingents already bound to a group other than
        /// gruppeId are left out.
        /// </summary>
        public static async Task<Priletra.life.data.EntityClasses.Kontingente[]> GetKontigenteAsync(int tnvId, bool includeOrder, int? gruppeId)
        {
            // The context is disposed when the method returns, so the returned contingents are
            // detached and only Produkt, loaded through Include, is available as related data.
            await using var db = ConnectionManager.NewDataContext(nameof(GetKontigenteAsync));
            // When includeOrder is false, auftragId stays null and the order branch of the filter
            // below can never match; when it is true, SingleAsync throws if no Teilnahmeverlauf
            // row has this ID.
            var auftragId = includeOrder ? (await db.Teilnahmeverlauf.AsNoTracking().SingleAsync(x => x.ID == tnvId)).AuftragID : null;
            // bound is not run here; it stays an IQueryable and becomes a subquery of the
            // contingent query below. It holds the QuelleID of every non-deleted,
            // contingent-sourced Leistung of this participation except the row whose ID equals
            // gruppeId; with gruppeId null, no row is skipped.
            var bound = db.Leistungen.Where(x => x.TeilnahmeverlaufID == tnvId && x.Quelle == (int)LeistungserfassungQuellen.Kontingent && x.ID != gruppeId && x.TechDaten.Geloescht == false).Select(x => x.QuelleID);
            // The participation's own contingents and, when auftragId is set, the order's are
            // combined with OR inside one predicate; rows with AnzahlEinheit 2 and rows whose ID
            // appears in bound are left out.
            return await db.Kontingente.AsNoTracking().Include(x => x.Produkt)
                .Where(x => (x.TeilnahmeID == tnvId || auftragId != null && x.AuftragID == auftragId) && x.AnzahlEinheit != 2 && x.TechDaten.Geloescht == false && !bound.Contains(x.ID))
                .ToArrayAsync();
        }

        #region Constants

        /// <summary>
        /// Alternative spellings of one role name; the entry at index 1 of this array and of the
        /// two arrays below feeds DefaultLeistungserbringerRoles.
        /// </summary>
        internal static readonly string[] SozPädRoleNames = new[]
        {
            "Sozialpädagoge", "Sozialpädagogik", "Sozialpädagogin", "Sozialpädagoge/-in"
        };

        internal static readonly string[] AusbildungbegleiterRoleNames = new[]
        {
            "Ausbildungsbegleiter", "Ausbildungsbegleitung", "Ausbildungsbegleiterin", "Ausbildungsbegleiter/-in"
        };

        internal static readonly string[] AgKontaktRoleNames = new[]
        {
            "AG-Kontakt", "Arbeitgeberkontakt", "Arbeitgeber-Kontakt"
        };

        /// <summary>
        /// Takes index 1 of each array above, which gives "Sozialpädagogik",
        /// "Ausbildungsbegleitung" and "Arbeitgeberkontakt"; reordering those arrays changes these
        /// defaults.
        /// </summary>
        internal static readonly string[] DefaultLeistungserbringerRoles = new[]
        {
            SozPädRoleNames[1], AusbildungbegleiterRoleNames[1], AgKontaktRoleNames[1]
        };

        #endregion

        #region Singleton

        /// <summary>
        /// Set on the first read of Instance; the constructor refuses to run once it holds a value.
        /// </summary>
        private static LeistungenManager _Instance;
		internal static LeistungenManager Instance { get { return _Instance ?? (_Instance = new LeistungenManager()); } }

        public LeistungenManager()
        {
            // A direct new succeeds only while Instance has never been read, and that object is
            // not stored in _Instance, so Instance would still create a separate one later.
            if (_Instance != null)
            {
                throw new InvalidOperationException("This is a singleton class. Use Instance-Property instead.");
            }
        }
		#endregion

        #region Overridden to-be-used methods
        
        /// <summary>
        /// Shared base for the group and contingent loaders: applies the caller's predicate and
        /// orders by period start, then period end, then ID, so entries with equal periods still
        /// come back in a fixed order. Without useTracking the rows are detached, and edits to them
        /// are not saved by db.
        /// </summary>
        private IQueryable<Leistungen> GetLeistungenQuery(QlDataContext db, Expression<Func<Leistungen, bool>> wherePredicate, bool useTracking = false)
		{
            var query = (useTracking ? db.Leistungen : db.Leistungen.AsNoTracking())
                .Where(wherePredicate)
                .OrderBy(x => x.Zeitraum.Von)
                .ThenBy(x => x.Zeitraum.Bis)
                .ThenBy(x => x.ID);

            return query;
        }

        /// <summary>
        /// Opens its own context for one load and always returns untracked rows.
        /// </summary>
        private async Task<Leistungen[]> LoadTnLeistungsgruppenAsync(int tnvId, Expression<Func<Leistungen, bool>> wherePredicate)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(LoadTnLeistungsgruppenAsync));

            // Awaited inside the using scope, so the context stays alive until the query has run.
            return await LoadTnLeistungsgruppenAsync(db, tnvId, wherePredicate, false);
        }

        /// <summary>
        /// Adds a second Where to the caller's predicate (combined with AND) that keeps only
        /// non-deleted entries of this participation whose Art is Leistungsgruppe or Kontingent.
        /// </summary>
        public async Task<Leistungen[]> LoadTnLeistungsgruppenAsync(QlDataContext db, int tnvId, Expression<Func<Leistungen, bool>> wherePredicate, bool useTracking = false)
        {
            return await GetLeistungenQuery(db, wherePredicate, useTracking)
                .Where(x => x.TeilnahmeverlaufID.HasValue && x.TeilnahmeverlaufID == tnvId && x.TechDaten.Geloescht == false && (x.Art == (int)Leistungsart.Leistungsgruppe || x.Art == (int)Leistungsart.Kontingent))
                .ToArrayAsync();
        }

        #endregion

        #region Kontingente

        /// <summary>
        /// The context is used only to resolve the order's SbB product; the Leistung itself is
        /// built in memory and is not saved. If no SbB product is set, even after the correction
        /// attempt inside GetSufSbbOrderPropertiesAsync, an ArgumentNullException is thrown.
        /// </summary>
        public async Task<AsaFlexLeistungPersonViewModel> CreateTnSbbLeistungAsync(int tnvId, Leistungen template = null, Action<Leistungen> createOptions = null)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(CreateTnSbbLeistungAsync));

            var asaProps = await GetSufSbbOrderPropertiesAsync(db, tnvId);

            if (asaProps.AsaProductSbb is null)
            {
                throw new ArgumentNullException("Produkt", "Das Produkt für SbB wurde im Auftrag nicht hinterlegt.");
            }

            // IsSbb is set on the view model after creation; createOptions works on the entity and
            // cannot set it.
            var kontingent = CreateTnLeistung(tnvId, asaProps.AsaProductSbb.Value, template, createOptions);
            kontingent.IsSbb = true;
            return kontingent;
        }

        /// <summary>
        /// SuF counterpart of CreateTnSbbLeistungAsync: same lookup, it throws when AsaProductSuf
        /// is missing and it sets IsSuf instead of IsSbb.
        /// </summary>
        public async Task<AsaFlexLeistungPersonViewModel> CreateTnSufLeistungAsync(int tnvId, Leistungen template = null, Action<Leistungen> createOptions = null)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(CreateTnSufLeistungAsync));

            var asaProps = await GetSufSbbOrderPropertiesAsync(db, tnvId);

            if (asaProps.AsaProductSuf is null)
            {
                throw new ArgumentNullException("Produkt", "Das Produkt für SuF wurde im Auftrag nicht hinterlegt.");
            }

            var kontingent = CreateTnLeistung(tnvId, asaProps.AsaProductSuf.Value, template, createOptions);
            kontingent.IsSuf = true;
            return kontingent;
        }

        /// <summary>
        /// Builds a Leistung of Art Leistung for the participation and product, copied from
        /// template when one is given, and wraps it in a view model that carries the
        /// participation's factor.
        /// </summary>
        public AsaFlexLeistungPersonViewModel CreateTnLeistung(int tnvId, int productId, Leistungen template = null, Action<Leistungen> createOptions = null)
        {
            var newItem = CreateLeistung(template, x =>
            {
                x.TeilnahmeverlaufID = tnvId;
                x.ProduktId = productId;

                // Runs after TeilnahmeverlaufID and ProduktId are set, so the caller's options can
                // still override both.
                createOptions?.Invoke(x);
            });

            //
            //  Reset Leistungserbringer
            //

            if (template is not null)
            {
                // Only when copying from a template: the copied enhanced properties keep
                // everything except Leistungserbringer, which is cleared before being written back
                // to the new entity.
                var enhancedProps = newItem.EnhancedProps;
                enhancedProps.Leistungserbringer = null;

                PropertyManager.SetPropertyString(newItem, enhancedProps);
            }

            //
            //  Serialize LeistungsParameters
            //

            var UeFaktor = MerkmaleManager.GetUeFaktorTnv(tnvId);
            
            // The factor is read per call from MerkmaleManager for this participation and passed
            // to the view model through LeistungParameters.
            return new AsaFlexLeistungPersonViewModel(newItem, new LeistungParameters(UeFaktor));
        }

        /// <summary>
        /// Create new kontingent for EMAW
        /// </summary>
        public Task<AsaFlexTnKontingentViewModel> CreateEmawTnSbbKontingentAsync(int tnvId, Action<Leistungen> createOptions = null)
        {
            // Reuses the SbB contingent path and sets Art to 102 before the caller's options run,
            // so the caller can still change Art.
            return CreateTnSbbKontingentAsync(tnvId, x =>
            {
                x.Art = 102;

                createOptions?.Invoke(x);
            });
        }

        /// <summary>
        /// Create new kontingent for EMAW
        /// </summary>
        public Task<AsaFlexTnKontingentViewModel> CreateEmawTnSufKontingentAsync(int tnvId, Action<Leistungen> createOptions = null)
        {
            return CreateTnSufKontingentAsync(tnvId, x =>
            {
                x.Art = 102;

                createOptions?.Invoke(x);
            });
        }

        /// <summary>
        /// Create new kontingent for EMAW
        /// </summary>
        public Task<AsaFlexTnKontingentViewModel> CreateEmawTnUbKontingentAsync(int tnvId, Action<Leistungen> createOptions = null)
        {
            // Product-less variant: CreateTnKontingent is called with a null product and wrapped
            // in Task.FromResult, so a permission failure is thrown at once by the call itself,
            // not later from the returned task.
            return Task.FromResult(CreateTnKontingent(tnvId, null, x =>
            {
                x.Art = 102;

                createOptions?.Invoke(x);
            }));
        }

        /// <summary>
        /// Same order-product lookup as CreateTnSbbLeistungAsync, but it creates a group-type
        /// contingent through CreateTnKontingent instead of a Leistung.
        /// </summary>
        public async Task<AsaFlexTnKontingentViewModel> CreateTnSbbKontingentAsync(int tnvId, Action<Leistungen> createOptions = null)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(CreateTnSbbKontingentAsync));

            var asaProps = await GetSufSbbOrderPropertiesAsync(db, tnvId);

            if (asaProps.AsaProductSbb is null)
            {
                throw new ArgumentNullException("Produkt", "Das Produkt für SbB wurde im Auftrag nicht hinterlegt.");
            }

            return CreateTnKontingent(tnvId, asaProps.AsaProductSbb, createOptions);
        }

        public async Task<AsaFlexTnKontingentViewModel> CreateTnSufKontingentAsync(int tnvId, Action<Leistungen> createOptions = null)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(CreateTnSufKontingentAsync));

            var asaProps = await GetSufSbbOrderPropertiesAsync(db, tnvId);

            if (asaProps.AsaProductSuf is null)
            {
                throw new ArgumentNullException("Produkt", "Das Produkt für SuF wurde im Auftrag nicht hinterlegt.");
            }

            return CreateTnKontingent(tnvId, asaProps.AsaProductSuf, createOptions);
        }

        /// <summary>
        /// No order lookup is needed for the product-less contingent, so the result is computed
        /// synchronously and wrapped in a finished task.
        /// </summary>
        public Task<AsaFlexTnKontingentViewModel> CreateTnUbKontingentAsync(int tnvId, Action<Leistungen> createOptions = null)
        {
            return Task.FromResult(CreateTnKontingent(tnvId, null, createOptions));
        }

        /// <summary>
        /// Contingents are created as Leistungsgruppe entries without a template, so CreateLeistung
        /// gives them the current user as PersonID, an empty ZeitraumType and LbrAnzahl "-1",
        /// because a group does not count as absolute.
        /// </summary>
        public AsaFlexTnKontingentViewModel CreateTnKontingent(int tnvId, int? productId, Action<Leistungen> createOptions = null)
        {
            var newItem = CreateLeistungsgruppe(null, x =>
            {
                x.TeilnahmeverlaufID = tnvId;
                x.ProduktId = productId;

                createOptions?.Invoke(x);
            });
            var UeFaktor = MerkmaleManager.GetUeFaktorTnv(tnvId);

            return new AsaFlexTnKontingentViewModel(newItem, new LeistungParameters(UeFaktor));
        }

        /// <summary>
        /// Loads the stored contingent untracked and uses it as the template; its ID is non-zero,
        /// so the delta is linked to the existing root by ID. SingleAsync throws if no row has
        /// tnKontingentId.
        /// </summary>
        public async Task<AsaFlexTnKontingentDeltaViewModel> CreateTnKontingentDeltaAsync(int tnKontingentId, double deltaHours, double deltaAmount, Action<Leistungen> createOptions = null)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(CreateTnKontingentDeltaAsync));

            var original = await db.Leistungen.AsNoTracking().SingleAsync(x => x.ID == tnKontingentId);
            return CreateTnKontingentDelta(original, deltaHours, deltaAmount, createOptions); ;
        }

        /// <summary>
        /// Builds a new version of a contingent: a group-type copy of kontingent with new hours and
        /// amount, linked to the first version of the chain.
        /// </summary>
        public AsaFlexTnKontingentDeltaViewModel CreateTnKontingentDelta(Leistungen kontingent, double newHours, double newAmount, Action<Leistungen> createOptions = null)
        {
            // TeilnahmeverlaufID.Value throws InvalidOperationException when the contingent has no
            // participation.
            var UeFaktor = MerkmaleManager.GetUeFaktorTnv(kontingent.TeilnahmeverlaufID.Value);

            // CreateLeistungsgruppe copies the template's fields, including Zeitraum,
            // Eigenschaften and GruppeId, and then runs createOptions on the entity.
            var newItem = new AsaFlexTnKontingentDeltaViewModel(CreateLeistungsgruppe(kontingent, createOptions), new LeistungParameters(UeFaktor));

            // These values replace the copied ones outright; nothing here adds them to the
            // template's hours or amount.
            newItem.DauerWert = newHours;
            newItem.LbrAnzahlAbs = newAmount;

            //
            //  Set Root Id
            //

            if (kontingent.ID == 0)
            {
                //
                //  Delta item is new root
                //

                newItem.OriginalItem.OriginalLeistung = kontingent;
            }
            else
            {
                //
                //  Delta item is new child
                //

                newItem.OriginalLeistungId = kontingent.OriginalLeistungId ?? kontingent.ID;
            }

            // Root linking example: root ID 40 and a saved version 55 with OriginalLeistungId 40;
            // a delta of 55 gets 40 from the ?? operator, and a delta of 40 gets 40 from its own
            // ID. Every version therefore points at the first root. An unsaved root (ID 0) is
            // linked through the OriginalLeistung navigation instead, so the key is filled in when
            // both are saved together.
            return newItem;
        }

        /// <summary>
        /// The view-model flags and texts are copied after the entity-based delta is built, so they
        /// override what the new view model took from the entity.
        /// </summary>
        public AsaFlexTnKontingentDeltaViewModel CreateTnKontingentDelta(AsaFlexTnKontingentViewModel template, double newHours, double newAmount, Action<Leistungen> createOptions = null)
        {
            var newItem = CreateTnKontingentDelta(template.OriginalItem, newHours, newAmount);

            newItem.IsSbb = template.IsSbb;
            newItem.IsSuf = template.IsSuf;
            newItem.Bezeichnung = template.Bezeichnung;
            newItem.Gruppengröße = template.Gruppengröße;

            return newItem;
        }

        /// <summary>
        /// Appends a Deleted-state version built from the newest version of the chain, meaning the
        /// highest ID among the rows whose OriginalLeistungId equals rootId. The row is only added
        /// to db, so the caller must save. When no row points at rootId, nothing is added.
        /// </summary>
        public void RestoreKontingentDelta(QlDataContext db, int rootId)
        {
            var latestVersion = db.Leistungen.AsNoTracking().OrderByDescending(x => x.ID).FirstOrDefault(x => x.OriginalLeistungId == rootId);
            if (latestVersion is null) return;

            //
            //  Create DeletedDeltaItem-Version
            //

            var newItem = CreateTnKontingentDelta(latestVersion, latestVersion.Dauer.Wert ?? 0, double.Parse(latestVersion.LbrAnzahl));
            // latestVersion has a non-zero ID, so the new version again points at rootId. Hours
            // fall back to 0 when Dauer.Wert is null, while double.Parse throws on a null or
            // non-numeric LbrAnzahl.
            newItem.State = ContingentState.Deleted;
            // The event IDs are copied by hand because CreateLeistung's template copy does not
            // include EreignisIdIntial or EreignisIdReaktion.
            newItem.EreignisIdInitial = latestVersion.EreignisIdIntial;
            newItem.EreignisIdReaktion = latestVersion.EreignisIdReaktion;

            //
            //  Save Changes
            //

            newItem.WriteValues(newItem.OriginalItem);

            // Only the entity is added; the view model's state and event IDs reach it through the
            // WriteValues call just before.
            db.Leistungen.Add(newItem.OriginalItem);
        }

        /// <summary>
        /// Each of the three public lookups passes exactly one ID; the other two stay null, which
        /// switches those filters off.
        /// </summary>
        public Task<AsaFlexTnKontingentViewModel[]> GetTnKontingenteByCoSachIdAsync(QlDataContext db, int tnvId, Guid id, bool useTracking = false)
        {
            return GetTnKontingenteByEreignisIdsAsync(db, tnvId, null, null, id, useTracking);
        }

        public Task<AsaFlexTnKontingentViewModel[]> GetTnKontingenteByEreignisIdAsync(QlDataContext db, int tnvId, Guid id, bool useTracking = false)
        {
            return GetTnKontingenteByEreignisIdsAsync(db, tnvId, id, null, null, useTracking);
        }

        public Task<AsaFlexTnKontingentViewModel[]> GetTnKontingenteByEreignisIdReaktionAsync(QlDataContext db, int tnvId, Guid id, bool useTracking = false)
        {
            return GetTnKontingenteByEreignisIdsAsync(db, tnvId, null, id, null, useTracking);
        }

        /// <summary>
        /// A null ID turns its clause into true, so passing all three as null would return every
        /// group and contingent of the participation.
        /// </summary>
        private async Task<AsaFlexTnKontingentViewModel[]> GetTnKontingenteByEreignisIdsAsync(QlDataContext db, int tnvId, Guid? ereignisId, Guid? ereignisReaktion, Guid? cosachId, bool useTracking = false)
        {
            //
            //  Get data from current And upper level
            //

            var entries = await LoadTnLeistungsgruppenAsync(db, tnvId, x => ((ereignisId == null) || (x.EreignisIdIntial == ereignisId)) && ((ereignisReaktion == null) || (x.EreignisIdReaktion == ereignisReaktion)) && ((cosachId == null) || (x.CoSachId == cosachId)), useTracking);

            //
            //  Cast to viewmodels
            //

            var UeFaktor = MerkmaleManager.GetUeFaktorTnv(tnvId);

            // The factor is read once per call, but each view model gets its own
            // LeistungParameters instance.
            return entries.Select(x => new AsaFlexTnKontingentViewModel(x, new LeistungParameters(UeFaktor))).ToArray();
        }

        /// <summary>
        /// A given orderId skips the participation-to-order lookup. The product must be resolvable,
        /// or ArgumentNullException is thrown before any contingent is loaded.
        /// </summary>
        public async Task<AsaFlexTnKontingentViewModel[]> GetTnSufKontingenteAsync(int tnvId, int? orderId = null)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(GetTnSufKontingenteAsync));

            var asaProps = await GetSufSbbOrderPropertiesAsync(db, tnvId, orderId);

            if (asaProps.AsaProductSuf is null)
            {
                throw new ArgumentNullException("Produkt", "Das Produkt für SuF wurde im Auftrag nicht hinterlegt.");
            }

            // isSbb false marks the results as SuF; the product query runs on the second context
            // opened inside GetTnKontingenteByProductIdAsync.
            return await GetTnKontingenteByProductIdAsync(tnvId, asaProps.AsaProductSuf, false);
        }

        public async Task<AsaFlexTnKontingentViewModel[]> GetTnSbbKontingenteAsync(int tnvId, int? orderId = null)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(GetTnSbbKontingenteAsync));

            var asaProps = await GetSufSbbOrderPropertiesAsync(db, tnvId, orderId);

            if (asaProps.AsaProductSbb is null)
            {
                throw new ArgumentNullException("Produkt", "Das Produkt für SbB wurde im Auftrag nicht hinterlegt.");
            }
            
            return await GetTnKontingenteByProductIdAsync(tnvId, asaProps.AsaProductSbb, true);
        }

        /// <summary>
        /// Loads the participation's groups and contingents that have no product and wraps them
        /// without an SbB or SuF flag.
        /// </summary>
        public async Task<AsaFlexTnKontingentViewModel[]> GetTnUbKontingenteAsync(int tnvId, int? orderId = null)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(GetTnUbKontingenteAsync));

            //
            //  Get data from current And upper level
            //

            var entries = await LoadTnLeistungsgruppenAsync(tnvId, x => x.ProduktId == null);

            //
            //  Cast to viewmodels
            //

            var UeFaktor = MerkmaleManager.GetUeFaktorTnv(tnvId);

            return entries.Select(x => new AsaFlexTnKontingentViewModel(x, new LeistungParameters(UeFaktor))).ToArray();
        }

        /// <summary>
        /// A null productId matches entries without a product, because EF Core translates == null
        /// to IS NULL. isSbb decides the flags: true sets IsSbb, false sets IsSuf, and null sets
        /// neither.
        /// </summary>
        public async Task<AsaFlexTnKontingentViewModel[]> GetTnKontingenteByProductIdAsync(int tnvId, int? productId, bool? isSbb = null)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(GetTnKontingenteByProductIdAsync));

            //
            //  Get data from current And upper level
            //

            var entries = await LoadTnLeistungsgruppenAsync(tnvId, x => x.ProduktId == productId);

            //
            //  Cast to viewmodels
            //

            var UeFaktor = MerkmaleManager.GetUeFaktorTnv(tnvId);

            // isSbb == false and isSbb == true are both false for null, which is how a null isSbb
            // leaves both flags false.
            return entries.Select(x => new AsaFlexTnKontingentViewModel(x, new LeistungParameters(UeFaktor)) { IsSuf = isSbb == false, IsSbb = isSbb == true }).ToArray();
        }

        /// <summary>
        /// Returns the enhanced properties of the participation's order, or of orderId when given,
        /// and tries a correction when an SbB or SuF product is missing.
        /// </summary>
        internal static async Task<AuftraegeEnhancedProperties> GetSufSbbOrderPropertiesAsync(QlDataContext db, int tnvId, int? orderId = null)
        {
            //
            //  Get Order-ID by TNV-Id if it is not available
            //

            if (orderId is null)
            {
                // SingleAsync throws if the participation does not exist. If the participation has
                // no order, orderId stays null, the order query below matches no row and its
                // SingleAsync throws.
                orderId = await db.Teilnahmeverlauf.AsNoTracking()
                    .Where(x => x.ID == tnvId)
                    .Select(x => x.AuftragID)
                    .SingleAsync();
            }

            //
            //  Get EnhancedProperties
            //

            var asaProps = AufträgeManager.GetEnhancedProperties(await db.Auftraege.AsNoTracking()
                .Where(x => x.ID == orderId)
                .SingleAsync());

            //
            //  SuF und/oder SbB Products are null, so try to recover this setting from KEV
            //  if the order had corrected Asa properties.
            //

            if (!asaProps.AsaProductsCorrected && (asaProps.AsaProductSbb is null || asaProps.AsaProductSuf is null))
            {
                // Runs only when the order is not yet marked as corrected and at least one product
                // is missing. The returned properties replace asaProps entirely, so a product can
                // still be null afterwards and the callers then throw.
                asaProps = await Kontingente.KontingentManager.Instance.CorrectAsaProductSettingsAsync(orderId.Value);
            }

            return asaProps;
        }

        /// <summary>
        /// Returns an invalid result when any other contingent of the same product overlaps
        /// kontingent's period; without allKontingente, the list is loaded from the database.
        /// </summary>
        public async Task<ValidationResult> ValidateTnKontingentAsync(AsaFlexTnKontingentViewModel kontingent, AsaFlexTnKontingentViewModel[] allKontingente = null)
        {
            //
            //  If all Kontingente are not given, try to get them from the database
            //

            if (allKontingente == null)
            {
                // The loaded list contains every non-deleted group and contingent of the
                // participation with the same product, including kontingent itself when it is
                // saved, which is why the own Id is filtered out next.
                allKontingente = await GetTnKontingenteByProductIdAsync(kontingent.Teilnahme.ID, kontingent.ProduktId);
            }

            //
            //  Exclude the own Kontingent
            //

            allKontingente = allKontingente.Where(x => x.Id != kontingent.Id).ToArray();

            //
            //  Check if any other kontingent has intersecting dates
            //

            if (allKontingente.Any(x => (x.Zeitraum.Von == null && x.Zeitraum.Bis == null) || (x.Zeitraum.Von ?? DateTime.MinValue) < (kontingent.Zeitraum.Bis ?? DateTime.MaxValue) && (kontingent.Zeitraum.Von ?? DateTime.MinValue) < (x.Zeitraum.Bis ?? DateTime.MaxValue)))
            {
                // An open bound counts as MinValue or MaxValue, and another entry with both bounds
                // null always conflicts. The comparisons are strict: 01.01–31.01 against a new
                // 31.01–28.02 gives 31.01 < 31.01, which is false, so there is no conflict.
                // Against 15.01–15.02 both tests pass and the result is invalid.
                return new ValidationResult(false, $"Ein Kontingent für den Zeitraum {kontingent.Zeitraum} existiert bereits oder überschneidet sich mit dem eines anderen Kontingents.");
            }

            return ValidationResult.ValidResult;
        }

        /// <summary>
        /// Adapts view models to their entities so both overloads share one generator.
        /// </summary>
        public Leistungen[] GenerateVirtualKontingents(int tnvId, int? productId, ZeitraumType zeitraum, AsaFlexTnKontingentViewModel[] existingKontingents)
        {
            return GenerateVirtualKontingents(tnvId, productId, zeitraum, existingKontingents.Select(x => x.OriginalItem).ToArray());
        }

        /// <summary>
        /// Splits zeitraum into month-sized virtual contingents in memory and skips months that
        /// already hold one; none of the results is saved. Von and Bis must both be set, or .Value
        /// throws.
        /// </summary>
        public Leistungen[] GenerateVirtualKontingents(int tnvId, int? productId, ZeitraumType zeitraum, Leistungen[] existingKontingents)
        {
            var list = new List<Leistungen>();

            //
            //  Generate the virtual kontingents. The first and last virtual kontingent might not fit into a monthly span,
            //  so consider that in this method.
            //

            var start = zeitraum.Von!.Value;

            // virtEnd is the first day of the last month. Example: Von 15.03 and Bis 20.05 give
            // virtEnd 01.05 and the entries 15.03–31.03, 01.04–30.04 and, after the loop,
            // 01.05–20.05.
            var virtEnd = Raldero.Infrastructure.DateTimeHelper.FirstDayInMonth(zeitraum.Bis!.Value);
            var virtStart = start;

            do
            {
                // Before the last month the end is left null, so the month's last day is used; if
                // the loop is already at or past virtEnd, as when Von and Bis lie in the same
                // month, Bis ends the entry.
                EnsureVirtualKontingent(tnvId, productId, list, existingKontingents, virtStart, virtStart < virtEnd ? (DateTime?)null : zeitraum.Bis!.Value);

                // A start in mid-month is first moved back to the 1st, so every later step starts
                // on the first of a month: 15.03 becomes 01.04.
                virtStart = (virtStart.Day == 1 ? virtStart : DateTimeHelper.FirstDayInMonth(virtStart)).AddMonths(1);
            } while (virtStart < virtEnd);

            //
            //  Ensure last element
            //

            if (start != virtEnd)
            {
                // Same-month case: Von 05.03 and Bis 20.03 give 05.03–20.03 in the loop; this call
                // then tries 01.03–20.03, which intersects that entry and is skipped. With Von
                // 01.03, start equals virtEnd and this call is not made.
                EnsureVirtualKontingent(tnvId, productId, list, existingKontingents, virtEnd, zeitraum.Bis!.Value);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Adds one virtual group-type entry for the given span unless something already covers
        /// part of it.
        /// </summary>
        private void EnsureVirtualKontingent(int tnvId, int? productId, List<Leistungen> virtualKontingents, Leistungen[] existingKontingents, DateTime newStartDate, DateTime? endDate = null)
        {
            var newEndDate = endDate ?? newStartDate.LastDayInMonth();

            // Already generated entries are checked too, so a later call cannot duplicate one. A
            // month that overlaps an existing contingent even partly is left out as a whole, not
            // trimmed.
            if (existingKontingents.Concat(virtualKontingents).Any(x => x.Zeitraum.Intersect(new ZeitraumType(newStartDate, newEndDate))))
            {
                return;
            }

            // Goes through CreateLeistungsgruppe, so the write-permission check applies to virtual
            // entries as well; the name is built from the period.
            var item = CreateLeistungsgruppe(null, x =>
            {
                x.TeilnahmeverlaufID = tnvId;
                x.ProduktId = productId;
                x.Zeitraum = new ZeitraumType(newStartDate, newEndDate);
                x.Bezeichnung = AsaHelper.GenerateTnContingentName(x.Zeitraum);
            });

            virtualKontingents.Add(item);
        }

        #endregion

        #region Default Methods

        /// <summary>
        /// Central factory: throws PermissionException without write permission and returns an
        /// unsaved entity. Art always comes from the parameter, never from template.
        /// </summary>
        public Leistungen CreateLeistung(Leistungsart art, Leistungen template = null, Action<Leistungen> createOptions = null)
        {
            if (!CanWrite)
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Erstellen einer Leistung bze. Leistungsgruppe.");
            }

            // Leistung and RehaLeistung start with LbrAnzahl "1", every other Art with "-1". In
            // both branches only RehaLeistung gets LbrStatus.Created; all others get None. The
            // template branch copies Zeitraum and Dauer into new instances and does not copy the
            // ID, Quelle or TechDaten.
            var isAnzahlAbsolute = art == Leistungsart.Leistung || art == Leistungsart.RehaLeistung;

            //
            //  Create new Leistung
            //

            var item = (template != null) ? new Leistungen
            {
                Art = (int)art,
                PersonID = template.PersonID,
                Zeitraum = new ZeitraumType(template.Zeitraum),
                Dauer = new RelativerZeitraumType(template.Dauer),
                LbrAnzahl = template.LbrAnzahl,
                LbrArt = template.LbrArt,
                LbrCode = template.LbrCode,
                LbrDauer = template.LbrDauer,
                Bemerkungen = template.Bemerkungen,
                TeilnahmeverlaufID = template.TeilnahmeverlaufID,
                ProduktId = template.ProduktId,
                Bezeichnung = template.Bezeichnung,
                GruppeId = template.GruppeId,
                Eigenschaften = template.Eigenschaften,
                LbrÜbermittlungStatus = art == Leistungsart.RehaLeistung ? (int)Raldero.Types.Enums.LbrStatus.Created : (int)Raldero.Types.Enums.LbrStatus.None
            } : new Leistungen
            {
                Art = (int)art,
                PersonID = MainModule.ActUser.UserId,
                Zeitraum = new ZeitraumType(),
                LbrAnzahl = (isAnzahlAbsolute ? 1 : -1).ToString(),
                LbrÜbermittlungStatus = art == Leistungsart.RehaLeistung ? (int)Raldero.Types.Enums.LbrStatus.Created : (int)Raldero.Types.Enums.LbrStatus.None
            };

            // Runs last, so caller options override both the defaults and the values copied from
            // the template.
            createOptions?.Invoke(item);

            return item;
        }

        public Leistungen CreateLeistungsgruppe(Leistungen template = null, Action<Leistungen> createOptions = null)
        {
            return CreateLeistung(Leistungsart.Leistungsgruppe, template, createOptions);
        }

        /// <summary>
        /// The overload without an Art creates Art Leistung; CreateTnLeistung relies on it.
        /// </summary>
        public Leistungen CreateLeistung(Leistungen template = null, Action<Leistungen> createOptions = null)
        {
            return CreateLeistung(Leistungsart.Leistung, template, createOptions);
        }

        public Leistungen CreateRehaLeistung(Leistungen template = null, Action<Leistungen> createOptions = null)
        {
            return CreateLeistung(Leistungsart.RehaLeistung, template, createOptions);
        }

        /// <summary>
        /// Copies content fields only. TeilnahmeverlaufID, GruppeId, Quelle, TechDaten and the
        /// transmission status keep their defaults, and unlike CreateLeistung no permission is
        /// checked. ApplyLeistungsgruppe sets the participation afterwards.
        /// </summary>
        public Leistungen Duplicate(Leistungen Leistung)
        {
            return new Leistungen
            {
                Art = Leistung.Art,
                Bemerkungen = Leistung.Bemerkungen,
                Bezeichnung = Leistung.Bezeichnung,
                Dauer = new RelativerZeitraumType(Leistung.Dauer),
                Eigenschaften = Leistung.Eigenschaften,
                LbrAnzahl = Leistung.LbrAnzahl,
                LbrArt = Leistung.LbrArt,
                LbrCode = Leistung.LbrCode,
                LbrDauer = Leistung.LbrDauer,
                ProduktId = Leistung.ProduktId,
                PersonID = Leistung.PersonID,
                Zeitraum = new ZeitraumType(Leistung.Zeitraum)
            };
        }

        /// <summary>
        /// Brings the same fields that Duplicate copies from source into target, assigning a field
        /// only when it differs. The target's IDs, participation, group and TechDaten are left
        /// alone.
        /// </summary>
        internal void SynchronizeValues(Leistungen TargetLeistung, Leistungen SourceLeistung)
        {
            if (!Equals(TargetLeistung.Art, SourceLeistung.Art)) TargetLeistung.Art = SourceLeistung.Art;
            if (!Equals(TargetLeistung.Bemerkungen, SourceLeistung.Bemerkungen)) TargetLeistung.Bemerkungen = SourceLeistung.Bemerkungen;
            if (!Equals(TargetLeistung.Bezeichnung, SourceLeistung.Bezeichnung)) TargetLeistung.Bezeichnung = SourceLeistung.Bezeichnung;

            // Both Dauer objects must be non-null; the target keeps its own Dauer instance, and
            // only Wert and Einheit change.
            if (!Equals(TargetLeistung.Dauer.Wert, SourceLeistung.Dauer.Wert)) TargetLeistung.Dauer.Wert = SourceLeistung.Dauer.Wert;
            if (!Equals(TargetLeistung.Dauer.Einheit, SourceLeistung.Dauer.Einheit)) TargetLeistung.Dauer.Einheit = SourceLeistung.Dauer.Einheit;

            if (!Equals(TargetLeistung.Eigenschaften, SourceLeistung.Eigenschaften)) TargetLeistung.Eigenschaften = SourceLeistung.Eigenschaften;

            if (!Equals(TargetLeistung.LbrAnzahl, SourceLeistung.LbrAnzahl)) TargetLeistung.LbrAnzahl = SourceLeistung.LbrAnzahl;
            if (!Equals(TargetLeistung.LbrArt, SourceLeistung.LbrArt)) TargetLeistung.LbrArt = SourceLeistung.LbrArt;
            if (!Equals(TargetLeistung.LbrCode, SourceLeistung.LbrCode)) TargetLeistung.LbrCode = SourceLeistung.LbrCode;
            if (!Equals(TargetLeistung.LbrDauer, SourceLeistung.LbrDauer)) TargetLeistung.LbrDauer = SourceLeistung.LbrDauer;

            if (!Equals(TargetLeistung.ProduktId, SourceLeistung.ProduktId)) TargetLeistung.ProduktId = SourceLeistung.ProduktId;
            if (!Equals(TargetLeistung.PersonID, SourceLeistung.PersonID)) TargetLeistung.PersonID = SourceLeistung.PersonID;

            // Equals here uses ZeitraumType's own equality, or reference equality if it defines
            // none; on a difference the target gets a new copy, not the source instance.
            if (!Equals(TargetLeistung.Zeitraum, SourceLeistung.Zeitraum)) TargetLeistung.Zeitraum = new ZeitraumType(SourceLeistung.Zeitraum);
        }

        /// <summary>
        /// Attaches TargetLeistung to a group of the participation whose Bezeichnung matches
        /// Leistungsgruppe. It looks first in the database, then in the caller's pending NewGroups,
        /// and otherwise creates a new group; saving stays with the caller.
        /// </summary>
        public Leistungen ApplyLeistungsgruppe(QlDataContext db,
                                                int TeilnahmeverlaufId,
                                                Leistungen Leistungsgruppe,
                                                Leistungen TargetLeistung,
                                                List<Leistungen> NewGroups,
                                                DateTime? ReferenceDate)
        {
            //
            //  First try to find an existing group with same name at the referenced date
            //

            var NewGroup = (from x in db.Leistungen.Where(x => x.TeilnahmeverlaufID.HasValue && x.TeilnahmeverlaufID.Value == TeilnahmeverlaufId && x.Bezeichnung == Leistungsgruppe.Bezeichnung && x.TechDaten.Geloescht == false).OrderBy(x => x.Zeitraum.Von).ToArray()
                            where !ReferenceDate.HasValue || (x.Zeitraum.Von <= ReferenceDate.Value.Date && ReferenceDate.Value.Date < x.Zeitraum.Bis)
                            select x).FirstOrDefault();

            // The date filter runs in memory after ToArray and uses [Von, Bis). With ReferenceDate
            // 10.03, a group spanning 01.03–01.04 matches, while a group with a null Von or Bis
            // never matches, because lifted comparisons with null are false. Without
            // ReferenceDate, the earliest group by Von wins.
            if (NewGroup == null)
            {
                //
                //  The target group does not exist, so try to get one from our pending list of new entities to be saved.
                //

                NewGroup = (from x in NewGroups.OrderBy(x => x.Zeitraum.Von)
                            where x.TeilnahmeverlaufID.HasValue && x.TeilnahmeverlaufID.Value == TeilnahmeverlaufId && x.Bezeichnung == Leistungsgruppe.Bezeichnung && !x.TechDaten.Geloescht
                            && (!ReferenceDate.HasValue || (x.Zeitraum.Von <= ReferenceDate.Value.Date && ReferenceDate.Value.Date < x.Zeitraum.Bis))
                            select x).FirstOrDefault();

                //
                //  No existing group found so create one since the group is required for a new leistung
                //

                if (NewGroup == null)
                {
                    // The new group is a content copy of Leistungsgruppe, moved to this
                    // participation and collected in NewGroups, so a later call for the same name
                    // and date finds it instead of creating another.
                    NewGroup = Duplicate(Leistungsgruppe);
                    NewGroup.TeilnahmeverlaufID = TeilnahmeverlaufId;

                    NewGroups.Add(NewGroup);
                }

                // A pending group has no ID yet, so the link is made through the navigation
                // property and the key is filled in when everything is saved.
                TargetLeistung.Gruppe = NewGroup;
            }
            else
            {
                // An existing group is linked by ID only; its entity, loaded by this query, is not
                // attached to TargetLeistung.
                TargetLeistung.GruppeId = NewGroup.ID;
            }

            return TargetLeistung;
        }

        /// <summary>
        /// Copies the group hierarchy above each given first-level source group into every target
        /// participation and reuses groups that already exist there. It returns, per target, the
        /// mapping from the source first-level group ID to the target group ID.
        /// </summary>
        public List<LeistungGroupIdTranslation> CopyLeistungenGroups(IEnumerable<int> sourceTnvIds, IEnumerable<int> targetTnvIds, IEnumerable<int> sourceFirstLevelGroupIds, QlDataContext db)
        {
            //
            //  Get all source groups
            //

            var sourceGroups = db.Leistungen.AsNoTracking()
                .Where(x => x.Art == (int)Leistungsart.Leistungsgruppe && x.TeilnahmeverlaufID.HasValue && sourceTnvIds.Contains(x.TeilnahmeverlaufID.Value) && x.TechDaten.Geloescht == false)
                .ToArray();

            //
            //  Compose simplified &  optimized "GroupTree" for better far better performance in copy process. For this we iterate the Source first level groups
            //  and try to find all parent groups and store them in the grouptree Dictionary, that is later passed to the copy method.
            //

            var sourceGroupTrees = new Dictionary<int, List<Leistungen>>();
            // Each tree is a list from the first-level group upward: index 0 is the group itself
            // and the last element is the top-most ancestor, for example [A, B, C] when A sits in
            // B and B in C.
            foreach (var sourceGrp in sourceGroups.Where(x => sourceFirstLevelGroupIds.Contains(x.ID)).ToArray())
            {
                sourceGroupTrees.Add(sourceGrp.ID, new List<Leistungen>(new[] { sourceGrp }));
                RecursiveAddParentGroups(sourceGrp, sourceGroups, sourceGroupTrees[sourceGrp.ID]);
            }

            //
            //  Perform copy action, we do this one time for each target tnv
            //

            var idTranslations = new List<LeistungGroupIdTranslation>();

            // Holds only the lowest copy of each tree; its parents are reached through Gruppe
            // navigations.
            var createdCopies = new List<Tuple<int, Leistungen>>();

            // Every target participation is handled against every tree, but all copies are saved
            // together once after both loops.
            foreach (var TnvId in targetTnvIds)
            {
                //
                //  Iterate all first level source groups
                //

                foreach (var lvl1gp in sourceGroupTrees)
                {
                    //
                    //  Iterate all sub groups
                    //

                    var simpleGroupTree = new List<(Leistungen orig, Leistungen copy)>();

                    // A target group counts as the same when Art, participation, Bezeichnung and
                    // both period bounds match, with null matching null. Each lookup queries the
                    // database directly, so copies still pending in this run are not seen.
                    foreach (var Grp in lvl1gp.Value)
                    {
                        //
                        //  Search simple group tree item by agrument values
                        //

                        var simpleTreeItem = (from grp in db.Leistungen.AsNoTracking() where grp.Art == (int)Leistungsart.Leistungsgruppe && grp.TeilnahmeverlaufID.HasValue && grp.TeilnahmeverlaufID == TnvId && grp.Bezeichnung == Grp.Bezeichnung && ((!grp.Zeitraum.Von.HasValue && !Grp.Zeitraum.Von.HasValue) || (grp.Zeitraum.Von.HasValue && Grp.Zeitraum.Von.HasValue && grp.Zeitraum.Von == Grp.Zeitraum.Von)) && ((!grp.Zeitraum.Bis.HasValue && !Grp.Zeitraum.Bis.HasValue) || (grp.Zeitraum.Bis.HasValue && Grp.Zeitraum.Bis.HasValue && grp.Zeitraum.Bis == Grp.Zeitraum.Bis)) && !grp.TechDaten.Geloescht select grp).FirstOrDefault();

                        // The copy slot is null when the target lacks this group.
                        simpleGroupTree.Add((Grp, simpleTreeItem));
                    }

                    //
                    //  If all groups were found, we don't need to copy; store the ids for later replacement
                    //

                    if (simpleGroupTree.All(x => x.copy is not null))
                    {
                        // Index 0 is the first-level group, so the mapping goes from the source
                        // first-level ID to its existing target counterpart.
                        var original = simpleGroupTree[0];
                        idTranslations.Add(new LeistungGroupIdTranslation(TnvId, original.orig.ID, original.copy.ID));
                        continue;
                    }

                    //
                    //  Not all groups were in target, try to copy the others
                    //

                    var lastFoundIdx = -1;
                    Leistungen lastFound = null;
                    // Scans from the top of the tree and stops at the highest ancestor that exists
                    // in the target; the groups below it are the ones to copy.
                    for (var i = simpleGroupTree.Count - 1; i >= 0; i--)
                    {
                        if (simpleGroupTree[i].copy is null) continue;

                        lastFoundIdx = i;
                        lastFound = simpleGroupTree[i].copy;

                        break;
                    }


                    //  
                    //  Search all source groups up to the element that was found and create if missconfigured; also add them to the new copies pending to be created collection,
                    //  to ensure the hierarchy is OK; also ensure any entries are saved if a new group is copied.
                    //

                    var toRemainingGroups = (lastFoundIdx == -1 ? lvl1gp.Value.ToArray() : lvl1gp.Value.Take(lastFoundIdx).ToArray()).Reverse().ToArray();

                    var currentGroup = (Leistungen)null;  //  The current group to be used as a parent
                    var currentGroupId = lastFound?.ID;   //  The current group id of the next copy to be used as the id to which the new entry will be assigned -only if currentGroup is null

                    // toRemainingGroups runs top-down. For [A, B, C] with only C in the target, it
                    // holds [B, A]: B's copy gets GruppeId = C.ID, A's copy gets Gruppe = B's
                    // copy. With no match at all, the whole tree is copied and the top copy has no
                    // parent.
                    foreach (var rmGrp in toRemainingGroups)
                    {
                        //
                        //  Check if we also need to copy related entries in EnhancedProps-Leistungserbringer
                        //

                        var copyLeistungserbringer = true;

                        //
                        //  Default cloning operation
                        //

                        var item = (Leistungen)TeilnahmeManager.CopyTnEntity(new[] { "EnhancedProps.GutscheinId" }, db, rmGrp, TnvId, typeof(Leistungen), ref copyLeistungserbringer);

                        //
                        //  Assign parent
                        //

                        if (currentGroup is not null)
                        {
                            // The previous copy has no ID yet, so the parent is linked through the
                            // navigation property.
                            item.Gruppe = currentGroup;
                        }
                        else if (currentGroupId.HasValue)
                        {
                            // Only the first copy in the chain can reach this branch; it hangs
                            // under the existing target group found above.
                            item.GruppeId = currentGroupId.Value;
                        }

                        //
                        //  Set the item for reference
                        //

                        currentGroup = item;
                    }

                    // After the loop, currentGroup is the copy of the first-level group, the
                    // lowest in the chain.
                    if (currentGroup is not null)
                    {
                        createdCopies.Add(new Tuple<int, Leistungen>(lvl1gp.Value.First().ID, currentGroup));
                    }
                }
            }

            //
            //  Save changes because we need the ids of the new copied entries in a new copy action chain
            //

            if (createdCopies.Any())
            {
                // Adding the lowest copy also brings in its parent copies through the Gruppe
                // navigations, since EF Core tracks the graph reachable from an added entity.
                foreach (var newGrp in createdCopies) db.Leistungen.Add(newGrp.Item2);

                // The new IDs are needed for the mapping below, so the save cannot be deferred to
                // the caller.
                db.SaveChanges();

                foreach (var created in createdCopies)
                {
                    // The participation is read from the saved copy, which CopyTnEntity produced
                    // for TnvId.
                    idTranslations.Add(new LeistungGroupIdTranslation(created.Item2.TeilnahmeverlaufID ?? 0, created.Item1, created.Item2.ID));
                }
            }

            return idTranslations;
        }

        /// <summary>
        /// Appends the ancestors of Group in order from parent up to the root; the recursion ends
        /// at a group without GruppeId.
        /// </summary>
        private void RecursiveAddParentGroups(Leistungen Group, Leistungen[] AllGroups, List<Leistungen> GroupTree)
        {
            if (Group.GruppeId.HasValue)
            {
                // Single throws when the parent is not among AllGroups, for example when it is
                // deleted or belongs to another participation, and also when the ID occurs twice.
                var parentGroup = AllGroups.Single(x => x.ID == Group.GruppeId.Value);

                GroupTree.Add(parentGroup);
                RecursiveAddParentGroups(parentGroup, AllGroups, GroupTree);
            }
        }

        /// <summary>
        /// Asks the user before linked entries are deleted. It returns false after showing a
        /// message when delete permission, the transmission status or the freeze rule forbids it,
        /// and when the user does not confirm.
        /// </summary>
        public bool CanDeleteLinked(Leistungen[] Entries)
        {
            var IsMultipleDeletion = Entries.Count() > 1;

            var DeleteTitle = IsMultipleDeletion ? "Leistungen löschen" : "Leistung löschen";

            if (!CanDelete)
            {
                Msg.Show(DeleteTitle, DeleteTitle, "Sie besitzen nicht die erforderliche Berechtigung zum Löschen einer Leistung.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Stop);
                return false;
            }

            var DeleteType = IsMultipleDeletion ? "verknüpfte Leistungen" : "verknüpfte Leistung";

            //
            //  Check if any entry is LBR-transmitted, otherwise deletion is not allowed
            //

            if (!CheckLbrDeletability(Entries, IsMultipleDeletion, DeleteTitle, DeleteType))
            {
                return false;
            }
            if (!CheckFrozenDeletability(Entries, IsMultipleDeletion, DeleteTitle, DeleteType))
            {
                return false;
            }

            var msg = IsMultipleDeletion ? "Es gibt zu diesen Einträgen verknüpfte Leistungen. Wenn Sie fortfahren, werden die verknüpften Leistungen ebenfalls gelöscht. Wollen Sie fortfahren?" : "Es gibt zu diesem Eintrag eine verknüpfte Leistung. Wenn Sie fortfahren, wird die verknüpfte Leistung ebenfalls gelöscht. Wollen Sie fortfahren?";

            // Only an explicit Yes continues; closing the dialog in any other way counts as No.
            if (Msg.Show(DeleteTitle, DeleteTitle, msg + "<br/><br/>Der Vorgang wird abgebrochen, wenn diese Frage verneint wird.", MsgButtons.YesNo, MsgIcons.Question) != MsgResult.Yes) return false;

            return true;
        }

        /// <summary>
        /// Marks the entries as deleted in memory through TechDaten.DeletedNow and saves nothing;
        /// unlike DeleteAsync, group assignments are not cleared.
        /// </summary>
        public DeleteLinkedLeistungResult DeleteLinked(Leistungen[] Entries)
        {
            var canDelete = CanDeleteLinked(Entries);
            var rs = new DeleteLinkedLeistungResult();

            if (canDelete)
            {
                foreach (var entry in Entries)
                {
                    // The flags reach the database only when the caller saves a context that
                    // tracks these entries.
                    entry.TechDaten.DeletedNow();
                }

                rs.CanDelete = true;
                rs.SuccessfulDeleted = true;

                return rs;
            }

            // On refusal only CanDelete is set to false; SuccessfulDeleted keeps its default.
            rs.CanDelete = false;

            return rs;
        }

        /// <summary>
        /// Soft-deletes entries after permission, transmission-status and freeze checks and a
        /// confirmation. Missing permission throws rather than showing a message. Entries must be
        /// tracked by db, or their delete flags are not saved by the SaveChangesAsync below.
        /// </summary>
        public async Task<bool> DeleteAsync(QlDataContext db, params Leistungen[] Entries)
        {
            if (!CanDelete)
            {
                throw new Managers.Permissions.PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Löschen einer Leistung.");
            }

            // Groups are gathered first because their members must lose their GruppeId before the
            // groups are marked deleted.
            var Groups = Entries.Where(x => x.Art == (int)Leistungsart.Leistungsgruppe).ToArray();
            var HasGroups = Groups.Any();

            IEnumerable<Leistungen> AssociatedItems = null;

            if (HasGroups)
            {
                var GroupIds = Groups.Select(x => x.ID);
                // A tracked query, so the cleared GruppeId values below are written by the same
                // SaveChangesAsync; subgroups of a deleted group lose their parent link the same
                // way.
                AssociatedItems = await db.Leistungen.Where(x => x.GruppeId != null && GroupIds.Contains(x.GruppeId.Value)).ToArrayAsync();
            }

            var NumEntriesToDelete = Entries.Length;
            var IsMultipleDeletion = NumEntriesToDelete > 1;

            var ContainsLeistungen = Entries.Any(x => x.Art != (int)Leistungsart.Leistungsgruppe);

            string DeleteType;
            // The wording follows the mix. Three entries with one group and two services give
            // "Leistungen/Gruppen", the title "Leistungen/Gruppen löschen" and the question
            // "Wollen Sie die 3 ausgewählten Leistungen/Gruppen wirklich löschen?".
            if (ContainsLeistungen && HasGroups) DeleteType = IsMultipleDeletion ? "Leistungen/Gruppen" : "Leistung/Gruppe";
            else if (ContainsLeistungen) DeleteType = IsMultipleDeletion ? "Leistungen" : "Leistung";
            else DeleteType = IsMultipleDeletion ? "Leistungsgruppen" : "Leistungsgruppe";

            var DeleteTitle = DeleteType + " löschen";

            var msg = IsMultipleDeletion ? $"Wollen Sie die {NumEntriesToDelete} ausgewählten {DeleteType} wirklich löschen?" : "Wollen Sie die ausgewählte " + DeleteType + " wirklich löschen?";

            //
            //  Check if any entry is LBR-transmitted, otherwise deletion is not allowed
            //

            if (!CheckLbrDeletability(Entries, IsMultipleDeletion, DeleteTitle, DeleteType))
            {
                return false;
            }
            if (!CheckFrozenDeletability(Entries, IsMultipleDeletion, DeleteTitle, DeleteType))
            {
                return false;
            }
            //
            //  Delete
            //

            if (Msg.Show(DeleteTitle, DeleteTitle, msg, MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                //
                //  Remove any group assignment to prevent FK constraint errors.
                //

                if (AssociatedItems != null)
                {
                    // Runs only after the user confirmed, so a refused deletion leaves group links
                    // untouched.
                    foreach (var groupAssignedItem in AssociatedItems)
                    {
                        groupAssignedItem.GruppeId = null;
                    }
                }

                foreach (var entry in Entries)
                {
                    var tData = entry.TechDaten;

		            // The user acronym and the local time are recorded with the flag; rows are
		            // never removed.
		            tData.Geloescht = true;
		            tData.GeloeschtUser = IdentityManager.User.Acronym;
		            tData.GeloeschtDatum = DateTime.Now;
                }

                // Saves every change tracked by db, not only the ones made here.
                await db.SaveChangesAsync();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Refuses deletion as soon as any entry has the transmission status Sent, and tells the
        /// user why.
        /// </summary>
        private bool CheckLbrDeletability(IEnumerable<Leistungen> Entries, bool IsMultipleDeletion, string DeleteTitle, string DeleteType)
		{
            if (Entries.Any(x => x.LbrÜbermittlungStatus.HasValue && x.LbrÜbermittlungStatus.Value == (int)Raldero.Types.Enums.LbrStatus.Sent))
            {
                Msg.Show(DeleteTitle, DeleteTitle, "Der Löschvorgang kann nicht durchgeführt werden, da es " + (IsMultipleDeletion ? DeleteType : "eine " + DeleteType) + " gibt, die bereits an die DRV übermittelt wurde." + "<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refuses deletion when any entry is frozen; the message lists the IDs of the frozen
        /// entries and says whether all or only part of the selection is affected.
        /// </summary>
        private bool CheckFrozenDeletability(Leistungen[] Entries, bool IsMultipleDeletion, string DeleteTitle, string DeleteType)
		{
            var frozenEntries = GetFrozenTnEntries(Entries);

			if (frozenEntries.Any())
			{
				// Both counts come from arrays, so this compares the number of frozen entries with
				// the number of selected entries.
				var allEntriesFrozen = frozenEntries.Count() == Entries.Count();
				var additionalInfo = $@"{"<br/><br/>Die Leistugen werden ab einem bestimmten Tag des Monats eingefroren. Die Einstellungen diesbezüglich finden Sie im Bereich AUFTRAG"}{'→'}""Weitere Einstellungen"".";
				var msg = allEntriesFrozen
					? $@"Die {(IsMultipleDeletion ? DeleteType : "eine " + DeleteType)}" + " können nicht gelöscht werden, da diese bereits eingefroren wurden." + additionalInfo
					: $@"Ein Teil der {(IsMultipleDeletion ? DeleteType : "eine " + DeleteType)}" + $" kann nicht gelöscht werden, da diese bereits eingefroren {(IsMultipleDeletion ? "wurden" : "wurde")}.<br/>Folgende {(IsMultipleDeletion ? DeleteType + " ist" : DeleteType + " sind")} betroffen: {string.Join(", ", frozenEntries.Select(x => x.ID))}" + additionalInfo;
				
				Msg.Show(DeleteTitle, DeleteTitle, msg, MsgButtons.OK, MsgIcons.Warning);
				return false;
			}
			return true;
		}

        /// <summary>
        /// Returns the participation-bound entries whose order freezes services and whose period
        /// end is before the cut-off computed by CheckIsFrozen. Groups and entries without a
        /// participation are never reported. Runs synchronously on its own context.
        /// </summary>
        public Leistungen[] GetFrozenTnEntries(Leistungen[] Entries)
        {
            var frozenEntries = new List<Leistungen>();

            var TnvIds = Entries.Where(x => x.TeilnahmeverlaufID.HasValue).Select(x => x.TeilnahmeverlaufID!.Value);

            using var db = ConnectionManager.NewDataContext(nameof(GetFrozenTnEntries));

            // Participations without an order are dropped here, which makes the Single lookup
            // below throw for an entry whose participation has no order.
            var tnvs = db.Teilnahmeverlauf.AsNoTracking().Where(x => x.AuftragID != null && TnvIds.Contains(x.ID)).Select(x => new
            {
                TnvId = x.ID,
                OrderId = x.AuftragID.Value,
            }).Distinct().ToArray();

            var OrderIds = tnvs.Select(x => x.OrderId);

            var properties = db.AuftraegeKonfig.AsNoTracking().Where(x => OrderIds.Contains(x.AuftragID)).Select(x => new
            {
                OrderId = x.AuftragID,
                Freeze = x.FreezeLeistungen,
                FreezeDay = (int?)x.FreezeLeistungenDay
            }).ToArray();

            foreach (var Entry in Entries.Where(x => x.TeilnahmeverlaufID.HasValue))
            {
                if (Entry.Art == (int)Leistungsart.Leistungsgruppe) continue;

                // Single also throws if the participation was not found at all.
                var OrderId = tnvs.Single(x => x.TnvId == (Entry.TeilnahmeverlaufID ?? 0)).OrderId;
                var props = properties.SingleOrDefault(x => x.OrderId == OrderId);

                // An order without a configuration row, or with freezing switched off, never
                // freezes its entries.
                if (props != null && props.Freeze && CheckIsFrozen(props.FreezeDay, Entry.Zeitraum.Bis))
                {
                    frozenEntries.Add(Entry);
                }
            }
            return frozenEntries.ToArray();
        }

        /// <summary>
        /// Like GetFrozenTnEntries, but it resolves orders through the loaded Teilnahmeverlauf
        /// navigation, and it checks each entry by its own AuftragID against the orders found for
        /// its participation.
        /// </summary>
        public async Task<Leistungen[]> GetFrozenTnItemsAsync(Leistungen[] Entries)
        {
            var frozenEntries = new List<Leistungen>();

            var lookup_orderUsesFreeze = new Dictionary<int, bool>();
            var lookup_orderFreezeDay = new Dictionary<int, int?>();

            // An entry whose Teilnahmeverlauf navigation is not loaded contributes 0 to both ID
            // lists.
            var tnIds = Entries.Where(x => x.TeilnahmeverlaufID.HasValue).Select(x => x.Teilnahmeverlauf?.TeilnehmerID ?? 0).ToArray();
            var projectIds = Entries.Where(x => x.TeilnahmeverlaufID.HasValue).Select(x => x.Teilnahmeverlauf?.AuftragID ?? 0).ToArray();

            await using var db = ConnectionManager.NewDataContext(nameof(GetFrozenTnItemsAsync));

            // Matches participant and order from the two lists independently, so combinations from
            // different entries can also come back; the loop below keeps only participations whose
            // ID equals an entry's TeilnahmeverlaufID.
            var tnvs = await db.Teilnahmeverlauf.AsNoTracking().Where(x => x.AuftragID != null && tnIds.Contains(x.TeilnehmerID ?? 0) && projectIds.Contains(x.AuftragID ?? 0))
                .Select(x => new
                {
                    x.ID,
                    AuftragID = x.AuftragID!.Value
                })
                .Distinct()
                .ToArrayAsync();

            var OrderIds = tnvs.Select(x => x.AuftragID);

            var properties = await db.AuftraegeKonfig.AsNoTracking().Where(x => OrderIds.Contains(x.AuftragID)).Select(x => new
            {
                OrderId = x.AuftragID,
                Freeze = x.FreezeLeistungen,
                FreezeDay = (int?)x.FreezeLeistungenDay
            }).ToArrayAsync();

            foreach (var Entry in Entries.Where(x => x.TeilnahmeverlaufID.HasValue))
            {
                // Fills one lookup entry per order of the matching participations; without a
                // configuration row, freezing counts as off.
                var relatedTvns = tnvs.Where(x => x.ID == (Entry.TeilnahmeverlaufID ?? 0)).ToArray();

                foreach (var tnv in relatedTvns)
                {
                    var props = properties.SingleOrDefault(x => x.OrderId == tnv.AuftragID);

                    lookup_orderUsesFreeze[tnv.AuftragID] = props?.Freeze ?? false;
                    lookup_orderFreezeDay[tnv.AuftragID] = props?.FreezeDay;
                }
            }

            // Only entries with an AuftragID whose order was filled into the lookup above can be
            // reported; the TryGetValue guard covers all other orders.
            foreach (var Entry in Entries.Where(x => x.AuftragID.HasValue))
            {
                if (lookup_orderUsesFreeze.TryGetValue(Entry.AuftragID!.Value, out var value) && (value && CheckIsFrozen(lookup_orderFreezeDay[Entry.AuftragID.Value], Entry.Zeitraum.Bis)))
                {
                    frozenEntries.Add(Entry);
                }
            }
            return frozenEntries.ToArray();
        }

        /// <summary>
        /// Order-bound variant: the order comes straight from each entry's AuftragID, and groups
        /// are checked too, unlike in GetFrozenTnEntries.
        /// </summary>
        public async Task<Leistungen[]> GetFrozenProjectEntriesAsync(Leistungen[] Entries)
        {
            var frozenEntries = new List<Leistungen>();

            var OrderIds = Entries.Where(x => x.AuftragID.HasValue).Select(x => x.AuftragID!.Value);

            await using var db = ConnectionManager.NewDataContext(nameof(GetFrozenProjectEntriesAsync));

            var properties = await db.AuftraegeKonfig.AsNoTracking().Where(x => OrderIds.Contains(x.AuftragID)).Select(x => new
            {
                OrderId = x.AuftragID,
                Freeze = x.FreezeLeistungen,
                FreezeDay = (int?)x.FreezeLeistungenDay
            }).ToArrayAsync();

            foreach (var Entry in Entries.Where(x => x.AuftragID.HasValue))
            {
                var props = properties.SingleOrDefault(x => x.OrderId == Entry.AuftragID!.Value);

                // A missing configuration row or a switched-off freeze means the entry is not
                // frozen.
                if (props != null && (props.Freeze && CheckIsFrozen(props.FreezeDay, Entry.Zeitraum.Bis)))
                {
                    frozenEntries.Add(Entry);
                }
            }
            return frozenEntries.ToArray();
        }

        #endregion

        #region Frozenable

        /// <summary>
        /// SingleAsync throws when the order has no configuration row or more than one.
        /// </summary>
        public async Task<bool> CheckIsFrozenAsync(DateTime? checkDate, int OrderId)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(CheckIsFrozenAsync));

            var props = await db.AuftraegeKonfig.AsNoTracking().Where(x => x.AuftragID == OrderId).Select(x => new
            {
                OrderId = x.AuftragID,
                Freeze = x.FreezeLeistungen,
                FreezeDay = (int?)x.FreezeLeistungenDay
            }).SingleAsync();

            return props.Freeze && CheckIsFrozen(props.FreezeDay, checkDate);
        }

        /// <summary>
        /// Decides whether checkDate falls before the current cut-off. A null checkDate is never
        /// frozen, and the result depends on the local current date.
        /// </summary>
        public bool CheckIsFrozen(int? FreezeDay, DateTime? checkDate)
        {
            // A null FreezeDay means day 10.
            if (FreezeDay == null) FreezeDay = 10;

            var today = DateTime.Now.Date;

            if (checkDate.HasValue)
            {
                var DeleteLockedDate = today;

                // Before FreezeDay the previous month stays open. Today 05.06 with day 10 gives
                // 01.06, then 01.05, then 30.04 as the cut-off.
                if (today.Day < FreezeDay)
                {
                    // First of this month, one month back, one day back: the last day of the month
                    // before the previous month.
                    DeleteLockedDate = today.AddDays(1 - today.Day).AddMonths(-1).AddDays(-1);
                }
                else
                {
                    // From FreezeDay on, the previous month is locked as well: today 15.06 minus
                    // 15 days gives 31.05.
                    DeleteLockedDate = today.AddDays(-today.Day);
                }

                // The comparison is strict. With the cut-off 31.05, 30.05 is frozen, while 31.05
                // at midnight or later is not.
                return checkDate.Value < DeleteLockedDate;
            }

            return false;
        }
        #endregion

        #region Permissions

        /// <summary>
        /// Computed on each access from the page permissions of LeistungenPage; CreateLeistung uses
        /// CanWrite and the delete methods use CanDelete.
        /// </summary>
        public bool CanWrite => PermissionManager.AllowSavePage<LeistungenPage>();
        public bool CanRead => PermissionManager.AllowViewPage<LeistungenPage>();
		/// <summary>
		/// CanCreate and CanDelete also need CanWrite, so a denied save permission denies both
		/// regardless of the command permissions.
		/// </summary>
		public bool CanCreate => CanWrite && PermissionManager.AllowCommand<LeistungenPage>(LeistungenPage.AddEntryCommand);
		public bool CanDelete => CanWrite && PermissionManager.AllowCommand<LeistungenPage>(LeistungenPage.DeleteEntryCommand);
        #endregion

        #region Validations
        
        /// <summary>
        /// Throws the first rule that fails for the entity's Art; it returns normally only for
        /// Leistung, RehaLeistung, Leistungsgruppe and Kontingent entries that meet their rules.
        /// </summary>
        public static void ValidateDbItem(Leistungen Item)
        {
            switch ((Leistungsart)Item.Art)
            {
                case Leistungsart.Leistung:
                case Leistungsart.RehaLeistung:

                    if (!Item.AuftragID.HasValue && !Item.TeilnahmeverlaufID.HasValue)
                    {
                        throw new ArgumentNullException(nameof(Leistungen.TeilnahmeverlaufID), "Eine Leistung kann nicht gespeichert werden, wenn der Leistungsempfänger nicht angegeben wurde. In diesem Eintrag wurden weder eine Tn noch ein Auftrag zugewiesen.");
                    }

                    if (!Item.PersonID.HasValue)
                    {
                        throw new ArgumentNullException(nameof(Leistungen.PersonID), "Eine Leistung kann nicht gespeichert werden, wenn der Leistungserbringer nicht angegeben wurde. In diesem Eintrag wurde keine Person zugewiesen.");
                    }

                    if (string.IsNullOrWhiteSpace(Item.Bezeichnung))
                    {
                        throw new ArgumentNullException(nameof(Leistungen.Bezeichnung), "Eine Leistung kann nicht gespeichert werden, wenn ihre Bezeichnung leer ist.");
                    }

                    // Quelle and QuelleID must be both set or both empty; either one alone fails.
                    if (Item.Quelle.HasValue && !Item.QuelleID.HasValue)
                    {
                        throw new ArgumentNullException(nameof(Leistungen.Bezeichnung), "Eine Leistung kann nicht gespeichert werden, wenn eine Quelle angegeben, jedoch ihre Id leer ist.");
                    }

                    if (!Item.Quelle.HasValue && Item.QuelleID.HasValue)
                    {
                        throw new ArgumentNullException(nameof(Leistungen.Bezeichnung), "Eine Leistung kann nicht gespeichert werden, wenn eine Quelle-Id angegeben, jedoch die Art der Quelle leer ist.");
                    }

                    break;

                case Leistungsart.Leistungsgruppe:

                    if (!Item.AuftragID.HasValue && !Item.TeilnahmeverlaufID.HasValue)
                    {
                        throw new ArgumentNullException(nameof(Leistungen.TeilnahmeverlaufID), "Eine Leistungsgruppe kann nicht gespeichert werden, wenn der Leistungsempfänger nicht angegeben wurde. In diesem Eintrag wurden weder eine Tn noch ein Auftrag zugewiesen, zu denen diese Gruppe gehört.");
                    }

                    if (string.IsNullOrWhiteSpace(Item.Bezeichnung))
                    {
                        throw new ArgumentNullException(nameof(Leistungen.Bezeichnung), "Eine Leistungsgruppe kann nicht gespeichert werden, wenn ihre Bezeichnung leer ist.");
                    }

                    if (Item.Quelle.HasValue && !Item.QuelleID.HasValue)
                    {
                        throw new ArgumentNullException(nameof(Leistungen.Bezeichnung), "Eine Leistungsgruppe kann nicht gespeichert werden, wenn eine Quelle angegeben, jedoch ihre Id leer ist.");
                    }

                    if (!Item.Quelle.HasValue && Item.QuelleID.HasValue)
                    {
                        throw new ArgumentNullException(nameof(Leistungen.Bezeichnung), "Eine Leistungsgruppe kann nicht gespeichert werden, wenn eine Quelle-Id angegeben, jedoch die Art der Quelle leer ist.");
                    }

                    break;

                // A Kontingent needs only a participation; an order alone is not enough, and no
                // name or person is required.
                case Leistungsart.Kontingent:

                    if (!Item.TeilnahmeverlaufID.HasValue)
                    {
                        throw new ArgumentNullException(nameof(Leistungen.TeilnahmeverlaufID), "Ein EMAW-Kontingent kann nicht gespeichert werden, wenn der Kontingentinhaber (Leistungsempfänger) nicht angegeben wurde. In diesem Eintrag wurden keine Tn zugewiesen, der dieses Kontingent gehört.");
                    }

                    break;

                // A Virtual entry is always rejected, whatever its fields hold.
                case Leistungsart.Virtual:
                    {
                        throw new ArgumentNullException(nameof(Leistungen.Bezeichnung), "Eine Leistung kann nicht gespeichert werden, wenn die Art der Leistung nicht angegeben ist. Virtuelle Leistungen werden nicht gespeichert.");
                    }

                // Any Art value outside the listed cases, such as 102, ends here with
                // ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion
    }
}
