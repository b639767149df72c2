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
	/// EntityType class which represents the entity 'AghAbrechnungenEreignisse'.<br/>
	/// <br/></summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract(IsReference = true)]
	public class AghAbrechnungenEreignisse : CommonEntityBase
	{
		#region Class Property Declarations
		/// <summary>Gets / sets value of member 'ID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		[System.ComponentModel.DataAnnotations.Key]
		public
		 System.Int32 ID { get; set; }

		/// <summary>Gets / sets value of member 'AbrechnungID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32 AbrechnungID { get; set; }

		/// <summary>Gets / sets value of member 'EreignisEreignisID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Guid EreignisEreignisID { get; set; }

		/// <summary>Gets / sets value of member 'SummeFK'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? SummeFK { get; set; }

		/// <summary>Gets / sets value of member 'SummeMKP'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? SummeMKP { get; set; }

		/// <summary>Gets / sets value of member 'SummeMAE'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? SummeMAE { get; set; }

		/// <summary>Gets / sets value of member 'SummeTNT'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? SummeTNT { get; set; }

		/// <summary>Gets / sets value of member 'SummeTnStunden'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Double? SummeTnStunden { get; set; }

		/// <summary>Gets / sets value of member 'SummeGesamt'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? SummeGesamt { get; set; }

		#endregion
		
		#region Class Property Declarations Related
		/// <summary>Gets / sets related entity of type 'AghAbrechnungen' in the Many-to-One relation 'FK_AghAbrechnungenEreignisse_AghAbrechnungen'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual AghAbrechnungen Abrechnung { get; set; }

		/// <summary>Gets / sets related entity of type 'Ereignisse' in the Many-to-One relation 'FK_AghAbrechnungenEreignisse_Ereignisse'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual Ereignisse Ereignis { get; set; }
		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="AghAbrechnungenEreignisse"/> class.</summary>
		public AghAbrechnungenEreignisse() : base()
		{
		}

		#endregion
	}
}
