/*
 * Builds the signed JWT that ServiceCom gives to its authorization interceptor, so the gRPC client
 * can authenticate to the local service over the named pipe.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Microsoft.IdentityModel.Tokens;

namespace Priletra.Service;

internal class JwtTokenGenerator
{
    internal static string GenerateServiceJwtToken()
    {
        // The same fixed symmetric key signs every token, so the verifying side must hold
        // identical bytes to check the HMAC-SHA256 signature.
        var securityKey = new SymmetricSecurityKey("PLACEHOLDER_SERVICE_JWT_SIGNING_KEY_REPLACE_WITH_REAL_SECRET_VALUE"u8.ToArray());
        var credentials = new SigningCredentials(securityKey, SecurityAlgorithms.HmacSha256);
        var claims = new[]
        {
            new Claim(JwtRegisteredClaimNames.Name, "Priletra.WindowsService.Client-App Version 1.0.0.0"),
            new Claim(JwtRegisteredClaimNames.Sub, "TempConnectionUser"),
            new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString())
        };
        // With no notBefore and an expiry of DateTime.MaxValue, the token has no validity window;
        // between calls only the Guid in the jti claim differs.
        var token = new JwtSecurityToken(
            issuer: "Seltania GmbH",
            audience: "https://account.seltania.net",
            claims: claims,
            notBefore: null,
            expires: DateTime.MaxValue,
            signingCredentials: credentials);

        return new JwtSecurityTokenHandler().WriteToken(token);
    }
}
