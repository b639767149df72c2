/*
 * String constants for the profile and connection-string scopes, the user types and the servers.
 * QlDbConnectionString is also the claim type that ApplicationUser and QlUser fall back to for the
 * connection string when no CN claim exists.
 */
namespace Raldero.connect.core
{

    public class QlScopes
    {
        public const string QlIdProfile = "Priletra.Id.Profile";
        public const string QlDbConnectionString = "Priletra.Id.CN";
        public const string QlUserTypeUser = "Priletra.UserType.User";
        public const string QlUserTypeMember = "Priletra.UserType.Member";
        public const string QlUserTypeEmployee = "Priletra.UserType.Employee";
        public const string QlUserTypeParticipant = "Priletra.UserType.Participant";
        public const string QlUserTypeContact = "Priletra.UserType.Contact";

        public const string DataAccessServer = "Priletra.DataAccessServer";
        public const string CentralServer = "Priletra.CentralServer";
        public const string CustomerServer = "Priletra.CustomerServer";
        public const string AiServer = "Priletra.AiServer";

    }
}
