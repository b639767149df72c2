/*
 * Builds a user from a ClaimsPrincipal and adds derived permissions on top of the claim values.
 * The constructor reads claims as ApplicationUser does, but it falls back to the standard
 * given_name and family_name claims, reads an optional AdminGroup and keeps the connection string
 * in a SecureString. Computed properties combine the support, client-admin and database flags, and
 * ExternalUserId parses a Guid out of Id on each read. When the parameterless constructor is used,
 * every value keeps its default until it is set.
 */
using System;
using System.Security;
using System.Security.Claims;
using System.Linq;
using Raldero.connect.core.DataModels;

namespace Raldero.connect.core.Identity
{

    public class QlUser : IQlUser
    {
        /// <summary>
        /// Backing fields let TryParse fill the values through out parameters, and the computed
        /// permission properties below read these fields directly.
        /// </summary>
        int userId;
        int customerNo;
        int dbId;
        int clientId;
        UserType type;
        bool isGlobalAdmin;
        bool isClientAdmin;
        bool isSeltaniaSupport;
        bool isSeltaniaCrmDb;
        bool isSeltaniaDevDb;
        int privacyPermissionLevel;
        DateTime createDate;


        public QlUser()
        {
        }

        public QlUser(ClaimsPrincipal CP)
        {
            Id = CP.FindFirstClaimValue("sub");
            UserName = CP.FindFirstClaimValue("UserName");
            Acronym = CP.FindFirstClaimValue("Acronym");
            // The names fall back to the OpenID Connect given_name and family_name claims when the
            // own claims are absent; an empty own claim does not fall back, since ?? tests only
            // for null.
            Firstname = CP.FindFirstClaimValue("Firstname") ?? CP.FindFirstClaimValue("given_name");
            Lastname = CP.FindFirstClaimValue("Lastname") ?? CP.FindFirstClaimValue("family_name");
            Salutation = CP.FindFirstClaimValue("Salutation");
            Title = CP.FindFirstClaimValue("Title");
            FullName = CP.FindFirstClaimValue("FullName");
            CustomerName = CP.FindFirstClaimValue("CustomerName");
            DbLongname = CP.FindFirstClaimValue("DbLongname");
            DbShortname = CP.FindFirstClaimValue("DbShortname");
            DbNo = CP.FindFirstClaimValue("DbNo");
            DbName = CP.FindFirstClaimValue("DbName");
            ClientName = CP.FindFirstClaimValue("ClientName");
            ActivationNumber = CP.FindFirstClaimValue("ActivationNumber");
            ActivationPassword = CP.FindFirstClaimValue("ActivationPassword");
            // CN comes from the CN claim, or from the QlScopes.QlDbConnectionString claim when
            // that is missing or empty.
            var cn = CP.FindFirstClaimValue("CN");
            if (string.IsNullOrEmpty(cn))
            {
                cn = CP.FindFirstClaimValue(QlScopes.QlDbConnectionString);
            }
            // Each flag is true only when UserName ends with its fixed suffix, and a null UserName
            // gives false. No name can end with both suffixes, so at most one of the flags is set.
            IsSeltaniaCrmDb = UserName?.EndsWith("@111112.users.example") == true;
            IsSeltaniaDevDb = UserName?.EndsWith("@11111.users.example") == true;
            // The connection string is copied one character at a time into a SecureString; a
            // missing, empty or whitespace value leaves CN null.
            if (!string.IsNullOrWhiteSpace(cn))
            {
                CN = new SecureString();
                foreach (var character in cn)
                {
                    CN.AppendChar(character);
                }
            }
            Email = CP.FindFirstClaimValue("Email");
            PhoneNumber = CP.FindFirstClaimValue("PhoneNumber");
            Mobilephone = CP.FindFirstClaimValue("Mobilephone");
            Fax = CP.FindFirstClaimValue("Fax");
            // A failed TryParse writes 0, false or the enum default, so a missing or invalid claim
            // yields that value; CreateDate likewise falls to DateTime.MinValue.
            int.TryParse(CP.FindFirstClaimValue("UserId"), out userId);
            int.TryParse(CP.FindFirstClaimValue("CustomerNo"), out customerNo);
            int.TryParse(CP.FindFirstClaimValue("DbId"), out dbId);
            int.TryParse(CP.FindFirstClaimValue("ClientId"), out clientId);
            int.TryParse(CP.FindFirstClaimValue("PrivacyPermissionLevel"), out privacyPermissionLevel);
            // AdminGroup stays null, not 0, when the claim is missing or not a number.
            AdminGroup = int.TryParse(CP.FindFirstClaimValue("AdminGroup"), out var adminGroup) ? adminGroup : null;
            Enum.TryParse(CP.FindFirstClaimValue("Type"), out type);
            bool.TryParse(CP.FindFirstClaimValue("IsGlobalAdmin"), out isGlobalAdmin);
            bool.TryParse(CP.FindFirstClaimValue("IsClientAdmin"), out isClientAdmin);
            bool.TryParse(CP.FindFirstClaimValue("IsSeltaniaSupport"), out isSeltaniaSupport);
            DateTime.TryParse(CP.FindFirstClaimValue("CreateDate"), out createDate);
            ClientAccess = ModelHelper.GetClientInfo(CP.FindFirstClaimValue("ClientAccess"));

            // SingleOrDefault throws InvalidOperationException if there is more than one Gender
            // claim; a missing or non-numeric claim leaves Gender null.
            if (int.TryParse(CP.Claims.SingleOrDefault(c => c.Type == "Gender")?.Value, out var res)) {
                Gender = res;
            }
            ExtRefreshToken = CP.FindFirstClaimValue("ExtRefreshToken");
            if (DateTime.TryParse(CP.FindFirstClaimValue("ExtRtExpiresAt"), out var exp)) {
                ExtRtExpiresAt = exp;
            }
        }

