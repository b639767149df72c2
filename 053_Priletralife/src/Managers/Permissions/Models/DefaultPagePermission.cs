/*
 * Built-in page permission whose page access level is stored as its integer value, with the object
 * type fixed to Page.
 */
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Managers.Permissions.Models;

public class DefaultPagePermission : DefaultPermissionBase
{
	public DefaultPagePermission(string objectName, string displayName, string description, AccessLevelPage accessLevel) :
		base(objectName, displayName, description, (int)accessLevel)
	{
	}

	public override ObjectTypen ObjectType => ObjectTypen.Page;
}
