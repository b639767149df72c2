// Priletra.Life.Data.Model/EntityClasses/Meilensteine.cs
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// Repräsentiert einen Meilenstein innerhalb eines Projekts.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    public class Meilensteine : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
    {
        public Meilensteine()
        {
        }

        /// <summary>
        /// Id carries [Key], so data-annotation-aware tools such as Entity Framework treat it as
        /// the primary key; until it is assigned it holds Guid.Empty.
        /// </summary>
        [DataMember]
        [Key]
        public Guid Id { get; set; }

        [DataMember]
        public string Bezeichnung { get; set; }

        [DataMember]
        public string Bemerkungen { get; set; }

        /// <summary>
        /// TerminTyp, Priorität and Status are plain integers with no range enforced here, so any
        /// int value is stored and serialized unchanged.
        /// </summary>
        [DataMember]
        public int TerminTyp { get; set; }

        [DataMember]
        public RelativerZeitraumType TerminRelativ { get; set; }

        [DataMember]
        public ZeitraumType TerminAbsolut { get; set; }

        [DataMember]
        public int Priorität { get; set; }

        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public TechDatenType TechDaten { get; set; }

        /// <summary>
        /// Eigenschaften is a free-form string whose format nothing here checks; a null value is
        /// serialized as null.
        /// </summary>
        [DataMember]
        public string Eigenschaften { get; set; }
    }
}
