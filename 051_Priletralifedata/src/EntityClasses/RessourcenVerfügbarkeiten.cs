/*
 * Records a resource's availability: an optional count over a ZeitraumType span, together with a
 * mode, remarks, status and server status fields. It also carries tech data and the raw
 * enhanced-properties string. The entity is importable under fixed name and category strings and
 * links to its resource by a nullable RessourceID. Unlike the assignment and resource type
 * entities, it offers no parsed or cached view of Eigenschaften.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel;
using Priletra.life.data.EnhancedProperties;
using System.ComponentModel.DataAnnotations.Schema;


namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class RessourcenVerfügbarkeiten : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, IImportable
    {
        public RessourcenVerfügbarkeiten()
        {
        }

        /// <summary>
        /// Fixed, unmapped labels under which this entity is listed for import.
        /// </summary>
        [NotMapped]
        public string ImportName => "Ressourcen (Verfügbarkeiten)";
        [NotMapped]
        public string ImportCategory => "Organisation";

        [DataMember]
        [Key]
        public int ID { get; set; }
        /// <summary>
        /// Nullable, so a row need not belong to any resource.
        /// </summary>
        [DataMember]
        public int? RessourceID { get; set; }
        [DataMember]
        public ZeitraumType Zeitraum { get; set; }
        [DataMember]
        public int? Anzahl { get; set; }
        [DataMember]
        public int Modus { get; set; }
        [DataMember]
        public string Bemerkungen { get; set; }
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public DateTime StatusZeit { get; set; }
        [DataMember]
        public int StatusState { get; set; }
        [DataMember]
        public int ServerStatus { get; set; }
        [DataMember]
        public DateTime? ServerStatusZeit { get; set; }
        [DataMember]
        public TechDatenType TechDaten { get; set; }
        /// <summary>
        /// Enhanced Properties
        /// </summary>
        [DataMember]
        public string Eigenschaften { get; set; }
        [DataMember, Browsable(false)]
        public virtual Ressourcen Ressource { get; set; }
    }

}
