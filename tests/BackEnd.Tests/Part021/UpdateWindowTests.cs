using System.Reflection;
using Priletra.Setup.Helper.Update;
using Priletra.Setup.Helper.Update.Enums;
using Raldero.Update.Client.AppWindow;
using Raldero.Update.Client.AppWindow.ViewModels;
using Raldero.Update.Client.Desktop.Manager;
using BackEnd.Tests.Part016;
using Shell = Raldero.Update.Client.Shell;

namespace BackEnd.Tests.Part021;

[Collection("UpdateServer")]
public class UpdateWindowTests(UpdateServer server)
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    static object? Call(object target, string method, params object?[] args) => typeof(Shell.App).GetMethod(method, Private)!.Invoke(target, args);
    static readonly FieldInfo InstalledList = typeof(Shell.App).GetField("InstalledList", Private)!;

    // The window's data as 016's LoadDataAsync hands it over (the registry scan of the installed products is
    // Windows-only: the installed products are given): core endpoints, the update service asked for the
    // installed products in the given mode, the updates merged into the installed list, the window's lists.
    async Task<AppWindowViewModel> LoadAsync(AutoUpdateMode mode, params UpdateEntryModel[] installed)
    {
        Shell.App.Settings.CoreEndpointsAddress = server.Url + "/endpoints/";
        Shell.App.LoadSettings();
        Shell.App.Properties.UpdateMode = mode;
        var shell = new Shell.App();
        Assert.True(await (Task<bool>)Call(shell, "InitializeAsync", shell)!);
        InstalledList.SetValue(null, installed);
        var updates = await (Task<UpdateEntryModel[]>)Call(shell, "LoadAvailableProductsAsync", [null])!;
        Call(shell, "InjectUpdatesInInstalledProducts", [updates]);

        var window = new AppWindowViewModel();
        window.ApplyAvailableProducts((UpdateEntryModel[])InstalledList.GetValue(null)!, updates);
        return window;
    }

    static UpdateEntryModel Installed(string product, string version) => new() { Product = product, Bezeichnung = product, Version = Version.Parse(version) };

    // "Verfügbar": each product the catalogue offers for the mode, once, at its newest version, as the same
    // row the installed list shows (an update queued in one tab shows in the other); a product without an
    // update stays on the installed tab only.
    [Fact]
    public async Task AvailableListHoldsTheOfferedProducts()
    {
        var window = await LoadAsync(AutoUpdateMode.Pilot, Installed("Priletra.life", "12.0.0.0"), Installed("Priletra.text", "1.0.0.0"), Installed("Priletra.drive", "3.0.0.0"));

        Assert.Equal(["Priletra.life 12.0.0.0 -> 12.4.0.0", "Priletra.text 1.0.0.0 -> 2.0.0.0"],
            window.AvailableList!.Select(p => $"{p.Product} {p.Version} -> {p.UpdateVersion}").Order());
        Assert.All(window.AvailableList!, p => Assert.Contains(p, window.InstalledList!));
        Assert.All(window.AvailableList!, p => Assert.True(p.UpdateCommand.CanExecute(null)));
        Assert.False(window.InstalledList!.Single(p => p.Product == "Priletra.drive").UpdateCommand.CanExecute(null));
    }

    // The product Priletra.life names at start (/update:Priletra.text) is queued once the lists are loaded:
    // the queue downloads its package from the entry's URL and installs it through PackageInstaller (a shell
    // script stands in for the setup). The queue's choice between a local and a delegated install asks Windows
    // for the account's rights, so here the downloaded package is installed locally as the queue would.
    [Fact]
    public async Task UpdateNamedAtStartIsQueuedDownloadedAndInstalled()
    {
        Shell.App.Settings.QucWorkingDirectory = server.Files;
        var window = await LoadAsync(AutoUpdateMode.Slow, Installed("Priletra.text", "1.0.0.0"));
        var row = window.AvailableList!.Single();

        await window.StartUpdatesAsync(["Priletra.text"]);

        Assert.False(row.UpdateCommand.CanExecute(null));
        var package = Path.Combine(Shell.App.GetDownloadDirectory(), "00009.sh");
        for (var waited = 0; !Downloaded(package, Path.Combine(server.Files, "text-setup.sh")); waited += 100)
        {
            Assert.True(waited < 30_000, row.StatusText);
            await Task.Delay(100);
        }
        File.SetUnixFileMode(package, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        Assert.True(await row.InstallProductAsync(false), row.StatusText);
        Assert.Equal("/quiet", File.ReadAllText(package + ".ran").Trim());
        Assert.False(row.HasInstallError);
    }

    // A prerequisite whose package cannot be downloaded counts as failed: the product that needs it is
    // skipped rather than downloaded and installed without it.
    [Fact]
    public async Task ProductIsSkippedWhenItsPrerequisiteFailsToDownload()
    {
        var window = new AppWindowViewModel();
        ProductItemViewModel Row(int id, int[]? required) => new(window, new UpdateEntryModel
            { ID = id, Product = $"Produkt{id}", Bezeichnung = $"Produkt{id}", CanUpdate = true, Required = required, URL = $"{server.Url}/missing/{id}.sh" });
        var prerequisite = Row(901, null);
        var product = Row(902, [901]);

        await UpdateQueueManager.Instance.AddUpdateTaskAsync(product, [prerequisite, product]);
        for (var waited = 0; product.IsUpdating; waited += 100)
        {
            Assert.True(waited < 30_000, product.StatusText);
            await Task.Delay(100);
        }

        Assert.True(prerequisite.HasInstallError);
        Assert.Equal("Übersprungen: Voraussetzung(en) konnte nicht installiert werden", product.StatusText);
    }

    // whole, and closed by the download (FileShare.None fails while it writes the file)
    static bool Downloaded(string path, string source)
    {
        try
        {
            using var file = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None);
            return file.Length == new FileInfo(source).Length;
        }
        catch (IOException) { return false; }
    }

    // "Übernehmen" with a proxy needs the address as Server:Port (ApplySettings splits it and parses the port)
    // and, with authentication, a user.
    [Theory]
    [InlineData(false, "", false, "", true)]
    [InlineData(true, "proxy.local", false, "", false)]
    [InlineData(true, "proxy.local:8080", false, "", true)]
    [InlineData(true, "proxy.local:8080", true, "", false)]
    [InlineData(true, "proxy.local:8080", true, "anna", true)]
    public void SettingsApplyOnlyWithAProxyAddressOfServerAndPort(bool proxy, string address, bool authentication, string user, bool canApply)
    {
        var window = new AppWindowViewModel();
        window.Settings.UseProxyServer = proxy;
        window.Settings.ProxyServerAddress = address;
        window.Settings.UseSecureProxyServer = authentication;
        window.Settings.ProxyUser = user;

        Assert.Equal(canApply, window.ApplySettingsCommand.CanExecute(null));
    }
}
