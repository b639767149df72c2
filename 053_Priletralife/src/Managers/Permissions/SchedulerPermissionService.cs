/*
 * Works out which user scheduler resources the current user may access, and at what level, and
 * caches the result. Loading keeps non-deleted resources whose ID starts with USER and belongs to
 * a user with an active person, and creates missing permission objects for them. It then reads the
 * currently valid access rights on those objects and keeps one per object. The result pairs the
 * number parsed from each object's name with that right's level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Raldero.Infrastructure.Security;
using Priletra.life.Managers.Permissions.Models;
using Priletra.life.Plugin;

namespace Priletra.life.Managers.Permissions;

public partial class SchedulerPermissionService : PermissionServiceBase, ISchedulerPermissionService
{
	private const string CacheKey = nameof(SchedulerPermissionService) + "::" + "AccessibleResources";

	/// <summary>
	/// A null from the cache triggers a load whose result is stored under CacheKey; an empty result
	/// is cached like any other.
	/// </summary>
	public IEnumerable<Tuple<int, AccessLevelSchedulerResources>> GetAccessibleResources()
	{
		IEnumerable<Tuple<int, AccessLevelSchedulerResources>> accessibleResources = null;
		FromCache(ref accessibleResources, CacheKey);

		if (accessibleResources == null)
		{
			accessibleResources = LoadAccessibleResources();
			ToCache(CacheKey, accessibleResources);
		}

		return accessibleResources;
	}

	private IEnumerable<Tuple<int, AccessLevelSchedulerResources>> LoadAccessibleResources()
	{
		using var dc = ConnectionManager.NewDataContext(nameof(LoadAccessibleResources));
		var qResourcesUsers = dc.SchedulerResources
			.AsNoTracking()
			.Where(k => k.TechDaten.Geloescht == false && k.ResourceID.StartsWith("USER"))
			.ToArray();

		// Only users whose person isn't deleted count; for example, resource USER12 is kept when
		// user 12 qualifies.
		var users = dc.User.AsNoTracking()
			.Where(x => x.Person != null && x.Person.TechDaten.Geloescht == false)
			.Select(x => x.ID)
			.ToArray();

		// Matches the digits of the resource ID exactly against the IDs of active users.
		qResourcesUsers = qResourcesUsers.Where(x => users.Any(y => new string(x.ResourceID.Where(c => char.IsDigit(c)).ToArray()) == y.ToString())).ToArray();

		// Loaded as a List so that EnsurePermissionObjects can append the objects it creates.
		var objects = dc.Objects.AsNoTracking().Where(x => x.Objecttype == (int)ObjectTypen.SchedulerResources).ToList();
		EnsurePermissionObjects(dc, qResourcesUsers, objects);

		var resourceIds = qResourcesUsers.Select(x => x.UniqueID.ToString());
		var relevantPermissionObjects = objects.Where(x => resourceIds.Contains(x.Objectname)).ToArray();
		// A right is kept when its filter group, client, person and validity bounds are each empty
		// or match the current values. For each object, the first right in RightsGuard.SortRights
		// order is picked in memory after ToArray, and only levels at or below the numeric value
		// of ReadAccess remain.
		var permissionObjectIds = relevantPermissionObjects.Select(x => x.ID);

		// Gruppieren von ObjectID für bessere Vergleichsperformance mit AccessLevel
		var accessibleResources = dc.AccessRights
			.AsNoTracking()
			.Where(c =>
				permissionObjectIds.Contains(c.ObjectID) &&
				c.TechDaten.Geloescht == false &&
				(c.TeilnehmerfilterID == null || GroupIds.Contains((int)c.TeilnehmerfilterID)) &&
				(c.MandantID == null || c.MandantID == IdentityManager.ClientId) &&
				(c.PersonID == null || c.PersonID == UserId) &&
				(c.Zeitraum.Von == null || c.Zeitraum.Von <= DateTime.Now) &&
				(c.Zeitraum.Bis == null || c.Zeitraum.Bis >= DateTime.Now)
			)
			.GroupBy(c => c.ObjectID)
			.ToArray()
			.Select(a => new { Key = a.Key, Value = a.OrderBy(g => RightsGuard.SortRights(g)).FirstOrDefault() })
			.Where(a => a.Value.Level <= (int)AccessLevelSchedulerResources.ReadAccess)
			.ToArray()
			.Select(x => new Tuple<int, AccessLevelSchedulerResources>(
				int.Parse(relevantPermissionObjects.Single(y => y.ID == x.Key).Objectname), (AccessLevelSchedulerResources)x.Value.Level));

		return accessibleResources;
	}

	/// <summary>
	/// Registers a permission object (with the default permission) for each resource that has
	/// none yet, named by the resource's UniqueID; the new objects are added to the list.
	/// </summary>
	private void EnsurePermissionObjects(Priletra.life.data.QlDataContext dc, IEnumerable<SchedulerResources> resources, List<Objects> objects)
	{
		// Resources are matched to objects by their UniqueID string; when none are missing,
		// nothing is written.
		var missing = resources.Where(r => !objects.Any(o => o.Objectname == r.UniqueID.ToString())).ToArray();
		if (missing.Length == 0)
			return;
		foreach (var resource in missing)
		{
			var permissionObject = new Objects
			{
				Objectname = resource.UniqueID.ToString(),
				Objecttype = (int)ObjectTypen.SchedulerResources,
				Displayname = resource.ResourceName,
				IsStandard = false
			};
			EnsureDefaultPermissions(permissionObject);
			dc.Objects.Add(permissionObject);
			objects.Add(permissionObject);
		}
		// One save stores all new objects with their default rights, so the access-rights query
		// that follows finds them.
		dc.SaveChanges();
	}

	/// <summary>
	/// Each new object starts with a single AccessAllowed right carrying no group, client or person
	/// restriction.
	/// </summary>
	private void EnsureDefaultPermissions(Objects PermissionObject)
	{
		var pa = new AccessRights
		{
			Level = (int)AccessLevelSchedulerResources.AccessAllowed,
			TechDaten = { GeaendertUser = "AUTO" }
		};

		PermissionObject.AccessRights.Add(pa);
	}
}
