/*
 * Loads orders whose configuration marks them EMAW-active, with each query built from the FROM,
 * JOIN, WHERE, COLUMN and TOP attributes on its class. Every loader passes the current mandant ID
 * as the first parameter, falling back to 0 when none is set. A single key goes in second place,
 * while ID lists go in a separate array argument. Each Safe variant runs the same loader through
 * QlDataContext.ExecuteFunction, passing on the context that the lambda receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data;
using Priletra.life.data;

namespace Priletra.life {
    [WHERE(QBASE.Auftraege, "ID IN", " (SELECT ID FROM @IDList1) ")]
    public class LoadAuftragEmawNrByAuftragIDs : LoadAuftragEmawNr {
        public static IEnumerable<LoadAuftragEmawNr> Load(QlDataContext db, IEnumerable<int> AuftragIDs) {
            // An empty list returns an empty sequence without running a query.
            if (!AuftragIDs.Any()) return [];

            return LoadClassBase.Load<LoadAuftragEmawNrByAuftragIDs>(db,
                [MainModule.ActMandant?.ID ?? 0],
                [AuftragIDs.ToArray()]);
        }

        public static IEnumerable<LoadAuftragEmawNr> LoadSafe(QlDataContext db, IEnumerable<int> AuftragIDs) {
            // Checked again here so that an empty list never reaches ExecuteFunction.
            if (!AuftragIDs.Any()) return [];

            return QlDataContext.ExecuteFunction(db,
                x => Load(x, AuftragIDs));
        }
    }

    [FROM(QBASE.Auftraege)]
    [JOIN(QBASE.Auftraege, QBASE.AuftraegeTypen, "Auftraege.TypID = AuftraegeTypen.ID")]
    [JOIN(QBASE.Auftraege, QBASE.AuftraegeKonfig, "Auftraege.ID = AuftraegeKonfig.AuftragID")]
    [WHERE(QBASE.Auftraege, "MandantenID =", " @p0 ", " AND ", QBASE.Auftraege, "TechDatenGeloescht", " = 0 ", " AND ", QBASE.Auftraege, "TechDatenArchiviert", " = 0 ")]
    [WHERE(QBASE.AuftraegeKonfig, "IsEmawActive", " = 1 ")]
    public class LoadEmawAuftrag : LoadClassBase {
        [COLUMN(QBASE.Auftraege, "Anzeigename")]
        public string Anzeigename { get; set; } = null!;
        [COLUMN(QBASE.Auftraege, "ID")]
        public int ID { get; set; }

        public static IEnumerable<LoadEmawAuftrag> Load(QlDataContext db) {
            // The mandant ID fills @p0, and no other parameter is needed.
            return LoadClassBase.Load<LoadEmawAuftrag>(db,
                [MainModule.ActMandant?.ID ?? 0]);
        }

        public static IEnumerable<LoadEmawAuftrag> LoadSafe(QlDataContext db) {
            return QlDataContext.ExecuteFunction(db,
                x => Load(x));
        }
    }

    [TOP(1)]
    [WHERE(QBASE.Auftraege, "ID =", " @p1 ")]
    public class LoadEmawAuftragByAuftragID : LoadEmawAuftrag {
        public static LoadEmawAuftrag? FirstOrDefault(QlDataContext db, int AuftragID) {
            // FirstOrDefault yields null when no row matches.
            return LoadClassBase.Load<LoadEmawAuftragByAuftragID>(db,
                [MainModule.ActMandant?.ID ?? 0,
                 AuftragID]
            ).FirstOrDefault();
        }

        public static LoadEmawAuftrag? FirstOrDefaultSafe(QlDataContext db, int AuftragID) {
            return QlDataContext.ExecuteFunction(db,
                x => FirstOrDefault(x, AuftragID));
        }
    }

    /// <summary>
    /// Matches orders through their EMAW number rows, ignoring deleted ones. With TOP 1, only one
    /// order comes back even if several numbers carry the same MassnahmeCoSachID.
    /// </summary>
    [TOP(1)]
    [JOIN(QBASE.Auftraege, EMAW.AuftraegeEmawNummern, "AuftraegeEmawNummern.AuftragID = Auftraege.ID")]
    [WHERE(EMAW.AuftraegeEmawNummern, "MassnahmeCoSachID =", " @p1 ")]
    [WHERE(EMAW.AuftraegeEmawNummern, "TechDatenGeloescht", " = 0 ")]
    public class LoadEmawAuftragByMassnahmeCoSachID : LoadEmawAuftrag {

        public static LoadEmawAuftrag? FirstOrDefault(QlDataContext db, Guid MassnahmeCoSachID) {
            return LoadClassBase.Load<LoadEmawAuftragByMassnahmeCoSachID>(db,
                [MainModule.ActMandant?.ID ?? 0,
                 MassnahmeCoSachID]
            ).FirstOrDefault();
        }

        public static LoadEmawAuftrag? FirstOrDefaultSafe(QlDataContext db, Guid MassnahmeCoSachID) {
            return QlDataContext.ExecuteFunction(db,
                x => FirstOrDefault(x, MassnahmeCoSachID));
        }
    }

    /// <summary>
    /// The subquery is tied to the outer order row, so only active EMAW orders linked to one of the
    /// given history IDs pass.
    /// </summary>
    [WHERE("EXISTS (SELECT * FROM ", QBASE.Teilnahmeverlauf, " WHERE ID IN", " (SELECT ID FROM @IDList1) ", " AND Teilnahmeverlauf.AuftragID = Auftraege.ID", ")")]
    public class LoadEmawAuftragByTvIDs : LoadEmawAuftrag {
        public static IEnumerable<LoadEmawAuftrag> Load(QlDataContext db, IEnumerable<int> TvIDs) {
            // Returns an empty sequence for an empty list, so @IDList1 is never sent empty.
            if (!TvIDs.Any()) return [];

            return LoadClassBase.Load<LoadEmawAuftragByTvIDs>(db,
                [MainModule.ActMandant?.ID ?? 0],
                [TvIDs.ToArray()]);
        }

        public static IEnumerable<LoadEmawAuftrag> LoadSafe(QlDataContext db, IEnumerable<int> TvIDs) {
            if (!TvIDs.Any()) return [];

            return QlDataContext.ExecuteFunction(db,
                x => Load(x, TvIDs));
        }
    }
}
