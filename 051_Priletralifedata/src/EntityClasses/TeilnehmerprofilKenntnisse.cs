/*
 * One entry in a Teilnehmerprofil's Hardskills list, pairing a Bezeichnung with an Auspraegung,
 * both optional strings.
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
    public class TeilnehmerprofilKenntnisse : CommonEntityBase 
    {
        public TeilnehmerprofilKenntnisse()
        {
        }
        [DataMember]
        [Key()]
        public int ID{get;set;}
        /// <summary>
        /// Points to the owning profile through its TeilnahmeverlaufID key, the same column shape
        /// the other three profile child types use.
        /// </summary>
        [DataMember]
        public int TeilnehmerprofilTeilnahmeverlaufID{get;set;}
        [DataMember]
        public string?Bezeichnung{get;set;}
        [DataMember]
        public string?Auspraegung{get;set;}

        [DataMember]
        [Browsable(false)]
        public virtual Teilnehmerprofil Teilnehmerprofil{ get; set; }
        
    }
}
