using System;
using System.Linq;
using System.Security.Claims;
using Raldero.connect.core.DataModels;

namespace Raldero.connect.core.Identity
{

    /// <summary>
    /// Builds the user profile from identity claims. Missing or unparsable claims leave their
    /// fields at the default: null, 0 or false.
    /// </summary>
    public sealed class ApplicationUser : IQlUser
    {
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

        public ApplicationUser(ClaimsPrincipal CP)
        {
            Id = CP.FindFirstValue2("sub");
            UserName = CP.FindFirstValue2("UserName");
            NormalizedUserName = CP.FindFirstValue2("NormalizedUserName");
            Acronym = CP.FindFirstValue2("Acronym");
            Firstname = CP.FindFirstValue2("Firstname");
            Lastname = CP.FindFirstValue2("Lastname");
            Salutation = CP.FindFirstValue2("Salutation");
            Title = CP.FindFirstValue2("Title");
            FullName = CP.FindFirstValue2("FullName");
            CustomerName = CP.FindFirstValue2("CustomerName");
            DbLongname = CP.FindFirstValue2("DbLongname");
            DbShortname = CP.FindFirstValue2("DbShortname");
            DbNo = CP.FindFirstValue2("DbNo");
            DbName = CP.FindFirstValue2("DbName");
            ClientName = CP.FindFirstValue2("ClientName");
            ActivationNumber = CP.FindFirstValue2("ActivationNumber");
            ActivationPassword = CP.FindFirstValue2("ActivationPassword");
            CN = CP.FindFirstValue2("CN");
            if (string.IsNullOrEmpty(CN))
            {
                // Falls back to the scoped connection-string claim when the short "CN" claim is
                // absent or empty.
                CN = CP.FindFirstValue2(QlScopes.QlDbConnectionString);
            }
            Email = CP.FindFirstValue2("Email");
            NormalizedEmail = CP.FindFirstValue2("NormalizedEmail");
            // Both confirmations are always set to true and are never read from claims.
            EmailConfirmed = true;
            PhoneNumber = CP.FindFirstValue2("PhoneNumber");
            PhoneNumberConfirmed = true;
            Mobilephone = CP.FindFirstValue2("Mobilephone");
            Fax = CP.FindFirstValue2("Fax");
            // A failed TryParse writes 0 or false into the field, so an invalid claim cannot be
            // told apart from a missing one.
            int.TryParse(CP.FindFirstValue2("UserId"), out userId);
            int.TryParse(CP.FindFirstValue2("CustomerNo"), out customerNo);
            int.TryParse(CP.FindFirstValue2("DbId"), out dbId);
            int.TryParse(CP.FindFirstValue2("ClientId"), out clientId);
            int.TryParse(CP.FindFirstValue2("PrivacyPermissionLevel"), out privacyPermissionLevel);
            // Type becomes the enum's zero value when the claim is missing or unknown.
            Enum.TryParse(CP.FindFirstValue2("Type"), out type);
            bool.TryParse(CP.FindFirstValue2("IsGlobalAdmin"), out isGlobalAdmin);
            bool.TryParse(CP.FindFirstValue2("IsClientAdmin"), out isClientAdmin);
            bool.TryParse(CP.FindFirstValue2("IsSeltaniaSupport"), out isSeltaniaSupport);

            if (DateTime.TryParse(CP.FindFirstValue2("CreateDate"), out var cd))
            {
                CreateDate = cd;
            }
            // Throws FormatException on a malformed ClientAccess claim, which aborts the whole
            // constructor.
            ClientAccess = ModelHelper.GetClientInfo(CP.FindFirstValue2("ClientAccess"));

            // SingleOrDefault throws when more than one Gender claim is present; the other fields
            // use the first match.
            if (int.TryParse(CP.Claims.SingleOrDefault(c => c.Type == "Gender")?.Value, out var res))
            {
                Gender = res;
            }

            ExtRefreshToken = CP.FindFirstValue2("ExtRefreshToken");
            // The parsed DateTime is converted implicitly to DateTimeOffset, using the local
            // offset unless the string gives one.
            if (DateTime.TryParse(CP.FindFirstValue2("ExtRtExpiresAt"), out var exp)) {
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
        /// Returns null for a missing claim; a null principal throws.
        /// </summary>
        public static string FindFirstValue2(this ClaimsPrincipal principal, string type) {
            return principal.FindFirst(type)?.Value;
        }
    }



}
