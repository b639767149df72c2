/*
 * Exception that carries a permission type. The parameterless constructor passes Undefined, while
 * the message constructors leave PermissionType at the enum's default and forward the message and
 * inner exception to the base class.
 */
using Raldero.Infrastructure.Security;
using System;

namespace Priletra.life.Managers.Permissions {
    public partial class PermissionException : Exception
    {


        public PermissionException() : this(PermissionTypes.Undefined) {
        }

        public PermissionException(PermissionTypes PermissionType) {
            this.PermissionType = PermissionType;
        }


        public PermissionTypes PermissionType { get; }


        public PermissionException(string message) : this(message, null) {
        }

        public PermissionException(string message, Exception innerException)  : base(message, innerException) {
        }



    }
}
