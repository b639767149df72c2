/*
 * Grants access when an operation name appears in an access list loaded by InitializeAcl.
 */
using System;
using System.Linq;

namespace Raldero.Infrastructure.Authorization
{
    public class StandardAuthorizationProvider : AuthorizationProvider
    {
        /// <summary>
        /// Static, so every instance shares this list and the last InitializeAcl call wins.
        /// </summary>
        private static string[] _operations;

        public void InitializeAcl(object[] parameters)
        {
            _operations = parameters.Cast<string>().ToArray();
        }

        public override bool CheckAccess(string operation)
        {
            if (String.IsNullOrEmpty(operation))
                return false;

            // The comparison ignores case, so "edit" matches "EDIT"; a null or empty name, or an
            // unset or empty list, always denies.
            return _operations != null && _operations.Length != 0 && _operations.Any(p => p.ToUpperInvariant() == operation.ToUpperInvariant());
        }

        public override bool CheckAccess(object commandParameter)
        {
            string operation = Convert.ToString(commandParameter);
            return CheckAccess(operation);
        }
    }
}
