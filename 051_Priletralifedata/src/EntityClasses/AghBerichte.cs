using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using System.Runtime.Serialization;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;


using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// EntityType class which represents the entity 'AghBerichte'.<br/>
	/// <br/></summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract(IsReference = true)]
	public class AghBerichte : CommonEntityBase, ISupportTechDaten, 
	
		ISupportsEnhancedProperties
	{
		#region Class Property Declarations
		/// <summary>Gets / sets value of member 'ID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [Key]
		public
		 System.Int32 ID { get; set; }

		/// <summary>Gets / sets value of member 'AuftragID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32 AuftragID { get; set; }

		/// <summary>Gets / sets value of member 'Berichttyp'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32 Berichttyp { get; set; }

		/// <summary>Gets / sets value of member 'Anforderung'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 Ereignis Anforderung { get; set; }

		/// <summary>Gets / sets value of member 'Bericht'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 Ereignis Bericht { get; set; }

		/// <summary>Gets / sets value of member 'Erledigung'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 Ereignis Erledigung { get; set; }

		/// <summary>Gets / sets value of member 'TerminBis'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime? TerminBis { get; set; }

		/// <summary>Gets / sets value of member 'Erledigungsdatum'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime? Erledigungsdatum { get; set; }

		/// <summary>Gets / sets value of member 'FormularID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? FormularID { get; set; }

		/// <summary>Gets / sets value of member 'TechDaten'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 TechDatenType TechDaten { get; set; }

		/// <summary>Gets / sets value of member 'Eigenschaften'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String Eigenschaften { get; set; }
		#endregion
		
		#region Class Property Declarations Related
		/// <summary>Gets / sets related entity of type 'Auftraege' in the Many-to-One relation 'FK_AghBerichte_Auftraege'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual Auftraege Auftrag { get; set; }

		/// <summary>Gets / sets related entity of type 'Formulare' in the Many-to-One relation 'FK_AghBerichte_Formulare'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual Formulare Formular { get; set; }
		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="AghBerichte"/> class.</summary>
		public AghBerichte() : base()
		{
		}

		#endregion
	}
}
