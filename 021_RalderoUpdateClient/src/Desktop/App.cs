/*
 * Runs the update client as a WPF application: startup loads settings, restores the shell's state
 * from the command-line arguments, shows the main window, then lets the shell load data with this
 * object as the receiver. The shell drives the Begin and Apply members in turn, each forwarded
 * unchanged to the window's view model, and LoadingCompleted finally starts the queued updates.
 */
using System.Reflection;
using System.Text.Json.Nodes;
using System.Windows;
using Priletra.Setup.Helper.Update;
using Raldero.Update.Client.AppWindow;
using Raldero.Update.Client.Shell;
using Raldero.Update.Client.Shell.Models;

namespace Raldero.Update.Client.Desktop
{
    /// <summary>
    /// The desktop update client, started by Priletra.update.client with its original arguments.
    /// The shell's App loads the data and hands each step to this application, which passes it on
    /// to the main window's view model.
    /// </summary>
    public class App : Application, IUpdateApplication
    {
        public static Settings Settings => Shell.App.Settings;

        /// <summary>
        /// Usable only after OnStartup has assigned MainWindow, and assumes its DataContext is an
        /// AppWindowViewModel.
        /// </summary>
        private AppWindowViewModel ViewModel => (AppWindowViewModel)MainWindow.DataContext;

        [STAThread]
        public static void Main() => new App().Run();

        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Runs before the window is built, so ReadSettings below has settings to read.
            Shell.App.LoadSettings();
            var shell = new Shell.App();
            shell.ResumeAppState(e.Args);

            // Every forwarding member in this class depends on this window existing first.
            MainWindow = new AppWindowControl();
            ViewModel.ReadSettings();
            MainWindow.Show();

            // A false result means loading failed, and the view model then shows the failure
            // state.
            if (!await shell.LoadDataAsync(this))
                ViewModel.ApplyLoadFailure();
        }

        public Version AppVersion => Assembly.GetExecutingAssembly().GetName().Version!;

        public void BeginLoadCoreData() => ViewModel.BeginLoadCoreData();

        public void ApplyCoreData(JsonNode data) => ViewModel.ApplyCoreData(data);

        public void BeginLoadInstalledProducts() => ViewModel.BeginLoadInstalledProducts();

        public void ApplyInstalledProducts(IEnumerable<UpdateEntryModel> products) => ViewModel.ApplyInstalledProducts(products);

        public void BeginLoadAvailableProducts() => ViewModel.BeginLoadAvailableProducts();

        public void ApplyAvailableProducts(IEnumerable<UpdateEntryModel> products, UpdateEntryModel[] updates) => ViewModel.ApplyAvailableProducts(products, updates);

        /// <summary>
        /// Returning the view model's task lets the shell await the start of the updates listed in
        /// UpdatesToStart.
        /// </summary>
        public Task LoadingCompleted() => ViewModel.StartUpdatesAsync(Shell.App.Properties.UpdatesToStart);
    }
}
