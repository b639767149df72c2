namespace BelveNor.QlDbLoginModule;

using BelveNor.Mvvm;
using BelveNor.QlDbLoginModule.Services;
using BelveNor.Services;

using Prism.Ioc;

using Raldero.connect.core.Identity;

/// <summary>
/// The login module: offers the login service (IQlDbLoginService, which the other modules ask the
/// named services for, e.g. as "SingleLogin") and keeps the user signed in last.
/// </summary>
public class LoginModule : ModuleBase
{
  private bool _ShowDbNameInStatusBar;
  private QlUser _ConnectedUser;

  public override string Bezeichnung => "Anmeldung";

  public bool ShowDbNameInStatusBar
  {
    get => _ShowDbNameInStatusBar;
    set
    {
      _ShowDbNameInStatusBar = value;
      Changed();
      Changed(nameof(DbName));
    }
  }

  public QlUser ConnectedUser
  {
    get => _ConnectedUser;
    set
    {
      _ConnectedUser = value;
      Changed();
      Changed(nameof(DbName));
    }
  }

  /// <summary>The database of the signed-in user, where the status bar is to show it.</summary>
  public string DbName => ShowDbNameInStatusBar ? ConnectedUser?.DbName : null;

  public override void RegisterTypes(IContainerRegistry containerRegistry)
  {
    base.RegisterTypes(containerRegistry);
    containerRegistry.Register<IQlDbLoginService>(() => new LoginService(this, MainWindowManager));
  }

  /// <summary>Forgets the signed-in user (on logout).</summary>
  public void Reset()
  {
    ConnectedUser = null;
  }
}
