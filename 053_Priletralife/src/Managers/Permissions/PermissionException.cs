using Raldero.Infrastructure.Security;
using System;

namespace Priletra.life.Managers.Permissions {
    public partial class PermissionException : Exception
    {


        /// <summary>
        /// PermissionType keeps its default here, since no constructor shown assigns it.
        /// </summary>
        public PermissionException() : this(PermissionTypes.Undefined) {
        }


        public PermissionTypes PermissionType { get; }


        /// <summary>
        /// The message-only constructors leave PermissionType unset.
        /// </summary>
        public PermissionException(string message) : this(message, null) {
        }

        public PermissionException(string message, Exception innerException)  : base(message, innerException) {
        }



    }
}
