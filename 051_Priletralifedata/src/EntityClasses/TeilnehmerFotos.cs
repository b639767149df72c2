/*
 * Stores picture bytes, TechDaten and an Eigenschaften string for one person keyed by
 * TeilnehmerID, and exposes constant import labels.
 */
namespace Priletra.life.data.EntityClasses
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    using Priletra.life.data.ValueTypeClasses;

    [Serializable()]
    [DataContract(IsReference=true)]
    public class TeilnehmerFotos : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, IImportable
    {
        public TeilnehmerFotos()
        {
        }
        /// <summary>
        /// NotMapped keeps the two constant import labels out of the stored columns; the category
        /// string is the same one TeilnehmerInfos returns.
        /// </summary>
        [NotMapped]
        public string ImportName { get { return "Teilnehmer (Fotos)"; } }

        [NotMapped]
        public string ImportCategory { get { return "Personenstammdaten"; } }

        /// <summary>
        /// The key is the person id itself, so there is at most one photo row per person.
        /// </summary>
        [DataMember]
        [Key()]
        public int TeilnehmerID{get;set;}
        [DataMember]
        public byte[]?PictureData{get;set;}
        [DataMember]
        public TechDatenType?TechDaten{get;set;}
        [DataMember]
        public string?Eigenschaften{get;set;}

        [DataMember]
        [Browsable(false)]
        public virtual PersonenBase Person{ get; set; }
    }
}
