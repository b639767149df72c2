using Raldero.Components.Dialogs;
using Raldero.connect.core.Identity;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.Navigator;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Priletra.life.Managers.Permissions
{
    public partial class RightsGuard : INotifyPropertyChanged, IPageRightsManager
    {

        /// <summary>
        /// Returns the responsibility IDs usable for participant filters; an array holding a single
        /// null stands for tenant-wide access, and -1 is appended when tenant-wide rights reach
        /// level 5. The result is cached per instance for CacheTimeSec seconds.
        /// </summary>
        public int?[] GetTnFilterZuständigkeitenIDs()
        {
            // Without an active tenant or signed-in user there is nothing to grant, so an empty
            // array is returned and nothing is cached.
            if (MainModule.ActMandant == null || User == null)
                return [];

            // The cache age is measured with local time, while validity checks below use the
            // database server time.
            if (TnFilterZuständigkeiten == null || (DateTime.Now - lastTnFilterZuständigkeitenload).TotalSeconds > CacheTimeSec)
            {
                using var db = ConnectionManager.NewDataContext("GetTnFilterZuständigkeitenIDs");

                // The timestamp is set before querying, so a failure mid-load still counts as a
                // fresh load until the cache time expires.
                lastTnFilterZuständigkeitenload = DateTime.Now;
                var time = db.ServerTime;
                var thisday = time.Date;
                var tomorrow = thisday.AddDays(1);
                // Group IDs combine static filter registrations of the user with dynamic groups,
                // without duplicates; rights tied to a filter only apply if the user is in that
                // group.
                GruppenIDs = db.TeilnehmerfilterReg.Where(g => g.PersonID == User.UserId && !g.Kategorie.IstDynamischerFilter && g.Kategorie.TechDaten.Geloescht == false).Select(g => g.KategorieID).ToArray().Concat(DynGruppen.GetGruppenByIDs(User?.UserId, null, true, GruppenArt.Tn_AlleReg_TnRegKat).Select(x => x.ID)).Distinct().ToArray();
                int MandantID = MainModule.ActMandant?.ID ?? 0;
                AccessRights[] ArmRights = db.AccessRights.Where(c => c.TechDaten.Geloescht == false
                    && (c.TeilnehmerfilterID == null || GruppenIDs.Contains((int)c.TeilnehmerfilterID))
                    && (c.MandantID == null || c.MandantID == MandantID)
                    && (c.PersonID == null || c.PersonID == User.UserId)
                    && (c.Zeitraum!.Von == null || c.Zeitraum.Von <= time)
                    && (c.Zeitraum.Bis == null || c.Zeitraum.Bis >= time)
                    && c.Object.Objecttype == 30 && c.Object.Objectname == "Teilnehmer"
  ).ToArray();
                //mandantenweite Rechte zuerst, zuständigkeitsgebunden 
                if (ArmRights.Where(x => x.ZuständigkeitID == null).OrderBy(SortRights).TakeWhile(x => x.Level >= 10).Any())
                {
                    // A tenant-wide right of level 10 or more makes per-responsibility checks
                    // unnecessary, so the single null entry is cached and returned right away.
                    TnFilterZuständigkeiten = new int?[1];
                    return TnFilterZuständigkeiten;
                }
                // A responsibility counts if it overlaps today at all: it starts before tomorrow
                // and ends today or later.
                var zuständigkeiten = db.ZustaendigkeitenBase.Where(zk => zk.TechDaten.Geloescht == false && zk.MitarbeiterID == User.UserId && zk.Status == 0
                    && (zk.Zeitraum!.Von == null || zk.Zeitraum.Von < tomorrow) && (zk.Zeitraum.Bis == null || zk.Zeitraum.Bis >= thisday/*inkl...*/));
                var zList = zuständigkeiten.Select(zk => new
                {
                    zk.ID,
                    zk.ZustaendigkeitID,
                    zk.Zustaendigkeit.InternArt,
                    TypID = db.AuftraegeZustaendigkeiten.Where(za => za.ID == zk.ID).Select(za => za.Auftrag.TypID).FirstOrDefault(),
                }).ToArray();
                if (zList.Any())
                {
                    // Per responsibility the best-sorted matching right decides; rights without a
                    // MandantID match on InternArt, tenant-bound ones on ZustaendigkeitID.
                    TnFilterZuständigkeiten = ArmRights.OrderBy(SortRights)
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
                    TnFilterZuständigkeiten = [];

                //Mandantenweite Rechte (ab Level 5)
                if (ArmRights.Where(x => x.ZuständigkeitID == null).OrderBy(SortRights).TakeWhile(x => x.Level >= 5).Any())
                {
                    // -1 marks tenant-wide read access of level 5 to 9 alongside the
                    // responsibility IDs.
                    TnFilterZuständigkeiten = TnFilterZuständigkeiten.Append(-1).ToArray();
                }
            }
            return TnFilterZuständigkeiten;

        }

        public void ShowNoAccess()
        {
            Msg.Show("Rechteverwaltung", "Kein Zugriff", $"Ihre Berechtigungen reichen nicht aus, um auf diesen Programmbereich zuzugreifen. Kontaktieren Sie ggfs. Ihren Administrator.");
        }
        public void ShowNoTnAccess()
        {
            Msg.Show("Rechteverwaltung", "Kein Zugriff", $"Ihre Berechtigungen reichen nicht aus, um die Teilnehmerberechtigungen zu konfigurieren. Kontaktieren Sie ggfs. Ihren Administrator.");
        }
    }

}
