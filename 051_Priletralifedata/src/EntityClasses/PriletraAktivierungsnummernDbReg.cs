using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	// _PriletraAktivierungsnummernDbReg class has been created in order to make it possible to overwrite the 
	// PriletraAktivierungsnummernDbReg class without removing the base attributes. 
	// even if the PriletraAktivierungsnummernDbReg class file gets deleted and a new one generated!

	[Serializable]
	[DataContract(IsReference=true)]
	public partial class PriletraAktivierungsnummernDbReg : CommonEntityBase, ISupportTechDaten
	{

		/// <summary> 
		/// Initializes a new instance of the <see cref="PriletraAktivierungsnummernDbReg"/> class.
		/// </summary>
		public PriletraAktivierungsnummernDbReg()
		{
			this.InitClassMembers();
		}


		#region Class Property Declarations

		[DataMember]
		[Key]
		public System.Int32 ID {get; set; }

		/// <summary>
		/// This is the activation number the registration belongs to, reached via
		/// Aktivierungsnummer.
		/// </summary>
		[DataMember]
		public System.Int32 AktivierungsnummerID {get; set; }

		/// <summary>
		/// This is the registered database, reached via Datenbank. One activation number can carry
		/// several of these registrations.
		/// </summary>
		[DataMember]
		public System.Int32 DatenbankID {get; set; }

		/// <summary>
		/// KundenNr is a plain Int32 with no navigation property, so nothing here checks it against
		/// another table.
		/// </summary>
		[DataMember]
		public System.Int32 KundenNr {get; set; }

		[DataMember]
		public System.String Bezeichnung {get; set; }

		[DataMember]
		public System.String Anzeigename {get; set; }

		[DataMember]
		public TechDatenType TechDaten {get; set; }


		#region Navigation Properties

		/// <summary>
		/// Navigation Property to related referenced PriletraAktivierungsnummern
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual PriletraAktivierungsnummern Aktivierungsnummer { get; set; }


		/// <summary>
		/// Navigation Property to related referenced PriletraVerträgeDatenbanken
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual PriletraVerträgeDatenbanken Datenbank { get; set; }

		#endregion
		#endregion
	}
}
