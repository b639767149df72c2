using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// A maker, referenced optionally by items through their int? ProducerId, and by link rows to
	/// object classes.
	/// </summary>
	[Serializable]
	[DataContract(IsReference = true)]
	public class Producers : CommonEntityBase
	{ 
	
		/// <summary>
		/// Constructor
		/// </summary>
		public Producers () 
		{
			// Both collections start empty, so a new producer can take items and class links
			// straight away.
			this.LostFoundObjects = new List<LostFoundObjects>();		
			this.ProducerObjectclassesReg = new List<ProducerObjectclassesReg>();		
		}

		/// <summary>
		/// Gets or sets ID
		/// </summary>
		[DataMember]
		[Key]
		public Int32 ID { get; set; }

		/// <summary>
		/// Gets or sets Name. May be null.
		/// </summary>
		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets Nameen. May be null.
		/// </summary>
		[DataMember]
		public string Nameen { get; set; }

		/// <summary>
		/// Relation 'FK_LostFoundObjects_Producers'
		/// </summary>
		[DataMember]
		public virtual List<LostFoundObjects> LostFoundObjects { get; set; }

		/// <summary>
		/// Relation 'FK_ProducerObjectclassesReg_Producers'
		/// </summary>
		[DataMember]
		public virtual List<ProducerObjectclassesReg> ProducerObjectclassesReg { get; set; }


	}
}
