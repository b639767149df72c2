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
using NumericAnalyticsResult = System.Collections.Generic.Dictionary<int, (double Min, double Max, double Avg)>;

namespace Priletra.life.Content.Orga.Ressourcen.Managers
{
    public partial class ResourceManager
    {
        #region Singleton
        private static ResourceManager? _Instance;
        internal static ResourceManager Instance
        {
            get
            {
                // Lazy creation without locking; meant for use from one thread.
                if (_Instance == null)
                {
                    _Instance = new ResourceManager();
                }
                return _Instance;
            }
        }
        #endregion

        #region Permissions
        public bool CanWriteResource => PermissionManager.AllowSavePage<ResourcesPage>();
        public bool CanReadResource => PermissionManager.AllowViewPage<ResourcesPage>();
        /// <summary>
        /// Every command permission also requires the page save permission.
        /// </summary>
        public bool CanCreateResource => CanWriteResource && PermissionManager.AllowCommand<ResourcesPage>(ResourcesPage.AddCommand);
        public bool CanEditResource => CanWriteResource && PermissionManager.AllowCommand<ResourcesPage>(ResourcesPage.EditCommand);
        public bool CanDeleteResource => CanWriteResource && PermissionManager.AllowCommand<ResourcesPage>(ResourcesPage.DelCommand);
        public bool CanCreateResourceType => CanWriteResource && PermissionManager.AllowCommand<ResourcesPage>(ResourcesPage.AddRessourceartCommand);
        public bool CanEditResourceType => CanWriteResource && PermissionManager.AllowCommand<ResourcesPage>(ResourcesPage.EditRessourceartCommand);
        public bool CanDeleteResourceType => CanWriteResource && PermissionManager.AllowCommand<ResourcesPage>(ResourcesPage.DelRessourceartCommand);
        public bool CanWriteAssignment => PermissionManager.AllowSavePage<ResourceBookingPage>();
        public bool CanReadAssignment => PermissionManager.AllowViewPage<ResourceBookingPage>();
        public bool CanCreateAssignment => CanWriteAssignment && PermissionManager.AllowCommand<ResourceBookingPage>(ResourceBookingPage.AddCommand);
        public bool CanEditAssignment => CanWriteAssignment && PermissionManager.AllowCommand<ResourceBookingPage>(ResourceBookingPage.EditCommand);
        public bool CanDeleteAssignment => CanWriteAssignment && PermissionManager.AllowCommand<ResourceBookingPage>(ResourceBookingPage.DelCommand);
        #endregion

        #region Ressourcenart
        internal async Task<Ressourcenarten[]> LoadResourceTypesAsync(InternalResourceType? InternalResourceType = null)
        {
            using var dbContext = new QlDataContext("LoadResourceTypesAsync");
            // The optional type is matched against the enum's name in Bezeichnung; without a type
            // every resource type is returned, sorted by name and then order.
            var result = await dbContext.Ressourcenarten
                .Where(x => !InternalResourceType.HasValue || x.Bezeichnung == InternalResourceType.ToString()).OrderBy(x => x.Bezeichnung).ThenBy(x => x.Reihenfolge)
                .ToArrayAsync();
            return result;
        }
        internal async Task<bool> DeleteResourceTypeAsync(int Id)
        {
            if (!CanDeleteResourceType)
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Löschen einer Ressourcenart.");
            }

            await using var db = ConnectionManager.NewDataContext("DeleteResourceTypeAsync");
            var resourceType = await db.Ressourcenarten.SingleAsync(x => x.ID == Id);

