/*
 * Kostenpauschalen is a serializable entity for a named flat cost rate. Its amount and condition
 * formulas are kept as text, and it has a validity period plus optional references to a client and
 * a rental object. It carries an Eigenschaften string for the non-generic enhanced-properties
 * contract but holds no typed, cached EnhancedProps.
 */
#region Imports

using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.Interfaces;

using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Kostenpauschalen
	/// </summary>
	[Serializable, DataContract(IsReference = true)]
	public partial class Kostenpauschalen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportOptionalClientReference, ISupportClientReference<int?>
	{
		public Kostenpauschalen() : base()
		{
		}


		#region Model
		[DataMember]
		[Key]
		public int ID { get; set; }
		/// <summary>
		/// Nullable to match the int? type argument of ISupportClientReference; null leaves the
		/// flat rate without a client.
		/// </summary>
		[DataMember]
		public int? MandantID { get; set; }
		[DataMember]
		public int? MietobjektRessourceID { get; set; }
		[DataMember]
		public string Bezeichnung { get; set; }
		[DataMember]
		public string BetragFormel { get; set; }
		[DataMember]
		public string BedingungFormel { get; set; }
		[DataMember]
		public ZeitraumType Gültigkeit { get; set; }
		[DataMember]
		public TechDatenType TechDaten { get; set; }
		[DataMember]
		public string Eigenschaften { get; set; }

		// Navigation properties
		[DataMember]
		[Browsable(false)]
		public virtual Mandanten Mandant { get; set; }
		[DataMember]
		[Browsable(false)]
		public virtual Mietobjekte Mietobjekt { get; set; }

		#endregion
	}
}
