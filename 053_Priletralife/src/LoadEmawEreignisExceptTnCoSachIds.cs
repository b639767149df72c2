/*
 * Loads EMAW events other than those matching a given set of participant keys, optionally
 * restricted to given statuses. When no keys are supplied, it falls back to the plain or
 * status-only event loads instead of returning nothing, so an empty exclusion list means all
 * events. The LoadSafe wrappers skip the empty check for that reason and only route Load through
 * ExecuteFunction.
 */
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;

namespace Priletra.life
{
    [WHERE(" NOT ", EMAW.Ereignisse, $"MaßnahmeIdAndTnIdCalculated IN ", " (SELECT ID FROM @IDList1) ", " OR ", EMAW.Ereignisse, $"KundeCoSachID1", " IS NULL ")]
    public class LoadEmawEreignisExceptTnCoSachIds : LoadEmawEreignis
    {
        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, IEnumerable<string> TnCoSachIds, bool GelöschteLaden, bool ArchiviertLaden)
        {
            if (!TnCoSachIds.Any())
                return Load<LoadEmawEreignis>(db, [MainModule.ActMandant?.ID ?? 0, GelöschteLaden, ArchiviertLaden]);

            return Load<LoadEmawEreignisExceptTnCoSachIds>(db, [
                MainModule.ActMandant?.ID ?? 0
                , GelöschteLaden
                , ArchiviertLaden], [
                TnCoSachIds], null);
        }
        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, IEnumerable<string> TnCoSachIds, bool GelöschteLaden, bool ArchiviertLaden)
        {
            return db.ExecuteFunction(x => Load(x, TnCoSachIds, GelöschteLaden, ArchiviertLaden));
        }

        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, IEnumerable<string> TnCoSachIds, IEnumerable<EreignisStatus> status, bool GelöschteLaden, bool ArchiviertLaden)
        {
            // If either set is empty, the status-filtered base query runs with no exclusion.
            // OfType converts its nested-class rows to the common return type.
            if (!TnCoSachIds.Any() || !status.Any())
                return Load<LoadEmawEreignis.LoadEmawEreignisStatus>(db, [
                MainModule.ActMandant?.ID ?? 0
                , GelöschteLaden
                , ArchiviertLaden], [
                status.Select(x => (int)x)], null).OfType<LoadEmawEreignis>();

            return Load<LoadEmawEreignisExceptTnCoSachIdsStatus>(db, [
                MainModule.ActMandant?.ID ?? 0
                , GelöschteLaden
                , ArchiviertLaden], [
                TnCoSachIds.ToIDList(),
                status.Select(x => (int)x).ToIDList()], null);
        }
        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, IEnumerable<string> TnCoSachIds, IEnumerable<EreignisStatus> status, bool GelöschteLaden, bool ArchiviertLaden)
        {
            return db.ExecuteFunction(x => Load(x, TnCoSachIds, status, GelöschteLaden, ArchiviertLaden));
        }
        [WHERE(EMAW.Ereignisse, "Status IN ", " (SELECT ID FROM @IDList2) ")]
        public class LoadEmawEreignisExceptTnCoSachIdsStatus : LoadEmawEreignisExceptTnCoSachIds { }
    }
}
