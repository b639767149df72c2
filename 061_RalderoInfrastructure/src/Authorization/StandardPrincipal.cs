/*
 * Principal that answers role checks from a StandardIdentity, falling back to an AnonymousIdentity
 * while none is set.
 */
using System.Linq;
using System.Security.Principal;

namespace Raldero.Infrastructure.Authorization
{
    internal class StandardPrincipal : IPrincipal
    {
        private StandardIdentity _identity;

        public StandardIdentity Identity
        {
            get
            {
                // While no identity is set, each read creates a new anonymous identity, so
                // IsInRole finds no role.
                return _identity ?? new AnonymousIdentity();
            }
            set
            {
                _identity = value;
            }
        }

        IIdentity IPrincipal.Identity
        {
            get { return Identity; }
        }

        public bool IsInRole(string role)
        {
            // Exact, case-sensitive match against the identity's role array.
            return Identity.Roles.Contains(role);
        }
    }
}
