using System.Collections.ObjectModel;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.Identity;
using Raldero.connect.core.Identity;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Permissions;

/// <summary>
/// Look-ups of the rights manager: the users whose rights a user may take over as a substitute.
/// </summary>
internal static class SecurityManager
{
    static (int UserId, int? AdminGroup, DateTime Time, ObservableCollection<QlUser> List)? Cache;

    /// <summary>
    /// The users for whom <paramref name="userId"/> holds a current substitution responsibility
    /// (Zuständigkeitsarten.Vertretung): the other users responsible for the same participation.
    /// With an admin group only substitutions within that group count. The list is kept for a
    /// minute unless <paramref name="force"/> is set.
    /// </summary>
    internal static async Task<ObservableCollection<QlUser>> GetVertretungFüreinZuständigkeitPersonenListeAsync(bool force, int userId, int? adminGroup = null)
    {
        if (!force && Cache is { } c && c.UserId == userId && c.AdminGroup == adminGroup && c.Time > DateTime.Now.AddMinutes(-1)) return c.List;
        await using var db = new QlDataContext();
        var today = DateTime.Today;
        var current = db.TeilnehmerZustaendigkeiten.Where(z => z.TechDaten.Geloescht == false && z.Status == 0 && z.MitarbeiterID != null
            && (z.Zeitraum.Von == null || z.Zeitraum.Von <= today) && (z.Zeitraum.Bis == null || z.Zeitraum.Bis >= today));
        var vertretungen = current.Where(z => z.MitarbeiterID == userId && z.Zustaendigkeit.InternArt == (int)Zuständigkeitsarten.Vertretung
            && (adminGroup == null || z.GruppeID == adminGroup)).Select(z => z.TeilnahmeverlaufID);
        var users = await db.User.AsNoTracking().Where(u => u.ID != userId && current.Any(z => z.MitarbeiterID == u.ID
            && z.Zustaendigkeit.InternArt != (int)Zuständigkeitsarten.Vertretung && vertretungen.Contains(z.TeilnahmeverlaufID))).ToArrayAsync();
        var act = IdentityManager.User;
        var list = new ObservableCollection<QlUser>(users.Select(u => new QlUser
        {
            UserId = u.ID,
            UserName = u.Username,
            FullName = u.Username,
            IsGlobalAdmin = u.IsGlobalAdmin,
            ClientId = act?.ClientId ?? 0,
            ClientName = act?.ClientName,
            DbId = act?.DbId ?? 0,
            DbName = act?.DbName,
            CN = act?.CN,
        }));
        Cache = (userId, adminGroup, DateTime.Now, list);
        return list;
    }
}
