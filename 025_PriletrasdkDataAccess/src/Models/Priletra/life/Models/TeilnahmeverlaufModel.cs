/*
 * One entry of a participation history: its ID and FolgeVonID, a nullable status, order name,
 * sections, funding and participation periods, the eMaw flag, remarks, order-specific details and
 * the primary carer's name.
 */
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class TeilnahmeverlaufModel
    {
        public int? ID { get; set; }
        public int? FolgeVonID { get; set; }
        public Types.Teilnahmestatus? Status { get; set; }
        public string Auftragsname { get; set; }
        public IEnumerable<AbschnittModel> Abschnitte { get; set; }
        public ValueTypes.Zeitraum Förderzeitraum { get; set; }
        public ValueTypes.Zeitraum Teilnahmezeitraum { get; set; }
        public bool? eMaw { get; set; }
        public string Bemerkungen { get; set; }
        public AustragsspezifischeAngabenModel AuftragsspezifischeAngaben { get; set; }
        public NameModel PrimärerBetreuer { get; set; }
    }
}
