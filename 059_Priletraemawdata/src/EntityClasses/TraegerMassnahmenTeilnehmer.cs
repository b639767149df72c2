/*
 * Data entity for one participant registration under a TraegerMassnahmen measure: the measure ID,
 * a customer number, who registered and when, and a remark, plus the measure object itself.
 */
namespace Priletra.emaw.data.EntityClasses
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    using Priletra.emaw.data;

    [Serializable]
    [DataContract(IsReference = true)]
    public class TraegerMassnahmenTeilnehmer: CommonEntityBase
    {
        #region Constructor

        /// <summary>
        /// Only the three strings get values here, and they start empty rather than null; ID and
        /// MassnahmeID stay 0 until assigned.
        /// </summary>
        public TraegerMassnahmenTeilnehmer()
        {
            this.BAKundenNr = string.Empty;
            this.AnmeldungDurch = string.Empty;
            this.Bemerkung = string.Empty;
        }

        #endregion

        #region Public Properties

        [DataMember]        
        public int ID { get; set; }
        [DataMember]        
        public int MassnahmeID { get; set; }
        [DataMember]        
        public string BAKundenNr { get; set; }
        [DataMember]        
        public string AnmeldungDurch { get; set; }
        /// <summary>
        /// Nothing sets this in the constructor, so an unassigned registration carries
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]        
        public DateTime AnmeldungAm { get; set; }
        [DataMember]        
        public string Bemerkung { get; set; }
        /// <summary>
        /// Both this reference and MassnahmeID can be set, and nothing in this class keeps the two
        /// consistent.
        /// </summary>
        [DataMember]        
        public virtual TraegerMassnahmen Massnahme { get; set; }

        #endregion
    }
}
