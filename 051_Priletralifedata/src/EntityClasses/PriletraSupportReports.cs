using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.ValueTypeClasses;



namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// In dieser Entitäts-Klasse können Supportanfragen gespeichert werden.
    /// </summary>
    [System.SerializableAttribute()]
    [DataContract(IsReference = true)]
    public class PriletraSupportReports : CommonEntityBase, ISupportTechDaten
    {
        /// <summary>
        /// The serializer for this data contract does not run constructors when reading, so setup
        /// placed here would be skipped for deserialized reports.
        /// </summary>
        public PriletraSupportReports()
        {
        }

        /// <summary>
        /// Eindeutige ID.
        /// </summary>

        [DataMember]
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Datum/Zeit der Versandes.
        /// </summary>
        [DataMember]
        public DateTime Datum { get; set; }

        /// <summary>
        /// Aktivierungsnummer des Kunden.
        /// </summary>
        [DataMember]
        public string AktivierungsNr { get; set; }

        /// <summary>
        /// Datenbankname.
        /// </summary>
        [DataMember]
        public string DbName { get; set; }

        /// <summary>
        /// Voller Benutzername (Name, Vorname).
        /// </summary>
        [DataMember]
        public string Benutzername { get; set; }

        /// <summary>
        /// Login-Name des Benutzers.
        /// </summary>
        [DataMember]
        public string BenutzerLoginName { get; set; }

        /// <summary>
        /// E-Mail-Adresse des Benutzers.
        /// </summary>
        [DataMember]
        public string BenutzerEMail { get; set; }

        /// <summary>
        /// Telefonnummer des Benutzers.
        /// </summary>
        [DataMember]
        public string BenutzerTelefon { get; set; }

        /// <summary>
        /// Kommentar des Benutzers.
        /// </summary>
        [DataMember]
        public string BenutzerKommentar { get; set; }

        /// <summary>
        /// Titel der Support-Anfrage.
        /// </summary>
        [DataMember]
        public string Titel { get; set; }

        /// <summary>
        /// Text der Support-Anfrage.
        /// </summary>
        [DataMember]
        public string MessageText { get; set; }

        /// <summary>
        /// Status der Message.
        /// </summary>
        [DataMember]
        public int Status { get; set; }

        /// <summary>
        /// PC-Eigenschaften.
        /// </summary>
        [DataMember]
        public string PcEingenschaften { get; set; }

        /// <summary>
        /// Eindeutige Kennung der Mesage.
        /// </summary>
        [DataMember]
        public Guid MsgGuid { get; set; }

        /// <summary>
        /// Technical details of the request. The serialized contract lists this beside the user's
        /// own fields, so renaming or removing it changes the data exchanged with existing clients.
        /// </summary>
        [DataMember]
        public TechDatenType TechDaten { get; set; }
    }
}
