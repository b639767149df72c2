/*
 * Holds one Termine row: text fields, a ZeitraumType period, nullable flags and numbers, and
 * recurrence data. It has no navigation properties and no interfaces beyond its CommonEntityBase
 * base.
 */
namespace Priletra.life.data.EntityClasses
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using Priletra.life.data.ValueTypeClasses;

    [Serializable()]
    [DataContract(IsReference=true)]
    public class Termine : CommonEntityBase 
    {
        public Termine()
        {
        }
        [DataMember]
        [Key()]
        public int ID{get;set;}
        /// <summary>
        /// TnName is plain text; no key or navigation here links it to another entity.
        /// </summary>
        [DataMember]
        public string? TnName{get;set;}
        [DataMember]
        public string?Kuerzel{get;set;}
        [DataMember]
        public string?Betreff{get;set;}
        [DataMember]
        public string?Inhalt{get;set;}
        [DataMember]
        public ZeitraumType?Zeitraum{get;set;}
        [DataMember]
        public bool?Erinnerung{get;set;}
        [DataMember]
        public int?Farbe{get;set;}
        [DataMember]
        public bool?Ganztagsereignis{get;set;}
        [DataMember]
        public int?Intervall{get;set;}
        [DataMember]
        public int?Einheiten{get;set;}
        [DataMember]
        public Guid?WiederholungsID{get;set;}
        /// <summary>
        /// Wiederholung and Eigenschaften are opaque byte arrays to this class, which neither
        /// parses nor validates them; WiederholungsID is a separate nullable Guid.
        /// </summary>
        [DataMember]
        public byte[]?Wiederholung{get;set;}
        [DataMember]
        public DateTime?OriginalStartzeit{get;set;}
        [DataMember]
        public int?Datenschluessel{get;set;}
        [DataMember]
        public byte[]?Eigenschaften{get;set;}

    }
}
