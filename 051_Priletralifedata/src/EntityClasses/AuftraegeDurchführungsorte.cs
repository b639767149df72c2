/*
 * Records a place where an order is carried out. Each row ties one Auftraege (AuftragID) to one
 * FirmenAdressen site (StandortID) for a validity period, with free-text remarks and a nullable
 * BamfZulassungsstatus. An order can have several such rows through Auftraege.Durchführungsorte,
 * apart from the order's own single, optional StandortID.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class AuftraegeDurchführungsorte : CommonEntityBase, ISupportTechDaten, IImportable
    {
        public AuftraegeDurchführungsorte()
        {
        }

        #region IImportable
        [NotMapped]
        public string ImportName => "Projekte (Durchführungsorte)";
        [NotMapped]
        public string ImportCategory => "Organisation";
        #endregion IImportable

        #region Felder ===========================================
        [DataMember]
        [System.ComponentModel.DataAnnotations.Key()]
        public int ID { get; set; }

        [DataMember]
        public int AuftragID { get; set; }

        /// <summary>
        /// Period for which this site applies; an order can list several sites with different
        /// periods.
        /// </summary>
        [DataMember]
        public ZeitraumType Gültigkeitszeitraum { get; set; }

        /// <summary>
        /// Not nullable here, unlike StandortID on Auftraege, so every row names a site.
        /// </summary>
        [DataMember]
        public int StandortID { get; set; }

        [DataMember]
        public string? Bemerkungen { get; set; }
        #endregion Felder ========================================

        #region base props & Nav ==================================
        [DataMember]
        public TechDatenType TechDaten { get; set; }

        /// <summary>
        /// Nullable int; null means no status has been recorded.
        /// </summary>
        [DataMember]
        public int? BamfZulassungsstatus { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Auftraege? Auftrag { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual FirmenAdressen? Standort { get; set; }
        #endregion Nav ============================================
    }
}
