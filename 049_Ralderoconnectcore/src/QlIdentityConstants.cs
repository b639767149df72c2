/*
 * Holds the scope and user-type strings used when requesting identity tokens. AllApiScope groups
 * the three server scopes and leaves out the connection and profile scopes. DefaultQlUserTypes
 * holds the User, Employee and Member types together with ProfileScope; Participant and Contact
 * are left out. Because the members are constants, the array initializers read their values
 * whatever the declaration order.
 */
namespace Raldero.connect.core
{
    public class QlIdentityConstants
    {
        public QlIdentityConstants() { }
        /// <summary>
        /// List of Api-scopes to access the DataAccess-Api
        /// </summary>
        public static string[] AllApiScope = [DataAccessServerScope, CentralServerScope, AiServerScope];

        // scopes of various priletra servers
        public const string DataAccessServerScope = "Priletra.DataAccessServer";
        public const string CentralServerScope = "Priletra.CentralServer";
        public const string AiServerScope = "Priletra.AiServer";

        // permits authentication of any connection.
        public const string ConnectionScope = "Priletra.Id.CN";
        public const string ProfileScope = "Priletra.Id.Profile";
        public const string UserTypeUser = "Priletra.UserType.User";
        public const string UserTypeEmployee = "Priletra.UserType.Employee";
        public const string UserTypeParticipant = "Priletra.UserType.Participant";
        public const string UserTypeMember = "Priletra.UserType.Member";
        public const string UserTypeContact = "Priletra.UserType.Contact";


        /// <summary>
        /// default usertypes
        /// </summary>
        public static string[] DefaultQlUserTypes = [UserTypeUser, UserTypeEmployee, UserTypeMember, ProfileScope];
    }
}
