/*
 * Loads event rows from the EMAW event table whose MaßnahmeCoSachID is among a given set of IDs,
 * optionally narrowed further by a set of statuses. Each Load method passes the current mandant ID
 * (0 when none is active) and the two deleted and archived flags as positional values. It passes
 * the IDs as table lists that the WHERE fragments read through @IDList1 and @IDList2. Each
 * LoadSafe method checks the same inputs and then hands Load to the context's ExecuteFunction.
 */
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;

namespace Priletra.life
{
    [WHERE(EMAW.Ereignisse, $"MaßnahmeCoSachID IN ", " (SELECT ID FROM @IDList1) ")]
    public class LoadEmawEreignisByMassnahmeCoSachIds : LoadEmawEreignis
    {
        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, IEnumerable<Guid> MassnahmeCoSachIds, bool GelöschteLaden, bool ArchiviertLaden)
        {
            // An empty ID set returns an empty result without touching the database, since an IN
            // over an empty list could never match.
            if (!MassnahmeCoSachIds.Any())
                return [];

            return Load<LoadEmawEreignisByMassnahmeCoSachIds>(db, [
                MainModule.ActMandant?.ID ?? 0
                , GelöschteLaden
                , ArchiviertLaden],[
                MassnahmeCoSachIds], null);
        }
        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, IEnumerable<Guid> MassnahmeCoSachIds, bool GelöschteLaden, bool ArchiviertLaden)
        {
            if (!MassnahmeCoSachIds.Any())
                return [];

            return db.ExecuteFunction(x => Load(x, MassnahmeCoSachIds, GelöschteLaden, ArchiviertLaden));
        }

        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, IEnumerable<Guid> MassnahmeCoSachIds, IEnumerable<EreignisStatus> status, bool GelöschteLaden, bool ArchiviertLaden)
        {
            // An empty set in either argument returns nothing, because both lists feed IN filters
            // that would match no row.
            if (!MassnahmeCoSachIds.Any() || !status.Any())
                return [];

            return Load<LoadEmawEreignisByMassnahmeCoSachIdsStatus>(db, [
                MainModule.ActMandant?.ID ?? 0
                , GelöschteLaden
                , ArchiviertLaden], [
                MassnahmeCoSachIds.ToIDList(),
                status.Select(x => (int)x).ToIDList()], null);
        }
        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, IEnumerable<Guid> MassnahmeCoSachIds, IEnumerable<EreignisStatus> status, bool GelöschteLaden, bool ArchiviertLaden)
        {
            if (!MassnahmeCoSachIds.Any() || !status.Any())
                return [];

            return db.ExecuteFunction(x => Load(x, MassnahmeCoSachIds, status, GelöschteLaden, ArchiviertLaden));
        }
        [WHERE(EMAW.Ereignisse, "Status IN ", " (SELECT ID FROM @IDList2) ")]
        public class LoadEmawEreignisByMassnahmeCoSachIdsStatus : LoadEmawEreignisByMassnahmeCoSachIds { }
    }
}
