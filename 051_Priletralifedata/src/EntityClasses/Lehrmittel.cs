/*
 * Lehrmittel is a serializable, importable entity for a teaching aid. It records type, title,
 * edition, maker and category, and may be tied to a client through MandantID. The constructor
 * starts its AuftraegeLehrmittel list empty. ImportName and ImportCategory return fixed labels
 * that are not mapped.
 */
#region Imports

using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.Interfaces;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Lehrmittel
	/// </summary>
	[Serializable, DataContract(IsReference = true)]
	public partial class Lehrmittel : CommonEntityBase, ISupportTechDaten, IImportable, ISupportOptionalClientReference, ISupportClientReference<int?>
	{
		public Lehrmittel() : base()
		{
			// Starts empty rather than null, so a new item can collect order links without a null
			// check.
			this.AuftraegeLehrmittel = new List<AuftraegeLehrmittel>();
		}


		#region IImportable Members
		[NotMapped]
		public string ImportName
		{
			get { return "Lehrmittel"; }
		}

		[NotMapped]
		public string ImportCategory
		{
			get { return "Organisation"; }
		}
		#endregion


		#region Model
		[DataMember]
		[Key]
		public int ID { get; set; }
		/// <summary>
		/// Nullable to match ISupportClientReference&lt;int?&gt;; null leaves the item without a
		/// client.
		/// </summary>
		[DataMember]
		public int? MandantID { get; set; }
		[DataMember]
		public int Art { get; set; }
		/// <summary>
		/// The flag and the nullable InGeSchlüssel are independent fields; nothing in this class
		/// requires a key when InGe is true.
		/// </summary>
		[DataMember]
		public bool InGe { get; set; }
		[DataMember]
		public int? InGeSchlüssel { get; set; }
		[DataMember]
		public string InGeKursarten { get; set; }
		[DataMember]
		public string Bezeichnung { get; set; }
		[DataMember]
		public string Ausgabe { get; set; }
		[DataMember]
		public string Hersteller { get; set; }
		[DataMember]
		public string Kategorie { get; set; }
		[DataMember]
		public TechDatenType TechDaten { get; set; }

		// Navigation properties
		[DataMember]
		public virtual List<AuftraegeLehrmittel> AuftraegeLehrmittel { get; set; }
		[DataMember]
		[Browsable(false)]
		public virtual Mandanten Mandant { get; set; }

		#endregion
	}
}
