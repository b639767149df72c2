/*
 * Returns the cached TnFilterZuständigkeiten IDs and shows German no-access message boxes. The ID
 * lookup reloads GruppenIDs and the filter IDs together from one new data context when the cache
 * is empty or older than CacheTimeSec.
 */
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

        public int?[] GetTnFilterZuständigkeitenIDs()
        {
            // Without an active mandant or user, an empty array is returned and the cache is left
            // unchanged.
            if (MainModule.ActMandant == null || User == null)
                return [];

            // With CacheTimeSec 60, a call 61 seconds after the last load reloads, while a call at
            // 59 seconds returns the cached array.
            if (TnFilterZuständigkeiten == null || (DateTime.Now - lastTnFilterZuständigkeitenload).TotalSeconds > CacheTimeSec)
            {
                using var db = ConnectionManager.NewDataContext("GetTnFilterZuständigkeitenIDs");

                lastTnFilterZuständigkeitenload = DateTime.Now;
                // GruppenIDs is loaded first because the filter query takes it as input.
                GruppenIDs = SecurityManager.GetGruppenIDs(db, User.UserId);
                TnFilterZuständigkeiten = SecurityManager.GetTnFilterZuständigkeitenIDs(db, User.UserId, MainModule.ActMandant?.ID ?? 0, GruppenIDs, db.ServerTime);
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
