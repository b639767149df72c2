/*
 * One optional Bezeichnung entry in a Teilnehmerprofil's Berufswuensche list, identified by its
 * own ID.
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
    public class TeilnehmerprofilBerufswuensche : CommonEntityBase 
    {
        public TeilnehmerprofilBerufswuensche()
        {
        }
        [DataMember]
        [Key()]
        public int ID{get;set;}
        /// <summary>
        /// Required int, so each entry must belong to a profile; its value equals the owning
        /// profile's TeilnahmeverlaufID key, which is also that profile's Teilnahmeverlauf id.
        /// </summary>
        [DataMember]
        public int TeilnehmerprofilTeilnahmeverlaufID{get;set;}
        [DataMember]
        public string?Bezeichnung{get;set;}

        [DataMember]
        [Browsable(false)]
        public virtual Teilnehmerprofil Teilnehmerprofil{ get; set; }
        
    }
}