            // Only resources that are not marked deleted block the deletion of the type.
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
                // The default answer is No, so a dialog closed without a choice deletes nothing.
                if (Msg.Show("Ressourcenart löschen", "Ressourcenart löschen", $"Wollen Sie wirklich die Ressourcenart \"{resourceType.Bezeichnung}\" löschen?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
                {
                    // Deletion is soft: the record stays and is marked deleted with time and user.
                    var techDaten = resourceType.TechDaten;
                    techDaten.Geloescht = true;
                    techDaten.GeloeschtDatum = DateTime.Now;
                    techDaten.GeloeschtUser = MainModule.ActUser.Acronym;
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
        internal async Task<Priletra.life.data.EntityClasses.Ressourcen[]> LoadResourcesAsync(int ResourceTypeId)
        {
            if (!CanReadResource)
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Lesen einer Ressource.");
            }
            await using var db = ConnectionManager.NewDataContext("LoadResourcesAsync");
            var resources = await db.Ressourcen.Where(x => x.RessourcenartID == ResourceTypeId && !x.TechDaten.Geloescht).OrderBy(x => x.Bezeichnung).ToArrayAsync();
            var resourceIds = resources.Select(x => x.ID);

            // Nothing is read from this result: the query runs only so the context tracks the
            // filter entries and, through relationship fix-up, attaches them to the returned
            // resources' navigation collections.
            await db.FilterfelderRessourcenEinträge.Where(x => resourceIds.Contains(x.RessourceID)).ToArrayAsync();
            // Loaded for the same fix-up: deleted availabilities are left out, so the resources'
            // availability collections hold only live periods, ordered by start.
            await db.RessourcenVerfügbarkeiten.Where(x => x.RessourceID != null && resourceIds.Contains((int)x.RessourceID) && !x.TechDaten.Geloescht).OrderBy(x => x.Zeitraum.Von).ToArrayAsync();
            return resources;
        }

        internal async Task<ResourceViewModel[]> LoadResourcesAsync(Expression<Func<Priletra.life.data.EntityClasses.Ressourcen, bool>> resourceWherePredicate, LoadParameter parameter)
        {
            Priletra.life.data.EntityClasses.Ressourcen[] resources;
            RessourcenFilter[] filters;
            FilterfelderRessourcenEinträge[] filterEntries;
            RessourcenVerfügbarkeiten[] availabilities;
            RessourcenZuweisung[] assignments = [];
            ResourceOccupancyInfoModel[] occInfoModels = [];

            using (var db = ConnectionManager.NewDataContext("LoadResourcesAsync"))
            {
                // Load resources
                resources = await db.Ressourcen.Where(resourceWherePredicate).OrderBy(x => x.Bezeichnung).ToArrayAsync();
                // An empty result returns early, which also keeps resources[0] below from
                // throwing.
                if (resources.Length == 0)
                {
                    return [];
                }

                // Load filters
                filters = await db.FilterRessource.Where(x => x.RessourcenartID == resources[0].RessourcenartID && !x.TechDaten.Geloescht).ToArrayAsync();

                // Load filterEntries
                filterEntries = [];
                if (filters.Length > 0)
                {
                    var resourceIds = resources.Select(x => x.ID);
                    filterEntries = await db.FilterfelderRessourcenEinträge.Where(x => resourceIds.Contains(x.RessourceID)).ToArrayAsync();
                }

                // Load availabilities
                availabilities = [];
                if(parameter.ResourceIncludes.HasFlag(ResourceIncludes.Availabilities))
                {
                    var resourceIds = resources.Select(x => x.ID);
                    availabilities = await db.RessourcenVerfügbarkeiten.Where(x => x.RessourceID != null && resourceIds.Contains((int)x.RessourceID) && !x.TechDaten.Geloescht).OrderBy(x => x.Zeitraum.Von).ToArrayAsync();
                }

                // Load assignments and resevations
                if (parameter.ResourceIncludes.HasFlag(ResourceIncludes.AssignmentAndReservation))
                {
                    var resourceIds = resources.Select(x => x.ID).ToArray();
                    // Only assignments still running on the reference date or open-ended are
                    // loaded, which is the same set CalculateOccupancyInfos expects.
                    assignments = await db.RessourcenZuweisung.Where(x => resourceIds.Contains(x.RessourceID.Value) && (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= parameter.ReferenceDate)).ToArrayAsync();

                    if (assignments.Length > 0)
                    {
                        // Occupancy is only worked out when at least one assignment exists;
                        // resources without any get a null occupancy model in the view model
                        // below.
                        occInfoModels = CalculateOccupancyInfos(resources, parameter.ReferenceDate, assignments).ToArray();
                    }
                }
            }

            // Create ViewModel
            var resourceViewModels = resources.Select(x => new ResourceViewModel(
                x,
                filters.Where(y => y.RessourcenartID == x.RessourcenartID).Select(z => new RessourcenFilterItem() { Filter = z, Value = filterEntries.Where(w => w.RessourceID == x.ID && w.FilterfeldID == z.ID).FirstOrDefault() }).ToArray(),
                availabilities.Where(y => y.RessourceID == x.ID).Select(z => new AvailabilityViewModel(z.ID, z.RessourceID, z.Modus, z.Anzahl, z.Bezeichnung, z.Zeitraum.Von, z.Zeitraum.Bis)).ToArray(),
                assignments.Where(y => y.RessourceID == x.ID).ToArray(),
                occInfoModels.AsEnumerable().FirstOrDefault(y => y.ResourceId == x.ID)
            )).ToArray();

            return resourceViewModels;
        }

        internal async Task<ResourceViewModel[]> LoadResourcesByProductAsync(int productId, LoadParameter? parameter = null)
        {
            parameter ??= new LoadParameter();
            // Selects resources with at least one live assignment to the product that is still
            // running on the reference date or open-ended.
            Expression<Func<Priletra.life.data.EntityClasses.Ressourcen, bool>> predicate = x => x.Zuweisungen.Any(y => !y.TechDaten.Geloescht && y.ProduktID == productId && (y.Zeitraum.Bis == null || y.Zeitraum.Bis >= parameter.ReferenceDate));
            return await LoadResourcesAsync(predicate, parameter);
        }

        /// <summary>
        /// Gets the assignments of assets of the given product. The assets are joined with the specified assignments and informations. (Caller should filter not needed info properties to reduce
        /// data overhead).
        /// </summary>
        internal async Task<AssignmentViewModel[]> LoadBookingsByProductAsync(int productId, LoadParameter? parameter = null)
        {
            parameter ??= new LoadParameter();
            AssignmentViewModel[] asgVm;
            NumericAnalyticsResult personNumericAnalytics = [];

            using (var db = ConnectionManager.NewDataContext("LoadBookingsByProductAsync"))
            {
                // Ressource assignments
                asgVm = await db.RessourcenZuweisung
                    .Where(x =>
                        !x.TechDaten.Geloescht &&
                        x.ProduktID == productId &&
                        x.Status == 0 &&
                        (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= parameter.ReferenceDate)
                    )
                    .Select(x => new AssignmentViewModel(x.ID, x.ZuweisungsquelleArtID, x.ZuweisungsquelleID, x.ProduktID, x.RessourceID, x.Zuordnung, x.Anzahl, x.Status, x.Zeitraum.Von, x.Zeitraum.Bis, false))
                    .ToArrayAsync();

                await LoadAssignmentSourcesAsync(db, asgVm.ToList());

                if (parameter.SpodResourceIncludes.HasFlag(SpodResourceLoadIncludes.NumericAnalytics))
                {
                    // Only person sources are analysed; the ids are made distinct so each person
                    // is calculated once.
                    personNumericAnalytics = await NumericAnalytics.Calc(db, asgVm.Where(x => x.SourceType == ResourceAssignmentSourceType.Person).Select(x => x.SourceId).Distinct(), parameter.NumericAnalyticsVmd ?? [], parameter.ReferenceDate);
                }
            }

            // Asset numeric analytics
            if (parameter.NumericAnalyticsVmd != null && personNumericAnalytics.Count > 0)
            {
                foreach (var item in asgVm)
                {
                    if (item.SourceType != ResourceAssignmentSourceType.Person)
                    { continue; }

                    // The indexer expects a result for every person id passed in; a person left
                    // out of the result makes this throw.
                    item.NumericAnalytics = personNumericAnalytics[item.SourceId];
                }
            }

            return asgVm;
        }
        internal static async Task<AssignmentViewModel[]> GetBookingsByProductAsync(int productId, LoadParameter? parameter = null)
        {
            return await Instance.LoadBookingsByProductAsync(productId, parameter);
        }
        internal async Task<ProduktViewModel[]> LoadProductsAsync(params int[] productIds)
        {
            using (var db = ConnectionManager.NewDataContext("LoadBookingsByProductAsync"))
            {
                return await db.Produkte
                    .Where(x => productIds.Contains(x.ID))
                    .Select(x => new ProduktViewModel(
                        x.ID,
                        x.Bezeichnung))
                    .ToArrayAsync();
            }
        }

        /// <summary>
        /// Lädt die Auslastung in bezug auf ein bestimmtes Datum.
        /// </summary>
        internal async Task<ResourceOccupancyInfoModel[]> LoadOccupanciesAsync(Priletra.life.data.EntityClasses.Ressourcen[] resources, DateTime referenceDate)
        {
            using (var db = ConnectionManager.NewDataContext("CalcOccupancy"))
            {
                var resourceIds = resources.Select(x => x.ID).ToArray();
                var assignments = await db.RessourcenZuweisung.Where(x => resourceIds.Contains(x.RessourceID.Value) && (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= referenceDate)).ToArrayAsync();

                return CalculateOccupancyInfos(resources, referenceDate, assignments).ToArray();
            }
        }

        /// <summary>
        /// Reads resource.Verfügbarkeiten, so the availabilities must already be loaded into the
        /// resources; otherwise the sums see an empty collection. The result is lazy and is
        /// evaluated on enumeration.
        /// </summary>
        private IEnumerable<ResourceOccupancyInfoModel> CalculateOccupancyInfos(Priletra.life.data.EntityClasses.Ressourcen[] resources, DateTime referenceDate, RessourcenZuweisung[] relevantAssignments)
        {
            foreach (var resource in resources)
            {
                // Verfügbarkeit berechnen
                var available = resource.AnzahlStandard;
                if (resource.VerfügbarkeitsmodusStandard != AvailabilityMode.Special)
                {
                    // For any mode other than Special, the standard count is replaced by the sum
                    // of the Special periods covering the reference date; a period with no count
                    // counts as 1, and no covering period gives 0. Example: two covering periods
                    // with counts 3 and null give 4.
                    available = resource.Verfügbarkeiten.Where(x => x.Modus == AvailabilityMode.Special && (!x.Zeitraum.Von.HasValue || x.Zeitraum.Von.Value <= referenceDate) && (!x.Zeitraum.Bis.HasValue || x.Zeitraum.Bis.Value >= referenceDate))
                        .Sum(x => x.Anzahl.GetValueOrDefault(1));
                }
                else
                {
                    // In Special mode the standard count is kept and reduced by the Unavailable
                    // periods covering the reference date. Example: standard 10, covering
                    // Unavailable periods 2 and null leave 7. Open ends on Von or Bis count as
                    // covering.
                    var unavailable = resource.Verfügbarkeiten.Where(x => x.Modus == AvailabilityMode.Unavailable && (!x.Zeitraum.Von.HasValue || x.Zeitraum.Von.Value <= referenceDate) && (!x.Zeitraum.Bis.HasValue || x.Zeitraum.Bis.Value >= referenceDate))
                        .Sum(x => x.Anzahl.GetValueOrDefault(1));
                    available -= unavailable;
                }

                // Belegung berechnen
                var relAssignments = relevantAssignments.Where(x => x.RessourceID == resource.ID).ToArray();
                // Assignments whose status is neither Available nor Reserved add to neither sum.
                // The caller's query decides which assignments arrive here, so deleted ones are
                // only excluded if the caller filtered them.
                var occupiedByAvailableAssignments = relAssignments.Where(x => x.Status == ResourceAssignmentStatus.Available).Sum(x => x.Anzahl);
                var occupiedByReservedAssignments = relAssignments.Where(x => x.Status == ResourceAssignmentStatus.Reserved).Sum(x => x.Anzahl);

                // Record
                yield return new ResourceOccupancyInfoModel(resource.ID, occupiedByAvailableAssignments, occupiedByReservedAssignments, available);
            }
        }

        internal async Task<bool> DeleteResourcesAsync(int[] Ids, ResourceTypeViewModel resourceType)
        {
            if (!CanDeleteResource)
            {
                throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Löschen von Ressourcen.");
            }

            Msg msg;
            // The plural text is used only for more than one id; an empty array gets the singular
            // wording.
            if (Ids.Length > 1)
                msg = Msg.Question(CoreTexts.Delete, CoreTexts.DelResources, $"{CoreTexts.IfSureDelResources1}\"{resourceType.Bezeichnung}\"{CoreTexts.IfSureDelResources2}", MsgButtons.YesNo, MsgIcons.Warning);
            else
                msg = Msg.Question(CoreTexts.Delete, CoreTexts.DelResource, $"{CoreTexts.IfSureDelResource1}\"{resourceType.Bezeichnung}\"{CoreTexts.IfSureDelResource2}", MsgButtons.YesNo, MsgIcons.Warning);

            if (msg.Show() == MsgResult.Yes)
            {
                using var db = ConnectionManager.NewDataContext("DeleteResourcesAsync");
                // Ids not found are skipped silently; the method still returns true after
                // confirmation.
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

        internal async Task<Dictionary<int, string>> LoadCompanyDisplayValues(int[] Ids)
        {
            using var db = ConnectionManager.NewDataContext("LoadCompanyDisplayValues");
            return await db.FirmenStammdaten.Where(x => Ids.Contains(x.ID)).Select(x => new { x.ID, x.DisplayName }).ToDictionaryAsync(x => x.ID, x => x.DisplayName);
        }

        internal async Task<Dictionary<int, string>> LoadPersonDisplayValues(int[] Ids)
        {
            using var db = ConnectionManager.NewDataContext("LoadPersonDisplayValues");
            return await db.Personen.Where(x => Ids.Contains(x.ID)).Select(x => new { x.ID, DisplayName = x.ServiceComplete }).ToDictionaryAsync(x => x.ID, x => x.DisplayName);
        }
        #endregion

        #region Booking
        internal async Task<(ResourceViewModel[] Resources, AssignmentViewModel[] Assignments)> LoadAssignmentsAsync(ResourceTypeViewModel? ResourceType = null, int[]? resourceIds = null, bool includeAvailabilities = false)
        {
            using var db = ConnectionManager.NewDataContext("LoadAssignmentsAsync");
            var resources = await db.Ressourcen.Where(x => !x.TechDaten.Geloescht && (ResourceType == null || x.RessourcenartID == ResourceType.ID) && (resourceIds == null || resourceIds.Contains(x.ID))).OrderBy(x => x.Bezeichnung).ToArrayAsync();

            var assignments = db.RessourcenZuweisung.Where(x => !x.TechDaten.Geloescht);
            if (resourceIds != null || ResourceType != null)
            {
                // Explicit resource ids win over the type filter; with neither, all live
                // assignments are loaded.
                var resIds = resourceIds ?? resources.Select(x => x.ID).ToArray();
                assignments = assignments.Where(x => resIds.Contains(x.RessourceID.Value));
            }

            // TimeFrom.Value throws when an assignment has no start date.
            var assignmentVMs = assignments.Select(x => new AssignmentViewModel(x.ID, x.ZuweisungsquelleArtID, x.ZuweisungsquelleID, x.ProduktID, x.RessourceID, x.Zuordnung, x.Anzahl, x.Status, x.Zeitraum.Von, x.Zeitraum.Bis)).OrderByDescending(x => x.TimeFrom.Value).ToList();

            // assignmentVMs is an in-memory list used inside a database query; whether this
            // translates depends on the provider, unlike the source query in
            // LoadAssignmentSourcesAsync.
            var personDisplayValues = await db.Personen.Where(x => assignmentVMs.Any(y => y.SourceType == ResourceAssignmentSourceType.Person && y.SourceId == x.ID)).Select(x => new { x.ID, DisplayName = x.ServiceComplete }).ToDictionaryAsync(x => x.ID, x => x.DisplayName);
            var contactDisplayValues = await db.FirmenKontakte.Where(x => assignmentVMs.Any(y => y.SourceType == ResourceAssignmentSourceType.Contact && y.SourceId == x.ID)).Select(x => new { x.ID, DisplayName = x.Service }).ToDictionaryAsync(x => x.ID, x => x.DisplayName);
            var contractDisplayValues = await db.FirmenContracting.Where(x => assignmentVMs.Any(y => y.SourceType == ResourceAssignmentSourceType.Contracting && y.SourceId == x.ID)).Select(x => new { x.ID, DisplayName = x.ContButyctextTX }).ToDictionaryAsync(x => x.ID, x => x.DisplayName);
            var memberships = db.FirmenKontaktMitglied.Where(x => assignmentVMs.Any(y => y.SourceType == ResourceAssignmentSourceType.ContactMember && y.SourceId == x.ID)).Select(x => new { x.ID, x.KontaktID, x.PersonenID }).ToArray();
            // The participant text is looked up in the person or contact dictionaries built above,
            // so those must be filled first; a participant whose person or contact was not loaded
            // there makes the indexer throw.
            var tnvDisplayValues = await db.TeilnehmerEinladung.Where(x => assignmentVMs.Any(y => y.SourceType == ResourceAssignmentSourceType.EventboardParticipantSingle && y.SourceId == x.ID)).Select(x => new { x.ID, x.PersonenID, x.KontaktID }).ToDictionaryAsync(x => x.ID, x => x.PersonenID != null ? personDisplayValues[x.PersonenID.Value] : contactDisplayValues[x.KontaktID.Value]);

            foreach (var item in assignmentVMs)
            {
                switch (item.SourceType)
                {
                    // Every lookup uses the dictionary indexer, so a source id with no matching
                    // record throws KeyNotFoundException instead of leaving the text empty.
                    case ResourceAssignmentSourceType.Person: item.SourceText = personDisplayValues[item.SourceId]; break;
                    case ResourceAssignmentSourceType.Contact: item.SourceText = contactDisplayValues[item.SourceId]; break;
                    case ResourceAssignmentSourceType.Contracting: item.SourceText = contractDisplayValues[item.SourceId]; break;
                    case ResourceAssignmentSourceType.ContactMember:
                        var membership = memberships.Single(x => x.ID == item.SourceId);
                        if (membership.PersonenID != null)
                        { item.SourceText = personDisplayValues[membership.PersonenID.Value]; }
                        else
                        { item.SourceText = contactDisplayValues[membership.KontaktID.Value]; }
                        break;
                    case ResourceAssignmentSourceType.EventboardParticipantSingle: item.SourceText = tnvDisplayValues[item.SourceId]; break;
                    default: throw new NotImplementedException($"SourceType '{item.SourceType}' not implemented!");
                }
            }

            var availabilities = db.RessourcenVerfügbarkeiten.Where(x => !x.TechDaten.Geloescht);
            if (resourceIds != null || ResourceType != null)
            {
                var resIds = resourceIds ?? resources.Select(x => x.ID).ToArray();
                availabilities = availabilities.Where(x => resIds.Contains(x.RessourceID.Value));
            }

            var availabilityVMs = availabilities.Select(x => new AvailabilityViewModel(x.ID, x.RessourceID, x.Modus, x.Anzahl, x.Bezeichnung, x.Zeitraum.Von, x.Zeitraum.Bis)).OrderByDescending(x => x.TimeFrom).ToList();

            var resourceVMs = resources.Select(x => new ResourceViewModel(x)).ToArray();
            foreach (var item in resourceVMs)
            {
                item.Assignments = assignmentVMs.Where(x => x.ResourceId == item.Id).ToArray();
                item.Availabilities = availabilityVMs.Where(x => x.ResourceId == item.Id).ToArray();
            }

            return (resourceVMs, [.. assignmentVMs]);
        }

        internal async Task<AssignmentViewModel[]> LoadAssignmentsBySourceAsync((ResourceAssignmentSourceType sourceType, int[] sourceIds)[] sourceIds)
        {
            using var db = ConnectionManager.NewDataContext("LoadAssignmentsBySourceAsync");
            var assignmentVMs = await db.RessourcenZuweisung.Where(x => sourceIds.Any(y => y.sourceType == x.ZuweisungsquelleArtID && y.sourceIds.ToArray().Contains(x.ZuweisungsquelleID))).Select(x => new AssignmentViewModel(x.ID, x.ZuweisungsquelleArtID, x.ZuweisungsquelleID, x.ProduktID, x.RessourceID, x.Zuordnung, x.Anzahl, x.Status, x.Zeitraum.Von, x.Zeitraum.Bis)).ToListAsync();

            await LoadAssignmentSourcesAsync(db, assignmentVMs);

            return [.. assignmentVMs];
        }

        private async Task LoadAssignmentSourcesAsync(QlDataContext db, List<AssignmentViewModel> assignments)
        {
            var sourceIds = assignments.Select(x => new { x.SourceType, x.SourceId }).Distinct().ToArray();
            var personDisplayValues = await db.Personen.Where(x => sourceIds.Any(y => y.SourceType == ResourceAssignmentSourceType.Person && y.SourceId == x.ID)).Select(x => new { x.ID, DisplayName = x.ServiceComplete }).ToDictionaryAsync(x => x.ID, x => x.DisplayName);
            var contactDisplayValues = await db.FirmenKontakte.Where(x => sourceIds.Any(y => y.SourceType == ResourceAssignmentSourceType.Contact && y.SourceId == x.ID)).Select(x => new { x.ID, DisplayName = x.Service }).ToDictionaryAsync(x => x.ID, x => x.DisplayName);
            var contractDisplayValues = await db.FirmenContracting.Where(x => sourceIds.Any(y => y.SourceType == ResourceAssignmentSourceType.Contracting && y.SourceId == x.ID)).Select(x => new { x.ID, DisplayName = x.ContButyctextTX }).ToDictionaryAsync(x => x.ID, x => x.DisplayName);
            // Membership tuples are (ID, PersonenID, KontaktID); ApplySourceValues reads Item2 as
            // the person and Item3 as the contact.
            var memberships = db.FirmenKontaktMitglied.Where(x => sourceIds.Any(y => y.SourceType == ResourceAssignmentSourceType.ContactMember && y.SourceId == x.ID)).Select(x => new ValueTuple<int, int?, int?>(x.ID, x.PersonenID, x.KontaktID)).ToArray();
            // Relies on personDisplayValues and contactDisplayValues having been loaded just
            // above; the order of these queries matters.
            var tnvDisplayValues = await db.TeilnehmerEinladung.Where(x => sourceIds.Any(y => y.SourceType == ResourceAssignmentSourceType.EventboardParticipantSingle && y.SourceId == x.ID)).Select(x => new { x.ID, x.PersonenID, x.KontaktID }).ToDictionaryAsync(x => x.ID, x => x.PersonenID != null ? personDisplayValues[x.PersonenID.Value] : contactDisplayValues[x.KontaktID.Value]);

            ApplySourceValues(personDisplayValues, contactDisplayValues, contractDisplayValues, memberships, tnvDisplayValues, assignments);
        }

        private void ApplySourceValues(Dictionary<int, string> personDisplayValues, Dictionary<int, string> contactDisplayValues, Dictionary<int, string> contractDisplayValues, (int, int?, int?)[] memberships, Dictionary<int, string> tnvDisplayValues, List<AssignmentViewModel> assignments)
        {
            foreach (var item in assignments)
            {
                switch (item.SourceType)
                {
                    case ResourceAssignmentSourceType.Person: item.ApplyDisplayText(personDisplayValues[item.SourceId]); break;
                    case ResourceAssignmentSourceType.Contact: item.ApplyDisplayText(contactDisplayValues[item.SourceId]); break;
                    case ResourceAssignmentSourceType.Contracting: item.ApplyDisplayText(contractDisplayValues[item.SourceId]); break;
                    case ResourceAssignmentSourceType.ContactMember:
                        // Single throws when the membership for this source id is missing.
                        var membership = memberships.Single(x => x.Item1 == item.SourceId);
                        // A membership naming a person shows the person; otherwise its contact is
                        // shown, and KontaktID must then be set.
                        if (membership.Item2 != null)
                        {
                            item.ApplyDisplayText(personDisplayValues[membership.Item2.Value]);
                        }
                        else
                        { item.ApplyDisplayText(contactDisplayValues[membership.Item3.Value]); }
                        break;
                    case ResourceAssignmentSourceType.EventboardParticipantSingle: item.ApplyDisplayText(tnvDisplayValues[item.SourceId]); break;
                    default: throw new NotImplementedException($"SourceType '{item.SourceType}' not implemented!");
                }
            }
        }

        private void RemoveObsoleteAssignments(int[] sourceIds, ResourceAssignmentSourceType sourceType, IEnumerable<int> existingSourceIds, List<AssignmentViewModel> assignments)
        {
            // Source ids that were requested but no longer exist; their assignments are removed
            // from the list in place.
            var obsoleteSourceIds = sourceIds.Where(x => !existingSourceIds.Contains(x)).ToArray();
            if (obsoleteSourceIds.Any())
            {
                // ToArray takes a copy first, so removing from the list does not disturb the
                // enumeration.
                foreach (var item in assignments.Where(x => x.SourceType == sourceType && obsoleteSourceIds.Contains(x.SourceId)).ToArray())
                {
                    assignments.Remove(item);
                }
            }
        }
        #endregion
    }
}
