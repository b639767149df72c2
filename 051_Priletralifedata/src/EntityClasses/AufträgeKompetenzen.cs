/*
 * Links a competence to an order with an optional custom name, an order position and four boolean
 * flags. It also carries technical metadata and Eigenschaften text. Both foreign keys are
 * required, and each has a matching navigation. Import tooling sees the entity under fixed name
 * and category strings.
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
    public class AufträgeKompetenzen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, IImportable
    {
        [NotMapped]
        public string ImportName { get { return "Projekte (Kompetenzen)"; } }
        [NotMapped]
        public string ImportCategory { get { return "Organisation"; } }

        public AufträgeKompetenzen()
        {
		}

		[DataMember()]
		[Key()]
		public int ID { get; set; }

		/// <summary>
		/// Custom name for this link, kept separately from the linked Kompetenz.
		/// </summary>
		[DataMember()]
		public string IndividuelleBezeichnung { get; set; }

		/// <summary>
		/// Required foreign keys behind Kompetenz and Auftrag.
		/// </summary>
		[DataMember()]
		public int KompetenzID { get; set; }

		[DataMember()]
		public int AuftragID { get; set; }

		/// <summary>
		/// Integer position only. Nothing in this class enforces unique or contiguous values.
		/// </summary>
		[DataMember()]
		public int Reihenfolge { get; set; }

		[DataMember()]
		public bool ZieleKompetenzen { get; set; }

		[DataMember()]
		public bool LuvEmaw { get; set; }

		[DataMember()]
		public bool LuvNichtEmaw { get; set; }

		[DataMember()]
		public bool Einträge { get; set; }

        [DataMember()]
        public TechDatenType TechDaten { get; set; }

        [DataMember()]
		public string Eigenschaften { get; set; }

		[DataMember()]
		[Browsable(false)]
		public virtual Auftraege Auftrag { get; set; }

		[DataMember()]
		[Browsable(false)]
		public virtual Kompetenzen Kompetenz { get; set; }
	}
}
