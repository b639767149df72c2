/*
 * Builds relay commands whose can-execute check first asks the global AuthorizationProvider
 * whether the named permission object is allowed, then applies any condition the caller passes.
 */
using System;
using Raldero.Infrastructure.Core;

namespace Raldero.Infrastructure.Authorization
{
    public class AuthCommand<T> : RelayCommand<T>
    {
        /// <summary>
        /// The permission lambda calls HasAccess on every can-execute query, so a replaced provider
        /// or a changed access list takes effect without rebuilding the command.
        /// </summary>
        public AuthCommand(string CommandName, string PermissionObjectName, Action ExecuteMethode)
            : base(CommandName, ExecuteMethode, () => HasAccess(PermissionObjectName)) {
        }



        public AuthCommand(string CommandName, string PermissionObjectName, Action<T> ExecuteMethod)
            : base(CommandName, o => ExecuteMethod(o), x => HasAccess(PermissionObjectName)) {
        }



        public AuthCommand(string CommandName, string PermissionObjectName, Action ExecuteMethod, Func<bool> CanExecuteFunction)
            : base(CommandName, ExecuteMethod, () => HasAccess(PermissionObjectName) && CanExecuteFunction())
        {
            // These checks run after the base constructor has already received the lambdas; a null
            // argument still throws, but only once the base call has run.
            if (ExecuteMethod == null)
                throw new ArgumentException("ExecuteMethod");

            if (CanExecuteFunction == null)
                throw new ArgumentException("CanExecuteFunction");
        }


        public AuthCommand(string CommandName, string PermissionObjectName, Action<T> ExecuteMethod, Func<bool> CanExecuteFunction) 
            : base(CommandName, o => ExecuteMethod(o), x => HasAccess(PermissionObjectName) && CanExecuteFunction()) {
        }


        /// <summary>
        /// A null CanExecuteFunction here counts as no extra condition, leaving only the permission
        /// check.
        /// </summary>
        public AuthCommand(string CommandName, string PermissionObjectName, Action<T> ExecuteMethod, Func<T, bool> CanExecuteFunction)
            : base(CommandName, ExecuteMethod, x => HasAccess(PermissionObjectName) && (CanExecuteFunction == null || CanExecuteFunction(x))) {
        }


        private static bool HasAccess(string PermissionObjectName)
        {
            // Returns false while no provider has been initialized.
            return AuthorizationProvider.Instance?.CheckAccess(PermissionObjectName) ?? false;
        }
    }
}
