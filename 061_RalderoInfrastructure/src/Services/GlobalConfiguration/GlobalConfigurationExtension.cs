/*
 * Registers IGlobalConfiguration with the service container. The configuration is built by running
 * the caller's setup action on a fresh options builder.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Raldero.Infrastructure.Interfaces;

namespace Raldero.Infrastructure.Services.GlobalConfiguration;

public static class GlobalConfigurationExtension
{
    public static IServiceCollection AddGlobalConfiguration(
        this IServiceCollection serviceCollection,
        Action<GlobalConfigurationOptionsBuilder> optionsAction = null,
        ServiceLifetime contextLifetime = ServiceLifetime.Scoped,
        ServiceLifetime optionsLifetime = ServiceLifetime.Scoped) {
        return addGlobalConfiguration(serviceCollection, optionsAction, contextLifetime, optionsLifetime);
    }

    private static IServiceCollection addGlobalConfiguration(IServiceCollection services,
        Action<GlobalConfigurationOptionsBuilder> actions,
        ServiceLifetime contextLifetime,
        ServiceLifetime optionsLifetime) {
            // Runs each time the chosen lifetime calls for a new instance: once per container for
            // a singleton, once per scope, or on every request when transient. With no action, the
            // settings stay null.
            IGlobalConfiguration create(IServiceProvider p) {
                var builder = new GlobalConfigurationOptionsBuilder();
                actions?.Invoke(builder);
                return builder.Build();
            }

            // Only contextLifetime picks the registration. A value outside the three named
            // lifetimes throws before anything is registered.
            switch (contextLifetime) {
                case ServiceLifetime.Singleton:
                    services.AddSingleton<IGlobalConfiguration>(create);
                    break;
                case ServiceLifetime.Scoped:
                    services.AddScoped<IGlobalConfiguration>(create);
                    break;
                case ServiceLifetime.Transient:
                    services.AddTransient<IGlobalConfiguration>(create);
                    break;
                default:
                throw new ArgumentOutOfRangeException(nameof(contextLifetime), contextLifetime, null);
            }

            // Returns the same collection so calls can be chained.
            return services;
        }
}
