/*
 * Converts an OidcClient result into one token and user snapshot. IsError and Error are copied
 * from any result type. A login result fills every token field and wraps its user. A refresh
 * result takes the new tokens but keeps the authentication time and user from the previous result.
 * A user-info result only replaces the user, built from its claims, and throws if it reports an
 * error.
 */
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using Raldero.connect.core.Identity;
using System;
using System.Security.Claims;

namespace Raldero.connect.core
{
    public class QlIdentityClientResult
    {
        public QlIdentityClientResult(Result result, QlIdentityClientResult ResultBefore)
        {
            IsError = result.IsError;
            Error = result.Error;
            if (result is LoginResult LR)
            {
                AccessToken = LR.AccessToken;
                RefreshToken = LR.RefreshToken;
                IdentityToken = LR.IdentityToken;
                AccessTokenExpiration = LR.AccessTokenExpiration;
                AuthenticationTime = LR.AuthenticationTime;

                User = new QlUser(LR.User);
            }
            else if (result is RefreshTokenResult RTR)
            {
                AccessToken = RTR.AccessToken;
                RefreshToken = RTR.RefreshToken;
                IdentityToken = RTR.IdentityToken;
                AccessTokenExpiration = RTR.AccessTokenExpiration;
                // A refresh result needs a non-null ResultBefore, because it is read here without
                // a null check.
                AuthenticationTime = ResultBefore.AuthenticationTime;
                User = ResultBefore.User;
            }
            else if (result is UserInfoResult UIR)
            {
                // Token and expiry properties stay unset for a user-info result; nothing is
                // carried over from ResultBefore.
                var ClaimIdentity = new ClaimsIdentity(UIR.Claims);
                var Principal = new ClaimsPrincipal(ClaimIdentity);

                if (!UIR.IsError)
                {
                    User = new QlUser(Principal);
                }
                else
                {
                    // The exception message is the error text that the user-info result reports.
                    throw new Exception(UIR.Error);
                }
            }
        }
        /// <summary>
        /// Unlike the other token fields, AccessToken has a public setter, so callers can replace
        /// it after construction.
        /// </summary>
        public string? AccessToken { get; set; }
        public string? RefreshToken { get; private set; }
        public string? IdentityToken { get; private set; }
        public DateTimeOffset AccessTokenExpiration { get; private set; }
        public Boolean IsError { get; private set; }
        public string? Error { get; private set; }
        public DateTimeOffset? AuthenticationTime { get; private set; }

        public QlUser User { get; private set; }
        public Object? UserData { get; set; }
    }
}
