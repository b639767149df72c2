/*
 * Records one call entry with a period, internal and external numbers and names, a line status,
 * direction and read flags, and optional links to a company contact and a person, under a
 * non-nullable MandantID. Unlike in TeilnehmerFilterzuordnung, MandantID is a plain int here,
 * which matches the ISupportClientReference<int> it implements alongside the non-generic
 * ISupportClientReference.
 */
namespace Priletra.life.data.EntityClasses
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using Priletra.life.data.ValueTypeClasses;

    [Serializable()]
    [DataContract(IsReference=true)]
    public class Telefonjournal : CommonEntityBase, ISupportClientReference, ISupportClientReference<int>
    {
        public Telefonjournal()
        {
        }
        [DataMember]
        [Key()]
        public int ID{get;set;}
        [DataMember]
        public ZeitraumType?Zeitraum{get;set;}
        [DataMember]
        public string? TnInternNr{get;set;}
        [DataMember]
        public string?TnExternNr{get;set;}
        [DataMember]
        public string?TnInternName{get;set;}
        [DataMember]
        public string?TnExternName{get;set;}
        [DataMember]
        public int Leitungsstatus{get;set;}
        /// <summary>
        /// Eingang and Ausgang are separate bools; nothing in the class ties one to the other.
        /// </summary>
        [DataMember]
        public bool Eingang{get;set;}
        [DataMember]
        public bool Ausgang{get;set;}
        [DataMember]
        public bool Gelesen{get;set;}
        /// <summary>
        /// Both links are optional; Kontakt is typed FirmenBase and Person is typed PersonenBase.
        /// </summary>
        [DataMember]
        public int?KontaktID{get;set;}
        [DataMember]
        public int?PersonID{get;set;}
        [DataMember]
        public int MandantID{get;set;}

        [DataMember]
        [Browsable(false)]
        public virtual FirmenBase? Kontakt{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual Mandanten Mandant{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual PersonenBase? Person{ get; set; }
    }
}
