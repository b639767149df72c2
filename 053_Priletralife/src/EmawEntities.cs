/*
 * Builds database queries that load EMAW events by participant keys, measure IDs, status or event
 * ID. Each class carries SQL condition fragments in WHERE attributes that refer to parameters such
 * as @p3 and @IDList1, and nested subclasses add a Status filter on top of their outer class. The
 * Load methods return an empty array without querying when a required ID collection is empty;
 * otherwise they pass LoadClassBase.Load an array of scalar values and an array of ID lists. The
 * scalar array starts with the active mandant's ID (0 if there is none) and the two
 * deleted/archived flags. Each LoadSafe variant runs its matching Load through db.ExecuteFunction,
 * using the context that call supplies.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Priletra.life
{
    [WHERE(EMAW.Ereignisse, "MaßnahmeIdAndTnIdCalculated IN ", " (SELECT ID FROM @IDList1) ")]
    public class LoadEmawEreignisByTnCoSachIds : LoadEmawEreignis
    {
        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, IEnumerable<string> CoSachIds, bool GelöschteLaden, bool ArchiviertLaden) =>
            CoSachIds.Any() ?
                LoadClassBase.Load<LoadEmawEreignisByTnCoSachIds>(db, [MainModule.ActMandant?.ID ?? 0, GelöschteLaden, ArchiviertLaden], [CoSachIds], null)
                : Array.Empty<LoadEmawEreignisByTnCoSachIds>();

        /// <summary>
        /// Checks for an empty list before calling ExecuteFunction, so an empty input returns an
        /// empty array without running the wrapped call.
        /// </summary>
        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, IEnumerable<string> CoSachIds, bool GelöschteLaden, bool ArchiviertLaden) =>
            CoSachIds.Any() ?
                db.ExecuteFunction(x => Load(x, CoSachIds, GelöschteLaden, ArchiviertLaden))
                : Array.Empty<LoadEmawEreignis>();

        /// <summary>
        /// Returns an empty array when either the keys or the statuses are empty, so an empty
        /// status set does not mean "any status".
        /// </summary>
        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, IEnumerable<string> CoSachIds, IEnumerable<EreignisStatus> status, bool GelöschteLaden, bool ArchiviertLaden)
        {
            if (status.Any() && CoSachIds.Any())
            {
                int mandantId = MainModule.ActMandant?.ID ?? 0;
                // Statuses are sent as their integer values, filling @IDList2 of the nested Status
                // class.
                var statusInts = status.Select(x => (int)x).ToArray();
                // Keys are sent in batches of at most 1000 per query.
                int step = 1000;
                int start = 0;
                List<LoadEmawEreignisByTnCoSachIdsStatus> lstEreignes = new();

                // The do-while runs at least once, which the Any checks above allow. With 2500
                // keys it queries 0–999, 1000–1999 and 2000–2499, then stops because start (3000)
                // is no longer below the count. Results from all batches are appended in order,
                // with no de-duplication.
                do
                {
                    var take = CoSachIds.Skip(start).Take(step).ToArray();

                    lstEreignes.AddRange(LoadClassBase.Load<LoadEmawEreignisByTnCoSachIdsStatus>(db, [mandantId, GelöschteLaden, ArchiviertLaden], [take.ToIDList(), statusInts.ToIDList()], null));

                    start += step;
                } while (CoSachIds.Count() > start);

                return lstEreignes.ToArray();
            }

            return Array.Empty<LoadEmawEreignis>();
        }

        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, IEnumerable<string> CoSachIds, IEnumerable<EreignisStatus> status, bool GelöschteLaden, bool ArchiviertLaden) =>
            CoSachIds.Any() & status.Any() ?
                db.ExecuteFunction(x => Load(x, CoSachIds, status, GelöschteLaden, ArchiviertLaden))
                : Array.Empty<LoadEmawEreignis>();

        [WHERE(EMAW.Ereignisse, "Status IN ", " (SELECT ID FROM @IDList2) ")]
        public class LoadEmawEreignisByTnCoSachIdsStatus : LoadEmawEreignisByTnCoSachIds
        { }
    }

    [WHERE(EMAW.Ereignisse, "KundeCoSachID1 =", " @p3 ")]
    public class LoadEmawEreignisByTnCoSachId : LoadEmawEreignis
    {
        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, Guid TnCoSachId, bool GelöschteLaden, bool ArchiviertLaden) =>
            LoadClassBase.Load<LoadEmawEreignisByTnCoSachId>(db, [MainModule.ActMandant?.ID ?? 0, GelöschteLaden, ArchiviertLaden, TnCoSachId]);

        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, Guid TnCoSachId, bool GelöschteLaden, bool ArchiviertLaden) =>
            db.ExecuteFunction(x => Load(x, TnCoSachId, GelöschteLaden, ArchiviertLaden));
    }

    [WHERE(" NOT ", EMAW.Ereignisse, "MaßnahmeCoSachID IN", " (SELECT ID FROM @IDList1) ")]
    public class LoadEmawEreignisByTnCoSachIdExceptMassnahmeCoSachIds : LoadEmawEreignisByTnCoSachId
    {
        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, Guid TnCoSachId, IEnumerable<Guid> MnCoSachIds, bool GelöschteLaden, bool ArchiviertLaden)
        {
            // With no measure IDs, it falls back to the plain per-participant query, so nothing is
            // excluded.
            if (MnCoSachIds.Any())
            {
                var result = LoadClassBase.Load<LoadEmawEreignisByTnCoSachIdExceptMassnahmeCoSachIds>(db, [MainModule.ActMandant?.ID ?? 0, GelöschteLaden, ArchiviertLaden, TnCoSachId], [MnCoSachIds]);
                return result;
            }
            else
                return LoadEmawEreignisByTnCoSachId.Load(db, TnCoSachId, GelöschteLaden, ArchiviertLaden);
        }

        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, Guid TnCoSachId, IEnumerable<Guid> MnCoSachIds, bool GelöschteLaden, bool ArchiviertLaden) =>
            db.ExecuteFunction(x => Load(x, TnCoSachId, MnCoSachIds, GelöschteLaden, ArchiviertLaden));
    }

    [WHERE(EMAW.Ereignisse, "MassnahmeCoSachID IN ", " (SELECT ID FROM @IDList1) ")]
    [WHERE(" NOT ", EMAW.Ereignisse, "MaßnahmeIdAndTnIdCalculated IN ", " (SELECT ID FROM @IDList2) ", " OR ", EMAW.Ereignisse, "KundeCosachID1", " IS NULL ")]
    public class LoadEmawEreignisByMassnahmeCoSachIdsExceptTnCoSachIds : LoadEmawEreignis
    {
        /// <summary>
        /// Returns nothing when there are no measure IDs. With no participant keys it uses the
        /// measure-only query, because there is nothing to exclude.
        /// </summary>
        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, IEnumerable<Guid> MassnahmeCoSachIds, IEnumerable<string> TnCoSachIds, bool GelöschteLaden, bool ArchiviertLaden)
        {
            if (!MassnahmeCoSachIds.Any())
                return Array.Empty<LoadEmawEreignis>();

            if (!TnCoSachIds.Any())
                return LoadClassBase.Load<LoadEmawEreignisByMassnahmeCoSachIds>(db, [MainModule.ActMandant?.ID ?? 0, GelöschteLaden, ArchiviertLaden], [MassnahmeCoSachIds]);

            return LoadClassBase.Load<LoadEmawEreignisByMassnahmeCoSachIdsExceptTnCoSachIds>(db, [MainModule.ActMandant?.ID ?? 0, GelöschteLaden, ArchiviertLaden], [MassnahmeCoSachIds.ToIDList(), TnCoSachIds.ToIDList()]).OfType<LoadEmawEreignis>();
        }

        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, IEnumerable<Guid> MassnahmeCoSachIds, IEnumerable<string> TnCoSachIds, bool GelöschteLaden, bool ArchiviertLaden) =>
            MassnahmeCoSachIds.Any() ?
                db.ExecuteFunction(x => Load(x, MassnahmeCoSachIds, TnCoSachIds, GelöschteLaden, ArchiviertLaden))
                : Array.Empty<LoadEmawEreignis>();

        /// <summary>
        /// Same branching as the overload without status, but each branch uses its Status subclass
        /// with the status integers as the last ID list.
        /// </summary>
        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, IEnumerable<Guid> MassnahmeCoSachIds, IEnumerable<string> TnCoSachIds, IEnumerable<EreignisStatus> status, bool GelöschteLaden, bool ArchiviertLaden)
        {
            if (!MassnahmeCoSachIds.Any())
                return Array.Empty<LoadEmawEreignis>();

            // Measure IDs go in the first list and statuses in the second, matching the two list
            // slots the measure-only Status class takes here.
            if (!TnCoSachIds.Any())
                return LoadClassBase.Load<LoadEmawEreignisByMassnahmeCoSachIds.LoadEmawEreignisByMassnahmeCoSachIdsStatus>(db, [MainModule.ActMandant?.ID ?? 0, GelöschteLaden, ArchiviertLaden], [MassnahmeCoSachIds.ToIDList(), status.Select(x => (int)x).ToIDList()]).OfType<LoadEmawEreignis>();

            // The list order (measures, participants, statuses) matches @IDList1, @IDList2 and
            // @IDList3 in the attributes.
            return LoadClassBase.Load<LoadEmawEreignisByMassnahmeCoSachIdsExceptTnCoSachIdsStatus>(db, [MainModule.ActMandant?.ID ?? 0, GelöschteLaden, ArchiviertLaden], [MassnahmeCoSachIds.ToIDList(), TnCoSachIds.ToIDList(), status.Select(x => (int)x).ToIDList()]).OfType<LoadEmawEreignis>();
        }

        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, IEnumerable<Guid> MassnahmeCoSachIds, IEnumerable<string> TnCoSachIds, IEnumerable<EreignisStatus> status, bool GelöschteLaden, bool ArchiviertLaden) =>
            MassnahmeCoSachIds.Any() ?
                db.ExecuteFunction(x => Load(x, MassnahmeCoSachIds, TnCoSachIds, status, GelöschteLaden, ArchiviertLaden))
                : Array.Empty<LoadEmawEreignis>();

        [WHERE(EMAW.Ereignisse, "Status IN ", " (SELECT ID FROM @IDList3) ")]
        public class LoadEmawEreignisByMassnahmeCoSachIdsExceptTnCoSachIdsStatus : LoadEmawEreignisByMassnahmeCoSachIdsExceptTnCoSachIds
        { }
    }

    /// <summary>
    /// Derives from the measure-only class and adds a condition that keeps only events with no
    /// participant set.
    /// </summary>
    [WHERE(EMAW.Ereignisse, "KundeCoSachID1", " IS NULL ")]
    public class LoadEmawEreignisWithoutTnCoSachIdByMassnahmeCoSachIds : LoadEmawEreignisByMassnahmeCoSachIds
    {
        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, IEnumerable<Guid> MassnahmeCoSachIds, bool GelöschteLaden, bool ArchiviertLaden) =>
            MassnahmeCoSachIds.Any() ?
                LoadClassBase.Load<LoadEmawEreignisWithoutTnCoSachIdByMassnahmeCoSachIds>(db, [MainModule.ActMandant?.ID ?? 0, GelöschteLaden, ArchiviertLaden], [MassnahmeCoSachIds])
                : Array.Empty<LoadEmawEreignisWithoutTnCoSachIdByMassnahmeCoSachIds>();

        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, IEnumerable<Guid> MassnahmeCoSachIds, bool GelöschteLaden, bool ArchiviertLaden) =>
            MassnahmeCoSachIds.Any() ?
                db.ExecuteFunction(x => Load(x, MassnahmeCoSachIds, GelöschteLaden, ArchiviertLaden))
                : Array.Empty<LoadEmawEreignis>();

        /// <summary>
        /// An empty status collection returns an empty array instead of an unfiltered result.
        /// </summary>
        public static IEnumerable<LoadEmawEreignis> Load(QlDataContext db, IEnumerable<Guid> MassnahmeCoSachIds, IEnumerable<EreignisStatus> status, bool GelöschteLaden, bool ArchiviertLaden) =>
            MassnahmeCoSachIds.Any() && status.Any() ?
                LoadClassBase.Load<LoadEmawEreignisWithoutTnCoSachIdByMassnahmeCoSachIdsStatus>(db, [MainModule.ActMandant?.ID ?? 0, GelöschteLaden, ArchiviertLaden], [MassnahmeCoSachIds.ToIDList(), status.Select(x => (int)x).ToIDList()])
                : Array.Empty<LoadEmawEreignisWithoutTnCoSachIdByMassnahmeCoSachIdsStatus>();

        public static IEnumerable<LoadEmawEreignis> LoadSafe(QlDataContext db, IEnumerable<Guid> MassnahmeCoSachIds, IEnumerable<EreignisStatus> status, bool GelöschteLaden, bool ArchiviertLaden) =>
            MassnahmeCoSachIds.Any() && status.Any() ?
                db.ExecuteFunction(x => Load(x, MassnahmeCoSachIds, status, GelöschteLaden, ArchiviertLaden))
                : Array.Empty<LoadEmawEreignis>();

        [WHERE(EMAW.Ereignisse, "Status IN ", " (SELECT ID FROM @IDList2) ")]
        public class LoadEmawEreignisWithoutTnCoSachIdByMassnahmeCoSachIdsStatus : LoadEmawEreignisWithoutTnCoSachIdByMassnahmeCoSachIds
        { }
    }

    [TOP(1)]
    [WHERE(EMAW.Ereignisse, "EreignisID IN ", " (SELECT ID FROM @IDList1) ")]
    public class LoadEmawEreignisByEreignisID : LoadEmawEreignis
    {
        /// <summary>
        /// Passes -1 as the first scalar value instead of the active mandant's ID, and returns null
        /// when no row matches.
        /// </summary>
        public static LoadEmawEreignis? FirstOrDefault(QlDataContext db, Guid EreignisID, bool GelöschteLaden = false, bool ArchiviertLaden = false)
            => LoadClassBase.Load<LoadEmawEreignisByEreignisID>(db, [-1, GelöschteLaden, ArchiviertLaden], [[EreignisID]]).FirstOrDefault();

        public static LoadEmawEreignis? FirstOrDefaultSafe(QlDataContext db, Guid EreignisID, bool GelöschteLaden, bool ArchiviertLaden)
            => db.ExecuteFunction(x => FirstOrDefault(x, EreignisID, GelöschteLaden, ArchiviertLaden));
    }
}
