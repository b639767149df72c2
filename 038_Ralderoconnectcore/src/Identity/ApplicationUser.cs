/*
 * Builds a user record from the claims of a ClaimsPrincipal, one property per claim type, and
 * exposes the values as plain settable properties. Strings come from the first claim of each type
 * and stay null when that claim is missing. Numbers, flags, the user type and dates are parsed,
 * and a missing or unparsable value leaves zero or the default. ClientAccess is decoded by
 * ModelHelper.GetClientInfo, and every lookup except Gender goes through FindFirstClaimValue.
 */
using System;
using System.Linq;
using System.Security.Claims;
using Raldero.connect.core.DataModels;

namespace Raldero.connect.core.Identity
{

    public sealed class ApplicationUser : IQlUser
    {
        /// <summary>
        /// Backing fields exist for the int, bool and enum values because TryParse writes through
        /// out parameters, which cannot target properties.
        /// </summary>
        int userId;
        int customerNo;
        int dbId;
        int clientId;
        UserType type;
        bool isGlobalAdmin;
        bool isClientAdmin;
        bool isSeltaniaSupport;
        int privacyPermissionLevel;

        public ApplicationUser()
        {
        }

        /// <summary>
        /// A missing claim never throws here; the exceptions that can arise come from a malformed
        /// ClientAccess claim or from more than one Gender claim.
        /// </summary>
        public ApplicationUser(ClaimsPrincipal CP)
        {
            Id = CP.FindFirstClaimValue("sub");
            UserName = CP.FindFirstClaimValue("UserName");
            NormalizedUserName = CP.FindFirstClaimValue("NormalizedUserName");
            Acronym = CP.FindFirstClaimValue("Acronym");
            Firstname = CP.FindFirstClaimValue("Firstname");
            Lastname = CP.FindFirstClaimValue("Lastname");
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
            CN = CP.FindFirstClaimValue("CN");
            // CN falls back to the claim named by QlScopes.QlDbConnectionString when no CN claim
            // is present or its value is empty.
            if (string.IsNullOrEmpty(CN))
            {
                CN = CP.FindFirstClaimValue(QlScopes.QlDbConnectionString);
            }
            Email = CP.FindFirstClaimValue("Email");
            NormalizedEmail = CP.FindFirstClaimValue("NormalizedEmail");
            // Both confirmations are set true without reading any claim.
            EmailConfirmed = true;
            PhoneNumber = CP.FindFirstClaimValue("PhoneNumber");
            PhoneNumberConfirmed = true;
            Mobilephone = CP.FindFirstClaimValue("Mobilephone");
            Fax = CP.FindFirstClaimValue("Fax");
            // On failure TryParse writes 0, false or default(UserType), so a UserId claim of
            // "abc", or none at all, gives UserId 0. bool.TryParse accepts "true" in any letter
            // case, and Enum.TryParse also accepts numeric text.
            int.TryParse(CP.FindFirstClaimValue("UserId"), out userId);
            int.TryParse(CP.FindFirstClaimValue("CustomerNo"), out customerNo);
            int.TryParse(CP.FindFirstClaimValue("DbId"), out dbId);
            int.TryParse(CP.FindFirstClaimValue("ClientId"), out clientId);
            int.TryParse(CP.FindFirstClaimValue("PrivacyPermissionLevel"), out privacyPermissionLevel);
            Enum.TryParse(CP.FindFirstClaimValue("Type"), out type);
            bool.TryParse(CP.FindFirstClaimValue("IsGlobalAdmin"), out isGlobalAdmin);
            bool.TryParse(CP.FindFirstClaimValue("IsClientAdmin"), out isClientAdmin);
            bool.TryParse(CP.FindFirstClaimValue("IsSeltaniaSupport"), out isSeltaniaSupport);

            // CreateDate is set only on a successful parse, so without a valid claim it keeps
            // DateTime.MinValue.
            if (DateTime.TryParse(CP.FindFirstClaimValue("CreateDate"), out var cd))
            {
                CreateDate = cd;
            }
            // Null when the ClientAccess claim is missing or empty; a malformed value throws from
            // GetClientInfo.
            ClientAccess = ModelHelper.GetClientInfo(CP.FindFirstClaimValue("ClientAccess"));

            // Unlike the other claims, Gender uses SingleOrDefault, so two Gender claims throw
            // InvalidOperationException; a missing or non-numeric claim leaves Gender null.
            if (int.TryParse(CP.Claims.SingleOrDefault(c => c.Type == "Gender")?.Value, out var res))
            {
                Gender = res;
            }

            ExtRefreshToken = CP.FindFirstClaimValue("ExtRefreshToken");
            // The parsed DateTime converts implicitly to DateTimeOffset, with a zero offset for
            // Utc kind and the local offset otherwise; without a valid claim ExtRtExpiresAt stays
            // null.
            if (DateTime.TryParse(CP.FindFirstClaimValue("ExtRtExpiresAt"), out var exp)) {
                ExtRtExpiresAt = exp;
            }
        }

        #region IdentityUser
        public bool PhoneNumberConfirmed { get; set; }
        public bool EmailConfirmed { get; set; }
        public string NormalizedEmail { get; set; }
        public string NormalizedUserName { get; set; }
        public int UserId { get => userId; set => userId = value; }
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
        public string CN { get; set; }
        public UserType Type { get => type; set => type = value; }
        public bool IsGlobalAdmin { get => isGlobalAdmin; set => isGlobalAdmin = value; }
        public bool IsClientAdmin { get => isClientAdmin; set => isClientAdmin = value; }
        public bool IsSeltaniaSupport { get => isSeltaniaSupport; set => isSeltaniaSupport = value; }
        public ClientInfo[] ClientAccess { get; set; }
        public string Mobilephone { get; set; }
        public string Fax { get; set; }
        public int? Gender { get; set; }
        public int PrivacyPermissionLevel { get => privacyPermissionLevel; set => privacyPermissionLevel = value; }
        public DateTime CreateDate { get; set; }
        public string ActivationNumber { get; set; }
        public string ActivationPassword { get; set; }
        public string PasswordHash { get; set; }

        /// <summary>
        /// Id holds the "sub" claim, the subject identifier of the token.
        /// </summary>
        public string Id { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string ExtRefreshToken { get; set; }

        public DateTimeOffset? ExtRtExpiresAt { get; set; }

        #endregion IdentityUser
    }

    public static class ClaimsPrincipalExtensions {
        /// <summary>
        /// Returns the value of the first claim of the given type across the principal's
        /// identities, or null when there is none; any further claims of that type are ignored.
        /// </summary>
        public static string FindFirstClaimValue(this ClaimsPrincipal principal, string type) {
            return principal.FindFirst(type)?.Value;
        }
    }



}
