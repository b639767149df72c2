/*
 * Wraps one stage entry of a participation history for printing, copying its name, real and
 * planned periods, location and status.
 */
using Raldero.Types.Enums;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Printing.PrintModels
{
    public class AuftragAbschnittPrintModel : PrintModelBase
    {
        public AuftragAbschnittPrintModel(TeilnahmeverlaufsStufen dbEntry)
        {
            // Entries without a stage ID print the recorded reason for having no stage instead of
            // a stage name.
            Bezeichnung = dbEntry.AuftraegeStufenID == null ? dbEntry.GrundKeineStufe : dbEntry.Auftragsstufe.Bezeichnung;
            Zeitraum = new ZeitraumTypePrintModel(dbEntry.RealerZeitraum);
            ZeitraumGeplant = new ZeitraumTypePrintModel(dbEntry.GeplanterZeitraum);
            StandortId = dbEntry.StandortID;
            // The stored integer is cast to Teilnahmestatus; ID and Kürzel are not set by this
            // constructor.
            Status = (Teilnahmestatus)dbEntry.Status;
        }

        public Teilnahmestatus Status { get; set; }

        public int? StandortId { get; set; }

        public ZeitraumTypePrintModel ZeitraumGeplant { get; set; }

        public int? ID { get; set; }

        public string Bezeichnung { get; set; }

        public ZeitraumTypePrintModel Zeitraum { get; set; }

        public string Kürzel { get; set; }
    }
}
