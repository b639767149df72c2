/*
 * Fixed-value identity built from a name, an email and a role array; it counts as authenticated
 * exactly when the name is neither null nor empty.
 */
using System.Security.Principal;

namespace Raldero.Infrastructure.Authorization
{
    internal class StandardIdentity : IIdentity
    {
        public StandardIdentity(string name, string email, string[] roles)
        {
            Name = name;
            Email = email;
            Roles = roles;
        }

        public string Name { get; private set; }

        public string Email { get; private set; }

        public string[] Roles { get; private set; }

        public string AuthenticationType
        {
            get { return "Custom authentication"; }
        }

        public bool IsAuthenticated
        {
            get { return !string.IsNullOrEmpty(Name); }
        }
    }
}
