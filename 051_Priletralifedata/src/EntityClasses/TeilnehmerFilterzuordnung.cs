/*
 * Links one Teilnehmerfilter row to an optional Mandant, Auftrag and Standort, each held as a
 * nullable key next to a virtual navigation of the matching type. The nullable MandantID fits the
 * ISupportOptionalClientReference and ISupportClientReference<int?> interfaces, whose type
 * argument matches that property's type.
 */
namespace Priletra.life.data.EntityClasses
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    [Serializable()]
    [DataContract(IsReference=true)]
    public class TeilnehmerFilterzuordnung : CommonEntityBase, ISupportOptionalClientReference, ISupportClientReference<int?>
    {
        public TeilnehmerFilterzuordnung()
        {
        }
        [DataMember]
        [Key()]
        public int ID{get;set;}
        /// <summary>
        /// Non-nullable, so every row must name a filter, while the other three keys may be null.
        /// </summary>
        [DataMember]
        public int TeilnehmerfilterID{get;set;}
        [DataMember]
        public int? MandantID{get;set;}
        [DataMember]
        public int? AuftragID{get;set;}
        [DataMember]
        public int? StandortID{get;set;}
        [DataMember]
        [Browsable(false)]
        public virtual Teilnehmerfilter Teilnehmerfilter{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual Auftraege? Auftrag{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual FirmenAdressen? Standort{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual Mandanten? Mandant{ get; set; }
    }
}
