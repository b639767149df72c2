/*
 * Records an interruption of an order, with its period, reason, type code, remarks and an optional
 * target contact. It also carries technical metadata and free-form Eigenschaften text. Through
 * IImportable it reports fixed import name and category strings.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]    
    [DataContract(IsReference=true)]
    public class AuftraegeUnterbrechungen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, IImportable
    {
        /// <summary>
        /// These constant strings identify the entity to import tooling. Changing them changes how
        /// it is listed there.
        /// </summary>
        [NotMapped]
        public string ImportName { get { return "Projekte (Unterbrechungen)"; } }
        [NotMapped]
        public string ImportCategory { get { return "Organisation"; } }

        public AuftraegeUnterbrechungen()
        {
		}

		[DataMember()]
		[Key()]
		public int ID { get; set; }

        /// <summary>
        /// Required foreign key behind Auftrag.
        /// </summary>
        [DataMember()]
        public int AuftragID { get; set; }

		[DataMember()]
		public ZeitraumType Zeitraum { get; set; }

        [DataMember()]
        public string Grund { get; set; }

        [DataMember()]
        public TechDatenType TechDaten { get; set; }

        /// <summary>
        /// Plain int code with no enum attached here.
        /// </summary>
        [DataMember()]
        public int Type { get; set; }

        [DataMember()]
        public string Bemerkungen { get; set; }

        /// <summary>
        /// Nullable foreign key behind Ziel, so an interruption may have no target contact.
        /// </summary>
        [DataMember()]
        public int? ZielID { get; set; }

		[DataMember()]
		public string Eigenschaften { get; set; }

		[DataMember()]
		[Browsable(false)]
		public virtual Auftraege Auftrag { get; set; }

        [DataMember()]
        [Browsable(false)]
        public virtual Kontakte Ziel { get; set; }
	}
}
