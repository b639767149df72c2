/*
 * Pairs an object name with a list of access rights, which the constructor creates empty so
 * callers can add to it at once.
 */
using System.Collections.Generic;

namespace Priletra.life.Managers.Permissions {
    public class PermissionAccessModel
    {

        public PermissionAccessModel() {
            Permissions = new List<data.EntityClasses.AccessRights>();
        }

        public string ObjectName { get; set; }
        public List<data.EntityClasses.AccessRights> Permissions { get; set; }



    }


}
