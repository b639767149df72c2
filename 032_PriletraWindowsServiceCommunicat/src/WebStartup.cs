/*
 * Requires every call to the gRPC service to carry a bearer JWT that passes issuer, audience,
 * lifetime and symmetric signing key checks. Routing comes first, then authentication and
 * authorization, then endpoint mapping, so that RequireAuthorization applies to the mapped
 * service.
 */
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Hosting;
using Microsoft.IdentityModel.Logging;
using Microsoft.IdentityModel.Tokens;
using Priletra.WindowsService.Communication.Services;
using System.Text;

namespace Priletra.WindowsService.Communication;

public class WebStartup
{
  public void ConfigureServices(IServiceCollection services)
  {
    // Keeps personal data out of identity-model log and exception messages.
    IdentityModelEventSource.ShowPII = false;
    services.AddGrpc();
    services.AddAuthorization();
    services.AddAuthentication("Bearer")
        .AddJwtBearer(options =>
        {
          // A token is rejected unless its issuer, audience, expiry and signature all match the
          // values below.
          options.TokenValidationParameters = new TokenValidationParameters
          {
            ValidateIssuer = true,
            ValidateAudience = true,
            ValidateLifetime = true,
            ValidateIssuerSigningKey = true,
            ValidIssuer = "Seltania GmbH",
            ValidAudience = "https://account.seltania.net",
            IssuerSigningKey = new SymmetricSecurityKey(
                  Encoding.ASCII.GetBytes("PLACEHOLDER_SERVICE_JWT_SIGNING_KEY_REPLACE_WITH_REAL_SECRET_VALUE")),
            };
        });
  }

  public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
  {
    app.UseRouting();

    app.UseAuthentication();
    app.UseAuthorization();

    app.UseEndpoints(endpoints =>
    {
      // RequireAuthorization with no policy allows only callers whose bearer token was
      // authenticated.
      endpoints.MapGrpcService<AppService>()
                .RequireAuthorization();
    });
  }
}
