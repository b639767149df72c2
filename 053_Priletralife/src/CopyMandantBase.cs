/*
 * Base for copy steps that target one Mandant. ShowData builds the list of selectable Mandanten
 * and sets MandantID. The MandantID setter then calls the subclass's ShowSubData and refreshes
 * NextEnabled. When DbSelf is false, no list is built and the copy user's own ClientId is used
 * instead.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.Extensions;
namespace Priletra.life;

public abstract class CopyMandantBase: CopyBase
{
    public abstract bool AllowGlobal { get; }
    /// <summary>
    /// With DbSelf, a Mandant must be chosen before moving on; otherwise the step is always
    /// enabled.
    /// </summary>
    public override bool NextEnabled => ParentViewModel.DbSelf ? MandantID.HasValue : true;

    public IEnumerable<Tuple<int, string>> Mandanten { get; set; } = [];

    private int? _mandantID;
    public int? MandantID { get => _mandantID; set { _mandantID = value; ShowSubData(); Changed(); Changed(nameof(NextEnabled)); } }

    public override void ShowData()
    {
        if (ParentViewModel.DbSelf)
        {
            var today = DateTime.Now.Date;
            // The user is looked up in the target database by the part of the name before '@',
            // trimmed and compared case-insensitively. First throws if no such user exists.
            var up = ParentViewModel.CopyUser.UserName.Split('@');
            var CopyUsername = up[0];
            var user = targetdb.User.AsNoTracking().Include(x => x.MandantAccess.Where(a => a.TechDaten.Geloescht == false && (a.Gültigkeit.Von == null || a.Gültigkeit.Von < today) && (a.Gültigkeit.Bis == null || a.Gültigkeit.Bis > today))).First(u => u.Username.Trim().ToLower() == CopyUsername.Trim().ToLower());
            var userId = user.ID;
            var userIsGlobalAdmin = user.IsGlobalAdmin;

            var fq = targetdb.Mandanten
                .WhereNotDeleted()
                .Where(m => m.ID != Identity.IdentityManager.ClientId)
                .Where(x => userIsGlobalAdmin || x.MandantAccess.Any(a => a.TechDaten.Geloescht == false && (a.Gültigkeit.Von == null || a.Gültigkeit.Von < today) && (a.Gültigkeit.Bis == null || a.Gültigkeit.Bis > today) && a.UserID == userId));
            Mandanten = fq.Select(m => new { m.ID, m.Anzeigename })
                .AsEnumerable()
                .Select(m => new Tuple<int, string>(m.ID, $"{m.Anzeigename} (#{m.ID:0000})"))
                .ToArray();
            Changed(nameof(Mandanten));
            // Preselecting the first entry goes through the setter and so loads its sub data.
            if (Mandanten.Any()) MandantID = Mandanten.First().Item1;
        }
        else
            MandantID = ParentViewModel.CopyUser.ClientId;
    }
    public virtual void ShowSubData() { }
}
