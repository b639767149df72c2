/*
 * Built-in command permission whose command access level is stored as its integer value, with the
 * object type fixed to Command.
 */
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Managers.Permissions.Models;

public class DefaultCommandPermission : DefaultPermissionBase
{
	public DefaultCommandPermission(string objectName, string displayName, string description, AccessLevelCommand accessLevel) :
		base(objectName, displayName, description, (int)accessLevel)
	{
	}

	public override ObjectTypen ObjectType => ObjectTypen.Command;
}
