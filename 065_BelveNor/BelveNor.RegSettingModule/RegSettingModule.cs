using BelveNor.Mvvm;
using BelveNor.Services;
using Prism.Ioc;

namespace BelveNor.RegSettingModule;

/// <summary>
/// Offers the settings store (ISettingsService) that ModuleBase's module and global settings read
/// and write.
/// </summary>
public class RegSettingModule : ModuleBase
{
    public override string Bezeichnung => "Einstellungen";

    public override void RegisterTypes(IContainerRegistry containerRegistry)
    {
        base.RegisterTypes(containerRegistry);
        containerRegistry.RegisterSingleton<ISettingsService, RegSettingService>();
    }
}
