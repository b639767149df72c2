using System.Reflection;
using NLog;
using Prism.Modularity;

namespace BackEnd.Tests.Part075;

/// <summary>
/// What 075's build lays out beside the program and what its start (064's App) finds there; the start itself
/// needs WPF.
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
    public void TheModuleCatalogueFindsTheEightModulesInTheModuleFolder()
    {
        // App.CreateModuleCatalog: a DirectoryModuleCatalog on .\Priletra.life.emaw.desktop.Modules
        var folder = Path.Combine(OutputFolder(), "Priletra.life.emaw.desktop.Modules");
        var catalog = new DirectoryModuleCatalog { ModulePath = folder };

        catalog.Initialize();

        Assert.Equal(
            new[] { "BrowserModule", "EmawSimModule", "LoginModule", "MsgModule", "NLogModule", "PageNavigatorModule", "RegSettingModule", "SyraTec" },
            catalog.Modules.Select(m => m.ModuleName).Order());
        Assert.All(catalog.Modules, m => Assert.True(File.Exists(new Uri(m.Ref).LocalPath)));
        var emawSim = Assert.Single(catalog.Modules, m => m.ModuleType.StartsWith("BelveNor.EmawSim.EmawSimModule, BelveNor.EmawSim,"));
        // ModuleManager loads a module from its file: the program's own copy (the modules are referenced, so the
        // program's folder holds them and what they need)
        Assert.Same(Assembly.Load("BelveNor.EmawSim"), Assembly.LoadFrom(new Uri(emawSim.Ref).LocalPath));
    }

    [Fact]
    public void OnlyAssembliesWithAModuleClassCountAndAMissingFolderFails()
    {
        var folder = Directory.CreateTempSubdirectory();
        DirectoryModuleCatalog Catalog()
        {
            var catalog = new DirectoryModuleCatalog { ModulePath = folder.FullName };
            catalog.Initialize();
            return catalog;
        }
        // the shell (no module class; its bases end in WPF, which is not here) and a native library
        File.Copy(Path.Combine(OutputFolder(), "BelveNor.BaseModule.dll"), Path.Combine(folder.FullName, "BelveNor.BaseModule.dll"));
        File.WriteAllText(Path.Combine(folder.FullName, "native.dll"), "no assembly");
        Assert.Empty(Catalog().Modules);

        // ModuleBase itself is a module class, as in Prism: App.PostBuild keeps the *.Core libraries out of the folder
        File.Copy(Path.Combine(OutputFolder(), "BelveNor.BaseModule.Core.dll"), Path.Combine(folder.FullName, "BelveNor.BaseModule.Core.dll"));
        Assert.Equal("ModuleBase", Assert.Single(Catalog().Modules).ModuleName);

        Assert.Throws<InvalidOperationException>(() => new DirectoryModuleCatalog { ModulePath = Path.Combine(folder.FullName, "fehlt") }.Initialize());
        folder.Delete(true);
    }

    [Fact]
    public void TheProgramFolderHoldsTheSchemasTheNamesAndTheLogConfiguration()
    {
        var output = OutputFolder();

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
