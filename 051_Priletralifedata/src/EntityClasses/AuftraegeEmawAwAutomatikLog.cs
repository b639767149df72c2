using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// History row for a change to an automation flag of a project. IstAutosendAw and
    /// IstAutosendWfz record which flags applied at the time, and AlterWert and NeuerWert hold the
    /// value before and after. Unlike most entities here, it has no TechDaten and is not
    /// importable.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class AuftraegeEmawAwAutomatikLog : CommonEntityBase
    {
        public AuftraegeEmawAwAutomatikLog ()
        {
        }

        #region Felder ===========================================
        /// <summary>
        /// Schlüssel des Eintrags in der Prozesshistorie
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Key()]
        public int ID { get; set; }

        /// <summary>
        /// Auftrag, der vom Prozess betroffen war
        /// </summary>
        [DataMember]
        public int AuftragID { get; set; }

        /// <summary>
        /// Ist der Auftrag als "für die Autoatisierung des AW relevant gekennzeichnet?
        /// </summary>
        [DataMember]
        public bool IstAutosendAw { get; set; }

        /// <summary>
        /// Ist der Auftrag als "für die Autoatisierung des WFZ relevant gekennzeichnet?
        /// </summary>
        [DataMember]
        public bool IstAutosendWfz { get; set; }

        /// <summary>
        /// Alter Wert (vorher): FALSE = Nein; TRUE = Ja
        /// </summary>
        [DataMember]
        public bool AlterWert { get; set; }

        /// <summary>
        /// Neuer Wert (nachher): FALSE = Nein; TRUE = Ja
        /// </summary>
        [DataMember]
        public bool NeuerWert { get; set; }

        /// <summary>
        /// Grund des Anwenders zur Aenderung des Wertes
        /// </summary>
        [DataMember]
        public string? Grund { get; set; }
        #endregion Felder ========================================

        #region base props & Nav ==================================

        /// <summary>
        /// Navigation for AuftragID. Rows are listed per project in Auftraege.AwAutomatikLog.
        /// </summary>
        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Auftraege? Auftrag { get; set; }
        #endregion Nav ============================================
    }
}
