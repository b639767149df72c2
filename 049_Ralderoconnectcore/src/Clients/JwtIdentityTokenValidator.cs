/*
 * Turns the provider's JWK set into signing keys and validates the identity token against issuer,
 * client id, allowed algorithms and clock skew from the OidcClient options. It returns either the
 * claims principal with the token's algorithm or an error text.
 */
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Checks the identity token of a login: signature against the identity server's published keys,
    /// issuer, audience (the client id) and lifetime within the client's ClockSkew. IdentityModel.OidcClient 5
    /// ships without a validator of its own, so QlIdentityClient sets this one.
    /// </summary>
    public class JwtIdentityTokenValidator : IIdentityTokenValidator
    {
        public async Task<IdentityTokenValidationResult> ValidateAsync(string identityToken, OidcClientOptions options, CancellationToken cancellationToken = default)
        {
            var keys = new List<SecurityKey>();
            // A missing key set yields an empty key list, so every signed token then fails
            // validation instead of throwing here.
            foreach (var k in options.ProviderInformation.KeySet?.Keys ?? new List<IdentityModel.Jwk.JsonWebKey>())
            {
                // Copies the RSA members (N, E), the elliptic-curve members (X, Y, Crv) and the
                // certificate chain, so either key family can verify the signature.
                var key = new JsonWebKey { Kty = k.Kty, Kid = k.Kid, Alg = k.Alg, Use = k.Use, N = k.N, E = k.E, X = k.X, Y = k.Y, Crv = k.Crv };
                foreach (var c in k.X5c ?? new List<string>()) key.X5c.Add(c);
                keys.Add(key);
            }
            var parameters = new TokenValidationParameters
            {
                ValidIssuer = options.ProviderInformation.IssuerName,
                ValidateIssuer = options.Policy.ValidateTokenIssuerName,
                ValidAudience = options.ClientId,
                IssuerSigningKeys = keys,
                ValidAlgorithms = options.Policy.ValidSignatureAlgorithms,
                ClockSkew = options.ClockSkew,
                NameClaimType = "name",
                RoleClaimType = "role"
            };
            // ValidateTokenAsync reports failures through IsValid and Exception rather than
            // throwing.
            var result = await new JsonWebTokenHandler().ValidateTokenAsync(identityToken, parameters);
            if (!result.IsValid)
                return new IdentityTokenValidationResult { Error = result.Exception?.Message ?? "invalid_token" };
            // The cast holds because JsonWebTokenHandler produces JsonWebToken instances; Alg
            // comes from the token header.
            return new IdentityTokenValidationResult
            {
                User = new ClaimsPrincipal(result.ClaimsIdentity),
                SignatureAlgorithm = ((JsonWebToken)result.SecurityToken).Alg
            };
        }
    }
}
