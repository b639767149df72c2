using System.Diagnostics;
using System.Reflection;
using Priletra.Setup.Helper.Update;
using Raldero.Update.Client;
using Raldero.Update.Client.Shell;
using Raldero.Update.Client.Shell.Models;

namespace BackEnd.Tests.Part016;

// The update servers' stand-in (stubs/UpdateService) on a free port, with a catalogue made here.
public sealed class UpdateServer : IDisposable
{
    public readonly string Files = Directory.CreateTempSubdirectory("part016").FullName;
    public readonly string Url;
    readonly Process process;

    public UpdateServer()
    {
        var port = StandInProcess.FreePort();
        Url = $"http://127.0.0.1:{port}";
        // Priletra.text's package: a shell script that records its arguments
        File.WriteAllText(Path.Combine(Files, "text-setup.sh"), "#!/bin/sh\necho \"$@\" > \"$0.ran\"\nexit 0\n");
        var catalog = Path.Combine(Files, "catalog.json");
        File.WriteAllText(catalog, $$"""
            { "Allowed": [ { "id": 1, "modus": 0, "query": "ComputerName" }, { "id": 2, "modus": 1, "query": "HKEY_LOCAL_MACHINE\\SOFTWARE\\Seltania GmbH\\Priletra.life\\Version" } ],
              "Updates": [
                { "id": 7, "product": "Priletra.life", "version": "12.3.0.0", "updateMode": 1 },
                { "id": 8, "product": "Priletra.life", "version": "12.4.0.0", "updateMode": 3 },
                { "id": 9, "product": "Priletra.text", "version": "2.0.0.0", "updateMode": 1, "url": "{{Url}}/files/text-setup.sh", "commandLine": "/quiet" } ] }
            """);
        process = StandInProcess.StartDotnet(port, "UpdateService.dll", "--urls", Url, "--Catalog=" + catalog, "--Files=" + Files);
    }

    public void Dispose() => process.Kill();
}

// The tests of 016 and 021 share one server and run one after another: they set the shell's static settings.
[CollectionDefinition("UpdateServer")]
public class UpdateServerCollection : ICollectionFixture<UpdateServer> { }

[Collection("UpdateServer")]
public class UpdateClientTests(UpdateServer server)
{
    // The check mode that Priletra.life starts ("/check:Product|Version"), as App.Main runs it (Main itself
    // also names WPF's MessageBox, which does not load here): endpoints, allowed workstation properties,
    // then the update service; the result lists the products with a newer version for the mode.
    [Fact]
    public async Task CheckModeFindsTheNewerVersionOfTheProduct()
    {
        App.Settings.CoreEndpointsAddress = server.Url + "/endpoints/";
        App.CommandLineArgs.ValidateAndParse(["/check:Priletra.life|12.0.0.0;Priletra.text|2.0.0.0", "/mode:Fast"]);
        App.LoadSettings();
        Assert.True(App.ResumeAppState());

        var result = await (Task<string[]>)typeof(App).GetMethod("CheckForUpdateAsync", BindingFlags.NonPublic | BindingFlags.Instance)!
            .Invoke(new App(), null)!;

        Assert.Equal("Priletra.life|12.3.0.0|Slow", string.Join(";", result));
    }

    // Downloading a package of an update entry into the client's download folder, with progress.
    [Fact]
    public async Task PackageIsDownloadedUnderItsEntryId()
    {
        App.Settings.QucWorkingDirectory = server.Files;
        File.WriteAllBytes(Path.Combine(server.Files, "setup.msi"), new byte[300_000]);
        var entry = new UpdateEntryModel { ID = 42, URL = server.Url + "/files/setup.msi" };
        var progress = new List<int>();

        await new HttpReader().DownloadFileAsync(entry, (_, percent, _) => progress.Add(percent));

        Assert.Equal(Path.Combine(App.GetDownloadDirectory(), "00042.msi"), entry.DownloadFilePath);
        Assert.Equal(300_000, new FileInfo(entry.DownloadFilePath).Length);
        Assert.Equal(100, progress[^1]);
    }

