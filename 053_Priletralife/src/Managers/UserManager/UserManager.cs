using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Raldero.connect.core.Identity;

namespace Priletra.life.Managers.UserManager;

/// <summary>
/// Switches the rights the program checks against to another user (rights simulation, substitution)
/// and back to the logged-in user.
/// </summary>
public class UserManager
{
    public static UserManager Instance { get; } = new();

    /// <summary>
    /// Without a user the rights go back to the logged-in user.
    /// </summary>
    public void SwitchUserRights() => SwitchUserRights(MainModule.ActUser);

    /// <summary>
    /// A database user is checked with the identity data of the logged-in user (client, database)
    /// and its own id, name and admin flags.
    /// </summary>
    public void SwitchUserRights(User user)
    {
        var act = MainModule.ActUser;
        SwitchUserRights(new QlUser
        {
            UserId = user.ID,
            UserName = user.Username,
            FullName = user.Username,
            IsGlobalAdmin = user.IsGlobalAdmin,
            IsClientAdmin = user.IsAdmin,
            ClientId = act?.ClientId ?? IdentityManager.ClientId,
            ClientName = act?.ClientName,
            DbId = act?.DbId ?? 0,
            DbName = act?.DbName,
            CN = act?.CN,
        });
    }

    /// <param name="vertretung">the rights are taken over as a substitution</param>
    /// <param name="logout">at logout: the cached responsibilities are not loaded again</param>
    /// <remarks>The participant filter keys its cached responsibilities by user, so its next run uses the new rights.</remarks>
    public void SwitchUserRights(QlUser user, bool vertretung = false, bool logout = false)
    {
        var rights = MainModule.GetRightsManager();
        if (rights == null) return;
        rights.Vertretung = vertretung;
        rights.User = user;
        ClearZuständigkeitenCache();
        if (logout) return;
        rights.MustReloadZuständigkeiten();
    }

    /// <summary>
    /// Drops the cached rights and responsibilities, so they are read again for the current user.
    /// </summary>
    public static void ClearZuständigkeitenCache()
    {
        RightsGuard.ClearCache();
        MainModule.GetRightsManager()?.ReloadZuständigkeiten();
    }
}
