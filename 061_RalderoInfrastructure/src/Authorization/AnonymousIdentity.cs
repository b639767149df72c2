/*
 * Identity with an empty name and email and no roles, used when no identity is set.
 */
namespace Raldero.Infrastructure.Authorization
{
    internal class AnonymousIdentity : StandardIdentity
    {
        public AnonymousIdentity()
            : base(string.Empty, string.Empty, new string[0])
        {
        }
    }
}
