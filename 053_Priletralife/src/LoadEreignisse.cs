/*
 * Reads event rows of the current mandant from the EMAW event table, keeping only rows that have a
 * MaßnahmeCoSachID. Two shapes are offered: one returns every matching row with the participant
 * key as a string, and the other returns the distinct pairs of participant and Maßnahme IDs as
 * Guids.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using static Priletra.life.data.LoadClassBase;

namespace Priletra.life
{
    [FROM(EMAW.Ereignisse)]
    [WHERE(EMAW.Ereignisse, $"MandantID =", " @p0 ", " AND ", EMAW.Ereignisse, "MaßnahmeCoSachID", " IS NOT NULL ")]
    public class LoadEreignisse : LoadClassBase
    {
        [COLUMN(EMAW.Ereignisse, "KundeCosachID")]
        public string TeilnehmerCoSachId { get; set; }
        [COLUMN(EMAW.Ereignisse, "MaßnahmeCoSachID")]
        public Guid? MassnahmeCoSachId { get; set; }

        public new static IEnumerable<LoadEreignisse> Load(QlDataContext db)
        {
            return Load<LoadEreignisse>(db, [MainModule.ActMandant?.ID ?? 0]);
        }

        public static IEnumerable<LoadEreignisse> LoadSafe(QlDataContext db)
        {
            return db.ExecuteFunction(x => Load(x));
        }
    }

    /// <summary>
    /// DISTINCT collapses repeated participant and Maßnahme pairs into one row each.
    /// </summary>
    [DISTINCT]
    [FROM(EMAW.Ereignisse)]
    [WHERE(EMAW.Ereignisse, $"MandantID =", " @p0 ", " AND ", " NOT ", EMAW.Ereignisse, "MaßnahmeCoSachID", " IS NULL ")]
    public class LoadEreignisCoSachIDs : LoadClassBase
    {
        /// <summary>
        /// This reads KundeCosachID1 rather than the KundeCosachID column used above, and it is
        /// nullable because that column can be empty.
        /// </summary>
        [COLUMN(EMAW.Ereignisse, "KundeCosachID1")]
        public Guid? TeilnehmerCoSachId { get; set; }
        [COLUMN(EMAW.Ereignisse, "MaßnahmeCoSachID")]
        public Guid MassnahmeCoSachId { get; set; }

        protected static int MandantenID => MainModule.ActMandant?.ID ?? 0;

        public new static IEnumerable<LoadEreignisCoSachIDs> Load(QlDataContext db)
        {
            return Load<LoadEreignisCoSachIDs>(db, [MainModule.ActMandant?.ID ?? 0]);
        }

        public static IEnumerable<LoadEreignisCoSachIDs> LoadSafe(QlDataContext db)
        {
            return db.ExecuteFunction(x => Load(x));
        }
    }
}
