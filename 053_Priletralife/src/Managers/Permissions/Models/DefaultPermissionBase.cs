/*
 * Holds a permission's name, display text, description and integer access level, and turns them
 * into a standard Objects entity carrying one global AccessRights entry at that level; subclasses
 * supply only the object type.
 */
using System;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Managers.Permissions.Models;

public abstract class DefaultPermissionBase
{
	protected DefaultPermissionBase(string objectName, string displayName, string description, int accessLevel)
	{
		ObjectName = objectName;
		ObjectDisplayname = displayName;
		ObjectDescription = description;
		AccessLevel = accessLevel;
	}

	public string ObjectName { get; }
	public string ObjectDisplayname { get; }
	public string ObjectDescription { get; }

	public int AccessLevel { get; }

	public abstract ObjectTypen ObjectType { get; }

	internal Objects CreatePermissionObject()
	{
		var pg = new Objects
		{
			Objectname = this.ObjectName,
			Objecttype = (int)ObjectType,
			Displayname = ObjectDisplayname,
			Description = ObjectDescription,
			IsStandard = true
		};

		// The right is attached through the navigation collection, so no object ID is passed here.
		var ag = CreateDefaultGlobalAccess();
		pg.AccessRights.Add(ag);

		return pg;
	}

	/// <summary>
	/// Validity starts now with no end date; the object ID is set only when one is given, for
	/// attaching a right to an object that already exists.
	/// </summary>
	internal AccessRights CreateDefaultGlobalAccess(int? objectId = default)
	{
		var pa = new AccessRights
		{
			Level = AccessLevel,
			Zeitraum = new(DateTime.Now, null),
			TechDaten =
			{
				ErstelltUser = "SYS"
			}
		};

		if (objectId.HasValue)
		{
			pa.ObjectID = objectId.Value;
		}

		return pa;
	}
}
