using Priletra.Setup.Helper.Update;
using Raldero.Update.Client.AppWindow.ViewModels;
using Raldero.Update.Client.Models;
using BackEnd.Tests.Part016;

namespace BackEnd.Tests.Part021;

[Collection("UpdateServer")]
public class UpdateDesktopTests(UpdateServer server)
{
    // News feed of the main window: the RSS document that the core endpoints name (RssFeeds.UpdateNews).
    [Fact]
    public void NewsFeedIsReadFromTheServer()
    {
        File.WriteAllText(Path.Combine(server.Files, "news.rss"), """
            <?xml version="1.0"?><rss version="2.0"><channel><title>N</title><link>http://x/</link><description>d</description>
            <item><title>Version 12.3</title><link>https://example.org/12.3</link><description>&lt;p&gt;Neu &lt;b&gt;hier&lt;/b&gt;&lt;/p&gt;</description></item>
            </channel></rss>
            """);
        var items = new RssReader().GetRssFeed(server.Url + "/files/news.rss")!;
        Assert.Equal("Version 12.3", items[0].Title.Text);
        Assert.Equal("<p>Neu <b>hier</b></p>", items[0].Summary.Text);
    }

    // One update of the queue: the package is downloaded from the entry's URL and installed locally
    // (a shell script stands in for the installer) with the entry's command line.
    [Fact]
    public async Task ProductIsDownloadedAndInstalled()
    {
        Raldero.Update.Client.Shell.App.Settings.QucWorkingDirectory = server.Files;
        File.WriteAllText(Path.Combine(server.Files, "pkg.sh"), "#!/bin/sh\necho \"$@\" > \"$0.ran\"\nexit 0\n");
        var p = new ProductItemViewModel(null!, new UpdateEntryModel { ID = 5, Product = "X", CanUpdate = true, URL = server.Url + "/files/pkg.sh", CommandLine = "/qn" });
        p.PrepareForUpdate();
        Assert.True(await p.DownloadAsync());
        File.SetUnixFileMode(p.Entry.DownloadFilePath, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        Assert.True(await p.InstallProductAsync(false), p.StatusText);
        Assert.Equal("/qn", File.ReadAllText(p.Entry.DownloadFilePath + ".ran").Trim());
        Assert.Equal("Installation erfolgreich", p.StatusText);
    }
}
