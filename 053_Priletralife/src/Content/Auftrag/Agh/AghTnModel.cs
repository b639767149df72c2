/*
 * Holds one participant row of a billing: the IDs, name, birth date, customer number, MaE amount,
 * weekly hours, participation period and working times, with the name also offered in two display
 * formats.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Content.Auftrag.Agh
{
    public class AghTnModel
    {
        public int Id { get; set; }
        public int TnvId { get; set; }
        public NameType Name { get; set; }
        /// <summary>
        /// Both name texts are null when no name is set.
        /// </summary>
        public string VornameNachname => Name?.ToString();
        public string NachnameVorname => Name?.ToString(NameType.NameFormat.NachnameVorname);
        public DateTime? Geburtsdatum { get; set; }
        public string KdNr { get; set; }
        public decimal BetragMaE { get; set; }
        public double Wochenstunden { get; set; }
        public ZeitraumType Teilnahmezeitraum { get; set; }
        public Arbeitszeiten Arbeitszeit { get; set; }

        public int? AuftragID { get; set; }
    }
}
