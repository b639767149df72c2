using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Link row pairing one Producers entry with one ObjectClasses entry. Both keys are
	/// non-nullable ints, so every row needs both ends. The row has its own ID, so the pair itself
	/// is not the key.
	/// </summary>
	[Serializable]
	[DataContract(IsReference = true)]
	public class ProducerObjectclassesReg : CommonEntityBase
	{ 
	
		/// <summary>
		/// Constructor
		/// </summary>
		public ProducerObjectclassesReg () 
		{
		}

		/// <summary>
		/// Gets or sets ID
		/// </summary>
		[DataMember]
		[Key]
		public Int32 ID { get; set; }

		/// <summary>
		/// Gets or sets ObjectclassId
		/// </summary>
		[DataMember]
		public Int32 ObjectclassId { get; set; }

		/// <summary>
		/// Gets or sets ProducerId
		/// </summary>
		[DataMember]
		public Int32 ProducerId { get; set; }

		/// <summary>
		/// Relation 'FK_ProducerObjectclassesReg_ObjectClasses'
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual ObjectClasses ObjectClasses { get; set; }

		/// <summary>
		/// Relation 'FK_ProducerObjectclassesReg_Producers'
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Producers Producers { get; set; }


	}
}
