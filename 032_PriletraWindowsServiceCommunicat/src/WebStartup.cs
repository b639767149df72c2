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
    IdentityModelEventSource.ShowPII = false;
    services.AddGrpc();
    services.AddAuthorization();
    services.AddAuthentication("Bearer")
        .AddJwtBearer(options =>
        {
          options.TokenValidationParameters = new TokenValidationParameters
          {
            ValidateIssuer = true,
            ValidateAudience = true,
            ValidateLifetime = true,
            ValidateIssuerSigningKey = true,
            ValidIssuer = "Sample Issuer Ltd",
            ValidAudience = "https://account.sampleissuer.example",
            IssuerSigningKey = new SymmetricSecurityKey(
                  Encoding.ASCII.GetBytes("JWT_SIGNING_KEY_PLACEHOLDER_REPLACE_WITH_REAL_SECRET")),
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
      endpoints.MapGrpcService<AppService>()
                .RequireAuthorization();
    });
  }
}
