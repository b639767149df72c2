/*
 * Holds the profile for one Teilnahmeverlauf and shares its key. It stores search preferences such
 * as distance, qualification, licence, vehicle and start date, the EVE and BA flags, an optional
 * document link, and four child lists. Each child type carries a
 * TeilnehmerprofilTeilnahmeverlaufID column that matches this class's key.
 */
namespace Priletra.life.data.EntityClasses
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using Priletra.life.data.ValueTypeClasses;

    [Serializable()]
    [DataContract(IsReference=true)]
    public class Teilnehmerprofil : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
    {
        public Teilnehmerprofil()
        {
            // The lists are created here so a new profile accepts Add without null checks.
            // DataContractSerializer builds objects without running constructors, so deserialized
            // instances get only the lists that the data carries.
            this.Berufsorte = new List<TeilnehmerprofilBerufsorte>();
            this.Berufswuensche = new List<TeilnehmerprofilBerufswuensche>();
            this.Softskills = new List<TeilnehmerprofilEigenschaften>();
            this.Hardskills = new List<TeilnehmerprofilKenntnisse>();
        }
        /// <summary>
        /// Serves as both the key and the Teilnahmeverlauf reference, so a Teilnahmeverlauf has at
        /// most one profile.
        /// </summary>
        [DataMember]
        [Key()]
        public int TeilnahmeverlaufID{get;set;}
        [DataMember]
        public string? NachfrageTyp{get;set;}
        [DataMember]
        public int?Entfernung{get;set;}
        [DataMember]
        public string?Bildungsabschluss{get;set;}
        /// <summary>
        /// Fuehrerschein, Fahrzeug, EveLiegtVor and AnBAGesendet are plain bool and default to
        /// false, unlike the nullable fields around them.
        /// </summary>
        [DataMember]
        public bool Fuehrerschein{get;set;}
        [DataMember]
        public bool Fahrzeug{get;set;}
        [DataMember]
        public DateTime?Eintrittstermin{get;set;}
        [DataMember]
        public bool EveLiegtVor{get;set;}
        [DataMember]
        public string?EveBelehrung{get;set;}
        [DataMember]
        public DateTime?EveBelehrungDatum{get;set;}
        [DataMember]
        public bool AnBAGesendet{get;set;}
        [DataMember]
        public int?DokumentID{get;set;}
        [DataMember]
        public TechDatenType?TechDaten{get;set;}
        [DataMember]
        public string?Eigenschaften{get;set;}

        [DataMember]
        public virtual List<TeilnehmerprofilBerufsorte> Berufsorte{ get; set; }
        [DataMember]
        public virtual List<TeilnehmerprofilBerufswuensche> Berufswuensche{ get; set; }
        [DataMember]
        public virtual List<TeilnehmerprofilEigenschaften> Softskills{ get; set; }
        [DataMember]
        public virtual List<TeilnehmerprofilKenntnisse> Hardskills{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual Dokumente? Dokument{ get; set; }
        [DataMember]
        [Browsable(false)]
        public virtual Teilnahmeverlauf Teilnahmeverlauf{ get; set; }
    }
}
