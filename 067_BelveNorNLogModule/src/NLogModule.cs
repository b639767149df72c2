/*
 * Wires NLog into the Prism container by registering a shared logger and a log service, then has
 * the main window manager set up logging.
 */
using NLog;
using BelveNor.Mvvm;
using BelveNor.NLogModule.Service;
using BelveNor.Services;
using Prism.Ioc;

namespace BelveNor.NLogModule;

public class NLogModule : ModuleBase
{
    public static LogFactory LogFactory = new LogFactory();

    public override string Bezeichnung => "Logging";

    public override void RegisterTypes(IContainerRegistry containerRegistry)
    {
        base.RegisterTypes(containerRegistry);

        // The lambda runs on the first resolve only, and later resolves get that same logger.
        containerRegistry.RegisterSingleton<ILogger>(() => { return LogFactory.GetCurrentClassLogger(); });
        // Each resolve builds a new NLogService.
        containerRegistry.Register<ILogService, NLogService>();
    }

    public override void OnInitialized(IContainerProvider containerProvider)
    {
        base.OnInitialized(containerProvider);

        // Prism calls this after RegisterTypes, so the registrations above already exist.
        GetElement<IMainWindowManager>().InitializeLog();
    }
}
