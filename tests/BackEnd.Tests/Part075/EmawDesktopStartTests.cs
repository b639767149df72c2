using NLog;

namespace BackEnd.Tests.Part075;

/// <summary>
/// What 075's build lays out beside the program, where its start (064's App) looks; the start itself needs WPF.
/// </summary>
public class EmawDesktopStartTests
{
    /// <summary>075's output folder of the configuration the tests are built in.</summary>
    private static string OutputFolder()
    {
        var tfm = new DirectoryInfo(AppContext.BaseDirectory);
        var root = tfm;
        while (!File.Exists(Path.Combine(root.FullName, "BackEnd.slnx")))
            root = root.Parent!;
        return Path.Combine(root.FullName, "075_Priletralifeemawdesktop", "bin", tfm.Parent!.Name, tfm.Name);
    }

    [Fact]
    public void TheProgramFolderHoldsTheModulesTheSchemasTheNamesAndTheLogConfiguration()
    {
        var output = OutputFolder();

        // App.CreateModuleCatalog reads the modules from .\Priletra.life.emaw.desktop.Modules
        Assert.Equal(
            new[] { "BelveNor.EmawSim.dll", "BelveNor.MsgModule.dll", "BelveNor.NLogModule.dll", "BelveNor.PageNavigatorModule.dll", "BelveNor.QlDbLoginModule.dll",
                    "BelveNor.RegSettingModule.dll", "BelveNor.SyraTec.dll", "BelveNor.WebView2Module.dll" },
            Directory.GetFiles(Path.Combine(output, "Priletra.life.emaw.desktop.Modules")).Select(Path.GetFileName).Order());

        // 073 reads the schemas whose name holds the version as d.dd
        Assert.Equal(new[] { "emaw-v2.12.xsd", "emaw-v2.14.xsd", "emaw-v2.15.xsd", "emaw-v2.16.xsd", "emaw-v2.18.xsd" },
            Directory.GetFiles(Path.Combine(output, "Resourcen", "Schemas")).Select(Path.GetFileName).Order());
        Assert.True(File.Exists(Path.Combine(output, "Resourcen", "Namen.csv")));

        // NLog loads <program>.exe.nlog into 067's LogFactory
        var factory = new LogFactory().Setup().LoadConfigurationFromFile(Path.Combine(output, "Priletra.life.emaw.desktop.exe.nlog")).LogFactory;
        Assert.True(factory.GetLogger("EMAW").IsInfoEnabled);
        Assert.False(factory.GetLogger("EMAW").IsDebugEnabled);
        Assert.Equal("logfile", Assert.Single(factory.Configuration!.AllTargets).Name);
    }
}
