using System;
using System.ComponentModel;





namespace Priletra.life.data.EnhancedProperties
{
    /* Beschreibung:
     * 
     * Der Akquise bezogene Abschnitt der Properties wird generell seitens Server nicht verändert! Die Properties werden hauptsächlich
     * in der Web Anwendung kreiert und bearbeitet.
     * 
     * */

    public class AkquiseEnhancedProperties : EnhancedPropertiesBase
    {
        /// <summary>
        /// Every property here pairs a DefaultValue attribute with an initializer holding the same
        /// value. The attribute is only metadata and never sets the property itself. The
        /// initializer does that. Keep both equal when changing a default. Otherwise a serialiser
        /// that leaves out values equal to DefaultValue could skip a value that differs from what a
        /// new instance holds, and reading it back would give a different result. Null here means
        /// no training company has been assigned. Likewise, false or 0 in the support blocks below
        /// means "not required" or "no hours". The hours are doubles, so fractional values such as
        /// 1.5 are allowed. No range is enforced, so negative values are not rejected.
        /// </summary>
        [DefaultValue(null)]
        public int? AusbBetriebId { get; set; } = null;
        /// <summary>
        /// Null means no contact person is set. The shown code does not check that this id belongs
        /// to the company in AusbBetriebId, and it may be set while that id is null.
        /// </summary>
        [DefaultValue(null)]
        public int? AusbBetriebApId { get; set; } = null;

        /// <summary>
        /// Ab DEV 3.1
        /// Free-Text-Schulabschluss (z.B. "Hauptschulabschluss", "Mittlere Reife", "Abitur")
        /// </summary>
        [DefaultValue(null)]
        public string Schulabschluss { get; set; } = null;

        /// <summary>
        /// Ab DEV 3.3
        /// Objektreferenz auf Schulabschluss-Tble. 
        /// Ersetzt Free-Text-Schulabschluss schrittweise, vorerst nur im SufTn-Abschnitt belegt.
        /// </summary>
        [DefaultValue(null)]
        public int? SchulabschlussId { get; set; } = null;

        /// <summary>
        /// Ab DEV 3.1
        /// Free-Text-Ausbildungsdauer, z. B. "3 Jahre" oder "2 Jahre verkürzt"
        /// </summary>
        [DefaultValue(null)]
        public string Ausbildungsdauer { get; set; } = null;

        #region UE-Abschnitt SUF
        /// <summary>
        /// Ab DEV 3.1
        /// Zielabschnitt: SufTn
        /// </summary>
        [DefaultValue(false)]
        public bool SufErforderlich { get; set; } = false;

        /// <summary>
        /// Ab DEV 3.1
        /// Zielabschnitt: SufTn
        /// </summary>
        [DefaultValue(0)]
        public double SufStd { get; set; } = 0;
        /// <summary>
        /// Ab DEV 3.1
        /// Zielabschnitt: SufTn
        /// </summary>
        [DefaultValue(null)]
        public string SufBemerkungen { get; set; } = null;
        #endregion

        #region UE-Abschnitt Sozialpädagogische Betreuung
        /// <summary>
        /// Ab DEV 3.1
        /// Zielabschnitt: BatreungTn
        /// </summary>
        [DefaultValue(false)]
        public bool SozPädBetreuungErforderlich { get; set; } = false;
        /// <summary>
        /// Ab DEV 3.1
        /// Zielabschnitt: BatreungTn
        /// </summary>
        [DefaultValue(0)]
        public double SozPädBetreuungStd { get; set; } = 0;
        /// <summary>
        /// Ab DEV 3.1
        /// Zielabschnitt: BatreungTn
        /// </summary>
        [DefaultValue(null)]
        public string SozPädBetreuungBemerkungen { get; set; } = null;
        #endregion

        #region UE-Abschnitt Ausbildungsbegleitung/Stützunterricht
        /// <summary>
        /// Ab DEV 3.3
        /// Zielabschnitt: AusbBegleitungTn
        /// </summary>
        [DefaultValue(false)]
        public bool AusbBegleitungErforderlich { get; set; } = false;
        /// <summary>
        /// Ab DEV 3.1
        /// Zielabschnitt: AusbBegleitungTn
        /// </summary>
        [DefaultValue(0)]
        public double AusbBegleitungStd { get; set; } = 0;
        /// <summary>
        /// Ab DEV 3.1
        /// Zielabschnitt: AusbBegleitungTn
        /// </summary>
        [DefaultValue(null)]
        public string AusbBegleitungBemerkungen { get; set; } = null;
        #endregion

        #region UE-Abschnitt Angebote des Ausbildungsbetriebes
        /// <summary>
        /// Ab DEV 3.3
        /// Zielabschnitt: AngebAusbBetriebTn
        /// </summary>
        [DefaultValue(false)]
        public bool AngebAusbBetrieb { get; set; } = false;
        /// <summary>
        /// Ab DEV 3.1
        /// Zielabschnitt: AngebAusbBetriebTn
        /// </summary>
        [DefaultValue(0)]
        public double AngebAusbBetriebStd { get; set; } = 0;
        /// <summary>
        /// Ab DEV 3.1
        /// Zielabschnitt: AngebAusbBetriebTn
        /// </summary>
        [DefaultValue(null)]
        public string AngebAusbBetriebBemerkungen { get; set; } = null;
        #endregion
        /// <summary>
        /// Ab DEV 3.1
        /// Einwilligung zur Datenübermittlung
        /// </summary>
        [DefaultValue(false)]
        public bool EinwilligungDatenübermittlung { get; set; } = false;

        /// <summary>
        /// Geburtsdatum des Teilnehmers
        /// </summary>
        [DefaultValue(null)]
        public DateTime? Geburtsdatum { get; set; } = null;
    }
}
