/*
 * Data contract made of nullable identifiers, an event kind, a content period and status codes;
 * any field the caller does not set stays null.
 */
using System;
using System.Runtime.Serialization;
using Priletra.emaw.data.ValueTypeClasses;

namespace Raldero.emaw.Types
{
    [DataContract]
    public class EmawQuery
    {
        [Obsolete("Träger-Daten sollen nicht mehr zur Identifizierung von Maßnahmen genutzt werden da sich dieser nun wärend der laufenden Maßnahme ändern kann!")]
        [DataMember]
        public TRF? TRF { get; set; }

        [DataMember]
        public MRF? MRF { get; set; }

        [DataMember]
        public string? VZ { get; set; }

        [DataMember]
        public string? Kundennummer { get; set; }

        [Obsolete("Träger-Daten sollen nicht mehr zur Identifizierung von Maßnahmen genutzt werden da sich dieser nun wärend der laufenden Maßnahme ändern kann!")]
        [DataMember]
        public Guid? TrägerCosachID { get; set; }

        [DataMember]
        public Guid? MaßnahmeCoSachID { get; set; }

        [DataMember]
        public Guid? KundeCoSachID { get; set; }

        [DataMember]
        public Guid? EreignisCosachID { get; set; }

        [DataMember]
        public string? EreignisArt { get; set; }

        /// <summary>
        /// The start and end of the content period are separate fields, and either one may be left
        /// null on its own.
        /// </summary>
        [DataMember]
        public DateTime? InhaltsZeitraumVon { get; set; }

        [DataMember]
        public DateTime? InhaltsZeitraumBis { get; set; }

        /// <summary>
        /// This starts as an empty array rather than null, but DataContractSerializer does not run
        /// this initialiser when it deserialises, so a received query can still carry null here.
        /// </summary>
        [DataMember]
        public int[] Status { get; set; } = new int[0];
    }
}
