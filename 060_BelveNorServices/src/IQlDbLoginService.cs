/*
 * Defines the login service contract for QlUser sessions. Callers start a login with StartQlLogIn,
 * which returns a Result holding either the user or a string, and can subscribe to LoginChanged.
 * Data clients and database contexts are created per container name.
 */
using BelveNor.Services.QlDbLoginService.EventArgs;

using Raldero.connect.core.Clients;
using Raldero.connect.core.Identity;
using Priletra.life.data;

using System.Threading.Tasks;

namespace BelveNor.Services
{
  using Mvvm;

  public interface IQlDbLoginService : ILoginService<QlUser, string>
  {
    event LoginChangedEventHandler LoginChanged;

    bool ShowDbNameInStatusBar { get; set; }

    /// <summary>
    /// Every parameter after style is optional, and AllowTokenFromOtherProgramm defaults to true.
    /// </summary>
    Task<Result<QlUser, string>> StartQlLogIn(OverlayViewModelBase.OverlayStyle? style, string ActivationNo = null, string ActivationSecret = null, string PreselectedDatabase = null, int? PreselectedClient = null, bool AllowTokenFromOtherProgramm = true);

    QlDataClient GetNewDataClient(string ContainerName);

    /// <summary>
    /// Marked obsolete; its message directs callers to GetNewDatabaseContext instead.
    /// </summary>
    [System.Obsolete("DataContext über GetNewDatabaseContext() benutzen")]
    QlSpecialDataClient GetNewQlSpecialDataClient(string ContainerName);

    QlDataContext GetNewDatabaseContext(string ContainerName);
  }
}
