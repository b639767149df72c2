/*
 * Serializable data-contract entity built on EntryBase, carrying a dated record with an int Art
 * code, optional int ArztID, Tauglichkeit and MedDatTeilnehmerID values, and two text fields, plus
 * navigation properties to Kontakte and MedDat.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class MedDatUntersuchungen : EntryBase
    {
        public MedDatUntersuchungen() : base() { }

        [DataMember]
        public DateTime Datum { get; set; }

        [DataMember]
        public int Art { get; set; }

        [DataMember]
        public int? ArztID { get; set; }

        [DataMember]
        public string Befund { get; set; }

        [DataMember]
        public int? Tauglichkeit { get; set; }

        [DataMember]
        public string Empfehlung { get; set; }

        [DataMember]
        public int? MedDatTeilnehmerID { get; set; }

        /// <summary>
        /// Browsable(false) hides these navigation properties from property grids while DataMember
        /// still serializes them.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public virtual Kontakte Arzt { get; set; }

        [DataMember]
        [Browsable(false)]
        public virtual MedDat MedDat { get; set; }

    }
}
