using System.Collections.Generic;
using Priletra.life.data;

namespace Priletra.life
{
    /// <summary>
    /// One row per live, unarchived eM@w event of the client, flagged for the mailbox counters
    /// (status codes of Raldero.Types.Enums.EreignisStatus): refused by the BA (NOK), sent and
    /// waiting for the receipt (SENT), received and not processed yet (Recieved, Readed), and with
    /// an unsigned attachment.
    /// </summary>
    [FROM(EMAW.Ereignisse)]
    [WHERE(EMAW.Ereignisse, "MandantID = ", " @p0 ", " AND ", EMAW.Ereignisse, "TechDatenGeloescht", " = 0 ", " AND ", EMAW.Ereignisse, "TechDatenArchiviert", " = 0 ")]
    public class EmawCountLoadClass : LoadClassBase
    {
        [COLUMN("convert(bit, CASE WHEN EMAW.Ereignisse.Status = 14 THEN 1 ELSE 0 END)")]
        public bool Fehler { get; set; }

        [COLUMN("convert(bit, CASE WHEN EMAW.Ereignisse.Status = 12 THEN 1 ELSE 0 END)")]
        public bool Wait { get; set; }

        [COLUMN("convert(bit, CASE WHEN EMAW.Ereignisse.Status IN (0, 1) THEN 1 ELSE 0 END)")]
        public bool Todo { get; set; }

        [COLUMN("convert(bit, CASE WHEN EXISTS (SELECT * FROM EMAW.EreignisseAnlagen WHERE EreignisEreignisID = EMAW.Ereignisse.EreignisID AND (Signiert IS NULL OR Signiert = 0)) THEN 1 ELSE 0 END)")]
        public bool Unsigned { get; set; }

        public static IEnumerable<EmawCountLoadClass> LoadSafe(QlDataContext db)
            => QlDataContext.ExecuteFunction(db, x => Load<EmawCountLoadClass>(x, [MainModule.ActMandant?.ID ?? 0]));
    }
}
