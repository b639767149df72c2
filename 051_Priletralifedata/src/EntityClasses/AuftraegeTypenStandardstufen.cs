/*
 * Describes one default stage of an order type, with a name, a short code, nullable from/to mode
 * and value pairs, and free-form Eigenschaften text. The stage links back to its owning
 * AuftraegeTypen through AuftragTypID and the AuftragTyp navigation.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]    
	[DataContract(IsReference=true)]
    public class AuftraegeTypenStandardstufen : CommonEntityBase, ISupportsEnhancedProperties
    {
		public AuftraegeTypenStandardstufen()
        {
		}

		[DataMember()]
		[Key()]
		public int ID { get; set; }

		[DataMember()]
		public string Bezeichnung { get; set; }

		[DataMember()]
		public string Kuerzel { get; set; }

		/// <summary>
		/// The from and to sides each pair an int mode with a double value. Both parts are
		/// nullable, so either side can be left open.
		/// </summary>
		[DataMember()]
		public int? ZeitraumVonModus { get; set; }

		[DataMember()]
		public int? ZeitraumBisModus { get; set; }

		[DataMember()]
		public double? ZeitraumVonWert { get; set; }

		[DataMember()]
		public double? ZeitraumBisWert { get; set; }

		/// <summary>
		/// Foreign key behind AuftragTyp. This key is not nullable, so every stage belongs to an
		/// order type.
		/// </summary>
		[DataMember()]
		public int AuftragTypID { get; set; }

		[DataMember()]
		public string Eigenschaften { get; set; }

		[Browsable(false)]
		[DataMember()]
		public virtual AuftraegeTypen AuftragTyp { get; set; }
	}
}