        public string Id { get; set; }

        /// <summary>
        /// Member id in Priletra database
        /// </summary>
        public int UserId { get => userId; set => userId = value; }

        /// <summary>
        /// UserId in Priletra.Id server
        /// </summary>
        public Guid ExternalUserId {
            // Computed on each read from the part of Id before the first '@', and an Id without
            // '@' is parsed whole. Example: "abc@x" yields "abc", which is not a Guid, so
            // FormatException is thrown; a null Id throws ArgumentNullException.
            get {
                if (Id == null) {
                    throw new ArgumentNullException(nameof(Id));
                }

                var c = Id.Split('@')[0];
                if (Guid.TryParse(c, out var id)) {
                    return id;
                }
                throw new FormatException("The User Id '" + Id + "' is not valid.");
            }
        }
        public string UserName { get; set; }
        public string Acronym { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Salutation { get; set; }
        public string Title { get; set; }
        public string FullName { get; set; }
        public string CustomerName { get; set; }
        public int CustomerNo { get => customerNo; set => customerNo = value; }
        public string DbLongname { get; set; }
        public string DbShortname { get; set; }
        public int DbId { get => dbId; set => dbId = value; }
        public string DbNo { get; set; }
        public string DbName { get; set; }
        public string ClientName { get; set; }
        public int ClientId { get => clientId; set => clientId = value; }
        /// <summary>The group a user who is no admin administers; substitutions are offered within it.</summary>
        public int? AdminGroup { get; set; }
        /// <summary>
        /// Null unless the claims held a non-blank connection string.
        /// </summary>
        public SecureString CN { get; set; }
        public UserType Type { get => type; set => type = value; }
        public bool IsGlobalAdmin { get => isGlobalAdmin; set => isGlobalAdmin = value; }
        public bool IsClientAdmin { get => isClientAdmin; set => isClientAdmin = value; }

        public bool IsSeltaniaSupport { get => isSeltaniaSupport; set => isSeltaniaSupport = value; }

        /// <summary>
        /// These derived permissions read the backing fields, so setting IsSeltaniaSupport,
        /// IsClientAdmin or IsSeltaniaDevDb changes them at once.
        /// </summary>
        public bool IsSeltaniaSupportOrDevDb => isSeltaniaSupport || isSeltaniaDevDb;

        /// <summary>
        /// True only for that exact user name, compared ignoring case under the current culture.
        /// </summary>
        public bool IsSbhAdmin => string.Equals(UserName, "sbhadmin", StringComparison.CurrentCultureIgnoreCase);

        public bool IsSeltaniaCrmDb { get => isSeltaniaCrmDb; set => isSeltaniaCrmDb = value; }
        public bool IsSeltaniaDevDb { get => isSeltaniaDevDb; set => isSeltaniaDevDb = value; }
        public bool IsClientAdminOrSeltaniaSupport => isSeltaniaSupport || isClientAdmin;
        /// <summary>
        /// Requires both IsSeltaniaDevDb and IsSeltaniaSupport.
        /// </summary>
        public bool IsDeploymentAllowed => isSeltaniaDevDb && IsSeltaniaSupport;
        public ClientInfo[] ClientAccess { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Mobilephone { get; set; }
        public string Fax { get; set; }
        public int? Gender { get; set; }
        public int PrivacyPermissionLevel { get => privacyPermissionLevel; set => privacyPermissionLevel = value; }
        public DateTime CreateDate { get => createDate; set => createDate = value; }
        public string ActivationNumber { get; set; }
        public string ActivationPassword { get; set; }
        public string PasswordHash { get; set; }
        public string ExtRefreshToken { get; set; }
        public DateTimeOffset? ExtRtExpiresAt { get; set; }
    }

}
