/*
 * Looks up one reference-number value for an order from records of kind Betriebsnummer that are
 * neither deleted nor archived. The order's address id and the company id of that address are
 * fetched first. One query then loads every candidate linked to the address, the order, that
 * company or the current client. The value is picked in memory by a fixed priority, so a narrower
 * match wins.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Xpf.Editors;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Helpers;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Navigation;
using Priletra.life.Identity;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Logging;
using Raldero.Components.ActionMenu;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public partial class AsaContingentPageViewModel :
        PermissionHamburgerMenuViewModelBase,
        ILoadDataAware,
        ISupportsActionMenu
    {
        /// <summary>
        /// Returns null when no candidate matches any tier.
        /// </summary>
        private static async Task<string> GetOrCreateKontingentnummerAsync(Auftraege order)
        {
            // The context lives only for this call, and no-tracking queries keep loaded rows out
            // of its change tracker.
            await using var db = ConnectionManager.NewDataContext("GetBetriebNrAsync");

            var addressId = await AufträgeManager.GetCurrentStandortAddressId(order.ID);
            // If no address row has that id, the default value is returned, and the company tier
            // then matches only rows holding that default.
            var contactId = await db.FirmenAdressen.AsNoTracking()
                .Where(x => x.ID == addressId)
                .Select(x => x.FirmaId)
                .SingleOrDefaultAsync();

            // A single round trip loads all tiers, and the choice below works only on this array.
            var kontingentnr = await db.Referenznummern.AsNoTracking()
                .Where(x =>
                    ((x.AdresseID.HasValue && x.AdresseID.Value == addressId) ||
                     (x.AuftragID.HasValue && x.AuftragID.Value == order.ID) ||
                     (x.FirmaID.HasValue && (x.FirmaID.Value == contactId || x.FirmaID.Value == IdentityManager.ClientId)))
                    && x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Betriebsnummer
                    && x.TechDaten.Geloescht == false
                    && x.TechDaten.Archiviert == false
                )
                .ToArrayAsync();


            // The priority is address, then order, then company, then client. For example, if rows
            // exist for both the order and the client, the order's value is returned.
            // SingleOrDefault throws if two rows match the same tier, and a matching row whose
            // Wert is null falls through to the next tier.
            string Kontingentnr =
                kontingentnr.SingleOrDefault(x => x.AdresseID.HasValue && x.AdresseID.Value == addressId)?.Wert ??
                kontingentnr.SingleOrDefault(x => x.AuftragID.HasValue && x.AuftragID.Value == order.ID)?.Wert ??
                kontingentnr.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == contactId)?.Wert ??
                kontingentnr.SingleOrDefault(x => x.FirmaID.HasValue && x.FirmaID.Value == IdentityManager.ClientId)?.Wert;
            return Kontingentnr;
        }
    }
}
