using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.ValueTypeClasses;


namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// In dieser Entitätsklasse können Statistikdaten zu Kunden gespeichert werden.
    /// </summary>
    [System.SerializableAttribute()]
    [DataContract(IsReference = true)]
    public class PriletraTnStatistik : CommonEntityBase
    {
        /// <summary>
        /// Deserialized records skip this constructor. Nullable counters therefore start as null,
        /// not zero, whether the object is built here or read in. A null count means "not
        /// recorded", which differs from a recorded zero.
        /// </summary>
        public PriletraTnStatistik()
        {
        }

        /// <summary>
        /// Primärschlüssel.
        /// </summary>
        [DataMember]
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Eindeutige ID der Kundendatenbank.
        /// </summary>
        [DataMember]
        public int DatenbankID { get; set; }

        /// <summary>
        /// Beschreibung, zeitlicher Abschnitt der Statistikerstellung.
        /// </summary>
        [DataMember]
        public ZeitraumType Zeitraum { get; set; }

        /// <summary>
        /// Anzahl aller TN
        /// </summary>
        [DataMember]
        public int? Tn { get; set; }

        /// <summary>
        /// Anzahl TN mit TN-Status Aktiv
        /// </summary>
        [DataMember]
        public int? TnAktiv { get; set; }

        /// <summary>
        /// Anzahl TN mit TN-Status Inaktiv
        /// </summary>
        [DataMember]
        public int? TnInaktiv { get; set; }

        /// <summary>
        /// Anzahl TN mit TN-Status Abgebrochen
        /// </summary>
        [DataMember]
        public int? TnAbgebrochen { get; set; }

        /// <summary>
        /// Anzahl TN mit TN-Status Beendet
        /// </summary>
        [DataMember]
        public int? TnBeendet { get; set; }

        /// <summary>
        /// Anzahl Maßnahmen mit TN.
        /// </summary>
        [DataMember]
        public int? Maßnahmen { get; set; }

        /// <summary>
        /// Anzahl EMAW-Maßnahmen mit TN.
        /// </summary>
        [DataMember]
        public int? MaßnahmenEmaw { get; set; }

        /// <summary>
        /// Anzahl BAMF-Maßnahmen mit TN.
        /// </summary>
        [DataMember]
        public int? MaßnahmenBamf { get; set; }

        /// <summary>
        /// Anzahl aktive Standorte.
        /// </summary>
        [DataMember]
        public int? Standorte { get; set; }

        /// <summary>
        /// Anzahl aktive Mandanten.
        /// </summary>
        [DataMember]
        public int? Mandanten { get; set; }

        /// <summary>
        /// Anzahl Mitarbeiter.
        /// </summary>
        [DataMember]
        public int? Ma { get; set; }

        /// <summary>
        /// Anzahl Mitarbeiter mit Status aktiv.
        /// </summary>
        [DataMember]
        public int? MaAktiv { get; set; }

        /// <summary>
        /// Anzahl Benutzer
        /// </summary>
        [DataMember]
        public int? Benutzer { get; set; }

        /// <summary>
        /// Anzahl Benutzer mit Status Aktiv
        /// </summary>
        [DataMember]
        public int? BenutzerAktiv { get; set; }

        /// <summary>
        /// Erfassungsdatum
        /// </summary>
        [DataMember]
        public DateTime? Erfassungsdatum { get; set; }

        #region 2026.11.3 OneToOne-Beziehungen

        /// <summary>
        /// Linked customer database record, hidden from property grids and designers. With
        /// IsReference on the contract, the serializer writes an instance shared across several
        /// statistic records once and refers back to it. A cycle back to this record therefore does
        /// not repeat or loop while serializing. The property may be null when the record is not
        /// loaded.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public virtual PriletraVerträgeDatenbanken Datenbank { get; set; }
        #endregion
    }
}
