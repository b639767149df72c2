/*
 * Registers the global configuration with AddGlobalConfiguration and resolves it through an
 * injected consumer, checking that the connection string delegate and SQL retry settings come back
 * as given. The lifetime passed at registration decides which resolves share one instance, within
 * a scope and across scopes, and an undefined lifetime fails at registration.
 */
using System.Net;
using System.Security;
using Microsoft.Extensions.DependencyInjection;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Services.GlobalConfiguration;

namespace BackEnd.Tests.Part061;

public class GlobalConfigurationTests
{
    /// <summary>
    /// Exists only to get IGlobalConfiguration through constructor injection, as application
    /// services would.
    /// </summary>
    private sealed class Consumer(IGlobalConfiguration configuration)
    {
        public IGlobalConfiguration Configuration { get; } = configuration;
    }

    private static SecureString Secure(string text)
    {
        var secure = new SecureString();
        foreach (var c in text) secure.AppendChar(c);
        return secure;
    }

    [Fact]
    public void ConsumerGetsConnectionStringAndSqlRetryOptions()
    {
        var services = new ServiceCollection()
            .AddGlobalConfiguration(o =>
            {
                // The connection string is a delegate returning a SecureString; the test reads it
                // back through NetworkCredential, which turns a SecureString password into plain
                // text.
                o.SetConnectionsString(() => Secure("Server=db1;Database=Life"));
                // Retry count, maximum delay and a connectivity check, all expected back
                // unchanged.
                o.SetSqlExecutionOptions(5, TimeSpan.FromSeconds(30), () => true);
            })
            .AddScoped<Consumer>();
        using var provider = services.BuildServiceProvider();
        using var scope = provider.CreateScope();

        var configuration = scope.ServiceProvider.GetRequiredService<Consumer>().Configuration;

        Assert.Equal("Server=db1;Database=Life", new NetworkCredential("", configuration.ConnectionString()).Password);
        Assert.Equal(5, configuration.SqlExecutionOptions.MaxRetryCount);
        Assert.Equal(TimeSpan.FromSeconds(30), configuration.SqlExecutionOptions.MaxDelay);
        Assert.True(configuration.SqlExecutionOptions.IsConnected());
    }

    /// <summary>
    /// Singleton gives one instance everywhere, scoped one per scope, transient a new one per
    /// resolve.
    /// </summary>
    [Theory]
    [InlineData(ServiceLifetime.Singleton, true, true)]
    [InlineData(ServiceLifetime.Scoped, true, false)]
    [InlineData(ServiceLifetime.Transient, false, false)]
    public void LifetimeDecidesWhichResolvesShareAConfiguration(ServiceLifetime lifetime, bool sameInScope, bool sameAcrossScopes)
    {
        using var provider = new ServiceCollection().AddGlobalConfiguration(contextLifetime: lifetime).BuildServiceProvider();
        using var scope1 = provider.CreateScope();
        using var scope2 = provider.CreateScope();

        var first = scope1.ServiceProvider.GetRequiredService<IGlobalConfiguration>();

        Assert.Equal(sameInScope, ReferenceEquals(first, scope1.ServiceProvider.GetRequiredService<IGlobalConfiguration>()));
        Assert.Equal(sameAcrossScopes, ReferenceEquals(first, scope2.ServiceProvider.GetRequiredService<IGlobalConfiguration>()));
    }

    [Fact]
    public void UnknownLifetime_IsRejectedAtRegistration()
    {
        // 7 is not a defined ServiceLifetime, and the call throws at once rather than at resolve.
        Assert.Throws<ArgumentOutOfRangeException>(() => new ServiceCollection().AddGlobalConfiguration(contextLifetime: (ServiceLifetime)7));
    }
}
