using BelveNor.Mvvm;
using BelveNor.Services;
using Prism.Ioc;

namespace BelveNor.MsgModule;

/// <summary>
/// Offers the message window (IMsgService) that the shell, the module loading and every page and
/// wizard load ask for.
/// </summary>
public class MsgModule : ModuleBase
{
    public override string Bezeichnung => "Meldungen";

    public override void RegisterTypes(IContainerRegistry containerRegistry)
    {
        base.RegisterTypes(containerRegistry);
        containerRegistry.RegisterSingleton<IMsgService, MsgService>();
    }
}
