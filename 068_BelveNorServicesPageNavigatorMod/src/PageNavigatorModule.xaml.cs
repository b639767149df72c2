/*
 * Adds page navigation to the app: it registers the tab and navigator types, then opens the start
 * tab once all modules are loaded. On shutdown it asks the navigator to close every page and
 * cancels the shutdown if that fails.
 */
using BelveNor.Mvvm;
using BelveNor.Services.PageNavigatorModule.Service;
using BelveNor.Services.PageNavigatorModule.Tab;
using Prism.Ioc;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using static BelveNor.HelperFunctions;

namespace BelveNor.Services.PageNavigatorModule
{
    public partial class PageNavigatorModule : ModuleBase
    {
        /// <summary>
        /// This is static so GetMsg can hand it out, and it stays null until OnModulesLoaded runs.
        /// </summary>
        private static IMsgService _Msg;

        public override string Bezeichnung => "Navigation";
		public PageNavigatorModule(IMainWindowManager Manager)
		{
            InitializeComponent();
            Manager.ShuttingDown += ShuttingDown;
		}

        public override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            base.RegisterTypes(containerRegistry);
            containerRegistry.Register<IPageTab, PageTab>();
            // One shared instance answers requests for both NavigatorService and
            // IPageNavigationService.
            containerRegistry.RegisterManySingleton<NavigatorService>(typeof(NavigatorService), typeof(IPageNavigationService));
        }
        public static IMsgService GetMsg() => _Msg;
        public override void OnModulesLoaded()
        {
            _Msg = GetElement<IMsgService>();
            var NavigatorService = GetElement<NavigatorService>();
            // The template is set before OpenStartTab, and both run at Background dispatcher
            // priority.
            Dispatcher.BeginInvoke(new Action(() => 
            {
                NavigatorService.ControlBoxTemplate = (DataTemplate)FindResource("ControlBoxTemplate");
                NavigatorService.OpenStartTab();
            }),DispatcherPriority.Background);
        }
        private void ShuttingDown(object sender, CancelEventArgs args)
        {
            using var trace = Log.Tracer(sender, args);
            // This blocks until closing finishes, so args.Cancel is set before the handler
            // returns.
            RunAsyncAsSync(async () =>
            {
                // A false result from closing sets Cancel, which keeps the application running.
                args.Cancel = !await GetElement<NavigatorService>().CloseAllPagesOnShutDown();
            });
            trace.SetResult(args.Cancel);
        }
    }
}
