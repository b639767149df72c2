using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure;
using Priletra.life.Identity;
using Raldero.connect.core.Identity;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Permissions;

/// <summary>
/// Look-ups of the rights manager: the users whose rights a user may take over as a substitute,
/// and the rules RightsGuard applies, for any user (CheckRightsViewModel analyses with them).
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

    /// <summary>
    /// The user's groups: the static participant filters he is registered in and the dynamic
    /// groups he belongs to.
    /// </summary>
    internal static int[] GetGruppenIDs(QlDataContext db, int UserId)
    {
        // Group IDs combine static filter registrations of the user with dynamic groups,
        // without duplicates; rights tied to a filter only apply if the user is in that
        // group.
        return db.TeilnehmerfilterReg.Where(g => g.PersonID == UserId && !g.Kategorie.IstDynamischerFilter && g.Kategorie.TechDaten.Geloescht == false).Select(g => g.KategorieID).ToArray().Concat(DynGruppen.GetGruppenByIDs(UserId, null, true, GruppenArt.Tn_AlleReg_TnRegKat).Select(x => x.ID)).Distinct().ToArray();
    }

    /// <summary>
    /// The rule of RightsGuard.GetTnFilterZuständigkeitenIDs for any user in the client, with
    /// his groups, at the given time: the ids of his responsibilities whose right on persons
    /// reaches level 10, a single null for a client-wide right, -1 added for one from level 5.
    /// </summary>
    internal static int?[] GetTnFilterZuständigkeitenIDs(QlDataContext db, int UserId, int MandantID, IEnumerable<int> GruppenIDs, DateTime time)
    {
        var thisday = time.Date;
        var tomorrow = thisday.AddDays(1);
        AccessRights[] ArmRights = db.AccessRights.Where(c => c.TechDaten.Geloescht == false
            && (c.TeilnehmerfilterID == null || GruppenIDs.Contains((int)c.TeilnehmerfilterID))
            && (c.MandantID == null || c.MandantID == MandantID)
            && (c.PersonID == null || c.PersonID == UserId)
            && (c.Zeitraum!.Von == null || c.Zeitraum.Von <= time)
            && (c.Zeitraum.Bis == null || c.Zeitraum.Bis >= time)
            && c.Object.Objecttype == 30 && c.Object.Objectname == "Teilnehmer"
  ).ToArray();
        //mandantenweite Rechte zuerst, zuständigkeitsgebunden 
        if (ArmRights.Where(x => x.ZuständigkeitID == null).OrderBy(SortRights).TakeWhile(x => x.Level >= 10).Any())
        {
            // A tenant-wide right of level 10 or more makes per-responsibility checks
            // unnecessary, so the single null entry is returned right away.
            return new int?[1];
        }
        // A responsibility counts if it overlaps today at all: it starts before tomorrow
        // and ends today or later.
        var zuständigkeiten = db.ZustaendigkeitenBase.Where(zk => zk.TechDaten.Geloescht == false && zk.MitarbeiterID == UserId && zk.Status == 0
            && (zk.Zeitraum!.Von == null || zk.Zeitraum.Von < tomorrow) && (zk.Zeitraum.Bis == null || zk.Zeitraum.Bis >= thisday/*inkl...*/));
        var zList = zuständigkeiten.Select(zk => new
        {
            zk.ID,
            zk.ZustaendigkeitID,
            zk.Zustaendigkeit.InternArt,
            TypID = db.AuftraegeZustaendigkeiten.Where(za => za.ID == zk.ID).Select(za => za.Auftrag.TypID).FirstOrDefault(),
        }).ToArray();
        int?[] ids;
        if (zList.Any())
        {
            // Per responsibility the best-sorted matching right decides; rights without a
            // MandantID match on InternArt, tenant-bound ones on ZustaendigkeitID.
            ids = ArmRights.OrderBy(SortRights)
                .GroupBy(k => new { k.ZuständigkeitID, k.AuftragstypID })
                .Select(Group => new { Right = Group.OrderBy(g => SortRights(g)).FirstOrDefault() })
                .Where(flö => flö.Right != null)
                .Select(flö => flö.Right!)
                .ToList()
                .SelectMany(r => zList, (r, z) => new { r, z })
                .Where(a => (a.r.AuftragstypID == null || a.z.TypID == a.r.AuftragstypID)
                && (a.r.ZuständigkeitID == null || a.r.MandantID == null && a.r.ZuständigkeitID == a.z.InternArt || a.r.MandantID != null && a.r.ZuständigkeitID == a.z.ZustaendigkeitID))
                .GroupBy(a => a.z.ID, a => a.r)
                .Select(Group =>
                {
                    // First wins, so SortRights must put the decisive right first.
                    return (ID: Group.Key, r: Group.OrderBy(SortRights).First());
                })
                .Where(flö => flö.r.Level >= 10)
                .Select(flö => (int?)(flö.r.ZuständigkeitID != null ? flö.ID : null))
                .ToArray();

        }
        else
            ids = [];

        //Mandantenweite Rechte (ab Level 5)
        if (ArmRights.Where(x => x.ZuständigkeitID == null).OrderBy(SortRights).TakeWhile(x => x.Level >= 5).Any())
        {
            // -1 marks tenant-wide read access of level 5 to 9 alongside the
            // responsibility IDs.
            ids = ids.Append(-1).ToArray();
        }
        return ids;
    }

    /// <summary>
    /// RightsGuard.GetPermissions for the given user, client and groups: the rights in force now
    /// of the permission objects that match, one entry per object.
    /// </summary>
    internal static IEnumerable<PermissionAccessModel> GetPermissions(QlDataContext dbContext, Expression<Func<Objects, bool>> objectFilter, int? userId, int clientId, int[] groups)
    {
        var now = DateTime.Now;
        var objects = dbContext.Objects.AsNoTracking().Where(objectFilter).Select(o => new { o.ID, o.Objectname }).ToArray();
        var ids = objects.Select(o => o.ID).ToArray();
        var rights = dbContext.AccessRights.AsNoTracking().Where(r => ids.Contains(r.ObjectID) &&
                r.TechDaten.Geloescht == false &&
                (r.Zeitraum.Von == null || r.Zeitraum.Von < now) &&
                (r.Zeitraum.Bis == null || r.Zeitraum.Bis > now) &&
                (r.MandantID == null || r.MandantID == clientId) &&
                (r.PersonID == null || r.PersonID == userId) &&
                (r.TeilnehmerfilterID == null || groups.Contains(r.TeilnehmerfilterID.Value)))
            .ToArray();
        return objects.Select(o => new PermissionAccessModel { ObjectName = o.Objectname, Permissions = rights.Where(r => r.ObjectID == o.ID).ToList() }).ToArray();
    }

    /// <summary>
    /// The contact categories with a right for the given user, client and groups, and the level
    /// that wins, as RightsGuard.KontaktKategorien takes them.
    /// </summary>
    internal static WritableTuple<int, AccessLevelKontakt>[] GetKontaktKategorien(QlDataContext dbContext, int? userId, int clientId, int[] groups)
        => GetPermissions(dbContext, x => x.Objecttype == (int)ObjectTypen.Kontakt, userId, clientId, groups)
            .Where(k => k.Permissions.Count > 0 && int.TryParse(k.ObjectName, out _))
            .GroupBy(k => int.Parse(k.ObjectName), k => k.Permissions)
            .Select(k => new WritableTuple<int, AccessLevelKontakt>
            {
                Item1 = k.Key,
                Item2 = (AccessLevelKontakt)k.SelectMany(r => r).Min(r => r.Level)
            }).ToArray();

    /// <summary>
    /// Ranks an access-right entry by how general it is: each unset restriction adds a weight, so
    /// entries with more fields filled in get lower values. Person (16) outweighs responsibility (8),
    /// participant filter (4) and client (2), so one missing person outranks any mix of the smaller
    /// ones. Example: only PersonID null, both dates set, level 5 on a non-type-20 object gives 16 -
    /// 0.005 = 15.995.
    /// </summary>
    internal static double SortRights(AccessRights Right)
    {
        double val = 0;

        if (Right.MandantID is null) { val += 2; }
        if (Right.TeilnehmerfilterID is null) { val += 4; }

        // A responsibility without an order type adds 1, less than any other missing restriction, so
        // it sorts just below the same entry with no responsibility at all.
        if (Right.ZuständigkeitID is null) { val += 8; }
        else if (Right.AuftragstypID is null) { val += 1; }

        if (Right.PersonID is null) { val += 16; }
        // Each open date bound adds 0.3; both together (0.6) stay below the smallest whole-number
        // weight, so dates only break ties between otherwise equal entries.
        if (Right.Zeitraum.Von is null) { val += 0.3; }
        if (Right.Zeitraum.Bis is null) { val += 0.3; }

        // The level shifts the value by at most a fraction, so it orders entries only within the same
        // rank. Type 20 objects add it, so a higher level sorts later; all others subtract it, so a
        // higher level sorts earlier.
        if (Right.Object is not null && Right.Object.Objecttype == 20) { val += Right.Level / 1000d; }
        else { val -= Right.Level / 1000d; }
        return val;
    }
}
