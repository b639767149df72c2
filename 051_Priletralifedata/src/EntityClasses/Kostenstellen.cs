/*
 * Kostenstellen is a serializable entity for a cost centre or cost unit within one business year,
 * identified by KostNr and carrying a long and a short name. It can be imported under the fixed
 * labels from ImportName and ImportCategory, which are not mapped. It also keeps an Eigenschaften
 * string for the enhanced-properties contract.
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
	/// Kostenstellen
	/// </summary>
	[Serializable, DataContract(IsReference = true)]
	public partial class Kostenstellen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, IImportable
	{
		public Kostenstellen() : base()
		{
		}


		#region IImportable Members
		[NotMapped]
		public string ImportName
		{
			get { return "Kostenstellen/-träger"; }
		}

		[NotMapped]
		public string ImportCategory
		{
			get { return "Finanzen"; }
		}
		#endregion


		#region Model
		[DataMember]
		[Key]
		public int ID { get; set; }
		/// <summary>
		/// Non-nullable, so every cost centre always refers to a Wirtschaftsjahr, which is reached
		/// through the Wirtschaftsjahr navigation property.
		/// </summary>
		[DataMember]
		public int WirtschaftsjahrID { get; set; }
		[DataMember]
		public string KostNr { get; set; }
		[DataMember]
		public string Bezeichnung { get; set; }
		[DataMember]
		public string Kurzbezeichnung { get; set; }
		[DataMember]
		public TechDatenType TechDaten { get; set; }
		[DataMember]
		public string Eigenschaften { get; set; }

		// Navigation properties
		[DataMember]
		[Browsable(false)]
		public virtual Wirtschaftsjahre Wirtschaftsjahr { get; set; }

		#endregion
	}
}
