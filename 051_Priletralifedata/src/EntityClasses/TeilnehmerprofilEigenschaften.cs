/*
 * One entry in a Teilnehmerprofil's Softskills list; the property on the profile is named
 * Softskills but holds this type.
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
    public class TeilnehmerprofilEigenschaften : CommonEntityBase 
    {
        public TeilnehmerprofilEigenschaften()
        {
        }
        [DataMember]
        [Key()]
        public int ID{get;set;}
        [DataMember]
        public int TeilnehmerprofilTeilnahmeverlaufID{get;set;}
        /// <summary>
        /// Gruppe is a required int and Teilkompetenz an optional string; this class gives the
        /// Gruppe value no meaning or range.
        /// </summary>
        [DataMember]
        public int Gruppe{get;set;}
        [DataMember]
        public string? Teilkompetenz{get;set;}

        [DataMember]
        [Browsable(false)]
        public virtual Teilnehmerprofil Teilnehmerprofil{ get; set; }
        
    }
}
