using System.Collections;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using System.Resources;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using NLog;
using NLog.Targets;
using Priletra.life;
using Raldero.connect.core.Logging;
using Xunit;
using Strings = Priletra.life.Resources.Strings;

namespace BackEnd.Tests.Part053;

/// <summary>
/// What the start of Priletra.life (App() to the main window) reads that runs without WPF: Log.config through
/// the host's logging, the German strings, the icon dictionaries its pack URIs name, the start link's single
/// navigation and the update shell it starts. App, MainWindow and NavigationProvider need WPF here, so the
/// calls they make are read from the program's IL.
/// </summary>
public class StartTests
{
    private static readonly Assembly Program = typeof(Strings).Assembly;

    [Fact]
    public void The_host_reads_Log_config_from_the_program_folder_into_NLog()
    {
        // App() builds its host with Startup.ConfigureLogging, which reads Log.config beside the program
        using var host = new HostBuilder().ConfigureLogging(new Startup().ConfigureLogging).Build();
        host.Services.GetRequiredService<ILoggerFactory>();

        var config = LogManager.Configuration;
        Assert.Contains(config.AllTargets, t => t is FileTarget);
        Assert.Contains(config.AllTargets, t => t is DataAccessServerTarget);
        // Log's entries go through "MainLog": Info and above are written, Debug is not
        var mainLog = LogManager.GetLogger("MainLog");
        Assert.True(mainLog.IsInfoEnabled);
        Assert.False(mainLog.IsDebugEnabled);
    }

    [Fact]
    public void Every_string_the_designer_reads_is_shipped_in_German_under_its_name()
    {
        // Strings.Designer.cs reads each text through ResourceManager("Priletra.life.Strings"); the manager itself
        // needs the assembly's WPF attributes here, so the shipped resources are read directly
        using var reader = new ResourceReader(Program.GetManifestResourceStream("Priletra.life.Strings.resources")!);
        var texts = reader.Cast<DictionaryEntry>().ToDictionary(e => (string)e.Key, e => e.Value as string);
        var names = typeof(Strings).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => ReadsResources(p.GetMethod!)).Select(p => p.Name).ToArray();

        Assert.Equal(28, names.Length);
        Assert.All(names, n => Assert.False(string.IsNullOrEmpty(texts.GetValueOrDefault(n)), n));
        Assert.Equal("Fehler", texts[nameof(Strings.TopError)]);
        Assert.StartsWith("Beim Laden der Daten ist ein Fehler aufgetreten.", texts[nameof(Strings.TextFehlerLaden)]);
    }

    private static bool ReadsResources(MethodInfo getter)
    {
        var il = getter.GetMethodBody()!.GetILAsByteArray()!;
        for (int i = 0; i + 4 < il.Length; i++)
            if (il[i] == 0x6F && il[i + 4] == 0x0A // callvirt of a member reference
                && getter.Module.ResolveMember(BitConverter.ToInt32(il, i + 1)) is MethodInfo { Name: "GetString", DeclaringType.Name: nameof(ResourceManager) })
                return true;
        return false;
    }

    [Fact]
    public void The_icon_pack_URIs_name_052s_assembly_and_its_dictionaries()
    {
        var images = typeof(Raldero.Images.IconUpgradeHelper).Assembly;
        var uris = UserStrings(Program).Where(s => s.StartsWith("/Priletra.life.Images;component/")).ToArray();
        Assert.Equal(new[] { "StandardIcons.xaml", "IconDictionary.xaml", "ToolIcons.xaml", "Logos.xaml" }, uris.Select(u => u.Split("component/")[1]).Distinct());

        Assert.Equal("Priletra.life.Images", images.GetName().Name);
        using var reader = new ResourceReader(images.GetManifestResourceStream(images.GetName().Name + ".g.resources")!);
        var parts = reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToArray();
        Assert.All(uris, u => Assert.Contains(Path.ChangeExtension(u.Split("component/")[1], ".baml").ToLowerInvariant(), parts));
    }

    [Fact]
    public void Only_the_extern_link_command_hands_links_to_the_shell()
    {
        // NavigateLink without a tab choice (null) starts the link through the shell, whose priletra:// handler
        // (Priletra.shell) relays it back through 032 to ServiceComManager.HandleNavigateCommand: the start link and
        // that relay must navigate in one pass
        var calls = NavigateLinkCalls();

        Assert.Contains(calls, c => c.Method == "App.ApplicationDesktopStart" && c.WithTabChoice);
        Assert.Contains(calls, c => c.Method.Contains("HandleNavigateCommand") && c.WithTabChoice);
        Assert.Equal(new[] { "MainCommands.NavigateLinkExternCommandExecuted" }, calls.Where(c => !c.WithTabChoice).Select(c => c.Method).Distinct());
    }

    [Fact]
    public void The_update_check_starts_the_update_shell_016_builds()
    {
        var shell = typeof(Raldero.Update.Client.AppProperties).Assembly.GetName().Name + ".exe";

        Assert.Equal("Priletra.update.client.shell.exe", shell);
        Assert.Contains(shell, UserStrings(Program));
    }

    internal static IEnumerable<string> UserStrings(Assembly assembly)
    {
        using var pe = new PEReader(File.OpenRead(assembly.Location));
        var md = pe.GetMetadataReader();
        var handle = MetadataTokens.UserStringHandle(1);
        var strings = new List<string>();
        while (!handle.IsNil)
        {
            strings.Add(md.GetUserString(handle));
            handle = md.GetNextHandle(handle);
        }
        return strings;
    }

    /// <summary>
    /// Each call of NavigationProvider.NavigateLink(string, bool?) in the program: its method, and whether the tab
    /// argument is built from a bool (newobj Nullable&lt;bool&gt;(bool) right before the call) rather than null.
    /// </summary>
    private static List<(string Method, bool WithTabChoice)> NavigateLinkCalls()
    {
        using var pe = new PEReader(File.OpenRead(Program.Location));
        var md = pe.GetMetadataReader();
        string TypeName(TypeDefinitionHandle t)
        {
            var type = md.GetTypeDefinition(t);
            var name = md.GetString(type.Name);
            return type.GetDeclaringType().IsNil ? name : TypeName(type.GetDeclaringType()) + "+" + name;
        }
        var navigateLink = md.MethodDefinitions.Single(h =>
        {
            var m = md.GetMethodDefinition(h);
            return md.GetString(m.Name) == "NavigateLink" && TypeName(m.GetDeclaringType()) == "NavigationProvider" && m.GetParameters().Count == 2;
        });
        var token = BitConverter.GetBytes(MetadataTokens.GetToken(navigateLink));

        var calls = new List<(string, bool)>();
        foreach (var h in md.MethodDefinitions)
        {
            var m = md.GetMethodDefinition(h);
            if (m.RelativeVirtualAddress == 0) continue;
            var il = pe.GetMethodBody(m.RelativeVirtualAddress).GetILBytes();
            for (int i = 5; i + 4 < il.Length; i++)
            {
                if (il[i] != 0x28 || !il.AsSpan(i + 1, 4).SequenceEqual(token)) continue;
                var withValue = il[i - 5] == 0x73
                    && MetadataTokens.EntityHandle(BitConverter.ToInt32(il, i - 4)) is { Kind: HandleKind.MemberReference } ctor
                    && md.GetString(md.GetMemberReference((MemberReferenceHandle)ctor).Name) == ".ctor";
                calls.Add(($"{TypeName(m.GetDeclaringType())}.{md.GetString(m.Name)}", withValue));
            }
        }
        return calls;
    }
}
