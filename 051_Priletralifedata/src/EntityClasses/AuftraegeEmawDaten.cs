using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// At most one row per project, because the primary key is AuftragID itself. This is why
    /// Auftraege exposes EmawDaten as a single navigation rather than a list.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class AuftraegeEmawDaten : CommonEntityBase, IImportable
    {
        public AuftraegeEmawDaten ()
        {
        }

        #region IImportable
        /// <summary>
        /// NotMapped, so no column is created. The name groups this table with the other project
        /// imports under Organisation.
        /// </summary>
        [NotMapped]
        public string ImportName => "Projekte (EMAW-Daten)";
        [NotMapped]
        public string ImportCategory => "Organisation";
        #endregion IImportable

        #region Felder ===========================================
        /// <summary>
        /// Schlüssel des Verfahrenszweigs in der EMAW-Schnittstelle
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Key()]
        public int AuftragID { get; set; }

        /// <summary>
        /// TRUE, wenn in Teilnehmerverwaltung "Teilnahme EMAW" auf "Anzeigen & Uebertragen" gesetzt wurde
        /// </summary>
        [DataMember]
        public bool EmawAktiv { get; set; }

        /// <summary>
        /// Autoatisierung des Antrags auf Kostenuebernahme ausgewählt
        /// </summary>
        [DataMember]
        public bool AutoSendAW { get; set; }

        /// <summary>
        /// Autoatisierung der Fallzahlmeldung ausgewählt
        /// </summary>
        [DataMember]
        public bool AutoSendFZ { get; set; }

        #region Massnahmenkonfiguration
        /// <summary>
        /// Nummer des Verfahrenszweigs nach der EMAW-Schnittstelle
        /// </summary>
        [DataMember]
        public string Verfahrenszweig { get; set; }
        #endregion Massnahmenkonfiguration
        #endregion Felder ========================================

        #region base props & Nav ==================================

        /// <summary>
        /// Navigation over the shared key AuftragID.
        /// </summary>
        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Auftraege? Auftrag { get; set; }
        #endregion Nav ============================================
    }
}
