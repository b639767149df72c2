/*
 * Holds one participant line of a billing record: identifying data (name, first name, birth date,
 * customer number), hour figures as nullable decimals, a remark and links to a request event and
 * an answer event. Each row belongs to one AsaAbrechnungen through AbrechnungId and the Abrechnung
 * navigation, and that parent keeps its rows in its Tn list.
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class AsaAbrechnungenTn : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
    {
        /// <summary>
        /// There are no collections to set up, so the constructor leaves every member at its
        /// default value.
        /// </summary>
        public AsaAbrechnungenTn() { }

        #region Felder ===========================================
        [ DataMember]
        [System.ComponentModel.DataAnnotations.Key()]
        public Guid Id { get; set; }

        /// <summary>
        /// Unlike the other Guid keys of this row it is not nullable, so it always holds a value.
        /// </summary>
        [DataMember]
        public Guid AbrechnungId { get; set; }

        [DataMember]
        public int? TnvId { get; set; }

        [DataMember]
        public int? LfdNr { get; set; }

        [DataMember]
        public string? Kundennummer { get; set; }

        [DataMember]
        public Guid? CosachId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string? Vorname { get; set; }

        [DataMember]
        public DateTime? Geburtsdatum { get; set; }
        /// <summary>
        /// SufE: umgerechnet auf volle Kursstunden
        /// </summary>
        [DataMember]
        public decimal? SuF { get; set; }
        /// <summary>
        /// SufÜ: umgerechnet auf volle Kursstunden
        /// </summary>
        [DataMember]
        public decimal? SbB { get; set; }

        /// <summary>
        /// The four Sbb* amounts are nullable decimals, so null (nothing recorded) stays distinct
        /// from 0.
        /// </summary>
        [DataMember]
        public decimal? SbbAb { get; set; }

        [DataMember]
        public decimal? SbbAbAg { get; set; }

        [DataMember]
        public decimal? SbbSozPäd { get; set; }

        [DataMember]
        public decimal? SbbSozPädAg { get; set; }

        /// <summary>
        /// Nullable, so a row may have no request event; the AufforderungEreignis navigation below
        /// is nullable as well.
        /// </summary>
        [DataMember]
        public Guid? AufforderungEreignisId { get; set; }

        /// <summary>
        /// Likewise nullable, for a row without an answer event.
        /// </summary>
        [DataMember]
        public Guid? AntwortEreignisId { get; set; }

        [DataMember]
        public string? Bemerkung { get; set; }
        #endregion Felder ========================================

        #region base props & Nav ==================================
        [DataMember]
        public string? Eigenschaften { get; set; }

        [DataMember]
        public TechDatenType TechDaten { get; set; }

        /// <summary>
        /// Navigation back to the owning billing record; Browsable(false) hides it from property
        /// grids, as it does for the other navigations here.
        /// </summary>
        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual AsaAbrechnungen? Abrechnung { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Ereignisse? AntwortEreignis { get; set; }

        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Ereignisse? AufforderungEreignis { get; set; }

        /// <summary>
        /// Nur für Mapping zum Auftrag benötigt
        /// Wird im P2P eigentlich nicht in AbrechnungVmO gemappt
        /// Wird nur für den EF-Core-Mapping benötigt
        /// </summary>
        [DataMember]
        [System.ComponentModel.Browsable(false)]
        public virtual Teilnahmeverlauf? Teilnahme { get; set; }
        #endregion Nav ============================================
    }
}
