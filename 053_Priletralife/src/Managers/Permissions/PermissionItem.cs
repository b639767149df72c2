/*
 * Bundles an object id with its access rights, its view permission and a DateTime stored as
 * CacheTime, all as public fields that the constructor sets.
 */
using Priletra.life.data.EntityClasses;
using System;
using Raldero.Infrastructure.Security;

namespace Priletra.life.Managers.Permissions
{
    public class PermissionItem
    {
        public int ObjectId;
        public DateTime CacheTime;
        public AccessRights[] Rights;
        public ViewPermission ViewPermission;

        public PermissionItem(int objectId, DateTime CacheTime, AccessRights[] Rights, ViewPermission viewPermission) {
            this.ObjectId = objectId;
            this.CacheTime = CacheTime;
            this.Rights = Rights;
            this.ViewPermission = viewPermission;
        }

    }
}
