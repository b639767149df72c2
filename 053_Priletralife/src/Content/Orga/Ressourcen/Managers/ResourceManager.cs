/*
 * Loads, deletes and labels resource types, resources and their assignments through one shared
 * instance, and each operation opens its own short-lived data context. Reads and deletes are
 * checked against permission properties built from page rights and page commands, and a failed
 * check throws PermissionException before any database access. Deletions are soft: after a
 * confirmation dialog, the TechDaten deletion flag, date and user acronym are set and saved. The
 * assignment loaders build view models and pass them to LoadAssignmentSourcesAsync, which looks up
 * display texts per source kind in batches and hands them to ApplySourceValues. Occupancy is
 * computed in memory from default counts, availability records and assignments that cover a
 * reference date.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;
using Priletra.life.Content.Orga.Ressourcen.Views;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Orga.Filters;
using Priletra.life.Managers.Permissions;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using System.Linq.Expressions;
using System.Windows;

namespace Priletra.life.Content.Orga.Ressourcen.Managers
{
    public partial class ResourceManager
    {
        #region Singleton
        /// <summary>
        /// Backing field of the instance, which the Instance getter creates on first access.
        /// </summary>
        private static ResourceManager? _Instance;
        internal static ResourceManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ResourceManager();
                }
                return _Instance;
            }
        }
        #endregion

        #region Permissions
        /// <summary>
        /// Write rights come from the page's save permission, and each specific Can* property below
        /// also needs the matching page command, so a command permission alone grants nothing
        /// without save rights.
        /// </summary>
        public bool CanWriteResource => PermissionManager.AllowSavePage<ResourcesPage>();
        public bool CanReadResource => PermissionManager.AllowViewPage<ResourcesPage>();
        public bool CanCreateResource => CanWriteResource && PermissionManager.AllowCommand<ResourcesPage>(ResourcesPage.AddCommand);
        public bool CanEditResource => CanWriteResource && PermissionManager.AllowCommand<ResourcesPage>(ResourcesPage.EditCommand);
        public bool CanDeleteResource => CanWriteResource && PermissionManager.AllowCommand<ResourcesPage>(ResourcesPage.DelCommand);
        public bool CanCreateResourceType => CanWriteResource && PermissionManager.AllowCommand<ResourcesPage>(ResourcesPage.AddRessourceartCommand);
        public bool CanEditResourceType => CanWriteResource && PermissionManager.AllowCommand<ResourcesPage>(ResourcesPage.EditRessourceartCommand);
        public bool CanDeleteResourceType => CanWriteResource && PermissionManager.AllowCommand<ResourcesPage>(ResourcesPage.DelRessourceartCommand);
        /// <summary>
        /// Assignment rights follow the same scheme, but against the booking page instead of the
        /// resources page.
        /// </summary>
        public bool CanWriteAssignment => PermissionManager.AllowSavePage<ResourceBookingPage>();
        public bool CanReadAssignment => PermissionManager.AllowViewPage<ResourceBookingPage>();
        public bool CanCreateAssignment => CanWriteAssignment && PermissionManager.AllowCommand<ResourceBookingPage>(ResourceBookingPage.AddCommand);
        public bool CanEditAssignment => CanWriteAssignment && PermissionManager.AllowCommand<ResourceBookingPage>(ResourceBookingPage.EditCommand);
        public bool CanDeleteAssignment => CanWriteAssignment && PermissionManager.AllowCommand<ResourceBookingPage>(ResourceBookingPage.DelCommand);
        #endregion

        #region Ressourcenart
        /// <summary>
        /// Throws PermissionException without read rights. The returned types are untracked and
        /// come with their Filterfelder already loaded.
        /// </summary>
        internal async Task<Ressourcenarten[]> LoadResourceTypesAsync(InternalResourceType? InternalResourceType = null)
        {
            if (!CanReadResource)
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Lesen einer Ressourcenart.");
            }
            using var dbContext = ConnectionManager.NewDataContext("LoadResourceTypesAsync");
            // The optional type is matched against the stored internal type; without a type every
            // live resource type of the client is returned, sorted by name.
            var result = await dbContext.Ressourcenarten.AsNoTracking().Include(x => x.Filterfelder)
                .Where(x => (!InternalResourceType.HasValue || x.InternEnumID == (int)InternalResourceType) && x.MandantID == Priletra.life.Identity.IdentityManager.ClientId && !x.TechDaten.Geloescht).OrderBy(x => x.Bezeichnung).ThenBy(x => x.ID)
                .ToArrayAsync();
            return result;
        }
        /// <summary>
        /// Returns true only when the type was marked deleted. It returns false when live resources
        /// still use the type or the user declines.
        /// </summary>
        internal async Task<bool> DeleteResourceTypeAsync(int Id)
        {
            if (!CanDeleteResourceType)
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Löschen einer Ressourcenart.");
            }

            await using var db = ConnectionManager.NewDataContext("DeleteResourceTypeAsync");
            // SingleAsync throws when no resource type has this id.
            var resourceType = await db.Ressourcenarten.SingleAsync(x => x.ID == Id);

            // Only live resources are counted, so soft-deleted resources do not block deletion.
            // With 3 live resources, the warning names 3 and the method returns false without
            // asking.
            var assignmentUsageCount = await db.Ressourcen.AsNoTracking().Where(x => x.RessourcenartID == Id && !x.TechDaten.Geloescht).CountAsync();
            if (assignmentUsageCount > 0)
            {
                Msg.Show(
                    "Ressourcenart löschen",
                    "Ressourcenart nicht löschbar",
                    $"Die Ressourcenart wird bereits bei {assignmentUsageCount} Ressourcen verwendet.<br/><br/>Entfernen Sie vorher die zugeordneten Ressourcen und wiederholen Sie den Vorgang.",
                    MsgButtons.OK,
                    MsgIcons.Warning);
                return false;
            }
            else
            {
                // The default button is No, so the type is deleted only on an explicit Yes.
                if (Msg.Show("Ressourcenart löschen", "Ressourcenart löschen", $"Wollen Sie wirklich die Ressourcenart \"{resourceType.Bezeichnung}\" löschen?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
                {
                    // Soft delete: the row stays, and setting the flags on the tracked entity is
                    // what SaveChangesAsync persists. The loaders skip the row through their
                    // Geloescht filters.
                    var techDaten = resourceType.TechDaten;
                    techDaten.Geloescht = true;
                    techDaten.GeloeschtDatum = DateTime.Now;
                    techDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                    // The log line is written before saving, so it also appears when the save then
                    // throws.
                    Log.Info($"Resourcetype deleted: Id {Id}");
                    await db.SaveChangesAsync();
                    return true;
                }
                else
                { return false; }
            }
        }
        #endregion

        #region Ressource
        /// <summary>
        /// Returns the live resources of one type, sorted by name and tracked by this context.
        /// </summary>
        internal async Task<Priletra.life.data.EntityClasses.Ressourcen[]> LoadResourcesAsync(int ResourceTypeId)
        {
            if (!CanReadResource)
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Lesen einer Ressource.");
            }
            await using var db = ConnectionManager.NewDataContext("LoadResourcesAsync");
            var resources = await db.Ressourcen.Where(x => x.RessourcenartID == ResourceTypeId && !x.TechDaten.Geloescht).OrderBy(x => x.Bezeichnung).ToArrayAsync();
            var resourceIds = resources.Select(x => x.ID);

            // Both results are discarded on purpose. Loading the rows into the same context lets
            // EF Core relationship fix-up fill the related collections of the tracked resources,
            // such as Verfügbarkeiten, which CalculateOccupancyInfos reads. The availabilities
            // come in start order and exclude deleted rows.
            await db.FilterfelderRessourcenEinträge.Where(x => resourceIds.Contains(x.RessourceID)).ToArrayAsync();
            await db.RessourcenVerfügbarkeiten.Where(x => x.RessourceID != null && resourceIds.Contains((int)x.RessourceID) && !x.TechDaten.Geloescht).OrderBy(x => x.Zeitraum.Von).ToArrayAsync();
            return resources;
        }

        /// <summary>
        /// A missing parameter becomes a default LoadParameter. A resource qualifies only when it
        /// has at least one live assignment that is open-ended or ends on or after ReferenceDate.
        /// Example: if the only assignment ended the day before the reference date, the resource is
        /// left out.
        /// </summary>
        internal async Task<ResourceViewModel[]> LoadResourcesByProductAsync(int productId, LoadParameter? parameter = null)
        {
            parameter ??= new LoadParameter();
            Expression<Func<Priletra.life.data.EntityClasses.Ressourcen, bool>> predicate = x => x.ProduktId == productId && x.Zuweisung.Any(y => !y.TechDaten.Geloescht && (y.ZeitraumReal.Bis == null || y.ZeitraumReal.Bis >= parameter.ReferenceDate));
            return await LoadResourcesAsync(predicate, parameter);
        }

        /// <summary>
        /// Gets the assignments of assets of the given product. The assets are joined with the specified assignments and informations. (Caller should filter not needed info properties to reduce
        /// data overhead).
        /// </summary>
        internal async Task<AssignmentViewModel[]> LoadBookingsByProductAsync(int productId, LoadParameter? parameter = null)
        {
            // The source-kind filter is converted to ints so it can be compared with the stored
            // QuelleArt. A null filter means any source.
            parameter ??= new LoadParameter();
            AssignmentViewModel[] asgVm;
            var sourceTypes = parameter.FilterSourceTypes?.Select(x => (int)x).ToArray();
            var timespan = parameter.FilterTimespan;

            // Only status 0 assignments of the product that have not ended before ReferenceDate
            // are kept. The timespan filter keeps periods that overlap it, and a null bound on
            // either side counts as open. Example: with a filter of 1–10 March, an assignment from
            // 8 to 20 March passes, while one from 11 to 20 March fails because 11 is after 10.
            using (var db = ConnectionManager.NewDataContext("LoadBookingsByProductAsync"))
            {
                // Ressource assignments
                asgVm = (await db.RessourcenZuweisung
                    .Where(x =>
                        !x.TechDaten.Geloescht &&
                        x.Ressource.ProduktId == productId &&
                        x.Status == 0 &&
                        (x.ZeitraumReal.Bis == null || x.ZeitraumReal.Bis >= parameter.ReferenceDate) &&
                        (sourceTypes == null || sourceTypes.Contains(x.QuelleArt)) &&
                        (timespan == null || ((x.ZeitraumReal.Von == null || timespan.Bis == null || x.ZeitraumReal.Von <= timespan.Bis) && (x.ZeitraumReal.Bis == null || timespan.Von == null || x.ZeitraumReal.Bis >= timespan.Von)))
                    )
                    .ToArrayAsync()).Select(x => new AssignmentViewModel(x)).ToArray();

                // Display texts are resolved while the context is still open, because the lookup
                // queries through it.
                await LoadAssignmentSourcesAsync(db, asgVm.ToList());
            }

            return asgVm;
        }
        /// <summary>
        /// Static shortcut that routes through the shared instance.
        /// </summary>
        internal static async Task<AssignmentViewModel[]> GetBookingsByProductAsync(int productId, LoadParameter? parameter = null)
        {
            return await Instance.LoadBookingsByProductAsync(productId, parameter);
        }
        /// <summary>
        /// Products come back in no fixed order, and an empty id list yields an empty array.
        /// </summary>
        internal async Task<ProduktViewModel[]> LoadProductsAsync(params int[] productIds)
        {
            using (var db = ConnectionManager.NewDataContext("LoadBookingsByProductAsync"))
            {
                return (await db.Produkte
                    .Where(x => productIds.Contains(x.ID))
                    .ToArrayAsync())
                    .Select(x => new ProduktViewModel(x))
                    .ToArray();
            }
        }

        /// <summary>
        /// Lädt die Auslastung in bezug auf ein bestimmtes Datum.
        /// </summary>
        internal async Task<ResourceOccupancyInfoModel[]> LoadOccupanciesAsync(Priletra.life.data.EntityClasses.Ressourcen[] resources, DateTime referenceDate)
        {
            // Assignments are filtered only by resource and by not having ended before the
            // reference date. The split by status happens in CalculateOccupancyInfos.
            using (var db = ConnectionManager.NewDataContext("CalcOccupancy"))
            {
                var resourceIds = resources.Select(x => x.ID).ToArray();
                var assignments = await db.RessourcenZuweisung.Where(x => resourceIds.Contains(x.RessourceID.Value) && (x.ZeitraumReal.Bis == null || x.ZeitraumReal.Bis >= referenceDate)).ToArrayAsync();

                // The passed resources must already carry their Verfügbarkeiten, for example from
                // LoadResourcesAsync, because the calculation reads them in memory.
                return CalculateOccupancyInfos(resources, referenceDate, assignments).ToArray();
            }
        }

        /// <summary>
        /// Lazily yields one record per resource, in input order.
        /// </summary>
        private IEnumerable<ResourceOccupancyInfoModel> CalculateOccupancyInfos(Priletra.life.data.EntityClasses.Ressourcen[] resources, DateTime referenceDate, RessourcenZuweisung[] relevantAssignments)
        {
            foreach (var resource in resources)
            {
                // Verfügbarkeit berechnen
                var available = resource.AnzahlStandard;
                // When the default mode is not "available", the count is the sum of the
                // "available" records that cover the date, and a missing Anzahl counts as 1.
                // Example: records with Anzahl 2 and null give 3. Otherwise, the default count of
                // 5 minus "not available" records covering 1 gives 4. There is no floor, so 5
                // minus 7 gives -2.
                if (resource.VerfügbarkeitsmodusStandard != (int)ResourceAvailabilityMode.Verfügbar)
                {
                    // Both boundary days count as covered, because the checks use <= and >=, and a
                    // missing bound is treated as open.
                    available = resource.Verfügbarkeiten.Where(x => x.Modus == (int)ResourceAvailabilityMode.Verfügbar && (!x.Zeitraum.Von.HasValue || x.Zeitraum.Von.Value <= referenceDate) && (!x.Zeitraum.Bis.HasValue || x.Zeitraum.Bis.Value >= referenceDate))
                        .Sum(x => x.Anzahl.GetValueOrDefault(1));
                }
                else
                {
                    var unavailable = resource.Verfügbarkeiten.Where(x => x.Modus == (int)ResourceAvailabilityMode.NichtVerfügbar && (!x.Zeitraum.Von.HasValue || x.Zeitraum.Von.Value <= referenceDate) && (!x.Zeitraum.Bis.HasValue || x.Zeitraum.Bis.Value >= referenceDate))
                        .Sum(x => x.Anzahl.GetValueOrDefault(1));
                    available -= unavailable;
                }

                // Belegung berechnen
                var relAssignments = relevantAssignments.Where(x => x.RessourceID == resource.ID).ToArray();
                // Assignments with any other status are counted in neither sum. The record
                // receives the Reserved sum first, then the Booked sum, then the available count.
                var occupiedByAvailableAssignments = relAssignments.Where(x => x.Status == (int)ResourceAssignmentState.Reserved).Sum(x => x.Anzahl);
                var occupiedByReservedAssignments = relAssignments.Where(x => x.Status == (int)ResourceAssignmentState.Booked).Sum(x => x.Anzahl);

                // Record
                yield return new ResourceOccupancyInfoModel(resource.ID, occupiedByAvailableAssignments, occupiedByReservedAssignments, available);
            }
        }

        /// <summary>
        /// The question uses the plural text when more than one id is given, and resourceType only
        /// supplies the name shown in it. Returns false unless the answer is Yes.
        /// </summary>
        internal async Task<bool> DeleteResourcesAsync(int[] Ids, ResourceTypeViewModel resourceType)
        {
            if (!CanDeleteResource)
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Löschen von Ressourcen.");
            }

            MsgResult msg;
            // A single id, or none, gets the singular question.
            if (Ids.Length > 1)
                msg = Msg.Show(CoreTexts.Delete, CoreTexts.DelResources, $"{CoreTexts.IfSureDelResources1}\"{resourceType.Bezeichnung}\"{CoreTexts.IfSureDelResources2}", MsgButtons.YesNo, MsgIcons.Warning);
            else
                msg = Msg.Show(CoreTexts.Delete, CoreTexts.DelResource, $"{CoreTexts.IfSureDelResource1}\"{resourceType.Bezeichnung}\"{CoreTexts.IfSureDelResource2}", MsgButtons.YesNo, MsgIcons.Warning);

            if (msg == MsgResult.Yes)
            {
                using var db = ConnectionManager.NewDataContext("DeleteResourcesAsync");
                // Ids with no row are ignored. All matching resources are flagged and then
                // persisted by one SaveChangesAsync call.
                var resources = await db.Ressourcen.Where(x => Ids.Contains(x.ID)).ToArrayAsync();
                foreach (var item in resources)
                {
                    var techDaten = item.TechDaten;
                    techDaten.Geloescht = true;
                    techDaten.GeloeschtDatum = DateTime.Now;
                    techDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                    Log.Info($"Resource deleted: Id {item.ID}");
                }

                await db.SaveChangesAsync();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps company id to name text, and ids without a row are absent from the result.
        /// </summary>
        internal async Task<Dictionary<int, string>> LoadCompanyDisplayValues(int[] Ids)
        {
            using var db = ConnectionManager.NewDataContext("LoadCompanyDisplayValues");
            return await db.FirmenBase.Where(x => Ids.Contains(x.ID)).Select(x => new { x.ID, x.Name }).ToDictionaryAsync(x => x.ID, x => x.Name.ToString());
        }

        /// <summary>
        /// Person names are formatted as last name, first name.
        /// </summary>
        internal async Task<Dictionary<int, string>> LoadPersonDisplayValues(int[] Ids)
        {
            using var db = ConnectionManager.NewDataContext("LoadPersonDisplayValues");
            return await db.PersonenBase.Where(x => Ids.Contains(x.ID)).Select(x => new { x.ID, x.Name }).ToDictionaryAsync(x => x.ID, x => x.Name.ToString(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.NachnameVorname));
        }
        #endregion

        #region Booking
        /// <summary>
        /// Resources are filtered by type, by ids or by both. With neither filter, every live
        /// resource and every live assignment is loaded.
        /// </summary>
        internal async Task<(ResourceViewModel[] Resources, AssignmentViewModel[] Assignments)> LoadAssignmentsAsync(ResourceTypeViewModel? ResourceType = null, int[]? resourceIds = null, bool includeAvailabilities = false)
        {
            using var db = ConnectionManager.NewDataContext("LoadAssignmentsAsync");
            var resources = await db.Ressourcen.Include(x => x.Ressourcenart).Where(x => !x.TechDaten.Geloescht && (ResourceType == null || x.RessourcenartID == ResourceType.Id) && (resourceIds == null || resourceIds.Contains(x.ID))).OrderBy(x => x.Bezeichnung).ToArrayAsync();

            var assignments = db.RessourcenZuweisung.Where(x => !x.TechDaten.Geloescht);
            // Explicit resource ids take precedence over the ids of the resources found for the
            // type.
            if (resourceIds != null || ResourceType != null)
            {
                var resIds = resourceIds ?? resources.Select(x => x.ID).ToArray();
                assignments = assignments.Where(x => resIds.Contains(x.RessourceID.Value));
            }

            var availabilities = db.RessourcenVerfügbarkeiten.Where(x => !x.TechDaten.Geloescht);
            if (resourceIds != null || ResourceType != null)
            {
                var resIds = resourceIds ?? resources.Select(x => x.ID).ToArray();
                availabilities = availabilities.Where(x => resIds.Contains(x.RessourceID.Value));
            }

            // Loaded into this context, the availabilities fill each resource's Verfügbarkeiten,
            // which the resource view model reads.
            await availabilities.LoadAsync();
            var resourceVMs = resources.Select(x => new ResourceViewModel(new ResourceTypeViewModel(x.Ressourcenart), x)).ToArray();

            // Newest first; each assignment is bound to its loaded resource.
            var assignmentVMs = (await assignments.ToArrayAsync()).Select(x => new AssignmentViewModel(x, resourceVMs.FirstOrDefault(r => r.Id == x.RessourceID))).OrderByDescending(x => x.Timespan.Von).ToList();

            await LoadAssignmentSourcesAsync(db, assignmentVMs);

            // The spread copies the sorted list into the returned array.
            return (resourceVMs, [.. assignmentVMs]);
        }

        /// <summary>
        /// Runs one query per pair of source kind and id list, filtering only on kind and id. A
        /// repeated pair adds its assignments again.
        /// </summary>
        internal async Task<AssignmentViewModel[]> LoadAssignmentsBySourceAsync((ResourceAssignmentSourceType sourceType, int[] sourceIds)[] sourceIds)
        {
            using var db = ConnectionManager.NewDataContext("LoadAssignmentsBySourceAsync");
            var assignmentVMs = new List<AssignmentViewModel>();
            foreach (var (sourceType, ids) in sourceIds)
                assignmentVMs.AddRange((await db.RessourcenZuweisung.Where(x => x.QuelleArt == (int)sourceType && ids.Contains(x.QuelleID)).ToArrayAsync()).Select(x => new AssignmentViewModel(x)));

            await LoadAssignmentSourcesAsync(db, assignmentVMs);

            return [.. assignmentVMs];
        }

        /// <summary>
        /// Collects the distinct source ids per kind, runs one lookup per kind, and then applies
        /// the texts. It needs the caller's context to be open.
        /// </summary>
        private async Task LoadAssignmentSourcesAsync(QlDataContext db, List<AssignmentViewModel> assignments)
        {
            // Local helper that returns the distinct source ids of the assignments having any of
            // the given kinds.
            int[] IdsOf(params ResourceAssignmentSourceType[] types) => assignments.Where(x => types.Contains(x.SourceType)).Select(x => x.SourceId).Distinct().ToArray();
            // Both membership kinds resolve through the same Mitgliedschaften lookup.
            var membershipIds = IdsOf(ResourceAssignmentSourceType.Membership, ResourceAssignmentSourceType.ContactMember);
            var tnvIds = IdsOf(ResourceAssignmentSourceType.Teilnahmeverlauf);
            var contractIds = IdsOf(ResourceAssignmentSourceType.Contract);
            var contractingIds = IdsOf(ResourceAssignmentSourceType.Contracting);
            // Membership tuples are (ID, person, company); ApplySourceValues reads Item2 as the
            // person and Item3 as the contact.
            var memberships = (await db.Mitgliedschaften.Where(x => membershipIds.Contains(x.ID)).Select(x => new { x.ID, x.MitgliedPersonID, x.MitgliedFirmaID }).ToArrayAsync())
                .Select(x => new ValueTuple<int, int?, int?>(x.ID, x.MitgliedPersonID, x.MitgliedFirmaID)).ToArray();
            // Participations are reduced to id and participant, and the participant names come
            // from the person lookup below.
            var tnvs = await db.Teilnahmeverlauf.Where(x => tnvIds.Contains(x.ID)).Select(x => new { x.ID, x.TeilnehmerID }).ToArrayAsync();
            // A participation shows its participant, a membership its member person or company.
            var personDisplayValues = await LoadPersonDisplayValues(IdsOf(ResourceAssignmentSourceType.Person).Concat(memberships.Where(x => x.Item2 != null).Select(x => x.Item2.Value)).Concat(tnvs.Where(x => x.TeilnehmerID != null).Select(x => x.TeilnehmerID.Value)).Distinct().ToArray());
            var contactDisplayValues = await LoadCompanyDisplayValues(IdsOf(ResourceAssignmentSourceType.Contact).Concat(memberships.Where(x => x.Item3 != null).Select(x => x.Item3.Value)).Distinct().ToArray());
            // Contract sources show the contract's Anzeigename.
            var contractDisplayValues = await db.Auftraege.Where(x => contractIds.Contains(x.ID)).Select(x => new { x.ID, x.Anzeigename }).ToDictionaryAsync(x => x.ID, x => x.Anzeigename);
            // Contracts are kept in versions; the source id is the contract number.
            var contractingDisplayValues = (await db.Verträge.Where(x => contractingIds.Contains(x.VertragsNr)).Select(x => x.VertragsNr).Distinct().ToArrayAsync()).ToDictionary(x => x, x => $"Vertrag {x}");
            // A participation without a participant maps to a null text.
            var tnvDisplayValues = tnvs.ToDictionary(x => x.ID, x => x.TeilnehmerID != null ? personDisplayValues[x.TeilnehmerID.Value] : null);

            ApplySourceValues(personDisplayValues, contactDisplayValues, contractDisplayValues, contractingDisplayValues, memberships, tnvDisplayValues, assignments);
        }

        /// <summary>
        /// Sets each assignment's display text by source kind. The dictionary indexers throw
        /// KeyNotFoundException when a source id has no entry, and an unlisted kind throws
        /// NotImplementedException.
        /// </summary>
        private void ApplySourceValues(Dictionary<int, string> personDisplayValues, Dictionary<int, string> contactDisplayValues, Dictionary<int, string> contractDisplayValues, Dictionary<int, string> contractingDisplayValues, (int, int?, int?)[] memberships, Dictionary<int, string> tnvDisplayValues, List<AssignmentViewModel> assignments)
        {
            foreach (var item in assignments)
            {
                switch (item.SourceType)
                {
                    case ResourceAssignmentSourceType.Person: item.ApplyDisplayText(personDisplayValues[item.SourceId]); break;
                    case ResourceAssignmentSourceType.Contact: item.ApplyDisplayText(contactDisplayValues[item.SourceId]); break;
                    case ResourceAssignmentSourceType.Contract: item.ApplyDisplayText(contractDisplayValues[item.SourceId]); break;
                    case ResourceAssignmentSourceType.Contracting: item.ApplyDisplayText(contractingDisplayValues[item.SourceId]); break;
                    case ResourceAssignmentSourceType.Membership:
                    case ResourceAssignmentSourceType.ContactMember:
                        // Single throws unless exactly one loaded membership matches the source
                        // id.
                        var membership = memberships.Single(x => x.Item1 == item.SourceId);
                        // A member person takes precedence over a member company. Example: a tuple
                        // (5, 12, 30) shows person 12.
                        if (membership.Item2 != null)
                        {
                            item.ApplyDisplayText(personDisplayValues[membership.Item2.Value]);
                        }
                        else
                        { item.ApplyDisplayText(contactDisplayValues[membership.Item3.Value]); }
                        break;
                    case ResourceAssignmentSourceType.Teilnahmeverlauf: item.ApplyDisplayText(tnvDisplayValues[item.SourceId]); break;
                    default: throw new NotImplementedException($"SourceType '{item.SourceType}' not implemented!");
                }
            }
        }

        /// <summary>
        /// Removes assignments of the given kind whose source id is in sourceIds but not in
        /// existingSourceIds. Example: with sourceIds [1,2,3] and existing [1,3], the assignments
        /// of that kind with source 2 are removed.
        /// </summary>
        private void RemoveObsoleteAssignments(int[] sourceIds, ResourceAssignmentSourceType sourceType, IEnumerable<int> existingSourceIds, List<AssignmentViewModel> assignments)
        {
            var obsoleteSourceIds = sourceIds.Where(x => !existingSourceIds.Contains(x)).ToArray();
            if (obsoleteSourceIds.Any())
            {
                // The filtered set is copied to an array first, so removing items does not change
                // the list while it is being enumerated.
                foreach (var item in assignments.Where(x => x.SourceType == sourceType && obsoleteSourceIds.Contains(x.SourceId)).ToArray())
                {
                    assignments.Remove(item);
                }
            }
        }
        #endregion
    }

    /// <summary>Texts of the resource manager's questions.</summary>
    internal static class CoreTexts
    {
        public const string Delete = "Löschen";
        public const string DelResources = "Ressourcen löschen";
        /// <summary>
        /// Each question is built as part 1, then the quoted type name, then part 2.
        /// </summary>
        public const string IfSureDelResources1 = "Sollen die ausgewählten Ressourcen vom Typ ";
        public const string IfSureDelResources2 = " wirklich gelöscht werden?";
        public const string DelResource = "Ressource löschen";
        public const string IfSureDelResource1 = "Soll die ausgewählte Ressource vom Typ ";
        public const string IfSureDelResource2 = " wirklich gelöscht werden?";
    }
}