    // The desktop client's self-update: the download is kept only when its SHA-256 matches the entry.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task SelfUpdateFileMustMatchItsHash(bool rightHash)
    {
        var content = "client build"u8.ToArray();
        File.WriteAllBytes(Path.Combine(server.Files, "client.exe"), content);
        var hash = rightHash ? Convert.ToHexStringLower(System.Security.Cryptography.SHA256.HashData(content)) : new string('0', 64);
        var target = Path.Combine(server.Files, "Priletra.update.client.desktop.exe");
        var entry = new UpdateEntryModel { URL = server.Url + "/files/client.exe", Hash = hash };

        var download = new HttpReader().DownloadQucFileAsync(entry, target);

        if (rightHash)
            await download;
        else
            Assert.Equal("Ungültiger Sicherheitscode", (await Assert.ThrowsAsync<Exception>(() => download)).Message);
    }

    // The /ui start: InitializeSetupFileRepository takes the desktop client from the Priletra.life folder (here
    // the test output, which gets Priletra.life's files) into its working folder when no newer one is offered,
    // and StartUpdateClient starts it there (Windows): one file that holds the client with its libraries.
    [Fact]
    public async Task DesktopClientIsTakenAsOneFileFromTheProgramFolder()
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        App.Settings.QucWorkingDirectory = Directory.CreateTempSubdirectory("part016ui").FullName;
        typeof(App).GetField("InstalledList", Private)!.SetValue(null, new UpdateEntryModel[] { new() { Product = "Priletra.life", InstallationPath = AppContext.BaseDirectory } });

        await (Task)typeof(App).GetMethod("InitializeSetupFileRepository", Private)!.Invoke(new App(), null)!;

        Assert.Equal(Path.Combine(App.GetWorkingDirectory(), "Priletra.update.client.desktop.exe"), App.Properties.StandAloneUpdateClient);
        var client = File.ReadAllBytes(App.Properties.StandAloneUpdateClient);
        foreach (var part in new[] { "Priletra.update.client.desktop.dll", "Priletra.update.client.shell.dll", "Priletra.Setup.Helper.dll", "Priletra.update.client.desktop.runtimeconfig.json" })
            Assert.True(client.AsSpan().IndexOf(System.Text.Encoding.UTF8.GetBytes(part)) >= 0, part);
    }

    [Theory]
    [InlineData(new string[0], "Slow")]
    [InlineData(new[] { "/mode:Pilot" }, "Pilot")]
    [InlineData(new[] { "/mode:Auto" }, "Slow")]
    public void UpdateModeComesFromTheArgumentsOrTheSettings(string[] args, string mode)
    {
        var arguments = new CommandLineArguments();
        arguments.ValidateAndParse(args);

        App.ResumeAppStateCore(arguments);

        Assert.Equal(mode, App.Properties.UpdateMode.ToString());
    }

    [Theory]
    [InlineData(false, "https://update.example/api/updates?x=1")]
    [InlineData(true, "http://qus.local:8080/api/updates?x=1")]
    public void LocalUpdateServerTakesOverTheServicePath(bool useQus, string expected)
    {
        var properties = new AppProperties { UpdateServiceUrl = "https://update.example/api/updates?x=1", QusUrl = "http://qus.local:8080/", UseQus = useQus };

        Assert.Equal(expected, properties.GetUpdatesUrl);
    }

    [Theory]
    [InlineData("[VersionDirectory]{0}", "1.10.3.0")]
    [InlineData("[VersionDirectory]{0}/missing", null)]
    [InlineData("[File]{0}", null)]
    [InlineData("{0}", null)]
    public void ConditionalVersionIsTheHighestVersionFolder(string condition, string? expected)
    {
        var root = Directory.CreateTempSubdirectory("part016v").FullName;
        foreach (var name in new[] { "1.2", "1.10.3", "9.x", "beta" })
            Directory.CreateDirectory(Path.Combine(root, name));

        Assert.Equal(expected, App.GetConditionalInstalledVersion(string.Format(condition, root))?.ToString());
    }
}
