/*
 * Tests how MsgService.GetButtons builds the message window's buttons and picks their default, and
 * how RegSettingService maps a category and name to a registry key and value and stores settings
 * below the current user's hive. Off Windows, the round trip only checks that reading and writing
 * throw.
 */
using System.Reflection;
using BelveNor.MsgModule;
using BelveNor.RegSettingModule;
using BelveNor.Services.MsgService;

namespace BackEnd.Tests.Part065;

public class MsgAndSettingsModuleTests
{
    /// <summary>
    /// Each case pairs a requested default with the result of the button expected to be
    /// preselected, or null when no button is.
    /// </summary>
    [Theory]
    // the buttons' own default, unless the caller names one
    [InlineData(MsgResult.MsgDefault, MsgResult.Retry)]
    [InlineData(MsgResult.Cancel, MsgResult.Cancel)]
    // a default no button answers leaves none preselected
    [InlineData(MsgResult.Yes, null)]
    public void TheMessageWindowShowsTheButtonsWithTheirDefault(MsgResult defaultButton, MsgResult? expected)
    {
        var buttons = MsgService.GetButtons(MsgButtons.RetryIgnoreCancel, defaultButton);

        Assert.Equal(new[] { "Wiederholen", "Ignorieren", "Abbrechen" }, buttons.Select(b => b.Caption));
        Assert.Equal(new[] { MsgResult.Retry, MsgResult.Ignore, MsgResult.Cancel }, buttons.Select(b => b.Result));
        // SingleOrDefault also fails the test if more than one button is marked as default.
        Assert.Equal(expected, buttons.SingleOrDefault(b => b.IsDefault)?.Result);
    }

    [Fact]
    public void AButtonWithoutCaptionIsNotShown()
    {
        // The null caption between the two named buttons drops that entry, and with MsgDefault the
        // first remaining button becomes the default.
        var buttons = MsgService.GetButtons(new MsgButtons("Ok", MsgResult.Ok, null, "Später", MsgResult.Retry), MsgResult.MsgDefault);

        Assert.Equal(new[] { ("Ok", MsgResult.Ok, true), ("Später", MsgResult.Retry, false) }, buttons.Select(b => (b.Caption, b.Result, b.IsDefault)));
    }

    /// <summary>
    /// The expected key holds a {program} placeholder that is replaced with the entry assembly's
    /// name before it is compared with Locate's key and value-name pair.
    /// </summary>
    [Theory]
    // a setting of the program: its category below the program's settings key
    [InlineData("Common", "LastPage", @"SOFTWARE\Seltania GmbH\{program}\Settings\Common", "LastPage")]
    // a full path below the user's hive (066 reads Priletra.life's own settings): that key, whatever the category
    [InlineData("Common", @"HKEY_CURRENT_USER\SOFTWARE\Seltania GmbH\Priletra.life\Settings\Common\LastCustomer",
        @"SOFTWARE\Seltania GmbH\Priletra.life\Settings\Common", "LastCustomer")]
    public void ASettingLivesInTheUsersRegistry(string category, string name, string key, string value)
        => Assert.Equal((key.Replace("{program}", Assembly.GetEntryAssembly()!.GetName().Name), value), new RegSettingService().Locate(category, name));

    [Fact]
    public void SettingsRoundTripThroughTheRegistry()
    {
        var settings = new RegSettingService();
        // A GUID in the value name keeps each run from reading a value left behind by an earlier
        // one.
        var name = $@"HKEY_CURRENT_USER\SOFTWARE\Seltania GmbH\BackEnd.Tests\Settings\Common\Test{Guid.NewGuid():N}";
        if (!OperatingSystem.IsWindows())
        {
            // the registry is Windows only: the store refuses rather than forgetting
            Assert.Throws<PlatformNotSupportedException>(() => settings.SetSetting("Common", name, 4711));
            Assert.Throws<PlatformNotSupportedException>(() => settings.GetSetting<int>("Common", name));
            return;
        }
        // A value that does not exist yet reads as the type's default, which is 0 for int.
        Assert.Equal(0, settings.GetSetting<int>("Common", name));
        settings.SetSetting("Common", name, 4711);
        Assert.Equal(4711, settings.GetSetting<int>("Common", name));
        // The int written above reads back as its text when a string is requested.
        Assert.Equal("4711", settings.GetSetting<string>("Common", name));
        settings.SetSetting<string>("Common", name, null);
        Assert.Null(settings.GetSetting<string>("Common", name));
    }
}
