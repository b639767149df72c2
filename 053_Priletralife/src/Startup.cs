/*
 * Supplies the host-builder callbacks that set up the desktop application. ConfigureServices
 * registers the main window, the global database configuration and the application's managers.
 * ConfigureLogging routes Microsoft.Extensions.Logging to NLog using Log.config. The two
 * configuration methods add environment variables and set the base path. The connection string,
 * the sleep-mode check and the AI access token are passed as delegates, so they are read when used
 * rather than at registration, and metadata loading is started on a separate thread while
 * registration continues.
 */
using System;
using System.IO;
using System.Security;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Priletra.life.data;
using Priletra.life.data.CompiledModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi;
using Priletra.life.Identity;
using Priletra.life.Infrastructure.Services;
using Priletra.life.Managers;
using Priletra.life.Managers.BackgroundProgress;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.CacheManager;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.FileSystem;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.RemoteTemplates;
using Priletra.life.Managers.Reports;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Managers.Session;
using Priletra.life.Managers.Tasks;
using Priletra.life.Services;
using PermissionManager = Priletra.life.Managers.Permissions.PermissionManager;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.Pages.Seltania.EMAW.Wizard.Manager;
using Priletra.life.Managers.Registry;
using Priletra.life.Infrastructure.Interfaces;
using Priletra.life.Pages;
using Raldero.connect.core.Logging;
using Ql.Domain;
using Raldero.Infrastructure.Services.GlobalConfiguration;
using Raldero.Infrastructure.Interfaces.DI;
using NLog;
using NLog.Extensions.Logging;
using NLog.Config;
using Raldero.ai.Desktop.Services;
using System.Text.Json;
using Priletra.life.Managers.Kontingente;

namespace Priletra.life;

public class Startup 
{
    public void ConfigureServices(HostBuilderContext hostContext, IServiceCollection services)
    {
        // As a singleton, every resolution from this container returns the same window.
        services.AddSingleton<MainWindow>();
        services.AddGlobalConfiguration(options =>
            {
                // Evaluated on each request: with no logged-in user or no CN the delegate returns
                // null instead of a connection string.
                options.SetConnectionsString(() => IdentityManager.User?.CN is { } cn ? ConnectionManager.GetConnectionString(cn) : null);
                // The attempt count is read from App.Settings once here, the timeout is fixed at
                // 60 seconds, and the last delegate reports false while sleep mode is active.
                options.SetSqlExecutionOptions(App.Settings.MaxExecutionAttempts, TimeSpan.FromSeconds(60), () => !SessionManager.SleepModeActive);
            }
            , ServiceLifetime.Scoped, ServiceLifetime.Scoped
        );

        // A new Thread is a foreground thread by default, so the process does not exit before this
        // property access finishes; the result is discarded because only the initialization
        // matters.
        var preloader = new System.Threading.Thread(() =>_ = QlDataContextModel.Instance); preloader.Start();  //Workaround to preload MetaData on non-Main Thread
        // The token supplier is called per use and returns null while nobody is logged in or a
        // logout is in progress.
        services.AddSingleton<DesktopAiService>(_ => new DesktopAiService(() =>
            IdentityManager.IsLoggedIn && !IdentityManager.IsLoggingOut
                ? IdentityManager.GetAccessToken()
                : null));



        // Registered as a ready-made instance, created now instead of on first resolution.
        services.AddSingleton<ICacheManager>(new CacheManager());
        services.AddSingleton<Priletra.life.Managers.Permissions.PermissionManager>();
        services.AddSingleton<Priletra.life.Managers.Session.SessionManager>();
        services.AddSingleton<MerkmaleManager>();
        services.AddSingleton<Priletra.life.Managers.AufträgeManager>();
        services.AddSingleton<Priletra.life.Managers.Cases.CaseManager>();
        services.AddSingleton<DataManager>();
        services.AddSingleton<FileSystemManager>();
        services.AddSingleton<Priletra.life.Managers.InvoiceManager>();
        services.AddSingleton<KontingentManager>();
        services.AddSingleton<Priletra.life.Managers.LeistungenManager>();
        services.AddSingleton<RegistryManager>();
        services.AddSingleton<ReportManager>();
        services.AddSingleton<ZuständigkeitenManager>();
        services.AddSingleton<TaskManager>();
        services.AddSingleton<EntryLinksController>();
        services.AddSingleton<BackgroundProgressService>();
        services.AddSingleton<RemoteTemplateManager>();
        // These three are resolved through their interfaces, so consumers asking for ITnManager,
        // IActiveTnContext or IActiveAuftragContext each get one shared implementation.
        services.AddSingleton<ITnManager, TeilnahmeManager>();
        services.AddSingleton<IActiveTnContext, ActiveTnContext>();
        services.AddSingleton<IActiveAuftragContext, ActiveProjektContext>();


        // Scoped services get one instance per DI scope, unlike the singletons above.
        services.AddScoped<TokenManager>();
        services.AddScoped<RibbonConfigurationManager>();
        services.AddScoped<ClientManager>();
        services.AddScoped<EmawManager>();
        services.AddScoped<HistoryEntriesManager>();
        services.AddScoped<TeamManager>();
        services.AddScoped<EmawSupportManager>();
    }

    public void ConfigureLogging(HostBuilderContext hostContext, ILoggingBuilder logging)
    {
        // The custom target is registered before Log.config is parsed so the configuration can
        // refer to it by the name DataAccessServer.
        LogManager.Setup().SetupExtensions(e =>
        {
            e.RegisterTarget<DataAccessServerTarget>("DataAccessServer");
        });;

        // The file is read from the application base directory, not the working directory set in
        // ConfigureHostConfiguration.
        var configuration = new XmlLoggingConfiguration(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log.config"));
        // Removing the default providers leaves NLog as the only sink, and the minimum level drops
        // Debug and Trace entries before they reach it.
        logging.ClearProviders();
        logging.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Information);
        logging.AddNLog(configuration);
    }

    public void ConfigureAppConfiguration(HostBuilderContext hostContext, IConfigurationBuilder configApp)
    {
        configApp.AddEnvironmentVariables();
    }

    public void ConfigureHostConfiguration(IConfigurationBuilder configHost)
    {
        // Relative file-based host configuration sources resolve against the process working
        // directory.
        configHost.SetBasePath(Directory.GetCurrentDirectory());
    }
}
