/*
 * Registers the browser module, keeps the most recently constructed instance in a static property,
 * and starts creating one shared WebView2 environment on the UI dispatcher. The environment uses a
 * user-data folder under the roaming application-data directory and the de_DE language. The view
 * model registered here passes that static environment to each WebView2 it initializes.
 */
using System;
using System.IO;
using System.Windows;
using Microsoft.Web.WebView2.Core;
using BelveNor.Mvvm;

namespace BelveNor.Controls
{
    public class BrowserModule : ModuleBase
    {
        /// <summary>
        /// Stays null until the awaited CreateAsync completes; Invoke returns at the lambda's first
        /// await, so the constructor does not wait for it.
        /// </summary>
        public static CoreWebView2Environment env;
        public override string Bezeichnung { get; } = "Browser";
        public static BrowserModule Instance { get; set; }
        public BrowserModule()
        {
            Instance = this;

            Application.Current.Dispatcher.Invoke(async () =>
            {
                var tempFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Seltania GmbH\Raldero.EmawSim";
                if (!Directory.Exists(tempFolder))
                {
                    Directory.CreateDirectory(tempFolder);
                }

                env = await CoreWebView2Environment.CreateAsync(null, userDataFolder: tempFolder, new CoreWebView2EnvironmentOptions(null, language: "de_DE"));

            });
        }

        public override void RegisterTypes(Prism.Ioc.IContainerRegistry containerRegistry)
        {
            base.RegisterTypes(containerRegistry);
            containerRegistry.Register<IBrowserControlViewModel, ViewModel.BrowserControlViewModel>();
        }
    }
}
