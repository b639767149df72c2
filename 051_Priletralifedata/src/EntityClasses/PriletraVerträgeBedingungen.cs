using System;
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// Diese Entitäts-Klasse enthält die Vertragsbedingungen der Kunden.
    /// </summary>
    [System.SerializableAttribute()]
    [DataContract(IsReference = true)]
    public class PriletraVerträgeBedingungen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
    {
        /// <summary>
        /// Constructors are not run on deserialization, so defaults set here would only apply to
        /// objects created in code. Boolean flags and Speicherplatz default to false and zero
        /// either way.
        /// </summary>
        public PriletraVerträgeBedingungen()
        {
        }

        /// <summary>
        /// Primärschlüssel.
        /// </summary>
        [DataMember]
        [Key]
        public int ID { get; set; }

        /// <summary>
        /// Vertragsnummer.
        /// </summary>
        [DataMember]
        public int VertragsNr { get; set; }

        /// <summary>
        /// Beschreibung der Konditionen
        /// </summary>
        [DataMember]
        public string Beschreibung { get; set; }

        /// <summary>
        /// Flag für Textkondition
        /// </summary>
        [DataMember]
        public bool IstTextBedingung { get; set; }

        /// <summary>
        /// Flag für TN-Kondition
        /// </summary>
        [DataMember]
        public bool IstTnBedingung { get; set; }

        /// <summary>
        /// Flag für TNV-Kondition
        /// </summary>
        [DataMember]
        public bool IstNichtTnvBedingung { get; set; }

        /// <summary>
        /// Flag für Standort-Kondition
        /// </summary>
        [DataMember]
        public bool IstStoBedingung { get; set; }

        /// <summary>
        /// Flag für Benutzer-Kondition
        /// </summary>
        [DataMember]
        public bool IstBenutzerBedingung { get; set; }

        /// <summary>
        /// Flag für Aktiv-Kondition
        /// </summary>
        [DataMember]
        public bool IstAktivBedingung { get; set; }

        /// <summary>
        /// Flag für Mitarbeiter-Kondition
        /// </summary>
        [DataMember]
        public bool IstMitarbeiterBedingung { get; set; }

        /// <summary>
        /// Max. erlaubte Anzahl
        /// </summary>
        [DataMember]
        public int? AnzahlInklLizenzen { get; set; }

        /// <summary>
        /// Anzahl erlaubter Lizenzen, wenn eine Textkondition vereinbart wurde
        /// </summary>
        [DataMember]
        public int? AnzahlLizenzen { get; set; }

        /// <summary>
        /// Zu lizenzierendes Modul
        /// </summary>
        [DataMember]
        public string Modul { get; set; }

        /// <summary>
        /// Gültigkeitszeitraum der Kondition
        /// </summary>
        [DataMember]
        public ZeitraumType Gültigkeitszeitraum { get; set; }

        /// <summary>
        /// Max. XDS-Größe in MB.
        /// </summary>
        [DataMember]
        public int Speicherplatz { get; set; }

        /// <summary>
        /// Technical details of the condition. It belongs to the serialized contract, so changing
        /// its name or type affects the data exchanged with existing clients.
        /// </summary>
        [DataMember]
        public TechDatenType TechDaten { get; set; }

        /// <summary>
        /// Preis (Pauschale pro Mandant)
        /// </summary>
        [DataMember]
        [Obsolete("Wurde durch BasisProduktId ersetzt")]
        public decimal? Preis { get; set; }

        /// <summary>
        /// Preis pro angegebener Anzahl an Lizenzen
        /// </summary>
        [DataMember]
        [Obsolete("Wurde durch ModulProduktId ersetzt")]
        public decimal? PreisProAnzahl { get; set; }

        /// <summary>
        /// Preis Speicherplatz pro GB
        /// </summary>
        [DataMember]
        [Obsolete("Wurde durch SpeicherProduktId ersetzt")]
        public decimal? PreisProSpeicherplatz { get; set; }

        /// <summary>
        /// 2025.8.2 Preisreform: BasisProdukt-Referenz
        /// </summary>
        [DataMember]
        public int? BasisProduktId { get; set; }

        /// <summary>
        /// Product referenced by BasisProduktId and replacing the obsolete Preis. The id is
        /// nullable, so this may be null when no basis product is set or the product is not loaded.
        /// Code computing prices should not fall back on Preis without checking the obsolete
        /// warning.
        /// </summary>
        [DataMember]
        public virtual Produkte BasisProdukt { get; set; }

        /// <summary>
        /// 2025.8.2 Preisreform: ModulProdukt-Referenz
        /// </summary>
        [DataMember]
        public int? ModulProduktId { get; set; }

        /// <summary>
        /// Product referenced by ModulProduktId and replacing PreisProAnzahl. Because the id is
        /// nullable, this may be null, for example for a condition without a licensed module.
        /// </summary>
        [DataMember]
        public virtual Produkte ModulProdukt { get; set; }

        /// <summary>
        /// 2025.8.2 Preisreform: SpeicherProdukt-Referenz
        /// </summary>
        [DataMember]
        public int? SpeicherProduktId { get; set; }

        /// <summary>
        /// Product referenced by SpeicherProduktId and replacing PreisProSpeicherplatz.
        /// Speicherplatz is stored in MB, while the old price was per GB. For example, 2048 MB
        /// corresponds to 2 GB when converting.
        /// </summary>
        [DataMember]
        public virtual Produkte SpeicherProdukt { get; set; }

        /// <summary>
        /// Eindeutige ID des Mandanten.
        /// </summary>
        [DataMember]
        public int? MandantID { get; set; }

        /// <summary>
        /// Eindeutige ID der Datenbank.
        /// </summary>
        [DataMember]
        public int? DatenbankID { get; set; }

        /// <summary>
        /// Version des aktuellen Vertrags = ZEIT als INT (Seconds)
        /// </summary>
        [DataMember]
        public int VertragVersion { get; set; }

        /// <summary>
        /// 2026.9.19: Tracking-Infos
        /// </summary>
        [DataMember]
        public string Eigenschaften { get; set; }


        #region 2026.11.3 OneToOne-Beziehungen

        /// <summary>
        /// Customer database matching DatenbankID, hidden from designers. DatenbankID is nullable,
        /// so this may be null for conditions not tied to a database.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public virtual PriletraVerträgeDatenbanken Datenbank { get; set; }

        /// <summary>
        /// Contract this condition belongs to, hidden from designers. With IsReference on the
        /// contract, several conditions pointing at one contract serialize it only once.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public virtual Verträge Vertrag { get; set; }
        #endregion
    }
}
