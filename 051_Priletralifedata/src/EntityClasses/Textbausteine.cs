/*
 * Holds a text block with Titel, plain Text, a formatted variant, a Token and TechDaten. It links
 * to filter categories through TextbausteinfilterReg rows, the same join type that
 * Textbausteinfilter lists from its side.
 */
namespace Priletra.life.data.EntityClasses
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    using Priletra.life.data.ValueTypeClasses;

    [Serializable()]
    [DataContract(IsReference=true)]
    public class Textbausteine : CommonEntityBase, ISupportTechDaten, IImportable
    {
        public Textbausteine()
        {
            // Created empty so a new instance can take registrations at once. Deserialized
            // instances get only what the data carries, since DataContractSerializer skips
            // constructors.
            this.TextbausteinfilterReg = new List<TextbausteinfilterReg>();
        }
        [NotMapped]
        public string ImportName { get { return "Textbausteine"; } }

        [NotMapped]
        public string ImportCategory { get { return "Allgemein"; } }

        [DataMember]
        [Key()]
        public int ID{get;set;}
        [DataMember]
        public string? Titel{get;set;}
        [DataMember]
        public string? Text{get;set;}
        [DataMember]
        public string? TextFormartiert{get;set;}
        [DataMember]
        public string? Token{get;set;}
        [DataMember]
        public TechDatenType?TechDaten{get;set;}

        [DataMember]
        public virtual List<TextbausteinfilterReg> TextbausteinfilterReg{ get; set; }
    }
}
