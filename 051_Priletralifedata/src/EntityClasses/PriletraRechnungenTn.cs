using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	// _PriletraRechnungenTn class has been created in order to make it possible to overwrite the 
	// PriletraRechnungenTn class without removing the base attributes. 
	// even if the PriletraRechnungenTn class file gets deleted and a new one generated!

	[Serializable]
	[DataContract(IsReference=true)]
	public partial class PriletraRechnungenTn : CommonEntityBase
	{

		/// <summary> 
		/// Initializes a new instance of the <see cref="PriletraRechnungenTn"/> class.
		/// </summary>
		public PriletraRechnungenTn()
		{
			this.InitClassMembers();
		}


		#region Class Property Declarations

		[DataMember]
		[Key]
		public System.Int32 ID {get; set; }

		/// <summary>
		/// This is nullable, so a participant row can exist before it is assigned to an invoice
		/// position.
		/// </summary>
		[DataMember]
		public System.Nullable<System.Int32> RechnungspositionID {get; set; }

		/// <summary>
		/// TnVID has no navigation property here, so only the stored number links it.
		/// </summary>
		[DataMember]
		public System.Int32 TnVID {get; set; }

		[DataMember]
		public NameType Name {get; set; }

		/// <summary>
		/// The participation period and the active period are kept as two separate spans. Nothing
		/// here requires one to lie inside the other.
		/// </summary>
		[DataMember]
		public ZeitraumType Teilnahmezeitraum {get; set; }

		[DataMember]
		public ZeitraumType AktivZeitraum {get; set; }

		[DataMember]
		public System.Int32 DatenbankID {get; set; }

		[DataMember]
		public System.Int32 AuftragID {get; set; }

		/// <summary>
		/// Auftragname is stored next to AuftragID as plain text, so it keeps whatever name was
		/// written with the row.
		/// </summary>
		[DataMember]
		public System.String Auftragname {get; set; }


		#region Navigation Properties

		/// <summary>
		/// Navigation Property to related referenced PriletraVerträgeDatenbanken
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual PriletraVerträgeDatenbanken Datenbank { get; set; }


		/// <summary>
		/// Navigation Property to related referenced Rechnungspositionen
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Rechnungspositionen Rechnungsposition { get; set; }

		#endregion
		#endregion
	}
}
