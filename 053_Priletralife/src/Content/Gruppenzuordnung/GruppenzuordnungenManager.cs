/*
 * Loads a participant's group data from the database. LoadAssignmentsAsync fetches the
 * participant's filter registrations, and LoadGruppenAsync fetches eligible filter groups and
 * wraps each one in a TnGruppeViewModel. LoadDynGroups hands its work to DynGruppen, and
 * GetGruppenArt maps a person's flags to the GruppenArt that the loaders take. When an active
 * registration is given, the loaders scope their results to it; otherwise they fall back to
 * person-only criteria. The manager keeps no state of its own.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using System.Linq.Expressions;
using Priletra.life.Content.Gruppenzuordnung.ViewModels.Items;

namespace Priletra.life.Content.Gruppenzuordnung
{
    public class GruppenzuordnungenManager
    {
        // -------- Singleton --------
        private static GruppenzuordnungenManager _instance;

        /// <summary>
        /// Created on first access and then reused; because the class has no fields, every call
        /// behaves the same regardless of instance.
        /// </summary>
        public static GruppenzuordnungenManager Instance => _instance ?? (_instance = new GruppenzuordnungenManager());

        /// <summary>
        /// Holt alle Filterzuordnungen für die aktive Registrierung.
        /// </summary>
        public async Task<TeilnehmerfilterReg[]> LoadAssignmentsAsync(QlDataContext db, Teilnahmeverlauf activeReg, int tnId)
        {
            // Beide Filter-Ausdrücke in einer einzigen Where-Klausel kombinieren
            Expression<Func<TeilnehmerfilterReg, bool>> combinedPredicate;

            if (activeReg != null)
            {
                // Matches rows bound to this registration, plus the person's rows that are bound
                // to no registration at all.
                combinedPredicate = reg =>
                    (reg.TeilnahmeverlaufID == activeReg.ID || (reg.TeilnahmeverlaufID == null && reg.PersonID == tnId))
                    && !reg.Kategorie.TechDaten.Geloescht
                    && !reg.Kategorie.IstDynamischerFilter;
            }
            else
            {
                // With no registration, only the person's unbound rows qualify; this is tested
                // through the navigation property rather than the foreign key.
                combinedPredicate = reg =>
                    reg.PersonID == tnId
                    && reg.Teilnahmeverlauf == null
                    && !reg.Kategorie.TechDaten.Geloescht
                    && !reg.Kategorie.IstDynamischerFilter;
            }

            // Einziger Datenbankaufruf mit dem kombinierten Prädikat
            var assignments = await db.TeilnehmerfilterReg
                               .Where(combinedPredicate)
                               .OrderBy(x => x.ID)
                               .ToArrayAsync();

            // Rows come back in ascending ID order; the result is an empty array when nothing
            // matches.
            return assignments;
        }

        public IEnumerable<DynGruppen> LoadDynGroups(Teilnahmeverlauf activeReg, AutoLoadPerson tnData, GruppenArt art)
        {
            // With no active registration, null is passed as the registration ID.
            return activeReg != null ? DynGruppen.GetGruppenByIDs(tnData.ID, activeReg.ID, false, art)
                : DynGruppen.GetGruppenByIDs(tnData.ID, null, false, art);
        }

        public async Task<IEnumerable<TnGruppeViewModel>> LoadGruppenAsync(QlDataContext db, Teilnahmeverlauf activeReg, AutoLoadPerson tnData, GruppenArt art)
        {
            Expression<Func<Teilnehmerfilter, bool>> g_pred;

            if (activeReg != null)
            {
                // ------------------------------------------------------
                // 1. Filter
                // ------------------------------------------------------
                if (art == GruppenArt.All || art == GruppenArt.Fall)
                {
                    // Without an order, no group can be tied to one, so an empty result is
                    // returned before any query runs.
                    if (!activeReg.AuftragID.HasValue)
                    {
                        return [];
                    }

                    // Fetched before the expression is built, so the query receives the ID as a
                    // plain captured value.
                    var auftragStandortId = await AufträgeManager.GetCurrentStandortAddressId(activeReg.AuftragID.Value);

                    // A single matching assignment in any of the four cases is enough for the
                    // group to be included.
                    g_pred = group =>
                           !group.TechDaten.Geloescht
                           && group.KategorieArt == (int)art
                           && (
                               // 1. Es gibt KEINE einzige Zuordnung.
                               !group.Filterzuordnung.Any() ||

                               // 2. ODER es gibt eine Zuordnung, deren MandantID übereinstimmt.
                               group.Filterzuordnung.Any(fz => fz.MandantID == IdentityManager.ClientId) ||

                               // 3. ODER es gibt eine Zuordnung, deren AuftragID dem Auftrag entspricht.
                               group.Filterzuordnung.Any(fz => fz.AuftragID == activeReg.AuftragID) ||

                               // 4. ODER es gibt eine Zuordnung mit der Standort-ID des Auftrags.
                               group.Filterzuordnung.Any(fz => fz.StandortID == auftragStandortId)
                           );
                }
                else
                {
                    // For other kinds, an assignment with any non-null StandortID qualifies,
                    // whichever location it names.
                    g_pred = group => !group.TechDaten.Geloescht && group.KategorieArt == (int)art
                                    && (!group.Filterzuordnung.Any() || group.Filterzuordnung.Any(fz => fz.MandantID == IdentityManager.ClientId) || group.Filterzuordnung.Any(fz => fz.StandortID != null));
                }
            }
            else
            {
                // With no registration, only unassigned groups or those assigned to the current
                // client qualify.
                g_pred = group => !group.TechDaten.Geloescht && group.KategorieArt == (int)art
                                && (!group.Filterzuordnung.Any() || group.Filterzuordnung.Any(fz => fz.MandantID == IdentityManager.ClientId));
            }

            // Include loads each group's Filterzuordnung collection together with the group.
            var groupArray = await db.Teilnehmerfilter
                   .Include(x => x.Filterzuordnung)
                   .Where(g_pred)
                   .OrderBy(x => x.ID)
                   .ToArrayAsync();

            // The projection is deferred, so new view models are built each time the result is
            // enumerated.
            return groupArray.Select(x => new TnGruppeViewModel(x));
        }

        public GruppenArt GetGruppenArt(AutoLoadPerson tnData)
        {
            // The checks run in this order, so a person flagged as both Fall and Mitglied yields
            // Fall, and a person with none of the flags yields All.
            if (tnData.IsFall) { return GruppenArt.Fall; }
            if (tnData.IsMitglied) { return GruppenArt.Person; }
            if (tnData.IsMitarbeiter) { return GruppenArt.MA; }

            return GruppenArt.All;
        }
    }
}
