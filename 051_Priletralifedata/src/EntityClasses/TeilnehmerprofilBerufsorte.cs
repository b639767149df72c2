/*
 * One PLZ/Ort pair in a Teilnehmerprofil's Berufsorte list, with its own ID key.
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
    public class TeilnehmerprofilBerufsorte : CommonEntityBase
    {
        public TeilnehmerprofilBerufsorte()
        {
        }
        [DataMember]
        [Key()]
        public int ID{get;set;}
        [DataMember]
        public string?PLZ{get;set;}
        [DataMember]
        public string?Ort{get;set;}
        /// <summary>
        /// The name joins the Teilnehmerprofil navigation with that entity's key
        /// TeilnahmeverlaufID, the pattern Entity Framework conventions use to match a foreign key
        /// to its navigation.
        /// </summary>
        [DataMember]
        public int TeilnehmerprofilTeilnahmeverlaufID{get;set;}

        [DataMember]
        [Browsable(false)]
        public virtual Teilnehmerprofil Teilnehmerprofil{ get; set; }
        
    }
}
