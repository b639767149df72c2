/*
 * Holds one billing record for an order and a month, together with its participant rows. The
 * record reaches its AsaAbrechnungenTn rows through the Tn list, and each row points back via
 * AbrechnungId and its Abrechnung navigation. AuftragId and the Auftrag navigation tie the record
 * to its order, which lists it in Auftraege.AsaAbrechnungen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity. The chain from
    /// order to record to rows and back to the record is therefore written as references instead of
    /// being expanded again on each visit.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class AsaAbrechnungen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
    {
        public AsaAbrechnungen()
        {
            // Starts with an empty row list so rows can be added without a null check.
            this.Tn = new List<AsaAbrechnungenTn>();
        }

        #region Felder ===========================================
        [DataMember]
        [System.ComponentModel.DataAnnotations.Key()]
        public Guid Id { get; set; }

        [DataMember]
        public DateTime Monat { get; set; }
        [DataMember]
        public bool IsEmawAktiv { get; set; }
        /// <summary>
        /// Zu welchem Maßnahme- und FBW-Jahr gehört die Abrechnung
        /// </summary>
        [DataMember]
        public string Maßnahmejahr { get; set; }
        /// <summary>
        /// SufE für das Kurspaket
        /// </summary>
        [DataMember]
        public decimal? SufStunden { get; set; }
        #endregion Felder ========================================

        #region base props & Nav ==================================
        [DataMember]
        public int AuftragId { get; set; }

        [DataMember]
        public string? Eigenschaften { get; set; }

        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public TechDatenType TechDaten { get; set; }

        [DataMember]
        public virtual List<AsaAbrechnungenTn> Tn { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Auftraege? Auftrag { get; set; }
        #endregion Nav ============================================
    }
}
