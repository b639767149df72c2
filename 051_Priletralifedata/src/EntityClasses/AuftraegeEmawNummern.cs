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
    /// One EMAW measure number of a project. A project may hold several in Auftraege.EmawNummern.
    /// Traeger and Massnahme store enum values that the statutory number uses as digits, so
    /// existing enum members must keep their numeric values. Status follows the codes 0 to 3 listed
    /// below, and null means none is set.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class AuftraegeEmawNummern : CommonEntityBase, ISupportTechDaten, IImportable
    {
        public AuftraegeEmawNummern()
        {
        }

        #region IImportable
        [NotMapped]
        public string ImportName => "Projekte (EMAW-Nummern)";
        [NotMapped]
        public string ImportCategory => "Organisation";
        #endregion IImportable

        #region Felder ===========================================
        /// <summary>
        /// Schlüssel der Masnahmenummer in der EMAW-Schnittstelle
        /// </summary>
        [ DataMember]
        [System.ComponentModel.DataAnnotations.Key()]
        public int ID { get; set; }

        /// <summary>
        /// Foreign key to Auftraege.ID, paired with the Auftrag navigation.
        /// </summary>
        [DataMember]
        public int AuftragID { get; set; }

        /// <summary>
        /// gesetzlich: Folgeziffer fuer den Auftraggeber
        /// Intern: Wert des enumerator TraegerTyp
        /// </summary>
        [DataMember]
        public TraegerTyp Traeger { get; set; }

        /// <summary>
        /// gesetzlich: Folgeziffer fuer die Massnahme
        /// Intern: Wert des enumerator MassnahmeTyp
        /// </summary>
        [DataMember]
        public MassnahmeTyp Massnahme { get; set; }

        /// <summary>
        /// gesetzlich: Verfahrenszweignummer
        /// Intern: Verfahrenszweignummer (z.B. IAQ218)
        /// </summary>
        [DataMember]
        public string VerfahrenszweigNummer { get; set; }
        #endregion Felder ========================================

        #region base props & Nav ==================================
        /// <summary>
        /// (intern ohne Bedeutung, vgl. bamfsatz.Status
        /// codes (gemaess Weisung)
        ///   0 noch nicht an das BAMF gesendet 
        ///   1 die eingegebenen Daten konnten zugeordnet werden
        ///   2 die eingegebenen Daten konnten nicht zugeordnet werden
        ///   3 es ist ein Fehler beim Sortieren des Satzes aufgetreten
        /// </summary>
        [DataMember]
        public int? Status { get; set; }

        /// <summary>
        /// (intern ohne Bedeutung, vgl. bamfsatz.Status_Text
        /// </summary>
        [DataMember]
        public string? StatusText { get; set; }

        /// <summary>
        /// (intern ohne Bedeutung, vgl. bamfsatz.Loeschgrund
        /// </summary>
        [DataMember]
        public string? Löschgrund { get; set; }

        [DataMember]
        public TechDatenType TechDaten { get; set; }
        
        /// <summary>
        /// für InGe-EMAW-Schnittstellenprotokolle bei der späteren Abrechnung wichtig, da die Quell-Datenbank
        /// mit übertragen werden muss, damit der Empfänger den/die Quelldatensätze unterscheiden kann
        /// jede andere Datenbank mit EMAW-Schnittstelle -> local
        /// </summary>
        [DataMember]
        public string? QuellProvider { get; set; }

        /// <summary>
        /// Navigation to Verfahrenszweige. The number is also stored as text in
        /// VerfahrenszweigNummer.
        /// </summary>
        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Verfahrenszweige? Verfahrenszweig { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Auftraege? Auftrag { get; set; }
        #endregion Nav ============================================
    }
}
