using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	// _PriletraAktivierungsnummern class has been created in order to make it possible to overwrite the 
	// PriletraAktivierungsnummern class without removing the base attributes. 
	// even if the PriletraAktivierungsnummern class file gets deleted and a new one generated!

	[Serializable]
	[DataContract(IsReference=true)]
	public partial class PriletraAktivierungsnummern : CommonEntityBase, ISupportTechDaten
	{

		/// <summary> 
		/// Initializes a new instance of the <see cref="PriletraAktivierungsnummern"/> class.
		/// </summary>
		public PriletraAktivierungsnummern()
		{
			// DbReg starts empty rather than null, so registrations can be added to a new
			// activation number directly.
			DbReg = new  List<PriletraAktivierungsnummernDbReg>();
			this.InitClassMembers();
		}


		#region Class Property Declarations

		[DataMember]
		[Key]
		public System.Int32 ID {get; set; }

		/// <summary>
		/// VertragsNr may be null, but VertragVersion is a plain Int32 and always holds a value, 0
		/// if never set.
		/// </summary>
		[DataMember]
		public System.Nullable<System.Int32> VertragsNr {get; set; }

		[DataMember]
		public System.String Aktivierungsnummer {get; set; }

		[DataMember]
		public System.String AktivierungsSec {get; set; }

		[DataMember]
		public System.String Bemerkungen {get; set; }

		/// <summary>
		/// Sperre is the flag that marks the block. SperreGrund and SperreKundeninfo are free text
		/// kept alongside it, and nothing here forces them to be filled when Sperre is true.
		/// </summary>
		[DataMember]
		public System.Boolean Sperre {get; set; }

		[DataMember]
		public System.String SperreGrund {get; set; }

		[DataMember]
		public System.String SperreKundeninfo {get; set; }

		/// <summary>
		/// The activation period is a value type stored inline with the row rather than a separate
		/// entity.
		/// </summary>
		[DataMember]
		public ZeitraumType Aktivierungszeitraum {get; set; }

		[DataMember]
		public TechDatenType TechDaten {get; set; }

		[DataMember]
		public System.Int32 VertragVersion {get; set; }


		#region Navigation Properties

		/// <summary>
		/// Navigation Property to related PriletraAktivierungsnummernDbReg
		/// </summary>
		[DataMember]
		public virtual List<PriletraAktivierungsnummernDbReg> DbReg { get; set; }


		/// <summary>
		/// Navigation Property to related referenced Verträge
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Verträge Vertrag { get; set; }

		#endregion
		#endregion
	}
}
