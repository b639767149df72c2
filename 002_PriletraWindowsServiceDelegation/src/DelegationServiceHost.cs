/*
 * Runs as a Windows service that builds a generic host on a background task when started, and
 * stops the service once that host finishes. Configuration comes only from the start arguments and
 * an optional appsettings.json. Logging goes only to the Windows Application event log. The single
 * hosted worker is the shell service. OnStop asks the host to stop and blocks until it has.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.EventLog;
using System.ServiceProcess;

namespace Priletra.WindowsService.Delegation
{
    public class DelegationServiceHost : ServiceBase
    {
        const string ServiceName = "Priletra.WindowsService.Delegation";
        private IHost? host = null;

        public DelegationServiceHost()
            : base()
        {
            base.ServiceName = DelegationServiceHost.ServiceName;
        }

        protected override void OnStart(string[] args)
        {
            // OnStart returns immediately instead of blocking the service controller while the
            // host is built and runs.
            Task.Run(() => StartAsync(args));
        }

        private async Task StartAsync(string[] args)
        {
            host = Host.CreateDefaultBuilder()
                .ConfigureAppConfiguration(config =>
                {
                    // Clearing the default sources means environment variables and other builder
                    // sources are not read as configuration. Later sources override earlier ones,
                    // so a key in appsettings.json wins over the same command-line key.
                    config.Sources.Clear();
                    config.AddCommandLine(args);
                    config.AddJsonFile("appsettings.json", optional: true);
                })
                .ConfigureLogging(logging =>
                {
                    logging.ClearProviders();
                    logging.AddEventLog(new EventLogSettings
                    {
                        LogName = "Application",
                        SourceName = ServiceName
                    });
                })
                .ConfigureServices((context, services) =>
                {
                    services.AddHostedService<Services.PriletraShellService>();
                })
                .Build();

            await host.RunAsync();
            // Reached once the host shuts down, for example after the worker calls
            // StopApplication, so the service then stops itself.
            Stop();
        }

        protected override void OnStop()
        {
            host?.StopAsync().GetAwaiter().GetResult();
        }
    }
}
