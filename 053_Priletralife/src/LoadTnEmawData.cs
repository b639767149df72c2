/*
 * Loads participant EMAW data by joining the EMAW participant table to the enrolment history,
 * orders and person tables. Rows are limited to the mandant in @p0 and to rows where both CoSach
 * IDs are set. The nested subclasses add one more WHERE filter each and call Load with their own
 * type directly. Only the base Load removes duplicates per Maßnahme and participant pair; the
 * subclass loads return every joined row. The list-based subclasses return an empty result for
 * empty input, without a query.
 */
using static Priletra.life.data.LoadClassBase;

namespace Priletra.life
{
    using Priletra.life.data;
    using Priletra.life.data;
    using Priletra.life.Identity;

    [FROM(EMAW.TeilnehmerEmawDaten)]
    [JOIN(EMAW.TeilnehmerEmawDaten, QBASE.Teilnahmeverlauf, "TeilnehmerEmawDaten.RegistrierungID = Teilnahmeverlauf.ID")]
    [JOIN(QBASE.Teilnahmeverlauf, QBASE.Auftraege, 3)]
    [JOIN(QBASE.Teilnahmeverlauf, QBASE.PersonenBase, 11)]
    [WHERE(QBASE.Auftraege, "MandantenID =", " @p0 ", " AND ", " NOT ", EMAW.TeilnehmerEmawDaten, "MassnahmeCoSachID", " IS NULL ", " AND ", " NOT ", EMAW.TeilnehmerEmawDaten, "KundendatenCoSachID", " IS NULL ")]
    public class LoadTnEmawData : LoadClassBase
    {
        [COLUMN(QBASE.PersonenBase, "ID")]
        public int TnID { get; set; }
        [COLUMN(QBASE.Teilnahmeverlauf, "ID")]
        public int TvID { get; set; }
        [COLUMN(QBASE.Auftraege, "ID")]
        public int AuftragID { get; set; }
        [COLUMN(QBASE.Auftraege, "TypID")]
        public int AuftragsTypID { get; set; }

        [COLUMN(EMAW.TeilnehmerEmawDaten, "MassnahmeCoSachID")]
        public Guid MassnahmeCoSachId { get; set; }
        [COLUMN(EMAW.TeilnehmerEmawDaten, "KundendatenCoSachID")]
        public Guid TeilnehmerCoSachId { get; set; }
        /// <summary>
        /// True only when the enrolment has EMAW active and none of the enrolment, order or person
        /// rows is marked as deleted. Any one deletion flag makes it 0.
        /// </summary>
        [COLUMN("convert(bit, CASE WHEN Teilnahmeverlauf.EmawAktiv = 1 AND Teilnahmeverlauf.TechDatenGeloescht = 0 AND Auftraege.TechDatenGeloescht = 0 AND PersonenBase.TechDatenGeloescht = 0 THEN 1 ELSE 0 END)")]
        public bool Sichtbar { get; set; }

        public static IEnumerable<LoadTnEmawData> Load(QlDataContext db)
        {
            // This binds @p0 to the identity client ID, whereas the subclasses below use the
            // active mandant ID. One row is kept per Maßnahme and participant pair, with visible
            // rows first because true sorts above false in descending order. For example, if a
            // pair has one row with Sichtbar false and one with true, the true row is kept.
            // ToArray runs the query and the grouping once, so the result is not re-evaluated on
            // later enumeration.
            return Load<LoadTnEmawData>(db, [IdentityManager.ClientId])
                .GroupBy(e => new { e.MassnahmeCoSachId, e.TeilnehmerCoSachId })
                .Select(Group => Group.OrderByDescending(x => x.Sichtbar).First()).ToArray();
        }

        public static IEnumerable<LoadTnEmawData> LoadSafe(QlDataContext db)
        {
            return db.ExecuteFunction(x => Load(x));
        }
    }
    [WHERE(EMAW.TeilnehmerEmawDaten, $"RegistrierungID IN", " (SELECT ID FROM @IDList1) ")]
    public class LoadTnEmawDataByTvIds : LoadTnEmawData
    {
        public static IEnumerable<LoadTnEmawData> Load(QlDataContext db, IEnumerable<int> TvIDs)
        {
            if (!TvIDs.Any())
                return [];

            return Load<LoadTnEmawDataByTvIds>(db, [
                MainModule.ActMandant?.ID ?? 0], [
                TvIDs.ToArray()], null);
        }
        public static IEnumerable<LoadTnEmawData> LoadSafe(QlDataContext db, IEnumerable<int> TvIDs)
        {
            if (!TvIDs.Any())
                return [];

            return db.ExecuteFunction(x => Load(x, TvIDs));
        }
    }
    [WHERE(EMAW.TeilnehmerEmawDaten, "KundendatenCoSachID =", " @p1 ")]
    public class LoadTnEmawDataByCoSachId : LoadTnEmawData
    {
        public static IEnumerable<LoadTnEmawData> Load(QlDataContext db, Guid CoSachID)
        {
            return Load<LoadTnEmawDataByCoSachId>(db, [
                MainModule.ActMandant?.ID ?? 0, CoSachID]);
        }
        public static IEnumerable<LoadTnEmawData> LoadSafe(QlDataContext db, Guid CoSachID)
        {
            return db.ExecuteFunction(x => Load(x, CoSachID));
        }
    }
    [WHERE(EMAW.TeilnehmerEmawDaten, $"MassnahmeCoSachID IN", " (SELECT ID FROM @IDList1) ")]
    public class LoadTnEmawDataByMassnahmeCoSachIDs : LoadTnEmawData
    {
        public static IEnumerable<LoadTnEmawData> Load(QlDataContext db, IEnumerable<Guid> Massnahmen)
        {
            if (!Massnahmen.Any())
                return [];

            return Load<LoadTnEmawDataByMassnahmeCoSachIDs>(db, [
                MainModule.ActMandant?.ID ?? 0], [
                Massnahmen.ToArray()], null);
        }
        public static IEnumerable<LoadTnEmawData> LoadSafe(QlDataContext db, IEnumerable<Guid> Massnahmen)
        {
            if (!Massnahmen.Any())
                return [];

            return db.ExecuteFunction(x => Load(x, Massnahmen));
        }
    }
    [WHERE(QBASE.Auftraege, $"ID =", " @p1 ")]
    public class LoadTnEmawDataByAuftragID : LoadTnEmawData
    {
        public static IEnumerable<LoadTnEmawData> Load(QlDataContext db, int AuftragID)
        {
            return Load<LoadTnEmawDataByAuftragID>(db, [
                MainModule.ActMandant?.ID ?? 0, AuftragID]);
        }
        public static IEnumerable<LoadTnEmawData> LoadSafe(QlDataContext db, int AuftragID)
        {
            return db.ExecuteFunction(x => Load(x, AuftragID));
        }
    }
}
